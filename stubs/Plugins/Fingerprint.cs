// Stand-in for Plugin.Fingerprint: the stand-in phone's device-credential prompt. It is shown on the
// screen as an outside app; the person's answer is DeviceCredential.Answer (confirm by default).
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Fingerprint.Abstractions
{
    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
        public string CancelTitle { get; set; }
        public bool AllowAlternativeAuthentication { get; set; }
    }

    public class FingerprintAuthenticationResult
    {
        public bool Authenticated { get; set; }
    }

    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new DeviceCredential();
    }

    public class DeviceCredential : IFingerprint
    {
        /// <summary>Whether the stand-in phone has a lock screen (a passcode, and no fingerprint sensor).</summary>
        public static bool HasPasscode { get; set; } = true;

        /// <summary>What the person answers to the prompt.</summary>
        public static bool Answer { get; set; } = true;

        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false)
        {
            return Task.FromResult(HasPasscode && allowAlternativeAuthentication);
        }

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig)
        {
            var authenticated = HasPasscode && authRequestConfig.AllowAlternativeAuthentication && Answer;
            StandInDevice.Show("Device credential", authRequestConfig.Title + ": " + authRequestConfig.Reason + (authenticated ? " (confirmed)" : " (" + (authRequestConfig.CancelTitle ?? "cancelled") + ")"));
            return Task.FromResult(new FingerprintAuthenticationResult { Authenticated = authenticated });
        }
    }
}
