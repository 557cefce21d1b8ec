/*
 * Response statuses, each with a Description holding a code string.
 */
using System.ComponentModel;

namespace SelviRo.Core.Models
{
    public enum ResponseCodes
    {
        [Description("004")]
        IPAddressMissing = 4,
        /// <summary>
        /// Values continue from 4, so ActionNotCompleted is 5 even though its Description reads
        /// "404".
        /// </summary>
        [Description("404")]
        ActionNotCompleted,
        [Description("303")]
        TenantSignInsDisabled,
        [Description("305")]
        InvalidCredentials,
        [Description("005")]
        NullPropertyID,
        [Description("006")]
        NullWebLoginID
    }
}
