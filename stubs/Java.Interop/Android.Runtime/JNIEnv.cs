// Stand-in for Android.Runtime.JNIEnv (Mono.Android): the JNI calls the generated bindings make directly, on the
// stand-in VM's references (StandIn.Jvm). A Java string is the .NET string itself on the Java side.
using System;
using StandIn.Jvm;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        /// <summary>A new reference to a Java string, or zero for null.</summary>
        public static IntPtr NewString(string? text)
        {
            return Jvm.NewRef(text);
        }

        public static string? GetString(IntPtr value, JniHandleOwnership transfer)
        {
            try
            {
                return (string?)Jvm.Deref(value);
            }
            finally
            {
                Jvm.Release(value, transfer);
            }
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
            Jvm.DeleteRef(jobject);
        }

        /// <summary>A new reference to the Java object of a peer, or zero for null.</summary>
        public static IntPtr ToLocalJniHandle(IJavaObject? value)
        {
            return value == null ? IntPtr.Zero : Jvm.NewRef(Jvm.Deref(value.Handle));
        }
    }
}
