/*
 * Lets a page share a device file through the Xamarin.Essentials share sheet and exposes its
 * content and last-update text as bindable properties. Subclasses fill the protected path, name
 * and FileInfo fields, for instance in the Init hook the constructor calls. The validate command
 * then checks that the file exists and shares it, sending any exception to the base view model's
 * error display.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace IxraTia.Sante.ViewModels
{
    public class BaseDocumentViewModel : BaseViewModel
    {
        protected string _filePath ;
        protected string _filename;
        /// <summary>
        /// ShareFile reads Exists on this field, so a subclass must set it before the validate
        /// command runs.
        /// </summary>
        protected FileInfo _fileInfo;

        private string _fileStream;
        private string _lastUpdate;

        public string FileStream
        {
            get
            {
                return _fileStream;
            }
            set
            {
                _fileStream = value;
                // The string must match the property name exactly, or bound views never refresh.
                RaisePropertyChanged("FileStream");
            }
        }


        public string LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                _lastUpdate = value;
                RaisePropertyChanged("LastUpdate");
            }
        }


        public BaseDocumentViewModel(INavigation navigation) : base(navigation)
        {
            // A virtual call from the base constructor runs a subclass override before that
            // subclass's own constructor body, so fields set there are not yet assigned.
            Init();
        }

        protected virtual async void Init()
        {

        }

        /// <summary>
        /// The busy flag stops a second tap from starting another share while one is running;
        /// finally always clears it once the share ends, even after an error.
        /// </summary>
        public override async Task DoOnValidateCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                await ShareFile();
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

        protected async Task<bool> ShareFile()
        {
            if (_fileInfo.Exists)
            {
                // The share uses _filePath, not _fileInfo, so both must describe the same file.
                await Share.RequestAsync(new ShareFileRequest
                {
                    Title = Title,
                    File = new ShareFile(_filePath)
                });
                return true;
            }
            // Nothing is shared when the file is missing; DoOnValidateCommand ignores this result.
            return false;
        }
    }
}
