/*
 * Platform file hooks: store card bytes and report a bool, and unzip a file tied to a certificate
 * id into strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IxraTia.Sante.Services.Interfaces
{
    public interface IFileService
    {
        Task<bool> DownloadTPCard(byte[] bytes);

        List<string> DeZipFile(string certificateId);
    }
}
