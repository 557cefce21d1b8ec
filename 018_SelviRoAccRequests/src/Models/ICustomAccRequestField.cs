/*
 * Sets the contract for a custom ACC form field: its name, type, order and required flag, the
 * stored values for each input kind, and per-kind disable and visibility flags.
 */
using System;

namespace SelviRo.AccRequests.Models
{
    public interface ICustomAccRequestField
    {
        string FieldName { get; set; }
        string FieldType { get; set; }
        string FieldOrder { get; set; }
        bool IsRequiredField { get; set; }
        string OtherFieldTextBoxValue { get; set; }
        string OtherFieldTextAreaValue { get; set; }
        bool OtherFieldCheckValue { get; set; }
        DateTime? OtherFieldDateValue { get; set; }
        string FieldTextValue { get; set; }
        bool CustomCheckBoxValue { get; set; }
        DateTime? CustomDateValue { get; set; }
        /// <summary>
        /// This is read-only because it is derived from CustomDateValue; in CustomAccRequestField
        /// it is MM/dd/yyyy text, or empty when the date is null.
        /// </summary>
        string SelectedCustomDateVale { get; }
        bool DisableDynamicTextArea { get; set; }
        bool DisableDynamicTextBox { get; set; }
        bool DisableDynamicCheckBox { get; set; }
        bool DisableDynamicDate { get; set; }
        bool IsDisplayDisableDynamicTextArea { get; set; }
        bool IsDisplayDisableDynamicTextBox { get; set; }
        bool IsDisplayDisableDynamicCheckBox { get; set; }
        bool IsDisplayDisableDynamicDate { get; set; }
        /// <summary>
        /// These are read-only because they are derived from FieldType; in CustomAccRequestField,
        /// at most one of them is true.
        /// </summary>
        bool IsVisibleTextArea { get; }
        bool IsVisibleTextBox { get; }
        bool IsVisibleCheckBox { get; }
        bool IsVisibleDate { get; }
    }
}
