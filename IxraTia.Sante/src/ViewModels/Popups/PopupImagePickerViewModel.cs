/*
 * A popup that sends the user's choice of image source back to whoever opened it, through the
 * TaskCompletionSource passed in. "take", "choose" and "files" map to camera, gallery and files;
 * closing the popup gives null. The caller awaits the task while this view model only completes
 * it.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.Enums;
using IxraTia.Sante.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Popups
{
    public class PopupImagePickerViewModel : BaseViewModel
    {
        /// <summary>
        /// Owned by the caller, who awaits it; this class only sets its result.
        /// </summary>
        private readonly TaskCompletionSource<FilePicker?> _tcs;

        public PopupImagePickerViewModel(INavigation navigation, TaskCompletionSource<FilePicker?> tcs) : base(navigation)
        {
            _tcs = tcs;
        }

        public override async Task DoOnValidateCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                IsBusy = true;
                switch (param as string)
                {
                    case "take":
                        _tcs.SetResult(FilePicker.camera);
                        break;
                    case "choose":
                        _tcs.SetResult(FilePicker.gallery);
                        break;
                    case "files":
                        _tcs.SetResult(FilePicker.files);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // If an error occurs, the caller receives null as the result.
                _tcs.SetResult(null);
                Constants.Exception = e;
                Constants.Status = new Statut
                {
                    Message = e.Message
                };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                IsBusy = false;
                // This finally block runs after every outcome, including the early return while
                // busy, so the popup is popped each time.
                await _navigation.PopPopupAsync(true);
            }
        }

        public override async Task DoOnCloseCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                IsBusy = true;
                // Null tells the caller that no source was chosen.
                _tcs.SetResult(null);
                await _navigation.PopPopupAsync(true);
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut
                {
                    Message = e.Message
                };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
