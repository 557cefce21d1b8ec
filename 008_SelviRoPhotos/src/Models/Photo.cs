/*
 * Holds one gallery photo as a bindable model. Each setter stores its value and raises a change
 * notification only when the value differs, so assigning the same value again stays silent.
 * Strings compare ordinally, and the image source and byte array compare with object Equals.
 */
using Xamarin.Forms;
using SelviRo.Core.Models;
using System;
using System.ComponentModel;


namespace SelviRo.Photos.Models
{

    public class Photo : BaseModel
    {
        /// <summary>
        /// Backing field for PhotoSource, the displayable image, kept beside the raw bytes in
        /// _PhotoSourceByteArray; nothing here keeps the two in step.
        /// </summary>
        private ImageSource _photoSource;
        private string _PhotoID;
        private string _GalleryID;
        private string _Title;
        private string _Caption;
        private string _FileName;
        private byte[] _PhotoSourceByteArray;

        public string PhotoID
        {
            get { return _PhotoID; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "abc" to "ABC" raises the
                // event, while assigning null over null returns early.
                if (string.Equals(_PhotoID, value, StringComparison.Ordinal)) return;
                _PhotoID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PhotoID)));
            }
        }

        public string GalleryID
        {
            get { return _GalleryID; }
            set
            {
                if (string.Equals(_GalleryID, value, StringComparison.Ordinal)) return;
                _GalleryID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GalleryID)));
            }
        }

        public string Title
        {
            get { return _Title; }
            set
            {
                if (string.Equals(_Title, value, StringComparison.Ordinal)) return;
                _Title = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Title)));
            }
        }

        public string Caption
        {
            get { return _Caption; }
            set
            {
                if (string.Equals(_Caption, value, StringComparison.Ordinal)) return;
                _Caption = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Caption)));
            }
        }

        public string FileName
        {
            get { return _FileName; }
            set
            {
                if (string.Equals(_FileName, value, StringComparison.Ordinal)) return;
                _FileName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(FileName)));
            }
        }

        public ImageSource PhotoSource
        {
            get { return _photoSource; }
            set
            {
                if (Equals(_photoSource, value)) return;
                _photoSource = value;
                // Unlike the other setters, this one notifies through RaisePropertyChanged with
                // just the property name.
                this.RaisePropertyChanged(nameof(PhotoSource));
            }
        }

        public byte[] PhotoSourceByteArray
        {
            get { return _PhotoSourceByteArray; }
            set
            {
                // Equals on arrays compares references, so assigning a new array with identical
                // bytes still raises the event, while changing bytes inside the current array
                // raises nothing.
                if (Equals(_PhotoSourceByteArray, value)) return;
                _PhotoSourceByteArray = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PhotoSourceByteArray)));
            }
        }

    }
}
