/*
 * Holds the option lists and current picks for filtering receivables, with the first entry of each
 * list acting as the no-filter default.
 */
using System.Collections.Generic;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.ViewModels.WorkOrders;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    public class AccountsReceivableFilterCriteria : IFilterCriteria
    {
        public List<BoardAccountreceviablePaymentModel> PaymentTypes { get; set; }

        public List<CollectionHoldReasonModel> HoldReasons { get; set; }

        public List<CollectionLevelModel> CollectionLevels { get; set; }

        public int WithinDays { get; set; }
        
        public BoardAccountreceviablePaymentModel SelectedPaymentType { get; set; }

        public CollectionHoldReasonModel SelectedHoldReason { get; set; }

        public CollectionLevelModel SelectedCollectionLevel { get; set; }

        #region Methods

        /// <summary>
        /// Compares each pick with entry 0 by reference, because the object casts bypass any
        /// overloaded ==; WithinDays above 0 also counts. Each list must be non-null and non-empty,
        /// or indexing throws.
        /// </summary>
        public bool IsDirty =>
            (object)SelectedPaymentType != (object)PaymentTypes[0] ||
            (object)SelectedHoldReason != (object)HoldReasons[0] ||
            (object)SelectedCollectionLevel != (object)CollectionLevels[0] ||
            WithinDays > 0;

        /// <summary>
        /// Restores exactly the defaults that IsDirty treats as clean, so IsDirty is false right
        /// afterwards.
        /// </summary>
        public void Reset()
        {
            WithinDays = 0;
            SelectedPaymentType = PaymentTypes[0];
            SelectedHoldReason = HoldReasons[0];
            SelectedCollectionLevel = CollectionLevels[0];
        }

        #endregion
    }
}
