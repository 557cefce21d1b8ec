/*
 * Makes a tap on the page header toggle focus on the gallery picker, doing nothing while the
 * picker is disabled.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Photos.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotosPage : Core.Views.PageBase
    {
        public PhotosPage() : base()
        {
            // Must run first, because it creates the named Header and GalleryPicker elements used
            // below.
            InitializeComponent();

            // Header text tap
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            Header.GestureRecognizers.Add(tapGestureRecognizer);
        }
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Focus changes are UI work, so they are queued onto the main thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (GalleryPicker.IsEnabled)
                {
                    // Focused means unfocus and unfocused means focus, so repeated taps alternate.
                    if (GalleryPicker.IsFocused)
                    {
                        GalleryPicker.Unfocus();
                    }
                    else
                    {
                        GalleryPicker.Focus();
                    }
                }
            });
        }
    }
}
