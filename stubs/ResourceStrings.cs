// Stand-in for the program's hidden strings. The real table is not part of this source; each
// number stands for itself: its digits, zero-padded to 32 characters, so the same number always
// gives the same text and a placeholder still parses where the code reads a number, a colour or a
// GUID. Nothing is decoded.
public static class ResourceStrings
{
    public static string K(int id) => id.ToString("D32");

    public static string Get(int id) => K(id);
}
