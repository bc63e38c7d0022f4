/*
 * Wraps a text message in a hybrid envelope: a fresh GUID string serves as the pass phrase for
 * password-based Rijndael CBC encryption, and that GUID is RSA-encrypted and placed in front of
 * the output. Encrypt signs the plain text first and puts the Base64 signature before it inside
 * the symmetric payload. Decrypt undoes this in mirror order: it splits off the RSA block,
 * recovers the GUID, decrypts, splits off the signature and checks it. Every key blob, salt, hash
 * name and init vector comes from TrackerData calls. The remaining members pass straight through
 * to DateTime, WPF and Amib.Threading operations.
 */
using Views;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media.Effects;
using Amib.Threading;
using System.Collections;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;

namespace Views
{
    /// <summary>
    /// Holds no state: each call builds its own RSA or Rijndael objects, so nothing is shared
    /// between calls.
    /// </summary>
    public static class CryptoHelper
    {

        public static string Encrypt(string plainText) {
            // A new GUID per call gives each message its own pass phrase. Its 36-character string
            // form becomes 72 bytes once RsaEncrypt encodes it as UTF-16.
            Guid sessionGuid = Guid.NewGuid();
            string sessionKey = sessionGuid.ToString();
            string encryptedKey = RsaEncrypt(sessionKey);
            // The signature covers the plain text alone, not the GUID, so Decrypt verifies only
            // the message part.
            string signature = Sign(plainText);
            string cipherText = EncryptAes(
                string.Concat(signature, plainText),
                sessionKey,
                TelraRix.TrackerData.DecodeString6(2142989990),
                TelraRix.TrackerData.DecodeString(1703544172),
                2,
                TelraRix.TrackerData.DecodeString5(30271824),
                256
            );
            // The RSA part comes first. Decrypt takes it as exactly 172 characters, the Base64
            // length of a 128-byte block: 128 bytes fill 43 groups of three, and each group is
            // written as four characters.
            return encryptedKey + cipherText;
        }

        public static string Decrypt(string data) {
            string encryptedKey = data.Substring(0, 172);
            string cipherText = data.Substring(172);
            string sessionKey = RsaDecrypt(encryptedKey);
            // An empty recovered key stops here with null, so the symmetric step is never
            // attempted.
            if (string.IsNullOrEmpty(sessionKey)) return null;
            string decrypted = DecryptAes(cipherText, sessionKey, TelraRix.TrackerData.DecodeString3(361327465), TelraRix.TrackerData.DecryptString3(1354512446), 2, TelraRix.TrackerData.DecodeString4(1906302324), 256);
            // The signature prefix is split at 172 characters for the same reason as the RSA
            // block.
            string signature = decrypted.Substring(0, 172);
            string message = decrypted.Substring(172);
            // A failed check returns null rather than throwing, so callers must test for null.
            return VerifySignature(message, signature) ? message : null;
        }

