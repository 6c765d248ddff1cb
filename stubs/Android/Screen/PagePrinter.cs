// Part of the stand-in phone's screen, in place of Forms' Android renderers: prints a page and its visible
// elements as text and numbers what a person can use (buttons, fields, pickers, switches, tappable elements,
// list rows, tabs, toolbar items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Forms;

namespace StandIn.Phone
{
    internal sealed class PagePrinter
    {
        private readonly ConditionalWeakTable<ItemsView, List<ItemView>> _itemViews = new ConditionalWeakTable<ItemsView, List<ItemView>>();
        private readonly Renderers _renderers;

        public PagePrinter(Renderers renderers)
        {
            _renderers = renderers;
        }

        /// <summary>The page a person looks at inside containers (navigation, flyout, tabs).</summary>
        public static Page Leaf(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation: return Leaf(navigation.CurrentPage);
                case FlyoutPage flyout: return flyout.IsPresented ? Leaf(flyout.Flyout) : Leaf(flyout.Detail);
                case TabbedPage tabs: return tabs.CurrentPage == null ? tabs : Leaf(tabs.CurrentPage);
                default: return page;
            }
        }

        /// <summary>Pages that are shown have a platform: Forms then sends what waited for it (alerts...).</summary>
        public static void EnablePlatform(Page page)
        {
            if (page == null)
                return;
            page.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>())
                EnablePlatform(child);
        }

        /// <summary>Prints a page with its name on top.</summary>
        public void PrintRoot(Page page, ScreenWriter w)
        {
            var leaf = Leaf(page);
            w.Line("---- " + leaf.GetType().Name + " ----");
            if (leaf.IsBusy)
                w.Line("(busy...)");
            PrintPage(page, w, null);
        }

        public void PrintPage(Page page, ScreenWriter w, Action openMenu)
        {
            // A page with a registered renderer gets it, as on Android; the renderer prints what is its own.
            _renderers.TryPrint(page, w);
            switch (page)
            {
                case NavigationPage navigation:
                    PrintNavigationBar(navigation, w, openMenu);
                    PrintPage(navigation.CurrentPage, w, null);
                    break;
                case FlyoutPage flyout:
                    if (flyout.IsPresented)
                    {
                        w.Line("---- menu ----");
                        PrintPage(flyout.Flyout, w, null);
                    }
                    else
                        PrintPage(flyout.Detail, w, () => flyout.IsPresented = true);
                    break;
                case TabbedPage tabs:
                    foreach (var child in tabs.Children.ToList())
                        w.Item((child == tabs.CurrentPage ? "*" : string.Empty) + "tab " + child.Title, new ScreenItem { Tap = () => tabs.CurrentPage = child });
                    if (tabs.CurrentPage != null)
                        PrintPage(tabs.CurrentPage, w, null);
                    break;
                case ContentPage content:
                    PrintElement(content.Content, w);
                    break;
                default:
                    foreach (var child in ((IElementController)page).LogicalChildren.ToList())
                        PrintElement(child, w);
                    break;
            }
        }

        private void PrintNavigationBar(NavigationPage navigation, ScreenWriter w, Action openMenu)
        {
            var page = navigation.CurrentPage;
            if (page == null || !NavigationPage.GetHasNavigationBar(page))
                return;
            if (navigation.StackDepth > 1 && NavigationPage.GetHasBackButton(page))
                w.Item("<-", new ScreenItem { Tap = () => navigation.PopAsync() });
            else if (openMenu != null)
                w.Item("=", new ScreenItem { Tap = openMenu });
            var titleView = NavigationPage.GetTitleView(page);
            if (titleView != null)
                PrintElement(titleView, w);
            else
                w.Line("== " + page.Title + " ==");
            // Every toolbar item is printed in the bar, including Secondary ones. Forms on Android
            // puts Secondary items in the overflow menu instead.
            foreach (var item in page.ToolbarItems.ToList())
                w.Item("<" + item.Text + ">", item.IsEnabled ? new ScreenItem { Tap = () => ((IMenuItemController)item).Activate() } : null);
        }

        public void PrintElement(Element element, ScreenWriter w)
        {
            if (element == null || (element is VisualElement visual && !visual.IsVisible))
                return;
            var tap = element is Button || element is ImageButton || element is SearchBar ? null : TapOf(element);
            if (tap != null)
                PrintTappable(element, w, tap, PrintOwn);
            else
                PrintOwn(element, w);
        }

        /// <summary>
        /// Something that can be tapped as a whole: "[n] its text" on one line, or "[n] >" with its content
        /// below when that content has usable things of its own.
        /// </summary>
        private void PrintTappable<T>(T element, ScreenWriter w, Action tap, Action<T, ScreenWriter> printContent)
        {
            // InputTransparent counts as disabled here: the element takes no tap and is marked
            // (disabled). On Android it is drawn as usual, and touches pass through it to what
            // lies beneath.
            var enabled = !(element is VisualElement visual) || (visual.IsEnabled && !visual.InputTransparent);
            var number = w.Number(enabled ? new ScreenItem { Tap = tap } : null);
            var content = w.Part();
            var before = content.Items.Count;
            printContent(element, content);
            var head = number == 0 ? string.Empty : "[" + number + "] ";
            if (content.Items.Count == before)
                w.Line(head + string.Join(" | ", content.Lines.Select(l => l.Trim())) + (enabled ? string.Empty : " (disabled)"));
            else
            {
                w.Line(head + ">");
                w.Append(content, 4);
            }
        }

        /// <summary>The element through its registered renderer's native view, else as Forms' own renderer shows it.</summary>
        private void PrintOwn(Element element, ScreenWriter w)
        {
            if (_renderers.TryPrint(element, w))
                return;
            switch (element)
            {
                case Label label:
                    w.Line(TextOf(label));
                    foreach (var span in label.FormattedText?.Spans.ToList() ?? new List<Span>())
                        foreach (var gesture in span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            w.Item("> " + span.Text, new ScreenItem { Tap = () => gesture.SendTapped(label) });
                    break;
                case Button button:
                    w.Item("<" + string.Join(" ", new[] { ImageOf(button.ImageSource), Transform(button.Text, button.TextTransform) }.Where(s => !string.IsNullOrEmpty(s))) + ">" + Disabled(button),
                        Enabled(button) ? new ScreenItem { Tap = () => ((IButtonController)button).SendClicked() } : null);
                    break;
                case ImageButton imageButton:
                    w.Item("<" + ImageOf(imageButton.Source) + ">" + Disabled(imageButton),
                        Enabled(imageButton) ? new ScreenItem { Tap = () => ((IButtonController)imageButton).SendClicked() } : null);
                    break;
                case SearchBar search:
                    w.Item("search: " + Shown(search.Text, search.Placeholder, false) + Disabled(search), Enabled(search) ? new ScreenItem
                    {
                        Type = text => search.Text = text,
                        Tap = () => ((ISearchBarController)search).OnSearchButtonPressed(),
                    } : null);
                    break;
                case Entry entry:
                    w.Item("entry: " + Shown(entry.Text, entry.Placeholder, entry.IsPassword) + Disabled(entry),
                        Enabled(entry) && !entry.IsReadOnly ? new ScreenItem { Type = text => entry.Text = text } : null);
                    break;
                case Editor editor:
                    w.Item("editor: " + Shown(editor.Text, editor.Placeholder, false) + Disabled(editor),
                        Enabled(editor) && !editor.IsReadOnly ? new ScreenItem { Type = text => editor.Text = text } : null);
                    break;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(" + picker.Title + ")";
                    w.Item("picker: " + selected + Disabled(picker), Enabled(picker) ? new ScreenItem { Pick = i => picker.SelectedIndex = i } : null);
                    // Every item is printed under the picker at all times. On Android the list
                    // appears only in a dialog after the picker is tapped.
                    for (var i = 0; i < picker.Items.Count; i++)
                        w.Line("      " + (i == picker.SelectedIndex ? "*" : " ") + i + ") " + picker.Items[i]);
                    break;
                case DatePicker date:
                    w.Item("date: " + date.Date.ToString(date.Format) + Disabled(date), Enabled(date) ? new ScreenItem { Type = text => date.Date = DateTime.Parse(text) } : null);
                    break;
                case TimePicker time:
                    w.Item("time: " + DateTime.Today.Add(time.Time).ToString(time.Format) + Disabled(time), Enabled(time) ? new ScreenItem { Type = text => time.Time = TimeSpan.Parse(text) } : null);
                    break;
                case Switch toggle:
                    w.Item("switch: " + (toggle.IsToggled ? "on" : "off") + Disabled(toggle), Enabled(toggle) ? new ScreenItem { Toggle = () => toggle.IsToggled = !toggle.IsToggled } : null);
                    break;
                case CheckBox check:
                    w.Item((check.IsChecked ? "[x]" : "[ ]") + Disabled(check), Enabled(check) ? new ScreenItem { Toggle = () => check.IsChecked = !check.IsChecked } : null);
                    break;
                case RadioButton radio:
                    w.Item((radio.IsChecked ? "(o) " : "( ) ") + radio.Content + Disabled(radio), Enabled(radio) ? new ScreenItem { Tap = () => radio.IsChecked = true } : null);
                    break;
                case Image image:
                    w.Line(ImageOf(image.Source));
                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        w.Line("(loading...)");
                    break;
                case WebView web:
                    // The page is not loaded. The line shows the URL or the raw HTML text, and any
                    // other source shows nothing after the colon.
                    w.Line("(web page: " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.Html) + ")");
                    break;
                case ListView list:
                    PrintListView(list, w);
                    break;
                case CarouselView carousel:
                    PrintCarousel(carousel, w);
                    break;
                case ItemsView items:
                    PrintItemsView(items, w);
                    break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                        PrintElement(child, w);
                    break;
            }
        }

        private void PrintListView(ListView list, ScreenWriter w)
        {
            PrintElement(((IListViewController)list).HeaderElement, w);
            if (list.IsRefreshing)
                w.Line("(refreshing...)");
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < templated.Count; g++)
                {
                    var group = templated.GetGroup(g);
                    var header = w.Part();
                    PrintCell(group.HeaderContent, header);
                    foreach (var line in header.Lines)
                        w.Line("-- " + line);
                    for (var i = 0; i < group.Count; i++)
                    {
                        int groupIndex = g, index = i;
                        var cell = group[i];
                        PrintTappable(cell, w, () => list.NotifyRowTapped(groupIndex, index, cell), PrintCell);
                    }
                }
            }
            else
            {
                for (var i = 0; i < templated.Count; i++)
                {
                    var index = i;
                    var cell = templated[i];
                    // A cell's IsEnabled is not checked here, so a disabled cell still takes taps,
                    // toggles and typing. Forms' Android ListView does not select disabled cells.
                    PrintTappable(cell, w, () => list.NotifyRowTapped(index, cell), PrintCell);
                }
            }
            PrintElement(((IListViewController)list).FooterElement, w);
        }

        private void PrintCell(Cell cell, ScreenWriter w)
        {
            switch (cell)
            {
                case ViewCell viewCell:
                    PrintElement(viewCell.View, w);
                    break;
                case SwitchCell switchCell:
                    w.Item(switchCell.Text + ": " + (switchCell.On ? "on" : "off"), new ScreenItem { Toggle = () => switchCell.On = !switchCell.On });
                    break;
                case EntryCell entryCell:
                    w.Item(entryCell.Label + ": " + Shown(entryCell.Text, entryCell.Placeholder, false), new ScreenItem { Type = text => entryCell.Text = text });
                    break;
                case TextCell textCell:
                    w.Line(ImageOf((textCell as ImageCell)?.ImageSource));
                    w.Line(textCell.Text);
                    w.Line(textCell.Detail);
                    break;
            }
        }

        /// <summary>CollectionView and the like: header, rows (grouped with group headers) or the empty view, footer.</summary>
        private void PrintItemsView(ItemsView itemsView, ScreenWriter w)
        {
            var structured = itemsView as StructuredItemsView;
            var views = _itemViews.GetOrCreateValue(itemsView);
            var slot = 0;
            if (structured != null)
                PrintHeaderOrFooter(structured.Header, structured.HeaderTemplate, itemsView, views, ref slot, w);
            var rows = 0;
            var groupable = itemsView as GroupableItemsView;
            foreach (var item in itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>())
            {
                if (groupable != null && groupable.IsGrouped)
                {
                    var header = w.Part();
                    PrintElement(ViewFor(itemsView, views, slot++, groupable.GroupHeaderTemplate, item), header);
                    foreach (var line in header.Lines)
                        w.Line("-- " + line);
                    foreach (var child in (item as IEnumerable)?.Cast<object>().ToList() ?? new List<object>())
                        PrintRow(itemsView, views, slot++, child, w);
                }
                else
                    PrintRow(itemsView, views, slot++, item, w);
                rows++;
            }
            if (rows == 0)
            {
                if (itemsView.EmptyView is View emptyView)
                    PrintElement(emptyView, w);
                else if (itemsView.EmptyView != null)
                    PrintElement(ViewFor(itemsView, views, slot++, itemsView.EmptyViewTemplate, itemsView.EmptyView), w);
            }
            if (structured != null)
                PrintHeaderOrFooter(structured.Footer, structured.FooterTemplate, itemsView, views, ref slot, w);
            Forget(itemsView, views, slot);
        }

        private void PrintHeaderOrFooter(object content, DataTemplate template, ItemsView itemsView, List<ItemView> views, ref int slot, ScreenWriter w)
        {
            if (content is View view)
                PrintElement(view, w);
            else if (content != null)
                PrintElement(ViewFor(itemsView, views, slot++, template, content), w);
        }

        private void PrintRow(ItemsView itemsView, List<ItemView> views, int slot, object item, ScreenWriter w)
        {
            var view = ViewFor(itemsView, views, slot, itemsView.ItemTemplate, item);
            var selectable = itemsView as SelectableItemsView;
            if (selectable == null || selectable.SelectionMode == SelectionMode.None)
            {
                PrintElement(view, w);
                return;
            }
            var selected = selectable.SelectionMode == SelectionMode.Single ? Equals(selectable.SelectedItem, item) : selectable.SelectedItems.Contains(item);
            PrintTappable(view, w, () => Select(selectable, item), (v, part) =>
            {
                if (selected)
                    part.Line("*");
                PrintElement(v, part);
            });
        }

        private static void Select(SelectableItemsView view, object item)
        {
            if (view.SelectionMode == SelectionMode.Single)
                view.SelectedItem = item;
            else if (view.SelectedItems.Contains(item))
                view.SelectedItems.Remove(item);
            else
                view.SelectedItems.Add(item);
        }

        private void PrintCarousel(CarouselView carousel, ScreenWriter w)
        {
            var items = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            var views = _itemViews.GetOrCreateValue(carousel);
            if (items.Count > 0)
            {
                // Only the item at Position is printed, with Position held to the list's range:
                // Position 7 with 3 items prints "(3 of 3)" and the third item. Android's carousel
                // lays out every item and lets a person swipe between them.
                var position = Math.Max(0, Math.Min(carousel.Position, items.Count - 1));
                w.Line("(" + (position + 1) + " of " + items.Count + ")");
                PrintElement(ViewFor(carousel, views, 0, carousel.ItemTemplate, items[position]), w);
            }
            Forget(carousel, views, items.Count > 0 ? 1 : 0);
        }

        /// <summary>The view built from the template for the item at this place, kept while the item stays there.</summary>
        private static View ViewFor(ItemsView itemsView, List<ItemView> views, int slot, DataTemplate template, object item)
        {
            if (slot < views.Count && Equals(views[slot].Item, item) && views[slot].Template == template)
                return views[slot].View;
            var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : template;
            var content = chosen?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            itemsView.AddLogicalChild(view);
            var made = new ItemView { Item = item, Template = template, View = view };
            if (slot < views.Count)
            {
                itemsView.RemoveLogicalChild(views[slot].View);
                views[slot] = made;
            }
            else
                views.Add(made);
            return view;
        }

        private static void Forget(ItemsView itemsView, List<ItemView> views, int used)
        {
            for (var i = views.Count - 1; i >= used; i--)
            {
                itemsView.RemoveLogicalChild(views[i].View);
                views.RemoveAt(i);
            }
        }

        /// <summary>What a tap on the element does: its tap gestures, or its Command.</summary>
        private static Action TapOf(Element element)
        {
            if (element is View view)
            {
                var gestures = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (gestures.Count > 0)
                    return () => gestures.ForEach(g => g.SendTapped(view));
            }
            // Here any element whose type has a public Command property holding an ICommand can be
            // tapped as a whole, and the command runs only when CanExecute allows. Forms' Android
            // renderers have no such general rule.
            if (element.GetType().GetProperty("Command")?.GetValue(element) is ICommand command)
            {
                var parameter = element.GetType().GetProperty("CommandParameter")?.GetValue(element);
                return () =>
                {
                    if (command.CanExecute(parameter))
                        command.Execute(parameter);
                };
            }
            return null;
        }

        private static bool Enabled(VisualElement element) => element.IsEnabled && !element.InputTransparent;

        private static string Disabled(VisualElement element) => Enabled(element) ? string.Empty : " (disabled)";

        private static string Shown(string text, string placeholder, bool password)
        {
            if (string.IsNullOrEmpty(text))
                return "(" + placeholder + ")";
            return password ? new string('*', text.Length) : "\"" + text + "\"";
        }

        private static string TextOf(Label label)
        {
            var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
            // HTML is flattened to plain text here: <br> and </p> become line breaks and other
            // tags are dropped. So "<p>Hi</p><b>there</b>" prints as Hi, a line break, then there,
            // while Android shows the HTML styled.
            if (label.TextType == TextType.Html && text != null)
                text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty));
            return Transform(text, label.TextTransform);
        }

        private static string Transform(string text, TextTransform transform)
        {
            if (text == null)
                return null;
            return transform == TextTransform.Uppercase ? text.ToUpper() : transform == TextTransform.Lowercase ? text.ToLower() : text;
        }

        private static string ImageOf(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return "(image " + file.File + ")";
                case UriImageSource uri: return "(image " + uri.Uri + ")";
                case FontImageSource font: return "(icon " + font.Glyph + ")";
                case null: return null;
                default: return "(image)";
            }
        }

        private sealed class ItemView
        {
            public object Item;
            public DataTemplate Template;
            public View View;
        }
    }
}
