/*
 * Holds the six fields of the contact form, all of them set through the constructor.
 */
namespace SelviRo.Common.Models.Contact
{
    /// <summary>
    /// The contact form as the user filled it in.
    /// </summary>
    public class ContactUsModel
    {
        public ContactUsModel(string name, string associationName, string propertyAddress, string eMail, string telephone, string details)
        {
            Name = name;
            AssociationName = associationName;
            PropertyAddress = propertyAddress;
            // The parameter and the property share the name eMail, so this. is needed; without it
            // the parameter would be assigned to itself and the property would stay null.
            this.eMail = eMail;
            Telephone = telephone;
            Details = details;
        }

        public string Name { get; set; }
        public string AssociationName { get; set; }
        public string PropertyAddress { get; set; }
        public string eMail { get; set; }
        public string Telephone { get; set; }
        public string Details { get; set; }
    }
}
