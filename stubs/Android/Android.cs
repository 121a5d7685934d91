// Stands in for Mono.Android, Xamarin.Forms.Platform.Android and the phone, which reads the user's actions from standard input.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace Android
{
    public static class Phone
    {
        public static Page Shown => ((NavigationPage)Application.Current.MainPage).CurrentPage;

        public static Activity Start()
        {
            var launcher = Assembly.GetExecutingAssembly().GetTypes().First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return ((Activity)Activator.CreateInstance(launcher)).Create();
        }

        public static void Do(Activity activity, string line)
        {
            if (line == "back")
            {
                if (!Application.Current.MainPage.SendBackButtonPressed())
                    activity.FinishAffinity();
            }
            else if (line == "offline" || line == "online")
                CrossConnectivity.Current.IsConnected = line == "online";
            else if (line == "sleep")
                Application.Current.SendSleep();
            else
            {
                WebView webView = null;
                SpinWait.SpinUntil(() => (webView = Shown.Names.Values.OfType<WebView>().FirstOrDefault()) != null);
                webView.Load(line);
            }
        }

        static void Main()
        {
            var activity = Start();
            string line;
            while (!activity.IsFinishing && (line = Console.ReadLine()) != null)
                Do(activity, line);
        }
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        internal Activity Create()
        {
            OnCreate(null);
            return this;
        }

        /// <summary>
        /// This only sets IsFinishing and prints the class name, whereas Android also closes this
        /// activity and those below it in its task that share its affinity.
        /// </summary>
        public void FinishAffinity()
        {
            IsFinishing = true;
            Console.WriteLine(GetType().Name + " finished");
        }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Activity Context { get; private set; }

        /// <summary>
        /// This only stores the activity as Context; the real Forms.Init also sets up the platform.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) => Context = activity;
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        protected void LoadApplication(Application application)
        {
            application.SendStart();
            application.MainPage.Show();
        }
    }
}
