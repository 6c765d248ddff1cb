/*
 * Shows a two-tab page, links and numbers, where each TabModel owns its own view and the
 * constructor flag decides which tab opens first. A "ChangeLanguage" message rebuilds the title
 * and both tabs with fresh views, reopening the tab chosen at construction rather than the one
 * currently open. A "UsefulIsBusy" message sets IsTabsBusy, and while that is set,
 * DoOnSelectedItemCommand ignores tab switches.
 */
namespace IxraTia.Sante.ViewModels
{
    using IxraTia.Sante.Commons;
    using IxraTia.Sante.Models;
    using IxraTia.Sante.ViewModels.Wrappers;
    using IxraTia.Sante.Views;
    using System;
    using System.Collections.ObjectModel;
    using Xamarin.Forms;

    public class UsefulLinksAndNumbersViewModel : BaseTabViewModel
    {
        #region -- Constructor --
        public UsefulLinksAndNumbersViewModel(INavigation navigation, bool navigateToUsefulNumbers) : base(navigation)
        {
            Title = IsExpatApp ? Resources[$"{nameof(Properties.SanteResources.LblUsefulLinks)}"] : Resources[$"{nameof(Properties.SanteResources.BtnMenuLinks)}"];

            // Tab 0 is links and tab 1 is numbers; DoOnSelectedItemCommand relies on this order.
            Tabs = new ObservableCollection<TabModel>
            {
                new TabModel { Title = Resources[$"{nameof(Properties.SanteResources.BtnLink)}"], IsOpenned = !navigateToUsefulNumbers, View = new UsefulLinksView() },
                new TabModel { Title = Resources[$"{nameof(Properties.SanteResources.BtnNumbers)}"], IsOpenned = navigateToUsefulNumbers, View = new UsefulNumbersView() },
            };

            if (navigateToUsefulNumbers)
                View = Tabs[1].View;
            else
                View = Tabs[0].View;

            // Unsubscribing first keeps this instance from holding two language handlers.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Title = IsExpatApp ? Resources[$"{nameof(Properties.SanteResources.LblUsefulLinks)}"] : Resources[$"{nameof(Properties.SanteResources.BtnMenuLinks)}"];

                Tabs = new ObservableCollection<TabModel>
                {
                    new TabModel { Title = Resources[$"{nameof(Properties.SanteResources.BtnLink)}"], IsOpenned = !navigateToUsefulNumbers, View = new UsefulLinksView() },
                    new TabModel { Title = Resources[$"{nameof(Properties.SanteResources.BtnNumbers)}"], IsOpenned = navigateToUsefulNumbers, View = new UsefulNumbersView() },
                };

                if (navigateToUsefulNumbers)
                {
                    View = Tabs[1].View;
                }
                else
                {
                    View = Tabs[0].View;
                }
            });

            //Loader
            MessagingCenter.Unsubscribe<string, bool>("UsefulIsBusy", "");
            // The subscription uses an empty-string target, and the handler accepts only a sender
            // equal to "UsefulIsBusy".
            MessagingCenter.Subscribe<string, bool>("UsefulIsBusy", "", (sender, isBusy) =>
            {
                if (sender == "UsefulIsBusy")
                {
                    IsTabsBusy = isBusy;
                }
            });
        }
        #endregion

        #region -- Public methods --
        /// <summary>
        /// Closes every tab, then opens the one named by param. A value other than "links" or
        /// "numbers", including null, leaves all tabs closed and View unchanged.
        /// </summary>
        public override async System.Threading.Tasks.Task DoOnSelectedItemCommand(object param)
        {
            try
            {
                if (IsTabsBusy) return;
                foreach (var tm in Tabs) tm.IsOpenned = false;
                switch (param as string)
                {
                    case "links":
                        Tabs[0].IsOpenned = true;
                        View = Tabs[0].View;
                        break;

                    case "numbers":
                        Tabs[1].IsOpenned = true;
                        View = Tabs[1].View;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is stored in shared Constants, a service-down message is shown,
                // and then the error is logged.
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources[$"{nameof(Properties.SanteResources.MsgServiceDown)}"]);
                _loggerService.Error(ex);
            }
        }
        #endregion
    }
}
