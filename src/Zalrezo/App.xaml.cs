/*
 * Starts the app: stores the device id in Schoolpage.PlayerIdIOS, shows MainPage inside a
 * NavigationPage, then sets up OneSignal push, asks the user for permission and registers the same
 * device id as the OneSignal external user id.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.DeviceInfo;
using OneSignalSDK.Xamarin;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace Zalrezo
{
    /// <summary>
    /// Platform projects supply this through DependencyService, and OnSleep uses it to end the app.
    /// </summary>
    internal interface ICloseApplication
    {
        void closeApplication();
    }
    public partial class App : Application
    {
       public App()
        {
            InitializeComponent();

            getID(CrossDeviceInfo.Current.Id, "");

            MainPage = new NavigationPage(new MainPage());
            
            OneSignal.Default.Initialize("YOUR_ONESIGNAL_APP_ID");
            OneSignal.Default.PromptForPushNotificationsWithUserResponse();
            OneSignal.Default.SetExternalUserId(CrossDeviceInfo.Current.Id);
        }

        private void getID(string playerID, string pushToken)
        {
            Schoolpage.PlayerIdIOS = playerID;
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
            Device.BeginInvokeOnMainThread(() =>
            {
                // Get returns null when no platform has registered an implementation, so the call
                // is skipped and the app just sleeps.
                var service = DependencyService.Get<ICloseApplication>();
                service?.closeApplication();
            });
        }

        protected override void OnResume()
        {
        }
    }
}
