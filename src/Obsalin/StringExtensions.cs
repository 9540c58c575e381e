/*
 * String helpers for cutting text and for RSA encryption in a named key container.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Obsalin;

public static class StringExtensions
{
    /// <summary>
    /// Left("abc", 5) returns "abc"; a negative length reaches Substring and throws.
    /// </summary>
    public static string Left(this string s, int length) => s.Length <= length ? s : s.Substring(0, length);

    public static string Right(this string s, int length) => s.Length <= length ? s : s.Substring(s.Length - length);

    /// <summary>The text between the first <paramref name="start"/> and the next <paramref name="end"/>, or "".</summary>
    public static string GetBetween(this string s, string start, string end)
    {
        // With "a[b]c", "[" and "]": from is 1, then 2, and to is 3, giving "b".
        int from = s.IndexOf(start, StringComparison.Ordinal);
        if (from < 0) return "";
        from += start.Length;
        int to = s.IndexOf(end, from, StringComparison.Ordinal);
        return to < 0 ? "" : s.Substring(from, to - from);
    }

    public static string CHS(this string s) => s ?? "";

    /// <summary>
    /// Splits on a whole string rather than on single characters.
    /// </summary>
    public static string[] Split(this string s, string separator, StringSplitOptions options) => s.Split(new[] { separator }, options);

    /// <summary>RSA in the key container named by <paramref name="key"/>; "" names the tool's own container.</summary>
    static RSACryptoServiceProvider Rsa(string key)
        => new(new CspParameters { KeyContainerName = key == "" ? "Obsalin" : key });

    /// <summary>
    /// The key pair lives in a persistent container under that name, so only that same container
    /// can decrypt; OAEP padding is used and the result is Base64.
    /// </summary>
    public static string EncryptRSA(this string s, string key)
    {
        using var rsa = Rsa(key);
        return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(s), true));
    }

    public static string DecryptRSA(this string s, string key)
    {
        using var rsa = Rsa(key);
        return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(s), true));
    }
}
