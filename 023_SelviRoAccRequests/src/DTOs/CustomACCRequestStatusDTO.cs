/*
 * One request type shown as a checkbox option on a custom template.
 */
namespace SelviRo.AccRequests.DTOs
{
    public class CustomACCRequestStatusDTO
    {
        public int ACCTypeID { get; set; }
        public string ACCTypeDescription { get; set; }
        public bool IsChecked { get; set; }
    }
}
