// Stand-in for Java.Lang.Throwable (Mono.Android): the managed peer of a java.lang.Throwable in the stand-in VM. As
// in Mono.Android it is a System.Exception (so Java exceptions are thrown and caught as such), not a Java.Lang.Object.
using System;
using Android.Runtime;
using Java.Interop;
using StandIn.Jvm;

namespace Java.Lang
{
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : Exception, IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));
        private IntPtr _handle;

        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe Throwable(string? message) : base(message)
        {
            IntPtr native_message = JNIEnv.NewString(message);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_message);
                var __r = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_message);
            }
        }

        /// <summary>Wraps an existing Java throwable, with its message.</summary>
        protected Throwable(IntPtr javaReference, JniHandleOwnership transfer) : base((Jvm.Deref(javaReference) as Exception)?.Message)
        {
            SetHandle(javaReference, transfer);
        }

        public IntPtr Handle => _handle;

        public virtual JniPeerMembers JniPeerMembers => _members;

        JniObjectReference IJavaPeerable.PeerReference => new JniObjectReference(_handle);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = Jvm.Bind(this, value, transfer);
        }

        public void PrintStackTrace() => Console.Error.WriteLine(this);

        public void Dispose()
        {
            Jvm.Unbind(this, _handle);
            _handle = IntPtr.Zero;
        }
    }
}
