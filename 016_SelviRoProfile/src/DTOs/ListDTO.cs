/*
 * A plain ID and name pair, with the ID held as a string.
 */
namespace SelviRo.Profile.DTOs
{
    public class ListDTO
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
