/*
 * Sends a stream's content to printing under a given file name.
 */
using System.IO;

namespace IxraTia.Sante.Services.Interfaces
{
    public interface IPrintService
    {
        void Print(Stream inputStream, string fileName);
    }
}
