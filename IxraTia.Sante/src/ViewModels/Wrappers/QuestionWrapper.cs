/*
 * Holds one FAQ entry for binding: section label, id, question, answer and link, plus an optional
 * list of related entries of the same type. The constructor appends " :" to the section. It leaves
 * AssociatedQuestions null. Every property raises a change notification when set.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using System.Collections.ObjectModel;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class QuestionWrapper : BaseRaiseEvent
    {
        #region Fields

        private long _id;
        private string _section;
        private string _question;
        private string _answer;
        private string _link;
        private ObservableCollection<QuestionWrapper> _associatedQuestions;

        #endregion

        #region Constructor

        public QuestionWrapper(string section, long idQuestion, string question, string answer, string link)
        {
            // A space comes before the colon; a null section gives " :".
            Section = section + " :";
            Id = idQuestion;
            Question = question;
            Answer = answer;
            Link = link;
        }

        #endregion

        #region Notified properties

        public long Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        public string Section
        {
            get { return _section; }
            set
            {
                _section = value;
                RaisePropertyChanged(nameof(Section));
            }
        }

        public string Question
        {
            get { return _question; }
            set
            {
                _question = value;
                RaisePropertyChanged(nameof(Question));
            }
        }

        public string Answer
        {
            get { return _answer; }
            set
            {
                _answer = value;
                RaisePropertyChanged(nameof(Answer));
            }
        }

        public string Link
        {
            get { return _link; }
            set
            {
                _link = value;
                RaisePropertyChanged(nameof(Link));
            }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns a list;
        /// entries can nest because the items are QuestionWrapper as well.
        /// </summary>
        public ObservableCollection<QuestionWrapper> AssociatedQuestions
        {
            get { return _associatedQuestions; }
            set
            {
                _associatedQuestions = value;
                RaisePropertyChanged(nameof(AssociatedQuestions));
            }
        }

        #endregion

    }
}
