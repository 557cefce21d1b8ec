/*
 * Plain pair of an exception code and its message text.
 */
namespace SelviRo.Core.Models
{
    public class ExceptionMessageModel
	{
        #region Properties
        public string Code { get; set; }
        public string Message { get; set; }
        #endregion
    }
}
