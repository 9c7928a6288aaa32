using System;
using System.Security.Cryptography;
using System.Text;

namespace LISSDataManager1V0.Utilities
{
    public class CryptoEngine
    {
        private static readonly byte[] CypherKey = Encoding.UTF8.GetBytes("__CYPHER_KEY_PLACEHOLDER__");

        /// <summary>
        /// Null, empty or whitespace-only input is returned unchanged and never encrypted. Decrypt
        /// passes such values back the same way.
        /// </summary>
        public static string Encrypt(string input)
        {
            if (string.IsNullOrWhiteSpace(input)) return input;
            var inputArray = Encoding.UTF8.GetBytes(input);

            byte[] tdesKey = new byte[24];
            // Only the first 24 bytes of CypherKey are used, and BlockCopy throws if it holds
            // fewer than 24.
            System.Buffer.BlockCopy(CypherKey, 0, tdesKey, 0, 24);
            //Set the secret key for the tripleDES algorithm
            //Mode of operation. there are other 4 modes. We choose ECB(Electronic code Book)
            //Padding mode(if any extra byte added)
            var tdes = new TripleDESCryptoServiceProvider()
            {
                Key = tdesKey,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform crytoTransform = tdes.CreateEncryptor();
            // PKCS7 pads to whole 8-byte blocks, so 5 input bytes become 8 (12 Base64 characters)
            // and 8 bytes become 16 (24 characters).
            var resultArray = crytoTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(string input)
        {
            if (string.IsNullOrWhiteSpace(input)) return input;
            // Input that is not Base64 throws FormatException here. A wrong key or altered data
            // usually throws CryptographicException at the padding check.
            var inputArray = Convert.FromBase64String(input);

            byte[] tdesKey = new byte[24];
            System.Buffer.BlockCopy(CypherKey, 0, tdesKey, 0, 24);
            //Set the secret key for the tripleDES algorithm
            //Mode of operation. there are other 4 modes. We choose ECB(Electronic code Book)
            //Padding mode(if any extra byte added)
            var tdes = new TripleDESCryptoServiceProvider()
            {
                Key = tdesKey,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cryptoTransform = tdes.CreateDecryptor();

            var resultArray = cryptoTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
            tdes.Clear();
            // ASCIIEncoding.UTF8 is the same UTF-8 encoding Encrypt used, not ASCII.
            return ASCIIEncoding.UTF8.GetString(resultArray);
        }
    }
}
