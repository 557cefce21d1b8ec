/*
 * Event arguments carrying one chat message, which the constructor stores unchanged and handlers
 * read back through LastMessage.
 */
using System;
using SelviRo.AIBot.Models;
using Xamarin.CommunityToolkit.ObjectModel;

public class ScrollToBottomEventArgs : EventArgs
{
    public ChatMessage LastMessage { get; set; }

    public ScrollToBottomEventArgs(ChatMessage lastMessage)
    {
        LastMessage = lastMessage;
    }
}
