/*
 * Turns a string into uppercase hex by XORing each character with a key stream, and reverses that
 * by reading the hex back two digits at a time. Both directions build the key stream from growing
 * prefixes of the same embedded key. They then walk the text one index at a time, carrying the
 * output string through ref parameters.
 */
using System;

namespace MidMarkEMRWPF
{
    public class CommonFunc
    {
        //Encrypt
        public static string EnCrypt(string textData)
        {
            var encryptionKey = "YOUR_ENCRYPTION_KEY";
            string keyStream = "";
            string hexString = "";

            BuildKeyStream(ref textData, ref encryptionKey, out keyStream);

            for (int i = 0; i < textData.Length; i++)
            {
                EnCryptText(ref textData, ref keyStream, ref hexString, i);
            }
 
            return hexString;
        }

        //DeCrypt
        public static string DeCrypt(string encrypedText)
        {
            string decrypted = "";
            string keyStream;
            var encryptionKey = "YOUR_ENCRYPTION_KEY";
            // Each pair of hex digits stands for one character, so an odd trailing digit is
            // ignored.
            int length = encrypedText.Length / 2;

            BuildDecryptionKeyStream(ref encryptionKey, ref length, out keyStream);

            for (int i = 0; i < length; i++)
            {
                decrypted = DeCrypText(ref encrypedText, ref keyStream, decrypted, i);
            }
            
            return decrypted;
        }

        private static string DeCrypText(ref string encrypedText, ref string keyStream, string decrypted, int i)
        {
            var keyChar = Convert.ToChar(keyStream.Substring(i, 1));

            int code = int.Parse(encrypedText.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);

            var textChar = Convert.ToChar(code);

            int xor = keyChar ^ textChar;

            decrypted = decrypted + Convert.ToChar(xor).ToString();
            return decrypted;
        }

        private static void BuildKeyStream(ref string textData, ref string key, out string keyStream)
        {
            int keyLength = 0;
            keyStream = "";

            // Starting at 0 only adds an empty prefix first, so the character sequence matches a
            // start at 1. For a key "ABC" the prefixes run "A", "AB", "ABC", "" and repeat, giving
            // "AABABCAAB...". Text character i is XORed with stream character i.
            if (!(textData.Length > 2)) keyLength = 1;

            for (int i = 0; i <= textData.Length - 1; i++)
            {
                keyStream = keyStream + key.Substring(0, keyLength);

                keyLength = keyLength + 1;

                if (keyLength > key.Length) keyLength = 0;
            }
        }

        private static void EnCryptText(ref string textData, ref string keyStream, ref string hexString, int i)
        {
            char keyChar = Convert.ToChar(keyStream.Substring(i, 1));

            char textChar = Convert.ToChar(textData.Substring(i, 1));

            int xor = keyChar ^ textChar;

            string hex = xor.ToString("X");

            // Pads to two digits so decryption can read fixed pairs; for example, an XOR result of
            // 10 gives "A", which is stored as "0A".
            if (hex.Length == 1)
            {
                hex = "0" + hex;
            }

            hexString = hexString + hex;
        }

        private static void BuildDecryptionKeyStream(ref string key, ref int length, out string keyStream)
        {
            int keyLength = 1;
            keyStream = "";

            //pad the key out to the length of the encryptedText 
            for (int i = 0; i <= length - 1; i++)
            {
                keyStream = keyStream + key.Substring(0, keyLength);
                keyLength++;
                if (keyLength > key.Length) keyLength = 0;
            }
        }
    }
}
