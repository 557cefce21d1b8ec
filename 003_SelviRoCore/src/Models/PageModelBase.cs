/*
 * Common page state for page models: validity, visibility, an enabled flag and a title.
 */
namespace SelviRo.Core.Models
{
    public abstract class PageModelBase<T> : IPageModel<T>
	{
        public bool IsValid { get; set; }

        public bool IsVisible { get; set; }

        public bool IsEnabled { get; set; }

		public string Title { get; set; }
    }
}
