/*
 * Wraps a Java data object holding two strings so C# code can create one, read its two string
 * values and copy it, with each member forwarding through JNI to the Java method named in its
 * Register attribute. Every call finds its method ID in the static _members table, keyed by
 * strings of the form name.descriptor. Strings cross the boundary as JNI local references, which
 * each call creates and then deletes itself. The nested Companion wraps a separate Java object
 * whose FromJSON builds one of these objects from an org.json JSONObject.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prirarex.Innsochat.Core.Rest.Dto
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']"
    [global::Android.Runtime.Register("com/prirarex/innsochat/core/rest/dto/BotDTO", DoNotGenerateAcw = true)]
    public sealed partial class BotDTO : global::Java.Lang.Object
    {

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/constructor[@name='BotDTO' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        public unsafe BotDTO(string? botProvider, string? botConfigName) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // The base call starts with no handle, so a non-zero Handle here means a Java instance
            // is already attached to this peer; no second Java object is created, and the
            // arguments are ignored.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // Each string becomes a new JNI local reference to a Java string; both are released in
            // the finally block, so they are freed even when Java construction throws.
            global::System.IntPtr native_botProvider = global::Android.Runtime.JNIEnv.NewString(botProvider);
            global::System.IntPtr native_botConfigName = global::Android.Runtime.JNIEnv.NewString(botConfigName);
            try
            {
                // Two slots, one for each parameter of the descriptor
                // (Ljava/lang/String;Ljava/lang/String;)V and in the same order; the stack buffer
                // lives only for this call.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
                __args[0] = new global::Java.Interop.JniArgumentValue(native_botProvider);
                __args[1] = new global::Java.Interop.JniArgumentValue(native_botConfigName);
                // Allocates the Java object for this peer's runtime type and runs the Java
                // constructor that matches the descriptor.
                var __r = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;Ljava/lang/String;)V", GetType(), __args);
                // The peer must hold the new reference before FinishCreateInstance, which works on
                // this; TransferLocalRef hands the local reference to the peer, so this method
                // does not delete it.
                SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                // Only the argument strings are released here, because the object reference now
                // belongs to the peer.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_botProvider);
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_botConfigName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/method[@name='getBotConfigName' and count(parameter)=0]"
        public unsafe string? BotConfigName
        {
            [global::Android.Runtime.Register("getBotConfigName", "()Ljava/lang/String;", "")]
            get
            {
                // _members looks up the method ID by this key, so the key must match the Java
                // method's name and signature exactly.
                const string __id = "getBotConfigName.()Ljava/lang/String;";
                try
                {
                    // A nonvirtual call runs the implementation of this exact Java class; with no
                    // arguments, the argument pointer is null.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    // Converts the returned Java string to a C# string and frees the returned
                    // local reference; a null Java reference gives null.
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/method[@name='getBotProvider' and count(parameter)=0]"
        public unsafe string? BotProvider
        {
            [global::Android.Runtime.Register("getBotProvider", "()Ljava/lang/String;", "")]
            get
            {
                // Uses the same lookup and conversion as BotConfigName, applied to the getter for
                // the other string.
                const string __id = "getBotProvider.()Ljava/lang/String;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/method[@name='component1' and count(parameter)=0]"
        [global::Android.Runtime.Register("component1", "()Ljava/lang/String;", "")]
        public unsafe string? Component1()
        {
            const string __id = "component1.()Ljava/lang/String;";
            try
            {
                // Calls the Java method component1 with no arguments; its string result is
                // converted and its local reference freed, as in the getters.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/method[@name='component2' and count(parameter)=0]"
        [global::Android.Runtime.Register("component2", "()Ljava/lang/String;", "")]
        public unsafe string? Component2()
        {
            const string __id = "component2.()Ljava/lang/String;";
            try
            {
                // Same pattern as Component1, applied to component2.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/method[@name='copy' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("copy", "(Ljava/lang/String;Ljava/lang/String;)Lcom/prirarex/innsochat/core/rest/dto/BotDTO;", "")]
        public unsafe global::Com.Prirarex.Innsochat.Core.Rest.Dto.BotDTO? Copy(string? botProvider, string? botConfigName)
        {
            const string __id = "copy.(Ljava/lang/String;Ljava/lang/String;)Lcom/prirarex/innsochat/core/rest/dto/BotDTO;";
            // The arguments are built as in the constructor, but the Java call returns a separate
            // object, and this peer's handle is not replaced.
            global::System.IntPtr native_botProvider = global::Android.Runtime.JNIEnv.NewString(botProvider);
            global::System.IntPtr native_botConfigName = global::Android.Runtime.JNIEnv.NewString(botConfigName);
            try
            {
                var __args = stackalloc global::Java.Interop.JniArgumentValue[2];
                __args[0] = new global::Java.Interop.JniArgumentValue(native_botProvider);
                __args[1] = new global::Java.Interop.JniArgumentValue(native_botConfigName);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                // GetObject wraps the returned Java object in a BotDTO peer, either reusing one
                // already registered for that object or creating one through the internal (IntPtr,
                // JniHandleOwnership) constructor; a null reference gives null.
                return global::Java.Lang.Object.GetObject<global::Com.Prirarex.Innsochat.Core.Rest.Dto.BotDTO>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_botProvider);
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_botConfigName);
            }
        }

        /// <summary>
        /// JNI class reference for this Java class, taken from the shared _members table.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            // Gives the runtime the member table that every call in this class uses.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            // Together with ThresholdType, tells the runtime which Java class and which managed
            // type this peer layer corresponds to.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }


        /// <summary>
        /// Wraps an existing Java object without creating a new one; transfer says whether the peer
        /// takes over the given reference.
        /// </summary>
        internal BotDTO(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Shared by all instances; the class name must match the Register attribute so that method
        /// lookups reach the same Java class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/core/rest/dto/BotDTO", typeof(BotDTO));
        // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/class[@name='Companion']"
        [global::Android.Runtime.Register("com/prirarex/innsochat/core/rest/dto/BotDTO$Companion", DoNotGenerateAcw = true)]
        public sealed partial class Companion : global::Java.Lang.Object
        {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.core.rest.dto']/class[@name='BotDTO']/class[@name='Companion']/method[@name='fromJSON' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
            [global::Android.Runtime.Register("fromJSON", "(Lorg/json/JSONObject;)Lcom/prirarex/innsochat/core/rest/dto/BotDTO;", "")]
            public unsafe global::Com.Prirarex.Innsochat.Core.Rest.Dto.BotDTO? FromJSON(global::Org.Json.JSONObject? jsonObject)
            {
                // fromJSON is called as an instance method on the Java object this Companion
                // wraps, so it needs a Companion with a live handle.
                const string __id = "fromJSON.(Lorg/json/JSONObject;)Lcom/prirarex/innsochat/core/rest/dto/BotDTO;";
                try
                {
                    var __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                    // The caller's existing reference is passed unchanged, with no new local
                    // reference, so nothing is deleted afterwards; null becomes a JNI null.
                    __args[0] = new global::Java.Interop.JniArgumentValue((jsonObject == null) ? global::System.IntPtr.Zero : jsonObject.Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                    // Returns a BotDTO peer for the result, or null when Java returns a null
                    // reference.
                    return global::Java.Lang.Object.GetObject<global::Com.Prirarex.Innsochat.Core.Rest.Dto.BotDTO>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Keeps jsonObject reachable until the Java call has returned, so the
                    // collector cannot release its handle while Java is still reading it.
                    global::System.GC.KeepAlive(jsonObject);
                }
            }

            internal static IntPtr class_ref
            {
                // Same class-reference pattern as the outer type, but it refers to the nested
                // companion class.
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


            internal Companion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Inside Companion this field hides the outer _members, so FromJSON looks methods up
            /// on the companion's own Java class, whose name uses the $ separator.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/core/rest/dto/BotDTO$Companion", typeof(Companion));
        }
    }
}
