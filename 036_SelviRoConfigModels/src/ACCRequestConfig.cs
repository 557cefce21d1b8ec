/*
 * Holds settings for the ACC request module: on/off switches for adding requests and commenting on
 * closed ones, fee and custom-request flags, and a closed-status string. It is tagged with its
 * help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;

namespace SelviRo.Config.Models;

public class ACCRequestConfig : ConfigDetailBase
{
    public ACCRequestConfig() : base(HelpTextModule.ACCRequest)
    {
        // Starts empty rather than null, so it can be compared without a null check until someone
        // assigns null.
        ClosedACCStatus = string.Empty;
    }

    public bool DisableAddACC { get; set; }

    public bool DisableToAddCommentOnClosedACC { get; set; }

    public string ClosedACCStatus { get; set; }

    public bool IsACCRequestFee { get; set; }

    public bool IsCustomACCRequest { get; set; }

    public override ConfigType ConfigType => ConfigType.ACCRequest;
}
