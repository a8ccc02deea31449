// Stand-in for Android.Graphics, Android.Graphics.Drawables and Android.Util.Base64 of Mono.Android:
// bitmaps decoded, scaled and compressed with ImageSharp (fully managed), drawables, colours.
using System;
using System.IO;
using System.Text;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// The colour value is discarded, whereas an Android Color keeps it.
        /// </summary>
        public Color(int argb)
        {
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            SrcIn
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal float ScaleX { get; private set; } = 1;

        internal float ScaleY { get; private set; } = 1;

        public bool PostScale(float sx, float sy)
        {
            ScaleX *= sx;
            ScaleY *= sy;
            return true;
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly Image<Rgba32> image;

        private Bitmap(Image<Rgba32> image)
        {
            this.image = image;
        }

        public enum CompressFormat
        {
            Png
        }

        public bool IsRecycled { get; private set; }

        public int Width => image.Width;

        public int Height => image.Height;

        internal static Bitmap Decode(string path)
        {
            return new Bitmap(Image.Load<Rgba32>(path));
        }

        /// <summary>
        /// The filter flag is ignored here, unlike Android, which uses it to choose smoothing when
        /// scaling.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var scaledWidth = Math.Max(1, (int)Math.Round(width * m.ScaleX));
            var scaledHeight = Math.Max(1, (int)Math.Round(height * m.ScaleY));
            return new Bitmap(source.image.Clone(context => context.Crop(new Rectangle(x, y, width, height)).Resize(scaledWidth, scaledHeight)));
        }

        /// <summary>
        /// Config and isMutable are ignored, and the copy is a plain clone.
        /// </summary>
        public Bitmap Copy(Config config, bool isMutable)
        {
            return new Bitmap(image.Clone());
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            image.SaveAsPng(stream);
            return true;
        }

        public void Recycle()
        {
            IsRecycled = true;
            image.Dispose();
        }

        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// Empty in this stub, while Android tints the drawable with the colour.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class BitmapDrawable : Drawable
    {
        internal BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}

namespace Android.Util
{
    [Flags]
    public enum Base64Flags
    {
        Default = 0
    }

    public static class Base64
    {
        /// <summary>Android's DEFAULT encoding: lines of 76 characters, each ended by a line feed.</summary>
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            var encoded = Convert.ToBase64String(input);
            var text = new StringBuilder(encoded.Length + encoded.Length / 76 + 1);
            for (var start = 0; start < encoded.Length; start += 76)
            {
                text.Append(encoded, start, Math.Min(76, encoded.Length - start)).Append('\n');
            }
            return text.ToString();
        }
    }
}
