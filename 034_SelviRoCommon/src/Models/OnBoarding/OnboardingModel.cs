/*
 * Describes one slide: its title, its text and its image, given as a URL or as an FFImageLoading
 * SvgImageSource.
 */
using FFImageLoading.Svg.Forms;

namespace SelviRo.Common.Models.OnBoarding
{
    /// <summary>
    /// One onboarding slide.
    /// </summary>
    public class OnboardingModel
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public string ImageUrl { get; set; }
        public SvgImageSource ImageSource { get; set; }
    }
}
