// Stand-in for the small JNI value types of Java.Interop.dll (JniType, JniObjectReference, JniArgumentValue,
// IJavaPeerable, JavaTypeParametersAttribute), over the stand-in VM (StandIn.Jvm).
using System;
using System.Runtime.InteropServices;
using StandIn.Jvm;

namespace Java.Interop
{
    /// <summary>A Java class, with a reference to its class object.</summary>
    public sealed class JniType
    {
        internal JniType(string name)
        {
            Class = JavaClass.ForName(name);
            PeerReference = new JniObjectReference(Jvm.NewRef(Class));
        }

        public JniObjectReference PeerReference { get; }

        internal JavaClass Class { get; }
    }

    public readonly struct JniObjectReference
    {
        internal JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    /// <summary>One JNI argument (a jvalue): a primitive or a reference.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)]
        private readonly int _int32;

        [FieldOffset(0)]
        private readonly IntPtr _reference;

        public JniArgumentValue(int value)
        {
            this = default;
            _int32 = value;
        }

        public JniArgumentValue(IntPtr value)
        {
            this = default;
            _reference = value;
        }

        internal int Int32 => _int32;

        internal IntPtr Reference => _reference;
    }

    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }

        JniPeerMembers JniPeerMembers { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters)
        {
            TypeParameters = typeParameters;
        }

        public string[] TypeParameters { get; }
    }
}
