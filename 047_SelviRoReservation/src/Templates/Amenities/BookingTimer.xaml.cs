/*
 * Shows a countdown in a Frame, starting from a bound number of minutes. While the control is
 * enabled, a change to Minutes starts a one-second System.Timers timer. Each tick measures the
 * time left against a fixed end time and posts the label update to the main thread. Under one
 * minute the background turns ExpiredColor, and once less than a second is left the timer stops
 * and ExpiredCommand runs. Disabling the control, a tab-change message or an exit-reservation
 * message stops the countdown.
 */
using SelviRo.Core.Views;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
using SelviRo.Reservation.ViewModels.Amenities;

namespace SelviRo.Reservation.Templates.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookingTimer : Frame
    {
        public static readonly BindableProperty MinutesProperty = BindableProperty.Create("Minutes", typeof(int), typeof(BookingTimer), null, BindingMode.TwoWay, propertyChanged: null, validateValue: null, propertyChanging: null, coerceValue: null, defaultValueCreator: null);
        public static readonly BindableProperty ExpiredColorProperty = BindableProperty.Create("ExpiredColor", typeof(Color), typeof(BookingTimer), Color.Salmon, BindingMode.TwoWay);
        public static readonly BindableProperty ExpiredCommandProperty = BindableProperty.Create("ExpiredCommand", typeof(ICommand), typeof(BookingTimer), null, BindingMode.TwoWay);
        private DateTime _endTime;
        private Timer _timer;

        public int Minutes
        {
            get => (int)GetValue(MinutesProperty);
            set
            {
                // Returning on an unchanged value skips the change notification, so setting the
                // same minute count again does not restart the countdown.
                if (Minutes == value)
                    return;

                SetValue(MinutesProperty, value);
                OnPropertyChanged();
            }
        }

        public Color ExpiredColor
        {
            get => (Color)GetValue(ExpiredColorProperty);
            set
            {
                if (ExpiredColor == value)
                    return;

                SetValue(ExpiredColorProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand ExpiredCommand
        {
            get => (ICommand)GetValue(ExpiredCommandProperty);
            set
            {
                if (Equals(ExpiredCommand, value))
                    return;

                SetValue(ExpiredCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public BookingTimer()
        {

            MessagingCenter.Subscribe<TabbedItemsPage, int>(this, "SELECTED_TAB_CHANGED", (sender, args) => StopCountDownTimer());
            MessagingCenter.Subscribe<AmenityBookingViewModel>(this,"EXIT_RESERVATION_PAGE",(x) => {
                StopCountDownTimer();
            });
            InitializeComponent();
        }


        /// <summary>
        /// Minutes and IsEnabled changes drive the timer here; every other property only goes on to
        /// the base handler.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == "Minutes")
            {
                if (IsEnabled)
                {
                    StartCountDownTimer();
                }
                else
                {
                    // When disabled, only the full duration is shown: 90 minutes gives "01:30:00
                    // ", with the trailing space coming from the escaped space in the format.
                    CountdownLabel.Text = new TimeSpan(0, Minutes, 0).ToString(@"hh\:mm\:ss\ ");
                }
            }
            if (propertyName == "IsEnabled" && !IsEnabled)
            {
                StopCountDownTimer();
            }
            base.OnPropertyChanged(propertyName);
        }

        private void StartCountDownTimer()
        {
            // Stopping first keeps a restart from leaving the earlier timer ticking beside the new
            // one.
            StopCountDownTimer();
            // With a fixed end time, the time left comes from the clock rather than from counting
            // ticks: 5 minutes started at 10:00:00 ends at 10:05:00.
            _endTime = DateTime.Now.AddMinutes(Minutes);
            _timer = new Timer();
            _timer.Interval = 1000;
            // Elapsed fires on a thread-pool thread, which is why TimerTick sends its UI work to
            // the main thread.
            _timer.Elapsed += TimerTick;
            _timer.Start();
        }
        private void StopCountDownTimer()
        {
            if (_timer!=null)
            {
                _timer.Stop();
                _timer.Dispose();
            }
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // The time left is taken on the timer thread before marshalling, so the label shows
            // the value from the tick's moment.
            var timeLeft = _endTime - DateTime.Now;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (timeLeft.TotalSeconds < 60)
                {
                    BackgroundColor = ExpiredColor;
                }
                CountdownLabel.Text = timeLeft.ToString(@"hh\:mm\:ss\ ");
            });

            // Under 1000 ms counts as finished, so the countdown ends on the tick that would show
            // zero, or on one that has already passed the end.
            if (timeLeft.TotalMilliseconds < 0 || timeLeft.TotalMilliseconds < 1000)
            {
                _timer.Stop();
                // The command runs on the main thread with a null parameter, and nothing runs when
                // no command is bound.
                MainThread.BeginInvokeOnMainThread(() => ExpiredCommand?.Execute(null));
                _timer.Dispose();
            }
        }
    }
}
