/*
 * Marker types, one per app tab. Constructing any of them writes its tab into
 * BaseTabType.ParentTab, so creating an instance also sets the current parent tab.
 */
namespace SelviRo.Core.Models
{
    public static class TabParentTypes
    {
        public class BaseTabType
        {
            /// <summary>
            /// Static, so one value is shared by every subclass, and whichever subclass was
            /// constructed last decides it. For example, new Payments() followed by new Menu()
            /// leaves Menu.
            /// </summary>
            public static TabIdentifiers ParentTab { get; set; }
        }

        public class Dashboard : BaseTabType
        {
            public Dashboard()
            {
                ParentTab = TabIdentifiers.Dashboard;
            }
        }

        public class Payments : BaseTabType
        {
            public Payments()
            {
                ParentTab = TabIdentifiers.Payments;
            }
        }

        public class Calendar : BaseTabType
        {
            public Calendar()
            {
                ParentTab = TabIdentifiers.Calendar;
            }
        }

        public class Documents : BaseTabType
        {
            public Documents()
            {
                ParentTab = TabIdentifiers.Documents;
            }
        }

        public class Menu : BaseTabType
        {
            public Menu()
            {
                ParentTab = TabIdentifiers.Menu;
            }
        }

    }
}
