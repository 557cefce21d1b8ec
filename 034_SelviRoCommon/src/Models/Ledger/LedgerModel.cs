using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using Xamarin.Forms;

namespace SelviRo.Common.Models.Ledger
{
    /// <summary>
    /// One sub-ledger of the current property with its balance, as GET api/Ledgers lists them, and
    /// the amount the user enters for it on the payment form.
    /// </summary>
    public class LedgerModel : INotifyPropertyChanged
    {
        private ValidatableObject<string> _amount;
        private bool _showBalance;
        private bool _recurring;

        public int Id { get; set; }
        public string Description { get; set; }
        public decimal Balance { get; set; }

        /// <summary>
        /// 1 when the sub-ledger takes online payments.
        /// </summary>
        public int OnlinePayment { get; set; }

        /// <summary>
        /// 1 when the sub-ledger takes recurring online payments.
        /// </summary>
        public int RecurringOnlinePayment { get; set; }

        /// <summary>
        /// Above 0 when the sub-ledger is a prepaid assessment account.
        /// </summary>
        public int PrepaidAccountAssocAssessId { get; set; }

        public string FormattedBalance => Balance.ToEnUsCurrencyFormat();

        [JsonIgnore]
        public ValidatableObject<string> Amount
        {
            get => _amount;
            set
            {
                if (_amount != null)
                {
                    _amount.PropertyChanged -= OnAmountChanged;
                }
                _amount = value;
                if (_amount != null)
                {
                    _amount.PropertyChanged += OnAmountChanged;
                }
                OnPropertyChanged();
            }
        }

        public bool ShowBalance
        {
            get => _showBalance;
            set { _showBalance = value; OnPropertyChanged(); }
        }

        public bool Recurring
        {
            get => _recurring;
            set { _recurring = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsEnabled)); OnPropertyChanged(nameof(TextColor)); }
        }

        /// <summary>
        /// A sub-ledger can be picked when it takes the kind of payment being made.
        /// </summary>
        public bool IsEnabled => Recurring ? RecurringOnlinePayment == 1 : OnlinePayment == 1;

        public Color PrePaidColor => PrepaidAccountAssocAssessId > 0 ? Color.Orange : Color.Transparent;

        public Color OnlinePaymentColor => OnlinePayment == 1 ? Color.Green : Color.Transparent;

        public string DisplayText => $"{Description} {FormattedBalance}";

        public Color TextColor => IsEnabled ? Color.Black : Color.Gray;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnAmountChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ValidatableObject<string>.Value))
            {
                OnPropertyChanged(nameof(Amount));
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
