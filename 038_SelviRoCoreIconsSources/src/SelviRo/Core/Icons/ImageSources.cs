/*
 * Exposes the icons as static FontImageSource properties. Each getter is expression-bodied, so
 * every read builds a new source object. That means a caller can change Color or Size on the
 * result without touching what other reads return. It also means there is no caching: binding the
 * same property twice creates two objects. Every getter returns a source that stays gray, except
 * FaceViewfinder.
 */
using SelviRo.Core.Icons.Sources;
using Xamarin.Forms;

namespace SelviRo.Core.Icons;

public static class ImageSources
{
    public static FontImageSource AIBot => new AIBotImageSource();

    public static FontImageSource About => new AboutImageSource();

    public static FontImageSource AccReview => new AccReviewImageSource();

    public static FontImageSource BoardAccountsReceivable => new BoardAccountsReceivableImageSource();

    public static FontImageSource BoardInvoiceApproval => new BoardInvoiceApprovalImageSource();

    public static FontImageSource BoardTasks => new BoardTasksImageSource();

    public static FontImageSource Calendar => new CalendarImageSource();

    public static FontImageSource CircleArrowDown => new CircleArrowDownImageSource();

    public static FontImageSource CircleArrowUp => new CircleArrowUpImageSource();

    public static FontImageSource CircleInfo => new CircleInfoImageSource();

    public static FontImageSource ContactInfo => new ContactInfoImageSource();

    public static FontImageSource ContentHub => new ContentHubImageSource();

    public static FontImageSource ContactUs => new ContactUsImageSource();

    public static FontImageSource CustomContent => new CustomContentImageSource();

    /// <summary>
    /// Returns the Dashboard glyph (U+E065), not DashboardMenu.
    /// </summary>
    public static FontImageSource Dashboard => new DashboardImageSource();

    public static FontImageSource Directory => new DirectoryImageSource();

    public static FontImageSource Documents => new DocumentsImageSource();

    /// <summary>
    /// The object initializer runs after FontImageSourceBase sets gray, so this one icon ends up
    /// black.
    /// </summary>
    public static FontImageSource FaceViewfinder => new FaceViewfinderImageSource { Color = Color.Black };

    public static FontImageSource HOAst => new HOAstImageSource();

    public static FontImageSource MessageCenter => new MessageCenterImageSource();

    public static FontImageSource MyReservations => new MyReservationsImageSource();

    public static FontImageSource News => new NewsImageSource();

    public static FontImageSource Payments => new PaymentsImageSource();

    public static FontImageSource Photos => new PhotosImageSource();

    public static FontImageSource PortfolioBoardTasks => new PortfolioBoardTasksImageSource();

    public static FontImageSource ReservationCalendar => new ReservationCalendarImageSource();

    public static FontImageSource Reservations => new ReservationsImageSource();

    public static FontImageSource SignOut => new SignOutImageSource();

    public static FontImageSource Swap => new SwapImageSource();

    /// <summary>
    /// Draws XmarkSharpLight, the same glyph that PopUpCloseImageSource shows.
    /// </summary>
    public static FontImageSource TimesCircle => new TimesCircleImageSource();

    public static FontImageSource Violations => new ViolationsImageSource();

    public static FontImageSource WorkOrder => new WorkOrderImageSource();

    /// <summary>
    /// Builds the same type as Swap; each name returns its own new instance.
    /// </summary>
    public static FontImageSource SwapImageSource => new SwapImageSource();

}
