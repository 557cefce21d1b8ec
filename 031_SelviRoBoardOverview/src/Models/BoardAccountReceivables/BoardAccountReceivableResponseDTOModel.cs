/*
 * Defines response and option models for board accounts receivable. These cover account rows with
 * derived name, address, balance and payment-date strings, violation and collection-history rows,
 * and ledger rows that split signed amounts into charge and paid columns. Bindable lookup models
 * for collection hold reasons and levels, and their container, extend BaseModel. Their setters
 * call OnPropertyChanged only when the new value differs, comparing ints by value, strings
 * ordinally and lists with object.Equals. The other types are plain property bags whose display
 * properties are recomputed from settable fields on every read; ledger currency text comes from
 * the ToEnUsCurrencyFormat extension in SelviRo.Core.Utility.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.Utility;

namespace SelviRo.BoardOverview.Models.BoardAccountReceivables
{
    public class BoardAccountReceivableResponseDTOModel
    {
        /// <summary>
        /// The list starts empty, so callers can add to it or loop over it without a null check,
        /// though the public setter can still replace it with null.
        /// </summary>
        public BoardAccountReceivableResponseDTOModel()
        {
            ListBoardAccountReceivableResponse = new List<BoardAccountReceivableResponseModel>();
        }

        public List<BoardAccountReceivableResponseModel> ListBoardAccountReceivableResponse { get; set; }
    }

    public class BoardAccountReceivableResponseModel 
    {
        public string PropertyID { get; set; }
        public string PropertyName { get; set; }
        public string PropertyName2 { get; set; }
        public string Unit { get; set; }
        public int StreetNo { get; set; }
        public string PropertyAddress { get; set; }
        public int TotalViolations { get; set; }
        public int TotalWorkOrders { get; set; }
        public string CollectionLevel { get; set; }
        public string HoldReason { get; set; }
        public string CollectionHoldReason { get; set; }
        public string Account { get; set; }
        public DateTime ResumeCollection { get; set; }
        public string ResumeCollectionString { get; set; }
        public string ResumeCollectionStringToShow { get; set; }
        public decimal BalanceLastPaid { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public string BalanceLastPaidDate { get; set; }

        /// <summary>
        /// Name parts are joined by one space; string concatenation treats null as empty, so a
        /// missing PropertyName2 leaves a trailing space.
        /// </summary>
        public string PropertyFullName
        {
            get
            {
                return PropertyName + " " + PropertyName2;
            }
        }
        /// <summary>
        /// Uses the same rules as the ACC review address but reads Unit: StreetNo 7, "Elm Rd" and
        /// Unit "B" give "7 Elm Rd", a line break, then "Unit :B". A blank PropertyAddress gives an
        /// empty string.
        /// </summary>
        public string PropertyFullAddress
        {

            get
            {
                if (!string.IsNullOrWhiteSpace(PropertyAddress))
                {
                    if (!string.IsNullOrWhiteSpace(Unit))
                    {
                        if (StreetNo > 0)
                        {
                            return StreetNo.ToString() + " " + PropertyAddress + "\nUnit :" + Unit;
                        }
                        else
                        {
                            return PropertyAddress + "\nUnit :" + Unit;
                        }
                    }
                    else
                    {
                        if (StreetNo > 0)
                        {
                            return StreetNo.ToString() + " " + PropertyAddress ;
                        }
                        else
                        {
                            return PropertyAddress;
                        }
                    }                     
                    
                }
                else
                {
                    return string.Empty;
                }                
            }
        }
        /// <summary>
        /// A negative balance is shown as a positive amount in parentheses followed by two spaces:
        /// -25.50 gives "($25.50)  ", and 100 gives "$100". decimal.ToString keeps the value's
        /// scale and uses the current culture's decimal separator.
        /// </summary>
        public string BalanceToShow
        {
            get
            {
                if (BalanceLastPaid < 0)
                {
                    string accBalance = (this.BalanceLastPaid * -1).ToString();
                    return "($" + accBalance + ")  ";
                }
                else
                    return "$" + this.BalanceLastPaid.ToString();
            }
        }
        /// <summary>
        /// A null LastPaymentDate gives an empty string, and so does a value that formats to
        /// "01/01/0001", which is how the default DateTime formats.
        /// </summary>
        public string LastPaymentDateToShow
        {
            get
            {
                if (LastPaymentDate.HasValue)
                {
                    if (LastPaymentDate.Value.ToString("MM/dd/yyyy") == "01/01/0001")
                    {
                        return string.Empty;
                    }
                    return LastPaymentDate.Value.ToString("MM/dd/yyyy");
                }
                return string.Empty;
            }
        }
        public int ListSequenceId { get; set; }
        public bool ShowMoreInfoExpanded { get; set; }

    }
    public class BoardAccountreceviablePaymentModel
    {
        public string PaymentTypeId { get; set; }
        public string PaymentTypeText { get; set; }
    }
    public class BoardAccountsReceivablesServiceOptionReponseModel : SelviRo.Core.Models.BaseModel
    {
        private List<CollectionHoldReasonModel> collectionHoldReasonListDataModel;
        private List<CollectionLevelModel> collectionLevelListDataModel;

        /// <summary>
        /// object.Equals compares these lists by reference, so assigning the same instance again
        /// skips the notification, while a new list with the same items raises it. The string
        /// passed to OnPropertyChanged must match the property name.
        /// </summary>
        public List<CollectionHoldReasonModel> CollectionHoldReasonListDataModel
        {
            get
            {
                return this.collectionHoldReasonListDataModel;
            }
            set
            {
                if (object.Equals(this.collectionHoldReasonListDataModel, value))
                    return;
                this.collectionHoldReasonListDataModel = value;
                this.OnPropertyChanged("CollectionHoldReasonListDataModel");
            }
        }
        public List<CollectionLevelModel> CollectionLevelListDataModel
        {
            get
            {
                return this.collectionLevelListDataModel;
            }
            set
            {
                if (object.Equals(this.collectionLevelListDataModel, value))
                    return;
                this.collectionLevelListDataModel = value;
                this.OnPropertyChanged("CollectionLevelListDataModel");
            }
        }
    }
    public class BoardTaskCollectionResponseModel
    {
        public List<CollectionModel> ListCollectionModel { get; set; }
    }
    public class BoardTaskViolationsListResponseModel
    {
        public string ViolationID { get; set; }
        public DateTime? Date { get; set; }
        /// <summary>
        /// Shows the date as MM/dd/yyyy, or an empty string when no date is set.
        /// </summary>
        public string DateToShow {
            get

            {
                if (Date.HasValue)
                {
                    return Date.Value.ToString("MM/dd/yyyy");
                }
                return string.Empty;
            }
        }
        public string Type { get; set; }
        public string Description { get; set; }
        public string CorrespondenceDescription { get; set; }
        /// <summary>
        /// The correspondence text is added only when it is not blank: "Fence" and "Height" give
        /// "Fence - Height".
        /// </summary>
        public string DescriptionToShow
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CorrespondenceDescription))
                {
                    return Description + " - " +CorrespondenceDescription;
                }
                else
                {
                    return Description ;
                }

            }
        }

        public string Status { get; set; }
        public string Comment { get; set; }
        public string ViolationDescription { get; set; }
        public string AccountNo { get; set; }
        public int StreetNo { get; set; }
        public string Unit { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// StreetNo is always written here, even when it is not positive, unlike the
        /// PropertyFullAddress getters. For example, 12, "Main St" and Unit "B" give "12 Main St ,
        /// Unit :B", and without a unit the result is "12 Main St".
        /// </summary>
        public string GetAddress
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Unit))
                {
                    return string.Format("{0} {1} , Unit :{2}", StreetNo, Address,Unit);
                }
                else
                {
                    return string.Format("{0} {1}", StreetNo, Address);
                }
            }
        }
        public List<SelviRo.Violations.Models.SubViolationDescriptionModel> ListSubViolationDescriptionModel { get; set; }
    }
    public class BoardTaskViolationsResponseModel
    {
        public List<BoardTaskViolationsListResponseModel> BoardTaskViolationsListResponseModel { get; set; }
    }
    /// <summary>
    /// Each setter returns early when the value has not changed, so only a real change calls
    /// OnPropertyChanged with the matching property name.
    /// </summary>
    public class CollectionHoldReasonModel : SelviRo.Core.Models.BaseModel
    {
        private int collHoldReasonId;
        private string txtHoldReason;
        private int numHoldDays;
        public int CollHoldReasonId
        {
            get
            {
                return this.collHoldReasonId;
            }
            set
            {
                if (this.collHoldReasonId == value)
                    return;
                this.collHoldReasonId = value;
                this.OnPropertyChanged("CollHoldReasonId");
            }
        }
        public string TxtHoldReason
        {
            get
            {
                return this.txtHoldReason;
            }
            set
            {
                // The comparison is ordinal, so values that differ only in case count as a change
                // and raise the notification.
                if (string.Equals(this.txtHoldReason, value, StringComparison.Ordinal))
                    return;
                this.txtHoldReason = value;
                this.OnPropertyChanged("TxtHoldReason");
            }
        }
        public int NumHoldDays
        {
            get
            {
                return this.numHoldDays;
            }
            set
            {
                if (this.numHoldDays == value)
                    return;
                this.numHoldDays = value;
                this.OnPropertyChanged("NumHoldDays");
            }
        }
    }
    /// <summary>
    /// Uses the same change-only notification pattern as CollectionHoldReasonModel, with an ordinal
    /// comparison for TxtDescr.
    /// </summary>
    public class CollectionLevelModel : SelviRo.Core.Models.BaseModel
    {
        private int collectionlevelId;
        private string txtDescr;
        private int associd;
        public int CollectionLevelId
        {
            get
            {
                return this.collectionlevelId;
            }
            set
            {
                if (this.collectionlevelId == value)
                    return;
                this.collectionlevelId = value;
                this.OnPropertyChanged("CollectionLevelId");
            }
        }
        public string TxtDescr
        {
            get
            {
                return this.txtDescr;
            }
            set
            {
                if (string.Equals(this.txtDescr, value, StringComparison.Ordinal))
                    return;
                this.txtDescr = value;
                this.OnPropertyChanged("TxtDescr");
            }
        }
        public int AssocId
        {
            get
            {
                return this.associd;
            }
            set
            {
                if (this.associd == value)
                    return;
                this.associd = value;
                this.OnPropertyChanged("AssocId");
            }
        }
    }
    public class CollectionModel
    {
        public DateTime CreatedDate { get; set; }
        public string Action { get; set; }
        public string FromDescription { get; set; }
        public string ToDescription { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// A CreatedDate still at DateTime.MinValue counts as unset and gives an empty string.
        /// </summary>
        public string GetCreatedDate
        {
            get
            {
                return CreatedDate > DateTime.MinValue ? $"{CreatedDate.ToString("MM/dd/yyyy")}" : string.Empty;
            }
        }
    }
    /// <summary>
    /// The sign of MoneyAmount picks the column: a positive amount fills Charge, and a negative one
    /// fills Paid with the sign removed. Zero fills neither column and clears both ShouldShow
    /// flags. For -40, Charge is "", ShouldShowPaidAmount is true, and Paid is 40 passed through
    /// ToEnUsCurrencyFormat.
    /// </summary>
    public class LedgerPropertyModel
    {
        public decimal TransactionId { get; set; }
        public DateTime Date { get; set; }
        public bool ShowHideDate { get; set; }
        public string Description { get; set; }
        public string CheckNumber { get; set; }
        public decimal MoneyAmount { get; set; }
        public decimal BalanceAmount { get; set; }
        public decimal PreviousPaidAmount { get; set; }
        public string PreviousPaid
        {
            get
            {
                return this.PreviousPaidAmount.ToEnUsCurrencyFormat();
            }
        }
        /// <summary>
        /// The previous paid and charge amounts are shown only when they are nonzero, so a negative
        /// value is still shown.
        /// </summary>
        public bool ShouldShowPreviousPaidAmount
        {
            get
            {
                return this.PreviousPaidAmount != 0;
            }
        }
        public decimal PreviousChargeAmount { get; set; }
        public string PreviousCharge
        {
            get
            {
                return this.PreviousChargeAmount.ToEnUsCurrencyFormat();
            }
        }
        public bool ShouldShowPreviousChargeAmount
        {
            get
            {
                return this.PreviousChargeAmount != 0;
            }
        }
         
        /// <summary>
        /// A row with a null or empty Description is labelled "eCheck".
        /// </summary>
        public string LedgerDescription
        {
            get
            {
                return string.IsNullOrEmpty(this.Description) ? "eCheck" : this.Description;
            }
        }
        public string LedgerDate
        {
            get
            {
                return this.Date > DateTime.MinValue ? this.Date.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public string Charge
        {
            get
            {
                return this.MoneyAmount > 0 ? this.MoneyAmount.ToEnUsCurrencyFormat() : "";
            }
        }
        public bool ShouldShowPaidAmount
        {
            get
            {
                return this.MoneyAmount< 0;
            }
        }
        public string Paid
        {
            get
            {
                return this.MoneyAmount < 0 ? (this.MoneyAmount * -1).ToEnUsCurrencyFormat() : "";
            }
        }
        /// <summary>
        /// The balance is formatted whatever its sign, unlike Charge and Paid.
        /// </summary>
        public string Balance
        {
            get
            {
                return this.BalanceAmount.ToEnUsCurrencyFormat();
            }
        }
        public bool ShouldShowChargeAmount
        {
            get
            {
                return this.MoneyAmount > 0;
            }
        }
        /// <summary>
        /// Starts as true, so a row is visible unless a caller sets it to false.
        /// </summary>
        public bool isVisibletoshow { get; set; } = true;
        public string BalanceAmountToShow { get; set; }
    }
    public class WorkOrderListResponseModel
    {
        public List<SelviRo.WorkOrder.Models.WorkOrder> WorkOrderListModel { get; set; }
    }
}
