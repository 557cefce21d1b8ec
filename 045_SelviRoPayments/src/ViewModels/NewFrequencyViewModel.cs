/*
 * Lets the user set up the schedule for a recurring payment. On navigation it reads the shared
 * payment detail message from PaymentsCache, works out the earliest allowed date, and copies the
 * message's frequency code and stored dates into bindable properties. Each setter skips unchanged
 * values and raises OnPropertyChanged so the view refreshes. The submit command writes the process
 * day and the four dates back onto the message's RecurringPaymentDates and returns one page, so
 * the previous page sees the edits through the same cached message. OnNavigatedTo is what fills
 * MonthlyProcessDay; submitting before it has run writes default values.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.Models;
using Prism.Events;
using Prism.Navigation;
using Xamarin.Forms;

using SelviRo.Config.Services;

namespace SelviRo.Payments.ViewModels
{
    /// <summary>
    /// The view's pickers bind to these properties, and the only path back to the shared message is
    /// the submit command.
    /// </summary>
    public class NewFrequencyViewModel : ViewModelBase, Core.Recurring.INewFrequencyViewModel
    {
        /// <summary>
        /// Stays null until MonthDaysList is first read; after that the same list is reused.
        /// </summary>
        private List<int> _monthDaysList;
        private RecurringPaymentDates _paymentDates;
        private string _paymentText;
        private bool _isMonthly;
        private bool _isQuarterly;
        private bool _isSemiAnnual;
        private bool _isAnnual;
        private DateTime _minPaymentDate;
        private DateTime _paymentDate1;
        private DateTime _paymentDate2;
        private DateTime _paymentDate3;
        private DateTime _paymentDate4;
        private int _monthlyProcessDay;

        public NewFrequencyViewModel(IConfigService configService)
            : base(configService)
        {
        }

        /// <summary>
        /// Has no backing field: it reads and writes PaymentsCache.PaymentDetailMessage, so other
        /// view models that use the cache see the same message. Equals uses object equality, so
        /// assigning the message already cached raises no change event.
        /// </summary>
        private Core.Messages.IPaymentDetailMessage RecurringPaymentMessage
        {
            get => PaymentsCache.PaymentDetailMessage;
            set
            {
                if (Equals(RecurringPaymentMessage, value))
                {
                    return;
                }

                PaymentsCache.PaymentDetailMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// After InitializeProperties this is the same instance as the message's
        /// RecurringPaymentDates, not a copy.
        /// </summary>
        public RecurringPaymentDates PaymentDates
        {
            get => _paymentDates;
            set
            {
                if (Equals(_paymentDates, value))
                {
                    return;
                }

                _paymentDates = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the message's FrequencyId. The ordinal comparison means a case-only difference
        /// still counts as a change.
        /// </summary>
        public string PaymentText
        {
            get => _paymentText;
            set
            {
                if (string.Equals(_paymentText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _paymentText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// At most one of the four frequency flags is set true per InitializeProperties call,
        /// chosen by the frequency code. None of the four is ever set back to false.
        /// </summary>
        public bool IsMonthly
        {
            get => _isMonthly;
            set
            {
                if (_isMonthly == value)
                {
                    return;
                }

                _isMonthly = value;
                OnPropertyChanged();
            }
        }

        public bool IsQuarterly
        {
            get => _isQuarterly;
            set
            {
                if (_isQuarterly == value)
                {
                    return;
                }

                _isQuarterly = value;
                OnPropertyChanged();
            }
        }

        public bool IsSemiAnnual
        {
            get => _isSemiAnnual;
            set
            {
                if (_isSemiAnnual == value)
                {
                    return;
                }

                _isSemiAnnual = value;
                OnPropertyChanged();
            }
        }

        public bool IsAnnual
        {
            get => _isAnnual;
            set
            {
                if (_isAnnual == value)
                {
                    return;
                }

                _isAnnual = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The earliest date the view should offer: tomorrow, or the configured earliest date if
        /// that is later.
        /// </summary>
        public DateTime MinPaymentDate
        {
            get => _minPaymentDate;
            set
            {
                if (DateTime.Equals(_minPaymentDate, value))
                {
                    return;
                }
                _minPaymentDate = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// PaymentDate1 to PaymentDate4 are loaded from the message's dates on navigation and
        /// copied back unchanged by the submit command.
        /// </summary>
        public DateTime PaymentDate1
        {
            get => _paymentDate1;
            set
            {
                if (DateTime.Equals(_paymentDate1, value))
                {
                    return;
                }
                _paymentDate1 = value;
                OnPropertyChanged();
            }
        }


        public DateTime PaymentDate2
        {
            get => _paymentDate2;
            set
            {
                if (DateTime.Equals(_paymentDate2, value))
                {
                    return;
                }
                _paymentDate2 = value;
                OnPropertyChanged();
            }
        }

        public DateTime PaymentDate3
        {
            get => _paymentDate3;
            set
            {
                if (DateTime.Equals(_paymentDate3, value))
                {
                    return;
                }
                _paymentDate3 = value;
                OnPropertyChanged();
            }
        }

        public DateTime PaymentDate4
        {
            get => _paymentDate4;
            set
            {
                if (DateTime.Equals(_paymentDate4, value))
                {
                    return;
                }
                _paymentDate4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Seeded from MinPaymentDate.Day on navigation and written to the message's Day on submit.
        /// </summary>
        public int MonthlyProcessDay
        {
            get => _monthlyProcessDay;
            set
            {
                if (_monthlyProcessDay == value)
                {
                    return;
                }

                _monthlyProcessDay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built on first read with the values 1 through 31 (the loop stops before 32) and cached.
        /// Every month offers 31 days, whatever its real length.
        /// </summary>
        public List<int> MonthDaysList
        {
            get
            {
                if (_monthDaysList == null)
                {
                    _monthDaysList = new List<int>();
                    for (int i = 1; i < 32; i++)
                    {
                        _monthDaysList.Add(i);
                    }
                }
                return _monthDaysList;
            }
        }
        public string SubmitButtonText => StringResources.Submit;
        /// <summary>
        /// Each read of the getter builds a new Command wrapping the same handler.
        /// </summary>
        public Command SubmitCommand
        {
            get
            {
                return new Command( async () =>
                    {
                        try
                        {
                            // Guards a message whose dates object is null by this point, so the
                            // assignments below cannot throw on null.
                            if (RecurringPaymentMessage.RecurringPaymentDates == null)
                            {
                                RecurringPaymentMessage.RecurringPaymentDates = new RecurringPaymentDates();
                            }
                            RecurringPaymentMessage.RecurringPaymentDates.Day = MonthlyProcessDay;
                            RecurringPaymentMessage.RecurringPaymentDates.PaymentDate1 = PaymentDate1;
                            RecurringPaymentMessage.RecurringPaymentDates.PaymentDate2 = PaymentDate2;
                            RecurringPaymentMessage.RecurringPaymentDates.PaymentDate3 = PaymentDate3;
                            RecurringPaymentMessage.RecurringPaymentDates.PaymentDate4 = PaymentDate4;

                            // "../" is Prism's relative back navigation, so this page is popped
                            // once the message holds the new values.
                            await NavigationService.NavigateAsync("../");
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the writes or the navigation is reported here, and
                            // the page stays open.
                            ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(NewFrequencyViewModel), nameof(SubmitCommand)), true);
                        }
                    });
            }
        }

        /// <summary>
        /// The base handler runs first, then the fields are filled from the cached message. Errors
        /// are reported instead of escaping the navigation call.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                base.OnNavigatedTo(parameters);
                InitializeProperties();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(NewFrequencyViewModel), nameof(OnNavigatedTo)), true);
            }
        }

        private void InitializeProperties()
        {
            // The config path can be null at any level, and the ?? then falls back to tomorrow, so
            // this value is never null.
            DateTime? earliestRecurringPaymentDate = ConfigService.ConfigDetails?.RecurringPayment?.EarliestRecurringPaymentDate ?? DateTime.Now.AddDays(1);
            // The later date wins: a configured date five days out is kept, while a past date or
            // today becomes now plus one day, with the current time of day included.
            var minPaymentDate = earliestRecurringPaymentDate > DateTime.Now.AddDays(1) ? earliestRecurringPaymentDate.Value : DateTime.Now.AddDays(1);

            // Convert.ToDateTime on a DateTime returns the value unchanged.
            MinPaymentDate = Convert.ToDateTime(minPaymentDate);
            // PaymentDates refers to the same object as the message's dates; the write to Day
            // below changes the message too. A missing dates object is created first.
            if (RecurringPaymentMessage.RecurringPaymentDates == null)
            {
                RecurringPaymentMessage.RecurringPaymentDates = new RecurringPaymentDates();
            }
            PaymentDates = RecurringPaymentMessage.RecurringPaymentDates;

            // The frequency code decides which flag below turns on.
            PaymentText = RecurringPaymentMessage.FrequencyId;

            // A code other than the four checked here, or a null one, leaves every flag unchanged.
            if (PaymentText == "M")
            {
                IsMonthly = true;
            }
            else if (PaymentText == "Q")
            {
                IsQuarterly = true;
            }
            else if (PaymentText == "S")
            {
                IsSemiAnnual = true;
            }
            else if (PaymentText == "A")
            {
                IsAnnual = true;
            }

            // Example: if MinPaymentDate falls on the 15th, the default process day is 15.
            MonthlyProcessDay = MinPaymentDate.Day;
            
            PaymentDates.Day = MonthlyProcessDay; // This is used for saving default value. Otherwise, day will be 0 as it is not part of the UI.

            // Dates never set on the message come through as DateTime's default value.
            PaymentDate1 = PaymentDates.PaymentDate1;
            PaymentDate2 = PaymentDates.PaymentDate2;
            PaymentDate3 = PaymentDates.PaymentDate3;
            PaymentDate4 = PaymentDates.PaymentDate4;
        }
    }
}
