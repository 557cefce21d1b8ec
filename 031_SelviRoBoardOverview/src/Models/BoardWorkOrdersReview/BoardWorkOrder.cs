/*
 * Holds one work order for a board view as a bindable model. Each setter ignores a value equal to
 * the stored one, using ordinal comparison for strings, Nullable.Equals for dates and amounts and
 * Equals for objects and lists. Otherwise it stores the value and calls OnPropertyChanged for
 * every computed property that reads it, then for itself, so bound views refresh derived text,
 * flags and colors. The computed properties are never cached: they format dates, build small
 * HTML-tagged strings, pick colors, join location parts and decrypt the identifier on every read.
 * BoardWorkOrderDetailResponse wraps one such order together with validation and exception message
 * lists.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using SelviRo.Core.Models;
using SelviRo.Core.Services;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    /// <summary>
    /// Bindable work order whose read-only members are derived on each get from the backing fields
    /// below, so any new derived property must also be notified from the setter of every field it
    /// reads.
    /// </summary>
    public class BoardWorkOrder : BaseModel
    {
        string workOrderId;
        public string WorkOrderId
        {
            get => workOrderId;
            set
            {
                if(string.Equals(workOrderId, value, StringComparison.Ordinal))
                    return;
                workOrderId = value;
                // DecryptedWorkOrderId is recomputed from this value, so it is notified before
                // WorkOrderId itself.
                OnPropertyChanged(nameof(DecryptedWorkOrderId));
                OnPropertyChanged(nameof(WorkOrderId));
            }
        }

        DateTime? issued;
        public DateTime? Issued
        {
            get => issued;
            set
            {
                if(Nullable.Equals(issued, value))
                    return;
                issued = value;
                // Issued feeds three display strings: the plain issue date, the printed date and
                // the combined printed/emailed label.
                OnPropertyChanged(nameof(IssueDateToShow));
                OnPropertyChanged(nameof(PrintedDateToShow));
                OnPropertyChanged(nameof(PrintedEmailDateToShow));
                OnPropertyChanged(nameof(Issued));
            }
        }
        DateTime? createdDate;
        public DateTime? CreatedDate
        {
            get => createdDate;
            set
            {
                if(Nullable.Equals(createdDate, value))
                    return;
                createdDate = value;
                OnPropertyChanged(nameof(CreatedDateToShow));
                OnPropertyChanged(nameof(CreatedDate));
            }
        }

        /// <summary>
        /// Returns the created date as MM/dd/yyyy, or an empty string when it is null. The '/' in a
        /// .NET custom format is the culture's date separator, so the output can differ from
        /// slashes under some cultures.
        /// </summary>
        public string CreatedDateToShow
        {
            get
            {
                if(CreatedDate != null)
                {
                    return CreatedDate.Value.ToString("MM/dd/yyyy");

                }
                return string.Empty;
            }
        }


        DateTime? emailedDate;
        public DateTime? EmailedDate
        {
            get => emailedDate;
            set
            {
                if(Nullable.Equals(emailedDate, value))
                    return;
                emailedDate = value;
                // EmailedDate is read by both its own display string and the combined
                // printed/emailed label, so both are raised.
                OnPropertyChanged(nameof(EmailedDateToShow));
                OnPropertyChanged(nameof(PrintedEmailDateToShow));
                OnPropertyChanged(nameof(EmailedDate));
            }
        }

        public string EmailedDateToShow
        {
            get
            {
                if(EmailedDate != null)
                {
                    return EmailedDate.Value.ToString("MM/dd/yyyy");

                }
                return string.Empty;
            }
        }
        DateTime? dueDate;
        public DateTime? DueDate
        {
            get => dueDate;
            set
            {
                if(Nullable.Equals(dueDate, value))
                    return;
                dueDate = value;
                // Three derived members read DueDate: its text, its visibility flag and the
                // overdue color.
                OnPropertyChanged(nameof(DueDateToShow));
                OnPropertyChanged(nameof(DisplayDueDateToShow));
                OnPropertyChanged(nameof(DueDateColor));
                OnPropertyChanged(nameof(DueDate));
            }
        }
        public string DueDateToShow
        {
            get
            {
                if(DueDate != null)
                {
                    return DueDate.Value.ToString("MM/dd/yyyy");

                }
                return string.Empty;
            }
        }

        /// <summary>
        /// True exactly when DueDate has a value; pairs with DueDateToShow so an empty date can be
        /// hidden instead of shown blank.
        /// </summary>
        public bool DisplayDueDateToShow
        {
            get
            {
                if(DueDate != null)
                {
                    return true;

                }
                return false;
            }
        }

        /// <summary>
        /// Unlike PrintedDateToShow, this does not exclude DateTime.MinValue, so an Issued of
        /// MinValue still formats as 01/01/0001 here.
        /// </summary>
        public string IssueDateToShow
        {
            get
            {
                if(this.Issued != null)
                {
                    return this.Issued.Value.ToString("MM/dd/yyyy");

                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads FollowUpDate, which is declared further down; its setter raises this property and
        /// DisplayFollowUpDateToShow.
        /// </summary>
        public string FollowUpDateToShow
        {
            get
            {
                if(this.FollowUpDate != null)
                {
                    return this.FollowUpDate.Value.ToString("MM/dd/yyyy");

                }
                return string.Empty;
            }
        }

        public bool DisplayFollowUpDateToShow
        {
            get
            {
                if(FollowUpDate != null)
                {
                    return true;

                }
                return false;
            }
        }


        /// <summary>
        /// Treats an Issued equal to DateTime.MinValue the same as null and returns an empty
        /// string. PrintedEmailDateToShow relies on this to decide whether a printed part exists.
        /// </summary>
        public string PrintedDateToShow
        {
            get
            {
                if(this.Issued != null && this.Issued > DateTime.MinValue)
                {
                    return this.Issued.Value.ToString("MM/dd/yyyy");

                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds an HTML-tagged label for the printed (Issued) and emailed dates, first match
        /// wins. If Issued equals EmailedDate exactly, including time, the result is "P/E: " plus
        /// the printed date. If both exist, differ and both format non-empty, both appear on two
        /// lines, e.g. Issued 3/1 10:00 and Emailed 3/1 11:00 give "P: 03/01/yyyy &lt;br&gt; E:
        /// 03/01/yyyy". Otherwise only the printed date or only the emailed date is shown, or an
        /// empty string.
        /// </summary>
        public string PrintedEmailDateToShow
        {
            get
            {
                // The == on two DateTime? values is true only when both have values and are equal
                // to the tick. Issued is checked non-null first, so two nulls never reach the P/E
                // branch.
                if(this.Issued != null && this.Issued == this.EmailedDate)
                {
                    return $"<b>P/E: </b>{this.PrintedDateToShow}";
                }
                // Requiring both formatted strings to be non-blank excludes an Issued of
                // DateTime.MinValue, because PrintedDateToShow is empty for it.
                if(this.Issued != null && this.Issued != this.EmailedDate && !string.IsNullOrWhiteSpace(this.EmailedDateToShow) && !string.IsNullOrWhiteSpace(this.PrintedDateToShow))
                {
                    return $"<b>P: </b>{this.PrintedDateToShow} <br> <b>E: </b>{this.EmailedDateToShow}";

                }

                // Reached when only one side exists. Issued is set but EmailedDate is null or not
                // shown, or Issued equals MinValue.
                if(!string.IsNullOrWhiteSpace(this.PrintedDateToShow))
                {
                    return $"<b>P: </b>{this.PrintedDateToShow}";
                }

                // Reached when Issued is null or MinValue, so only the emailed date can be shown.
                if(!string.IsNullOrWhiteSpace(this.EmailedDateToShow))
                {
                    return $"<b>E: </b>{this.EmailedDateToShow}";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Joins type and description with an HTML line break when both are non-blank, e.g. "Repair
        /// &lt;br&gt; Roof leak". Otherwise it returns whichever one is present, or an empty string
        /// when both are blank or whitespace.
        /// </summary>
        public string WorkOrderTypeDescription
        {
            get
            {
                if(!string.IsNullOrWhiteSpace(this.WorkOrderType) && !string.IsNullOrWhiteSpace(this.WorkOrderDescription))
                {
                    return $"{this.WorkOrderType} <br> {this.WorkOrderDescription}";
                }

                if(!string.IsNullOrWhiteSpace(this.WorkOrderType))
                {
                    return $"{this.WorkOrderType}";
                }

                if(!string.IsNullOrWhiteSpace(this.WorkOrderDescription))
                {
                    return $"{this.WorkOrderDescription}";
                }

                return string.Empty;
            }
        }
                           

        /// <summary>
        /// Backing field for FollowUpDate; read by FollowUpDateToShow and DisplayFollowUpDateToShow
        /// declared above.
        /// </summary>
        DateTime? followUpDate;
        public DateTime? FollowUpDate
        {
            get => followUpDate;
            set
            {
                if(Nullable.Equals(followUpDate, value))
                    return;
                followUpDate = value;
                OnPropertyChanged(nameof(FollowUpDateToShow));
                OnPropertyChanged(nameof(DisplayFollowUpDateToShow));
                OnPropertyChanged(nameof(FollowUpDate));
            }
        }
        string workOrderDescription;
        public string WorkOrderDescription
        {
            get => workOrderDescription;
            set
            {
                if(string.Equals(workOrderDescription, value, StringComparison.Ordinal))
                    return;
                workOrderDescription = value;
                // Description changes affect the combined type/description text and its own
                // visibility flag.
                OnPropertyChanged(nameof(WorkOrderTypeDescription));
                OnPropertyChanged(nameof(DisplayWorkOrderDescription));
                OnPropertyChanged(nameof(WorkOrderDescription));
            }
        }

        /// <summary>
        /// A whitespace-only description counts as absent and hides the field, matching how
        /// WorkOrderTypeDescription skips it.
        /// </summary>
        public bool DisplayWorkOrderDescription
        {
            get
            {
                if(!string.IsNullOrWhiteSpace(this.WorkOrderDescription))
                {
                    return true;
                }
                return false;
            }
        }

        string status;
        public string Status
        {
            get => status;
            set
            {
                if(string.Equals(status, value, StringComparison.Ordinal))
                    return;
                status = value;
                // StatusColor compares this value case-insensitively, so it must be notified
                // whenever Status changes.
                OnPropertyChanged(nameof(DisplayStatus));
                OnPropertyChanged(nameof(StatusColor));
                OnPropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// True for any non-blank status, including values that StatusColor maps to Transparent.
        /// </summary>
        public bool DisplayStatus
        {
            get
            {
                if(!string.IsNullOrWhiteSpace(this.Status))
                {
                    return true;
                }
                return false;
            }
        }

        string contact;
        public string Contact
        {
            get => contact;
            set
            {
                if(string.Equals(contact, value, StringComparison.Ordinal))
                    return;
                contact = value;
                OnPropertyChanged(nameof(Contact));
            }
        }

        string address;
        public string Address
        {
            get => address;
            set
            {
                if(string.Equals(address, value, StringComparison.Ordinal))
                    return;
                address = value;
                // Only Address itself is raised: WorkLocationText is built from WorkLocation and
                // the other location fields, not from Address.
                OnPropertyChanged(nameof(Address));
            }
        }

        string address2;
        public string Address2
        {
            get => address2;
            set
            {
                if(string.Equals(address2, value, StringComparison.Ordinal))
                    return;
                address2 = value;
                // Address2 is the second part of WorkLocationText, so the joined text is refreshed
                // too.
                OnPropertyChanged(nameof(WorkLocationText));
                OnPropertyChanged(nameof(Address2));
            }
        }

        string vendor;
        public string Vendor
        {
            get => vendor;
            set
            {
                if(string.Equals(vendor, value, StringComparison.Ordinal))
                    return;
                vendor = value;
                OnPropertyChanged(nameof(Vendor));
            }
        }

        string phone;
        public string Phone
        {
            get => phone;
            set
            {
                if(string.Equals(phone, value, StringComparison.Ordinal))
                    return;
                phone = value;
                OnPropertyChanged(nameof(Phone));
            }
        }

        string emailAddress;
        /// <summary>
        /// Bound under the name eMail while the backing field is emailAddress; nameof keeps the
        /// notification matching the public name.
        /// </summary>
        public string eMail
        {
            get => emailAddress;
            set
            {
                if(string.Equals(emailAddress, value, StringComparison.Ordinal))
                    return;
                emailAddress = value;
                OnPropertyChanged(nameof(eMail));
            }
        }

        string statusDescription;
        public string StatusDescription
        {
            get => statusDescription;
            set
            {
                if(string.Equals(statusDescription, value, StringComparison.Ordinal))
                    return;
                statusDescription = value;
                OnPropertyChanged(nameof(StatusDescription));
            }
        }

        string workOrderType;
        public string WorkOrderType
        {
            get => workOrderType;
            set
            {
                if(string.Equals(workOrderType, value, StringComparison.Ordinal))
                    return;
                workOrderType = value;
                // Raised alongside DisplayWorkOrderType because WorkOrderTypeDescription combines
                // this value with WorkOrderDescription.
                OnPropertyChanged(nameof(WorkOrderTypeDescription));
                OnPropertyChanged(nameof(DisplayWorkOrderType));
                OnPropertyChanged(nameof(WorkOrderType));
            }
        }

        public bool DisplayWorkOrderType
        {
            get
            {
                if(!string.IsNullOrWhiteSpace(WorkOrderType))
                {
                    return true;
                }
                return false;
            }
        }

        decimal? estimateAmount;
        /// <summary>
        /// Backing field estimateAmount is exposed as mnyEstimate; Estimate and DisplayEstimate
        /// read it through this property.
        /// </summary>
        public decimal? mnyEstimate
        {
            get => estimateAmount;
            set
            {
                if(Nullable.Equals(estimateAmount, value))
                    return;
                estimateAmount = value;
                OnPropertyChanged(nameof(Estimate));
                OnPropertyChanged(nameof(DisplayEstimate));
                OnPropertyChanged(nameof(mnyEstimate));
            }
        }

        string vendorName;
        public string VendorName
        {
            get => vendorName;
            set
            {
                if(string.Equals(vendorName, value, StringComparison.Ordinal))
                    return;
                vendorName = value;
                OnPropertyChanged(nameof(VendorName));
            }
        }

        /// <summary>
        /// Formats the amount with two decimals and a leading dollar sign, e.g. 12.5 becomes
        /// "$12.50". Null is shown as "$0.00" rather than empty.
        /// </summary>
        public string Estimate
        {
            get
            {
                if(this.mnyEstimate != null)
                {
                    return "$" + this.mnyEstimate.Value.ToString("0.00");
                }
                return "$0.00";
            }
        }


        /// <summary>
        /// Decides visibility by comparing the formatted text, not the number. Null, 0 and any
        /// amount that rounds to 0.00 (such as 0.004) all produce "$0.00" and are hidden.
        /// </summary>
        public bool DisplayEstimate
        {
            get
            {
                if(Estimate == "$0.00")
                {
                    return false;
                }
                return true;
            }
        }

        List<BoardWorkOrderImageResponse> workOrderAttachments;
        public List<BoardWorkOrderImageResponse> WorkOrderAttachments
        {
            get => workOrderAttachments;
            set
            {
                // Equals on lists compares references, so assigning the same list instance raises
                // nothing. Adding or removing items in place also raises nothing, since List<T>
                // sends no notifications.
                if(Equals(workOrderAttachments, value))
                    return;
                workOrderAttachments = value;
                OnPropertyChanged(nameof(WorkOrderAttachments));
            }
        }

        List<BoardWorkOrderNote> workOrderNotes;
        public List<BoardWorkOrderNote> WorkOrderNotes
        {
            get => workOrderNotes;
            set
            {
                // Same reference-only rule as the attachments: to refresh bound views, assign a
                // new list rather than mutating this one.
                if(Equals(workOrderNotes, value))
                    return;
                workOrderNotes = value;
                OnPropertyChanged(nameof(WorkOrderNotes));
            }
        }

        string workLocation;
        public string WorkLocation
        {
            get => workLocation;
            set
            {
                if(string.Equals(workLocation, value, StringComparison.Ordinal))
                    return;
                workLocation = value;
                // WorkLocation is the first segment of WorkLocationText.
                OnPropertyChanged(nameof(WorkLocationText));
                OnPropertyChanged(nameof(WorkLocation));
            }
        }

        string contactType;
        public string ContactType
        {
            get => contactType;
            set
            {
                if(string.Equals(contactType, value, StringComparison.Ordinal))
                    return;
                contactType = value;
                OnPropertyChanged(nameof(ContactType));
            }
        }

        string createdBy;
        public string CreatedBy
        {
            get => createdBy;
            set
            {
                if(string.Equals(createdBy, value, StringComparison.Ordinal))
                    return;
                createdBy = value;
                OnPropertyChanged(nameof(CreatedBy));
            }
        }

        string commonArea;
        public string CommonArea
        {
            get => commonArea;
            set
            {
                if(string.Equals(commonArea, value, StringComparison.Ordinal))
                    return;
                commonArea = value;
                OnPropertyChanged(nameof(CommonArea));
            }
        }

        string homeOwner;
        public string HomeOwner
        {
            get => homeOwner;
            set
            {
                if(string.Equals(homeOwner, value, StringComparison.Ordinal))
                    return;
                homeOwner = value;
                OnPropertyChanged(nameof(HomeOwner));
            }
        }

        Vendor vendorDetail;
        public Vendor VendorDetail
        {
            get => vendorDetail;
            set
            {
                // Equals here uses whatever equality Vendor defines, which by default is reference
                // identity.
                if(Equals(vendorDetail, value))
                    return;
                vendorDetail = value;
                OnPropertyChanged(nameof(VendorDetail));
            }
        }

        string city;
        public string City
        {
            get => city;
            set
            {
                if(string.Equals(city, value, StringComparison.Ordinal))
                    return;
                city = value;
                // City, State and ZipCode each feed WorkLocationText, so each setter raises it
                // before its own name.
                OnPropertyChanged(nameof(WorkLocationText));
                OnPropertyChanged(nameof(City));
            }
        }

        string state;
        public string State
        {
            get => state;
            set
            {
                if(string.Equals(state, value, StringComparison.Ordinal))
                    return;
                state = value;
                OnPropertyChanged(nameof(WorkLocationText));
                OnPropertyChanged(nameof(State));
            }
        }

        string zipCode;
        public string ZipCode
        {
            get => zipCode;
            set
            {
                if(string.Equals(zipCode, value, StringComparison.Ordinal))
                    return;
                zipCode = value;
                OnPropertyChanged(nameof(WorkLocationText));
                OnPropertyChanged(nameof(ZipCode));
            }
        }


        /// <summary>
        /// Red when the due date is strictly earlier than DateTime.Now, comparing time as well as
        /// date. A due date stored at midnight today is already overdue after 00:00. Null or future
        /// dates use the #444 color, the same one StatusColor uses for closed orders.
        /// </summary>
        public Color DueDateColor
        {
            get
            {
                if(this.DueDate != null)
                {
                    if(this.DueDate.Value < DateTime.Now)
                    {
                        return Color.Red;
                    }
                }
                return Color.FromHex("#444");
            }
        }

        /// <summary>
        /// Runs EncryptionService.DecryptData on WorkOrderId every time it is read; nothing is
        /// cached, and the WorkOrderId setter raises this property.
        /// </summary>
        public string DecryptedWorkOrderId
        {
            get
            {
                return EncryptionService.DecryptData(this.WorkOrderId);
            }
        }

        /// <summary>
        /// Joins WorkLocation, Address2, City, State and ZipCode with single spaces, turning nulls
        /// into empty strings. The separators are always added, so missing parts leave extra
        /// spaces; with every part null the result is four spaces.
        /// </summary>
        public string WorkLocationText
        {
            get
            {
                return (this.WorkLocation ?? string.Empty) + " " + (this.Address2 ?? string.Empty) + " " + (this.City ?? string.Empty) + " " + (this.State ?? string.Empty) + " " + (this.ZipCode ?? string.Empty);
            }
        }

        public Color StatusColor
        {
            get
            {
                // ToUpperInvariant makes the match case-insensitive, so "open", "Open" and "OPEN"
                // all map to red. The null-conditional keeps a null Status from throwing and lets
                // it fall through.
                if(this.Status?.ToUpperInvariant() == "OPEN")
                {
                    return Color.Red;
                }

                if(this.Status?.ToUpperInvariant() == "CLOSED")
                {
                    return Color.FromHex("#444");
                }
                // Any status other than open or closed, including null, gets a transparent color.
                return Color.Transparent;
            }
        }
    }

    /// <summary>
    /// Response model carrying a single BoardWorkOrder with the validation and exception message
    /// lists required by IResponseModel; each property notifies only its own name.
    /// </summary>
    public class BoardWorkOrderDetailResponse : BaseModel, IResponseModel
    {
        BoardWorkOrder boardWorkOrder;
        public BoardWorkOrder BoardWorkOrder
        {
            get => boardWorkOrder;
            set
            {
                if(Equals(boardWorkOrder, value))
                    return;
                boardWorkOrder = value;
                OnPropertyChanged(nameof(BoardWorkOrder));
            }
        }

        List<SelviRo.Core.DTOs.ValidationMessage> validationMessages;
        public List<SelviRo.Core.DTOs.ValidationMessage> ValidationMessages
        {
            get => validationMessages;
            set
            {
                // Reference equality again: replacing the list with a new instance raises a
                // notification, but adding messages to the current list does not.
                if(Equals(validationMessages, value))
                    return;
                validationMessages = value;
                OnPropertyChanged(nameof(ValidationMessages));
            }
        }

        List<SelviRo.Core.DTOs.ExceptionMessage> exceptionMessages;
        public List<SelviRo.Core.DTOs.ExceptionMessage> ExceptionMessages
        {
            get => exceptionMessages;
            set
            {
                if(Equals(exceptionMessages, value))
                    return;
                exceptionMessages = value;
                OnPropertyChanged(nameof(ExceptionMessages));
            }
        }
    }
}
