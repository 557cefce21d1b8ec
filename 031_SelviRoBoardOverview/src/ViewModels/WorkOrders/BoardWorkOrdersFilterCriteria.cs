using System;

using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.WorkOrder.Models;

namespace SelviRo.BoardOverview.ViewModels.WorkOrders
{
    /// <summary>
    /// Filter criteria for work orders filter
    /// </summary>
    public class BoardWorkOrdersFilterCriteria : IFilterCriteria
    {
        /// <summary>
        /// Dirty check
        /// </summary>
        public bool IsDirty => SelectedLocationType != LocationTypes[0] ||
                               SelectedWorkOrderStatus != WorkOrderStatuses[0] ||
                               SelectedWorkOrderType != WorkOrderTypes[0] ||
                               FromDateTime.Date != new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)
                              .AddYears(-5)
                              .Date ||
                               ToDateTime.Date != new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)
                              .AddMonths(1)
                              .Date;

        /// <summary>
        /// Gets or sets selected status
        /// </summary>
        public WorkOrderStatus SelectedWorkOrderStatus { get; set; }

        /// <summary>
        /// Gets or sets selected location type
        /// </summary>
        public WOLocationType SelectedLocationType { get; set; }

        /// <summary>
        /// Gets or sets selected work order type
        /// </summary>
        public WOType SelectedWorkOrderType { get; set; }

        /// <summary>
        /// Statuses list
        /// </summary>
        public System.Collections.Generic.List<WorkOrderStatus> WorkOrderStatuses { get; set; }

        /// <summary>
        /// Location type list
        /// </summary>
        public System.Collections.Generic.List<WOLocationType> LocationTypes { get; set; }

        /// <summary>
        /// Work order type list
        /// </summary>
        public System.Collections.Generic.List<WOType> WorkOrderTypes { get; set; }

        /// <summary>
        /// Gets or sets from Date time
        /// </summary>
        public DateTime FromDateTime { get; set; }

        /// <summary>
        /// Gets or sets to Date Time
        /// </summary>
        public DateTime ToDateTime { get; set; }

        /// <summary>
        /// Reset all options
        /// </summary>
        public void Reset()
        {
            // Index 0 of each list is the default choice; IsDirty compares against the same
            // entries, so the lists must be set and non-empty before Reset is called.
            SelectedLocationType    = LocationTypes[0];
            SelectedWorkOrderStatus = WorkOrderStatuses[0];
            SelectedWorkOrderType   = WorkOrderTypes[0];
            // Default start is five years before the first of the current month, e.g. on
            // 2024-03-17 it becomes 2019-03-01; IsDirty recomputes this from DateTime.Now, so the
            // two must stay identical.
            FromDateTime            = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-5).Date;
            // Default end is the first of next month, e.g. 2024-04-01 for any day in March 2024,
            // so the whole current month is covered. After a month change, IsDirty reports true
            // for a reset filter until Reset runs again.
            ToDateTime              = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).Date;
        }
    }
}
