/*
 * Platform hook that closes the running application.
 */
namespace IxraTia.Sante.Services.Interfaces
{
    public interface IDeviceService
    {
        void CloseApp();
    }
}
