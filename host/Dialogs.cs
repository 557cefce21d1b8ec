// Plays the phone's part: the dialogs a platform shows over the app. Xamarin.Forms' Page.DisplayAlert,
// DisplayActionSheet and DisplayPromptAsync send MessagingCenter signals that a platform answers; they stay open
// here until the user answers them. The host's own questions (exit, the fingerprint prompt) and the device's
// requests for a typed line (a file path for a picker, words for speech) join the same list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SelviRo.Host
{
    public sealed class Dialogs
    {
        private readonly List<Dialog> _open = new List<Dialog>();

        /// <summary>Answers the Forms dialog signals and the device's prompts (pickers, fingerprint).</summary>
        public void Attach()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
                Open(new Dialog("alert", args.Title, args.Message, new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList(),
                    answer => args.SetResult(answer != null && answer == args.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) =>
                Open(new Dialog("action sheet", args.Title, null,
                    new[] { args.Destruction }.Concat(args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Cancel }).Where(b => b != null).ToList(),
                    args.SetResult)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) =>
                Open(new Dialog("prompt", args.Title, args.Message, new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList(),
                    args.SetResult) { TakesText = true, Placeholder = args.Placeholder, Text = args.InitialValue }));
            DevicePrompts.AskForPath = AskLine;
            CrossFingerprint.Current = new PromptFingerprint(async config =>
                await Choose("fingerprint", config.Title, config.Reason, "ok", "cancel") == "ok"
                    ? FingerprintAuthenticationResultStatus.Succeeded
                    : FingerprintAuthenticationResultStatus.Canceled);
        }

        /// <summary>The dialog on top (the last opened), or null.</summary>
        public Dialog Top
        {
            get
            {
                lock (_open)
                {
                    return _open.LastOrDefault();
                }
            }
        }

        public IReadOnlyList<Dialog> Open()
        {
            lock (_open)
            {
                return _open.ToList();
            }
        }

        /// <summary>Asks for a line typed on the screen: the next input line is the answer (null when cancelled).</summary>
        public Task<string> AskLine(string prompt)
        {
            var done = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Open(new Dialog("type a line", prompt, null, new List<string>(), done.SetResult) { TakesLine = true });
            return done.Task;
        }

        /// <summary>Shows a question with buttons; the button answered (null when cancelled).</summary>
        public Task<string> Choose(string kind, string title, string message, params string[] buttons)
        {
            var done = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Open(new Dialog(kind, title, message, buttons.ToList(), done.SetResult));
            return done.Task;
        }

        /// <summary>
        /// Answers the top dialog: a line or prompt takes the text; otherwise the button whose text equals (else
        /// contains) it. Null cancels. Throws when no dialog is open or no button fits.
        /// </summary>
        public void Answer(string text)
        {
            var dialog = Top ?? throw new InvalidOperationException("No dialog is open.");
            string answer = null;
            if (text != null && (dialog.TakesLine || dialog.TakesText))
            {
                answer = text;
            }
            else if (text != null)
            {
                answer = dialog.Buttons.FirstOrDefault(b => string.Equals(b, text.Trim(), StringComparison.OrdinalIgnoreCase))
                    ?? dialog.Buttons.FirstOrDefault(b => b.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                    ?? throw new InvalidOperationException($"The {dialog.Kind} has no button '{text}' ({string.Join(", ", dialog.Buttons)}).");
            }

            lock (_open)
            {
                _open.Remove(dialog);
            }

            dialog.Complete(answer);
        }

        /// <summary>Cancels every open dialog (the phone's back button on each).</summary>
        public void CancelAll()
        {
            while (Top != null)
            {
                Answer(null);
            }
        }

        private void Open(Dialog dialog)
        {
            lock (_open)
            {
                _open.Add(dialog);
            }
        }

        public sealed class Dialog
        {
            internal Dialog(string kind, string title, string message, List<string> buttons, Action<string> complete)
            {
                Kind = kind;
                Title = title;
                Message = message;
                Buttons = buttons;
                Complete = complete;
            }

            public string Kind { get; }

            public string Title { get; }

            public string Message { get; }

            public IReadOnlyList<string> Buttons { get; }

            /// <summary>A prompt with a text field: the answer fills it and accepts.</summary>
            public bool TakesText { get; internal set; }

            /// <summary>A device request for a typed line: the next input line answers it.</summary>
            public bool TakesLine { get; internal set; }

            public string Placeholder { get; internal set; }

            public string Text { get; internal set; }

            internal Action<string> Complete { get; }

            public override string ToString()
            {
                var lines = new List<string>();
                if (TakesLine)
                {
                    lines.Add($"? {Title} (type it on the next line)");
                    return string.Join(Environment.NewLine, lines);
                }

                lines.Add($"+-- {Kind}: {Title}");
                if (!string.IsNullOrEmpty(Message))
                {
                    lines.Add($"| {Message}");
                }

                if (TakesText)
                {
                    lines.Add($"| {Placeholder}: [{Text}]");
                }

                lines.Add("| " + string.Join(" ", Buttons.Select(b => $"<{b}>")));
                lines.Add("+--");
                return string.Join(Environment.NewLine, lines);
            }
        }
    }
}
