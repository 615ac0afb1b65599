using System;

namespace MidMarkEMRWPF
{
    public class CommonFunc
    {
        //Encrpt
        public static string EnCrypt(string textData)
        {
            var encryptionKey = "YOUR_ENCRYPTION_KEY";
            string encrypted = "";
            string hexString = "";

            TimesTextLength(ref textData, ref encryptionKey, out encrypted);

            for (int i = 0; i < textData.Length; i++)
            {
                EnCryptText(ref textData, ref encrypted, ref hexString, i);
            }
 
            return hexString;
        }

        //DeCrypt
        public static string DeCrypt(string encrypedText)
        {
            string decrypted = "";
            string encrypted;
            var encryptionKey = "YOUR_ENCRYPTION_KEY";
            int tmpIntStr = encrypedText.Length / 2;

            Decrypt(ref encryptionKey, ref tmpIntStr, out encrypted);

            for (int i = 0; i < tmpIntStr; i++)
            {
                decrypted = DeCrypText(ref encrypedText, ref encrypted, decrypted, i);
            }
            
            return decrypted;
        }

        private static string DeCrypText(ref string strDecrypt, ref string encrypted, string decrypted, int i)
        {
            var firstChar = Convert.ToChar(encrypted.Substring(i, 1));

            int second = int.Parse(strDecrypt.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);

            var secondChar = Convert.ToChar(second);

            int finalString = firstChar ^ secondChar;

            decrypted = decrypted + Convert.ToChar(finalString).ToString();
            return decrypted;
        }

        private static void TimesTextLength(ref string textData, ref string timesStr, out string finalStr)
        {
            int tmpInt = 0;
            finalStr = "";

            if (!(textData.Length > 2)) tmpInt = 1;

            for (int i = 0; i <= textData.Length - 1; i++)
            {
                finalStr = finalStr + timesStr.Substring(0, tmpInt);

                tmpInt = tmpInt + 1;

                if (tmpInt > timesStr.Length) tmpInt = 0;
            }
        }

        private static void EnCryptText(ref string textData, ref string encrypted, ref string hexString, int i)
        {
            char firstChar = Convert.ToChar(encrypted.Substring(i, 1));

            char secondChar = Convert.ToChar(textData.Substring(i, 1));

            int finalString = firstChar ^ secondChar;

            string hexVal = finalString.ToString("X");

            if (hexVal.Length == 1)
            {
                hexVal = "0" + hexVal;
            }

            hexString = hexString + hexVal;
        }

        private static void Decrypt(ref string strKey, ref int tmpIntStr, out string tmpStr)
        {
            int tmpInt = 1;
            tmpStr = "";

            //pad the key out to the length of the encryptedText 
            for (int i = 0; i <= tmpIntStr - 1; i++)
            {
                tmpStr = tmpStr + strKey.Substring(0, tmpInt);
                tmpInt++;
                if (tmpInt > strKey.Length) tmpInt = 0;
            }
        }
    }
}
