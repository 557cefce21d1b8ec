/*
 * Carries the counts, balance, payment-block flags and identifiers that the dashboard endpoint
 * returns for one user, along with validation and exception message lists. DashboardService passes
 * it to AutoMapper to build a DashboardDataModel.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Dashboard.Services.DTOs
{
    public class UserProfileResponseDTO : IResponseDTO
    {

        public int ViolationCount { get; set; }
        public int WorkOrderCount { get; set; }
        public int AccRequestCount { get; set; }
        public int TaskCount { get; set; }
        public int PedningAccReviewCount { get; set; }
        public int BoardVoilationCount { get; set; }
        public int InvoiceApprovalCount { get; set; }
        public decimal Balance { get; set; }
        public int AccountCount { get; set; }
        public string PropertyID { get; set; }
        public string WebLoginID { get; set; }
        public bool IsAssociationPaymentBlocked { get; set; }
        public bool IsPaymentBlocked { get; set; }
        /// <summary>
        /// Stored as a plain int. What each value means is decided by the code that reads it.
        /// </summary>
        public int BlockedPaymentOptions { get; set; }
        public int PortFolioTaskCount { get; set; }
        public int BoardWorkOrderCount { get; set; }
        /// <summary>
        /// The message lists come in the same object as the counts, so one response carries both
        /// the data and any reported problems.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
