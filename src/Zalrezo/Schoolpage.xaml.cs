/*
 * Page that hosts the school portal WebView. It warns the user when the connection drops.
 * Documents, images, reports, receipts and Google Meet or Zoom links go to the device's external
 * handler instead of the WebView, while portal login and dashboard pages load inline. The back
 * button is swallowed so the page stays on screen.
 */
using System;
using System.Net.Mail;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity.Abstractions;
using Plugin.Connectivity;

namespace Zalrezo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Schoolpage : ContentPage
    {
        /// <summary>
        /// Set from App before MainPage is built, and holds the device id.
        /// </summary>
        public static string PlayerIdIOS;
        
        public static int IsAppStart;

        public static string FilePath;

        public static Action BackPressed;

        public Schoolpage()
        {
            InitializeComponent();
            // Each new instance of the page adds its own handler to the shared connectivity
            // object.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
        }

        async void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only losing the connection shows an alert; regaining it is silent.
            if (!e.IsConnected)
            {
                
                await DisplayAlert("Warning Message", "Please check your Internet connection", "OK");
               
            }
        }

      

        protected void WebOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            //Documents and images open externally
            if (e.Url.Contains(".pdf") || e.Url.Contains(".xls") || e.Url.Contains(".xlsx") || e.Url.Contains(".doc") || e.Url.Contains(".docx") || e.Url.Contains(".jpg") || e.Url.Contains(".jpeg") || e.Url.Contains(".png") || e.Url.Contains(".gif") || e.Url.Contains(".ppt") || e.Url.Contains(".pptx"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
                return;
            }
            //Report viewer
            if (e.Url.Contains("Report_ViewerStd.aspx"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
                return;
            }
            //google meet
            if (e.Url.Contains("meet.google.com/"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
                return;
            }
            //Zoom Class
            if (e.Url.Contains("us02web.zoom.us/j/"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
                return;
            }
            //Fee receipt
            if (e.Url.Contains("ReceiptGenerate.aspx"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
                return;
            }


            //parent and student login 
            if (e.Url.Contains("StudentIndex.aspx"))
            {
                // Like the two branches below, this returns without setting Cancel, so the page
                // still loads inside the WebView.
                string RegistrationNumber_String = e.Url.Replace("https://www.campus-portal.example/School/Student/StudentIndex.aspx", "").Replace("https://campus-portal.example/School/Student/StudentIndex.aspx", "").Replace("?Stdregno=", "");
                return;
            }
            //Staff login
            if (e.Url.Contains("StaffIndex.aspx"))
            {
                string LoginSucceed_String = e.Url.Replace("https://www.campus-portal.example/School/Staff/StaffIndex.aspx", "").Replace("https://campus-portal.example/School/Staff/StaffIndex.aspx", "");
                return;
            }

            //Dashboard
            if (e.Url.Contains("DashBoard.aspx"))
            {
                string MainPage_String = e.Url.Replace("https://www.campus-portal.example/School/PageContent/DashBoard.aspx", "").Replace("https://campus-portal.example/School/PageContent/DashBoard.aspx", "");
                return;
            }

        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            // Returning true marks the back press as handled, so the navigation stack is not
            // popped back to the splash page.
            return true;
        }
    }
}
