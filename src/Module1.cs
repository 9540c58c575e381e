using System.Reflection;

internal class Module1
{
    /// <summary>
    /// Each char is XORed with the key char at the same index modulo the key length, so applying it
    /// twice with the same key restores the text. An empty key throws DivideByZeroException.
    /// </summary>
    public static string XorWithKeyB(string text, string key)
    {
        System.Text.StringBuilder e = new System.Text.StringBuilder();

        for (int n = 0; n < text.Length; n++)
        {
            char qa = text[n];
            int s = n % key.Length;
            uint x = key[s];
            e.Append((char)(qa ^ x));
        }
        return e.ToString();
    }

    public static string XorWithKeyA(string text, string key)
    {
        System.Text.StringBuilder e = new System.Text.StringBuilder();

        for (int n = 0; n < text.Length; n++)
        {
            char qa = text[n];
            int s = n % key.Length;
            uint x = key[s];
            e.Append((char)(qa ^ x));
        }
        return e.ToString();
    }

    /// <summary>
    /// Returns null unless called from this same assembly.
    /// </summary>
    public static string SERT(string e, int n)
    {
        if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            string x = e;
            for (int @as = 0; @as < x.Length; @as++)
            {
                char by = x[@as];
                // The char-to-int XOR is cast back to char, so only the low 16 bits of n take
                // effect.
                s.Append((char)(by ^ n));
            }
            return s.ToString();
        }
        return null;
    }
}
