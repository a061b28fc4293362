/*
 * Launch screen in the splash theme that only starts ReportsActivity; NoHistory keeps it off the
 * back stack.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Content;

namespace TrakkerAndroid
{
    [Activity (MainLauncher = true, NoHistory=true, Theme="@style/Theme.Splash")]
    public class SplashActivity : Activity
    {
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            StartActivity(typeof(ReportsActivity));
        }
    }
}
