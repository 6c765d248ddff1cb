/*
 * Turns a string into an encrypted string and back, using a key supplied by the caller.
 */
namespace IxraTia.Sante.Services.Interfaces
{
    public interface ICryptographyService
    {
        string Encrypt(string base64imageToEncrypt, string key);

        string Decrypt(string base64imageToDecrypt, string key);
    }
}
