/*
 * Computes a file's MD5 as 32 uppercase hex characters; for example, bytes AB 01 become "AB-01"
 * and then "AB01". Any error, such as a missing file, returns "". FileShare.ReadWrite lets it hash
 * files that other processes have open for writing.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace UpgradeUtilities
{
    public class MD5
    {
        public static string GetFileMD5(string pathName)
        {
            string strResult = "";
            string strHashData = "";

            byte[] arrbytHashValue;
            FileStream oFileStream = null;

            MD5CryptoServiceProvider oMD5Hasher =
                        new MD5CryptoServiceProvider();
            try
            {
                oFileStream = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                arrbytHashValue = oMD5Hasher.ComputeHash(oFileStream);
                oFileStream.Close();

                //由以连字符分隔的十六进制对字符串来表示字节数组
                strHashData = System.BitConverter.ToString(arrbytHashValue);

                strHashData = strHashData.Replace("-", "");

                strResult = strHashData;

            }
            catch (System.Exception)
            { }
        
            return strResult;
        }
    }
}
