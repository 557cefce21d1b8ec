/*
 * Holds a relative service path for fetching a single FAQ by id.
 */
namespace SelviRo.FAQs
{
    public static class ServiceUrls
    {
        public static string GetFAQById = "/FaqService/GetFaqById";
    }
}
