using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.HomeOwners.Models
{
    /// <summary>
    /// The owners of the signed-in user's association; null message lists mean success.
    /// </summary>
    public class HomeOwnerListResponseDTO : IResponseDTO
    {
        public List<HomeOwnerModel> HomeOwnerListDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
