/*
 * Shapes for the board's accounts receivable calls: a filter request, the accounts it returns, and
 * the collection levels and hold reasons that fill the filter's choices. The response DTOs derive
 * from ResponseDTO and start their lists empty.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.DTOs
{
    /// <summary>
    /// Accounts receivable filter; -1 in an id means all.
    /// </summary>
    public class BoardAccountReceivableRequestDTO
    {
        /// <summary>
        /// Takes a CollHoldReasonId from the hold reason options, just as CollectionLevelID takes a
        /// CollectionLevelId.
        /// </summary>
        public int HoldReasonID { get; set; }
        public int CollectionLevelID { get; set; }
        public int PartialPayment { get; set; }
        public int Days { get; set; }
        public string AdditionalSearch { get; set; }
    }

    public class BoardAccountReceivableResponseDTO : ResponseDTO
    {
        public List<BoardAccountReceivableResponse> ListBoardAccountReceivableResponse { get; set; } = new List<BoardAccountReceivableResponse>();
    }

    /// <summary>
    /// One account in arrears; PropertyID comes encrypted.
    /// </summary>
    public class BoardAccountReceivableResponse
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
        /// <summary>
        /// The resume date comes both as a DateTime and as text in ResumeCollectionString.
        /// </summary>
        public DateTime ResumeCollection { get; set; }
        public string ResumeCollectionString { get; set; }
        public decimal BalanceLastPaid { get; set; }
        /// <summary>
        /// Nullable, unlike ResumeCollection, so an account with no recorded payment has null here;
        /// BalanceLastPaidDate carries text alongside it.
        /// </summary>
        public DateTime? LastPaymentDate { get; set; }
        public string BalanceLastPaidDate { get; set; }
    }

    public class BoardAccountsReceivablesServiceOptionReponseDTO : ResponseDTO
    {
        /// <summary>
        /// Both option lists start empty, so a reply without options still enumerates.
        /// </summary>
        public List<CollectionLevelDTO> ListCollectionLevelDTO { get; set; } = new List<CollectionLevelDTO>();
        public List<CollectionHoldReasonDTO> ListCollectionHoldReasonDTO { get; set; } = new List<CollectionHoldReasonDTO>();
    }

    public class CollectionLevelDTO
    {
        public int CollectionLevelId { get; set; }
        public string TxtDescr { get; set; }
        public int AssocId { get; set; }
    }

    public class CollectionHoldReasonDTO
    {
        public int CollHoldReasonId { get; set; }
        public string TxtHoldReason { get; set; }
        /// <summary>
        /// NumHoldDays is returned with each hold reason as a number of days.
        /// </summary>
        public int NumHoldDays { get; set; }
    }
}
