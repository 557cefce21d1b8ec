/*
 * Holds one ledger line for a property account, as listed in the account information response;
 * DisplayName attributes supply column labels to components that read System.ComponentModel
 * metadata, and the nullable fields may simply be absent for a given line.
 */
using System;
using System.ComponentModel;

namespace SelviRo.Common.DTOs.Account
{
    public class AccountInformationDetail
    {
        [DisplayName("Property Tran ID")]
        public int PropertyTranId { get; set; }
        public int Feeplanid { get; set; }
        public int? Reltranid { get; set; }
        [DisplayName("Type")]
        public int? TranTypeID { get; set; }


        [DisplayName("Transaction Date")]
        public DateTime? Trandate { get; set; }

        [DisplayName("Description")]
        public string Descr { get; set; }
        [DisplayName("Amount")]
        public decimal? Amount { get; set; }
        public string Checknumber { get; set; }
        public int Batchid { get; set; }
        public DateTime? PosteDdate { get; set; }
        public decimal? Balance { get; set; }
        public int? Imageno { get; set; }
        public string Note { get; set; }
        public int? AssessmentTypeID { get; set; }
        public int? FeeFlag { get; set; }
        public int? Year { get; set; }

        /// <summary>
        /// Shares the "Type" label with TranTypeID, so a consumer that shows both gets two columns
        /// with the same heading.
        /// </summary>
        [DisplayName("Type")]
        public string TranDescr { get; set; }
        public int Moveid { get; set; }
    }
}
