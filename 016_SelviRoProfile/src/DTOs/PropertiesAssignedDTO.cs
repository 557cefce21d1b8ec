/*
 * Describes one property linked to a user: its account, address parts, unit and web user id. It
 * has no message lists and is carried in UserMyProfileResponseDTO's property list.
 */
namespace SelviRo.Profile.DTOs
{
    public class PropertiesAssignedDTO
    {
        public string PropertyID { get; set; }
        public bool Default { get; set; }
        public string Account { get; set; }
        public string PropertyCity { get; set; }
        public string PropertyState { get; set; }
        public string PropertyAddress1 { get; set; }
        public string PropertyAddress2 { get; set; }
        public string PropertyZip { get; set; }
        public string PropertyUnit { get; set; }
        /// <summary>
        /// Numeric, so an unset street number reads as 0 rather than null.
        /// </summary>
        public int PropertyStreetNumber { get; set; }
        public string Unit { get; set; }
        public string WebUserId { get; set; }

    }
}
