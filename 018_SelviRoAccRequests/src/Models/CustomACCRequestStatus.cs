/*
 * Holds one ACC type option with its ID, description and checked state.
 */
namespace SelviRo.AccRequests.Models
{
    public  class CustomACCRequestStatus
    {
        public int ACCTypeID { get; set; }
        public string ACCTypeDescription { get; set; }
        public bool IsChecked { get; set; }

    }
}
