/*
 * Encrypts strings to Base64 and decrypts them back with AES (Rijndael) in ECB mode with PKCS7
 * padding, using one fixed key held in a static field. Each call builds its own RijndaelManaged
 * from the key's UTF-8 bytes, so calls share no cipher state. Text goes through UTF-8 encoding,
 * one TransformFinalBlock call and Base64 encoding, and the decrypt methods run that path in
 * reverse. The VI variants also assign an IV string to the cipher.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CyriNex
{
    public class AESOperation
    {
        /// <summary>
        /// Its UTF-8 bytes become the cipher key, so their count must be a valid AES key size (16,
        /// 24 or 32 bytes), or assigning Key throws.
        /// </summary>
        private static String key = "PLACEHOLDER_KEY_";//AES-128 秘钥

        public static String AESEncryptVI(string toEncrypt,string iv)
        {
            
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            byte[] ivArray = UTF8Encoding.UTF8.GetBytes(iv);
            // The IV's UTF-8 bytes must match the 16-byte block size, or this assignment throws.
            rDel.IV = ivArray;
            ICryptoTransform cTransform = rDel.CreateEncryptor();

            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        public static String AESDecryptVI(String toDecrypt,string iv)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            byte[] ivArray = UTF8Encoding.UTF8.GetBytes(iv);
            rDel.IV = ivArray;

            ICryptoTransform cTransform = rDel.CreateDecryptor();

            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return UTF8Encoding.UTF8.GetString(resultArray);

        }

        // ECB模式下的加解密
        // 加密
        public static String Encrypt(string toEncrypt)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();

            // PKCS7 always adds 1 to 16 bytes. A 5-byte input pads to 16 bytes (24 Base64
            // characters), and a 16-byte input pads to 32 bytes (44 characters).
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        // 解密
        public static String Decrypt(String toDecrypt)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
            // Nothing here catches errors, so bad Base64 or a padding failure during decryption
            // reaches the caller as an exception.
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();

            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
