/*
 * Bindable model for one invoice's detail screen, holding vendor, invoice, expense and
 * vendor-account data. Each setter compares against the stored value and raises OnPropertyChanged
 * only on a real change. The vendor-account list feeds three derived properties: the first
 * account, a cached collection of the remaining accounts, and a flag that says whether more than
 * one account exists. Replacing the list clears that cache and notifies all three, so the derived
 * values stay in step with the list only when a new list instance is assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class BoardInvoiceDetailsModel : BaseResponseModel
    {

        private string _vendorID;
        private string _vendorName;
        private InvoiceModel _invoice;
        private decimal _totalExpence;
        private string _transactionType;
        private List<VendorAccountInformationModel> _listVendorAccountInformation;
        private int _recentInvoiceCount;
        private int _showApproverBoardInvoiceApproval;
        private string _description;
        private string _vBEntityTxtDBA;
        private bool _creditMemoEnabled;

        /// <summary>
        /// Cache behind RestVendorAccounts. It is null until first read and reset to null whenever
        /// ListVendorAccountInformation gets a new instance.
        /// </summary>
        private ObservableCollection<VendorAccountInformationModel> _restVendorAccounts;

        public string VendorID
        {
            get => _vendorID;
            set
            {
                // Ordinal comparison is case-sensitive, so "abc" replacing "ABC" counts as a
                // change and notifies.
                if (string.Equals(_vendorID, value, StringComparison.Ordinal))
                {
                    return;
                }

                _vendorID = value;
                OnPropertyChanged(nameof(VendorID));
            }
        }
        public string VendorName
        {
            get => _vendorName;
            set
            {
                if (string.Equals(_vendorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _vendorName = value;
                OnPropertyChanged(nameof(VendorName));
            }
        }

        public InvoiceModel Invoice
        {
            get => _invoice;
            set
            {
                // InvoiceModel does not override equality here, so this is a reference check;
                // editing fields of the same instance raises nothing.
                if (Equals(_invoice, value))
                {
                    return;
                }
                _invoice = value;
                OnPropertyChanged(nameof(Invoice));
            }
        }

        public decimal TotalExpence
        {
            get => _totalExpence;
            set
            {
                // decimal.Equals compares numeric value, so 5.0m replacing 5.00m counts as
                // unchanged and raises no notification.
                if (decimal.Equals(_totalExpence, value))
                {
                    return;
                }
                _totalExpence = value;
                OnPropertyChanged(nameof(TotalExpence));
            }
        }

        public string TransactionType
        {
            get => _transactionType;
            set
            {
                if (string.Equals(_transactionType, value, StringComparison.Ordinal))
                {
                    return;
                }

                _transactionType = value;
                OnPropertyChanged(nameof(TransactionType));
            }
        }
        public List<VendorAccountInformationModel> ListVendorAccountInformation
        {
            get => _listVendorAccountInformation;
            set
            {
                // Reference check: adding or removing items in the existing list bypasses this
                // setter, leaving FirstVendorAccount, RestVendorAccounts and
                // ShouldShowMoreOrLessButton stale.
                if (Equals(_listVendorAccountInformation, value))
                {
                    return;
                }
                _listVendorAccountInformation = value;
                // Dropping the cache makes the next RestVendorAccounts read rebuild it from the
                // new list instead of returning the old accounts.
                _restVendorAccounts = null;
                // The derived properties are notified before the list itself; each reads the new
                // list because the field is already assigned.
                OnPropertyChanged(nameof(FirstVendorAccount));
                OnPropertyChanged(nameof(RestVendorAccounts));
                OnPropertyChanged(nameof(ShouldShowMoreOrLessButton));
                OnPropertyChanged(nameof(ListVendorAccountInformation));
            }
        }

        public int RecentInvoiceCount
        {
            get => _recentInvoiceCount;
            set
            {
                if (_recentInvoiceCount == value)
                {
                    return;
                }
                _recentInvoiceCount = value;
                OnPropertyChanged(nameof(RecentInvoiceCount));
            }
        }

        public int ShowApproverBoardInvoiceApproval
        {
            get => _showApproverBoardInvoiceApproval;
            set
            {
                if (_showApproverBoardInvoiceApproval == value)
                {
                    return;
                }
                _showApproverBoardInvoiceApproval = value;
                OnPropertyChanged(nameof(ShowApproverBoardInvoiceApproval));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Backed by _vBEntityTxtDBA; the property name and the field name differ, so both must be
        /// changed together.
        /// </summary>
        public string txtDBA
        {
            get => _vBEntityTxtDBA;
            set
            {
                if (string.Equals(_vBEntityTxtDBA, value, StringComparison.Ordinal))
                {
                    return;
                }
                _vBEntityTxtDBA = value;
                OnPropertyChanged(nameof(txtDBA));
            }
        }

        public bool CreditMemoEnabled
        {
            get => _creditMemoEnabled;
            set
            {
                if (_creditMemoEnabled == value)
                {
                    return;
                }
                _creditMemoEnabled = value;
                OnPropertyChanged(nameof(CreditMemoEnabled));
            }
        }
        public VendorAccountInformationModel FirstVendorAccount
        {
            get {
                // A null or empty list yields null rather than throwing on index 0.
                if (ListVendorAccountInformation != null && ListVendorAccountInformation.Any())
                {
                    return ListVendorAccountInformation[0];
                }
                else
                {
                    return null;
                }
            }
        }
        public ObservableCollection<VendorAccountInformationModel> RestVendorAccounts
        {
            get { 
                // Built on first read after the list is assigned, from the list as it is at that
                // moment. Later reads return the same collection until the list is replaced.
                if (_restVendorAccounts == null)
                {
                    _restVendorAccounts = new ObservableCollection<VendorAccountInformationModel>();
                    // With 0 or 1 accounts the collection stays empty. With 3 accounts it receives
                    // indices 1 and 2, while FirstVendorAccount returns index 0.
                    if (ListVendorAccountInformation != null && ListVendorAccountInformation.Count > 1)
                    {
                        for (int i = 1; i < ListVendorAccountInformation.Count; i++)
                        {
                            _restVendorAccounts.Add(ListVendorAccountInformation[i]);
                        }
                    }
                }
                return _restVendorAccounts;
            }
        }

        public bool ShouldShowMoreOrLessButton { get {
                // The condition matches the fill condition in RestVendorAccounts, so this is true
                // exactly when that collection has items.
                return ListVendorAccountInformation != null && ListVendorAccountInformation.Count > 1;
            } }
    }
}
