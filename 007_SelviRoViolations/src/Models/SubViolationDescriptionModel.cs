/*
 * Plain holder that pairs a sub-violation name with its description text.
 */
namespace SelviRo.Violations.Models
{
	public class SubViolationDescriptionModel
	{
		public string SubViolationName { get; set; }

		public string SubViolationDescription { get; set; }
	}
}
