/*
 * XOR-transforms strings character by character, against either a repeating string key or a single
 * integer key; applying the same transform twice with the same key gives back the original text.
 */
using System.Reflection;

internal class Module1
{
    /// <summary>
    /// The key cycles by index modulo its length, so a 5-character text with a 2-character key uses
    /// key positions 0,1,0,1,0; an empty key throws.
    /// </summary>
    public static string XorWithKeyB(string text, string key)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        for (int n = 0; n < text.Length; n++)
        {
            result.Append((char)(text[n] ^ key[n % key.Length]));
        }
        return result.ToString();
    }

    public static string XorWithKeyA(string text, string key)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        for (int n = 0; n < text.Length; n++)
        {
            result.Append((char)(text[n] ^ key[n % key.Length]));
        }
        return result.ToString();
    }

    public static string SERT(string text, int key)
    {
        // Callers from any other assembly get null instead of a result.
        if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            for (int n = 0; n < text.Length; n++)
            {
                // The char-to-int XOR is cast back to char, so only the low 16 bits of key take
                // effect.
                result.Append((char)(text[n] ^ key));
            }
            return result.ToString();
        }
        return null;
    }
}
