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
    }
}
