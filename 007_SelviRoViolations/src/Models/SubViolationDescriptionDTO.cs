/*
 * Subclass that adds nothing to SubViolationDescriptionModel, so it carries the same two strings.
 */
namespace SelviRo.Violations.Models
{
	public class SubViolationDescriptionDTO:SubViolationDescriptionModel
	{
	}
}
