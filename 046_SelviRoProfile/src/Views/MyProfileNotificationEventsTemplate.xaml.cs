/*
 * A list cell built from compiled XAML that resizes pickers when a picker's selection changes,
 * with widths chosen per platform.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileNotificationEventsTemplate : ViewCell
    {
        public MyProfileNotificationEventsTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Index 0 widens the sending picker itself to 148; other indexes resize DaysPicker
        /// instead.
        /// </summary>
        void Picker_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (sender is Picker p)
            {
                int x = p.SelectedIndex;
                // On Android, index 10 gives DaysPicker 34 and other nonzero indexes give 18, e.g.
                // index 3 yields 18.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    if (x == 0)
                    {
                        p.WidthRequest = 148;
                    }
                    else if (x == 10)
                    {
                        DaysPicker.WidthRequest = 34;
                    }
                    else
                    {
                        DaysPicker.WidthRequest = 18;
                    }
                }

                // On iOS any nonzero index gives DaysPicker 34; other platforms change no width.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    if (x == 0)
                        p.WidthRequest = 148;
                    else
                        DaysPicker.WidthRequest = 34;
                }
            }
        }
    }
}
