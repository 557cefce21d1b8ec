/*
 * Holds work-order settings: a comment-disable status plus a single sign-on flag and URL, reported
 * as the work-order config type and built with the work-order help text module by default.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;

namespace SelviRo.Config.Models
{
    public class WorkOrderConfig : ConfigDetailBase
    {
        public WorkOrderConfig()
          : this(HelpTextModule.WorkOrder)
        {
        }

        /// <summary>
        /// Protected so derived configs can pass their own help text module while reusing this
        /// setup.
        /// </summary>
        protected WorkOrderConfig(HelpTextModule helpTextModule) : base(helpTextModule)
        {
            // Starts empty, so the value is non-null unless a caller sets null.
            DisableCommentStatus = string.Empty;
        }

        public string DisableCommentStatus { get; set; }

        public bool WorkOrderSSOEnabled { get; set; }

        public string WorkOrderSSOURL { get; set; }

        public override ConfigType ConfigType => ConfigType.WorkOrder;
    }
}
