/*
 * Hosts a card page whose view model takes the page's Navigation, sizes a zoom carousel from the
 * container's aspect ratio, and handles back presses and iOS pinch gestures. The back button is
 * checked against the view model's busy and zoom state before delegating to its back command.
 */
using IxraTia.Sante.Customs;
using IxraTia.Sante.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TPCardView : ContentPage
    {
        readonly TPCardViewModel _vm;
        public TPCardView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new TPCardViewModel(Navigation);
            BindingContext = _vm;

            // Subscribed after InitializeComponent, so the named container exists.
            AbsoluteContainer.SizeChanged += AbsoluteContainer_SizeChanged;
        }

        private void AbsoluteContainer_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Proportional bounds use swapped ratios, e.g. 400 wide by 800 high gives hSize 2
                // and wSize 0.5, centred by the .5 origin.
                double hSize = Math.Abs(AbsoluteContainer.Height / AbsoluteContainer.Width);
                double wSize = Math.Abs(AbsoluteContainer.Width / AbsoluteContainer.Height);
                AbsoluteLayout.SetLayoutBounds(CarouselZoom, new Rectangle(.5, .5, hSize, wSize));
                AbsoluteLayout.SetLayoutFlags(CarouselZoom, AbsoluteLayoutFlags.All);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Always returns true. Busy presses are ignored, an open zoom closes first, and otherwise
        /// the view model's back command runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (_vm.IsBusy)
                return true;

            if (_vm.IsZoom)
            {
                _vm.IsZoom = !_vm.IsZoom;
                return true;
            }
            else
            {
                _vm.OnBackCommand.Execute(null);
                return true;
            }
        }

        private void PinchGestureRecognizer_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (Device.RuntimePlatform == "iOS")
            {
                // The first visible view must be a ZoomImage, or the cast throws.
                CarouselZoom.VisibleViews[0].IsEnabled = true;
                ((ZoomImage)CarouselZoom.VisibleViews[0]).OnPinchUpdated(CarouselZoom.VisibleViews[0], e);

            }
        }
    }
}
