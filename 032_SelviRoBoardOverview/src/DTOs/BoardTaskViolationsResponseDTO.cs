/*
 * Carries the violation rows for a board task back to a caller, along with validation and
 * exception messages. Each row holds raw violation fields plus read-only properties that format
 * the date, description, address and sub-violation text for display. The response starts with all
 * three lists empty.
 */
using SelviRo.Core.DTOs;
using SelviRo.Violations.Models;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.DTOs
{
    public class BoardTaskViolationsListResponseDTO
    {
        public string ViolationID { get; set; }
        public DateTime? Date { get; set; }
        public string DateToShow
        {
            get
            {
                // A null date gives an empty string. Otherwise the date is month, day, four-digit
                // year, with each "/" replaced by the current culture's date separator.
                return Date == null ? string.Empty : Date.Value.ToString("MM/dd/yyyy");
            }
        }
        public string Type { get; set; }
        public string Description { get; set; }
        public string CorrespondenceDescription { get; set; }
        public string DescriptionToShow
        {
            get
            {
                // Correspondence text is appended only when it is not blank, e.g. "Trash" and
                // "Second notice" give "Trash - Second notice".
                return !string.IsNullOrWhiteSpace(CorrespondenceDescription) ? $"{Description} - {CorrespondenceDescription}" : Description;
            }
        }
        public string Status { get; set; }
        public string Comment { get; set; }
        public string ViolationDescription { get; set; }
        public string AccountNo { get; set; }
        public int StreetNo { get; set; }
        public string Unit { get; set; }
        public string Address { get; set; }
        public string GetAddress
        {
            get
            {
                // A non-blank Unit adds a suffix, e.g. 12, "Main St", "4B" gives "12 Main St ,
                // Unit :4B". StreetNo is an int, so an unset value shows as "0".
                return !string.IsNullOrWhiteSpace(Unit) ? $"{StreetNo} {Address} , Unit :{Unit}" : $"{StreetNo} {Address}";
            }
        }
        public string ShowDescription
        {
            get
            {
                string showdesc = string.Empty;
                // A null or empty list yields an empty string.
                if (ListSubViolationDescriptionDTO != null && ListSubViolationDescriptionDTO.Count > 0)
                {
                    foreach (var item in ListSubViolationDescriptionDTO)
                    {
                        // Entries with blank names are skipped. Each kept entry ends with an HTML
                        // line break, including the last one.
                        if (!string.IsNullOrWhiteSpace(item.SubViolationName))
                            showdesc += $"{item.SubViolationName} - {item.SubViolationDescription}<br/>";
                    }
                }
                return showdesc;
            }
        }
        public List<SubViolationDescriptionDTO> ListSubViolationDescriptionDTO { get; set; }
    }

    public class BoardTaskViolationsResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public BoardTaskViolationsResponseDTO()
        {
            // After construction the lists are empty rather than null.
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
            BoardTaskViolationsListResponse = new List<BoardTaskViolationsListResponseDTO>();
        }

        public List<BoardTaskViolationsListResponseDTO> BoardTaskViolationsListResponse { get; set; }
    }
}
