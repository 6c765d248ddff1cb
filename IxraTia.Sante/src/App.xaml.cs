/*
 * Chooses the UI language at startup, then opens the authentication page inside a navigation
 * stack. The first run applies the device culture and saves ENG or FRA; later runs apply the saved
 * choice.
 */
using IxraTia.Sante.Services.Interfaces;
using IxraTia.Sante.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            var language = Preferences.Get("language", string.Empty);
            if (string.IsNullOrEmpty(language))
            {

                var info = DependencyService.Get<ILanguageService>().GetCurrentCultureInfo();
                DependencyService.Get<ILanguageService>().SetLocale(info);

                // Only the first two letters count: "en-US" saves ENG, while "de-DE" or a null
                // culture saves FRA.
                if (info != null && !string.IsNullOrEmpty(info.ToString()) && info.ToString().Length >= 2 && info.ToString().Substring(0, 2).ToUpper() == "EN")
                {

                    Preferences.Set("language", "ENG");
                }
                else
                {

                    Preferences.Set("language", "FRA");
                }
            }
            else
            {
                // Any saved value other than FRA, ENG included, maps to the EN culture.
                DependencyService.Get<ILanguageService>().SetLocale(language == "FRA" ? new System.Globalization.CultureInfo("FR") : new System.Globalization.CultureInfo("EN"));
            }


            MainPage = new NavigationPage(new AuthenticationView());
        }
    }
}
