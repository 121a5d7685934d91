/*
 * xUnit tests drive the app through the stubbed Phone, starting the launcher activity and feeding
 * it console commands. Each test redirects Console output into its own StringWriter, and the
 * assertions read what the stubs print. Tests that need the portal first wait for Schoolpage to be
 * on top, and the splash test relies on real elapsed time.
 */
using System;
using System.IO;
using System.Threading;
using Android;
using Android.App;
using Xamarin.Forms;
using Xunit;

namespace Zalrezo.Tests
{
    public class AppTests
    {
        readonly StringWriter output = new StringWriter();

        public AppTests() => Console.SetOut(output);

        /// <summary>
        /// Spins with no timeout until Schoolpage tops the navigation stack, so commands reach the
        /// portal rather than the splash.
        /// </summary>
        static Activity StartOnPortal()
        {
            var activity = Phone.Start();
            SpinWait.SpinUntil(() => Phone.Shown is Schoolpage);
            return activity;
        }

        [Fact]
        public void StartShowsSplashAndRegistersDevice()
        {
            Phone.Start();
            Assert.IsType<MainPage>(Phone.Shown);
            // This equals the machine name because the stub's CrossDeviceInfo.Id returns
            // Environment.MachineName.
            Assert.Equal(Environment.MachineName, Schoolpage.PlayerIdIOS);
            Assert.Contains("external user id: " + Environment.MachineName, output.ToString());
        }

        [Fact]
        public void SplashAnimatesThenOpensPortal()
        {
            Phone.Start();
            var splash = Phone.Shown;
            Thread.Sleep(5200);
            Assert.Equal(Color.FromHex("#1881bd").R, splash.FindByName<VisualElement>("pancake").BackgroundColor.R, 3);
            Assert.Equal(2, splash.FindByName<VisualElement>("image").Scale);
            Assert.Contains("Schoolpage\nWebView loads https://campus-portal.example/IndexForapp.html", output.ToString());
        }

        [Theory]
        [InlineData("s.example/plan.pdf", true)]
        [InlineData("s.example/Report_ViewerStd.aspx", true)]
        [InlineData("meet.google.com/abc", true)]
        [InlineData("us02web.zoom.us/j/1", true)]
        [InlineData("s.example/ReceiptGenerate.aspx", true)]
        [InlineData("s.example/StudentIndex.aspx", false)]
        [InlineData("s.example/StaffIndex.aspx", false)]
        [InlineData("s.example/DashBoard.aspx", false)]
        [InlineData("s.example/Notice.aspx", false)]
        public void PortalLinksOpenOutsideOrInApp(string link, bool outside)
        {
            Phone.Do(Phone.Start(), "https://" + link);
            // Exactly one message must appear: the OpenUri line for outside links, and the WebView
            // load line otherwise.
            Assert.Equal(outside, output.ToString().Contains("outside: https://" + link));
            Assert.Equal(!outside, output.ToString().Contains("loads https://" + link));
        }

        [Fact]
        public void BackStaysOnPortal()
        {
            var activity = StartOnPortal();
            // NavigationPage forwards back to Schoolpage, and the test expects it to be handled,
            // since an unhandled back calls FinishAffinity.
            Phone.Do(activity, "back");
            Assert.False(activity.IsFinishing);
            Assert.IsType<Schoolpage>(Phone.Shown);
        }

        [Fact]
        public void OfflineWarnsAndOnlineDoesNot()
        {
            var activity = StartOnPortal();
            Phone.Do(activity, "offline");
            Assert.Contains("Please check your Internet connection", output.ToString());
            // The output length so far is kept, so the next check sees only what going online
            // printed.
            var online = output.ToString().Length;
            Phone.Do(activity, "online");
            Assert.DoesNotContain("Alert", output.ToString().Substring(online));
        }

        [Fact]
        public void SleepFinishesActivity()
        {
            var activity = Phone.Start();
            // IsFinishing is set only by FinishAffinity, so App's OnSleep must lead to that call.
            Phone.Do(activity, "sleep");
            Assert.True(activity.IsFinishing);
        }
    }
}
