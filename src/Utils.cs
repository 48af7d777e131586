using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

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

    /// <summary>
    /// The tokens of an SQL statement, such as a table's CREATE sql: each word, each quoted text or
    /// name, and each "(", ")" and "," on its own. "T(Id INTEGER, Name TEXT)" → T ( Id INTEGER , Name TEXT ).
    /// </summary>
    public static List<string> Split(string sql)
    {
        return Regex.Matches(sql, "'(?:[^']|'')*'|\"(?:[^\"]|\"\")*\"|[(),]|[^\\s(),]+").Select(match => match.Value).ToList();
    }

    /// <summary>
    /// The iOS version as a number, e.g. 14.2 for "iOS 14.2"; 0 off iOS.
    /// </summary>
    public static float GetIosVersion()
    {
        var match = Regex.Match(UnityEngine.SystemInfo.operatingSystem, @"^iOS (\d+(\.\d+)?)");
        return match.Success ? float.Parse(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : 0f;
    }
}
