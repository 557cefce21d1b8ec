/*
 * Carries every available interest group and the user's own groups; ProfileService marks an
 * available group as checked when its ID appears in the user's list.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Profile.DTOs
{
    public class InterestGroupResponseDTO : IResponseDTO
    {
        public List<InterestGroupDTO> LstInterestGroup { get; set; }

        public List<InterestGroupDTO> LstUserInterestGroup { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
