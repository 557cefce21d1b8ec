/*
 * Holds home, work and mobile numbers with a checked flag for each. It also holds flags for which
 * contact details to display and whether a broadcast is done.
 */
namespace SelviRo.Core.DTOs
{
    public class PhoneNumberDTO
    {
        public string HomePhone { get; set; }

        public string WorkPhone { get; set; }

        public string MobilePhone { get; set; }

        public bool DisplayAddress { get; set; }
        public bool DisplayEmailAddress { get; set; }
        public bool DisplayName { get; set; }
        public bool DisplayPhoneNumbers { get; set; }
        public bool IsBroadCastDone { get; set; }

        public bool HomePhoneChecked { get; set; }

        public bool WorkPhoneChecked { get; set; }

        public bool MobilePhoneChecked { get; set; }
    }
}
