/*
 * Describes a server certificate by host, and by hash and public key as both bytes and strings.
 */
using System.Net.Http;

namespace IxraTia.Sante.Customs
{
    public interface ICertificate
    {
        string Host { get; }

        byte[] Hash { get; }

        string HashString { get; }

        byte[] PublicKey { get; }

        string PublicKeyString { get; }
    }
}
