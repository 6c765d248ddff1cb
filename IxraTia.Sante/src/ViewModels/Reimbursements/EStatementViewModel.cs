/*
 * Shows the e-statement PDF that an earlier download left in the app data directory, titled with
 * the month and year held in Constants. If the file is missing, an alert is shown and no path is
 * exposed.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using System.IO;

namespace IxraTia.Sante.ViewModels.Reimbursements
{
    public class EStatementViewModel : BaseDocumentViewModel
    {
        public EStatementViewModel(INavigation navigation) : base(navigation)
        {
            // The statements list sets StatementMonth and StatementYear just before it navigates
            // here, so the title names the requested period.
            Title = string.Concat(Constants.StatementMonth, " ", Constants.StatementYear);
        }

        protected override async void Init()
        {
            try
            {
                IsBusy = true;
                _filePath = Path.Combine(FileSystem.AppDataDirectory, "eReleve.pdf");
                _fileInfo = new FileInfo(_filePath);
                if (!_fileInfo.Exists)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgDocumentNotAvailable"]));
                    return;
                }
                FileStream = _filePath;
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Models.Statut() { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgDocumentNotAvailable"]);
                _loggerService.Error(ex: ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
