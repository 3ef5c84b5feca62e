/*
 * Logs in against a local Site, restarts the site, then sends a push token, and checks from the
 * site's log and from the current user that the refused call was followed by a renewed token and a
 * successful retry.
 */
using System.Threading.Tasks;
using IxdeTia.Droid;
using Lorsaro;
using Lorsaro.Services;
using Xunit;

namespace IxdeTia.Tests
{
    public class ApiTests
    {
        [Fact]
        public async Task AnAuthenticatedCallWithAStaleTokenRenewsItAndIsRetried()
        {
            using var site = new Site();
            App.Run(typeof(AndroidApp));
            var user = await App.Resolve<IUserService>().Login(Site.Email, Site.Password);
            Assert.Equal(Site.Name, user.Name);
            Assert.Equal(Site.Email, user.Email);

            site.Restart();
            await App.Resolve<ITokenService>().SetToken("device-1");

            Assert.True(site.Said("push token refused: unknown token"));
            Assert.True(site.Said("push token device-1 kept for anna@example.com"));
            Assert.NotEqual(user.Token, (await App.Resolve<IUserService>().CurrentUser()).Token);
        }
    }
}
