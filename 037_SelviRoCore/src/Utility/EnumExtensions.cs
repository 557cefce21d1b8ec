/*
 * Reads an enum value's Description attribute text, falling back to the value's ToString text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SelviRo.Core.Utility
{
  public static class EnumExtensions
  {
    public static string GetDescription(this Enum value)
    {
      var member = value.GetType()
        .GetMember(value.ToString())
        .FirstOrDefault();

      // An undefined value such as 7 stringifies to "7", finds no member, and comes back as "7".
      var attribute = member == null
        ? null
        : member.GetCustomAttribute(typeof (DescriptionAttribute)) as DescriptionAttribute;

      return attribute != null ? attribute.Description : value.ToString();
    }
  }
}
