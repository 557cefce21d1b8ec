using Newtonsoft.Json;
using SelviRo.Core.Models;
using SelviRo.Core.Templates;

namespace SelviRo.HomeOwners.Models
{
    /// <summary>
    /// One owner in the association's home-owner list; the JsonIgnore members are display state.
    /// </summary>
    public class HomeOwnerModel : IVelberelModel<int>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string AdditionalOwner { get; set; }
        public string Email { get; set; }
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public string MobilePhone { get; set; }
        public Address Address { get; set; }

        /// <summary>
        /// Expand state, toggled by the item template's more and less buttons.
        /// </summary>
        [JsonIgnore]
        public bool ShowInfo { get; set; }

        /// <summary>
        /// The more and less buttons show only when there is something to expand.
        /// </summary>
        [JsonIgnore]
        public bool ShowAdditionalContent => !string.IsNullOrWhiteSpace(AdditionalOwner) || ShowEmailPhone;

        [JsonIgnore]
        public bool ShowEmailPhone => !string.IsNullOrWhiteSpace(Email) || !string.IsNullOrWhiteSpace(HomePhone)
                                      || !string.IsNullOrWhiteSpace(WorkPhone) || !string.IsNullOrWhiteSpace(MobilePhone);
    }
}
