/*
 * Fills fields marked with the Resolve attribute with views found by id. Resolve stores the view
 * id, and both ResolveViews overloads walk the non-public instance fields of the object's runtime
 * type, look up that id in the given view or in the activity, and assign the found view to the
 * field.
 */
using Android.Views;
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.App;

namespace IxdeTia.Droid.Services
{
    public class Resolve : Attribute
    {
        public int ID;

        public Resolve(int id) { 
            this.ID = id;
        }
    }

    public class ViewResolverService
    {
        public void ResolveViews(object viewgroup, View view)
        {
           // Private fields declared in base classes are not returned by GetFields, so only fields
           // on the runtime type itself, plus inherited protected or internal ones, can be filled.
           foreach(var field in viewgroup.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
           {
                var resolve = field.GetCustomAttributes(typeof(Resolve), false);
                // Only the first Resolve attribute is used; when no view has that id the field
                // keeps its current value.
                if(resolve.Any()) {
                    var inflated = view.FindViewById((resolve[0] as Resolve).ID);
                    if(inflated != null) {
                        field.SetValue(viewgroup, inflated);
                    }     
                }
            }
        }

        public void ResolveViews(Activity activity)
        {
           foreach(var field in activity.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
           {
                var resolve = field.GetCustomAttributes(typeof(Resolve), false);
                if(resolve.Any()) {
                    // This overload does the same as the one above but searches the activity's own
                    // content view by id.
                    var inflated =activity.FindViewById((resolve[0] as Resolve).ID);
                    if(inflated != null) {
                        field.SetValue(activity, inflated);
                    }     
                }
            }
        }
    }
}
