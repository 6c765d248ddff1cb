/*
 * Chooses the legal-notice web page that matches the current language and exposes it as Source for
 * a web view. IsBusy stays set for a fixed two seconds while the page is shown. A "ChangeLanguage"
 * message refreshes only Title; Source keeps the page chosen at construction.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using IxraTia.Sante.Commons;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class MentionsViewModel : BaseViewModel
    {
        public MentionsViewModel(INavigation navigation) : base(navigation)
        {
            Title = Resources["BtnMenuMentions"];

            Init();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Title = Resources["BtnMenuMentions"];
            });
        }

        private async void Init()
        {
            IsBusy = true;

            // Only the first two letters count, in any case: "en-GB" or "EN" picks the English
            // page, while a null, empty or one-letter value falls to the other page.
            if (!string.IsNullOrEmpty(Constants.CultureInfo) && Constants.CultureInfo.Length >= 2 && Constants.CultureInfo.Substring(0, 2).ToUpper() == "EN")
            {
                Source = new UrlWebViewSource
                {
                    Url = "https://www.member-portal.example/mobile-privacy-notice-terms-of-use/"
                };
            }
            else
            {
                Source = new UrlWebViewSource
                {
                    Url = "https://www.member-portal.example/mentions-legales-mobilite/"
                };
            }

            // The delay is fixed and does not wait for the page to finish loading.
            await Task.Delay(TimeSpan.FromSeconds(2));

            IsBusy = false;
        }

        private UrlWebViewSource _source;
        public UrlWebViewSource Source
        {
            get => _source;
            set
            {
                _source = value;
                RaisePropertyChanged("Source");
            }
        }
    }
}
