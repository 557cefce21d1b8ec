/*
 * Declares building menu content from a list of grouped menu items and configuration details.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;

namespace SelviRo.Core.Services
{
    public interface IMenuBuilder
    {
        void Build(IList<GroupedMenuItem> menuItems, IConfigDetails configDetails);
    }
}
