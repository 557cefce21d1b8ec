using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Utility;

namespace SelviRo.Core.Extensions
{
    public static class ObjectExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();

        /// <summary>
        /// A number counts as empty when it is 0 (no street number, say).
        /// </summary>
        public static bool IsNullOrEmpty(this int value) => value == 0;

        public static bool IsNullOrEmpty(this object value) => IsIt.NullOrEmpty(value);

        public static bool IsNull(this object value) => value == null;
    }
}
