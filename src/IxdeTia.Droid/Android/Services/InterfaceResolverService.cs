/*
 * Fills an activity's or fragment's non-public instance fields of interface type with instances
 * from the app's SimpleInjector container, using reflection. GetFields does not return private
 * fields declared in base classes, so only fields visible on the runtime type are filled. Fields
 * whose type is not an interface are left untouched.
 */
using Android.Views;
using Lorsaro;
using System.Reflection;
using Android.App;
using AndroidX.Fragment.App;

namespace IxdeTia.Droid.Services
{
    public class InterfaceResolverService
    {
        public void Resolve(Activity activity)
        {
            SimpleInjector.Container container = App.Instance.Container();

            foreach (var field in activity.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.FieldType.IsInterface)
                {
                    object resolved = container.GetInstance(field.FieldType);
                    // If nothing is resolved, the field keeps its current value.
                    if (resolved != null) field.SetValue(activity, resolved);
                }
            }
        }

        public void Resolve(Fragment fragment)
        {
            SimpleInjector.Container container = App.Instance.Container();

            foreach (var field in fragment.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                // The exclusion matches the simple type name only, so any interface named
                // IValueCallback is skipped, whatever its namespace.
                if (field.FieldType.IsInterface && field.FieldType.Name != "IValueCallback" )
                {
                    object resolved = container.GetInstance(field.FieldType);
                    if (resolved != null) field.SetValue(fragment, resolved);
                }
            }
        }
    }
}
