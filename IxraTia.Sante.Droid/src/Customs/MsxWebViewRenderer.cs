/*
 * Hosts the app's Xamarin.Forms web view on Android and extends it in three ways. On element
 * change the renderer enables JavaScript, DOM storage, file access and third-party cookies. It
 * then installs a chrome client for page file uploads and a web view client that wraps Xamarin's
 * own internal client, obtained by reflection. The web view client copies stored login tokens into
 * sessionStorage when a page on the configured MSX host starts loading. Downloads of base64 data
 * URLs are decoded and saved to the device Downloads folder, with a toast in French or English
 * depending on the saved language preference.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Print;
using Android.Provider;
using Android.Webkit;
using Android.Widget;
using AndroidX.Core.Content;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Droid.Adapters;
using IxraTia.Sante.Properties;
using Java.Interop;
using Java.IO;
using Java.Lang;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;
using Exception = System.Exception;

[assembly: Xamarin.Forms.ExportRenderer(typeof(IxraTia.Sante.Customs.MsxWebView), typeof(IxraTia.Sante.Droid.Customs.MsxWebViewRenderer))]

namespace IxraTia.Sante.Droid.Customs
{
    public class MsxWebViewRenderer : WebViewRenderer
    {
        #region  members

        #region Methods

        public MsxWebViewRenderer(Context context) : base(context) { }

        /// <summary>
        /// Creates the webView Client create the webview with file access 
        /// and for showing the third party login dialog
        /// </summary>
        /// <param name="e">The eventArgs.</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            // The base call must run first because it creates Control, which every following line
            // configures.
            base.OnElementChanged(e);
            CookieManager.Instance.SetAcceptThirdPartyCookies(this.Control, true);
            // This is null when the reflected Xamarin client type or constructor is not found;
            // MsxWebViewClient then skips forwarding.
            WebViewClient client = CreateXamarinWebViewClient();
            MsxWebViewClient msxClient = new MsxWebViewClient(this, client);
            Control.Settings.JavaScriptEnabled = true;
            Control.Settings.DomStorageEnabled = true;
            Control.Settings.AllowFileAccess = true;

            Control.Download += Control_Download;
            // The wrapper forwards page start and finish events to the Xamarin client created
            // above.
            Control.SetWebViewClient(msxClient);
            Control.SetWebChromeClient(new MsxChromeClient(Context));
            // Clears the download flag for a newly attached element.
            _isDownloading = false;
        }

        /// <summary>
        /// Set while a download is being handled; a Download event that arrives while it is set
        /// returns without saving anything.
        /// </summary>
        private bool _isDownloading;
        private async void Control_Download(object sender, DownloadEventArgs e)
        {
            try
            {
                // Only data URLs shaped like
                // data:application/octet-stream;filename:NAME;base64,DATA are handled, since
                // splitting on ';' must give exactly three parts. Other URLs are ignored.
                if (!string.IsNullOrEmpty(e?.Url) && e.Url.StartsWith("data:application/octet-stream;") && e.Url.Split(';')?.Count() == 3)
                {
                    if (_isDownloading)
                        return;

                    _isDownloading = true;

                    var context = Application.Context;
                    // The middle part, lower-cased and stripped of 'filename:', becomes the file
                    // name; e.g. 'filename:Report.PDF' gives 'report.pdf'. Lower-casing runs
                    // first, so an upper-case prefix is stripped too.
                    var filename = e.Url.Split(';')[1].ToLower().Replace("filename:", string.Empty);
                    // The third part loses its 'base64,' marker, and '-' and '_' are mapped to '+'
                    // and '/' so the standard decoder accepts it. Malformed data throws and
                    // reaches the catch.
                    byte[] bytes = System.Convert.FromBase64String(e.Url.Split(';')[2].Replace("base64,", "")
                        .Replace('-', '+').Replace('_', '/')); // New base64 standard format


                    // From Android 10 the file is written into the app cache and then published
                    // through MediaStore.Downloads; older versions write straight into the public
                    // Downloads directory.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)  // Android 10
                    {
                        var directoryPath = FileSystem.CacheDirectory;
                        // CombineWithinDirectory throws for names that would leave the cache
                        // directory, such as '../x'.
                        var filePath = CombineWithinDirectory(directoryPath, filename);
                        System.IO.File.WriteAllBytes(filePath, bytes);
                        var tempFile = new Java.IO.File(filePath);
                        ContentValues contentDetails = new();
                        contentDetails.Put(MediaStore.MediaColumns.Title, filename);
                        // The MIME type is looked up from the lower-cased extension without its
                        // dot, e.g. 'pdf' for report.pdf.
                        contentDetails.Put(MediaStore.MediaColumns.MimeType, MimeTypeMap.Singleton.GetMimeTypeFromExtension(System.IO.Path.GetExtension(tempFile.Name).TrimStart('.').ToLower()));
                        contentDetails.Put(MediaStore.MediaColumns.Size, tempFile.Length());
                        // The display name is the file name without its extension, e.g. 'report'.
                        contentDetails.Put(MediaStore.MediaColumns.DisplayName, System.IO.Path.GetFileNameWithoutExtension(filename));

                        var resolver = context.ContentResolver;
                        // When Insert returns null, the error toast is shown instead of copying.
                        var uri = resolver.Insert(MediaStore.Downloads.ExternalContentUri, contentDetails);
                        if (uri != null)
                        {
                            using var input = System.IO.File.OpenRead(filePath);
                            // The cached copy is streamed into the new MediaStore entry; the
                            // cached file is not deleted here.
                            var output = resolver.OpenOutputStream(uri);
                            await input.CopyToAsync(output);
                            output.Close();
                            // The toast text depends on the 'language' preference: 'FRA' gives
                            // French, and anything else, including unset, gives English.
                            Toast.MakeText(context, Preferences.Get("language", string.Empty) == "FRA" ? "Fichier disponible dans le dossier Téléchargement" : "File available in Download folder", ToastLength.Long).Show();
                        }
                        else
                            Toast.MakeText(context, Preferences.Get("language", string.Empty) == "FRA" ? "Une erreur s'est produite lors du téléchargement" : "An error occurred while downloading", ToastLength.Long).Show();


                    }
                    else
                    {
                        System.IO.File.WriteAllBytes(CombineWithinDirectory(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath, filename), bytes);
                        Toast.MakeText(context, Preferences.Get("language", string.Empty) == "FRA" ? "Fichier disponible dans le dossier Téléchargement" : "File available in Download folder", ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, whether in decoding, the path check, file writing or the MediaStore
                // copy, ends in the same error toast.
                Toast.MakeText(Application.Context, Preferences.Get("language", string.Empty) == "FRA" ? "Une erreur s'est produite lors du téléchargement" : "An error occurred while downloading", ToastLength.Long).Show();
                return;
            }
            finally
            {
                _isDownloading = false;
            }
        }

        /// <summary>
        /// Joins a file name to a directory and returns the absolute path, throwing IOException
        /// unless the result lies strictly inside that directory. The base is normalised to end
        /// with one separator, so a sibling like '/data/cache2' fails the prefix test against
        /// '/data/cache/'. Example: '/data/cache' with 'a.pdf' gives '/data/cache/a.pdf'. With
        /// '../a.pdf' it resolves to '/data/a.pdf' and throws. An empty name resolves to the base
        /// itself and throws on the length check.
        /// </summary>
        private static string CombineWithinDirectory(string directoryPath, string filename)
        {
            var basePath = System.IO.Path.GetFullPath(directoryPath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            var fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, filename));
            if (!fullPath.StartsWith(basePath, StringComparison.Ordinal) || fullPath.Length == basePath.Length)
                throw new System.IO.IOException("Invalid file name");
            return fullPath;
        }

        #region Properties
        /// <summary>
        /// Both reflection results are cached lazily; a lookup that finds nothing stays null and is
        /// repeated on the next read.
        /// </summary>
        private Type _xamarinWebViewClientType;
        private ConstructorInfo _xamarinWebViewClientConstructorInfo;
        private Type XamarinWebViewClientType
        {
            get
            {
                if (_xamarinWebViewClientType == null)
                {
                    // Looks up the non-public nested class WebClient inside Xamarin's
                    // WebViewRenderer; the result is null if no such type exists.
                    _xamarinWebViewClientType = typeof(WebViewRenderer).GetNestedType("WebClient", BindingFlags.NonPublic);
                }
                return _xamarinWebViewClientType;
            }
        }
        private ConstructorInfo XamarinWebViewClientConstructorInfo
        {
            get
            {
                if (_xamarinWebViewClientConstructorInfo == null && XamarinWebViewClientType != null)
                {
                    // Requires a constructor taking a single WebViewRenderer; when the type is
                    // missing, no lookup is attempted and the value stays null.
                    _xamarinWebViewClientConstructorInfo = XamarinWebViewClientType.GetConstructor(new[] { typeof(WebViewRenderer) });
                }
                return _xamarinWebViewClientConstructorInfo;
            }
        }
        #endregion

        /// <summary>Create an instance of Xamarin default WebViewClient,
        /// to call methods Xamarin default behaviour can be used instead of overrides.</summary>
        /// <returns>An instance of <see cref="WebViewClient" />.</returns>
        private WebViewClient CreateXamarinWebViewClient()
        {
            // The new client receives this renderer as its constructor argument.
            if (XamarinWebViewClientConstructorInfo != null)
                return (WebViewClient)XamarinWebViewClientConstructorInfo.Invoke(new object[] { this });
            return null;
        }
        #endregion
        #endregion

        #region "Event Code"
        /// <summary>
        /// Shows a four-option dialog when a page asks for files and answers the page's file
        /// callback with the chosen URIs or with null.
        /// </summary>
        private class MsxChromeClient : WebChromeClient
        {
            #region "Variables"

            /// <summary>
            /// Holds the page callback between starting a picker activity and receiving its result.
            /// </summary>
            public IValueCallback mUploadMessage;
            /// <summary>
            /// The URI handed to the camera app as its output target; it is read back when request
            /// code 1 completes.
            /// </summary>
            private Android.Net.Uri _currentPhotoUri;
            private readonly Context activity;

            #endregion "Variables"

            #region "Public functions"
            public MsxChromeClient(Context context) : base()
            {
                // Set only if the context is a MainActivity; otherwise activity is null.
                activity = context as MainActivity;
            }

            /// <summary>
            /// Register_on activity result
            /// </summary>
            private void OnActivityResult(int requestCode, Result resultCode, Intent data)
            {
                // Receives the request code chosen in OnShowFileChooser: 1 for camera, 2 for
                // gallery, 3 for file picker. A non-OK result answers the page with null and
                // clears the stored callback.
                try
                {
                    if (resultCode != Result.Ok)
                    {
                        mUploadMessage.OnReceiveValue(null);
                        mUploadMessage = null;
                        return;
                    }

                    switch (requestCode)
                    {
                        case 1:
                            {
                                if (mUploadMessage != null)
                                {
                                    // The camera's result data is not read; the URI prepared
                                    // before launching the camera is returned as the single
                                    // selected file.
                                    var results = new[] { _currentPhotoUri };
                                    mUploadMessage.OnReceiveValue(results);
                                }
                            }
                            break;
                        case 2:
                            {
                                // ParseResult turns the returned intent into URIs; without data,
                                // the method returns without answering the callback.
                                if (mUploadMessage != null && data != null)
                                    mUploadMessage.OnReceiveValue(FileChooserParams.ParseResult((int)Result.Ok, data));
                                else
                                    return;
                            }
                            break;

                        case 3:
                            {
                                // resultCode is already known to be OK here, so this behaves like
                                // the gallery case.
                                if (mUploadMessage != null && data != null)
                                    mUploadMessage.OnReceiveValue(FileChooserParams.ParseResult((int)resultCode, data));
                                else
                                    return;
                            }
                            break;
                    }
                }
                catch (System.Exception)
                {
                    // On any exception a still-pending callback is answered with null before the
                    // error toast.
                    if (mUploadMessage != null)
                    {
                        mUploadMessage.OnReceiveValue(null);
                        mUploadMessage = null;
                    }

                    Toast.MakeText(Application.Context, Preferences.Get("language", string.Empty) == "FRA" ? "Une erreur s'est produite lors du chargement" : "An error occurred while uploading", ToastLength.Long).Show();
                }
            }

            /// <summary>
            /// Ons the show file chooser using the specified web view
            /// </summary>
            /// <param name="webView">The web view.</param>
            /// <param name="filePathCallback">The file path callback.</param>
            /// <param name="fileChooserParams">The file chooser params.</param>
            /// <returns>The result.</returns>
            public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
            {
                // Returning true tells the WebView that this client answers filePathCallback
                // itself, either by storing it for OnActivityResult or by calling it with null.
                try
                {
                    LocalizedResources Resources = new LocalizedResources(typeof(Properties.SanteResources), Constants.CultureInfo);
                    // The item order fixes the indexes tested below: 0 camera, 1 gallery, 2 files,
                    // 3 cancel.
                    string[] items = new string[] { Resources["BtnCamera"], Resources["BtnGallery"], Resources["BtnMyFiles"], Resources["BtnCancel"] };

                    using (AlertDialog.Builder dialog = new AlertDialog.Builder((MainActivity)activity))
                    {
                        dialog.SetItems(items, delegate (object d, DialogClickEventArgs args)
                        {
                            if (args.Which == 0)
                            {
                                mUploadMessage = filePathCallback;

                                try
                                {
                                    // Photos go to a QUALAREL folder under the public Pictures
                                    // directory, which is created when absent.
                                    File file = new File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "QUALAREL");

                                    if (!file.Exists())
                                    {
                                        file.Mkdir();
                                    }

                                    // The timestamp is only a prefix; CreateTempFile adds a unique
                                    // part, so two photos taken in the same second get different
                                    // names.
                                    File photoFile = File.CreateTempFile(DateTime.Now.ToString("yyyyMMddHHmmss"), ".jpg", file);

                                    // The file is shared through a FileProvider whose authority is
                                    // the package name plus '.fileprovider'; this URI is what the
                                    // camera app writes to.
                                    var photoUri = FileProvider.GetUriForFile(activity, activity.PackageName + ".fileprovider", photoFile);

                                    _currentPhotoUri = photoUri;

                                    Intent takePictureIntent = new Intent(MediaStore.ActionImageCapture);

                                    takePictureIntent.PutExtra(MediaStore.ExtraOutput, photoUri);

                                    // These flags let the camera app read and write the shared
                                    // URI.
                                    takePictureIntent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);

                                    ((MainActivity)activity).StartActivity(takePictureIntent, 1, OnActivityResult);
                                }
                                catch (Exception)
                                {
                                    // The photo file could not be made (the pictures folder may not
                                    // be writable): the page gets no file.
                                    mUploadMessage.OnReceiveValue(null);
                                    mUploadMessage = null;

                                    Toast.MakeText(Application.Context, Preferences.Get("language", string.Empty) == "FRA" ? "Une erreur s'est produite lors du chargement" : "An error occurred while uploading", ToastLength.Long).Show();
                                }
                            }
                            else if (args.Which == 1)
                            {
                                mUploadMessage = filePathCallback;

                                var imageIntent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);

                                imageIntent.SetType("image/*");

                                ((MainActivity)activity).StartActivity(Intent.CreateChooser(imageIntent, Resources["BtnGallery"]), 2, OnActivityResult);
                            }
                            else if (args.Which == 2)
                            {

                                mUploadMessage = filePathCallback;

                                // The intent is built from the page's own chooser parameters and
                                // limited to openable items.
                                Intent intentFolder = fileChooserParams.CreateIntent();

                                intentFolder.AddCategory(Intent.CategoryOpenable);

                                ((MainActivity)activity).StartActivity(intentFolder, 3, OnActivityResult);
                            }
                            else
                            {
                                // Cancel answers the page at once with no files.
                                mUploadMessage = filePathCallback;
                                mUploadMessage.OnReceiveValue(null);
                                mUploadMessage = null;
                            }
                        });
                        // Closed with back or a tap outside: the page gets no file, as with Cancel.
                        dialog.Show().CancelEvent += delegate { filePathCallback.OnReceiveValue(null); };
                    }

                    return true;
                }
                catch (Exception)
                {
                    // The parameter and the stored field are each answered with null if set and
                    // then cleared.
                    if (filePathCallback != null)
                    {
                        filePathCallback.OnReceiveValue(null);
                        filePathCallback = null;
                    }

                    if (mUploadMessage != null)
                    {
                        mUploadMessage.OnReceiveValue(null);
                        mUploadMessage = null;
                    }

                    Toast.MakeText(Application.Context, Preferences.Get("language", string.Empty) == "FRA" ? "Une erreur s'est produite lors du chargement" : "An error occurred while uploading", ToastLength.Long).Show();

                    return true;
                }

            }

            #endregion "Public functions"
        }

        /// <summary>
        /// Wraps the Xamarin client: it injects saved tokens on page start, then forwards page
        /// start and finish events to that client.
        /// </summary>
        private class MsxWebViewClient : WebViewClient
        {
            #region "Variables"

            /// <summary>
            /// The original client
            /// </summary>
            private readonly WebViewClient _originalClient;

            #endregion "Variables"

            #region "Public Functions"
            /// <param name="renderer">The renderer.</param>
            /// <param name="originalClient">The original client.</param>
            public MsxWebViewClient(MsxWebViewRenderer renderer, WebViewClient originalClient) : base()
            {
                _originalClient = originalClient;
            }
            public override void OnPageFinished(WebView view, string url)
            {
                if (_originalClient != null)
                    _originalClient?.OnPageFinished(view, url);
            }

            /// <summary>Specific to our app. Append on the previously saved tokens to the current session to prevent to relogin,
            /// on the secure mailbox's own pages only</summary>
            /// <param name="view">The view.</param>
            /// <param name="url">The URL.</param>
            /// <param name="favicon">The favicon.</param>
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                try
                {

                    // Only scheme, host and port are compared, so any path on the configured MSX
                    // host matches. An unparsable URL throws and is ignored by the empty catch.
                    if (new Uri(url).GetLeftPart(UriPartial.Authority) == new Uri(IxraTia.Sante.Commons.Settings.MSX).GetLeftPart(UriPartial.Authority))
                    {
                        var authService = Xamarin.Forms.DependencyService.Get<IxraTia.Sante.Services.Interfaces.IAuthService>();
                        // Backslashes are escaped before quotes so the backslashes added for
                        // quotes are not doubled; e.g. a token a'b becomes a\'b inside the
                        // single-quoted script string.
                        var jsSetTokens = "sessionStorage.setItem('access_token', '" + authService.AccessToken.Replace("\\", "\\\\").Replace("'", "\\'") + "');" +
                                          "sessionStorage.setItem('id_token', '" + authService.IdToken.Replace("\\", "\\\\").Replace("'", "\\'") + "')";
                        // No result callback is passed, since the script only writes to
                        // sessionStorage.
                        view.EvaluateJavascript(jsSetTokens, null);
                    }
                }
                catch (Exception) { }

                // Forwarding runs after the injection attempt, whether or not that attempt failed.
                if (_originalClient != null)
                    _originalClient?.OnPageStarted(view, url, favicon);
            }

            /// <summary>
            /// Keeps the string form of a value passed back through IValueCallback; a null value
            /// leaves Value null.
            /// </summary>
            public class JsValue : Java.Lang.Object, IValueCallback
            {
                public string Value { get; set; }
                public void OnReceiveValue(Java.Lang.Object value) => Value = value?.ToString();
            }
            #endregion "Public Functions"
        }
        #endregion "Event Code"
    }
}
