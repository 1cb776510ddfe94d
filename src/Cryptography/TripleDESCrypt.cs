using System.Security.Cryptography;

namespace CYBEVIO.Cryptography
{
    /// <summary>
    /// Triple DES (CBC with a zero IV, PKCS7 padding) under a 16- or 24-byte key.
    /// </summary>
    public class TripleDESCrypt
    {
        TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

        public TripleDESCrypt(byte[] key)
        {
            des.Key = key;
            des.IV = new byte[8];
        }

        public byte[] EncryptTripleDESToByte(byte[] data)
        {
            return des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
        }

        public byte[] DecryptTripleDESToByte(byte[] data)
        {
            return des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
        }
    }
}
