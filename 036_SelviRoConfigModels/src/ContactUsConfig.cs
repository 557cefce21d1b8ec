using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class ContactUsConfig : ConfigDetailBase
{
    public ContactUsConfig() : base(HelpTextModule.ContactUs)
    {
        // These inputs are read while the constructor runs, before any setter or object
        // initializer can assign them. They therefore hold defaults: HideContactUsInformation
        // false makes isShowContactUs true, and ShowContactUsInfoOnMobile false makes
        // isShowContactInfo false. The base constructor has already set WidgetAvailable to false.
        bool isShowContactUs = !HideContactUsInformation;
        bool isShowContactInfo = ShowContactUsInfoOnMobile;

        if (!isShowContactUs && !isShowContactInfo && WidgetAvailable)
        {
            isShowContactUs = true;
        }
        else if (!isShowContactUs && !isShowContactInfo || isShowContactUs && !isShowContactInfo && !WidgetAvailable)
        {
            isShowContactUs = false;
        }
        else if (isShowContactUs && isShowContactInfo && !WidgetAvailable || !isShowContactUs && !WidgetAvailable)
        {
            isShowContactUs = false;
        }
        else if (!isShowContactUs || !isShowContactInfo)
        {
            isShowContactUs = true;
            isShowContactInfo = true;
        }

        // Both results are fixed once here. Changing the input flags later does not rerun this
        // logic, so ShowContactUs and ShowContactInfo keep whatever value they were given.
        ShowContactUs = isShowContactUs;
        ShowContactInfo = isShowContactInfo;
    }

    public bool AssociationInformationForFooter { get; set; }

    public bool ShowAssociationInformationOnFooter { get; set; }

    public bool HideContactUsInformation { get; set; }

    public bool HideManagedByInformation { get; set; }

    public bool ShowContactUsInfoOnMobile { get; set; }

    public bool ShowContactUs { get; set; }

    public bool ShowContactInfo { get; set; }

    public override ConfigType ConfigType => ConfigType.ContactUs;
}
