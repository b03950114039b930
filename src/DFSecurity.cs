using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
public class DFSecurity {
    /// <summary>
    /// Returns the MD5 of the UTF-8 text as 32 lowercase hex digits; PadLeft(2) keeps a leading
    /// zero on each byte.
    /// </summary>
    public static string MD5Hash(string text){


        // Create byte array of the text
        UTF8Encoding encoder = new UTF8Encoding();
        byte[] bytes = encoder.GetBytes(text);

        // Create Hash Value using MD5 
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert Hash byte[] to string
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashString.PadLeft(32, '0');
    }
}
