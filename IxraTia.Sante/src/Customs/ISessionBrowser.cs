/*
 * Adds a sign-up entry point with browser options to the OidcClient browser.
 */
using IdentityModel.OidcClient.Browser;

namespace IxraTia.Sante.Customs
{
    public interface ISessionBrowser : IBrowser
    {
        void SignUp(BrowserOptions options);
    }

}
