/*
 * Base view model for tabbed screens, holding a bindable tab collection, a busy flag for loading
 * tabs and the view currently shown. Tab selection goes through a cached command that awaits an
 * overridable handler, which does nothing by default.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.ViewModels.Wrappers;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class BaseTabViewModel : BaseViewModel
    {
        private bool _isTabsBusy;
        private System.Collections.ObjectModel.ObservableCollection<TabModel> _tabs;
        /// <summary>
        /// Kept apart from IsBusy, so tab loading can show its own indicator.
        /// </summary>
        public bool IsTabsBusy
        {
            get { return _isTabsBusy; }
            set
            {
                _isTabsBusy = value;
                RaisePropertyChanged("IsTabsBusy");
            }
        }


        public System.Collections.ObjectModel.ObservableCollection<TabModel> Tabs
        {
            get => _tabs;
            set
            {
                _tabs = value;
                // Only replacing the whole collection raises this; adding or removing tabs is
                // reported by the ObservableCollection itself.
                RaisePropertyChanged("Tabs");
            }
        }


        private View _view;
        public View View
        {
            get => _view;
            set
            {
                _view = value;
                RaisePropertyChanged("View");
            }
        }

        public BaseTabViewModel(INavigation navigation) : base(navigation)
        {
        }

        private ICommand _onSelectedItemCommand;
        /// <summary>
        /// Created on first read and cached, so every binding gets the same command instance.
        /// </summary>
        public ICommand OnSelectedItemCommand =>
                   _onSelectedItemCommand ?? (_onSelectedItemCommand = new Command(async (x) => { await DoOnSelectedItemCommand(x); }));

        /// <summary>
        /// Override to react to a tab tap; param is whatever the view passes as command parameter.
        /// </summary>
        public virtual async Task DoOnSelectedItemCommand(object param)
        {
        }
    }
}
