// Stand-in for Android.Print (Mono.Android): the print system. PrintManager.Print runs the app's document
// adapter as Android's print spooler does (layout, then write into the job's file) and records the job: the
// document goes to the phone's data folder under print/ and the phone shows the job, or that its writing failed.
using System.IO;
using Android.OS;
using Xamarin.Essentials;

namespace Android.Print
{
    public abstract class PrintDocumentAdapter : Java.Lang.Object
    {
        public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);

        public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);

        public class LayoutResultCallback : Java.Lang.Object
        {
            internal PrintDocumentInfo Info { get; private set; }

            public virtual void OnLayoutFinished(PrintDocumentInfo info, bool changed) => Info = info;

            public virtual void OnLayoutCancelled()
            {
            }
        }

        public class WriteResultCallback : Java.Lang.Object
        {
            internal PageRange[] Pages { get; private set; }

            internal string Error { get; private set; }

            public virtual void OnWriteFinished(PageRange[] pages) => Pages = pages;

            public void OnWriteFailed(string error) => Error = error;
        }
    }

    public sealed class PrintAttributes : Java.Lang.Object
    {
    }

    public enum PrintContentType
    {
        Unknown = -1,
        Document = 0,
        Photo = 1,
    }

    public sealed class PrintDocumentInfo : Java.Lang.Object
    {
        private PrintDocumentInfo(string name, PrintContentType contentType)
        {
            Name = name;
            ContentType = contentType;
        }

        public string Name { get; }

        public PrintContentType ContentType { get; }

        public sealed class Builder : Java.Lang.Object
        {
            private readonly string _name;
            private PrintContentType _contentType = PrintContentType.Unknown;

            public Builder(string name)
            {
                _name = name;
            }

            public Builder SetContentType(PrintContentType type)
            {
                _contentType = type;
                return this;
            }

            public PrintDocumentInfo Build() => new PrintDocumentInfo(_name, _contentType);
        }
    }

    public sealed class PageRange : Java.Lang.Object
    {
        private PageRange(int start, int end)
        {
            Start = start;
            End = end;
        }

        public static PageRange AllPages { get; } = new PageRange(0, int.MaxValue);

        public int Start { get; }

        public int End { get; }
    }

    public sealed class PrintJob : Java.Lang.Object
    {
        internal PrintJob(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public sealed class PrintManager : Java.Lang.Object
    {
        /// <summary>Lays out and writes the document into print/&lt;job name&gt;.pdf; null when the adapter gave nothing.</summary>
        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes)
        {
            // Android's print call returns at once, and the print spooler calls the adapter later.
            // This stub instead runs OnLayout and then OnWrite on the caller's thread before
            // returning. It passes a single AllPages range and never cancels this signal.
            var cancel = new CancellationSignal();
            var layout = new PrintDocumentAdapter.LayoutResultCallback();
            documentAdapter.OnLayout(null, attributes ?? new PrintAttributes(), cancel, layout, new Bundle());
            if (layout.Info == null)
                return null;
            var file = Path.Combine(StandInDevice.DataDirectory, "print", printJobName + ".pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var write = new PrintDocumentAdapter.WriteResultCallback();
            documentAdapter.OnWrite(new[] { PageRange.AllPages }, new ParcelFileDescriptor(file), cancel, write);
            if (write.Error != null)
                StandInDevice.Show("Print", printJobName + ": failed, " + write.Error);
            if (write.Pages == null)
                return null;
            StandInDevice.Show("Print", printJobName + " (" + layout.Info.Name + "): " + new FileInfo(file).Length + " bytes printed");
            return new PrintJob(printJobName);
        }
    }
}
