/*
 * Bindable record for one work-order image, combining file metadata, Base64 content and the
 * validation and exception lists required by IResponseModel. Each setter compares against the
 * stored value and returns early when nothing changed. The creation date and file size each drive
 * a formatted display property, and their setters notify that display property as well. This keeps
 * bound text in step with the raw value.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class BoardWorkOrderImageResponse : BaseModel, IResponseModel
    {
        /// <summary>
        /// The backing fields are only changed through their setters, so every real change raises a
        /// notification.
        /// </summary>
        private string _workOrderImageID;
        private int? _workOrderID;
        private DateTime? _dteCreated;
        private string _filename;
        private string _docType;
        private int? _fileSize;
        private string _attachmentToBase64String;
        private List<ValidationMessage> _validationMessages;
        private List<ExceptionMessage> _exceptionMessages;

        public string WorkOrderImageID
        {
            get { return _workOrderImageID; }
            set
            {
                // Ordinal comparison is case-sensitive, so a change in letter case alone counts as
                // a new id.
                if (string.Equals(_workOrderImageID, value, StringComparison.Ordinal))
                {
                    return;
                }
                _workOrderImageID = value;
                OnPropertyChanged(nameof(WorkOrderImageID));
            }
        }

        public int? WorkOrderID
        {
            get { return _workOrderID; }
            set
            {
                // Nullable values are compared by value: null against null is unchanged, and 5
                // against 5 is unchanged.
                if (Equals(_workOrderID, value))
                {
                    return;
                }
                _workOrderID = value;
                OnPropertyChanged(nameof(WorkOrderID));
            }
        }

        public DateTime? dteCreated
        {
            get => _dteCreated;
            set
            {
                // Nullable DateTime comparison is by value, including the time of day, so a change
                // of time alone notifies.
                if (Equals(_dteCreated, value))
                {
                    return;
                }
                _dteCreated = value;
                // DateCreatedToShow has no setter, so this notification is what refreshes bindings
                // to the formatted date.
                OnPropertyChanged(nameof(DateCreatedToShow));
                OnPropertyChanged(nameof(dteCreated));
            }
        }

        public string Filename
        {
            get { return _filename; }
            set
            {
                // Case-sensitive comparison; "Photo.JPG" replacing "photo.jpg" counts as a change.
                if (string.Equals(_filename, value, StringComparison.Ordinal))
                {
                    return;
                }
                _filename = value;
                OnPropertyChanged(nameof(Filename));
            }
        }

        public string DocType
        {
            get { return _docType; }
            set
            {
                if (string.Equals(_docType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _docType = value;
                OnPropertyChanged(nameof(DocType));
            }
        }

        public int? FileSize
        {
            get { return _fileSize; }
            set
            {
                // Value comparison on the nullable size; null against null is unchanged.
                if (Equals(_fileSize, value))
                {
                    return;
                }
                _fileSize = value;
                // FileSizeText is computed, so it must be notified here or bound text keeps the
                // old size.
                OnPropertyChanged(nameof(FileSizeText));
                OnPropertyChanged(nameof(FileSize));
            }
        }
        public string AttachmentToBase64String
        {
            get => _attachmentToBase64String;
            set
            {
                // The whole Base64 payload is compared on each set, so assigning an identical
                // string is a no-op.
                if (string.Equals(_attachmentToBase64String, value, StringComparison.Ordinal))
                {
                    return;
                }
                _attachmentToBase64String = value;
                OnPropertyChanged(nameof(AttachmentToBase64String));
            }
        }
        public string FileSizeText
        {
            get
            {
                // The stored number is shown unconverted with a fixed suffix: 250 becomes "250
                // KB", and a null size becomes " KB" because null interpolates as empty.
                return $"{FileSize} {"KB"}";
            }
        }

        public string DateCreatedToShow
        {
            get
            {
                // A missing date shows as an empty string.
                if (dteCreated == null)
                {
                    return string.Empty;
                }

                // The cast cannot fail because null was handled above; the output drops the time
                // part, with two-digit month and day.
                return ((DateTime)dteCreated).ToString("MM/dd/yyyy");
            }
        }

        public List<ValidationMessage> ValidationMessages
        {
            get => _validationMessages;
            set
            {
                // Lists are compared by reference, so only a new list instance notifies.
                if (Equals(_validationMessages, value))
                {
                    return;
                }
                _validationMessages = value;
                OnPropertyChanged(nameof(ValidationMessages));
            }
        }

        public List<ExceptionMessage> ExceptionMessages
        {
            get => _exceptionMessages;
            set
            {
                // Reference comparison, as with ValidationMessages; edits inside the existing list
                // raise nothing.
                if (Equals(_exceptionMessages, value))
                {
                    return;
                }
                _exceptionMessages = value;
                OnPropertyChanged(nameof(ExceptionMessages));
            }
        }
    }


}
