/*
 * Wraps a Java result type that has two concrete cases: Error, which carries an HTTP status, an
 * error code, an error message and a Throwable, and Success, which carries one data object.
 * ResultWrapper is abstract and has only a protected handle constructor, so new Java instances
 * come from the Error and Success constructors. ResultWrapperInvoker gives the runtime a concrete
 * peer when a Java object has to be exposed only as the abstract ResultWrapper. Each member
 * forwards through JNI to the Java method named in its Register attribute, using its own class's
 * static _members table. Java's type parameter T is erased, so Success's data travels as
 * Java.Lang.Object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prirarex.Innsochat.Logic
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']"
    [global::Android.Runtime.Register("com/prirarex/innsochat/logic/ResultWrapper", DoNotGenerateAcw = true)]
    [global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
    public abstract partial class ResultWrapper : global::Java.Lang.Object
    {
        // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']"
        [global::Android.Runtime.Register("com/prirarex/innsochat/logic/ResultWrapper$Error", DoNotGenerateAcw = true)]
        public sealed partial class Error : global::Com.Prirarex.Innsochat.Logic.ResultWrapper
        {

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/constructor[@name='ResultWrapper.Error' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.Throwable']]"
            [global::Android.Runtime.Register(".ctor", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
            public unsafe Error(int httpStatus, string? errorCode, string? errorMessage, global::Java.Lang.Throwable? throwable) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // The base call starts with no handle, so a non-zero Handle means a Java instance
                // is already attached; the constructor then returns without creating another one.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                // Both strings become new JNI local references, and the finally block releases
                // them even if construction throws.
                global::System.IntPtr native_errorCode = global::Android.Runtime.JNIEnv.NewString(errorCode);
                global::System.IntPtr native_errorMessage = global::Android.Runtime.JNIEnv.NewString(errorMessage);
                try
                {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[4];
                    // An int goes by value, so a status such as 404 is stored directly in the slot
                    // and leaves no reference to free.
                    __args[0] = new global::Java.Interop.JniArgumentValue(httpStatus);
                    __args[1] = new global::Java.Interop.JniArgumentValue(native_errorCode);
                    __args[2] = new global::Java.Interop.JniArgumentValue(native_errorMessage);
                    // The Throwable's existing handle is passed without a new local reference, so
                    // the finally block deletes only the two strings; null becomes a JNI null.
                    __args[3] = new global::Java.Interop.JniArgumentValue((throwable == null) ? global::System.IntPtr.Zero : throwable.Handle);
                    // Allocates the Java object for this peer's runtime type and starts the Java
                    // constructor that matches the four-argument descriptor.
                    var __r = _members.InstanceMethods.StartCreateInstance("(ILjava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", GetType(), __args);
                    // The peer takes over the new reference before FinishCreateInstance, which
                    // works on this.
                    SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(ILjava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_errorCode);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_errorMessage);
                    // Keeps throwable reachable until the Java constructor has returned, so its
                    // handle stays valid while Java uses it.
                    global::System.GC.KeepAlive(throwable);
                }
            }

            /// <summary>
            /// Used to wrap an existing Java Error object, for example the result of Copy, without
            /// constructing a new one.
            /// </summary>
            internal Error(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// The new modifier hides the class_ref that Error would otherwise inherit from
            /// ResultWrapper, so this returns the Error class rather than the base class.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                // Error's own member table, so its calls resolve against the Error Java class
                // rather than the base class.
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

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='getErrorCode' and count(parameter)=0]"
            public unsafe string? ErrorCode
            {
                [global::Android.Runtime.Register("getErrorCode", "()Ljava/lang/String;", "")]
                get
                {
                    // _members looks up the method ID by this name-plus-descriptor key, so the key
                    // must match the Java getter exactly.
                    const string __id = "getErrorCode.()Ljava/lang/String;";
                    try
                    {
                        var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                        // Converts the Java string to a C# string and frees the returned local
                        // reference; a null reference gives null.
                        return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='getErrorMessage' and count(parameter)=0]"
            public unsafe string? ErrorMessage
            {
                [global::Android.Runtime.Register("getErrorMessage", "()Ljava/lang/String;", "")]
                get
                {
                    // Same lookup and conversion as ErrorCode, applied to the message getter.
                    const string __id = "getErrorMessage.()Ljava/lang/String;";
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

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='getHttpStatus' and count(parameter)=0]"
            public unsafe int HttpStatus
            {
                [global::Android.Runtime.Register("getHttpStatus", "()I", "")]
                get
                {
                    const string __id = "getHttpStatus.()I";
                    try
                    {
                        // The int comes back by value and is returned directly.
                        return _members.InstanceMethods.InvokeNonvirtualInt32Method(__id, this, null);
                    }
                    finally
                    {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='getThrowable' and count(parameter)=0]"
            public unsafe global::Java.Lang.Throwable? Throwable
            {
                [global::Android.Runtime.Register("getThrowable", "()Ljava/lang/Throwable;", "")]
                get
                {
                    const string __id = "getThrowable.()Ljava/lang/Throwable;";
                    try
                    {
                        var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                        // GetObject returns a Throwable peer for the returned object, reusing a
                        // registered peer if one exists, or null for a null reference.
                        return global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='component1' and count(parameter)=0]"
            [global::Android.Runtime.Register("component1", "()I", "")]
            public unsafe int Component1()
            {
                const string __id = "component1.()I";
                try
                {
                    // component1 returns a Java int, which is read directly like HttpStatus.
                    return _members.InstanceMethods.InvokeNonvirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='component2' and count(parameter)=0]"
            [global::Android.Runtime.Register("component2", "()Ljava/lang/String;", "")]
            public unsafe string? Component2()
            {
                const string __id = "component2.()Ljava/lang/String;";
                try
                {
                    // Calls component2 and converts its string result, as in the string getters.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='component3' and count(parameter)=0]"
            [global::Android.Runtime.Register("component3", "()Ljava/lang/String;", "")]
            public unsafe string? Component3()
            {
                const string __id = "component3.()Ljava/lang/String;";
                try
                {
                    // Same pattern as Component2, applied to component3.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='component4' and count(parameter)=0]"
            [global::Android.Runtime.Register("component4", "()Ljava/lang/Throwable;", "")]
            public unsafe global::Java.Lang.Throwable? Component4()
            {
                const string __id = "component4.()Ljava/lang/Throwable;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    // component4 returns a Java Throwable, which is wrapped in the same way as the
                    // Throwable getter's result.
                    return global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Error']/method[@name='copy' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.Throwable']]"
            [global::Android.Runtime.Register("copy", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)Lcom/prirarex/innsochat/logic/ResultWrapper$Error;", "")]
            public unsafe global::Com.Prirarex.Innsochat.Logic.ResultWrapper.Error? Copy(int httpStatus, string? errorCode, string? errorMessage, global::Java.Lang.Throwable? throwable)
            {
                const string __id = "copy.(ILjava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)Lcom/prirarex/innsochat/logic/ResultWrapper$Error;";
                // The arguments are prepared as in the constructor, but the Java copy method
                // returns a separate object, and this peer's handle is not replaced.
                global::System.IntPtr native_errorCode = global::Android.Runtime.JNIEnv.NewString(errorCode);
                global::System.IntPtr native_errorMessage = global::Android.Runtime.JNIEnv.NewString(errorMessage);
                try
                {
                    var __args = stackalloc global::Java.Interop.JniArgumentValue[4];
                    __args[0] = new global::Java.Interop.JniArgumentValue(httpStatus);
                    __args[1] = new global::Java.Interop.JniArgumentValue(native_errorCode);
                    __args[2] = new global::Java.Interop.JniArgumentValue(native_errorMessage);
                    // As in the constructor, the Throwable is passed by its existing handle, and
                    // no reference is created for it.
                    __args[3] = new global::Java.Interop.JniArgumentValue((throwable == null) ? global::System.IntPtr.Zero : throwable.Handle);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                    // Wraps the returned object as an Error peer through the internal handle
                    // constructor, or reuses an existing peer; a null reference gives null.
                    return global::Java.Lang.Object.GetObject<global::Com.Prirarex.Innsochat.Logic.ResultWrapper.Error>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_errorCode);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_errorMessage);
                    // Frees only the two string references that were created here, and keeps
                    // throwable alive until the call has finished.
                    global::System.GC.KeepAlive(throwable);
                }
            }

            /// <summary>
            /// Static and shared by every Error instance; its class name must match Error's
            /// Register attribute.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/logic/ResultWrapper$Error", typeof(Error));
        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Success']"
        [global::Android.Runtime.Register("com/prirarex/innsochat/logic/ResultWrapper$Success", DoNotGenerateAcw = true)]
        [global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
        public sealed partial class Success : global::Com.Prirarex.Innsochat.Logic.ResultWrapper
        {

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Success']/constructor[@name='ResultWrapper.Success' and count(parameter)=1 and parameter[1][@type='T']]"
            [global::Android.Runtime.Register(".ctor", "(Ljava/lang/Object;)V", "")]
            public unsafe Success(global::Java.Lang.Object? data) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // Skips Java construction when a Java instance is already attached to this peer.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                // ToLocalJniHandle makes a new local reference to data's Java object, or
                // IntPtr.Zero for null, and the finally block deletes it.
                global::System.IntPtr native_data = global::Android.Runtime.JNIEnv.ToLocalJniHandle(data);
                try
                {
                    // One slot for the descriptor (Ljava/lang/Object;)V, where the erased T
                    // appears as java.lang.Object.
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                    __args[0] = new global::Java.Interop.JniArgumentValue(native_data);
                    // Allocates the Java Success object and starts the one-argument constructor.
                    var __r = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/Object;)V", GetType(), __args);
                    // The peer must own the reference before FinishCreateInstance runs on this.
                    SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/Object;)V", this, __args);
                }
                finally
                {
                    // Deletes only the local reference made for data; the object reference now
                    // belongs to the peer.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_data);
                    // Keeps data reachable so that its own handle stays valid while the Java
                    // constructor runs.
                    global::System.GC.KeepAlive(data);
                }
            }

            // Used when wrapping an existing Java Success object, such as the result of Copy.
            internal Success(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Hides the inherited base class_ref, so this returns the Success class instead.
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                // Success's own member table, which is separate from those of Error and the base
                // class.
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

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Success']/method[@name='getData' and count(parameter)=0]"
            public unsafe global::Java.Lang.Object? Data
            {
            [global::Android.Runtime.Register ("getData", "()Ljava/lang/Object;", "")]
            get {
                // _members looks up the method ID by this key, so it must match getData's name and
                // descriptor.
                const string __id = "getData.()Ljava/lang/Object;";
                try {
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    // The value comes back as Java.Lang.Object whatever T was on the Java side, so
                    // callers must check or convert its type themselves.
                    return global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
            [global::Android.Runtime.Register ("setData", "(Ljava/lang/Object;)V", "")]
            set {
                // Unlike Error's read-only properties, Data can be set; the change is made on the
                // Java object, so every peer that wraps that object sees it.
                const string __id = "setData.(Ljava/lang/Object;)V";
                // A new local reference, or IntPtr.Zero for null, is created for the value and
                // deleted in the finally block.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (native_value);
                    // setData returns nothing, so the void form of the call is used.
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    // Keeps value alive until Java has received it, so its handle is not released
                    // during the call.
                    GC.KeepAlive (value);
                }
            }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Success']/method[@name='component1' and count(parameter)=0]"
            [global::Android.Runtime.Register("component1", "()Ljava/lang/Object;", "")]
            public unsafe global::Java.Lang.Object? Component1()
            {
                const string __id = "component1.()Ljava/lang/Object;";
                try
                {
                    // component1 takes no arguments and returns a Java object, which is wrapped
                    // like Data's result.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prirarex.innsochat.logic']/class[@name='ResultWrapper']/class[@name='Success']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='T']]"
            [global::Android.Runtime.Register("copy", "(Ljava/lang/Object;)Lcom/prirarex/innsochat/logic/ResultWrapper$Success;", "")]
            public unsafe global::Com.Prirarex.Innsochat.Logic.ResultWrapper.Success? Copy(global::Java.Lang.Object? data)
            {
                const string __id = "copy.(Ljava/lang/Object;)Lcom/prirarex/innsochat/logic/ResultWrapper$Success;";
                // Makes a local reference for data exactly as the constructor does, and the
                // finally block deletes it.
                global::System.IntPtr native_data = global::Android.Runtime.JNIEnv.ToLocalJniHandle(data);
                try
                {
                    var __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                    __args[0] = new global::Java.Interop.JniArgumentValue(native_data);
                    // The Java copy method returns a separate object, and this peer keeps its own
                    // handle.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                    // Wraps the returned object as a Success peer, or reuses an existing one; a
                    // null reference gives null.
                    return global::Java.Lang.Object.GetObject<global::Com.Prirarex.Innsochat.Logic.ResultWrapper.Success>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_data);
                    // Keeps data reachable until the copy call has returned.
                    global::System.GC.KeepAlive(data);
                }
            }

            // Static and shared by all Success instances; the name must match Success's Register
            // attribute.
            static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/logic/ResultWrapper$Success", typeof(Success));
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            // Base-class member table, used only for calls made through ResultWrapper itself.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            // Tells the runtime that this layer corresponds to the base Java class.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            // The managed type registered in _members, which is ResultWrapper here.
            get { return _members.ManagedPeerType; }
        }

        // JNI class reference for the abstract Java base class; Error and Success hide it with
        // their own.
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        // This constructor creates no Java object; Error and Success call it with IntPtr.Zero
        // before building theirs, and the runtime uses it to wrap existing objects.
        protected ResultWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Base table, keyed to the same Java class name as ResultWrapper's Register attribute.
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prirarex/innsochat/logic/ResultWrapper", typeof(ResultWrapper));
    }
    [global::Android.Runtime.Register ("com/prirarex/innsochat/logic/ResultWrapper", DoNotGenerateAcw=true)]
    internal partial class ResultWrapperInvoker : ResultWrapper {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // The invoker's own table, registered under the same Java class name as ResultWrapper
            // but tied to the concrete ResultWrapperInvoker type.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            // Reports ResultWrapperInvoker as the managed type for this peer layer.
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Public so that the runtime can construct it when it needs a concrete peer for a Java
        /// object known only as the abstract ResultWrapper.
        /// </summary>
        public ResultWrapperInvoker(IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        /// <summary>
        /// Uses the same Java class name as the base table but registers ResultWrapperInvoker as
        /// its managed type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/prirarex/innsochat/logic/ResultWrapper", typeof (ResultWrapperInvoker));
    }
}
