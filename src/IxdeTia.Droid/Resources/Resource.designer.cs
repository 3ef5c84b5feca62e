#pragma warning disable 1591
// Resource ids, as aapt and Xamarin.Android would generate them from the files in Resources.
[assembly: global::Android.Runtime.ResourceDesignerAttribute("IxdeTia.Droid.Resource", IsApplication=true)]

namespace IxdeTia.Droid
{
    public partial class Resource
    {
        public partial class Color
        {
            public const int main_theme_color = 0x7f050000;
            public const int main_theme_color_50 = 0x7f050001;
        }

        public partial class Dimension
        {
            public const int theme_corner_radius = 0x7f060000;
            public const int theme_font_size = 0x7f060001;
        }

        public partial class Drawable
        {
            public const int appbeuteltjes_avatar_blauw = 0x7f020000;
            public const int appbeuteltjes_avatar_groen = 0x7f020001;
            public const int appbeuteltjes_avatar_oranje = 0x7f020002;
            public const int appbeuteltjes_avatar_paars = 0x7f020003;
        }

        public partial class Id
        {
            public const int email = 0x7f070003;
            public const int forgot_password_button = 0x7f070006;
            public const int login_button = 0x7f070005;
            public const int login_form = 0x7f070002;
            public const int password = 0x7f070004;
            public const int root = 0x7f070000;
            public const int web_view = 0x7f070001;
        }

        public partial class Layout
        {
            public const int activity_main = 0x7f040000;
        }

        public partial class Mipmap
        {
            public const int beuteltjes_push_icon = 0x7f030000;
        }
    }
}
