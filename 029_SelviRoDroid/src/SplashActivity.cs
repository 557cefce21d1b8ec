/*
 * Launcher activity shown with the splash theme; it starts MainActivity and finishes at once, and
 * NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace SelviRo.Droid
{
    [Activity(Theme = "@style/HOTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            StartActivity(typeof(MainActivity));

            Finish();
        }
    }
}
