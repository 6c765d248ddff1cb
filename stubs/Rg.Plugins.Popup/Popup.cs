// Stand-in for Rg.Plugins.Popup (not served by any registry here): a popup page type and a popup
// stack that pushes and pops pages above the app's navigation. The stand-in phone's screen shows
// the stack's top page over the current page.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(object context = null)
        {
            IsInitialized = true;
        }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>The back key closes the popup unless the page takes it (returns true).</summary>
        protected override bool OnBackButtonPressed() => false;

        /// <summary>A tap outside the popup: closes it when CloseWhenBackgroundIsClicked is set.</summary>
        public Task SendBackgroundClick()
        {
            return CloseWhenBackgroundIsClicked ? PopupNavigation.Instance.RemovePageAsync(this) : Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    internal class PopupNavigationImpl : IPopupNavigation
    {
        private readonly List<PopupPage> _stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => _stack;

        /// <summary>
        /// Pushing a page that is already on the stack adds it a second time here, whereas
        /// Rg.Plugins.Popup throws InvalidOperationException; the animate flag is ignored.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            page.Parent = Application.Current;
            _stack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// On an empty stack this stub does nothing, whereas the library throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            return _stack.Count == 0 ? Task.CompletedTask : RemovePageAsync(_stack[_stack.Count - 1], animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (_stack.Count > 0)
                await PopAsync(animate);
        }

        /// <summary>
        /// A page that is not on the stack is skipped silently here, whereas the library throws
        /// InvalidOperationException.
        /// </summary>
        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (_stack.Remove(page))
            {
                page.SendDisappearing();
                page.Parent = null;
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }
    }
}
