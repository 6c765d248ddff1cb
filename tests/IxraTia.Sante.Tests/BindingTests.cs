using System.Collections.Generic;
using Android.Runtime;
using Com.Prirarex.Innsochat;
using Com.Prirarex.Innsochat.Core.Rest.Dto;
using Com.Prirarex.Innsochat.Logic;
using IxraTia.Sante.Commons;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>
    /// The chat SDK's binding (001): its generated code runs unchanged over the stand-in JNI and gives back what the
    /// Java side stored. The chat is one per process, as the app's, so these run with the phone tests, one at a time.
    /// </summary>
    [Collection("Phone")]
    public class BindingTests
    {
        [Fact]
        public void BotDtoAndResultWrapperRoundTripThroughJni()
        {
            var bot = new BotDTO("Prirarex", "expat-fr");
            Assert.Equal("Prirarex", bot.BotProvider);
            Assert.Equal("expat-fr", bot.BotConfigName);
            Assert.Equal(("Prirarex", "expat-fr"), (bot.Component1(), bot.Component2()));
            var copy = bot.Copy(null, "expat-en");
            Assert.Null(copy.BotProvider);
            Assert.Equal("expat-en", copy.BotConfigName);
            Assert.Equal("expat-fr", bot.BotConfigName);

            // The binding has no accessor for the companion field; read it as a generated accessor would.
            var field = new XAPeerMembers("com/prirarex/innsochat/core/rest/dto/BotDTO", typeof(BotDTO)).StaticFields
                .GetObjectValue("Companion.Lcom/prirarex/innsochat/core/rest/dto/BotDTO$Companion;");
            var companion = Java.Lang.Object.GetObject<BotDTO.Companion>(field.Handle, JniHandleOwnership.TransferLocalRef);
            var parsed = companion.FromJSON(new Org.Json.JSONObject("{\"botProvider\":\"Prirarex\",\"botConfigName\":\"expat-de\"}"));
            Assert.Equal(("Prirarex", "expat-de"), (parsed.BotProvider, parsed.BotConfigName));

            var success = new ResultWrapper.Success(bot);
            Assert.Same(bot, success.Data);
            success.Data = parsed;
            Assert.Same(parsed, success.Component1());
            Assert.Same(bot, success.Copy(bot).Data);
            Assert.Same(parsed, success.Data);

            var cause = new Java.Lang.Throwable("The chat server did not answer");
            var error = new ResultWrapper.Error(504, "GATEWAY_TIMEOUT", "Try again later", cause);
            Assert.Equal(504, error.HttpStatus);
            Assert.Equal("GATEWAY_TIMEOUT", error.ErrorCode);
            Assert.Equal("Try again later", error.ErrorMessage);
            Assert.Same(cause, error.Throwable);
            Assert.Equal((504, "GATEWAY_TIMEOUT", "Try again later"), (error.Component1(), error.Component2(), error.Component3()));
            Assert.Same(cause, error.Component4());
            var notFound = error.Copy(404, null, "No bot", null);
            Assert.Equal((404, null, "No bot"), (notFound.HttpStatus, notFound.ErrorCode, notFound.ErrorMessage));
            Assert.Null(notFound.Throwable);
        }

        [Fact]
        public void ChatKeepsTheMembersAttributesSetAfterInit()
        {
            var activity = new Android.App.Activity();
            PrirarexChat.Init(activity, new PrirarexChat.Config(Settings.PrirarexChatUrl, Settings.PrirarexChatTenantSid, Settings.PrirarexChatConfigSid));

            // As PrirarexChatService.SetAttributes does, for one member and then another.
            foreach (var member in new[] { ("100234", "Martin", "Claire"), ("200567", "Durand", "Paul") })
            {
                PrirarexChat.Instance.GetAttributes().Customs.Clear();
                PrirarexChat.Instance.GetAttributes().Customs.Add("Numero_Adhérent", member.Item1);
                PrirarexChat.Instance.GetAttributes().Customs.Add("Nom_Client", member.Item2);
                PrirarexChat.Instance.GetAttributes().Customs.Add("Prenom_Client", member.Item3);
            }

            var expected = new[]
            {
                new KeyValuePair<string, string>("Numero_Adhérent", "200567"),
                new KeyValuePair<string, string>("Nom_Client", "Durand"),
                new KeyValuePair<string, string>("Prenom_Client", "Paul"),
            };
            Assert.Equal(expected, PrirarexChat.Instance.GetAttributes().Customs);

            var sdk = StandIn.PrirarexSdk.PrirarexChat.INSTANCE;
            Assert.Equal(Settings.PrirarexChatUrl, sdk.Configuration.Url);
            Assert.Equal(Settings.PrirarexChatTenantSid, sdk.Configuration.TenantSid);
            Assert.Equal(Settings.PrirarexChatConfigSid, sdk.Configuration.ConfigSid);
            Assert.NotNull(sdk.Activity);
            Assert.Equal(new object[] { "Numero_Adhérent", "200567", "Nom_Client", "Durand", "Prenom_Client", "Paul" },
                System.Linq.Enumerable.SelectMany(sdk.getAttributes().getCustoms(), e => new[] { e.Key, e.Value }));
        }
    }
}
