/*
 * An interest group's numeric ID and name, as sent and received.
 */
namespace SelviRo.Profile.DTOs
{
    public class InterestGroupDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
