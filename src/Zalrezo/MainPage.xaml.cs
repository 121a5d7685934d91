/*
 * Splash page that fades the pancake background colour and doubles the image scale over five
 * seconds, then opens Schoolpage two seconds after it appears.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Zalrezo
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        
        public MainPage()
        {
            InitializeComponent();
            pancake.ColorTo(Color.FromHex("#b5ac49"), Color.FromHex("#1881bd"), c => pancake.BackgroundColor = c, 5000, Easing.Linear);

            //Animation
            var imageAnimation = new Animation(v => image.Scale = v, 1, 2);
            imageAnimation.Commit(this, "ScaleIt",
                rate: 16,
                length: 5000,
                easing: Easing.Linear,
                finished: (v, c) => image.Scale = 2,
                repeat: () => false);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await Task.Delay(2000);
            
            // Schoolpage is pushed over the splash page, so both five-second animations are still
            // running when it appears.
            await Navigation.PushAsync(new Schoolpage());
        }
    }
}
