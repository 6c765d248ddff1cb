/*
 * Outcomes of an authentication attempt, from Sucess through Failed.
 */
namespace IxraTia.Sante.Enums
{
    public enum AuthenticationResult
    {
        Sucess,
        WrongPassword,
        Expired,
        Failed
    }
}
