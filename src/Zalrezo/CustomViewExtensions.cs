/*
 * Animates a colour on a VisualElement by blending each RGBA channel and passing each frame's
 * colour to a callback. The Xamarin.Forms animation is wrapped in a Task that completes when the
 * animation ends.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
namespace Zalrezo
{
    public static class CustomViewExtensions
    {
        public static Task<bool> ColorTo(this VisualElement self, Color fromColor, Color toColor, Action<Color> callback, uint length = 250, Easing easing = null)
        {
            // Linear blend per channel: with R going from 0.2 to 0.6, t = 0.5 gives 0.2 + 0.5 ×
            // 0.4 = 0.4.
            Func<double, Color> transform = (t) =>
              Color.FromRgba(fromColor.R + t * (toColor.R - fromColor.R),
                             fromColor.G + t * (toColor.G - fromColor.G),
                             fromColor.B + t * (toColor.B - fromColor.B),
                             fromColor.A + t * (toColor.A - fromColor.A));
            return ColorAnimation(self, "ColorTo", transform, callback, length, easing);
        }

        public static void CancelAnimation(this VisualElement self)
        {
            // This must use the same name that ColorTo registers, or the abort will not find the
            // running animation.
            self.AbortAnimation("ColorTo");
        }

        static Task<bool> ColorAnimation(VisualElement element, string name, Func<double, Color> transform, Action<Color> callback, uint length, Easing easing)
        {
            easing = easing ?? Easing.Linear;
            var taskCompletionSource = new TaskCompletionSource<bool>();

            // Draws a frame every 16 ms. The finished flag c is true when the animation is
            // aborted, so the Task yields true after CancelAnimation.
            element.Animate<Color>(name, transform, callback, 16u, length, easing, (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }
    }
}
