/*
 * Builds the three-entry profile menu for email, password and language; each entry has a localized
 * label, an icon, a colour and a key. The whole menu is rebuilt on each "ChangeLanguage" message
 * so that the labels and the title follow the new language.
 */
using IxraTia.Sante.ViewModels.Wrappers;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.MyProfile
{
    public class MyProfileMenuViewModel : BaseViewModel
    {
        private List<ItemMenuMyProfile> _items;

        public MyProfileMenuViewModel(INavigation navigation) : base(navigation)
        {
            Init();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Init();
            });
        }

        #region properties
        public List<ItemMenuMyProfile> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// async void, so the caller does not wait for it. A new list is assigned each time rather
        /// than the old one being changed, so the single property notification refreshes the
        /// binding.
        /// </summary>
        private async void Init()
        {
            try
            {
                IsBusy = true;

                Title = Resources["MyProfile"];

                var items = new List<ItemMenuMyProfile>();
                // The last argument is the key of the entry, such as "editemail".
                items.Add(new ItemMenuMyProfile(Resources["MyProfile_email"], "Email.png", Color.FromHex("#c110a0"), "editemail"));
                items.Add(new ItemMenuMyProfile(Resources["MyProfile_password"], "MDP.png", Color.FromHex("#6f1d81"), "editpassword"));
                items.Add(new ItemMenuMyProfile(Resources["MyProfile_language"], "Langue.png", Color.FromHex("#ffb81c"), "editlanguage"));
                Items = items;
            }
            catch (Exception e)
            {
                await SetExceptionAndShowMessage(e);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
