/*
 * Relative endpoint paths that WorkOrderServiceClient passes to its Post helpers; each string is
 * used exactly as written, with or without a trailing slash.
 */
namespace SelviRo.WorkOrder
{
    public static class ServiceUrls
    {
        public static readonly string GetWorkOrderDetailsByIdUrl = "/WorkOrderService/GetWorkOrderByID";
        /// <summary>
        /// Ends with a slash, as do the responsibility, new work order and status list paths; the
        /// rest do not.
        /// </summary>
        public static readonly string CheckPortfolioModuleEnabledUrl = "/WorkOrderService/CheckPortfolioModuleEnable/";
        public static readonly string GetMaintenanceItemCategoryUrl = "/WorkOrderService/PortfolioMaintenanceItemCategory";
        public static readonly string GetMaintenanceItemByAssocUrl = "/WorkOrderService/GetPortfolioMaintenanceItemByAssoc";
        public static readonly string GetResponsibilityIdUrl = "/WorkOrderService/GetResponsibilityOfMaintenanceItemByID/";
        public static readonly string AddWorkOrderNewUrl = "/WorkOrderService/AddWorkOrderNew/";


        public static readonly string GetAllWorkOrdersUrl = "/WorkOrderService/GetAllWorkOrder";
        public static readonly string AddWorkOrderCommentUrl = "/WorkOrderService/AddWorkOrderComment";
        public static readonly string AddWorkOrderAttachmentUrl = "/WorkOrderService/AddWorkOrderAttachment";
        public static readonly string GetWorkOrderAttachmentUrl = "/WorkOrderService/GetWorkOrderAttachment";
        public static readonly string AddWorkOrderUrl = "/WorkOrderService/AddWorkOrder";
        /// <summary>
        /// The only path under BoardWorkOrderService; every other entry sits under
        /// WorkOrderService.
        /// </summary>
        public static readonly string GetWorkOrderStatusListUrl = "/BoardWorkOrderService/GetWOStatusList/";
    }
}
