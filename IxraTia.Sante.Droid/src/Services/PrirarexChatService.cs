/*
 * Wraps the chat SDK. Init configures its shared instance with the current activity and the chat
 * settings. SetAttributes replaces that instance's custom attributes with the member's number and
 * names, so it relies on the SDK's Instance being set up. Both methods store and log any exception
 * and return normally.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Prirarex.Innsochat;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Services.Interfaces;
using Plugin.CurrentActivity;
using PageUpX.Core.Log;
using Xamarin.Forms;

[assembly: Dependency(typeof(IxraTia.Sante.Droid.Services.PrirarexChatService))]

namespace IxraTia.Sante.Droid.Services
{
    public class PrirarexChatService : Sante.Services.Interfaces.IPrirarexChatService
    {
        /// <summary>
        /// The init.
        /// </summary>
        public void Init()
        {
            try
            {
                // The activity is read at call time, so Init should run while an activity is
                // current.
                PrirarexChat.Init(CrossCurrentActivity.Current.Activity,
                               new PrirarexChat.Config(Settings.PrirarexChatUrl, Settings.PrirarexChatTenantSid, Settings.PrirarexChatConfigSid));
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                DependencyService.Get<ILoggerService>().Error(null, e);
            }
        }
        
        /// <summary>
        /// The set attributes.
        /// </summary>
        public void SetAttributes(string adherentNumber, string adherentLastName, string adherentFirstName)
        { 
            try
            {
                // Clears the custom attributes first, so values from an earlier call are removed
                // before the three new ones are added.
                PrirarexChat.Instance.GetAttributes().Customs.Clear();
                PrirarexChat.Instance.GetAttributes().Customs.Add("Numero_Adhérent", adherentNumber);
                PrirarexChat.Instance.GetAttributes().Customs.Add("Nom_Client", adherentLastName);
                PrirarexChat.Instance.GetAttributes().Customs.Add("Prenom_Client", adherentFirstName);
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                DependencyService.Get<ILoggerService>().Error(null, e);
            }
        }
    }
}
