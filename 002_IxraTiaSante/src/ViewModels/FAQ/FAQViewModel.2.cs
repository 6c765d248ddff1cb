using IxraTia.Sante.Commons;
using IxraTia.Sante.Extensions;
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
    /// <summary>
    /// Shows one question with its answer and, when any exist, the related questions linked to it;
    /// the question itself comes from the static Constants.Question set by the screen that
    /// navigated here.
    /// </summary>
    public class QuestionDetailViewModel : BaseViewModel
    {
        #region Fields
        private readonly RepositoryFactory _repositoryFactory;
        private QuestionWrapper _question;
        private QuestionWrapper _selectedQuestion;
        private bool _isAssociatedQuestionVisible;
        private ICommand _onSelectedQuestionCommand;
        #endregion

        #region Constructor
        public QuestionDetailViewModel(INavigation navigation) : base(navigation)
        {
            _repositoryFactory = new RepositoryFactory();
            Init();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Async void because it runs from the constructor; exceptions are caught here since
        /// nothing can await this method.
        /// </summary>
        private async void Init()
        {
            try
            {
                // The FAQ host listens on "FAQIsBusy" to show or hide its busy indicator, so every
                // true sent here is paired with false in the finally block.
                MessagingCenter.Send("FAQIsBusy", "", true);
                Question = Constants.Question;
                IsAssociatedQuestionVisible = false;
                var questions = await _repositoryFactory.GetQuestionRepository().GetItemsAsync(_questionfilter);
                var sections = await _repositoryFactory.GetSectionRepository().GetItemsAsync(_sectionfilter);
                var answers = await _repositoryFactory.GetAnswerRepository().GetItemsAsync(_answerfilter);
                var associatedQuestions = await _repositoryFactory.GetAssociatedQuestionRepository().GetItemsAsync();
                // Comparing to true treats a null list the same as an empty one, leaving the
                // related list hidden.
                if (associatedQuestions?.Any(x => x.FirstQuestionId == Question.Id) == true)
                {
                    var liste = new System.Collections.Generic.List<QuestionWrapper>();
                    // Each related id must have a question, that question's section, and an
                    // answer; First throws if any is missing and the whole related list is dropped
                    // through the catch.
                    associatedQuestions.Where(x => x.FirstQuestionId == Question.Id).DistinctBy(x => x.SecondQuestionId).ToList().ForEach(x => liste.Add(new QuestionWrapper(sections.First(section => section.Id == questions.First(question => question.Id == x.SecondQuestionId).SectionId).Text, x.SecondQuestionId, questions.First(question => question.Id == x.SecondQuestionId).Text, answers.First(answer => answer.QuestionId == x.SecondQuestionId).Text, answers.First(answer => answer.QuestionId == x.SecondQuestionId).Link)));
                    // Related questions are grouped by section name, not by question text.
                    Question.AssociatedQuestions = new ObservableCollection<QuestionWrapper>(liste.OrderBy(x => x.Section));
                    IsAssociatedQuestionVisible = true;
                }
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
        public QuestionWrapper Question
        {
            get => _question;
            set
            {
                _question = value;
                RaisePropertyChanged(nameof(Question));
            }
        }

        public QuestionWrapper SelectedQuestion
        {
            get => _selectedQuestion;
            set
            {
                _selectedQuestion = value;
                RaisePropertyChanged(nameof(SelectedQuestion));
                if (_selectedQuestion != null) 
                    OnSelectedQuestionCommand.Execute(_selectedQuestion);
            }
        }

        public bool IsAssociatedQuestionVisible
        {
            get => _isAssociatedQuestionVisible;
            set
            {
                _isAssociatedQuestionVisible = value;
                RaisePropertyChanged(nameof(IsAssociatedQuestionVisible));
            }
        }

        /// <summary>
        /// Created on first use so SelectedQuestion's setter always gets the same command instance.
        /// </summary>
        public ICommand OnSelectedQuestionCommand => _onSelectedQuestionCommand ?? (_onSelectedQuestionCommand = new Command(async (x) => await DoOnSelectedQuestionCommand(x)));
        #endregion

        #region Commands
        /// <summary>
        /// Sets the shared Constants.Question before asking the host to navigate, so the next
        /// QuestionDetailViewModel reads this selection in its Init.
        /// </summary>
        private async Task DoOnSelectedQuestionCommand(object param)
        {
            try
            {
                // A tap while the view model is busy is ignored rather than queued.
                if (IsBusy)
                    return;
                MessagingCenter.Send("FAQIsBusy", "", true);
                Constants.Question = param as QuestionWrapper;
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
namespace IxraTia.Sante.ViewModels.FAQ
{
    /// <summary>
    /// Lists the questions of the section named in Constants.Section, sorted by question text.
    /// </summary>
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
            Init();
        }
        #endregion

        #region Methods
        private async void Init()
        {
            try
            {
                MessagingCenter.Send("FAQIsBusy", "", true);
                Section = Constants.Section;
                Questions = new ObservableCollection<QuestionWrapper>();
                ObservableCollection<QuestionWrapper> liste = new ObservableCollection<QuestionWrapper>();
                var questions = await _repositoryFactory.GetQuestionRepository().GetItemsAsync(_questionfilter);
                var sections = await _repositoryFactory.GetSectionRepository().GetItemsAsync(_sectionfilter);
                var answers = await _repositoryFactory.GetAnswerRepository().GetItemsAsync(_answerfilter);

                // The section is looked up by its display text; if no section has that text, First
                // throws and the list stays empty.
                var section = sections.First(x => x.Text == Section);
                if (questions.Any(x => x.SectionId == section.Id))
                {
                    // Every question in the section must have an answer, or First throws and none
                    // of the section's questions are shown.
                    questions.Where(x => x.SectionId == section.Id).ToList().ForEach(x => liste.Add(new QuestionWrapper(section.Text, x.Id, x.Text, answers.First(answer => answer.QuestionId == x.Id).Text, answers.First(answer => answer.QuestionId == x.Id).Link)));
                }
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
                if (_selectedQuestion != null) 
                    OnSelectedQuestionCommand.Execute(_selectedQuestion);
            }
        }

        public ICommand OnSelectedQuestionCommand => _onSelectedQuestionCommand ?? (_onSelectedQuestionCommand = new Command(async (x) => await DoOnSelectedQuestionCommand(x)));
        #endregion

        #region Commands
        private async Task DoOnSelectedQuestionCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                MessagingCenter.Send("FAQIsBusy", "", true);
                Constants.Question = param as QuestionWrapper;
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
namespace IxraTia.Sante.ViewModels.FAQ
{
    /// <summary>
    /// Top level of the FAQ: section names sorted alphabetically, where choosing one opens its
    /// questions.
    /// </summary>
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
                if (_selectedSection != null) 
                    OnSelectedSectionCommand.Execute(_selectedSection);
            }
        }

        public ICommand OnSelectedSectionCommand => _onSelectedSectionCommand ?? (_onSelectedSectionCommand = new Command(async (x) => await DoOnSelectedSectionCommand(x)));
        #endregion

        #region Commands
        /// <summary>
        /// Sections are passed on by their text only, so two sections with the same text cannot be
        /// told apart on the detail screen.
        /// </summary>
        private async Task DoOnSelectedSectionCommand(object param)
        {
            try
            {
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
