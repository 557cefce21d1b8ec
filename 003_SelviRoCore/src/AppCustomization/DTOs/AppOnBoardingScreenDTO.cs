/*
 * One onboarding screen: image bytes with their media type, caption text and a sequence position.
 */
namespace SelviRo.Core.AppCustomization.DTOs
{
    public class AppOnBoardingScreenDTO
    {
        public byte[] Image { get; set; }
        public int Sequence { get; set; }
        public string MediaType { get; set; }
        public string Text { get; set; }
    }
}
