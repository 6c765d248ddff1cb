/*
 * Makes the benefits PDF available to the document view by setting FileStream to a local file
 * path. Init waits while Constants.LoadingGaranties is set, then reuses Garanties.pdf from app
 * data if the file exists. Otherwise it downloads the document through the data service, decodes
 * it and saves it there, so later visits skip the download. Any failure is recorded in Constants,
 * shown as the not-available message and logged.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Models;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class MesGarantiesViewModel : BaseDocumentViewModel
    {
        public MesGarantiesViewModel(INavigation navigation) : base(navigation)
        {
            Title = Resources["BtnDashBoardMyBenefits"].Replace("\n", " ") ?? "";

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Title = Resources["BtnDashBoardMyBenefits"].Replace("\n", " ") ?? "";
            });
        }

        protected override async void Init()
        {
            try
            {
                IsBusy = true;

                _filePath = Path.Combine(FileSystem.AppDataDirectory, "Garanties.pdf");
                _fileInfo = new FileInfo(_filePath);

                // Polls every 250 ms until the flag is cleared. There is no time limit, so the
                // busy state lasts as long as the flag stays set.
                while (Constants.LoadingGaranties)
                    await Task.Delay(250);

                GarantiesWebDTO garanties = null;

                if (!_fileInfo.Exists)
                {
                    garanties = await _dataTransferHandlerService.GetMesGarantiesAsync();
                    // The download is accepted only when it has non-empty Base64 content and a
                    // file type of "pdf" in any letter case. Anything else, including a null
                    // response, shows the popup and writes no file.
                    if (!string.IsNullOrEmpty(garanties?.Base64File) && garanties?.Garanties?.FileType?.ToLower() == "pdf")
                    {
                        // Invalid Base64 throws a FormatException before any file is written, and
                        // it is handled by the catch block.
                        File.WriteAllBytes(_filePath, Convert.FromBase64String(garanties?.Base64File));
                        FileStream = _filePath;
                    }
                    else
                    {
                        await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgDocumentNotAvailable"]));
                        IsBusy = false;
                        return;
                    }
                }
                else
                {
                    FileStream = _filePath;
                }
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgDocumentNotAvailable"]);
                _loggerService.Error(null, ex);
                IsBusy = false;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
