// Stand-in for Org.Json.JSONObject (Mono.Android's binding of org.json.JSONObject): a peer of the stand-in VM's
// org/json/JSONObject, made from JSON text on the Java side.
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Json
{
    [Register("org/json/JSONObject", DoNotGenerateAcw = true)]
    public class JSONObject : Java.Lang.Object
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("org/json/JSONObject", typeof(JSONObject));

        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe JSONObject(string json) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            IntPtr native_json = JNIEnv.NewString(json);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_json);
                var __r = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_json);
            }
        }

        protected JSONObject(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Only JniPeerMembers is overridden here, while Mono.Android's binding also overrides
        /// ThresholdClass and ThresholdType; in this stub those two stay the java/lang/Object ones.
        /// </summary>
        public override JniPeerMembers JniPeerMembers => _members;
    }
}
