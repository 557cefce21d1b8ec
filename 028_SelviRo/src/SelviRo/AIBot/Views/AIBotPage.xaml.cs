/*
 * Code-behind for a chat page that keeps its message list scrolled to the newest message and ends
 * the chat when told to. Two MessagingCenter subscriptions, one for a tab change and one for an
 * exit message, both call EndChat on the bound AIBotViewModel. When the binding context becomes
 * such a view model, its scroll requests are sent to the main thread.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using SelviRo.AIBot.Models;
using SelviRo.AIBot.ViewModels;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Views;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace SelviRo.AIBot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AIBotPage : PageBase
    {
        public AIBotPage()
        {
            // At message time, the null-conditional call does nothing if the binding context is
            // not an AIBotViewModel.
            MessagingCenter.Subscribe<SelviRo.Core.Views.TabbedItemsPage, int>(this, "SELECTED_TAB_CHANGED", (sender, args) =>
            {
                (BindingContext as AIBotViewModel)?.EndChat();
            });
            MessagingCenter.Subscribe<AIBotPage, int>(this, "EXIT_AI_BOT_PAGE", (sender, args) =>
            {
                (BindingContext as AIBotViewModel)?.EndChat();
            });
            InitializeComponent();

        }





        protected override void OnBindingContextChanged()
        {
            if (BindingContext != null
                && BindingContext is AIBotViewModel vm)
            {
                vm.RequestScrollToBottom += OnRequestScrollToBottom;
            }
            base.OnBindingContextChanged();
        }

        private void OnRequestScrollToBottom(object sender, ScrollToBottomEventArgs e)
        {
            var scrollTo = e.LastMessage;

            // ScrollTo touches the UI, so dispatching to the main thread lets this handler work
            // whichever thread raises the event.
            Device.BeginInvokeOnMainThread(() =>
            {
                ListView.ScrollTo(scrollTo, position: ScrollToPosition.End, animated: true);
            });

        }

        private void ChatEntry_OnFocused(object sender, FocusEventArgs e)
        {
            // Last() throws on an empty sequence, so scrolling happens only when ItemsSource holds
            // at least one ChatMessage.
            if (ListView.ItemsSource is IEnumerable<ChatMessage> chatMessages && chatMessages.Any())
            {
                ListView.ScrollTo(chatMessages.Last(), ScrollToPosition.End, true);
            }
            
            this.InvalidateMeasure();

        }
    }
}
