// Stand-in for the Android platform here (Android.Content, Android.Content.Res, Android.Runtime):
// intents, and the app's resources read from its Resources folder, each id named through the
// app's Resource class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) => FullName = fullName;

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";

        public Resources Resources => Resources.App;

        /// <summary>
        /// Only the input-method and notification names give a service in this stub; any other name
        /// gives null, while Android serves many more system services.
        /// </summary>
        public object GetSystemService(string name) => name switch
        {
            InputMethodService => InputMethodManager.Device,
            NotificationService => NotificationManager.Device,
            _ => null
        };
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, SingleTop = 0x20000000 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) => Which = which;

        public int Which { get; }
    }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type) => Component = type;

        public string Action { get; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public string Package { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras { get; private set; }

        private Intent Put(string name, object value)
        {
            Extras ??= new Bundle();
            Extras.Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public bool HasExtra(string name) => Extras?.Values.ContainsKey(name) == true;

        public int GetIntExtra(string name, int defaultValue) => Extras?.Get(name) is int value ? value : defaultValue;

        /// <summary>
        /// Setting a type leaves Data as it was in this stub, unlike Android, where setType clears
        /// any data set before.
        /// </summary>
        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        /// <summary>
        /// Setting data leaves Type as it was in this stub, unlike Android, where setData clears
        /// any type set before.
        /// </summary>
        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetPackage(string package)
        {
            Package = package;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags) => SetFlags(Flags | flags);

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).Put(ExtraIntent, target).Put(ExtraTitle, title);

        public override string ToString()
        {
            string extras = Extras == null ? "" : " {" + string.Join(", ", Extras.Values.Select(e => $"{e.Key}={(e.Value is string[] list ? string.Join(",", list) : e.Value)}")) + "}";
            return $"{Action ?? Component?.Name} {Data} {Type} {Package}".Replace("  ", " ").Trim() + extras;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        private static Resources Loaded;
        internal static Resources App => Loaded ??= new Resources();

        private static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";
        private readonly string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        private readonly Dictionary<int, string> Names = new Dictionary<int, string>();
        private readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
        private readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        // Reads the ids from the app's Resource class (as aapt would have made it) and the values files.
        private Resources()
        {
            var designer = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => (Assembly: a, Designer: a.GetCustomAttribute<Runtime.ResourceDesignerAttribute>()))
                .First(a => a.Designer?.IsApplication == true);

            foreach (Type kind in designer.Assembly.GetType(designer.Designer.FullName).GetNestedTypes())
            {
                foreach (FieldInfo field in kind.GetFields())
                {
                    string name = (kind.Name == "Dimension" ? "dimen" : kind.Name.ToLowerInvariant()) + "/" + field.Name;
                    Names[(int)field.GetRawConstantValue()] = name;
                    Ids[name] = (int)field.GetRawConstantValue();
                }
            }

            foreach (string file in Directory.GetFiles(System.IO.Path.Combine(Folder, "values"), "*.xml"))
            {
                foreach (XElement value in XDocument.Load(file).Root.Elements())
                {
                    Values[value.Name.LocalName + "/" + (string)value.Attribute("name")] = value.Value.Trim();
                }
            }
        }

        private string Name(int id) => Names.TryGetValue(id, out string name) ? name : throw new NotFoundException($"Resource ID #0x{id:x}");

        private string Value(int id) => Values.TryGetValue(Name(id), out string value) ? value : throw new NotFoundException(Name(id));

        /// <summary>
        /// This stub takes the leading number of the value text and truncates it, ignoring units
        /// such as dp or sp, unlike Android, which converts the dimension to pixels for the
        /// display's density and rounds it.
        /// </summary>
        public int GetDimensionPixelSize(int id) => (int)float.Parse(new string(Value(id).TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture);

        /// <summary>
        /// The theme argument is ignored in this stub, unlike Android, which uses it to resolve
        /// themed colors.
        /// </summary>
        public Color GetColor(int id, object theme) => Color.ParseColor(Value(id));

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.BitmapDrawable(this, DecodeBitmap(id));

        internal Bitmap DecodeBitmap(int id)
        {
            string name = Name(id);
            string file = System.IO.Path.Combine(Folder, name + ".png");
            if (!File.Exists(file)) throw new NotFoundException(name);
            return new Bitmap(name, File.ReadAllBytes(file));
        }

        internal View Inflate(int layoutId, Context context) => Inflate(XDocument.Load(System.IO.Path.Combine(Folder, Name(layoutId) + ".xml")).Root, context);

        private View Inflate(XElement element, Context context)
        {
            Type type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
            View view = (View)Activator.CreateInstance(type, context);
            string id = (string)element.Attribute(AndroidXml + "id");
            if (id != null) view.Id = Ids["id/" + id.Substring(id.IndexOf('/') + 1)];
            if (view is TextView text) text.Text = (string)element.Attribute(AndroidXml + "text") ?? "";
            // Of a layout's attributes only id, text and a visibility of gone are applied in this
            // stub; Android's inflater also applies invisible and every other attribute.
            if ((string)element.Attribute(AndroidXml + "visibility") == "gone") view.Visibility = ViewStates.Gone;

            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Inflate(child, context));
            }

            return view;
        }
    }
}
