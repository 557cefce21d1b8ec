/*
 * Backs a page for editing how often a recurring payment runs. On navigation it reads a payment
 * detail, a frequency label and a payment from the navigation parameters, then uses the label to
 * set one frequency flag and copy that frequency's process day or dates into bindable properties.
 * The page edits those properties, and the submit command writes the values used by that frequency
 * back into the received detail object before navigating back one page.
 */
using System;
using System.Collections.Generic;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.Models;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels
{
    public class EditFrequencyViewModel : ViewModelBase
    {
        private RecurringPaymentDetail _paymentDetail;
        private RecurringPayment _payment;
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

        public EditFrequencyViewModel(IConfigService configService)
            : base(configService)
        { 
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // A missing parameter, or a null label or detail read by InitializeProperties, throws
            // here and goes to the shared exception handler rather than out of navigation.
            try
            {
                // The base call runs before the parameters are read.
                base.OnNavigatedTo(parameters);
                PaymentDetail = parameters.GetValue<RecurringPaymentDetail>("PaymentDetail");
                PaymentText = parameters.GetValue<string>("FrequencyText");
                Payment = parameters.GetValue<RecurringPayment>("Payment");
                // Must come after PaymentDetail and PaymentText are assigned, since it reads both.
                InitializeProperties();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(EditFrequencyViewModel), nameof(OnNavigatedTo)));
            }
        }

        public RecurringPaymentDetail PaymentDetail
        {
            get => _paymentDetail;
            set => SetProperty(ref _paymentDetail, value);
        }

        public RecurringPayment Payment
        {
            get => _payment;
            set => SetProperty(ref _payment, value);
        }

        public string PaymentText
        {
            get => _paymentText;
            set => SetProperty(ref _paymentText, value);
        }

        public bool IsMonthly
        {
            get => _isMonthly;
            set => SetProperty(ref _isMonthly, value);
        }

        public bool IsQuarterly
        {
            get => _isQuarterly;
            set => SetProperty(ref _isQuarterly, value);
        }

        public bool IsSemiAnnual
        {
            get => _isSemiAnnual;
            set => SetProperty(ref _isSemiAnnual, value);
        }

        public bool IsAnnual
        {
            get => _isAnnual;
            set => SetProperty(ref _isAnnual, value);
        }

        public DateTime MinPaymentDate
        {
            get => _minPaymentDate;
            set => SetProperty(ref _minPaymentDate, value);
        }

        public DateTime PaymentDate1
        {
            get => _paymentDate1;
            set => SetProperty(ref _paymentDate1, value);
        }

        public DateTime PaymentDate2
        {
            get => _paymentDate2;
            set => SetProperty(ref _paymentDate2, value);
        }

        public DateTime PaymentDate3
        {
            get => _paymentDate3;
            set => SetProperty(ref _paymentDate3, value);
        }

        public DateTime PaymentDate4
        {
            get => _paymentDate4;
            set => SetProperty(ref _paymentDate4, value);
        }

        public int MonthlyProcessDay
        {
            get => _monthlyProcessDay;
            set => SetProperty(ref _monthlyProcessDay, value);
        }

        /// <summary>
        /// Gives the day of the month of tomorrow in local time, so it wraps at month end: on
        /// January 31 it returns 1, not 32.
        /// </summary>
        public int MinProcessDay
        {
            get
            {
                var minDate = DateTime.Now.AddDays(0 + 1);
                return minDate.Day;
            }
        }

        /// <summary>
        /// Built on first read and then reused, holding 1 through 31 for every month, so 29 to 31
        /// are offered even where a month is shorter.
        /// </summary>
        private List<int> _monthDaysList;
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

        /// <summary>
        /// Each read creates a new Command that wraps Submit.
        /// </summary>
        public Command SubmitCommand
        {
            get
            {
                return new Command(Submit);
            }
        }

        /// <summary>
        /// The label checks are case-sensitive and their order matters: "Semi" is tested before
        /// "Annual", so a label such as "Semi-Annual" sets IsSemiAnnual, not IsAnnual. A label
        /// matching none of the four sets no flag, so Submit then writes nothing and only navigates
        /// back.
        /// </summary>
        private void InitializeProperties()
        {
            if (PaymentText.Contains("Monthly"))
            {
                IsMonthly = true;
                MonthlyProcessDay = PaymentDetail.MonthlyProcessDay;
            }
            else if (PaymentText.Contains("Quarter"))
            {
                IsQuarterly = true;
                // Quarterly uses all four dates; RecurringPaymentDate must be non-null here or the
                // catch in OnNavigatedTo is hit.
                PaymentDate1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                PaymentDate2 = PaymentDetail.RecurringPaymentDate.PaymentDate2;
                PaymentDate3 = PaymentDetail.RecurringPaymentDate.PaymentDate3;
                PaymentDate4 = PaymentDetail.RecurringPaymentDate.PaymentDate4;
            }
            else if (PaymentText.Contains("Semi"))
            {
                IsSemiAnnual = true;
                PaymentDate1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                PaymentDate2 = PaymentDetail.RecurringPaymentDate.PaymentDate2;
            }
            else if (PaymentText.Contains("Annual"))
            {
                IsAnnual = true;
                PaymentDate1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
            }
        }

        /// <summary>
        /// The try covers both the write-back and the navigation, so a failure in either goes to
        /// the same handler.
        /// </summary>
        private async void Submit()
        {
            try
            {
                // Only the values that InitializeProperties loaded for this frequency are written
                // back, so the others keep what the detail holds.
                if (IsMonthly)
                {
                    PaymentDetail.MonthlyProcessDay = MonthlyProcessDay;
                }
                // These conditions mirror InitializeProperties: annual writes date 1, semi-annual
                // dates 1 and 2, quarterly dates 1 to 4.
                if (IsQuarterly || IsSemiAnnual || IsAnnual)
                {
                    PaymentDetail.RecurringPaymentDate.PaymentDate1 = PaymentDate1;
                }
                if (IsQuarterly || IsSemiAnnual)
                {
                    PaymentDetail.RecurringPaymentDate.PaymentDate2 = PaymentDate2;
                }
                if (IsQuarterly)
                {
                    PaymentDetail.RecurringPaymentDate.PaymentDate3 = PaymentDate3;
                    PaymentDetail.RecurringPaymentDate.PaymentDate4 = PaymentDate4;
                }

                // "../" goes back one page, after the write-back has updated the detail object in
                // place.
                await NavigationService.NavigateAsync("../");
            }
            catch (Exception ex)
            {
                // The source is reported under the SubmitCommand name because this method only
                // runs through that command.
                ExceptionHandlingSvc.HandleException(
                    ex,
                    GetExceptionSource(nameof(EditFrequencyViewModel), nameof(SubmitCommand)));
            }
        }
    }
}
