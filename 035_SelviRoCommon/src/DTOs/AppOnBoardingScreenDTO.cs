/*
 * Describes one onboarding screen: image bytes with media type, caption text and display order.
 */
namespace SelviRo.Common.DTOs
{
    public class AppOnBoardingScreenDTO
    {
        public byte[] Image { get; set; }
        public int Sequence { get; set; }
        public string MediaType { get; set; }
        public string Text { get; set; }
    }
}
