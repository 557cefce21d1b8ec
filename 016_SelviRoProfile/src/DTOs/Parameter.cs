/*
 * One typed parameter row: an ID and a type name, with nullable date, integer, money and text
 * slots.
 */
using System;

namespace SelviRo.Profile.DTOs
{
    public class Parameter
    {
        public int ParamID { get; set; }

        public string ParamType { get; set; }

        public DateTime? Date { get; set; }

        public int? numInt { get; set; }

        public decimal? MoneyAmount { get; set; }

        public string TxtText { get; set; }
    }
}
