// Stands in for Xamarin.Forms, its XAML loader, PancakeView, Xam.Plugin.DeviceInfo, Xam.Plugin.Connectivity and OneSignalSDK.Xamarin.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Plugin.Connectivity.Abstractions;

namespace Xamarin.Forms
{
    public class Element
    {
        public Dictionary<string, object> Names { get; } = new Dictionary<string, object>();

        public T FindByName<T>(string name) => (T)Names[name];
    }

    public class Application : Element
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }

        public Page MainPage { get; set; }

        protected virtual void OnStart() { }

        protected virtual void OnSleep() { }

        protected virtual void OnResume() { }

        public void SendStart() => OnStart();

        public void SendSleep() => OnSleep();
    }

    public class VisualElement : Element
    {
        readonly HashSet<string> running = new HashSet<string>();

        public Color BackgroundColor { get; set; }

        public double Scale { get; set; } = 1;

        /// <summary>
        /// Easing is ignored here, and frames are timed by Task.Delay instead of the Forms ticker.
        /// The finished callback gets true as its second argument only when AbortAnimation removed
        /// the name first.
        /// </summary>
        public async void Animate<T>(string name, Func<double, T> transform, Action<T> callback, uint rate, uint length, Easing easing, Action<T, bool> finished)
        {
            running.Add(name);
            var clock = Stopwatch.StartNew();
            double step = 0;
            while (step < 1 && running.Contains(name))
            {
                await Task.Delay((int)rate);
                callback(transform(step = Math.Min(1, clock.ElapsedMilliseconds / (double)length)));
            }
            finished(transform(step), !running.Remove(name));
        }

        public void AbortAnimation(string name) => running.Remove(name);
    }

    public class Page : VisualElement
    {
        public NavigationPage Navigation { get; internal set; }

        protected virtual void OnAppearing() { }

        protected virtual bool OnBackButtonPressed() => false;

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        /// <summary>
        /// This prints and completes at once, whereas Forms shows a dialog whose task completes
        /// when it is dismissed.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Console.WriteLine($"Alert {title}: {message} [{cancel}]");
            return Task.CompletedTask;
        }

        public virtual void Show()
        {
            Console.WriteLine("Shows " + GetType().Name);
            foreach (var webView in Names.Values.OfType<WebView>())
                webView.Load(webView.Source);
            OnAppearing();
        }
    }

    public class ContentPage : Page { }

    public class NavigationPage : Page
    {
        readonly List<Page> stack = new List<Page>();

        public NavigationPage(Page root)
        {
            stack.Add(root);
            root.Navigation = this;
        }

        public Page CurrentPage => stack[stack.Count - 1];

        public Task PushAsync(Page page)
        {
            stack.Add(page);
            page.Show();
            return Task.CompletedTask;
        }

        public override void Show() => CurrentPage.Show();

        /// <summary>
        /// This only forwards to the top page, whereas Forms also pops the top page when that page
        /// doesn't handle back and more than one page is stacked.
        /// </summary>
        protected override bool OnBackButtonPressed() => CurrentPage.SendBackButtonPressed();
    }

    public class Image : VisualElement { }

    public class WebView : VisualElement
    {
        public string Source { get; set; }

        public event EventHandler<WebNavigatingEventArgs> Navigating;

        public void Load(string url)
        {
            var navigating = new WebNavigatingEventArgs { Url = url };
            Navigating?.Invoke(this, navigating);
            if (!navigating.Cancel)
                Console.WriteLine("WebView loads " + url);
        }
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public string Url { get; set; }

        public bool Cancel { get; set; }
    }

    public struct Color
    {
        public double R, G, B, A;

        public static Color FromRgba(double r, double g, double b, double a) => new Color { R = r, G = g, B = b, A = a };

        public static Color FromHex(string hex)
        {
            // Only the #RRGGBB form is read, so #1881bd gives R = 24/255 ≈ 0.094; Forms also
            // parses three-, four- and eight-digit forms.
            var rgb = Convert.ToInt32(hex.Substring(1), 16);
            return FromRgba((rgb >> 16) / 255.0, (rgb >> 8 & 255) / 255.0, (rgb & 255) / 255.0, 1);
        }
    }

    public class Easing
    {
        public static readonly Easing Linear = new Easing();
    }

    public class Animation
    {
        readonly Action<double> callback;
        readonly Func<double, double> transform;

        public Animation(Action<double> callback, double start, double end)
        {
            this.callback = callback;
            transform = step => start + step * (end - start);
        }

        /// <summary>
        /// repeat is never called, so nothing restarts as it would in Forms.
        /// </summary>
        public void Commit(VisualElement owner, string name, uint rate, uint length, Easing easing, Action<double, bool> finished, Func<bool> repeat) =>
            owner.Animate(name, transform, callback, rate, length, easing, finished);
    }

    public static class Device
    {
        public static void OpenUri(Uri uri) => Console.WriteLine("Opens outside: " + uri);

        /// <summary>
        /// This runs the action at once on the calling thread, where Forms queues it to the UI
        /// thread.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    public static class DependencyService
    {
        static readonly List<object> services = new List<object>();

        public static void Register<T>() where T : new() => services.Add(new T());

        public static T Get<T>() => services.OfType<T>().FirstOrDefault();
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Compile }

    public class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions options) { }
    }

    public static class Extensions
    {
        /// <summary>
        /// Unlike the Forms loader, attribute values are not converted, only types from this stub's
        /// assembly are built, and built elements aren't attached to a parent.
        /// </summary>
        public static void LoadFromXaml(this Element view, Type callingType)
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2009/xaml";
            var root = XDocument.Load(callingType.Assembly.GetManifestResourceStream(callingType.FullName + ".xaml")).Root;
            foreach (var element in root.DescendantsAndSelf())
            {
                var space = element.Name.NamespaceName;
                var type = typeof(Element).Assembly.GetType((space.StartsWith("clr-namespace:") ? space.Substring(14).Split(';')[0] : "Xamarin.Forms") + "." + element.Name.LocalName);
                var item = element == root ? view : type == null ? null : Activator.CreateInstance(type);
                if (item == null)
                    continue;
                foreach (var attribute in element.Attributes())
                {
                    var handler = item.GetType().GetEvent(attribute.Name.LocalName);
                    if (attribute.Name == x + "Name")
                        view.Names[attribute.Value] = item;
                    else if (handler != null)
                        handler.AddEventHandler(item, Delegate.CreateDelegate(handler.EventHandlerType, view, attribute.Value));
                    else
                        item.GetType().GetProperty(attribute.Name.LocalName)?.SetValue(item, attribute.Value);
                }
            }
        }
    }
}

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : VisualElement { }
}

namespace Plugin.DeviceInfo
{
    public class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        public string Id => Environment.MachineName;
    }
}

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        bool connected = true;

        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        public bool IsConnected
        {
            set
            {
                if (connected != value)
                    ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = connected = value });
            }
        }
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }
}

namespace OneSignalSDK.Xamarin
{
    public class OneSignal
    {
        public static OneSignal Default { get; } = new OneSignal();

        public void Initialize(string appId) => Console.WriteLine("OneSignal app id: " + appId);

        public void PromptForPushNotificationsWithUserResponse() => Console.WriteLine("OneSignal asks for push permission");

        public void SetExternalUserId(string id) => Console.WriteLine("OneSignal external user id: " + id);
    }
}
