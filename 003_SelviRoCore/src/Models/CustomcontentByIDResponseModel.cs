/*
 * Like the custom content response, but it also carries the user's full name next to the document
 * list.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
	public class CustomcontentByIDResponseModel
	{
		public string UserFullName { get; set; }

		public List<WSCCTDocumentsMobileAppListModel> WSCCTDocumentsMobileAppCustomContentList { get; set; }
	}
}
