/*
 * File helpers of the bundle updater: the lower-case hex MD5 of a file (as files.txt lists it) and
 * the length of a file in bytes.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class Util
{
    public static string md5file(string file)
    {
        using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
        using (MD5 md5 = MD5.Create())
        {
            byte[] retVal = md5.ComputeHash(fs);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public static long GetFileLength(string file)
    {
        return new FileInfo(file).Length;
    }
}
