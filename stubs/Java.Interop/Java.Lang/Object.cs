// Stand-in for Java.Lang.Object and Java.Lang.ICharSequence (Mono.Android): the managed peer of a Java object in the
// stand-in VM (StandIn.Jvm). It holds its own reference (Handle) to the Java object, is found again from that object
// by GetObject, and lets go of its reference when disposed.
using System;
using Android.Runtime;
using Java.Interop;
using StandIn.Jvm;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        private IntPtr _handle;

        /// <summary>Makes a new Java object (a java.lang.Object) with this as its peer.</summary>
        public Object()
        {
            SetHandle(Jvm.NewRef(new object()), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>Wraps an existing Java object; no Java object is made.</summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => _handle;

        public virtual JniPeerMembers JniPeerMembers => _members;

        JniObjectReference IJavaPeerable.PeerReference => new JniObjectReference(_handle);

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        /// <summary>A Java array of objects, e.g. the Uri[] a file chooser callback takes.</summary>
        public static implicit operator Object?(Object[]? value) => value == null ? null : new ObjectArray(value);

        /// <summary>The peer of the Java object behind <paramref name="handle"/>: its live peer, or a new wrapper of
        /// the bound type for its Java class.</summary>
        public static T? GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T?)Jvm.GetPeer(handle, transfer, typeof(T));
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = Jvm.Bind(this, value, transfer);
        }

        /// <summary>Deletes this peer's reference; the Java object lives on while the Java side holds it.</summary>
        public void Dispose()
        {
            Dispose(true);
            Jvm.Unbind(this, _handle);
            _handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        /// <summary>A collected peer lets go of its reference, as Mono.Android's do.</summary>
        ~Object()
        {
            Jvm.DeleteRef(_handle);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        private sealed class ObjectArray : Object
        {
            private readonly Object[] _items;

            public ObjectArray(Object[] items) : base(Jvm.NewRef(Array.ConvertAll(items, item => Jvm.Deref(item?.Handle ?? IntPtr.Zero))), JniHandleOwnership.TransferLocalRef)
            {
                _items = items;
            }

            public override string ToString() => "[" + string.Join(", ", (object[])_items) + "]";
        }
    }

    /// <summary>Text as Java hands it over.</summary>
    public interface ICharSequence
    {
    }
}
