/*
 * Photo gallery module entry, carrying only the base fields, help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class PhotoGalleryConfig : ConfigDetailBase
{
    public PhotoGalleryConfig() : base(HelpTextModule.PhotoGallery)
    {
    }

    public override ConfigType ConfigType => ConfigType.PhotoGallery;
}
