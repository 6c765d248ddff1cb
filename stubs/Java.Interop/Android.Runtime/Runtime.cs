// Stand-in for the binding plumbing of Mono.Android's Android.Runtime (RegisterAttribute, JniHandleOwnership,
// IJavaObject, XAPeerMembers), over the stand-in VM (StandIn.Jvm).
using System;
using Java.Interop;

namespace Android.Runtime
{
    /// <summary>The Java name (and for members the JNI signature) a managed type or member binds.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string? Signature { get; }

        public string? Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>What becomes of a JNI reference handed to a call: kept by the caller, or handed over to be deleted.</summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
