/*
 * Maps icon names to glyph strings. Each glyph is a single character in the Unicode Private Use
 * Area, starting at U+E000, and the custom icon font draws it. FontImageSourceBase passes one of
 * these strings as Glyph, so the code point, not the field name, decides what appears on screen.
 * The fields are static readonly, not const, so they are read at run time and cannot appear in
 * attributes or switch labels. Several fields point to code points that differ by only one or two
 * from their neighbors, so check each value against the font before adding or renumbering an
 * entry.
 */
namespace SelviRo.Core.Icons;

public static class CustomIcons
{
    /// <summary>
    /// U+E000 is the lowest code point here; CalendarImageSource and ReserveNowImageSource1 both
    /// draw it.
    /// </summary>
    public static readonly string CalendarMenu = "\uE000";

    /// <summary>
    /// Shared by ContactUsImageSource and PhoneImageSource, so changing it changes both icons.
    /// </summary>
    public static readonly string ContactUsMenu = "\uE001";

    /// <summary>
    /// Shared by DocumentsImageSource and FileImageSource.
    /// </summary>
    public static readonly string DocumentsMenu = "\uE002";

    public static readonly string DirectoryMenu = "\uE003";

    public static readonly string ContactInfoMenu = "\uE004";

    public static readonly string DashboardMenu = "\uE006";

    /// <summary>
    /// Shared by MyProfileImageSource, UserImageSource and UserImageSourceSolid.
    /// </summary>
    public static readonly string ProfileMenu = "\uE007";

    public static readonly string PaymentsMenu = "\uE008";

    public static readonly string ViolationMenu = "\uE009";

    public static readonly string AccMenu = "\uE00A";

    public static readonly string MessageCenterMenu = "\uE00B";

    public static readonly string BoardTasksMenu = "\uE00C";

    public static readonly string CustomContentMenu = "\uE010";

    /// <summary>
    /// Shared by AboutImageSource and CircleInfoImageSource.
    /// </summary>
    public static readonly string AboutAppMenu = "\uE011";

    public static readonly string LogoutMenu = "\uE012";
    /// <summary>
    /// ChevronRightImageSource draws this glyph; Back below feeds ChevronLeftImageSource.
    /// </summary>
    public static readonly string Next = "\uE014";
    public static readonly string Back = "\uE015";
    public static readonly string Expand = "\uE016";
    public static readonly string Collapse = "\uE017";
    public static readonly string NewsMenu = "\uE01A";
    public static readonly string BoardAccountsReceivablesMenu = "\uE01B";
    public static readonly string BoardActionItemsMenu = "\uE01C";
    public static readonly string BoardInvoiceMenu = "\uE01D";
    public static readonly string WorkOrderMenu = "\uE01E";
    public static readonly string ThumbsUp = "\uE01F";
    public static readonly string ThumbsDown = "\uE020";
    public static readonly string FaqMenu = "\uE021";
    public static readonly string HomeownerListMenu = "\uE022";
    public static readonly string Bullet = "\uE023";
    /// <summary>
    /// ArrowUpShortWideImageSource draws this one, and ArrowDownShortWideImageSource draws
    /// SortAscending on the next line.
    /// </summary>
    public static readonly string SortDescending = "\uE024";
    public static readonly string SortAscending = "\uE025";
    public static readonly string ProfileDashboard = "\uE026";
    /// <summary>
    /// Shared by LocationDotImageSource and MapMarkerImageSourceSolid.
    /// </summary>
    public static readonly string LocationDashboard = "\uE027";
    public static readonly string DocumentsFolder = "\uE028";
    public static readonly string MyReservationsMenu = "\uE02B";
    public static readonly string ReservationCalendarMenu = "\uE02C";
    public static readonly string Filter = "\uE031";
    public static readonly string RegularTicketClock = "\uE032";
    public static readonly string EyeRegular = "\uE034";
    public static readonly string BiometricLogin = "\uE035";
    public static readonly string AchMenu = "\uE037";
    public static readonly string Edit = "\uE03A";
    public static readonly string AiBot = "\uE03C";
    public static readonly string LightReceiptTag = "\uE03D";
    public static readonly string LightListTag = "\uE03E";
    public static readonly string AnglesDownSolid = "\uE03F";
    public static readonly string AiBotDock = "\uE041";
    public static readonly string Send = "\uE042";
    public static readonly string SharpLightSquareDollarCircleExclamation = "\uE043";
    public static readonly string CirclePlusSolid = "\uE045";
    public static readonly string CircleExclamationRegular = "\uE046";
    public static readonly string CircleXmarkSharpLight = "\uE047";
    public static readonly string SquareSharpLight = "\uE048";
    public static readonly string PrintSharpLight = "\uE049";
    /// <summary>
    /// Shared by PopUpCloseImageSource and TimesCircleImageSource, which ImageSources.TimesCircle
    /// returns.
    /// </summary>
    public static readonly string XmarkSharpLight = "\uE04A";
    public static readonly string ImagesSharpLight = "\uE04B";
    public static readonly string PhoneFlipSharpLight = "\uE04C";
    public static readonly string CheckToSlotLight = "\uE04D";
    /// <summary>
    /// Both EnvelopeOpenImageSource and EnvelopeOpenImageSourceSolid draw this glyph, so the two
    /// look the same.
    /// </summary>
    public static readonly string EnvelopeOpenLight = "\uE04E";
    public static readonly string DollarSignSharpLight = "\uE04F";
    public static readonly string EllipsisLight = "\uE050";
    public static readonly string PaperPlaneSharpLight = "\uE051";
    public static readonly string LinkSharpLight = "\uE052";
    public static readonly string EyeSlashLight = "\uE054";
    public static readonly string FingerprintLight = "\uE055";
    public static readonly string DownloadSharpLight = "\uE056";
    public static readonly string CircleUserLight = "\uE058";
    public static readonly string CircleSmallLight = "\uE059";
    /// <summary>
    /// Shared by CircleImageSource and CircleClassicSolidImageSource.
    /// </summary>
    public static readonly string CircleLight = "\uE05A";
    public static readonly string CircleQuestionSharpLight = "\uE05B";
    public static readonly string ArrowLeftLongLight = "\uE05C";
    public static readonly string CircleArrowDownLight = "\uE05D";
    public static readonly string CircleArrowUpLight = "\uE05E";
    public static readonly string CalendarXmarkLight = "\uE05F";
    public static readonly string AngleUpLight = "\uE060";
    public static readonly string AngleDownLight = "\uE061";
    public static readonly string CalendarPlus = "\uE062";
    public static readonly string Paperclip = "\uE063";
    /// <summary>
    /// MicroPhoneImageSource draws this glyph, which is separate from MessageCenterMenu at U+E00B.
    /// </summary>
    public static readonly string MessageCenter = "\uE064";
    public static readonly string Dashboard = "\uE065";
    public static readonly string AccMenuNew = "\uE06E";
    public static readonly string ContentHub = "\uE06F";
    /// <summary>
    /// Both AIBotImageSource and AIBotDockImageSource draw this glyph.
    /// </summary>
    public static readonly string Cephai = "\uE070";
    public static readonly string Share = "\uE071";
    public static readonly string Check = "\uE072";
    public static readonly string Bank = "\uE073";
    public static readonly string Swap = "\uE074";
}
