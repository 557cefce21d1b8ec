/*
 * Lets an Android Editor scroll its own text inside a scrolling page. On first attach it enables
 * vertical scrolling and scrollbars, and a touch listener keeps ancestors from intercepting the
 * drag until it ends.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SelviRo.Droid.Renderers
{
    public class CustomEditorRenderer : EditorRenderer
    {
        public CustomEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            Control.SetBackgroundColor(Android.Graphics.Color.Transparent);

            // This setup runs only on the first attach, while the transparent background above is
            // reapplied on every element change.
            if (e.OldElement == null)
            {
                var editText = Control;
                editText.OverScrollMode = OverScrollMode.Never;
                editText.ScrollBarStyle = ScrollbarStyles.InsideInset;
                editText.SetOnTouchListener(new DroidTouchListener());

                Control.VerticalScrollBarEnabled = true;
                Control.MovementMethod = ScrollingMovementMethod.Instance;
                Control.ScrollBarStyle = ScrollbarStyles.InsideInset;

                var attr = Control.Context.Theme.ObtainStyledAttributes(new int[]
                    {
                        Android.Resource.Attribute.ColorForeground
                    });

                this.InitializeScrollbars(attr);

                // Recycle releases the TypedArray once InitializeScrollbars has read it.
                attr.Recycle();
            }
        }
    }

    public class DroidTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {
        public bool OnTouch(Android.Views.View v, MotionEvent e)
        {
            v.Parent?.RequestDisallowInterceptTouchEvent(true);


            // ActionMasked strips the pointer-index bits and the test is bitwise, so Up (1) and
            // Cancel (3) pass while Move (2) does not; the parent regains touches only when the
            // gesture ends.
            if ((e.Action & MotionEventActions.Up) != 0 &&
                    (e.ActionMasked & MotionEventActions.Up) != 0)
            {
                v.Parent?.RequestDisallowInterceptTouchEvent(false);
            }

            // Returning false leaves the event unconsumed, so the EditText still moves the cursor,
            // selects and scrolls.
            return false;
        }
    }
}
