// Stand-in for the chat SDK's Kotlin data class com.prirarex.innsochat.core.rest.dto.BotDTO (the Java side of the chat
// binding's BotDTO) and its companion object's JSON factory.
using StandIn.Java;
using StandIn.Jvm;

namespace StandIn.PrirarexSdk
{
    /// <summary>
    /// Unlike a Kotlin data class, which compares and prints by its fields, this stub overrides
    /// neither Equals, GetHashCode nor ToString, so two equal bots stay unequal.
    /// </summary>
    [JavaClass("com/prirarex/innsochat/core/rest/dto/BotDTO")]
    public sealed class BotDTO
    {
        [JavaMember("Companion", "Lcom/prirarex/innsochat/core/rest/dto/BotDTO$Companion;")]
        public static readonly Companion companion = new Companion();

        private readonly string? _botProvider;
        private readonly string? _botConfigName;

        [JavaMember("<init>", "(Ljava/lang/String;Ljava/lang/String;)V")]
        public BotDTO(string? botProvider, string? botConfigName)
        {
            _botProvider = botProvider;
            _botConfigName = botConfigName;
        }

        [JavaMember("getBotProvider", "()Ljava/lang/String;")]
        public string? getBotProvider() => _botProvider;

        [JavaMember("getBotConfigName", "()Ljava/lang/String;")]
        public string? getBotConfigName() => _botConfigName;

        [JavaMember("component1", "()Ljava/lang/String;")]
        public string? component1() => _botProvider;

        [JavaMember("component2", "()Ljava/lang/String;")]
        public string? component2() => _botConfigName;

        [JavaMember("copy", "(Ljava/lang/String;Ljava/lang/String;)Lcom/prirarex/innsochat/core/rest/dto/BotDTO;")]
        public BotDTO copy(string? botProvider, string? botConfigName) => new BotDTO(botProvider, botConfigName);

        [JavaClass("com/prirarex/innsochat/core/rest/dto/BotDTO$Companion")]
        public sealed class Companion
        {
            /// <summary>A bot from its JSON description; a missing field gives null.</summary>
            [JavaMember("fromJSON", "(Lorg/json/JSONObject;)Lcom/prirarex/innsochat/core/rest/dto/BotDTO;")]
            public BotDTO fromJSON(JSONObject jsonObject)
            {
                return new BotDTO(jsonObject.optString("botProvider", null), jsonObject.optString("botConfigName", null));
            }
        }
    }
}
