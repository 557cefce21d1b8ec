/*
 * An item identified by a Guid, with a read-only string key.
 */
using System;

namespace SelviRo.Core.Models
{
    public interface ICacheable
    {
        Guid Guid { get; set; }
        string GuidKey { get; }
    }
}
