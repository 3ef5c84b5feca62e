/*
 * Starts the shared core with AndroidApp as its app type when the process is created.
 */
using Android.App;
using Lorsaro;

namespace IxdeTia.Droid
{
    [Application]
    public class MainApplication : Application
    {
        public override void OnCreate()
        {
            base.OnCreate();
            App.Run(typeof(AndroidApp));
        }
    }
}
