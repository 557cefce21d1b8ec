/*
 * Lists four payment schedule frequencies.
 */
using System.Runtime.Serialization;

namespace SelviRo.Payments.Models
{
    public enum PaymentFrequency
    {
        Monthly,
        Quarterly,
        /// <summary>
        /// Serializers that honour EnumMember write SemiAnnual as "Semi Annual", with a space.
        /// </summary>
        [EnumMember(Value = "Semi Annual")]
        SemiAnnual,
        Annual
    }
}
