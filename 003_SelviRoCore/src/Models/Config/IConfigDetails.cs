/*
 * Source of feature configurations: all of them, one chosen by ConfigType, or one chosen by a type
 * argument.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;
using System.Diagnostics.CodeAnalysis;

namespace SelviRo.Core.Models.Config
{
    public interface IConfigDetails
    {
        System.Collections.Generic.IEnumerable<IConfigDetail> GetConfigDetails();
        IConfigDetail GetConfigDetail(ConfigType configType);
        IConfigDetail GetConfigDetail<T>();
    }
}
