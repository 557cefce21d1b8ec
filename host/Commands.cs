// Plays the phone's part: the user's hands. Each command works what the screen shows (found by its text, label,
// placeholder or x:Name) on the UI thread, the way a touch on a phone would, then waits until the app is quiet.
// Errors come back as exceptions with a one-line message.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace SelviRo.Host
{
    public sealed class Commands
    {
        private static readonly BindablePropertyKey s_isFocused = (BindablePropertyKey)typeof(VisualElement)
            .GetField("IsFocusedPropertyKey", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);

        private readonly Phone _phone;

        internal Commands(Phone phone)
        {
            _phone = phone;
        }

        public static string Help =>
            "tap TEXT | item N | type FIELD TEXT | pick PICKER ITEM | toggle NAME | date NAME yyyy-mm-dd | answer TEXT | card NUMBER MM/YY CVV | back | refresh | scroll | swipe | wait | show | quit"
            + " (a FIELD or PICKER of several words in quotes; NAME#N is the Nth of those that fit NAME, #N the Nth of its kind)";

        /// <summary>Runs one input line. A device request for a typed line (a file path, spoken words) takes the line as it is.</summary>
        public void Execute(string line)
        {
            if (_phone.Dialogs.Top?.TakesLine == true)
            {
                Run(() => _phone.Dialogs.Answer(line.Trim()));
                return;
            }

            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }

            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "tap":
                    Tap(rest);
                    break;
                case "item":
                    Item(int.TryParse(rest, out var number) ? number : throw new InvalidOperationException("item takes a number."));
                    break;
                case "type":
                    Type(rest);
                    break;
                case "pick":
                    Pick(rest);
                    break;
                case "toggle":
                    Toggle(rest);
                    break;
                case "date":
                    var last = rest.LastIndexOf(' ');
                    if (last < 0)
                    {
                        throw new InvalidOperationException("date takes a name and yyyy-mm-dd.");
                    }

                    Date(Unquote(rest.Substring(0, last)), rest.Substring(last + 1));
                    break;
                case "answer":
                    Answer(rest);
                    break;
                case "card":
                    var card = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Card(card.ElementAtOrDefault(0), card.ElementAtOrDefault(1), card.ElementAtOrDefault(2));
                    break;
                case "back":
                    Back();
                    break;
                case "refresh":
                    Refresh();
                    break;
                case "scroll":
                    Scroll();
                    break;
                case "swipe":
                    Swipe();
                    break;
                case "wait":
                case "show":
                    _phone.Settle();
                    break;
                case "quit":
                    _phone.HasQuit = true;
                    break;
                case "help":
                    Console.WriteLine(Help);
                    break;
                default:
                    throw new InvalidOperationException($"Unknown command '{verb}': {Help}");
            }
        }

        /// <summary>Taps the button, toolbar item, tab or tap area whose text equals (else contains) text.</summary>
        public void Tap(string text) => Run(() =>
        {
            var snapshot = Current(out var from);
            var tap = Best(snapshot.Taps.Skip(from.Taps), t => new[] { t.Text }, null, text, t => t.Nested)
                      ?? throw new InvalidOperationException($"Nothing to tap shows '{text}'.");
            if (!tap.Enabled)
            {
                throw new InvalidOperationException($"'{tap.Text}' is disabled.");
            }

            tap.Action();
        });

        /// <summary>Taps the Nth item (from 1) of the lists on screen.</summary>
        public void Item(int number) => Run(() =>
        {
            var snapshot = Current(out var from);
            var items = snapshot.Items.Skip(from.Items).ToList();
            if (number < 1 || number > items.Count)
            {
                throw new InvalidOperationException($"There is no item {number} ({items.Count} shown).");
            }

            items[number - 1].Tap();
        });

        /// <summary>"FIELD TEXT": FIELD is quoted, or the longest leading words that name a field, or the first word.</summary>
        public void Type(string fieldAndText) => Run(() =>
        {
            var (field, text) = Split(fieldAndText, IsTextField);
            Type(field, text);
        });

        /// <summary>Types text into the entry or editor found by placeholder, the label before it or x:Name.</summary>
        public void Type(string field, string text) => Run(() =>
        {
            var element = Find(field, IsTextField, "field");
            switch (element)
            {
                case SearchBar searchBar:
                    searchBar.Text = text;
                    searchBar.OnSearchButtonPressed();
                    break;
                case InputView input:
                    if (!input.IsEnabled || input.IsReadOnly)
                    {
                        throw new InvalidOperationException($"'{field}' is read-only.");
                    }

                    input.SetValue(s_isFocused, true);
                    input.Text = text.Length > input.MaxLength ? text.Substring(0, input.MaxLength) : text;
                    input.SetValue(s_isFocused, false);
                    break;
                case EntryCell entryCell:
                    entryCell.Text = text;
                    break;
            }
        });

        /// <summary>"PICKER ITEM": selects the item (equal, else containing ITEM) of the picker found by title, label or x:Name.</summary>
        public void Pick(string pickerAndItem) => Run(() =>
        {
            var (pickerName, item) = Split(pickerAndItem, e => e is Picker);
            Pick(pickerName, item);
        });

        public void Pick(string pickerName, string item) => Run(() =>
        {
            var picker = (Picker)Find(pickerName, e => e is Picker, "picker");
            var index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, item, StringComparison.OrdinalIgnoreCase))
                                             ?? picker.Items.FirstOrDefault(i => i.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0));
            if (index < 0)
            {
                throw new InvalidOperationException($"'{picker.Title}' has no item '{item}' ({string.Join(" | ", picker.Items)}).");
            }

            picker.SelectedIndex = index;
        });

        /// <summary>Flips the switch or check box (or checks the radio button) found by its label or x:Name.</summary>
        public void Toggle(string name) => Run(() =>
        {
            switch (Find(name, e => e is Switch || e is CheckBox || e is RadioButton || e is SwitchCell, "switch or check box"))
            {
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    break;
                case RadioButton radio:
                    radio.IsChecked = true;
                    break;
                case SwitchCell cell:
                    cell.On = !cell.On;
                    break;
            }
        });

        /// <summary>Sets the date picker found by its label or x:Name to yyyy-mm-dd.</summary>
        public void Date(string name, string date) => Run(() =>
        {
            if (!DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var value))
            {
                throw new InvalidOperationException($"'{date}' is not a yyyy-mm-dd date.");
            }

            ((DatePicker)Find(name, e => e is DatePicker, "date picker")).Date = value;
        });

        /// <summary>Submits a card (number, MM/YY, security code) on the payment form's web view shown.</summary>
        public void Card(string number, string expiration, string cvv) => Run(() =>
        {
            Current(out _);
            if (!Devices.CardForm.Submit(Screen.Visible, number, expiration, cvv))
            {
                throw new InvalidOperationException("No card form shows.");
            }
        });

        /// <summary>Answers the open dialog: a button by its text; a prompt or a typed-line request takes the text.</summary>
        public void Answer(string text) => Run(() => _phone.Dialogs.Answer(text));

        /// <summary>Pulls the first list (or refresh view) on screen down to refresh it.</summary>
        public void Refresh() => Run(() =>
        {
            var snapshot = Current(out var from);
            switch (snapshot.Refreshers.FirstOrDefault() ?? throw new InvalidOperationException("Nothing on screen refreshes."))
            {
                case ListView listView:
                    listView.BeginRefresh();
                    break;
                case RefreshView refreshView:
                    refreshView.IsRefreshing = true;
                    break;
            }
        });

        /// <summary>
        /// Swipes the scroll views of the open popup (else of the page) to their end, as a finger does; the text
        /// screen lays nothing out, so each reports a scroll past its end.
        /// </summary>
        public void Scroll() => Run(() =>
        {
            var scrollViews = Descendants(Top()).OfType<ScrollView>().Where(v => v.IsVisible).ToList();
            if (scrollViews.Count == 0)
            {
                throw new InvalidOperationException("Nothing on screen scrolls.");
            }

            foreach (var scrollView in scrollViews)
            {
                ((IScrollViewController)scrollView).SetScrolledPosition(0, Math.Max(1, scrollView.ContentSize.Height - scrollView.Height));
            }
        });

        /// <summary>Swipes the carousel of the open popup (else of the page) to its next item (a looping one from its last to its first).</summary>
        public void Swipe() => Run(() =>
        {
            var carousel = Descendants(Top()).OfType<CarouselView>().FirstOrDefault(v => v.IsVisible)
                           ?? throw new InvalidOperationException("No carousel shows.");
            var items = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (items.Count == 0 || (carousel.Position + 1 >= items.Count && !carousel.Loop))
            {
                throw new InvalidOperationException("The carousel has no next item.");
            }

            // As the renderer does after a swipe: the item shown and its position.
            var next = (carousel.Position + 1) % items.Count;
            carousel.CurrentItem = items[next];
            carousel.Position = next;
        });

        /// <summary>What a finger on the screen touches: the open popup, else the page (an open dialog covers both).</summary>
        private Element Top()
        {
            Current(out _);
            return Xamarin.CommunityToolkit.UI.Views.Popup.OpenPopups.LastOrDefault() ?? (Element)Screen.Visible;
        }

        private static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(child => new[] { child }.Concat(Descendants(child)));

        /// <summary>
        /// The phone's back button, as the Android head handles it: an open dialog or popup is cancelled; else if
        /// App.ShouldNavigateToLogin() the app has handled it; else if App.PromptToConfirmExit the user is asked
        /// whether to leave; else the page on top gets the back button (an unhandled back closes a modal page, or
        /// leaves the app at its first page).
        /// </summary>
        public void Back() => Run(() =>
        {
            if (_phone.Dialogs.Top != null)
            {
                _phone.Dialogs.Answer(null);
                return;
            }

            var popup = Xamarin.CommunityToolkit.UI.Views.Popup.OpenPopups.LastOrDefault();
            if (popup != null)
            {
                popup.Dismiss(null);
                return;
            }

            if (Application.Current is App app)
            {
                if (app.ShouldNavigateToLogin())
                {
                    return;
                }

                if (app.PromptToConfirmExit)
                {
                    _ = Leave();
                    return;
                }
            }

            var main = Application.Current.MainPage;
            var modal = main.Navigation.ModalStack;
            var top = modal.Count > 0 ? modal[modal.Count - 1] : main;
            if (!top.SendBackButtonPressed())
            {
                if (modal.Count > 0)
                {
                    _ = main.Navigation.PopModalAsync();
                }
                else
                {
                    _phone.HasQuit = true;
                }
            }
        });

        private async System.Threading.Tasks.Task Leave()
        {
            if (await _phone.Dialogs.Choose("exit", "Exit", "Do you want to leave the app?", "Yes", "No") == "Yes")
            {
                _phone.HasQuit = true;
            }
        }

        /// <summary>Runs action on the UI thread (an open dialog blocks the page), then waits until the app is quiet.</summary>
        private void Run(Action action)
        {
            if (FormsPlatform.IsUiThread)
            {
                action();
                return;
            }

            FormsPlatform.Invoke(action);
            _phone.Settle();
        }

        /// <summary>
        /// The screen now, and where its working part starts: the open popup when there is one. An open dialog
        /// covers the page.
        /// </summary>
        private Snapshot Current(out (int Taps, int Controls, int Items) from)
        {
            var dialog = _phone.Dialogs.Top;
            if (dialog != null)
            {
                throw new InvalidOperationException($"The {dialog.Kind} '{dialog.Title}' is open: answer it first.");
            }

            var snapshot = _phone.Screen.Build();
            from = snapshot.Popups.Count > 0 ? snapshot.PopupStart : (0, 0, 0);
            return snapshot;
        }

        private static bool IsTextField(Element element) => element is InputView || element is EntryCell;

        /// <summary>
        /// The control of the kind that fits name best; "NAME#N" is the Nth in screen order of those that fit NAME
        /// best (of several under the same label), "#N" the Nth of the kind on screen.
        /// </summary>
        private Element Find(string name, Func<Element, bool> kind, string what)
        {
            var snapshot = Current(out var from);
            var controls = snapshot.Controls.Skip(from.Controls).Where(c => kind(c.Element)).ToList();
            var nth = Regex.Match(Unquote(name.Trim()), @"^(.*)#(\d+)$");
            if (nth.Success)
            {
                var label = nth.Groups[1].Value.Trim();
                var fitting = label.Length == 0 ? controls : Ranked(controls, c => c.Names, c => c.Siblings.Concat(c.Labels), label)
                    .GroupBy(c => c.Score).OrderBy(g => g.Key).FirstOrDefault()?.OrderBy(c => c.Order).Select(c => c.Candidate).ToList();
                var number = int.Parse(nth.Groups[2].Value);
                return fitting != null && number >= 1 && number <= fitting.Count ? fitting[number - 1].Element
                    : throw new InvalidOperationException($"There is no {what} {number} named '{label}' ({fitting?.Count ?? 0} shown).");
            }

            var control = Best(controls, c => c.Names, c => c.Siblings.Concat(c.Labels), name,
                              c => c.Labels.Contains(name, StringComparer.OrdinalIgnoreCase) ? 0 : c.Siblings.Contains(name, StringComparer.OrdinalIgnoreCase) ? 1 : 2)
                          ?? throw new InvalidOperationException($"No {what} is named '{name}'.");
            return control.Element;
        }

        /// <summary>
        /// The candidate that fits name best: its own names equal, its labels equal, its own names contain, its
        /// labels contain; then the one with least inside (innermost), then the first on screen.
        /// </summary>
        private static T Best<T>(IEnumerable<T> candidates, Func<T, IEnumerable<string>> names, Func<T, IEnumerable<string>> labels, string name, Func<T, int> size)
            where T : class =>
            Ranked(candidates, names, labels, name)
                .OrderBy(c => c.Score).ThenBy(c => size(c.Candidate)).ThenBy(c => c.Order)
                .Select(c => c.Candidate).FirstOrDefault();

        /// <summary>The candidates that fit name, each with its screen order and how well it fits (lower is better).</summary>
        private static IEnumerable<(T Candidate, int Order, int Score)> Ranked<T>(IEnumerable<T> candidates, Func<T, IEnumerable<string>> names, Func<T, IEnumerable<string>> labels, string name)
        {
            name = Unquote(name.Trim());
            int Score(T candidate)
            {
                var own = names(candidate).Where(n => n != null).Select(n => n.Trim()).ToList();
                var near = labels?.Invoke(candidate).Where(n => n != null).Select(n => n.Trim()).ToList() ?? new List<string>();
                if (own.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                {
                    return 0;
                }

                if (near.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                {
                    return 1;
                }

                if (own.Any(n => n.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    return 2;
                }

                return near.Any(n => n.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0) ? 3 : int.MaxValue;
            }

            return candidates.Select((candidate, order) => (candidate, order, Score(candidate))).Where(c => c.Item3 < int.MaxValue);
        }

        /// <summary>Splits "NAME TEXT": a quoted NAME, else the longest leading words that name a control of the kind, else the first word.</summary>
        private (string Name, string Text) Split(string input, Func<Element, bool> kind)
        {
            input = input.Trim();
            if (input.StartsWith("\""))
            {
                var end = input.IndexOf('"', 1);
                if (end > 0)
                {
                    return (input.Substring(1, end - 1), Unquote(input.Substring(end + 1).Trim()));
                }
            }

            var words = input.Split(' ');
            var snapshot = Current(out var from);
            var controls = snapshot.Controls.Skip(from.Controls).Where(c => kind(c.Element)).ToList();
            for (var count = words.Length - 1; count > 1; count--)
            {
                var name = string.Join(" ", words.Take(count));
                if (controls.Any(c => c.Names.Concat(c.Labels).Any(n => string.Equals(n.Trim(), name, StringComparison.OrdinalIgnoreCase))))
                {
                    return (name, string.Join(" ", words.Skip(count)));
                }
            }

            return (words[0], Unquote(string.Join(" ", words.Skip(1))));
        }

        private static string Unquote(string text) =>
            text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
    }
}
