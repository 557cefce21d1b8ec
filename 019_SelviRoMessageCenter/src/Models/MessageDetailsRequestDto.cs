namespace SelviRo.MessageCenter.Models
{
    /// <summary>
    /// Asks for one message by its id.
    /// </summary>
    public class MessageDetailsRequestDto
    {
        public string MessageID { get; set; }
        public string To { get; set; }
    }
}
