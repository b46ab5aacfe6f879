/*
 * Builds a random string of lowercase letters of the requested length.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
 using System;
 

public static class StringUtils{
    private const string ALPHABET_CHARS = "abcdefghijklmnopqrstuvwxyz";
    private static readonly System.Random rand = new System.Random ();

    public static string GenerateRandomString(int length) {
        StringBuilder sb = new StringBuilder (length);
        
        // Each of the length characters is drawn uniformly from the 26 letters by one System.Random
        // shared by all calls; a length of 0 gives an empty string.
        for (int i = 0; i < length; i++) {
            int pos = rand.Next(ALPHABET_CHARS.Length);
            char last = StringUtils.ALPHABET_CHARS[pos];
            sb.Append(last);
        }
        
        return sb.ToString ();
    }
}
