/*
 * Backs the ask-a-question tab with a view model whose constructor only hands its navigation to
 * the base class.
 */
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.FAQ
{
    public class AskMyQuestionViewModel : BaseViewModel
    {
        #region Constructeur

        public AskMyQuestionViewModel(INavigation navigation) : base(navigation)
        {

        }

        #endregion
    }
}
