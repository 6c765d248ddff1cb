/*
 * Re-encodes image bytes as JPEG at the bitmap's own size. If the decoded bitmap exceeds
 * Settings.ImageMaxSize, quality drops in steps of 2 until the encoded bytes fit. On any error the
 * exception is stored and logged, and null is returned.
 */
using System;
using Android.Graphics;
using Android.Widget;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Droid.Services;
using IxraTia.Sante.Services.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(ImageService))]

namespace IxraTia.Sante.Droid.Services
{
    public class ImageService : IxraTia.Sante.Services.Interfaces.IImageService
    {
        /// <summary>
        /// The resize image.
        /// </summary>
        /// <param name="bytes">
        /// The bytes.
        /// </param>
        /// <returns>
        /// The <see cref="byte"/> array.
        /// </returns>
        public byte[] ResizeImage(byte[] bytes)
        {
            try
            {
                Bitmap bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                int width = bitmap.Width;
                int height = bitmap.Height;
                // Scaling to the same width and height gives a copy with unchanged dimensions.
                Bitmap newBitmap = Bitmap.CreateScaledBitmap(bitmap, width, height, false);
                
                // Compress image
                int quality = 100;
                byte[] newData = new byte[0];
                int sizeImage = newBitmap.AllocationByteCount;
                // This first test uses the decoded bitmap's memory size, not the encoded size; a
                // bitmap under the limit is encoded once at quality 100.
                if (newBitmap.AllocationByteCount > Settings.ImageMaxSize)
                {
                    // Quality runs 98, 96, and so on. The loop stops once the JPEG fits or quality
                    // reaches 0, and it keeps the last result even if that is still too big.
                    while (sizeImage > Settings.ImageMaxSize && quality > 0)
                    {
                        quality = quality - 2;
                        using (var stream = new System.IO.MemoryStream())
                        {
                            newBitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
                            newData = stream.ToArray();
                            sizeImage = newData.Length;
                        }
                    }
                }
                else
                {
                    using (var stream = new System.IO.MemoryStream())
                    {
                        newBitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
                        newData = stream.ToArray();
                    }
                }

                // Recycle frees both bitmaps' pixel memory before the bytes are returned.
                bitmap.Recycle();
                newBitmap.Recycle();
                return newData;
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                DependencyService.Get<ILoggerService>().Error(null, ex);
            }

            return null;
        }
    }
}
