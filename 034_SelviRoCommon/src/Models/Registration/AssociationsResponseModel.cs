/*
 * Wraps a list of associations returned as a single response.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Common.Models.Registration
{
    public class AssociationsResponseModel
    {
        public List<AssociationModel> LstAssociation { get; set; }
    }
}
