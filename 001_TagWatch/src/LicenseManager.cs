/*
 * Checks a licence key against the reader's serial. A key is the base64 of an ECDSA P-256 SHA-256
 * signature (IEEE P1363, r then s) over the UTF-8 serial, verified with the public key below; the
 * matching private key is not part of TagWatch.
 */
namespace TagWatch;

public static class LicenseManager
{
    private const string PublicKey =
        "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAERMYd6mpRNW37b7gR1MP5S97IXiV0ZbdDYh16bKds2TJxUlaHVfVmtZHwO/3Wmv+g4Igb2JSUD2ENdd9CPlma8Q==";

    public static bool IsValid(string serial, string key)
    {
        using var ecdsa = System.Security.Cryptography.ECDsa.Create();
        ecdsa.ImportSubjectPublicKeyInfo(System.Convert.FromBase64String(PublicKey), out _);
        var signature = new byte[64];
        return System.Convert.TryFromBase64String(key, signature, out int length) && length == signature.Length
            && ecdsa.VerifyData(System.Text.Encoding.UTF8.GetBytes(serial), signature, System.Security.Cryptography.HashAlgorithmName.SHA256);
    }
}
