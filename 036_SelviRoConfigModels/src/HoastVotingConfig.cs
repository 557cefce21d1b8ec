/*
 * Holds voting module link and description texts. The JsonProperty attributes bind these
 * properties to differently named keys when Newtonsoft.Json reads or writes the object.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;
using Newtonsoft.Json;

namespace SelviRo.Config.Models;

public class HoastVotingConfig : ConfigDetailBase
{
    public HoastVotingConfig() : base(HelpTextModule.HoastVoting)
    {
    }

    public override ConfigType ConfigType => ConfigType.HoastVoting;
    /// <summary>
    /// Under Newtonsoft.Json this maps to the "TxtTargetURL" key, not "TargetUrl". A payload that
    /// uses the property name leaves it null.
    /// </summary>
    [JsonProperty("TxtTargetURL")]
    public string TargetUrl { get; set; }
    [JsonProperty("TxtLinkName")]
    public string ButtonText { get; set; }
    [JsonProperty("TxtDescriptionBottom")]
    public string DescriptionBottom { get; set; }
    [JsonProperty("TxtDescriptionUpper")]
    public string DescriptionUpper { get; set; }
}
