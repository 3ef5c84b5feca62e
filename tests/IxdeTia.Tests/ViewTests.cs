/*
 * Tests the Android view helpers against the main layout loaded into a bare Activity: theme
 * styling, the loader overlay, view search and the keyboard, the random avatar, and field filling
 * by attribute and from the container. xUnit builds a new instance for each test, so the
 * constructor restarts the application object and makes a fresh Activity every time.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using IxdeTia.Droid;
using IxdeTia.Droid.Helpers;
using IxdeTia.Droid.Services;
using IxdeTia.Droid.Views;
using Lorsaro.Services;
using Xunit;

namespace IxdeTia.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Its private fields are set only by the resolvers under test: Email by the id in its
        /// attribute, and UserService by its interface type. Resolved hands both out.
        /// </summary>
        private class FormFragment : Fragment
        {
            [Resolve(Resource.Id.email)]
            private EditText Email;

            private IUserService UserService;

            public (EditText, IUserService) Resolved => (this.Email, this.UserService);
        }

        private readonly Activity Activity;

        public ViewTests()
        {
            // The application object is created before the activity and the layout it loads.
            new MainApplication().OnCreate();
            this.Activity = new Activity();
            this.Activity.SetContentView(Resource.Layout.activity_main);
        }

        [Fact]
        public void ThemeHelperStylesWithTheThemesColoursAndTheDimens()
        {
            var button = new Button(this.Activity);
            ThemeHelper.ApplyStyling(button);
            var shape = (GradientDrawable)button.Background;
            // A styled button gets a gradient background with corner radius 8, the theme's fill
            // colour and white text, and no all-capitals. The rounded variant raises the radius to
            // 20.
            Assert.Equal((8f, new Color(233, 86, 151), new Color(255, 255, 255), false), (shape.CornerRadius, shape.Color, button.CurrentTextColor, button.AllCaps));

            ThemeHelper.ApplyStylingRounded(button);
            Assert.Equal(20f, ((GradientDrawable)button.Background).CornerRadius);

            var text = new TextView(this.Activity);
            ThemeHelper.ApplyStyling(text);
            // Plain text is styled black at size 16.
            Assert.Equal((new Color(0, 0, 0), 16f), (text.CurrentTextColor, text.TextSize));
        }

        [Fact]
        public void TheLoaderCoversTheRootAndDisablesItsControlsWhileItShows()
        {
            var root = this.Activity.FindViewById<ViewGroup>(Resource.Id.root);
            var login = this.Activity.FindViewById<Button>(Resource.Id.login_button);
            var loader = new LoaderView(this.Activity, root);

            // Display adds the overlay as a third child of the two-child root, disables the root's
            // controls and makes the window untouchable. Hide undoes each step.
            loader.Display();
            Assert.Equal(3, root.ChildCount);
            Assert.Equal(Color.ParseColor("#807EBF71"), ((ColorDrawable)root.GetChildAt(2).Background).Color);
            Assert.False(login.Enabled);
            Assert.Equal(WindowManagerFlags.NotTouchable, this.Activity.Window.Flags);

            loader.Hide();
            Assert.Equal(2, root.ChildCount);
            Assert.True(login.Enabled);
            Assert.Equal(default, this.Activity.Window.Flags);
        }

        [Fact]
        public void ViewHelperFindsTheFirstOfATypeAndWorksTheKeyboard()
        {
            var form = this.Activity.FindViewById<ViewGroup>(Resource.Id.login_form);
            var email = this.Activity.FindViewById<EditText>(Resource.Id.email);
            var keyboard = (InputMethodManager)this.Activity.GetSystemService(Context.InputMethodService);
            // FindFirst searches nested children, since the login button sits inside the form, and
            // gives null when nothing matches.
            Assert.Same(this.Activity.FindViewById<Button>(Resource.Id.login_button), ViewHelper.FindFirst<Button>(form));
            Assert.Null(ViewHelper.FindFirst<ProgressBar>(form));

            ViewHelper.Focus(email);
            // Focus both focuses the field and shows the keyboard, and HideKeyboard hides it
            // again.
            Assert.True(email.IsFocused && keyboard.KeyboardShown);
            ViewHelper.HideKeyboard(email);
            Assert.False(keyboard.KeyboardShown);
        }

        [Fact]
        public void RandomImageIsOneOfTheFourAvatars()
        {
            // The avatar is picked at random, so the test only checks that it is one of the four.
            string name = ((BitmapDrawable)RandomImage.GetRandomCircleIcon(this.Activity)).Bitmap.Name;
            Assert.Contains(name, new[] { "drawable/appbeuteltjes_avatar_groen", "drawable/appbeuteltjes_avatar_paars", "drawable/appbeuteltjes_avatar_blauw", "drawable/appbeuteltjes_avatar_oranje" });
        }

        [Fact]
        public void ResolversFillFieldsByIdAndFromTheContainer()
        {
            var fragment = new FormFragment();
            // The view resolver fills attribute-marked fields from the given root. The interface
            // resolver fills interface fields from the container, here with the concrete
            // UserService.
            new ViewResolverService().ResolveViews(fragment, this.Activity.FindViewById<View>(Resource.Id.root));
            new InterfaceResolverService().Resolve(fragment);

            var (email, userService) = fragment.Resolved;
            Assert.Same(this.Activity.FindViewById<EditText>(Resource.Id.email), email);
            Assert.IsType<UserService>(userService);
        }
    }
}
