/*
 * Carries the fields of a recurring payment request: payer identity, an account number with its
 * confirmation copy, the amount and fee as text, up to four plan dates with their ids, balance
 * choices and a list of subledger payments. It derives from BaseModel, and each setter returns
 * early when the new value equals the old one; otherwise it stores the value and calls
 * OnPropertyChanged. Most values are strings compared ordinally, so the class itself does no
 * parsing or format checking. Dates use DateTime equality, and the subledger list uses reference
 * equality.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.Payments.Models
{
	/// <summary>
	/// There is no constructor, so SubledgerPayments starts as null rather than an empty list, and
	/// the four plan dates start at DateTime.MinValue. Code that enumerates the list or tests the
	/// dates sees those values until a setter runs.
	/// </summary>
	public class RecurringPaymentRequest : BaseModel
	{
		private string customerID;

		private string accountNumber;

		/// <summary>
		/// This is held apart from accountNumber, and neither setter compares the two, so a
		/// mismatching confirmation is kept exactly as given.
		/// </summary>
		private string confirmAccountNumber;

		private string amount;

		private string fee;

		private int feeSetupId;

		private string routingNumber;

		private string account;

		private string accountType;

		private string firstName;

		private string lastName;

		private string billingAddress;

		private string billingAddress1;

		private string city;

		private string state;

		private string zip;

		private string email;

		private string phone;

		private string iPAddress;

		private string assocCode;

		private string day;

		private string userAuditLogID;

		private string paymentType;

		private string confirmationNumber;

		private string paymentAction;

		private string frequency;

		/// <summary>
		/// The four plan dates are separate slots. The class keeps no link between a date and the
		/// PaymentDateNID of the same number, and imposes no ordering among the dates.
		/// </summary>
		private DateTime paymentPlanD1;

		private DateTime paymentPlanD2;

		private DateTime paymentPlanD3;

		private DateTime paymentPlanD4;

		private bool isRenewPlan;

		private string paymentID;

		private string paymentDate1ID;

		private string paymentDate2ID;

		private string paymentDate3ID;

		private string paymentDate4ID;

		private bool payAssessmentBalanceCheckBoxChecked;

		private bool payCurrentBalanceCheckBoxChecked;

		private List<SubledgerPayment> subledgerPayments;

		private bool isPayabli;

		public string CustomerID
		{
			get => this.customerID;
			set
			{
				if (string.Equals(this.customerID, value, StringComparison.Ordinal))
				{
					return;
				}
				this.customerID = value;
				OnPropertyChanged();
			}
		}

		public string AccountNumber
		{
			get => this.accountNumber;
			set
			{
				if (string.Equals(this.accountNumber, value, StringComparison.Ordinal))
				{
					return;
				}
				this.accountNumber = value;
				OnPropertyChanged();
			}
		}

		public string ConfirmAccountNumber
		{
			get => this.confirmAccountNumber;
			set
			{
				if (string.Equals(this.confirmAccountNumber, value, StringComparison.Ordinal))
				{
					return;
				}
				this.confirmAccountNumber = value;
				OnPropertyChanged();
			}
		}

		public string Amount
		{
			get => this.amount;
			set
			{
				// The amount is text, so ordinal comparison treats "10" and "10.00" as different
				// and notifies. The detail model's decimal PaymentAmount would treat them as
				// equal.
				if (string.Equals(this.amount, value, StringComparison.Ordinal))
				{
					return;
				}
				this.amount = value;
				OnPropertyChanged();
			}
		}

		public string Fee
		{
			get => this.fee;
			set
			{
				// The fee is a string while FeeSetupId is an int. The two setters are unrelated,
				// so changing one never adjusts the other.
				if (string.Equals(this.fee, value, StringComparison.Ordinal))
				{
					return;
				}
				this.fee = value;
				OnPropertyChanged();
			}
		}

		public int FeeSetupId
		{
			get => this.feeSetupId;
			set
			{
				if (this.feeSetupId == value)
				{
					return;
				}
				this.feeSetupId = value;
				OnPropertyChanged();
			}
		}

		public string RoutingNumber
		{
			get => this.routingNumber;
			set
			{
				if (string.Equals(this.routingNumber, value, StringComparison.Ordinal))
				{
					return;
				}
				this.routingNumber = value;
				OnPropertyChanged();
			}
		}

		public string Account
		{
			get => this.account;
			set
			{
				if (string.Equals(this.account, value, StringComparison.Ordinal))
				{
					return;
				}
				this.account = value;
				OnPropertyChanged();
			}
		}

		public string AccountType
		{
			get => this.accountType;
			set
			{
				if (string.Equals(this.accountType, value, StringComparison.Ordinal))
				{
					return;
				}
				this.accountType = value;
				OnPropertyChanged();
			}
		}

		public string FirstName
		{
			get => this.firstName;
			set
			{
				if (string.Equals(this.firstName, value, StringComparison.Ordinal))
				{
					return;
				}
				this.firstName = value;
				OnPropertyChanged();
			}
		}

		public string LastName
		{
			get => this.lastName;
			set
			{
				if (string.Equals(this.lastName, value, StringComparison.Ordinal))
				{
					return;
				}
				this.lastName = value;
				OnPropertyChanged();
			}
		}

		public string BillingAddress
		{
			get => this.billingAddress;
			set
			{
				if (string.Equals(this.billingAddress, value, StringComparison.Ordinal))
				{
					return;
				}
				this.billingAddress = value;
				OnPropertyChanged();
			}
		}

		public string BillingAddress1
		{
			get => this.billingAddress1;
			set
			{
				// BillingAddress1 is a second, independent line next to BillingAddress, and
				// nothing joins or orders the two.
				if (string.Equals(this.billingAddress1, value, StringComparison.Ordinal))
				{
					return;
				}
				this.billingAddress1 = value;
				OnPropertyChanged();
			}
		}

		public string City
		{
			get => this.city;
			set
			{
				if (string.Equals(this.city, value, StringComparison.Ordinal))
				{
					return;
				}
				this.city = value;
				OnPropertyChanged();
			}
		}

		public string State
		{
			get => this.state;
			set
			{
				if (string.Equals(this.state, value, StringComparison.Ordinal))
				{
					return;
				}
				this.state = value;
				OnPropertyChanged();
			}
		}

		public string Zip
		{
			get => this.zip;
			set
			{
				if (string.Equals(this.zip, value, StringComparison.Ordinal))
				{
					return;
				}
				this.zip = value;
				OnPropertyChanged();
			}
		}

		public string Email
		{
			get => this.email;
			set
			{
				if (string.Equals(this.email, value, StringComparison.Ordinal))
				{
					return;
				}
				this.email = value;
				OnPropertyChanged();
			}
		}

		public string Phone
		{
			get => this.phone;
			set
			{
				if (string.Equals(this.phone, value, StringComparison.Ordinal))
				{
					return;
				}
				this.phone = value;
				OnPropertyChanged();
			}
		}

		public string IPAddress
		{
			get => this.iPAddress;
			set
			{
				if (string.Equals(this.iPAddress, value, StringComparison.Ordinal))
				{
					return;
				}
				this.iPAddress = value;
				OnPropertyChanged();
			}
		}

		public string AssocCode
		{
			get => this.assocCode;
			set
			{
				if (string.Equals(this.assocCode, value, StringComparison.Ordinal))
				{
					return;
				}
				this.assocCode = value;
				OnPropertyChanged();
			}
		}

		public string Day
		{
			get => this.day;
			set
			{
				// The day is free text, so no check is made that it parses as a number or falls
				// within a month. For example, "32" or "x" is stored and announced.
				if (string.Equals(this.day, value, StringComparison.Ordinal))
				{
					return;
				}
				this.day = value;
				OnPropertyChanged();
			}
		}

		public string UserAuditLogID
		{
			get => this.userAuditLogID;
			set
			{
				if (string.Equals(this.userAuditLogID, value, StringComparison.Ordinal))
				{
					return;
				}
				this.userAuditLogID = value;
				OnPropertyChanged();
			}
		}

		public string PaymentType
		{
			get => this.paymentType;
			set
			{
				if (string.Equals(this.paymentType, value, StringComparison.Ordinal))
				{
					return;
				}
				this.paymentType = value;
				OnPropertyChanged();
			}
		}

		public string ConfirmationNumber
		{
			get => this.confirmationNumber;
			set
			{
				if (string.Equals(this.confirmationNumber, value, StringComparison.Ordinal))
				{
					return;
				}
				this.confirmationNumber = value;
				OnPropertyChanged();
			}
		}

		public string PaymentAction
		{
			get => this.paymentAction;
			set
			{
				if (string.Equals(this.paymentAction, value, StringComparison.Ordinal))
				{
					return;
				}
				this.paymentAction = value;
				OnPropertyChanged();
			}
		}

		public string Frequency
		{
			get => this.frequency;
			set
			{
				if (string.Equals(this.frequency, value, StringComparison.Ordinal))
				{
					return;
				}
				this.frequency = value;
				OnPropertyChanged();
			}
		}

		public DateTime PaymentPlanD1
		{
			get => this.paymentPlanD1;
			set
			{
				// DateTime equality compares ticks only and ignores Kind. Replacing a Local value
				// with a Utc value that has the same ticks is skipped, and the stored Kind stays
				// as it was.
				if (Equals(this.paymentPlanD1, value))
				{
					return;
				}
				this.paymentPlanD1 = value;
				OnPropertyChanged();
			}
		}

		public DateTime PaymentPlanD2
		{
			get => this.paymentPlanD2;
			set
			{
				if (Equals(this.paymentPlanD2, value))
				{
					return;
				}
				this.paymentPlanD2 = value;
				OnPropertyChanged();
			}
		}

		public DateTime PaymentPlanD3
		{
			get => this.paymentPlanD3;
			set
			{
				if (Equals(this.paymentPlanD3, value))
				{
					return;
				}
				this.paymentPlanD3 = value;
				OnPropertyChanged();
			}
		}

		public DateTime PaymentPlanD4
		{
			get => this.paymentPlanD4;
			set
			{
				if (Equals(this.paymentPlanD4, value))
				{
					return;
				}
				this.paymentPlanD4 = value;
				OnPropertyChanged();
			}
		}

		public bool IsRenewPlan
		{
			get => this.isRenewPlan;
			set
			{
				// This flag is stored and announced without touching the plan dates or their ids.
				if (this.isRenewPlan == value)
				{
					return;
				}
				this.isRenewPlan = value;
				OnPropertyChanged();
			}
		}

		public string PaymentID
		{
			get => this.paymentID;
			set
			{
				if (string.Equals(this.paymentID, value, StringComparison.Ordinal))
				{
					return;
				}
				this.paymentID = value;
				OnPropertyChanged();
			}
		}

		public string PaymentDate1ID
		{
			get => this.paymentDate1ID;
			set
			{
				if (string.Equals(this.paymentDate1ID, value, StringComparison.Ordinal))
				{
					return;
				}
				this.paymentDate1ID = value;
				OnPropertyChanged();
			}
		}

		public string PaymentDate2ID
		{
			get => this.paymentDate2ID;
			set
			{
				if (string.Equals(this.paymentDate2ID, value, StringComparison.Ordinal))
				{
					return;
				}
				this.paymentDate2ID = value;
				OnPropertyChanged();
			}
		}

		public string PaymentDate3ID
		{
			get => this.paymentDate3ID;
			set
			{
				if (string.Equals(this.paymentDate3ID, value, StringComparison.Ordinal))
				{
					return;
				}
				this.paymentDate3ID = value;
				OnPropertyChanged();
			}
		}

		public string PaymentDate4ID
		{
			get => this.paymentDate4ID;
			set
			{
				// Each date id is compared ordinally and stored on its own. Clearing one to null
				// does not clear the date in the slot with the same number.
				if (string.Equals(this.paymentDate4ID, value, StringComparison.Ordinal))
				{
					return;
				}
				this.paymentDate4ID = value;
				OnPropertyChanged();
			}
		}

		public bool PayAssessmentBalanceCheckBoxChecked
		{
			get => this.payAssessmentBalanceCheckBoxChecked;
			set
			{
				// This flag is independent of PayCurrentBalanceCheckBoxChecked and of
				// SubledgerPayments. No setter here keeps them consistent with one another.
				if (this.payAssessmentBalanceCheckBoxChecked == value)
				{
					return;
				}
				this.payAssessmentBalanceCheckBoxChecked = value;
				OnPropertyChanged();
			}
		}

		public bool PayCurrentBalanceCheckBoxChecked
		{
			get => this.payCurrentBalanceCheckBoxChecked;
			set
			{
				if (this.payCurrentBalanceCheckBoxChecked == value)
				{
					return;
				}
				this.payCurrentBalanceCheckBoxChecked = value;
				OnPropertyChanged();
			}
		}

		public List<SubledgerPayment> SubledgerPayments
		{
			get => this.subledgerPayments;
			set
			{
				// Equals on two lists falls back to reference identity. Assigning a different list
				// with the same items notifies, while adding or removing items in the held list
				// raises nothing, because List<T> has no change events of its own.
				if (Equals(this.subledgerPayments, value))
				{
					return;
				}
				this.subledgerPayments = value;
				OnPropertyChanged();
			}
		}

		public bool IsPayabli
		{
			get => this.isPayabli;
			set
			{
				// This flag is stored and announced, and this class does not switch any other
				// field based on it.
				if (this.isPayabli == value)
				{
					return;
				}
				this.isPayabli = value;
				OnPropertyChanged();
			}
		}
	}
}
