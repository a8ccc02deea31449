/*
 * Builds the back-arrow drawable tinted in a color chosen by the caller.
 */
using AndroidX.Core.Content;
using Android.Content;
using Android.Graphics.Drawables;

namespace SyraVex.Droid.Widget
{
    public static class ArrowBackIconGenerator
    {
        public static Drawable GetArrowIcon(Context context, int color)
        {
            var drawableArrowIcon = ContextCompat.GetDrawable(context, Resource.Drawable.ic_arrow_back_white_24dp);
            // color is a color resource id resolved through ContextCompat.GetColor. SrcIn keeps
            // the arrow's shape and alpha and replaces its pixels with that color.
            drawableArrowIcon.SetColorFilter(new Android.Graphics.Color(ContextCompat.GetColor(context, color)), Android.Graphics.PorterDuff.Mode.SrcIn);

            return drawableArrowIcon;
        }
    }
}
