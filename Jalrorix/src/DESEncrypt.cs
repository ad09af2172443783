/*
 * Encrypts strings with Triple DES into Base64 ciphertext and decrypts them back. Both directions
 * build the key and IV from the UTF-8 bytes of the stored strings. The text itself is converted
 * with EncodingMode, so a value only round-trips when both sides use the same key, IV and
 * encoding. Dispose clears the shared provider, and the finalizer calls Dispose as well.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Jalrorix
{
    public class DESEncrypt:IDisposable
    {
        #region 公共参数
        /// <summary>
        /// 密钥
        /// </summary>
        private string _key = "REPLACE_WITH_24CHAR_KEY!";
        /// <summary>
        /// 初始化向量（只支持8位）
        /// </summary>
        private string _iv = "IV8CHARS";

        /// <summary>
        /// Setting this changes the key for later Encrypt and Decrypt calls; its UTF-8 bytes must
        /// be 16 or 24 long, the sizes Triple DES accepts.
        /// </summary>
        public string Encryptkey
        {
            set { _key = value; }
            get { return _key; }
        }
        #endregion
        private TripleDESCryptoServiceProvider _des = new TripleDESCryptoServiceProvider();
        private Encoding _encoding = Encoding.UTF8;
        public Encoding EncodingMode
        {
            set { _encoding = value; }
            get { return _encoding; }
        }
        /// <summary>
        /// 加密字段
        /// </summary>
        /// <param name="source">需要加密的字符串</param>
        /// <returns></returns>
        public string Encrypt(string source)
        {
            byte[] btKey = Encoding.UTF8.GetBytes(_key);
            byte[] btIV = Encoding.UTF8.GetBytes(_iv);
            byte[] inputBytes = this.EncodingMode.GetBytes(source);
            byte[] dataBuffer = null;
            ICryptoTransform transform = this._des.CreateEncryptor(btKey, btIV);
            using (MemoryStream ms = new MemoryStream())
            {
                CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
                cs.Write(inputBytes, 0, inputBytes.Length);
                // FlushFinalBlock pads and writes the last block; without it the ciphertext would
                // lack its final block.
                cs.FlushFinalBlock();
                dataBuffer = ms.ToArray();
                ms.Close();
                try
                {
                    cs.Close();
                }
                catch { }
            }
            return Convert.ToBase64String(dataBuffer);
        }
        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="source">待解密的字符串</param>
        /// <returns></returns>
        public string Decrypt(string source)
        {
            byte[] btKey = Encoding.UTF8.GetBytes(_key);
            byte[] btIV = Encoding.UTF8.GetBytes(_iv);
            // Throws FormatException if source is not valid Base64; a wrong key or altered
            // ciphertext normally fails at FlushFinalBlock with a padding error.
            byte[] inputBytes = Convert.FromBase64String(source);
            byte[] decryptBytes = null;

            ICryptoTransform transform = this._des.CreateDecryptor(btKey, btIV);
            using (MemoryStream ms = new MemoryStream())
            {
                CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
                cs.Write(inputBytes, 0, inputBytes.Length);
                cs.FlushFinalBlock();
                decryptBytes = ms.ToArray();
                ms.Close();
                try
                {
                    cs.Close();
                }
                catch { }
            }
            // The decoded bytes are turned into text with EncodingMode, so it must match the mode
            // used when encrypting.
            return this.EncodingMode.GetString(decryptBytes);
        }
       
        /// <summary>
        /// 释放当前使用的资源
        /// </summary>
        public void Dispose()
        {
            _des.Clear();
        }

        ~DESEncrypt()
        {
            this.Dispose();
        }
    }
}
