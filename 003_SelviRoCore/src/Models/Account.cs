/*
 * Holds one property account's number and postal address as plain strings, with no validation or
 * change notification; build it empty and set properties, or pass all eight values.
 */
namespace SelviRo.Core.Models
{
	public class Account
	{
		public Account()
		{ }

		/// <summary>
		/// The arguments are stored as given, in this order, so a null argument leaves that
		/// property null.
		/// </summary>
		public Account(string accountNumber, 
					string streetNumber, 
					string streetAddress, 
					string additionalAddress, 
					string city, 
					string state, 
					string zip, 
					string unitNumber)
		{
			AccountNumber = accountNumber;
			StreetNumber = streetNumber;
			StreetAddress = streetAddress;
			AdditionalAddress = additionalAddress;
			City = city;
			State = state;
			Zip = zip;
			UnitNumber = unitNumber;
		}

		public string AccountNumber { get; set; }
		public string StreetNumber { get; set; }
		public string StreetAddress { get; set; }
		public string AdditionalAddress { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string UnitNumber { get; set; }
	}
}
