/*
 * Holds profile screen settings: independent boolean switches for correspondence, name editing,
 * membership, phone and email data, roles and board task summary, plus one integer option. Every
 * value keeps its type default until assigned, and nothing here enforces a rule between them.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class ProfileConfig : ConfigDetailBase
{
    public ProfileConfig() : base(HelpTextModule.Profile)
    {
    }

    public bool ShowReceiveCorrespondenceInProfile { get; set; }

    public bool ShowReceiveCorrespondence { get; set; }

    public bool AllowHomeOwnerToUpdateName { get; set; }

    /// <summary>
    /// An int that starts at 0. Its allowed values are not checked here.
    /// </summary>
    public int BlockedHOOption { get; set; }

    /// <summary>
    /// This property and EnableMemberShipProfile are two separate flags; setting one leaves the
    /// other unchanged.
    /// </summary>
    public bool EnableMemerShipOnProfile { get; set; }

    public bool VelberelDataMobilePhoneNumber { get; set; }

    public bool VelberelDataWorkPhoneNumber { get; set; }

    public bool VelberelDataEmailAddress { get; set; }

    public bool VelberelDataHomePhoneNumber { get; set; }

    public bool VelberelDataeStatementBillingType { get; set; }

    public bool IsHomeOwner { get; set; }

    public bool ShowBroadCastCheckBox { get; set; }

    public bool IsBoardMember { get; set; }

    public bool WebProfileBillingInformation { get; set; }

    public bool TenantOption { get; set; }

    public bool EnableMemberShipProfile { get; set; }

    public bool IsARCMember { get; set; }

    public bool ShowBoardTaskSummary { get; set; }

    public override ConfigType ConfigType => ConfigType.Profile;
}
