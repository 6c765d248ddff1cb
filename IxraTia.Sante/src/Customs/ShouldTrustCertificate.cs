/*
 * Callback that decides whether a given certificate is accepted by returning true.
 */
namespace IxraTia.Sante.Customs
{
    public delegate bool ShouldTrustCertificate(ICertificate certificate);
}
