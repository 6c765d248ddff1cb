/*
 * HTTP verbs the helper can send; default(DataSyncHttpMethod) is Get.
 */
namespace IxraTia.Sante.Enums
{
    public enum DataSyncHttpMethod
    {
        Get,
        PostJson,
        Put,
        Patch,
    }
}
