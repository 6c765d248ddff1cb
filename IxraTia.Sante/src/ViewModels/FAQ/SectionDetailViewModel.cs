/*
 * Lists the questions of one FAQ section, named by the shared Constants.Section, each paired with
 * its answer and sorted by question. Init runs unawaited from the constructor and brackets the
 * load with the FAQIsBusy message; Questions is replaced once the load is ready. Choosing a
 * question puts it in Constants.Question and sends the FAQ Navigate message, and
 * QuestionDetailViewModel's Init then reads that value.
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
    public class SectionDetailViewModel : BaseViewModel
    {
        #region Fields
        private readonly RepositoryFactory _repositoryFactory;
        private string _section;
        private ObservableCollection<QuestionWrapper> _questions;
        private QuestionWrapper _selectedQuestion;
        private ICommand _onSelectedQuestionCommand;
        #endregion

        #region Constructor
        public SectionDetailViewModel(INavigation navigation) : base(navigation)
        {
            _repositoryFactory = new RepositoryFactory();
            // Not awaited, so the properties fill in after construction, and their change events
            // update the page.
            Init();
        }
        #endregion

        #region Methods
        private async void Init()
        {
            try
            {
                // The finally block clears this busy announcement even when loading fails.
                MessagingCenter.Send("FAQIsBusy", "", true);
                Section = Constants.Section;
                // An empty list is bound first, so the page has a list while loading, and still
                // has one if the load fails.
                Questions = new ObservableCollection<QuestionWrapper>();
                ObservableCollection<QuestionWrapper> liste = new ObservableCollection<QuestionWrapper>();
                // The loads run one after another, each with its inherited filter.
                var questions = await _repositoryFactory.GetQuestionRepository().GetItemsAsync(_questionfilter);
                var sections = await _repositoryFactory.GetSectionRepository().GetItemsAsync(_sectionfilter);
                var answers = await _repositoryFactory.GetAnswerRepository().GetItemsAsync(_answerfilter);

                // The section is looked up by its text, not by an id. If no section has that text,
                // First throws and the list stays empty.
                var section = sections.First(x => x.Text == Section);
                if (questions.Any(x => x.SectionId == section.Id))
                {
                    // Each wrapper gets the section text, the question's id and text, and the
                    // first answer with that question id. A question with no answer makes First
                    // throw, which also leaves the empty list in place.
                    questions.Where(x => x.SectionId == section.Id).ToList().ForEach(x => liste.Add(new QuestionWrapper(section.Text, x.Id, x.Text, answers.First(answer => answer.QuestionId == x.Id).Text, answers.First(answer => answer.QuestionId == x.Id).Link)));
                }
                // Sorted by each wrapper's Question. Replacing the whole collection, instead of
                // adding items, raises a single property change.
                Questions = new ObservableCollection<QuestionWrapper>(liste.OrderBy(x => x.Question));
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
        public string Section
        {
            get => _section;
            set
            {
                _section = value;
                RaisePropertyChanged(nameof(Section));
            }
        }

        public ObservableCollection<QuestionWrapper> Questions
        {
            get => _questions;
            set
            {
                _questions = value;
                RaisePropertyChanged(nameof(Questions));
            }
        }

        public QuestionWrapper SelectedQuestion
        {
            get => _selectedQuestion;
            set
            {
                _selectedQuestion = value;
                RaisePropertyChanged(nameof(SelectedQuestion));
                // Selecting a row navigates immediately; clearing the selection does not.
                if (_selectedQuestion != null) 
                    OnSelectedQuestionCommand.Execute(_selectedQuestion);
            }
        }

        /// <summary>
        /// Created on first use and then reused for every later selection.
        /// </summary>
        public ICommand OnSelectedQuestionCommand => _onSelectedQuestionCommand ?? (_onSelectedQuestionCommand = new Command(async (x) => await DoOnSelectedQuestionCommand(x)));
        #endregion

        #region Commands
        private async Task DoOnSelectedQuestionCommand(object param)
        {
            try
            {
                // While the inherited IsBusy is set, the selection is ignored.
                if (IsBusy)
                    return;
                MessagingCenter.Send("FAQIsBusy", "", true);
                // An argument that is not a QuestionWrapper is stored as null.
                Constants.Question = param as QuestionWrapper;
                // The order matters: the question page's view model reads Constants.Question when
                // it starts.
                MessagingCenter.Send("FAQ", "Navigate", "question");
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
