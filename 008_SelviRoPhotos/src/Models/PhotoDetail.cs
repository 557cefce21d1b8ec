/*
 * Carries one fetched photo as a Base64 string plus its file name, the type that
 * IGalleryService.GetPhotoByID returns; both setters raise a change event only when the value
 * changes ordinally.
 */
using SelviRo.Core.Models;
using System;
using System.ComponentModel;

namespace SelviRo.Photos.Models
{
    public class PhotoDetail : BaseModel
    {
        private string _AttachmentToBase64String;
        private string _Filename;

        public PhotoDetail()
        {

        }

        public PhotoDetail(string attachment, string fileName)
        {
            // Assigning through the properties rather than the fields means construction also
            // raises change events for each argument that is not null.
            AttachmentToBase64String = attachment;
            Filename = fileName;
        }

        public string AttachmentToBase64String
        {
            get { return _AttachmentToBase64String; }
            set
            {
                if (string.Equals(_AttachmentToBase64String, value, StringComparison.Ordinal)) return;
                _AttachmentToBase64String = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AttachmentToBase64String)));
            }
        }

        public string Filename
        {
            get { return _Filename; }
            set
            {
                if (string.Equals(_Filename, value, StringComparison.Ordinal)) return;
                _Filename = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Filename)));
            }
        }

    }
}
