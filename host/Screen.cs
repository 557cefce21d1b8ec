// Plays the phone's part: the renderer. Xamarin.Forms has no native views here, so the page on top is written
// as text (title, toolbar, tabs, then each visible control in tree order, the items of each list with their
// templates created and bound, then the open popup and dialog), and what the user can work (buttons, taps,
// fields, list items) is collected alongside, for the commands. Pages are told when they come on and leave the
// screen (SendAppearing / SendDisappearing), as a platform does. Everything here runs on the UI thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Prism.Common;
using SelviRo.Core.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SelviRo.Host
{
    /// <summary>
    /// Chain finds the pages on screen, SyncPages compares them with _shown to send appearing and
    /// disappearing, and Build walks the visible page into a Snapshot whose taps, controls and
    /// numbered items the commands work on.
    /// </summary>
    public sealed class Screen
    {
        /// <summary>
        /// The private _names field of NameScope, read by NameOf to find an element's x:Name; when
        /// the field is absent this is null and NameOf skips that lookup.
        /// </summary>
        private static readonly FieldInfo s_names = typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly Dialogs _dialogs;
        /// <summary>
        /// Pages that have had SendAppearing and not yet SendDisappearing, in the order they came
        /// on, outermost first.
        /// </summary>
        private readonly List<Page> _shown = new List<Page>();
        /// <summary>
        /// Templated item views for each items view, keyed by item and reused across renders so a
        /// view keeps its state; the weak table lets an entry go once its list is collected.
        /// </summary>
        private readonly ConditionalWeakTable<Element, Dictionary<object, View>> _itemViews = new ConditionalWeakTable<Element, Dictionary<object, View>>();

        public Screen(Dialogs dialogs)
        {
            _dialogs = dialogs;
        }

        /// <summary>The pages on screen, outermost first: the top modal page (else the main page) followed down.</summary>
        public static List<Page> Chain()
        {
            // Example: a TabbedPage main page whose current tab is a NavigationPage with stack [A,
            // B] gives [TabbedPage, NavigationPage, B]; with a modal page open, the chain starts
            // at the top modal page instead.
            var chain = new List<Page>();
            var main = Application.Current?.MainPage;
            if (main == null)
            {
                return chain;
            }

            var modal = main.Navigation.ModalStack;
            for (var page = modal.Count > 0 ? modal[modal.Count - 1] : main; page != null;)
            {
                chain.Add(page);
                switch (page)
                {
                    case NavigationPage navigationPage:
                        page = navigationPage.CurrentPage;
                        break;
                    case TabbedPage tabbedPage:
                        page = tabbedPage.CurrentPage;
                        break;
                    case FlyoutPage flyoutPage:
                        // An open flyout covers the detail, so the chain follows the flyout while
                        // IsPresented is true.
                        page = flyoutPage.IsPresented ? flyoutPage.Flyout : flyoutPage.Detail;
                        break;
                    default:
                        page = null;
                        break;
                }
            }

            return chain;
        }

        /// <summary>The page the user sees.</summary>
        public static Page Visible => Chain().LastOrDefault();

        /// <summary>
        /// Does a platform's page work: each page in the app is marked platform-enabled (which releases the
        /// dialogs it was asked to show), the pages that came on screen get SendAppearing and those that left
        /// SendDisappearing. True when anything changed.
        /// </summary>
        public bool SyncPages()
        {
            var changed = false;
            var main = Application.Current?.MainPage;
            if (main == null)
            {
                return false;
            }

            // Marking a page counts as a change, so Settle goes round again and lets the dialogs
            // this releases appear.
            foreach (var page in new[] { main }.Concat(main.Navigation.ModalStack).SelectMany(PageUtilities.GetPageTree).ToList())
            {
                if (!page.IsPlatformEnabled)
                {
                    page.IsPlatformEnabled = true;
                    changed = true;
                }
            }

            var chain = Chain();
            // Pages that left are told innermost first, the reverse of the order they were added,
            // and each is removed before its SendDisappearing.
            foreach (var page in _shown.Where(p => !chain.Contains(p)).Reverse().ToList())
            {
                _shown.Remove(page);
                page.SendDisappearing();
                changed = true;
            }

            // Example: pushing C onto [TabbedPage, NavigationPage, B] makes B disappear and C
            // appear, while the two outer pages get nothing.
            foreach (var page in chain.Where(p => !_shown.Contains(p)))
            {
                _shown.Add(page);
                page.SendAppearing();
                changed = true;
            }

            // Settle repeats while this is true and counts the app as quiet once a pass changes
            // nothing.
            return changed;
        }

        /// <summary>The text the screen shows now.</summary>
        public string Render() => Build().Text;

        /// <summary>What the screen shows now, with what the user can work.</summary>
        internal Snapshot Build()
        {
            var snapshot = new Snapshot();
            var chain = Chain();
            var visible = chain.LastOrDefault();
            if (visible == null)
            {
                snapshot.Line("(no page)");
            }
            else
            {
                var navigationPage = chain.OfType<NavigationPage>().LastOrDefault();
                // The back arrow shows only when the stack holds more than the root page and the
                // current page keeps both its navigation bar and its back button.
                var canGoUp = navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1
                              && NavigationPage.GetHasNavigationBar(navigationPage.CurrentPage) && NavigationPage.GetHasBackButton(navigationPage.CurrentPage);
                snapshot.Line($"=== {(canGoUp ? "<- " : string.Empty)}{visible.Title} [{visible.GetType().Name}] ===");
                if (canGoUp)
                {
                    snapshot.Taps.Add(new Tap("<-", true, () => Up(navigationPage)));
                }

                // The title view is walked before the toolbar, so its texts and taps come first.
                var titleView = NavigationPage.GetTitleView(visible);
                if (titleView != null)
                {
                    Walk(titleView, snapshot);
                }

                // Toolbar items from every page in the chain; Distinct drops an item met twice,
                // and an item without text is named by its icon.
                var toolbar = chain.SelectMany(p => p.ToolbarItems).Distinct().ToList();
                if (toolbar.Count > 0)
                {
                    snapshot.Line("toolbar: " + string.Join(" ", toolbar.Select(t => $"<{t.Text ?? Describe(t.IconImageSource)}>")));
                    foreach (var item in toolbar)
                    {
                        // Activate goes through IMenuItemController, which is how Forms fires a
                        // toolbar item's command and click.
                        snapshot.Taps.Add(new Tap(item.Text ?? Describe(item.IconImageSource), item.IsEnabled, () => ((IMenuItemController)item).Activate()));
                    }
                }

                // Each tabbed page in the chain adds one tabs line, with the current tab between
                // asterisks.
                foreach (var tabbedPage in chain.OfType<TabbedPage>())
                {
                    snapshot.Line("tabs: " + string.Join(" | ", tabbedPage.Children.Select(t => t == tabbedPage.CurrentPage ? $"*{TabTitle(t)}*" : TabTitle(t))));
                    foreach (var tab in tabbedPage.Children)
                    {
                        snapshot.Taps.Add(new Tap(TabTitle(tab), true, () => SelectTab(tabbedPage, tab)));
                    }
                }

                snapshot.Line(string.Empty);
                Walk(visible, snapshot);
            }

            // Counts taken before any popup is walked, so every tap, control or item at or after
            // these positions belongs to a popup covering the page.
            snapshot.PopupStart = (snapshot.Taps.Count, snapshot.Controls.Count, snapshot.Items.Count);
            foreach (var popup in Popup.OpenPopups.ToList())
            {
                snapshot.Line($"--- popup [{popup.GetType().Name}] ---");
                snapshot.Popups.Add(popup);
                Walk(popup, snapshot);
                snapshot.Line("---");
            }

            // Only the last opened dialog is drawn; Answer also acts on that one.
            var dialogs = _dialogs.Open();
            if (dialogs.Count > 0)
            {
                snapshot.Line(dialogs.Last().ToString());
            }

            return snapshot;
        }

        /// <summary>
        /// The navigation bar's back arrow, as the Android head's renderer handles it: a PageBase that overrides it
        /// goes back through its view model, any other page is popped.
        /// </summary>
        private static void Up(NavigationPage navigationPage)
        {
            // A PageBase that asks to handle the back arrow gets it and nothing is popped here.
            if (navigationPage.CurrentPage is PageBase page && page.NeedOverrideSoftBackButton)
            {
                page.OnSoftBackButtonPressed();
                return;
            }

            // The pop is started and not awaited; Settle waits for the work it leaves on the UI
            // thread.
            _ = navigationPage.PopAsync();
        }

        /// <summary>
        /// A tab tap, as the Android head's tab renderer handles it on a SelectableTabbedPage: the active tab goes
        /// back to its root page; a tab left with a photo screen on top gets it popped.
        /// </summary>
        private static void SelectTab(TabbedPage tabbedPage, Page tab)
        {
            var leaving = tabbedPage.CurrentPage;
            if (tabbedPage is SelectableTabbedPage && leaving != null)
            {
                // Tapping the tab already shown pops it back to its root instead of switching.
                if (tab == leaving)
                {
                    _ = tab.Navigation.PopToRootAsync();
                    return;
                }

                var stack = leaving.Navigation.NavigationStack;
                // The photo page is matched by its full type name; its pop is posted, so it runs
                // after the switch to the new tab.
                if (stack.Count > 1 && stack[stack.Count - 1].GetType().FullName == "SelviRo.Photos.Views.PhotosPage")
                {
                    Device.BeginInvokeOnMainThread(async () => await leaving.Navigation.PopAsync());
                }
            }

            tabbedPage.CurrentPage = tab;
        }

        /// <summary>
        /// Example: a NavigationPage tab without a title whose root page is titled "Home" is named
        /// "Home"; with neither title, its type name is used.
        /// </summary>
        private static string TabTitle(Page tab) =>
            !string.IsNullOrEmpty(tab.Title) ? tab.Title : (tab as NavigationPage)?.RootPage?.Title ?? tab.GetType().Name;

        private void Walk(Element element, Snapshot s)
        {
            // An invisible element hides its whole subtree: nothing inside it is written or can be
            // tapped.
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            // The piece count before this element, so that after its children are walked, the
            // pieces added since then name its tap area.
            var start = s.Pieces.Count;
            var tap = TapOf(element);
            var walkChildren = true;
            switch (element)
            {
                case Label label:
                    // Caption also records the text as a label, which names the controls written
                    // after it.
                    var text = LabelText(label);
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        s.Caption(text);
                    }

                    // Each span with a tap gesture becomes its own tap, named by the span's text.
                    foreach (var span in label.FormattedText?.Spans.Where(sp => sp.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) ?? Enumerable.Empty<Span>())
                    {
                        var recognizer = span.GestureRecognizers.OfType<TapGestureRecognizer>().First();
                        s.Taps.Add(new Tap(span.Text, label.IsEnabled, () => recognizer.SendTapped(label)));
                    }

                    break;
                case SearchBar searchBar:
                    s.Control(searchBar, $"search {searchBar.Placeholder}: [{searchBar.Text}]", searchBar.Placeholder);
                    break;
                case Entry entry:
                    // A password is masked with one star per character, so "abc" shows as "***".
                    var shown = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                    s.Control(entry, Field(entry.Placeholder, shown) + (entry.IsReadOnly ? " (read-only)" : string.Empty), entry.Placeholder);
                    break;
                case Editor editor:
                    // An editor's line breaks show as " / " to keep the field on one line.
                    s.Control(editor, Field(editor.Placeholder, editor.Text?.Replace("\n", " / ")) + (editor.IsReadOnly ? " (read-only)" : string.Empty), editor.Placeholder);
                    break;
                case Button button:
                    // The transformed text is used, so an uppercased button is named as it shows;
                    // a button with no text is named by its image.
                    var shownName = !string.IsNullOrEmpty(button.Text) ? TextTransformUtilites.GetTransformedText(button.Text, button.TextTransform) : Describe(button.ImageSource);
                    if (shownName != null)
                    {
                        s.Piece($"<{shownName}>" + (button.IsEnabled ? string.Empty : " (disabled)"));
                    }

                    // A button that shows neither text nor image still gets a tap if it has an
                    // x:Name or AutomationId.
                    var name = shownName ?? NameOf(button);
                    if (name != null)
                    {
                        s.Taps.Add(new Tap(name, button.IsEnabled, button.SendClicked));
                    }

                    break;
                case ImageButton imageButton:
                    var imageName = Describe(imageButton.Source) ?? NameOf(imageButton);
                    s.Piece($"<{imageName}>");
                    // ImageButton's click goes through IButtonController.
                    s.Taps.Add(new Tap(imageName, imageButton.IsEnabled, () => ((IButtonController)imageButton).SendClicked()));
                    break;
                case Switch toggle:
                    s.Control(toggle, toggle.IsToggled ? "(on)" : "(off)");
                    break;
                case CheckBox checkBox:
                    s.Control(checkBox, checkBox.IsChecked ? "[x]" : "[ ]");
                    break;
                case RadioButton radio:
                    var content = radio.Content as string ?? radio.ContentAsString();
                    s.Control(radio, (radio.IsChecked ? "(o) " : "( ) ") + content, content);
                    // The radio button's content is already in its line, so its children are not
                    // walked again.
                    walkChildren = false;
                    break;
                case Picker picker:
                    // Example: Items [a, b] with SelectedIndex 1 gives "b"; when the index is -1
                    // or out of range, SelectedItem is shown instead.
                    var choice = (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : picker.SelectedItem)?.ToString();
                    s.Control(picker, $"{picker.Title}: [{choice}] of {string.Join(" | ", picker.Items)}", picker.Title, choice);
                    break;
                case DatePicker datePicker:
                    // An empty Format falls back to "d", the short date pattern; the time picker
                    // below falls back to "t", the short time pattern.
                    s.Control(datePicker, $"[date {datePicker.Date.ToString(string.IsNullOrEmpty(datePicker.Format) ? "d" : datePicker.Format)}]");
                    break;
                case TimePicker timePicker:
                    // Time is a TimeSpan, so it is added to today's date to format it as a clock
                    // time.
                    s.Control(timePicker, $"[time {DateTime.Today.Add(timePicker.Time).ToString(string.IsNullOrEmpty(timePicker.Format) ? "t" : timePicker.Format)}]");
                    break;
                case WebView webView:
                    s.Piece(webView.Source is UrlWebViewSource url ? $"web: {url.Url}"
                        : webView.Source is HtmlWebViewSource html ? $"html: {html.Html?.Length ?? 0} chars" : "web: (empty)");
                    break;
                case Image image:
                    // Inside a list item, images are left out of the item's line.
                    if (!s.InItem && image.Source != null)
                    {
                        s.Piece($"image: {Describe(image.Source)}");
                    }

                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        s.Piece("(busy)");
                    }

                    break;
                case ListView listView:
                    WalkListView(listView, s);
                    walkChildren = false;
                    break;
                case ItemsView itemsView:
                    WalkItemsView(itemsView, s);
                    walkChildren = false;
                    break;
                // Recorded for pull-to-refresh; its children are still walked.
                case RefreshView refreshView:
                    s.Refreshers.Add(refreshView);
                    break;
                // A bindable layout with a non-empty source and children lists each visible child
                // as a numbered item, whose tap is the first tap found inside it.
                case Layout<View> layout when !s.InItem && BindableLayout.GetItemsSource(layout) != null && layout.Children.Count > 0
                                               && BindableLayout.GetItemsSource(layout).Cast<object>().Any():
                    foreach (var child in layout.Children.Where(c => c.IsVisible))
                    {
                        var childView = child;
                        AddItem(s, child, () => ItemTap(childView)?.Invoke());
                    }

                    walkChildren = false;
                    break;
            }

            if (walkChildren)
            {
                // LogicalChildren is copied, so a walk that changes the tree does not disturb the
                // loop.
                foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                {
                    Walk(child, s);
                }
            }

            // Example: a tappable frame holding the labels "Orders" and "3" becomes the tap
            // "Orders 3" with Nested 2; buttons are left out here because they added their own
            // taps.
            if (tap != null && !(element is Button) && !(element is ImageButton))
            {
                var texts = s.Pieces.Skip(start).ToList();
                var name = texts.Count > 0 ? string.Join(" ", texts) : NameOf(element) ?? element.GetType().Name;
                s.Taps.Add(new Tap(name, (element as VisualElement)?.IsEnabled ?? true, tap) { Nested = texts.Count });
            }
        }

        /// <summary>What tapping the element does: its first tap gesture, else a Command property of its own.</summary>
        private static Action TapOf(Element element)
        {
            if (element is View view)
            {
                // Only the first tap gesture is used; further recognizers on the view are not
                // reached.
                var recognizer = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (recognizer != null)
                {
                    return () => recognizer.SendTapped(view);
                }
            }

            // Buttons are handled in Walk, and a RefreshView's Command is its refresh, not a tap.
            if (element is Button || element is ImageButton || element is RefreshView)
            {
                return null;
            }

            // Any property named Command of exactly type ICommand counts, so custom controls with
            // such a property are tappable.
            var commandProperty = element.GetType().GetProperties().FirstOrDefault(p => p.Name == "Command" && p.PropertyType == typeof(ICommand));
            if (commandProperty?.GetValue(element) is ICommand command)
            {
                // The command and its parameter are read when the tap is built; the tap runs the
                // command only while CanExecute is true.
                var parameter = element.GetType().GetProperty("CommandParameter")?.GetValue(element);
                return () =>
                {
                    if (command.CanExecute(parameter))
                    {
                        command.Execute(parameter);
                    }
                };
            }

            return null;
        }

        /// <summary>What tapping a list item's view does: its first tap in tree order (gesture or button), or null.</summary>
        private static Action ItemTap(Element element) => ItemTap(element, true);

        /// <summary>The item's own tap: its tap gesture or command, else the first of its buttons (unless buttons is false).</summary>
        private static Action ItemTap(Element element, bool buttons)
        {
            // Search is depth first in tree order: an invisible branch gives nothing, a button
            // gives its click when buttons is true, and otherwise the element's own tap comes
            // before its children's.
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return null;
            }

            if (element is Button button)
            {
                return buttons ? button.SendClicked : null;
            }

            return TapOf(element) ?? ((IElementController)element).LogicalChildren.Select(child => ItemTap(child, buttons)).FirstOrDefault(t => t != null);
        }

        private void WalkListView(ListView listView, Snapshot s)
        {
            // Lists inside list items are skipped, so items are never nested.
            if (s.InItem)
            {
                return;
            }

            if (listView.IsPullToRefreshEnabled)
            {
                s.Refreshers.Add(listView);
            }

            if (listView.HeaderElement != null)
            {
                Walk(listView.HeaderElement, s);
            }

            // TemplatedItems supplies the cells built from the list's templates.
            var items = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            if (listView.IsGroupingEnabled)
            {
                for (var g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    // The loop variables are copied because a for loop shares one variable across
                    // iterations, and each tap has to keep its own group and row.
                    var groupIndex = g;
                    if (group.HeaderContent != null)
                    {
                        s.Line("  == " + CellText(group.HeaderContent, s) + " ==");
                    }

                    for (var i = 0; i < group.Count; i++)
                    {
                        var cell = group[i];
                        var index = i;
                        // Numbers run on across groups, and across every list on the screen.
                        AddItem(s, cell, () => TapRow(listView, groupIndex, index, cell));
                    }
                }
            }
            else
            {
                for (var i = 0; i < items.Count; i++)
                {
                    var cell = items[i];
                    var index = i;
                    AddItem(s, cell, () => TapRow(listView, -1, index, cell));
                }
            }

            if (items.Count == 0)
            {
                s.Line("  (no items)");
            }

            if (listView.FooterElement != null)
            {
                Walk(listView.FooterElement, s);
            }
        }

        /// <summary>A tap on a row: the tap gesture of its view if it has one (which takes the touch), else the list's row tap.</summary>
        private static void TapRow(ListView listView, int group, int index, Cell cell)
        {
            // When the list handles ItemTapped, the row's buttons don't take the touch and only a
            // gesture or command inside the row can; otherwise the row's first button also counts.
            var own = CellTap(cell, !HandlesRowTaps(listView));
            if (own != null)
            {
                own();
            }
            else if (group < 0)
            {
                // A grouped list is told the group and the row inside it; a flat one only the row.
                listView.NotifyRowTapped(index, cell);
            }
            else
            {
                listView.NotifyRowTapped(group, index, cell);
            }
        }

        /// <summary>
        /// Only a ViewCell with a view can hold taps of its own; other cells always go to the
        /// list's row tap.
        /// </summary>
        private static Action CellTap(Cell cell, bool buttons) => cell is ViewCell viewCell && viewCell.View != null ? ItemTap(viewCell.View, buttons) : null;

        /// <summary>Whether the list reacts to a row's touch (ItemTapped has a handler); then a touch beside the row's buttons is the row's.</summary>
        private static bool HandlesRowTaps(ListView listView) =>
            typeof(ListView).GetField(nameof(ListView.ItemTapped), BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(listView) != null;

        private string CellText(Cell cell, Snapshot s)
        {
            // Written as an item so its parts join with " | " on one line, without a number.
            s.BeginItem();
            AddCell(cell, s);
            return string.Join(" | ", s.EndItem());
        }

        private void AddCell(Cell cell, Snapshot s)
        {
            switch (cell)
            {
                case ViewCell viewCell when viewCell.View != null:
                    Walk(viewCell.View, s);
                    break;
                case TextCell textCell:
                    // Caption skips empty text, so a cell without Detail shows only its Text.
                    s.Caption(textCell.Text);
                    s.Caption(textCell.Detail);
                    break;
                case SwitchCell switchCell:
                    s.Caption(switchCell.Text);
                    // The cell's text doubles as the control's name, so the switch or entry can be
                    // found by it.
                    s.Control(switchCell, switchCell.On ? "(on)" : "(off)", switchCell.Text);
                    break;
                case EntryCell entryCell:
                    s.Caption(entryCell.Label);
                    s.Control(entryCell, Field(entryCell.Placeholder, entryCell.Text), entryCell.Label);
                    break;
            }
        }

        private void AddItem(Snapshot s, Element view, Action tap)
        {
            s.BeginItem();
            if (view is Cell cell)
            {
                AddCell(cell, s);
            }
            else
            {
                Walk(view, s);
            }

            var parts = s.EndItem();
            // Items are numbered from 1, counting everything already listed on the screen: with a
            // first list of 3 items, a second list starts at 4.
            var number = s.Items.Count + 1;
            s.Items.Add(new ListItem(number, string.Join(" | ", parts), tap));
            s.Line($"  {number}. {string.Join(" | ", parts)}");
        }

        private void WalkItemsView(ItemsView itemsView, Snapshot s)
        {
            if (s.InItem)
            {
                return;
            }

            var structured = itemsView as StructuredItemsView;
            if (structured != null)
            {
                WalkDecoration(itemsView, structured.Header, structured.HeaderTemplate, s);
            }

            // The source is copied, so the walk works on a fixed list even if the app changes the
            // collection.
            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (itemsView is CarouselView carousel && source.Count > 0)
            {
                // A carousel shows one item at a time: the one at its position.
                s.Line($"  ({Math.Min(Math.Max(carousel.Position, 0), source.Count - 1) + 1} of {source.Count})");
                // Example: Position 5 with 3 items shows "(3 of 3)" and the item at index 2; a
                // Position of -1 shows the first item.
                source = new List<object> { source[Math.Min(Math.Max(carousel.Position, 0), source.Count - 1)] };
            }

            // When grouped, each source entry is a group: its header line comes from
            // GroupHeaderTemplate or its ToString, and its own elements become the items.
            var grouped = itemsView is GroupableItemsView groupable && groupable.IsGrouped;
            var views = _itemViews.GetOrCreateValue(itemsView);
            // Keys realized in this pass; views whose items are no longer listed are dropped
            // below.
            var used = new HashSet<object>();
            foreach (var entry in source)
            {
                if (grouped)
                {
                    var header = ((GroupableItemsView)itemsView).GroupHeaderTemplate;
                    s.Line("  == " + (header == null ? entry?.ToString() : ItemText(itemsView, entry, header, views, used, s)) + " ==");
                    foreach (var item in (entry as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        AddItemsViewItem(itemsView, item, views, used, s);
                    }
                }
                else
                {
                    AddItemsViewItem(itemsView, entry, views, used, s);
                }
            }

            // Dropping stale views means an item that is removed and later added back gets a fresh
            // view.
            foreach (var stale in views.Keys.Where(k => !used.Contains(k)).ToList())
            {
                views.Remove(stale);
            }

            if (source.Count == 0)
            {
                switch (itemsView.EmptyView)
                {
                    case View emptyView:
                        // The renderers make the empty view a child of the list, so it binds to the list's context.
                        if (emptyView.Parent == null)
                        {
                            emptyView.Parent = itemsView;
                        }

                        Walk(emptyView, s);
                        break;
                    case null:
                        s.Line("  (no items)");
                        break;
                    default:
                        if (itemsView.EmptyViewTemplate != null)
                        {
                            // An empty view that is not a View is realized through the template,
                            // keyed like an item.
                            Walk(Realize(itemsView, itemsView.EmptyView, itemsView.EmptyViewTemplate, views, used), s);
                        }
                        else
                        {
                            s.Line(itemsView.EmptyView.ToString());
                        }

                        break;
                }
            }

            if (structured != null)
            {
                WalkDecoration(itemsView, structured.Footer, structured.FooterTemplate, s);
            }
        }

        /// <summary>
        /// A header or footer can be a View, an object with a template, or a plain object shown by
        /// its ToString.
        /// </summary>
        private void WalkDecoration(ItemsView itemsView, object content, DataTemplate template, Snapshot s)
        {
            if (content is View view)
            {
                if (view.Parent == null)
                {
                    view.Parent = itemsView;
                }

                Walk(view, s);
            }
            else if (content != null && template != null)
            {
                // The realized header or footer is stored in the same per-list table as the items.
                var views = _itemViews.GetOrCreateValue(itemsView);
                Walk(Realize(itemsView, content, template, views, new HashSet<object>()), s);
            }
            else if (content != null)
            {
                s.Line(content.ToString());
            }
        }

        private string ItemText(ItemsView itemsView, object item, DataTemplate template, Dictionary<object, View> views, HashSet<object> used, Snapshot s)
        {
            s.BeginItem();
            Walk(Realize(itemsView, item, template, views, used), s);
            return string.Join(" | ", s.EndItem());
        }

        private void AddItemsViewItem(ItemsView itemsView, object item, Dictionary<object, View> views, HashSet<object> used, Snapshot s)
        {
            // Without a template, the item's ToString is its line, and tapping it goes to
            // selection.
            if (itemsView.ItemTemplate == null)
            {
                var number = s.Items.Count + 1;
                s.Items.Add(new ListItem(number, item?.ToString(), () => Select(itemsView, item, null)));
                s.Line($"  {number}. {item}");
                return;
            }

            var view = Realize(itemsView, item, itemsView.ItemTemplate, views, used);
            AddItem(s, view, () => Select(itemsView, item, view));
        }

        /// <summary>A tap on a collection item: its own tap gesture, else selection (single or multiple).</summary>
        private static void Select(ItemsView itemsView, object item, View view)
        {
            // A tap inside the item's view comes first; selection is used only when the view has
            // none.
            var own = view == null ? null : ItemTap(view);
            if (own != null)
            {
                own();
                return;
            }

            if (itemsView is SelectableItemsView selectable)
            {
                switch (selectable.SelectionMode)
                {
                    case SelectionMode.Single:
                        // Single mode replaces the selection; Multiple toggles the item in
                        // SelectedItems; any other mode falls through.
                        selectable.SelectedItem = item;
                        return;
                    case SelectionMode.Multiple:
                        if (selectable.SelectedItems.Contains(item))
                        {
                            selectable.SelectedItems.Remove(item);
                        }
                        else
                        {
                            selectable.SelectedItems.Add(item);
                        }

                        return;
                }
            }

            if (itemsView is CarouselView carousel)
            {
                carousel.CurrentItem = item;
                return;
            }

            // Reached when nothing applies, for example a list with selection off whose item has
            // no tap of its own.
            throw new InvalidOperationException("Tapping this item does nothing.");
        }

        /// <summary>The item's view from its template, bound to the item and kept while the item is listed.</summary>
        private static View Realize(ItemsView itemsView, object item, DataTemplate template, Dictionary<object, View> views, HashSet<object> used)
        {
            // A null item is keyed by typeof(void), since a Dictionary cannot take null keys.
            var key = item ?? typeof(void);
            used.Add(key);
            var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : template;
            // A cached view is reused only when the selector still picks the template that made
            // it; a different choice builds a new view.
            if (views.TryGetValue(key, out var view) && Equals(view.GetValue(TemplateProperty), chosen))
            {
                return view;
            }

            view = chosen.CreateContent() as View ?? throw new InvalidOperationException($"The template of {itemsView.GetType().Name} makes no view.");
            view.SetValue(TemplateProperty, chosen);
            view.BindingContext = item;
            // Parenting the view under the list lets NameOf and other walks up the tree reach the
            // list and its page.
            view.Parent = itemsView;
            views[key] = view;
            return view;
        }

        /// <summary>
        /// Attached to each realized view to record the template that made it, which Realize
        /// compares on reuse.
        /// </summary>
        private static readonly BindableProperty TemplateProperty =
            BindableProperty.CreateAttached("HostTemplate", typeof(DataTemplate), typeof(Screen), null);

        internal static string LabelText(Label label)
        {
            // Spans are joined with nothing in between; plain text gets its TextTransform, as it
            // shows on screen.
            var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(sp => sp.Text))
                : TextTransformUtilites.GetTransformedText(label.Text, label.TextTransform);
            if (text != null && label.TextType == TextType.Html)
            {
                // Shown as a phone shows HTML: a <br> breaks the line, the other tags don't show.
                text = Regex.Replace(Regex.Replace(text, @"\s+", " "), @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
                text = System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", " "));
                // Example: "<b>Hi</b><br/>there &amp; you" becomes "Hi", a line break, then "there
                // & you".
                return string.Join("\n", text.Split('\n').Select(line => Regex.Replace(line, " +", " ").Trim()).Where(line => line.Length > 0));
            }

            // Plain text keeps no line breaks: every run of whitespace, newlines included, becomes
            // one space.
            return text == null ? null : Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Example: placeholder "Email" and text "a" give "Email: [a]"; with no placeholder, just
        /// "[a]".
        /// </summary>
        private static string Field(string placeholder, string text) =>
            string.IsNullOrEmpty(placeholder) ? $"[{text}]" : $"{placeholder}: [{text}]";

        /// <summary>An image source as its file, URI or kind.</summary>
        internal static string Describe(ImageSource source)
        {
            switch (source)
            {
                // Null comes back for a missing source, so callers can fall back to NameOf.
                case null:
                    return null;
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                case FontImageSource font:
                    return $"glyph {font.Glyph}";
                default:
                    return source.GetType().Name;
            }
        }

        /// <summary>The element's x:Name (or AutomationId), from its page's name scope.</summary>
        internal static string NameOf(Element element)
        {
            if (!string.IsNullOrEmpty(element.AutomationId))
            {
                return element.AutomationId;
            }

            // Climbs from the element through its parents; the nearest name scope that maps a name
            // to this exact object wins.
            for (Element scope = element; scope != null; scope = scope.Parent)
            {
                if (NameScope.GetNameScope(scope) is NameScope names && s_names?.GetValue(names) is Dictionary<string, object> map)
                {
                    var name = map.FirstOrDefault(pair => ReferenceEquals(pair.Value, element)).Key;
                    if (name != null)
                    {
                        return name;
                    }
                }
            }

            // StyleId is the last resort; null when nothing names the element.
            return string.IsNullOrEmpty(element.StyleId) ? null : element.StyleId;
        }
    }

    /// <summary>A screen as text, with what can be worked on it.</summary>
    internal sealed class Snapshot
    {
        /// <summary>
        /// The screen's text, one entry per line.
        /// </summary>
        private readonly List<string> _lines = new List<string>();
        /// <summary>
        /// Every caption in writing order; each Control keeps this same list and its position in
        /// it.
        /// </summary>
        private readonly List<string> _labels = new List<string>();
        /// <summary>
        /// Non-null while a list item is being written; its parts are joined onto the item's line.
        /// </summary>
        private List<string> _item;

        /// <summary>
        /// Every piece in writing order, whether it went to a line or to an item; Walk counts them
        /// to name tap areas.
        /// </summary>
        public List<string> Pieces { get; } = new List<string>();

        public List<Tap> Taps { get; } = new List<Tap>();

        public List<Control> Controls { get; } = new List<Control>();

        public List<ListItem> Items { get; } = new List<ListItem>();

        public List<Element> Refreshers { get; } = new List<Element>();

        public List<Popup> Popups { get; } = new List<Popup>();

        /// <summary>Where the open popups' taps, controls and items start (they cover the page).</summary>
        public (int Taps, int Controls, int Items) PopupStart { get; set; }

        public bool InItem => _item != null;

        public string Text => string.Join(Environment.NewLine, _lines);

        public void Line(string line) => _lines.Add(line);

        /// <summary>A piece of text: its own line, or a part of the list item being written.</summary>
        public void Piece(string text)
        {
            // Empty or blank text adds nothing, not even an empty line.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            Pieces.Add(text);
            if (_item != null)
            {
                // An item stays on one line: its line breaks show as " / ".
                _item.Add(text.Replace("\n", " / "));
            }
            else
            {
                _lines.Add(text);
            }
        }

        /// <summary>A label's text: a piece that also names the controls around it.</summary>
        public void Caption(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            _labels.Add(text);
            Piece(text);
        }

        public void Control(Element element, string shown, params string[] names)
        {
            Piece(shown);
            // Its own names are the given names, its x:Name, and the names of each ContentView
            // wrapped around it.
            var own = names.Append(Screen.NameOf(element)).ToList();
            for (var parent = element.Parent as ContentView; parent != null; parent = parent.Parent as ContentView)
            {
                own.Add(Screen.NameOf(parent));
            }

            // The visible labels in the same layout, whether written before or after it.
            var siblings = (element.Parent as Layout)?.Children.OfType<Label>().Where(l => l.IsVisible).Select(Screen.LabelText) ?? Enumerable.Empty<string>();
            // The shared label list and the current count are handed over, so Labels can later
            // read the caption written just after this control.
            Controls.Add(new Control(element, _labels, _labels.Count, own, siblings.ToList()));
        }

        public void BeginItem() => _item = new List<string>();

        /// <summary>
        /// Hands back the item's parts and leaves item mode, so later pieces go to lines again.
        /// </summary>
        public List<string> EndItem()
        {
            var item = _item;
            _item = null;
            return item;
        }
    }

    internal sealed class Tap
    {
        public Tap(string text, bool enabled, Action action)
        {
            // A null name becomes empty, so matching on Text never meets null.
            Text = text ?? string.Empty;
            Enabled = enabled;
            Action = action;
        }

        public string Text { get; }

        public bool Enabled { get; }

        public Action Action { get; }

        /// <summary>How many pieces of text the tap area holds (inner areas hold fewer).</summary>
        public int Nested { get; set; }
    }

    /// <summary>A control the user sets (field, picker, switch, date), with the names it can be found by.</summary>
    internal sealed class Control
    {
        private readonly List<string> _labels;
        /// <summary>
        /// The number of captions written before the control.
        /// </summary>
        private readonly int _labelIndex;

        public Control(Element element, List<string> labels, int labelIndex, IEnumerable<string> names, List<string> siblings)
        {
            Element = element;
            _labels = labels;
            _labelIndex = labelIndex;
            Names = names.Where(n => !string.IsNullOrWhiteSpace(n)).ToList();
            Siblings = siblings;
        }

        public Element Element { get; }

        /// <summary>Its own names: placeholder or title, x:Name.</summary>
        public List<string> Names { get; }

        /// <summary>The labels beside it in its layout.</summary>
        public List<string> Siblings { get; }

        /// <summary>The label written before it, and (for switches, check boxes and radio buttons) the one after.</summary>
        public IEnumerable<string> Labels
        {
            // Example: captions ["Name", "Remember me"] with a switch recorded after the first: it
            // yields "Name" and then "Remember me", while an entry at that spot yields only
            // "Name".
            get
            {
                if (_labelIndex > 0)
                {
                    yield return _labels[_labelIndex - 1];
                }

                if ((Element is Switch || Element is CheckBox || Element is RadioButton) && _labelIndex < _labels.Count)
                {
                    yield return _labels[_labelIndex];
                }
            }
        }
    }

    internal sealed class ListItem
    {
        public ListItem(int number, string text, Action tap)
        {
            // The number printed in front of the item, counted from 1.
            Number = number;
            Text = text;
            Tap = tap;
        }

        public int Number { get; }

        public string Text { get; }

        public Action Tap { get; }
    }
}