        public static string EncryptAes(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize) {
            // Empty or null input skips encryption and returns a fixed value from TrackerData.
            if (string.IsNullOrEmpty(plainText)) return TelraRix.TrackerData.DecryptString3(1354512414);
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);
            // With keySize 256, 256 / 8 gives 32 bytes of derived key material.
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            string cipherText = null;
            using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes)) {
                using (MemoryStream memoryStream = new MemoryStream()) {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                        cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                        // FlushFinalBlock writes the padded last block before ToArray reads the
                        // stream. Without it the output would lack its final block.
                        cryptoStream.FlushFinalBlock();
                        byte[] cipherTextBytes = memoryStream.ToArray();
                        cipherText = Convert.ToBase64String(cipherTextBytes);
                        memoryStream.Close();
                        cryptoStream.Close();
                    }
                }
            }
            symmetricKey.Clear();
            return cipherText;
        }

        public static string DecryptAes(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize) {
            if (string.IsNullOrEmpty(cipherText)) return TelraRix.TrackerData.DecryptString2(1140769476);
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            // The buffer is sized to the ciphertext length, because padded plaintext is never
            // longer than its ciphertext.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];
            int decryptedByteCount = 0;
            string plainText = null;
            using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes)) {
                using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes)) {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
                        decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                        // Only decryptedByteCount bytes are decoded, so the unused zero bytes at
                        // the end of the buffer are dropped.
                        plainText = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                    }
                }
            }
            symmetricKey.Clear();
            return plainText;
        }

        static string Sign(string text) {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            byte[] keyBlob = Convert.FromBase64String(TelraRix.TrackerData.DecryptString3(1354512445));
            rsa.ImportCspBlob(keyBlob);
            // The text is hashed as UTF-16 bytes with SHA-1. VerifySignature encodes and hashes
            // the same way, because any other encoding would give a different hash.
            byte[] data = Encoding.Unicode.GetBytes(text);
            byte[] hash = new SHA1Managed().ComputeHash(data);
            byte[] signature = rsa.SignHash(hash, TelraRix.TrackerData.DecodeString5(30271827));
            return Convert.ToBase64String(signature);
        }

        static bool VerifySignature(string text, string signature) {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            byte[] keyBlob = Convert.FromBase64String(TelraRix.TrackerData.DecryptString2(1140769477));
            rsa.ImportCspBlob(keyBlob);
            byte[] data = Encoding.Unicode.GetBytes(text);
            byte[] hash = new SHA1Managed().ComputeHash(data);

            // The signature arrives as Base64 and is decoded back to raw bytes before it is
            // compared with the hash.
            return rsa.VerifyHash(hash, TelraRix.TrackerData.DecodeString3(361327464), Convert.FromBase64String(signature));
        }

        static string RsaEncrypt(string text) {
            byte[] data = Encoding.Unicode.GetBytes(text);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            byte[] keyBlob = Convert.FromBase64String(TelraRix.TrackerData.DecodeString5(30271826));
            rsa.ImportCspBlob(keyBlob);
            // Passing false selects PKCS#1 v1.5 padding instead of OAEP. RsaDecrypt also passes
            // false, which the two sides need in order to match.
            byte[] encrypted = rsa.Encrypt(data, false);
            string result = Convert.ToBase64String(encrypted);
            return result;
        }

        static string RsaDecrypt(string text) {
            byte[] data = Convert.FromBase64String(text);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            byte[] keyBlob = Convert.FromBase64String(TelraRix.TrackerData.DecryptString3(1354512444));
            rsa.ImportCspBlob(keyBlob);
            byte[] decrypted = rsa.Decrypt(data, false);
            // Decoding as UTF-16 matches the encoding RsaEncrypt applied to the GUID string.
            string result = Encoding.Unicode.GetString(decrypted);
            return result;
        }

        /// <summary>
        /// Returns a new DateTime. The date passed by ref is left unchanged.
        /// </summary>
        internal static DateTime AddDays(ref DateTime date, double days, int key1, int key2) {
            return date.AddDays(days);
        }

        internal static DateTime AddTime(DateTime date, TimeSpan time, int key1, int key2) {
            return date + time;
        }

        internal static void RunAction(Action action, int key1, int key2) {
            action.Invoke();
        }

        internal static ItemContainerGenerator GetItemContainerGenerator(ItemsControl control, int key1, int key2) {
            return control.ItemContainerGenerator;
        }

        internal static bool IsDigits(string text, int key1, int key2) {
            return TelraRix.Extension.StringExtension.IsDigits(text);
        }

        /// <summary>
        /// Queues the callback on the given group at the given priority and returns the handle for
        /// its result.
        /// </summary>
        internal static IWorkItemResult QueueWorkItem(Amib.Threading.Internal.WorkItemsGroupBase group, WorkItemCallback callback, WorkItemPriority priority, int key1, int key2) {
            return group.QueueWorkItem(
                callback,
                priority
            );
        }

        internal static object GetItemAt(ItemCollection items, int index, int key1, int key2) {
            // Indexes the collection directly, so an index out of range throws.
            return items[index];
        }

        internal static System.Collections.IList GetRemovedItems(SelectionChangedEventArgs args, int key1, int key2) {
            return args.RemovedItems;
        }

        internal static bool CollectionContains(CollectionView view, object item, int key1, int key2) {
            return view.Contains(item);
        }

        internal static void AddClickHandler(MenuItem menuItem, RoutedEventHandler handler, int key1, int key2) {
            // Adds to the event rather than replacing it, so calling this twice with one handler
            // makes it run twice per click.
            menuItem.Click += handler;
        }
    }
}
