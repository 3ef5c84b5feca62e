/*
 * Checks the shared library pieces without the screen: the event observer's one-instance-per-type
 * cache, events that carry an argument through the app's container, notification sections with
 * their names and URLs, cookie parsing, the string extensions and the sync-over-async helper. Only
 * the second test starts the app.
 */
using System;
using System.Threading.Tasks;
using IxdeTia.Droid;
using Lorsaro;
using Lorsaro.Enums;
using Lorsaro.Events;
using Lorsaro.Events.Observables;
using Lorsaro.Extensions;
using Lorsaro.Helpers;
using Lorsaro.Models;
using Xunit;

// App.Instance is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxdeTia.Tests
{
    public class SharedPiecesTests
    {
        [Fact]
        public void CoreEventObserverKeepsOneEventPerTypeUntilRemovedRecreatedOrReset()
        {
            var observer = new CoreEventObserver();
            // The cast reaches the parameterless Event that Raise invokes; the counter shows each
            // invocation.
            var login = (BaseObservable)observer.Get<LoginEvent>();
            int raised = 0;
            login.Event += () => raised++;

            observer.Raise<LoginEvent>();
            Assert.Same(login, observer.Get<LoginEvent>());
            Assert.Equal(1, raised);

            // ReCreate swaps in a new instance while the handler stays on the old one, so the next
            // Raise leaves the count at 1.
            Assert.NotSame(login, observer.ReCreate<LoginEvent>());
            observer.Raise<LoginEvent>();
            Assert.Equal(1, raised);

            var recreated = observer.Get<LoginEvent>();
            observer.Remove<LoginEvent>();
            // After Remove the next Get builds a fresh instance. Reset below drops cached
            // instances too, shown with the logout event.
            Assert.NotSame(recreated, observer.Get<LoginEvent>());

            var logout = observer.Get<LogoutEvent>();
            observer.Reset();
            Assert.NotSame(logout, observer.Get<LogoutEvent>());
        }

        [Fact]
        public void EventsWithAnArgumentFireThroughTheAppsContainer()
        {
            // Run builds the container. Two resolves giving one object show the observer is
            // shared, so the static Fire calls below reach the handlers set here.
            App.Run(typeof(AndroidApp));
            var observer = App.Resolve<CoreEventObserver>();
            Assert.Same(observer, App.Resolve<CoreEventObserver>());
            Notification tapped = null;
            string goTo = null;
            ((NotificationTapped)observer.Get<NotificationTapped>()).Event = notification => tapped = notification;
            ((ReloadUserCookieEvent)observer.Get<ReloadUserCookieEvent>()).Event = url => goTo = url;

            // A plain Raise hands the handler no url, so goTo is still null afterwards.
            observer.Raise<ReloadUserCookieEvent>();
            Assert.Null(goTo);

            var forum = Notification.FromPlatformNotification("forum", "https://wellbeing.example/forum/1/");
            // Fire passes its argument to the handler on the container's observer, and the same
            // notification object comes back.
            NotificationTapped.Fire(forum);
            ReloadUserCookieEvent.Fire("https://wellbeing.example/casussen/");
            Assert.Same(forum, tapped);
            Assert.Equal("https://wellbeing.example/casussen/", goTo);
        }

        [Fact]
        public void NotificationsNameTheirSectionAndSectionsTheirNameAndUrl()
        {
            // Platform types map to sections: "casus", "forum" and "portfolio" to their own, and
            // an unknown one such as "news" to Account, which ToString then shows as the section
            // name, " => " and the url.
            Assert.Equal(RootSection.Casusses, Notification.FromPlatformNotification("casus", "").Section);
            Assert.Equal(RootSection.Forum, Notification.FromPlatformNotification("forum", "").Section);
            Assert.Equal(RootSection.Portfolio, Notification.FromPlatformNotification("portfolio", "").Section);
            var other = Notification.FromPlatformNotification("news", "https://wellbeing.example/news/");
            Assert.Equal("Account => https://wellbeing.example/news/", other.ToString());

            Assert.Equal("Mijn casussen", RootSection.Casusses.GetFriendlyName());
            Assert.Equal("https://wellbeing.example/casussen/", RootSection.Casusses.GetRootUrl());
            Assert.Equal("Account", RootSection.Account.GetFriendlyName());
            // Account has a friendly name but no root URL, and asking for one throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => RootSection.Account.GetRootUrl());
        }

        [Fact]
        public void CookieParserTakesTheFirstKeyValuePair()
        {
            // The pair is split at the first "=" and ends at the first ";", so "a=b=c" keeps "b=c"
            // as its value. Null, or a string starting with ";", gives two empty strings.
            Assert.Equal(("wordpress_logged_in_1a", "anna|17|t"), CookieParser.ExtractKeyValue("wordpress_logged_in_1a=anna|17|t; path=/; secure"));
            Assert.Equal(("a", "b=c"), CookieParser.ExtractKeyValue("a=b=c"));
            Assert.Equal((string.Empty, string.Empty), CookieParser.ExtractKeyValue(null));
            Assert.Equal((string.Empty, string.Empty), CookieParser.ExtractKeyValue("; path=/"));
        }

        [Fact]
        public void StringExtensionsAndAsyncHelper()
        {
            // Capitalize lowers all but the first letter. SameAs compares whole strings ignoring
            // case, and DoesContain looks for a substring ignoring case and is false for null.
            // RunSync returns the task's result.
            Assert.Equal("Forum", "fORUM".Capitalize());
            Assert.True("Forum".SameAs("FORUM"));
            Assert.False("Forum".SameAs("Forums"));
            Assert.True("Mijn casussen".DoesContain("CASUS"));
            Assert.False("Forum".DoesContain(null));
            Assert.Equal(3, AsyncHelper.RunSync(() => Task.FromResult(3)));
        }
    }
}
