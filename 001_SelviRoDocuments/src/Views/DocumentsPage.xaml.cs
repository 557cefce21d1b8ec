/*
 * Defines the documents tab. Its overrides give the tab a label from the localized string
 * resources, an icon image file name, and an identifier taken from the shared page-name constants.
 */
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Documents.Views
{
    public partial class DocumentsPage : TabbedBasePage
    {
        public DocumentsPage()
        {
            InitializeComponent();
        }

        public override string IconTitle => SelviRo.Core.Localization.StringResources.MenuItemDocuments;

        public override string IconImageSource => "DocumentNew.png";

        public override string Id => SelviRo.Core.PageNameConstants.NAMEOF_DOCUMENTS_PAGE;

        void Calendar_Clicked(System.Object sender, System.EventArgs e)
        {

        }

        void Documents_Clicked(System.Object sender, System.EventArgs e)
        {

        }
    }
}
