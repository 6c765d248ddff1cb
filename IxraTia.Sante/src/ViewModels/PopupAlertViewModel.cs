/*
 * Backs a popup that shows a message and reports the user's choice through an optional
 * TaskCompletionSource. Closing completes it with false and validating completes it with true, and
 * both then pop the popup. A caller can await the task to learn the answer; with a null source the
 * popup only informs.
 */
using System;
using System.Threading.Tasks;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class PopupAlertViewModel : BaseViewModel
    {
        readonly TaskCompletionSource<bool> _tcs;

        public PopupAlertViewModel(INavigation navigation, string message, string title, string btnValidate, string btnCancel, TaskCompletionSource<bool> tcs) : base(navigation)
        {
            // A null title falls back to the TitlePopupAlert resource, and either way the title is
            // shown upper-cased.
            Title = title?.ToUpper() ?? Resources["TitlePopupAlert"].ToUpper();
            Message = message;
            BtnValidate = btnValidate;
            BtnCancel = btnCancel;

            _tcs = tcs;
            // Both labels are needed: if only one is non-empty, the buttons stay hidden.
            IsButtonVisible = !string.IsNullOrEmpty(btnValidate) && !string.IsNullOrEmpty(btnCancel);
        }

        private bool _isButtonVisible;
        public bool IsButtonVisible
        {
            get => _isButtonVisible;
            set
            {
                _isButtonVisible = value;
                RaisePropertyChanged("IsButtonVisible");
            }
        }

        private string _btnValidate;
        public string BtnValidate
        {
            get
            {
                return _btnValidate;
            }
            set
            {
                _btnValidate = value;
                RaisePropertyChanged("BtnValidate");
            }
        }

        private string _btnCancel;
        public string BtnCancel
        {
            get
            {
                return _btnCancel;
            }
            set
            {
                _btnCancel = value;
                RaisePropertyChanged("BtnCancel");
            }
        }

        public override async Task DoOnCloseCommand(object param)
        {
            // TrySetResult lets only the first completion count, so a close after a validation
            // leaves the result true instead of throwing.
            _tcs?.TrySetResult(false);
            await _navigation.PopPopupAsync();
        }

        public override async Task DoOnValidateCommand(object param)
        {
            try
            {
                // Unlike close, validation is guarded by IsBusy, so a double tap completes the
                // source and pops at most once while the first pop is running.
                if (IsBusy) return;
                IsBusy = true;

                _tcs?.TrySetResult(true);
                await _navigation.PopPopupAsync();
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                await ShowExceptionOrErrorMessage("");
                _loggerService.Error(null, ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
