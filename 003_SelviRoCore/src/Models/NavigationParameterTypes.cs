using System.ComponentModel;

namespace SelviRo.Core.Models
{
    /// <summary>
    /// The Description text matches the member name.
    /// </summary>
    public enum NavigationParameterTypes
    {
        [Description("MessageDetail")]
        MessageDetail,
        [Description("AttachmentInfo")]
        AttachmentInfo,
        [Description("ShowReceivedText")]
        ShowReceivedText,

        // The message center's view models name the keys so: the message to open, whether it
        // was received (inbox), the message replied to and the attachment to view.
        [Description("MessageDetail")]
        BackButtonText = MessageDetail,
        [Description("ShowReceivedText")]
        Title = ShowReceivedText,
        [Description("MessageDetail")]
        ParameterObject = MessageDetail,
        [Description("AttachmentInfo")]
        ParameterString = AttachmentInfo,
    }
}
