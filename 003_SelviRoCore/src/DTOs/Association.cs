/*
 * Holds one association record as plain settable properties. It mixes address and contact details
 * with prefixed fields such as numManagerID and txtTaxID, and adds a read-only display name built
 * from Name and AssocCode.
 */
namespace SelviRo.Core.DTOs
{
    public class Association
    {
        public int AssocID { get; set; }

        public string Name { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public int? Status { get; set; }

        public string Contact { get; set; }

        public string Phone { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        public string Website { get; set; }

        public int? numManagerID { get; set; }

        public string txtTaxID { get; set; }

        public string txtAssocCode { get; set; }

        public int? numAssocTypeID { get; set; }

        public string txtCounty { get; set; }

        public byte? numAccelerated { get; set; }

        public string txtWebkeyWord { get; set; }

        /// <summary>
        /// This is separate from txtAssocCode, and only this one feeds DisplayAssocName.
        /// </summary>
        public string AssocCode { get; set; }

        public string txtTemplateName { get; set; }

        public int numTemplateID { get; set; }

        public string Count { get; set; }

        public string txtAssocType { get; set; }

        public string DisplayAssocName
        {
            get
            {
                // Joins the two parts with one space, and a null part becomes empty. For example,
                // Name "Oak" with a null AssocCode gives "Oak " with a trailing space.
                return Name + " " + AssocCode;
            }
        }
        public bool Isselected { get; set; }


    }
}
