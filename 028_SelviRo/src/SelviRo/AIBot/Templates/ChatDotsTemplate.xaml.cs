using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AIBot.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChatDotsTemplate : StackLayout
	{
		public ChatDotsTemplate ()
		{
			// Must run before AnimateDots: Dot1, Dot2 and Dot3 are only assigned by
			// InitializeComponent, so animating first would hit null fields.
			InitializeComponent ();
            AnimateDots();
        }

        /// <summary>
        /// Loops while the template is shown and has a parent; one pass scales each dot to 1.2 and
        /// back, 150 ms each way, so a full cycle takes 900 ms.
        /// </summary>
        async void AnimateDots()
        {
            if (animating)
                return;
            animating = true;
            while (Parent != null && IsVisible)
            {
                await Dot1.ScaleTo(1.2, 150);
                await Dot1.ScaleTo(1, 150);
                await Dot2.ScaleTo(1.2, 150);
                await Dot2.ScaleTo(1, 150);
                await Dot3.ScaleTo(1.2, 150);
                await Dot3.ScaleTo(1, 150);
            }
            animating = false;
        }

        bool animating;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Parent) || propertyName == nameof(IsVisible))
                AnimateDots();
        }
    }
}
