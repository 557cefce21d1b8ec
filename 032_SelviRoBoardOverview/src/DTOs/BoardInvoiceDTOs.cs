/*
 * Defines the request and response shapes for board invoice approval. Listing invoices, fetching
 * one invoice's detail, loading its attachments, approving or declining it, and looking up vendor
 * payments, prior approvers or the invoices behind one transaction each have their own request or
 * response type. Every response type derives from ResponseDTO. Invoices are keyed by a string
 * InvoiceID in every request. The detail's Invoice.ImageLinksID has the same List<int> shape that
 * the attachment request carries, so the image ids read from a detail can be sent back to fetch
 * its files.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.DTOs
{
    /// <summary>
    /// Has no members; GetListOfInvoices takes no arguments, so nothing needs to be carried.
    /// </summary>
    public class BoardInvoiceRequestDTO
    {
    }

    /// <summary>
    /// Invoices awaiting the board: one row per transaction, several rows per invoice.
    /// </summary>
    public class BoardInvoiceResponseDTO : ResponseDTO
    {
        /// <summary>
        /// Starts as an empty list, so a freshly built response holds no rows rather than null.
        /// </summary>
        public List<BoardInvoiceListDTO> BoardInvoiceList { get; set; } = new List<BoardInvoiceListDTO>();
    }

    /// <summary>
    /// Rows that belong to one invoice share InvoiceID, so grouping by it shows each invoice once.
    /// </summary>
    public class BoardInvoiceListDTO
    {
        public string InvoiceID { get; set; }
        public string TransType { get; set; }
        public decimal MnyAmount { get; set; }
        public decimal MnyInvoiceTotal { get; set; }
        public string VendorID { get; set; }
        public string VendorName { get; set; }
        /// <summary>
        /// Both dates are nullable, so a row may lack either one and display code must handle null.
        /// </summary>
        public DateTime? DueDate { get; set; }
        public DateTime? InvoiceDate { get; set; }
    }

    public class BoardInvoiceDetailRequestDTO
    {
        public string InvoiceID { get; set; }
    }

    public class BoardInvoiceDetailResponseDTO : ResponseDTO
    {
        public string VendorID { get; set; }
        public string VendorName { get; set; }
        /// <summary>
        /// This is the Invoice class declared further down in this namespace.
        /// </summary>
        public Invoice Invoice { get; set; }
        public decimal TotalExpence { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// Starts empty, so an invoice with no account lines gives an empty list rather than null.
        /// </summary>
        public List<VendorAccountInformationDTO> ListVendorAccountInformationDTO { get; set; } = new List<VendorAccountInformationDTO>();
        public int RecentInvoiceCount { get; set; }
        public int ShowApproverBoardInvoiceApproval { get; set; }
        public string Description { get; set; }
        public string txtDBA { get; set; }
    }

    public class Invoice
    {
        public decimal MnyInvoiceTotal { get; set; }
        public decimal NetAmount { get; set; }
        public bool HasCredits { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public int InvoiceExpenseGlToBoard { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null unless filled; check it before passing it to
        /// GetInvoiceAttachment.
        /// </summary>
        public List<int> ImageLinksID { get; set; }
        public string InvoiceNumber { get; set; }
    }

    public class VendorAccountInformationDTO
    {
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public string ItemDescription { get; set; }
        public decimal Amount { get; set; }
        public string TransactionType { get; set; }
    }

    public class InvoiceAttachmentRequestDTO
    {
        public string InvoiceID { get; set; }
        /// <summary>
        /// Same List&lt;int&gt; shape as Invoice.ImageLinksID in the detail response.
        /// </summary>
        public List<int> ImageLinksID { get; set; }
    }

    public class InvoiceAttachmentResponseDTO : ResponseDTO
    {
        public List<InvoiceAttachmentDTO> ListInvoiceAttachmentDTO { get; set; } = new List<InvoiceAttachmentDTO>();
    }

    public class InvoiceAttachmentDTO
    {
        public string Id { get; set; }
        /// <summary>
        /// The file content as base64 text; Convert.FromBase64String turns it back into bytes.
        /// </summary>
        public string AttachmentToBase64String { get; set; }
        public string FileType { get; set; }
        public string FileName { get; set; }
    }

    public class BoardApproveInvoiceRequestDTO
    {
        public string InvoiceID { get; set; }
    }

    public class BoardApproveInvoiceResponseDTO : ResponseDTO
    {
        public bool Saved { get; set; }
    }

    public class BoardDeclineInvoiceRequestDTO
    {
        public string InvoiceID { get; set; }
        public string DeclineReason { get; set; }
    }

    public class BoardDeclineInvoiceResponseDTO : ResponseDTO
    {
        public bool Saved { get; set; }
    }

    public class BoardInvoiceVendorRequestDTO
    {
        public string VendorID { get; set; }
    }

    public class BoardInvoiceVendorResponseDTO : ResponseDTO
    {
        public List<InvoiceVendorRecentDTO> ListInvoiceVendorRecentDTO { get; set; } = new List<InvoiceVendorRecentDTO>();
    }

    public class InvoiceVendorRecentDTO
    {
        public string VendorName { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Amount { get; set; }
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// InvoiceID and TransactionID are decimal here, while other invoice requests use a string
        /// InvoiceID and MultipleInvoiceRequestDTO uses an int TransactionID, so passing these
        /// values on needs an explicit conversion.
        /// </summary>
        public decimal InvoiceID { get; set; }
        public int InvoicesPaid { get; set; }
        public decimal TransactionID { get; set; }
        public string Description { get; set; }
        public decimal InvoiceTotal { get; set; }
    }

    public class BoardInvoiceApproverResponseDTO : ResponseDTO
    {
        public List<InvoiceApproverDTO> ListInvoiceApproverDTO { get; set; } = new List<InvoiceApproverDTO>();
    }

    public class InvoiceApproverDTO
    {
        public DateTime ApproveDate { get; set; }
        public string ApproverName { get; set; }
        public string IsApproved { get; set; }
    }

    public class MultipleInvoiceRequestDTO
    {
        /// <summary>
        /// An int, unlike the decimal TransactionID in InvoiceVendorRecentDTO.
        /// </summary>
        public int TransactionID { get; set; }
    }

    public class MultipleInvoiceResponseDTO : ResponseDTO
    {
        /// <summary>
        /// Starts empty, so a transaction with no invoices gives an empty list.
        /// </summary>
        public List<InvoiceDTO> LstInvoice { get; set; } = new List<InvoiceDTO>();
    }

    public class InvoiceDTO
    {
        public string Decription { get; set; }
        public decimal InvoiceTotal { get; set; }
        public decimal Amount { get; set; }
    }
}
