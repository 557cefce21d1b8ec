/*
 * Names the three pages from which an invoice decline can be started.
 */
namespace SelviRo.BoardOverview.ViewModels.Enums
{
    public enum DeclineInvoiceFrom
    {
        MainPage,
        DetailsPage,
        PreviewPage
    }
}
