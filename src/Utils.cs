using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Text helpers for queries.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Wraps the text in single quotes, doubling any inside: it's → 'it''s'.
    /// </summary>
    public static string SafeAddQuotes(string text)
    {
        return "'" + text.Replace("'", "''") + "'";
    }

    /// <summary>
    /// SHA-256 of the UTF-8 text, as lower-case hex.
    /// </summary>
    public static string GetSha256Hash(string text)
    {
        return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
