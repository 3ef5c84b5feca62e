using Android.App;

namespace IxdeTia.Droid.Activities
{
    [Activity(Label = "IxdeTia", MainLauncher = true)]
    public class MainActivity : Activity
    {
    }
}
