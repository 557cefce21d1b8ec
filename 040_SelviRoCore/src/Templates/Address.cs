/*
 * Holds one contact address and builds display strings from its parts, taking the unit word and
 * label text from localized resources.
 */
using SelviRo.Core.Localization;
namespace SelviRo.Core.Templates
{
	public class Address : IAddress
	{
		public string StreetNumberAndAddress
		{
			get
			{
				var address = string.IsNullOrWhiteSpace(Address2) ? Address1 : $"{Address1}, {Address2}";
				// A street number of zero or less counts as absent; for example 12, "Main St" and
				// "Apt 4" give "12 Main St, Apt 4".
				var addressFull = StreetNumber > 0 ? $"{StreetNumber} {address}" : address;

				// Blank results become null, so callers get null rather than empty text.
				return !string.IsNullOrWhiteSpace(addressFull) ? addressFull : null;
			}
		}
		public string FormattedUnit => !string.IsNullOrEmpty(Unit) ? $"{_unitText} {Unit}" : null;//Formats it and adds in the "unit" 
		public string Unit { get; set; }
		/// <summary>
		/// Any one non-blank part produces the full pattern, so a lone Zip "12345" yields ",
		/// 12345".
		/// </summary>
		public string CityStateAndZip => !string.IsNullOrEmpty(City) || !string.IsNullOrWhiteSpace(State) || !string.IsNullOrWhiteSpace(Zip) ? $"{City}, {State} {Zip}" : null;
		public bool IsReadOnly { get; set; }	
		public bool IsEditMode { get; set; }
		public int StreetNumber { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }

		private readonly string _unitText = StringResources.App_Unit;

		public string AddressLabel { get; set; } = SelviRo.Core.Localization.StringResources.ContactInfoPageAddress;
	}
}
