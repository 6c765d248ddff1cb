/*
 * Copies a document stream into a file in the app's personal folder, then passes that file path to
 * Android's print manager through a custom print adapter.
 */
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Print;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using IxraTia.Sante.Droid.Adapters;
using Java.Lang;
using Xamarin.Essentials;
using Debug = System.Diagnostics.Debug;

[assembly: Xamarin.Forms.Dependency(typeof(IxraTia.Sante.Droid.Services.PrintService))]

namespace IxraTia.Sante.Droid.Services
{
    public class PrintService : IxraTia.Sante.Services.Interfaces.IPrintService
    {
        /// <summary>
        /// The print.
        /// </summary>
        /// <param name="inputStream">
        /// The input stream.
        /// </param>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        public void Print(Stream inputStream, string fileName)
        {
            if (inputStream.CanSeek)
            {
                // Rewinds seekable streams so the whole content is copied; a stream that cannot
                // seek is copied from its current position.
                inputStream.Position = 0;
            }

            string filePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), fileName);
            // File.Create replaces any earlier file with the same name.
            using (var outStream = File.Create(filePath))
            {
                inputStream.CopyTo(outStream);
            }

            var printManager = (PrintManager)Xamarin.Essentials.Platform.CurrentActivity.GetSystemService(Context.PrintService);
            var printAdapter = new CustomPrintDocumentAdapter(filePath);

            // The file name also serves as the print job name; the null attributes leave the
            // defaults to the system print dialog.
            printManager.Print(fileName, printAdapter, null);
        }
    }
}
