/// <summary>
/// The in-memory scramble behind the AntiCheat values: each character is xor-ed with a mask that
/// depends on its position, so the plain value never sits in memory as it is.
/// </summary>
public static class AntiCheatExtensions
{
    private const int Mask = 0x5A3C;

    private static char[] Scramble(string plain)
    {
        var chars = plain.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (Mask + i * 31));
        }
        return chars;
    }

    private static string Unscramble(char[] scrambled)
    {
        var chars = new char[scrambled.Length];
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(scrambled[i] ^ (Mask + i * 31));
        }
        return new string(chars);
    }

    public static char[] EncryptChar(this long value) => Scramble(value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    public static long DecryptChar(this char[] value) => long.Parse(Unscramble(value), System.Globalization.CultureInfo.InvariantCulture);

    public static char[] EncryptString(this string value) => Scramble(value);

    public static string DecryptString(this char[] value) => Unscramble(value);
}
