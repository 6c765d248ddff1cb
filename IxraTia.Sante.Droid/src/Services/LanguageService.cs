using System.Globalization;
using System.Threading;
using IxraTia.Sante.Droid.Services;
using IxraTia.Sante.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(LanguageService))]

namespace IxraTia.Sante.Droid.Services
{
    public class LanguageService : Sante.Services.Interfaces.ILanguageService
    {
        /// <summary>
        /// The set locale.
        /// </summary>
        /// <param name="ci">
        /// The ci.
        /// </param>
        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            CultureInfo.DefaultThreadCurrentCulture = ci;
        }
        
        /// <summary>
        /// The get current culture info.
        /// </summary>
        /// <returns>
        /// The <see cref="CultureInfo"/>.
        /// </returns>
        public CultureInfo GetCurrentCultureInfo()
        {
            string netLanguage = CultureInfo.CurrentCulture.Name;

            netLanguage = AndroidToDotnetLanguage(netLanguage.Replace("_", "-"));
            try
            {
                return new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException)
            {
                // locale not valid .NET culture (eg. "en-ES" : English in Spain)
                // fallback to first characters, in this case "en"
                try
                {
                    PlatformCulture platformCulture = new PlatformCulture(netLanguage);
                    return new CultureInfo(ToDotnetFallbackLanguage(platformCulture));
                }
                catch (CultureNotFoundException)
                {
                    // language not valid .NET culture, falling back to English
                    return new CultureInfo("en");
                }
            }
        }

        /// <summary>
        /// The android to dotnet language.
        /// </summary>
        /// <param name="androidLanguage">
        /// The android language.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        static string AndroidToDotnetLanguage(string androidLanguage)
        {
            var netLanguage = androidLanguage;
            switch (androidLanguage)
            {
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID":  // "Indonesian (Indonesia)" has different code in  .NET
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":  // "Schwiizertüütsch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
                default:
                    netLanguage = CultureInfo.CurrentCulture.Name;
                    break;
            }
            return netLanguage;
        }

        /// <summary>
        /// The to dotnet fallback language.
        /// </summary>
        /// <param name="platCulture">
        /// The plat culture.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        static string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            var netLanguage = platCulture.LanguageCode;
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
                    break;
                default:
                    break; // the language code alone
            }
            return netLanguage;
        }
    }
}
