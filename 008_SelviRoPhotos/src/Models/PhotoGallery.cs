/*
 * Describes one gallery folder of the kind IGalleryService.GetGalleryFolders returns, with an ID,
 * a display name and two flags for privacy and banner display. Each setter returns early when the
 * new value equals the stored one, so change events fire only on real changes.
 */
using SelviRo.Core.Models;
using System;
using System.ComponentModel;

namespace SelviRo.Photos.Models
{
    public class PhotoGallery : BaseModel
    {
        private string _GalleryID;
        private string _GalleryName;
        /// <summary>
        /// Both flags start false until a setter assigns them.
        /// </summary>
        private bool _Private;
        private bool _ShowInBanner;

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

        public string GalleryName
        {
            get { return _GalleryName; }
            set
            {
                if (string.Equals(_GalleryName, value, StringComparison.Ordinal)) return;
                _GalleryName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GalleryName)));
            }
        }

        public bool Private
        {
            get { return _Private; }
            set
            {
                // Booleans compare by value, so setting false on a fresh instance raises nothing
                // because the default is already false.
                if (_Private == value) return;
                _Private = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Private)));
            }
        }

        public bool ShowInBanner
        {
            get { return _ShowInBanner; }
            set
            {
                if (_ShowInBanner == value) return;
                _ShowInBanner = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowInBanner)));
            }
        }

    }
}
