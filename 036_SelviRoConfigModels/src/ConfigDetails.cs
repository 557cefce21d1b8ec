/*
 * Gathers one settings object per portal module and looks them up by ConfigType or by class. The
 * constructor fills every property with a new default instance, so no entry starts null.
 * GetConfigDetails exposes them as one list, in a fixed order. Both GetConfigDetail overloads scan
 * that list and return its first match, so the list order decides which entry wins when more than
 * one qualifies.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class ConfigDetails : IConfigDetails
{
    /// <summary>
    /// Creating each entry here is what lets the lookups below read ConfigType from every element
    /// without a null check, until a caller sets a property to null.
    /// </summary>
    public ConfigDetails()
    {
        AccountInformation = new AccountInformationConfig();
        ACCRequest = new ACCRequestConfig();
        BoardACC = new BoardACCConfig();
        BoardAccountsReceivable = new BoardAccountsReceivableConfig();
        BoardAging = new BoardAgingConfig();
        BoardInvoiceApproval = new BoardInvoiceApprovalConfig();
        BoardTask = new BoardTaskConfig();
        BoardViolation = new BoardViolationConfig();
        BoardWorkOrder = new BoardWorkOrderConfig();
        Calendar = new CalendarConfig();
        ContactUs = new ContactUsConfig();
        CreditMemo = new CreditMemoConfig();
        DirectoryInfo = new DirectoryInfoConfig();
        Document = new DocumentConfig();
        Faq = new FaqConfig();
        HoastVoting = new HoastVotingConfig();
        HomeOwnerList = new HomeOwnerListConfig();
        MessageCenter = new MessageCenterConfig();
        MISCItem = new MISCItemConfig();
        MyReservation = new MyReservationConfig();
        News = new NewsConfig();
        OneTimePayment = new OneTimePaymentConfig();
        PaymentModAvailable = new PaymentModAvailableConfig();
        PhotoGallery = new PhotoGalleryConfig();
        PortfolioBoardTask = new PortfolioBoardTaskConfig();
        Profile = new ProfileConfig();
        PropertyContactModule = new PropertyContactModuleConfig();
        RecurringPayment = new RecurringPaymentConfig();
        Registration = new RegistrationConfig();
        Reservation = new ReservationConfig();
        ReservationCalendar = new ReservationCalendarConfig();
        SunnyAI = new SunnyAiConfig();
        Violation = new ViolationConfig();
        WorkOrder = new WorkOrderConfig();
        ContentHub = new ContentHubConfig();
        AssessmentBalanceMessage = new AssessmentBalanceMessageConfig();
        CurrentBalanceMessage = new CurrentBalanceMessageConfig();

    }

    public AssessmentBalanceMessageConfig AssessmentBalanceMessage { get; set; }

    public AccountInformationConfig AccountInformation { get; set; }

    public ACCRequestConfig ACCRequest { get; set; }

    public BoardACCConfig BoardACC { get; set; }

    public BoardAccountsReceivableConfig BoardAccountsReceivable { get; set; }

    public BoardAgingConfig BoardAging { get; set; }

    public BoardInvoiceApprovalConfig BoardInvoiceApproval { get; set; }

    public BoardTaskConfig BoardTask { get; set; }

    public BoardViolationConfig BoardViolation { get; set; }

    public BoardWorkOrderConfig BoardWorkOrder { get; set; }

    public CalendarConfig Calendar { get; set; }

    public ContactUsConfig ContactUs { get; set; }

    public CreditMemoConfig CreditMemo { get; set; }

    public DirectoryInfoConfig DirectoryInfo { get; set; }

    public DocumentConfig Document { get; set; }

    public FaqConfig Faq { get; set; }

    public HoastVotingConfig HoastVoting { get; set; }

    public HomeOwnerListConfig HomeOwnerList { get; set; }

    public MessageCenterConfig MessageCenter { get; set; }

    public MISCItemConfig MISCItem { get; set; }

    public MyReservationConfig MyReservation { get; set; }

    public NewsConfig News { get; set; }

    public OneTimePaymentConfig OneTimePayment { get; set; }

    public PaymentModAvailableConfig PaymentModAvailable { get; set; }

    public PhotoGalleryConfig PhotoGallery { get; set; }

    public PortfolioBoardTaskConfig PortfolioBoardTask { get; set; }

    public ProfileConfig Profile { get; set; }

    public RecurringPaymentConfig RecurringPayment { get; set; }

    public RegistrationConfig Registration { get; set; }

    public ReservationCalendarConfig ReservationCalendar { get; set; }

    public ReservationConfig Reservation { get; set; }

    public ViolationConfig Violation { get; set; }

    public WorkOrderConfig WorkOrder { get; set; }

    /// <summary>
    /// Has no setter, so the instance made in the constructor stays in place. Callers can change
    /// its fields but cannot swap the object.
    /// </summary>
    public ContentHubConfig ContentHub { get; }

    public SunnyAiConfig SunnyAI { get; set; }

    public PropertyContactModuleConfig PropertyContactModule { get; set; }

    public CurrentBalanceMessageConfig CurrentBalanceMessage { get; set; }

    /// <summary>
    /// Builds a new list on every call. Adding to or removing from it leaves this holder unchanged.
    /// The elements are the same objects as the properties, though, so edits made through them show
    /// up here.
    /// </summary>
    public IEnumerable<IConfigDetail> GetConfigDetails()
    {
        return new List<IConfigDetail>()
        {
            AccountInformation,
            ACCRequest,
            BoardACC,
            BoardAccountsReceivable,
            BoardAging,
            BoardInvoiceApproval,
            BoardTask,
            BoardViolation,
            BoardWorkOrder,
            Calendar,
            ContactUs,
            CreditMemo,
            DirectoryInfo,
            Document,
            Faq,
            HoastVoting,
            HomeOwnerList,
            MessageCenter,
            MISCItem,
            MyReservation,
            News,
            OneTimePayment,
            PaymentModAvailable,
            PhotoGallery,
            PortfolioBoardTask,
            Profile,
            RecurringPayment,
            Registration,
            ReservationCalendar,
            Reservation,
            Violation,
            WorkOrder,
            SunnyAI,
            ContentHub,
            PropertyContactModule,
            CurrentBalanceMessage,
            AssessmentBalanceMessage
        };
    }

    /// <summary>
    /// Scans in list order and returns the first entry whose ConfigType matches, or null when none
    /// does. Because the lambda reads ConfigType from each element, a property set to null throws
    /// if the scan reaches it before a match. Lookup by ConfigType.WorkOrder finds the WorkOrder
    /// entry, since ViolationConfig overrides ConfigType.
    /// </summary>
    public IConfigDetail GetConfigDetail(ConfigType configType)
    {
        return GetConfigDetails().FirstOrDefault(detail => detail.ConfigType == configType);
    }

    /// <summary>
    /// Matches by runtime type with "is", so subclasses count. ViolationConfig derives from
    /// WorkOrderConfig and sits before WorkOrder in the list, so
    /// GetConfigDetail&lt;WorkOrderConfig&gt;() returns the Violation instance. Asking for
    /// ConfigDetailBase returns AccountInformation, the first entry. Null entries never match "is",
    /// so they are skipped. The result is typed as IConfigDetail, so callers must cast to T.
    /// </summary>
    public IConfigDetail GetConfigDetail<T>()
    {
        var propertyInfo = GetConfigDetails().Where(detail => detail is T);
        return propertyInfo?.FirstOrDefault();
    }
}
