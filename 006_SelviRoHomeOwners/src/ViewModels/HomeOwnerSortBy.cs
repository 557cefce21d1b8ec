/*
 * Defines one sort option shown to the user, with a numeric id and label.
 */
using SelviRo.Core.Models;

namespace SelviRo.HomeOwners.ViewModels
{
    public class HomeOwnerSortBy : IVelberelModel<int>
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
