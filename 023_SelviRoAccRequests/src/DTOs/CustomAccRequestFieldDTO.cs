/*
 * One extra field on a custom template. It holds the field's name, type, order and required flag,
 * with one value property for each kind of input.
 */
using System;

namespace SelviRo.AccRequests.DTOs
{
    public class CustomAccRequestFieldDTO
    {
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        /// <summary>
        /// Order is kept as text, so any numeric ordering has to parse it first.
        /// </summary>
        public string FieldOrder { get; set; }
        public bool IsRequiredField { get; set; }
        /// <summary>
        /// Only the value that matches FieldType is expected to be used.
        /// </summary>
        public string OtherFieldTextBoxVlaue { get; set; }
        public string OtherFieldTextAreaVlaue { get; set; }
        public bool OtherFieldCheckValue { get; set; }
        public DateTime? OtherFieldDateValue { get; set; }
    }
}
