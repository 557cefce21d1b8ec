// Stand-in for the Badge.Plugin package (not served by the registry): the app icon's badge. There is no
// launcher icon on this machine; the number is printed and kept in Count.
using System;

namespace Badge.Plugin
{
    public static class CrossBadge
    {
        public static AppIconBadge Current { get; } = new AppIconBadge();
    }

    public class AppIconBadge
    {
        /// <summary>The number last set on the badge.</summary>
        public int Count { get; private set; }

        public void SetBadge(int count)
        {
            Count = count;
            Console.WriteLine($"[badge] {count}");
        }
    }
}
