/*
 * Relative paths of the violations service endpoints, one per ViolationsServiceClient method:
 * three reads and two writes, a comment and an attachment.
 */
namespace SelviRo.Violations
{
	public static class ServiceUrls
	{
		public static readonly string GetViolationsUrl = "/ViolationsService/GetAllViolations";
		public static readonly string GetViolationDetailUrl = "/ViolationsService/GetViolationDetailByID";
		public static readonly string GetViolationAttachmentUrl = "/ViolationsService/GetViolationAttachment";
		
		public static readonly string AddViolationNoteUrl = "/ViolationsService/AddViolationComment";
		public static readonly string AddViolationAttachmentUrl = "/ViolationsService/AddViolationAttachment";

    }
}
