/*
 * Exposes a Kotlin chat SDK class to .NET through JNI: each managed class is a peer that holds a
 * handle to a Java object and forwards calls by Java method name and signature. A Config is built
 * from three strings and passed, with an Activity, to the static Init. The singleton comes from
 * the INSTANCE static field, GetAttributes returns its Attributes object, and that object's
 * Customs map is read through JNI. Each class keeps one static JniPeerMembers table that resolves
 * its Java class and looks up its methods and fields. Every call, and the class_ref and Threshold
 * members, go through that table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prirarex.Innsochat
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']"
    [global::Android.Runtime.Register("com/prirarex/innsochat/PrirarexChat", DoNotGenerateAcw = true)]
    public sealed partial class PrirarexChat : global::Java.Lang.Object
    {
        // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']/class[@name='Attributes']"
        [global::Android.Runtime.Register("com/prirarex/innsochat/PrirarexChat$Attributes", DoNotGenerateAcw = true)]
        public sealed partial class Attributes : global::Java.Lang.Object
        {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']/class[@name='Attributes']/method[@name='getCustoms' and count(parameter)=0]"
            public unsafe global::System.Collections.Generic.IDictionary<string, string> Customs
            {
                // Binds this getter to the Java method getCustoms, which returns a java.util.Map,
                // so the runtime matches it by name and JNI signature.
                [global::Android.Runtime.Register("getCustoms", "()Ljava/util/Map;", "")]
                get
                {
                    // The key is the Java method name and its JNI signature joined by a dot. It
                    // must match the Java declaration exactly, or the lookup fails when the
                    // property is read.
                    const string __id = "getCustoms.()Ljava/util/Map;";
                    try
                    {
                        // The call is nonvirtual because the class is sealed, so no managed
                        // override can exist. Null means the method takes no arguments. The
                        // returned local reference is then taken over by FromJniHandle.
                        var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                        // The dictionary reads and writes the Java map itself, so changes made through it stay in
                        // the SDK.
                        return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                    }
                    finally
                    {
                    }
                }
            }

            /// <summary>
            /// The JNI handle of the resolved Java class, taken from the table and shared by every
            /// instance.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Gives the runtime this class's member table, so inherited calls resolve against the
            /// nested Java class PrirarexChat$Attributes.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// The Java class that the runtime treats as this binding's own type when it dispatches
            /// calls; it comes from the same table.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// The managed counterpart of ThresholdClass, also read from _members.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps a Java object that already exists; transfer says whether this peer takes over
            /// the given reference. The runtime reaches it when a Java Attributes crosses into
            /// .NET, as in GetAttributes.
            /// </summary>
            internal Attributes(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Resolves the Java class by its JNI name, with '$' marking the nested class, and maps
            /// it to this type. Every member above calls through it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/PrirarexChat$Attributes", typeof(Attributes));
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']/class[@name='Config']"
        [global::Android.Runtime.Register("com/prirarex/innsochat/PrirarexChat$Config", DoNotGenerateAcw = true)]
        public sealed partial class Config : global::Java.Lang.Object
        {

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']/class[@name='Config']/constructor[@name='PrirarexChat.Config' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
            [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
            public unsafe Config(string url, string tenantSid, string configSid) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // A nonzero handle means a Java object is already attached to this peer, so making
                // a second Java instance here would be wrong.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                // Each string becomes a JNI local reference that the finally block frees.
                global::System.IntPtr native_url = global::Android.Runtime.JNIEnv.NewString(url);
                global::System.IntPtr native_tenantSid = global::Android.Runtime.JNIEnv.NewString(tenantSid);
                global::System.IntPtr native_configSid = global::Android.Runtime.JNIEnv.NewString(configSid);
                try
                {
                    // The three slots follow the Java constructor's parameter order: url,
                    // tenantSid, configSid.
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[3];
                    __args[0] = new global::Java.Interop.JniArgumentValue(native_url);
                    __args[1] = new global::Java.Interop.JniArgumentValue(native_tenantSid);
                    __args[2] = new global::Java.Interop.JniArgumentValue(native_configSid);
                    // Starts creating the Java instance for this constructor signature and returns
                    // a local reference to it.
                    var __r = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType(), __args);
                    // The peer takes over the local reference and keeps its own handle from here
                    // on.
                    SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    // Completes construction with the same arguments. The signature must be the
                    // same string that was given to StartCreateInstance.
                    _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
                }
                finally
                {
                    // Runs even if creation throws. The local string references are only needed
                    // for the constructor call itself.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_url);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_tenantSid);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_configSid);
                }
            }

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            internal Config(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/PrirarexChat$Config", typeof(Config));
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']/field[@name='INSTANCE']"
        [global::Android.Runtime.Register("INSTANCE")]
        public static global::Com.Prirarex.Innsochat.PrirarexChat Instance
        {
            get
            {
                // The Kotlin object's single instance, read from its static field; the same Java object (and
                // managed peer) every time.
                const string __id = "INSTANCE.Lcom/prirarex/innsochat/PrirarexChat;";
                // Reads the static field through the class's table; the result is a local
                // reference.
                var __v = _members.StaticFields.GetObjectValue(__id);
                // With TransferLocalRef, GetObject frees the local reference once it has found or
                // made the peer.
                return global::Java.Lang.Object.GetObject<global::Com.Prirarex.Innsochat.PrirarexChat>(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']/method[@name='getAttributes' and count(parameter)=0]"
        [global::Android.Runtime.Register("getAttributes", "()Lcom/prirarex/innsochat/PrirarexChat$Attributes;", "")]
        public unsafe global::Com.Prirarex.Innsochat.PrirarexChat.Attributes GetAttributes()
        {
            // Name and JNI signature of the Java getter, joined by a dot, as the member table
            // expects.
            const string __id = "getAttributes.()Lcom/prirarex/innsochat/PrirarexChat$Attributes;";
            try
            {
                // An instance call on this peer's Java object; null means no arguments.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                // The Java result is wrapped in an Attributes peer. TransferLocalRef hands the
                // local reference over so that it is freed.
                return global::Java.Lang.Object.GetObject<global::Com.Prirarex.Innsochat.PrirarexChat.Attributes>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat']/class[@name='PrirarexChat']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='com.prirarex.innsochat.PrirarexChat.Config']]"
        [global::Android.Runtime.Register("init", "(Landroid/app/Activity;Lcom/prirarex/innsochat/PrirarexChat$Config;)V", "")]
        public static unsafe void Init(global::Android.App.Activity activity, global::Com.Prirarex.Innsochat.PrirarexChat.Config config)
        {
            // The key carries both parameter types, so it must change whenever the Java signature
            // does.
            const string __id = "init.(Landroid/app/Activity;Lcom/prirarex/innsochat/PrirarexChat$Config;)V";
            try
            {
                // Two slots, one per Java parameter, in declaration order.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
                // Both handles are lent to the call, so nothing is deleted afterwards.
                __args[0] = new global::Java.Interop.JniArgumentValue((activity == null) ? global::System.IntPtr.Zero : activity.Handle);
                // A null argument is sent as a zero handle instead of failing on the managed side.
                __args[1] = new global::Java.Interop.JniArgumentValue((config == null) ? global::System.IntPtr.Zero : config.Handle);
                // A @JvmStatic method of the Kotlin object, called on the class.
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                // Keeps both managed peers reachable until the call returns, so a collection
                // cannot release their Java handles while Java is still using them.
                global::System.GC.KeepAlive(activity);
                global::System.GC.KeepAlive(config);
            }
        }

        /// <summary>
        /// Handle of the resolved com/prirarex/innsochat/PrirarexChat class, shared by all callers.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Points inherited calls at this class's table instead of java.lang.Object's.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// The Java class the runtime treats as this binding's own type; it comes from _members.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type paired with ThresholdClass.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps the Java object; the Kotlin object has no public constructor, so the peer is got through Instance.
        /// </summary>
        internal PrirarexChat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The single table behind Instance, GetAttributes, Init and the overrides above. It is
        /// built once per type, when the class is first used.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/PrirarexChat", typeof(PrirarexChat));
    }
}
