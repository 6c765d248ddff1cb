/*
 * Takes image bytes and returns resized image bytes.
 */
namespace IxraTia.Sante.Services.Interfaces
{
    public interface IImageService
    {
        byte[] ResizeImage(byte[] bytes);
    }
}
