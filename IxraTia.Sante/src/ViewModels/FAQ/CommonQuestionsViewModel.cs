/*
 * Loads the frequent FAQ questions into a bindable list and turns a selection into navigation to
 * the question detail. The constructor starts Init, which reads questions, sections and answers
 * from three repositories and joins them into QuestionWrapper items sorted by section text.
 * Choosing an item through SelectedQuestion runs OnSelectedQuestionCommand, which stores the item
 * in Constants.Question and asks the FAQ container to show the question view. Busy state is not
 * shown here: both paths send FAQIsBusy messages, which FAQViewModel uses to block tab switching.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using IxraTia.Sante.Repositories;
using IxraTia.Sante.ViewModels.Wrappers;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.FAQ
{
    public class CommonQuestionsViewModel : BaseViewModel
    {
        #region Attributs

        private readonly RepositoryFactory _repositoryFactory;

        private ObservableCollection<QuestionWrapper> _questions;
        private QuestionWrapper _selectedQuestion;

        #endregion

        #region Constructeur

        public CommonQuestionsViewModel(INavigation navigation) : base(navigation)
        {
            _repositoryFactory = new RepositoryFactory();

            Init();
        }

        /// <summary>
        /// Runs unawaited from the constructor, so the constructor returns before the data arrives
        /// and the list fills in later through the Questions change notification. The busy message
        /// sent at the start is matched by the one in finally, even when loading fails.
        /// </summary>
        private async void Init()
        {
            try
            {
                MessagingCenter.Send("FAQIsBusy", string.Empty, true);

                // Clears the bound list first, so an older list is not shown while the three loads
                // run.
                Questions = new ObservableCollection<QuestionWrapper>();

                var liste = new ObservableCollection<QuestionWrapper>();

                var questions = await _repositoryFactory.GetQuestionRepository().GetItemsAsync(_questionfilter);

                var sections = await _repositoryFactory.GetSectionRepository().GetItemsAsync(_sectionfilter);

                var answers = await _repositoryFactory.GetAnswerRepository().GetItemsAsync(_answerfilter);

                // Each frequent question needs a section with its SectionId and at least one
                // answer with its QuestionId. Otherwise First throws, the whole list is dropped in
                // the catch, and no question is shown. The answer text and link come from the
                // first matching answer.
                if (questions.Any(x => x.IsFrequent))
                    questions.Where(x => x.IsFrequent).ToList().ForEach(x => liste.Add(
                    new QuestionWrapper(sections.First(section => section.Id == x.SectionId).Text,
                    x.Id,
                    x.Text,
                    answers.First(answer => answer.QuestionId == x.Id).Text,
                    answers.First(answer => answer.QuestionId == x.Id).Link))
                    );

                // OrderBy is stable, so questions in the same section keep the order the
                // repository returned.
                Questions = new ObservableCollection<QuestionWrapper>(liste.OrderBy(x => x.Section));
            }
            catch (Exception e)
            {
                await SetExceptionAndShowMessage(e);
            }
            finally
            {
                MessagingCenter.Send("FAQIsBusy", string.Empty, false);
            }
        }

        #endregion

        #region Getters/Setters (Pour le Binding)

        public ObservableCollection<QuestionWrapper> Questions
        {
            get => _questions;
            set
            {
                _questions = value;
                RaisePropertyChanged("Questions");
            }
        }

        public QuestionWrapper SelectedQuestion
        {
            get => _selectedQuestion;
            set
            {
                _selectedQuestion = value;
                RaisePropertyChanged("SelectedQuestion");

                // Setting a question is enough to open it; clearing the selection to null does not
                // navigate.
                if (_selectedQuestion != null)
                    OnSelectedQuestionCommand.Execute(_selectedQuestion);
            }
        }

        #endregion

        #region Commandes (gestion des evenements)

        private ICommand _onSelectedQuestionCommand;
        public ICommand OnSelectedQuestionCommand
        {
            get
            {
                return _onSelectedQuestionCommand ?? (_onSelectedQuestionCommand = new Command(async param => await DoOnSelectedQuestionCommand(
                   param)));
            }
        }

        private async Task DoOnSelectedQuestionCommand(object param)
        {
            try
            {
                // Checks this view model's own IsBusy, not the tab busy flag that the messages
                // below set.
                if (IsBusy) return;

                MessagingCenter.Send("FAQIsBusy", string.Empty, true);

                // The question is shared through this static; a parameter that is not a
                // QuestionWrapper stores null.
                Constants.Question = param as QuestionWrapper;

                // The busy message above has already set IsTabsBusy to true. FAQViewModel's
                // Navigate handler clears it before running its tab command, so the switch to the
                // question view is not blocked.
                MessagingCenter.Send("FAQ", "Navigate", "question");
            }
            catch (Exception e)
            {
                await SetExceptionAndShowMessage(e);
            }
            finally
            {
                MessagingCenter.Send("FAQIsBusy", string.Empty, false);
            }
        }

        #endregion
    }
}
