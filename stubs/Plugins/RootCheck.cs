// Stand-in for Xamarin.Forms.RootCheck: whether the stand-in phone is rooted (not by default).
namespace Xamarin.Forms.RootCheck
{
    public interface IRootCheck
    {
        bool IsDeviceRooted();
    }

    public class RootCheck : IRootCheck
    {
        public static IRootCheck Current { get; } = new RootCheck();

        /// <summary>Set when the stand-in phone is rooted.</summary>
        public static bool Rooted { get; set; }

        public bool IsDeviceRooted() => Rooted;
    }
}
