/*
 * Shows the CarteTP letter PDF for the signed-in member and lets the user share it. Init picks a
 * card, reuses its PDF from app data or downloads and writes it, then sets FileStream and
 * LastUpdate. With no user it falls back to the path that an earlier download saved in
 * Preferences. DoOnValidateCommand waits for Constants.LoadingCourrierCarteTP to be false before
 * sharing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
	public class CourrierCarteTPViewModel : BaseDocumentViewModel
	{
		public CourrierCarteTPViewModel(INavigation navigation) : base(navigation)
		{
			// Unsubscribing first keeps a single handler for this instance. On a language change
			// Init runs again, so the title and the LastUpdate label are rebuilt from the new
			// Resources.
			MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
			MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
			{
				Init();
			});
		}

		protected override async void Init()
		{
			try
			{
				IsBusy = true;

				Title = Resources["BtnMenuTPCard"].Replace("\n", "") ?? "";

                if (Constants.User != null)
                {
                    // The principal member's id is read from the first membership only. An empty
                    // Memberships list throws here, and the catch shows the not-available message.
                    var idInterneAdherentPrincipal = Constants.User.Memberships[0]?.Details?.InternalMemberId;

                    // Cards of every beneficiary with that id, across all memberships, are sorted
                    // by CertificateYear ascending, so of two cards the one with the smaller year
                    // is used.
                    var currentCertificat = (Constants.User.Memberships
                            .SelectMany(x => x.BeneficiariesList?.Beneficiaries ?? new List<DTOs.Beneficiary>())
                            .Where(x => x.InternalId == idInterneAdherentPrincipal)
                            .Where(x => x.CarteTPList?.CarteTPs != null)
                            .SelectMany(x => x.CarteTPList?.CarteTPs))?
                            .OrderBy(x => x.CertificateYear)
                            .FirstOrDefault();

                    // The year keys the cached file name. With no card the year is empty, and
                    // reading CertificateId below throws into the catch.
                    _filename = $"CourrierCarteTP_{currentCertificat?.CertificateYear}.pdf";
                    _filePath = Path.Combine(FileSystem.AppDataDirectory, _filename);
                    _fileInfo = new FileInfo(_filePath);

                    if (!_fileInfo.Exists)
                    {
                        if(!string.IsNullOrEmpty(currentCertificat.CertificateId))
                        {
                            var byteArray = await _dataTransferHandlerService.GetCourrierCarteTPAsync(currentCertificat.CertificateId);

                            if (byteArray != null)
                            {
                                File.WriteAllBytes(_filePath, byteArray);
                                // The saved path lets Init show the letter later when no user is
                                // loaded. Because _filePath is already rooted, Path.Combine
                                // returns it unchanged.
                                Preferences.Set("currentCertificatPath", Path.Combine(FileSystem.AppDataDirectory, _filePath));
                                // Refresh is needed because the FileInfo was built before the file
                                // existed and would otherwise report a stale CreationTime.
                                _fileInfo.Refresh();
                                // The backslash makes h a literal, so a file created at 14:30
                                // shows as 14h30.
                                LastUpdate = Resources["LblLastUpdate"] + " " + _fileInfo.CreationTime.ToString(@"dd/MM/yy à HH\hmm");
                                FileStream = _filePath;
                            }
                            else
                            {
                                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgDocumentNotAvailable"]));
                                return;
                            }
                        }
                        else
                        {
                            await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgDocumentNotAvailable"]));
                            return;
                        }
                    }
                    else
                    {
                        LastUpdate = Resources["LblLastUpdate"] + " " + _fileInfo.CreationTime.ToString(@"dd/MM/yy à HH\hmm");
                        FileStream = _filePath;
                    }
                }
                else
                {
                    // Without a user, the path stored by an earlier download is reused. If none
                    // was saved, the empty path makes FileInfo throw and the catch shows the
                    // not-available message.
                    _filePath = Preferences.Get("currentCertificatPath", string.Empty);
                    _fileInfo = new FileInfo(_filePath);
                    LastUpdate = Resources["LblLastUpdate"] + " " + _fileInfo.CreationTime.ToString(@"dd/MM/yy à HH\hmm");
                    FileStream = _filePath;
                }
			}
			catch (Exception ex)
			{
				Constants.Exception = ex;
				Constants.Status = new Models.Statut { Message = ex.Message };
				await ShowExceptionOrErrorMessage(Resources["MsgDocumentNotAvailable"]);
				_loggerService.Error(ex);
			}
			finally
			{
				IsBusy = false;
			}
		}

        public override async Task DoOnBackCommand(object param)
        {      
            await _navigation.PopAsync();
        }

		public override async Task DoOnValidateCommand(object param)
		{
            if (IsBusy)
                return;

			try
			{
                IsBusy = true;

                // Polls every 250 ms until Constants.LoadingCourrierCarteTP is false. While it
                // stays true, the command keeps waiting with IsBusy set.
                while(Constants.LoadingCourrierCarteTP)
                {
                    await Task.Delay(250);
                }

                var isSent = await ShareFile();
                if(!isSent)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgCantSendCourrierCarteTP"]));
                    return;
				}
			}
			catch (Exception ex)
			{
				await SetExceptionAndShowMessage(ex);
			}
            finally
            {
                IsBusy = false;
            }
		}
	}
}
