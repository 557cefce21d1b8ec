/*
 * Describes one template-defined field on a custom ACC form. FieldType is compared with exact,
 * case-sensitive strings to decide which of the four input kinds is visible. Each kind has its own
 * value properties along with Disable and IsDisplayDisable flags.
 */
using Newtonsoft.Json;
using System;

namespace SelviRo.AccRequests.Models
{
    public  class CustomAccRequestField : ICustomAccRequestField
    {
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string FieldOrder { get; set; }
        public bool IsRequiredField { get; set; }
        /// <summary>
        /// Read from the JSON key spelled "OtherFieldTextBoxVlaue".
        /// </summary>
        [JsonProperty("OtherFieldTextBoxVlaue")]
        public string OtherFieldTextBoxValue { get; set; }
        /// <summary>
        /// Read from the JSON key spelled "OtherFieldTextAreaVlaue".
        /// </summary>
        [JsonProperty("OtherFieldTextAreaVlaue")]
        public string OtherFieldTextAreaValue { get; set; }
        public bool OtherFieldCheckValue { get; set; }
        public DateTime? OtherFieldDateValue { get; set; }
        /// <summary>
        /// Read from the JSON key spelled "FieldTextVlaue".
        /// </summary>
        [JsonProperty("FieldTextVlaue")]
        public string FieldTextValue { get; set; }
        public bool CustomCheckBoxValue { get; set; }
        /// <summary>
        /// Starts out as a fixed default date rather than null, so SelectedCustomDateVale gives
        /// formatted text until the value is cleared.
        /// </summary>
        public DateTime? CustomDateValue { get; set; }  = new DateTime(2022,01,01);
        public string SelectedCustomDateVale 
        { 
            get 
            {
                return CustomDateValue.HasValue ? CustomDateValue.Value.ToString("MM/dd/yyyy") : string.Empty; 
            }
        }
        public bool DisableDynamicTextArea { get; set; }
        public bool DisableDynamicTextBox { get; set; }
        public bool DisableDynamicCheckBox { get; set; }
        public bool DisableDynamicDate { get; set; }
        public bool IsDisplayDisableDynamicTextArea { get; set; }
        public bool IsDisplayDisableDynamicTextBox { get; set; }
        public bool IsDisplayDisableDynamicCheckBox { get; set; }
        public bool IsDisplayDisableDynamicDate { get; set; }
        /// <summary>
        /// A FieldType other than these four exact strings makes all four IsVisible properties
        /// false.
        /// </summary>
        public bool IsVisibleTextArea => this.FieldType == "TextArea";
        public bool IsVisibleTextBox => this.FieldType == "TextBox";
        public bool IsVisibleCheckBox => this.FieldType == "CheckBox";
        public bool IsVisibleDate => this.FieldType == "Date";


    }
}
