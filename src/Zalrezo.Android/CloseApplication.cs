/*
 * Closes the app by calling FinishAffinity on the activity Forms holds as its context.
 */
using Android.App;
using Xamarin.Forms;

namespace Zalrezo.Droid
{
    public class CloseApplication : ICloseApplication
    {
        public void closeApplication()
        {
            ((Activity)Forms.Context).FinishAffinity();
        }
    }
}
