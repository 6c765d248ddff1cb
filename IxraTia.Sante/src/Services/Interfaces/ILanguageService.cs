/*
 * Reads the current culture and sets a new one for localization.
 */
using System.Globalization;

namespace IxraTia.Sante.Services.Interfaces
{
    public interface ILanguageService
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);
    }
}
