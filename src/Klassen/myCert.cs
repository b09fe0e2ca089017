/*
 * Makes the self-signed certificate of the device server at run time (RSA 2048, SHA-256),
 * through a PKCS#12 container in memory so that the private key comes along.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace websocket_sharp_server.Klassen
{
    /// <summary>
    /// Each call makes a fresh RSA 2048-bit key pair and a self-signed X.509 v3 certificate that
    /// names the host as both issuer and subject, signed with SHA-256 and valid for ten years. Key
    /// and certificate are saved together as a PKCS#12 container in memory under a random GUID
    /// password, and then loaded as an X509Certificate2, which carries the private key that a
    /// server certificate needs.
    /// </summary>
    public class myCert
    {
        public X509Certificate2 makeCert()
        {
            var random = new SecureRandom();
            var keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, 2048));
            var keys = keyGenerator.GenerateKeyPair();

            var name = new X509Name("CN=" + System.Net.Dns.GetHostName());
            var certGenerator = new X509V3CertificateGenerator();
            // The serial is a random 120-bit probable prime, so it is positive and different from
            // one call to the next.
            certGenerator.SetSerialNumber(BigInteger.ProbablePrime(120, random));
            certGenerator.SetIssuerDN(name);
            certGenerator.SetSubjectDN(name);
            certGenerator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certGenerator.SetNotAfter(DateTime.UtcNow.AddYears(10));
            certGenerator.SetPublicKey(keys.Public);
            var cert = certGenerator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private, random));

            var store = new Pkcs12StoreBuilder().SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc).Build();
            store.SetKeyEntry("server", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
            var password = Guid.NewGuid().ToString();
            using (var stream = new MemoryStream())
            {
                store.Save(stream, password.ToCharArray(), random);
                // The password only has to live for this call, because the same string opens the
                // bytes just saved. Exportable lets the private key be exported again from the
                // returned certificate.
                return new X509Certificate2(stream.ToArray(), password, X509KeyStorageFlags.Exportable);
            }
        }
    }
}
