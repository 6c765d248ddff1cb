/*
 * Loads the FAQ section titles and turns a chosen title into navigation to its details. The
 * constructor starts Init, which awaits the section repository, keeps only each item's Text and
 * publishes the sorted titles through Sections. Setting SelectedSection runs
 * OnSelectedSectionCommand, which stores the title in the shared Constants.Section and sends the
 * FAQ "Navigate" message with "sectionDetails"; the receiver is expected to read the title from
 * Constants.Section. Both steps send "FAQIsBusy" true before their work and false in finally, so
 * the busy signal is cleared even when an exception is shown.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.Repositories;
using IxraTia.Sante.ViewModels.Wrappers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.FAQ
{
    public class SectionViewModel : BaseViewModel
    {
        #region Fields
        private readonly RepositoryFactory _repositoryFactory;
        private ObservableCollection<string> _sections;
        private string _selectedSection;
        private ICommand _onSelectedSectionCommand;
        #endregion

        #region Constructor
        public SectionViewModel(INavigation navigation) : base(navigation)
        {
            _repositoryFactory = new RepositoryFactory();
            // Init is not awaited, so the constructor returns while loading runs; Sections stays
            // null until the load finishes and RaisePropertyChanged updates the bindings.
            Init();
        }
        #endregion

        #region Methods
        private async void Init()
        {
            try
            {
                MessagingCenter.Send("FAQIsBusy", "", true);
                var sections = await _repositoryFactory.GetSectionRepository().GetItemsAsync(_sectionfilter);
                // Duplicate titles are kept, and the default string order is used: texts "Vaccins"
                // and "Allergies" become ["Allergies", "Vaccins"].
                Sections = new ObservableCollection<string>(sections.Select(x => x.Text).OrderBy(x => x));
            }
            catch (Exception ex)
            {
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                MessagingCenter.Send("FAQIsBusy", "", false);
            }
        }
        #endregion

        #region Properties
        public ObservableCollection<string> Sections
        {
            get => _sections;
            set
            {
                _sections = value;
                RaisePropertyChanged(nameof(Sections));
            }
        }

        public string SelectedSection
        {
            get => _selectedSection;
            set
            {
                _selectedSection = value;
                RaisePropertyChanged(nameof(SelectedSection));
                // Setting null only clears the selection and does not navigate.
                if (_selectedSection != null) 
                    OnSelectedSectionCommand.Execute(_selectedSection);
            }
        }

        /// <summary>
        /// The command is created on first access and then reused.
        /// </summary>
        public ICommand OnSelectedSectionCommand => _onSelectedSectionCommand ?? (_onSelectedSectionCommand = new Command(async (x) => await DoOnSelectedSectionCommand(x)));
        #endregion

        #region Commands
        private async Task DoOnSelectedSectionCommand(object param)
        {
            try
            {
                // Returning here still runs the finally block, which sends "FAQIsBusy" false.
                if (IsBusy)
                    return;
                MessagingCenter.Send("FAQIsBusy", "", true);
                Constants.Section = param as string;
                MessagingCenter.Send("FAQ", "Navigate", "sectionDetails");
            }
            catch (Exception ex)
            {
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                MessagingCenter.Send("FAQIsBusy", "", false);
            }
        }
        #endregion
    }
}
