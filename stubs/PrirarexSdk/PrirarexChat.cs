// Stand-in for the chat SDK's entry point com.prirarex.innsochat.PrirarexChat (a Kotlin object), its Config and the
// chat attributes whose custom entries tag the conversation (the Java side of the chat binding's PrirarexChat).
using StandIn.Java;
using StandIn.Jvm;

namespace StandIn.PrirarexSdk
{
    [JavaClass("com/prirarex/innsochat/PrirarexChat")]
    public sealed class PrirarexChat
    {
        [JavaMember("INSTANCE", "Lcom/prirarex/innsochat/PrirarexChat;")]
        public static readonly PrirarexChat INSTANCE = new PrirarexChat();

        private readonly Attributes _attributes = new Attributes();

        private PrirarexChat()
        {
        }

        /// <summary>The activity the chat was started in, and its configuration (null until init).</summary>
        public object? Activity { get; private set; }

        public Config? Configuration { get; private set; }

        [JavaMember("init", "(Landroid/app/Activity;Lcom/prirarex/innsochat/PrirarexChat$Config;)V")]
        public static void init(object activity, Config config)
        {
            INSTANCE.Activity = activity;
            INSTANCE.Configuration = config;
        }

        [JavaMember("getAttributes", "()Lcom/prirarex/innsochat/PrirarexChat$Attributes;")]
        public Attributes getAttributes()
        {
            if (Configuration == null)
                throw new IllegalStateException("PrirarexChat.init must be called first");
            return _attributes;
        }

        [JavaClass("com/prirarex/innsochat/PrirarexChat$Config")]
        public sealed class Config
        {
            [JavaMember("<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V")]
            public Config(string url, string tenantSid, string configSid)
            {
                Url = url;
                TenantSid = tenantSid;
                ConfigSid = configSid;
            }

            public string Url { get; }

            public string TenantSid { get; }

            public string ConfigSid { get; }
        }

        [JavaClass("com/prirarex/innsochat/PrirarexChat$Attributes")]
        public sealed class Attributes
        {
            private readonly LinkedHashMap _customs = new LinkedHashMap();

            /// <summary>The custom attributes sent with the conversation, changed in place by the app.</summary>
            [JavaMember("getCustoms", "()Ljava/util/Map;")]
            public LinkedHashMap getCustoms() => _customs;
        }
    }
}
