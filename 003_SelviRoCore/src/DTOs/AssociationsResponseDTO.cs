/*
 * Returns a list of association items together with any exception messages produced with it.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class AssociationsResponseDTO
    {
        public List<AssociationDTO> LstAssociation { get; set; }

        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
