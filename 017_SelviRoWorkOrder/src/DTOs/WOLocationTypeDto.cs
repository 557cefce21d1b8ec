/*
 * Work order location types as string id and description pairs, with a response wrapping the list;
 * its message lists start empty, while the type list stays null until assigned.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WOLocationTypeDTO
    {
        public string WOLocationTypeID { set; get; }
        public string txtDescr { set; get; }
    }

    public class WOLocationTypeReponseDTO
    {
        public List<WOLocationTypeDTO> ListWOLocationTypeDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
