using System;
using System.Security.Cryptography;
using System.Text;
using BELRENEXBase;

namespace UnityExtensions
{
    public static class StringExtensions
    {
        // AES with the game's own key; a fresh IV leads each cipher text, all in Base64.
        static readonly byte[] s_key = SHA256.HashData(Encoding.UTF8.GetBytes("VNUIManager.VersionInfo"));

        public static string Encrypt(this string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = s_key;
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
                return Convert.ToBase64String([.. aes.IV, .. cipher]);
            }
        }

        /// <summary>
        /// Gives string.Empty for text that doesn't decrypt.
        /// </summary>
        public static string Decrypt(this string text)
        {
            try
            {
                byte[] data = Convert.FromBase64String(text);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = s_key;
                    return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }

    public static class ActionExtensions
    {
        /// <summary>
        /// Invokes the action when it has subscribers; a null action does nothing.
        /// </summary>
        public static void InvokeEvent(this BELRENEXAction action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
