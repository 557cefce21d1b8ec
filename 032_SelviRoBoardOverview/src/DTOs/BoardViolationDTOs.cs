/*
 * Defines the request and the list response for the board's violation review. The single int in
 * the request selects which violations come back. Each row of the response carries the property,
 * the violation text and items, its level, fine amounts and frequencies, and the dates for
 * posting, fines and escalation.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.DTOs
{
    /// <summary>
    /// Violation review list request: a search option or a violation type id.
    /// </summary>
    public class BoardViolationRequestDTO
    {
        /// <summary>
        /// A single int carries either meaning, so the caller has to know which kind of value it is
        /// sending.
        /// </summary>
        public int SearchOption { get; set; }
    }

    public class BoardViolationResponseDTO : ResponseDTO
    {
        public List<BoardViolationListDTO> ListBoardViolationListDTO { get; set; } = new List<BoardViolationListDTO>();
    }

    public class BoardViolationListDTO
    {
        public string CorrespondenceID { get; set; }
        public string PropertyID { get; set; }
        public string PropertyName { get; set; }
        public string PropertyAddress { get; set; }
        public string TxtViolation { get; set; }
        /// <summary>
        /// The DateTime fields in this class are not nullable, so unset values hold
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PostedDate { get; set; }
        public string Level { get; set; }
        public DateTime FineStartsOn { get; set; }
        public string Violation { get; set; }
        /// <summary>
        /// ViolationItemsList starts empty, but ViolationItemsListData below has no initializer and
        /// is null until set, so code reading both must treat them differently.
        /// </summary>
        public List<string> ViolationItemsList { get; set; } = new List<string>();
        public List<string> ViolationItemsListData { get; set; }
        public int NumFrequency { get; set; }
        /// <summary>
        /// Amount and NumFrequency sit beside DefaultAmount and DefaultFrequency, so a row carries
        /// both kinds of values.
        /// </summary>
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
    }
}
