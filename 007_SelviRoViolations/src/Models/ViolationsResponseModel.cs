/*
 * Wraps the list of violation summary rows in one object.
 */
using System.Collections.Generic;
namespace SelviRo.Violations.Models
{
    public class ViolationsResponseModel
    {
        public List<ViolationListModel> ListViolationsList { get; set; }
    }
}
