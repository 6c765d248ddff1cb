/*
 * Prints an existing file by passing its bytes unchanged to the Android print framework. The
 * adapter is built with a file path. OnLayout reports a document named after that path, and
 * OnWrite then streams the file into the descriptor the framework supplies.
 */
using Android.Content;

namespace IxraTia.Sante.Droid.Adapters
{
    using Android.OS;
    using Android.Print;
    using System;
    using Java.IO;
    using Java.Lang;

    class CustomPrintDocumentAdapter : PrintDocumentAdapter
    {
        internal string FileToPrint { get; set; }
        internal CustomPrintDocumentAdapter(string filePath)
        {
            this.FileToPrint = filePath;
        }

        public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
        {
            // A cancelled layout reports cancellation and builds no document info.
            if (cancellationSignal.IsCanceled)
            {
                callback.OnLayoutCancelled();
            }
            else
            {
                PrintDocumentInfo info = new PrintDocumentInfo.Builder(this.FileToPrint).SetContentType(PrintContentType.Document).Build();
                // Passing true marks the layout as changed.
                callback.OnLayoutFinished(info, true);
            }
        }

        public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback)
        {
            InputStream input = null;
            OutputStream output = null;

            try
            {
                input = new FileInputStream(this.FileToPrint);
                output = new FileOutputStream(destination.FileDescriptor);
                byte[] buf = new byte[1024];
                int bytesRead;

                // Copies 1024 bytes at a time until Read returns a non-positive count at end of
                // stream.
                while ((bytesRead = input.Read(buf)) > 0)
                {
                    output.Write(buf, 0, bytesRead);
                }

                // All pages are reported as written; the requested page ranges are not read.
                callback.OnWriteFinished(new PageRange[] { PageRange.AllPages });
            }
            catch (FileNotFoundException e)
            {
                // A missing file and any other error both end the write, with the exception
                // message as the failure reason.
                callback.OnWriteFailed(e.Message);
            }
            catch (System.Exception e)
            {
                callback.OnWriteFailed(e.Message);
            }
            finally
            {
                try
                {
                    input?.Close();
                    output?.Close();
                }
                catch (IOException e)
                {
                    e.PrintStackTrace();
                }
            }
        }
    }
}
