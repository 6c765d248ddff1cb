using System;

namespace IxraTia.Sante.Models
{
    /// <summary>
    /// A platform locale name such as "en-ES" or "gsw_CH"; its language code is what comes before the
    /// first dash ("en", "gsw").
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            var platformString = platformCultureString.Replace("_", "-");
            var dashIndex = platformString.IndexOf("-", StringComparison.Ordinal);
            LanguageCode = dashIndex > 0 ? platformString.Substring(0, dashIndex) : platformString;
        }

        public string LanguageCode { get; }
    }
}
