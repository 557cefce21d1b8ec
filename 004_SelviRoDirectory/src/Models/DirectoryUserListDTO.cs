/*
 * Describes one user row of a directory, as deserialized with Newtonsoft.Json, plus computed
 * display helpers for the list template. Most of the computed properties carry JsonIgnore, so they
 * are derived on the client and never written back out. Visibility flags return false when the
 * matching field is null or empty, and the whitespace-based ones also when it is only blanks. The
 * view model numbers rows through ListSequenceId and flips ShowMore to expand or collapse a row.
 */
using Newtonsoft.Json;

namespace SelviRo.Directory.Models
{
    public class DirectoryUserListDTO
    {
        public string DirListID { get; set; }
        public string DirID { get; set; }
        public string PropertyAddrID { get; set; }
        public string Name { get; set; }
        public int? StreetNo { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string WebUserId { get; set; }
        public string PropertyID { get; set; }
        public string UnitNumber { get; set; }
        public string AdditionalOwnerName { get; set; }
        public int DirectoryType { get; set; }

        /// <summary>
        /// Expanded/collapsed state of the row, toggled by the list view model; it lives only on
        /// the client and is not serialized.
        /// </summary>
        [JsonIgnore]
        public bool ShowMore { get; set; }

        /// <summary>
        /// Falls back to a dash so a missing or blank address still shows something, e.g. Address "
        /// " displays "-".
        /// </summary>
        [JsonIgnore]
        public string AddressDisplay
        {
            get
            {
                return (!string.IsNullOrWhiteSpace(Address)) ? Address : "-";
            }
        }

        /// <summary>
        /// The three phone checks use IsNullOrEmpty, so a phone value of " " still counts as
        /// visible, unlike the whitespace checks used for city, state, zip and email.
        /// </summary>
        [JsonIgnore]
        public bool IsPhoneVisible
        {
            get
            {
                return !string.IsNullOrEmpty(Phone);
            }
        }

        [JsonIgnore]
        public bool IsWorkPhoneVisible
        {
            get
            {
                return !string.IsNullOrEmpty(WorkPhoneNumber);
            }
        }

        [JsonIgnore]
        public bool IsMobilePhoneVisible
        {
            get
            {
                return !string.IsNullOrEmpty(MobileNumber);
            }
        }

        [JsonIgnore]
        public bool IsUnitVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(UnitNumber);
            }
        }

        /// <summary>
        /// This flag has no JsonIgnore, so Newtonsoft serializes it as an output-only property
        /// whenever the object is written.
        /// </summary>
        public bool IsCityVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(City);
            }
        }

        [JsonIgnore]
        public bool IsStateVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(State);
            }
        }

        [JsonIgnore]
        public bool IsZipVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Zip);
            }
        }

        /// <summary>
        /// True if any one of the three phone fields has text, e.g. only MobileNumber set still
        /// makes the phone block visible.
        /// </summary>
        [JsonIgnore]
        public bool IsPhoneNumberVisible
        {
            get
            {
                return IsPhoneVisible || IsWorkPhoneVisible || IsMobilePhoneVisible;
            }
        }

        [JsonIgnore]
        public bool IsEmailVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Email);
            }
        }


        /// <summary>
        /// Zero-based position assigned after loading, so the first row gets 0, the next 1, and so
        /// on.
        /// </summary>
        [JsonIgnore]
        public int ListSequenceId { get; set; }
    }
}
