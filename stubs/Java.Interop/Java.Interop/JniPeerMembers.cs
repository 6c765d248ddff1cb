// Stand-in for Java.Interop.JniPeerMembers (Java.Interop.dll): the members of one Java class that a binding calls,
// looked up in the stand-in VM (StandIn.Jvm) by JNI class name, member name and JNI signature.
using System;
using StandIn.Jvm;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        private JniType? _jniPeerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            StaticFields = new JniStaticFields(this);
            Jvm.AddBinding(managedPeerType.Assembly);
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        /// <summary>The Java class, found on first use.</summary>
        public JniType JniPeerType => _jniPeerType ??= new JniType(JniPeerTypeName);

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }

        public JniStaticFields StaticFields { get; }

        public sealed class JniInstanceMethods
        {
            private readonly JniPeerMembers _members;

            internal JniInstanceMethods(JniPeerMembers members)
            {
                _members = members;
            }

            /// <summary>Makes the Java object. As on Android (where the runtime requires NewObject) the Java
            /// constructor runs here, and FinishCreateInstance has nothing left to do.</summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                return new JniObjectReference(Jvm.NewRef(_members.JniPeerType.Class.Invoke("<init>." + constructorSignature, null, parameters)));
            }

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return new JniObjectReference(Jvm.NewRef(Invoke(encodedMember, self, parameters)));
            }

            public unsafe int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return (int)Invoke(encodedMember, self, parameters)!;
            }

            public unsafe void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                Invoke(encodedMember, self, parameters);
            }

            /// <summary>
            /// Reflection dispatches a virtual method to its override, so this is not the
            /// nonvirtual call that JNI's CallNonvirtual* makes.
            /// </summary>
            private unsafe object? Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return _members.JniPeerType.Class.Invoke(encodedMember, Jvm.Deref(self.PeerReference.Handle), parameters);
            }
        }

        public sealed class JniStaticMethods
        {
            private readonly JniPeerMembers _members;

            internal JniStaticMethods(JniPeerMembers members)
            {
                _members = members;
            }

            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters)
            {
                _members.JniPeerType.Class.Invoke(encodedMember, null, parameters);
            }
        }

        public sealed class JniStaticFields
        {
            private readonly JniPeerMembers _members;

            internal JniStaticFields(JniPeerMembers members)
            {
                _members = members;
            }

            public unsafe JniObjectReference GetObjectValue(string encodedMember)
            {
                return new JniObjectReference(Jvm.NewRef(_members.JniPeerType.Class.Invoke(encodedMember, null, null)));
            }
        }
    }
}
