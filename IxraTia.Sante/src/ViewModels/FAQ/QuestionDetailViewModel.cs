/*
 * Shows one FAQ question, taken from the shared Constants.Question, and fills its list of
 * associated questions from the question, section, answer and association repositories. The
 * constructor starts Init without waiting for it, so the properties fill in later and their change
 * events update the bound page. The FAQIsBusy message brackets the load. Picking an associated
 * question stores it in Constants.Question and sends the FAQ Navigate message, and the next
 * QuestionDetailViewModel then reads it in its own Init.
 */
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
            // Init is async void, so the constructor returns before any data arrives. Init's own
            // catch keeps failures from escaping it.
            Init();
        }
        #endregion

        #region Methods
        private async void Init()
        {
            try
            {
                // Announces that loading has begun. The finally block announces the end, even
                // after an error.
                MessagingCenter.Send("FAQIsBusy", "", true);
                // Takes the question that the previous page stored; the list built below is set on
                // this same object.
                Question = Constants.Question;
                IsAssociatedQuestionVisible = false;
                // The four loads run one after another. The first three use the inherited filters;
                // associations are read without one.
                var questions = await _repositoryFactory.GetQuestionRepository().GetItemsAsync(_questionfilter);
                var sections = await _repositoryFactory.GetSectionRepository().GetItemsAsync(_sectionfilter);
                var answers = await _repositoryFactory.GetAnswerRepository().GetItemsAsync(_answerfilter);
                var associatedQuestions = await _repositoryFactory.GetAssociatedQuestionRepository().GetItemsAsync();
                // A null association result compares as null rather than true, so it counts as
                // having no associations.
                if (associatedQuestions?.Any(x => x.FirstQuestionId == Question.Id) == true)
                {
                    var liste = new System.Collections.Generic.List<QuestionWrapper>();
                    // Builds one wrapper for each association that starts at this question,
                    // deduplicated by SecondQuestionId. Each wrapper takes the target question's
                    // section text, id and text, plus its answer's text and link. Example: links
                    // 5→8, 5→8 and 5→9 give two wrappers, for 8 and 9. First throws if a target
                    // question, its section or its answer is missing; the catch then shows the
                    // error, and no list is set.
                    associatedQuestions.Where(x => x.FirstQuestionId == Question.Id).DistinctBy(x => x.SecondQuestionId).ToList().ForEach(x => liste.Add(new QuestionWrapper(sections.First(section => section.Id == questions.First(question => question.Id == x.SecondQuestionId).SectionId).Text, x.SecondQuestionId, questions.First(question => question.Id == x.SecondQuestionId).Text, answers.First(answer => answer.QuestionId == x.SecondQuestionId).Text, answers.First(answer => answer.QuestionId == x.SecondQuestionId).Link)));
                    // Because Question and Constants.Question point to the same object, the sorted
                    // list can be seen through both. OrderBy is stable, so associations in the
                    // same section keep their order.
                    Question.AssociatedQuestions = new ObservableCollection<QuestionWrapper>(liste.OrderBy(x => x.Section));
                    // Shown only once a list exists; Init hid it at the start.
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
                // Selecting a row runs the command at once; setting the selection to null does
                // not.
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
        /// Created on first use and then kept, so every selection runs the same Command.
        /// </summary>
        public ICommand OnSelectedQuestionCommand => _onSelectedQuestionCommand ?? (_onSelectedQuestionCommand = new Command(async (x) => await DoOnSelectedQuestionCommand(x)));
        #endregion

        #region Commands
        private async Task DoOnSelectedQuestionCommand(object param)
        {
            try
            {
                // While the inherited IsBusy is set, a selection does nothing.
                if (IsBusy)
                    return;
                MessagingCenter.Send("FAQIsBusy", "", true);
                // For any argument that is not a QuestionWrapper, "as" gives null, and that null
                // is what gets stored.
                Constants.Question = param as QuestionWrapper;
                // Constants.Question must be set before this message, because the view model of
                // the page reached through Navigate reads it in Init.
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
