// Stand-in for Android.Graphics.Bitmap and BitmapFactory (Mono.Android): images decoded, scaled and compressed
// by Skia through SkiaSharp, as Android's own Bitmap is.
using System;
using System.IO;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private SKBitmap _pixels;

        internal Bitmap(SKBitmap pixels)
        {
            _pixels = pixels;
        }

        public int Width => _pixels.Width;

        public int Height => _pixels.Height;

        /// <summary>The bytes the pixels take in memory.</summary>
        public int AllocationByteCount => _pixels.ByteCount;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src._pixels.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : new SKSamplingOptions(SKFilterMode.Nearest)));

        /// <summary>Writes the image in the format at the quality (0-100) to the stream.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (quality < 0 || quality > 100)
                throw new ArgumentException("quality must be 0..100");
            using (var image = SKImage.FromBitmap(_pixels))
            using (var data = image.Encode(format.Format, quality))
                data.SaveTo(stream);
            return true;
        }

        public void Recycle()
        {
            _pixels.Dispose();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat(SKEncodedImageFormat format)
            {
                Format = format;
            }

            public static CompressFormat Jpeg { get; } = new CompressFormat(SKEncodedImageFormat.Jpeg);

            internal SKEncodedImageFormat Format { get; }
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The image in the bytes; null when they are not an image.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var pixels = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return pixels == null ? null : new Bitmap(pixels);
        }

        public static Bitmap DecodeResource(Resources res, int id)
        {
            using (var file = Resources.Open(id))
            using (var bytes = new MemoryStream())
            {
                file.CopyTo(bytes);
                return DecodeByteArray(bytes.ToArray(), 0, (int)bytes.Length);
            }
        }
    }
}
