/*
 * Checks the chat SDK's generated binding by calling it as app code would: constructors,
 * properties, the ComponentN accessors and Copy on its data classes, plus a static companion field
 * read by hand through XAPeerMembers. The second test signs in through the nested Phone helper and
 * then checks the chat's configuration and the member attributes it was started with. The Phone
 * collection keeps both tests from overlapping the single chat instance.
 */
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
    /// The chat SDK's binding (Com.Prirarex.Innsochat): its generated code runs unchanged over the stand-in JNI and gives back what the
    /// Java side stored. The chat is one per process, as the app's, so these run with the phone tests, one at a time.
    /// </summary>
    [Collection("Phone")]
    public class BindingTests
    {
        [Fact]
        public void BotDtoAndResultWrapperRoundTripThroughJni()
        {
            // Provider and config name are passed in constructor order and come back through both
            // the properties and Component1 and Component2.
            var bot = new BotDTO("Prirarex", "expat-fr");
            Assert.Equal("Prirarex", bot.BotProvider);
            Assert.Equal("expat-fr", bot.BotConfigName);
            Assert.Equal(("Prirarex", "expat-fr"), (bot.Component1(), bot.Component2()));
            // Copy replaces every field, so a null provider gives a null provider, and the source
            // object keeps its own values.
            var copy = bot.Copy(null, "expat-en");
            Assert.Null(copy.BotProvider);
            Assert.Equal("expat-en", copy.BotConfigName);
            Assert.Equal("expat-fr", bot.BotConfigName);

            // The binding has no accessor for the companion field; read it as a generated accessor would.
            var field = new XAPeerMembers("com/prirarex/innsochat/core/rest/dto/BotDTO", typeof(BotDTO)).StaticFields
                .GetObjectValue("Companion.Lcom/prirarex/innsochat/core/rest/dto/BotDTO$Companion;");
            // TransferLocalRef gives the wrapper the JNI local reference, so it owns the reference
            // and releases it.
            var companion = Java.Lang.Object.GetObject<BotDTO.Companion>(field.Handle, JniHandleOwnership.TransferLocalRef);
            // FromJSON picks the two fields by name, giving a second DTO with config name
            // expat-de.
            var parsed = companion.FromJSON(new Org.Json.JSONObject("{\"botProvider\":\"Prirarex\",\"botConfigName\":\"expat-de\"}"));
            Assert.Equal(("Prirarex", "expat-de"), (parsed.BotProvider, parsed.BotConfigName));

            var success = new ResultWrapper.Success(bot);
            Assert.Same(bot, success.Data);
            // Data can be set, and Component1 reads the current value rather than the one passed
            // to the constructor.
            success.Data = parsed;
            Assert.Same(parsed, success.Component1());
            // Copy builds a new wrapper around its argument, and the source wrapper keeps the DTO
            // set above.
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
            // Null arguments to Copy give null fields instead of keeping the old ones, so
            // ErrorCode and Throwable both end up null.
            var notFound = error.Copy(404, null, "No bot", null);
            Assert.Equal((404, null, "No bot"), (notFound.HttpStatus, notFound.ErrorCode, notFound.ErrorMessage));
            Assert.Null(notFound.Throwable);
        }

        [Fact]
        public void AfterSignInTheDashboardStartsTheChatWithTheMembersNumberAndNames()
        {
            // Disposing the returned screen closes the app after the checks.
            using (new Phone().SignInAsAlice())
            {
                var sdk = StandIn.PrirarexSdk.PrirarexChat.INSTANCE;
                Assert.Equal(Settings.PrirarexChatUrl, sdk.Configuration.Url);
                Assert.Equal(Settings.PrirarexChatTenantSid, sdk.Configuration.TenantSid);
                Assert.Equal(Settings.PrirarexChatConfigSid, sdk.Configuration.ConfigSid);
                // The attributes come in the order member number, last name, first name, and the
                // values are the signed-in member's.
                Assert.Equal(new[]
                {
                    new KeyValuePair<string, string>("Numero_Adhérent", "100245"),
                    new KeyValuePair<string, string>("Nom_Client", "MARTIN"),
                    new KeyValuePair<string, string>("Prenom_Client", "ALICE"),
                }, PrirarexChat.Instance.GetAttributes().Customs);
            }
        }

        /// <summary>
        /// The sign-in helpers are protected on PhoneTest, which this class does not derive from,
        /// so a small subclass exposes them.
        /// </summary>
        private sealed class Phone : PhoneTest
        {
            public StandIn.Phone.Screen SignInAsAlice() => SignIn("alice@example.com", "alice123");
        }
    }
}
