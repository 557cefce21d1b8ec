/*
 * Wraps a list of custom content document entries for the mobile app.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
	public class CustomContentResponseModel
	{
		public List<WSCCTDocumentsMobileAppListModel> WSCCTDocumentsMobileAppCustomContentList { get; set; }
	}
}
