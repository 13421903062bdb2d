/*
 * Pins web requests to one public key: a server certificate is accepted only when its public key,
 * read as a hex string, equals the configured key ignoring case.
 */
using System.Security.Cryptography.X509Certificates;

namespace Assets.scripts.Utility
{
    class AcceptAllCertificatesSignedWithASpecificKeyPublicKey : UnityEngine.Networking.CertificateHandler
    {
        // Encoded RSAPublicKey
        protected override bool ValidateCertificate(byte[] certificateData)
        {
            X509Certificate2 certificate = new X509Certificate2(certificateData);
            string pk = certificate.GetPublicKeyString();

            if (pk.ToLower().Equals(Static.Static_ServiceVariable.CertificatePublicKey.ToLower()))
                return true;

            return false;
        }
    }
}
