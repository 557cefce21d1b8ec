/*
 * A state as an ID and a display name, both strings.
 */
namespace SelviRo.Core.DTOs
{
    public class StateDTO
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
