/*
 * Fixed configuration: short identifier codes, service endpoints, identity-provider policy and
 * client values, chat service identifiers, and an image size limit of 2000000.
 */
namespace IxraTia.Sante.Commons
{
    public static class Settings
    {
		public const string IDUTILISATEUR = "MOB";
        public const string TYPEUTILISATEUR = "EXM";
        public const string TYPERELEVE = "PERIODE";
        public const string IDDEMANDEUR = "EXTASS";
        public const string APP = "EXM";
        public const string MAD_STATUS = "N";
        public const string INOUT = "I";
        /// <summary>
        /// Unlike the const members, whose values are copied into calling code at compile time,
        /// these static fields are read at runtime and can be reassigned.
        /// </summary>
        public static string AppName = "Expat QUALAREL";

        public static string ROYAUME = "EXI";

        public static string ApiUrl = "https://api.example/adp/v1";

        public static string EmbarkUrl = "https://auth.example/b2ctenant.onmicrosoft.com";

        public static string EmbarkLoginLogoutPolicy = "B2C_1A_PEX_SigninOidc_16";

        public static string EmbarkClientId = "YOUR_CLIENT_ID";

        public static string EmbarkClientCountryId = "501";

        public const string MSX = "https://msx.example/assets/extranet/prod/eim-embark.html";

        public static string PrirarexChatUrl = "https://your-tenant.prirarex.io/prirarex/";

        public static string PrirarexChatTenantSid = "YOUR_PRIRAREX_TENANT_SID";

        public static string PrirarexChatConfigSid = "YOUR_PRIRAREX_CONFIG_SID";

        public static long ImageMaxSize = 2000000;
    }
}
