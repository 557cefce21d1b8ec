/*
 * Declares what a message details screen binds to: the message, its attachments as an observable
 * collection, commands for showing, viewing and opening attachments and for replying, and flags
 * for attachment and reply visibility.
 */
using Xamarin.Forms;
using SelviRo.Core.ViewModels;
using SelviRo.MessageCenter.Models;
using System;
using System.Collections.ObjectModel;
using SelviRo.Core.DTOs;

namespace SelviRo.MessageCenter.ViewModels
{
    public interface IMessageDetailsViewModel
    {
        MessageResponseDto Message { get; set; }
        ObservableCollection<AttachmentsDto> Attachments { get; set; }
        Command ShowAttachmentsCommand { get; }
        Command ViewAttachmentCommand { get; }
        Command NavigateToAttachmentCommand { get; }
        bool HasAttachments { get; }
        bool ShowReplyButton { get; set; }
        Command ReplyMessage { get; }
        /// <summary>
        /// Pairs a flag with a message in one read-only value.
        /// </summary>
        Tuple<bool, MessageResponseDto> IsReceivedWithMessageItems { get; }

    }
}
