/*
 * Holds one violation correspondence record and renders it as an HTML fragment for display.
 * ViolationItemDescr combines the posted date, the level, a chosen fine start date and one
 * disabled, checked checkbox per item name. It picks amount and frequency by the same rule
 * Frequency uses: when fines exist (NumAccessFine above zero) but ApprovalID is zero or less, the
 * defaults apply; otherwise Amount and NumFrequency do. SearchType controls the fine wording and
 * whether amounts appear.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace SelviRo.BoardOverview.Models
{
    public class BoardViolationListModel
    {
        public string CorrespondenceID { get; set; }
        public string PropertyID { get; set; }
        public string PropertyName { get; set; }
        public string PropertyAddress { get; set; }
        /// <summary>
        /// StreetNo is prefixed only when positive, and the unit suffix is added only when UnitNo
        /// has text; for example, StreetNo 12, PropertyAddress "Oak" and UnitNo "4" give "12 Oak
        /// Unit : 4".
        /// </summary>
        public string PropertyFullAddress
        {
            get
            {
                if (this.StreetNo > 0)
                {
                    return !string.IsNullOrWhiteSpace(UnitNo) ? $"{StreetNo} {PropertyAddress} Unit : {UnitNo}" : $"{StreetNo} {PropertyAddress}";
                }
                else
                {
                    return !string.IsNullOrWhiteSpace(UnitNo) ? $"{PropertyAddress} Unit : {UnitNo}" : $"{PropertyAddress}";
                }
            }
        }
        public string TxtViolation { get; set; }
        public string ViolationItemDescr
        {
            get
            {
                // MinValue stands for no fine date; the fine line is written only when a branch
                // below sets a later date.
                var fineStartsOn = DateTime.MinValue;

                // With no fines yet but escalation days set, the fine starts EscalationDays after
                // NoteDate; for example, 10 days gives a date ten days later.
                if (this.EscalationDays > 0 && this.NoteDate > DateTime.MinValue && this.NumAccessFine == 0)
                {
                    fineStartsOn = this.NoteDate.AddDays(EscalationDays);
                }
                else if (this.NoteDate > DateTime.MinValue && this.NumAccessFine > 0 && this.ApprovalID <= 0)
                {
                    // When fines exist without approval, the fine date is NoteDate itself.
                    fineStartsOn = NoteDate;
                }
                else if (this.NoteDate > DateTime.MinValue && this.NumAccessFine > 0 && this.ApprovalID > 0)
                {
                    // When fines are approved, the actual start date is used. A NoteDate of
                    // MinValue matches none of these branches.
                    fineStartsOn = this.ActualStartDate;
                }

                string des = string.Empty;

                // The violation text and item names are HTML-encoded because the result is markup.
                des = $"{this.PostedDate.ToString("MM/dd/yyyy")} - {WebUtility.HtmlEncode(this.TxtViolation)} <br />";
                des += $"Level - {this.Level} <br/>";
                if (fineStartsOn > DateTime.MinValue)
                {
                    // SearchType 0 or 1 reads "Starts On" and 2 reads "Started"; other values say
                    // "Started" for approved fines, "Starts On" when NumAccessFine is zero or
                    // more, and write no line otherwise.
                    if (this.SearchType == 0 || this.SearchType == 1)
                        des += $"Fine Starts On : {fineStartsOn.ToString("MM/dd/yyyy")} <br />";
                    else if (this.SearchType == 2)
                    {
                        des += $"Fine Started : {fineStartsOn.ToString("MM/dd/yyyy")} <br />";
                    }
                    else if (NumAccessFine > 0 && this.ApprovalID > 0)
                    {
                        des += $"Fine Started : {fineStartsOn.ToString("MM/dd/yyyy")} <br />";
                    }
                    else if (NumAccessFine >= 0)
                    {
                        des += $"Fine Starts On : {fineStartsOn.ToString("MM/dd/yyyy")} <br />";
                    }

                }
                foreach (var item in this.ViolationItemsList)
                {
                    decimal amount;
                    amount = default(decimal);
                    // Chosen inside the loop but from the same record fields, so every item line
                    // shows the same amount.
                    if (NumAccessFine > 0 && this.ApprovalID <= 0)
                    {
                        amount = this.DefaultAmount;
                    }
                    else
                    {
                        amount = this.Amount;
                    }

                    // SearchType 0 lists bare item names. Otherwise, a non-empty Frequency shows
                    // amount and frequency even for a zero amount, a nonzero amount shows alone,
                    // and anything else gets the name only.
                    if (this.SearchType != 0)
                    {
                        if (!string.IsNullOrWhiteSpace(this.Frequency))
                        {
                            // Math.Round uses banker's rounding to two places, so 2.345 shows 2.34
                            // and 2.355 shows 2.36.
                            des += $"<input type='checkbox' style='width:12px' disabled  checked> {WebUtility.HtmlEncode(item)}  Fine Amt : ${Math.Round(amount, 2)} Frequency: {Frequency} <br />";
                        }
                        else if (amount != decimal.Zero)
                        {
                            des += $"<input type='checkbox' style='width:12px' disabled  checked> {WebUtility.HtmlEncode(item)}  Fine Amt : ${Math.Round(amount, 2)} <br />";
                        }

                        else
                        {
                            des += $"<input type='checkbox' style='width:12px' disabled  checked>{WebUtility.HtmlEncode(item)} <br />";
                        }
                    }
                    else
                    {
                        des += $"<input type='checkbox' style='width:12px' disabled  checked> {WebUtility.HtmlEncode(item)}<br/>";
                    }
                }
                return des;
            }
        }
        public DateTime PostedDate { get; set; }

        public string Level { get; set; }

        /// <summary>
        /// ViolationItemDescr computes its own fine start date and does not read this value.
        /// </summary>
        public DateTime FineStartsOn { get; set; }

        public string Violation { get; set; }

        public List<string> ViolationItemsList { get; set; }
        public List<string> ViolationItemsListData { get; set; }
        public int NumFrequency { get; set; }
        /// <summary>
        /// Maps the frequency code, taken from DefaultFrequency when fines are unapproved and from
        /// NumFrequency otherwise: 1 is Daily, 2 Monthly, 3 Onetime, 4 Weekly and -1 After
        /// Inspection, and any other code gives an empty string.
        /// </summary>
        public string Frequency
        {
            get
            {
                int value = 0;
                if (this.NumAccessFine > 0 && this.ApprovalID <= 0)
                {
                    value = this.DefaultFrequency;
                }
                else
                {
                    value = this.NumFrequency;
                }
                if (value == 1)
                {
                    return "Daily";
                }
                else if (value == 2)
                {
                    return "Monthly";
                }
                else if (value == 3)
                {
                    return "Onetime";
                }
                else if (value == 4)
                {
                    return "Weekly";
                }
                else if (value == -1)
                {
                    return "After Inspection";
                }
                return string.Empty;
            }
        }

        public decimal Amount { get; set; }

        public int SearchType { get; set; }
        public int StreetNo { get; set; }
        public int EscalationDays { get; set; }
        public DateTime NoteDate { get; set; }
        public DateTime ActualStartDate { get; set; }
        public int DefaultFrequency { get; set; }
        public decimal DefaultAmount { get; set; }
        public int ApprovalID { get; set; }
        public int NumAccessFine { get; set; }
        public string AccountNo { get; set; }
        public int ProprtyStatus { get; set; }
        public string UnitNo { get; set; }
        public int ListSequenceId { get; set; }

        public bool ShowMore { get; set; }

        public List<BoardViolationItemsModel> ViolationlistItems { get; set; }
    }
}
