/*
 * Holds the payment terms text and the privacy policy text as observable properties. Change
 * notification comes from BaseModel, so a bound view updates when either property changes.
 */
using SelviRo.Core.Models;
using System;

namespace SelviRo.AccRequests.Models
{
    public class PolicyAgreementResponseModel : BaseModel
    {
        private string _miscPaymentsTermsandConditions;
        public string MiscPaymentsTermsandConditions
        {
            get
            {
                return _miscPaymentsTermsandConditions;
            }
            set
            {
                // The comparison is ordinal, and two nulls count as equal. An unchanged value
                // returns early, so no notification is raised.
                if (string.Equals(_miscPaymentsTermsandConditions, value, StringComparison.Ordinal))
                {
                    return;
                }

                _miscPaymentsTermsandConditions = value;
                // The field is assigned first, so handlers that run on notification read the new
                // value.
                OnPropertyChanged();
            }
        }

        private string _privacyPolicy;
        public string PrivacyPolicy
        {
            get
            {
                return _privacyPolicy;
            }
            set
            {
                // Uses the same ordinal check as above, so setting the same text again raises no
                // notification.
                if (string.Equals(_privacyPolicy, value, StringComparison.Ordinal))
                {
                    return;
                }

                _privacyPolicy = value;
                OnPropertyChanged();
            }
        }
    }
}
