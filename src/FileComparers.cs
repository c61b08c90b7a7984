using System.Collections.Generic;
using System.IO;

/// <summary>
/// How the folder browser orders files and folders. Values below Natural sort through
/// ModeComparer; the viewer settings panel steps from First to Last.
/// </summary>
public enum PhotoBoxSettings
{
    Name = 0,
    NameDescending,
    Size,
    SizeDescending,
    Created,
    CreatedDescending,
    Modified,
    ModifiedDescending,
    Natural,
    First = Name,
    Last = Natural,
}

/// <summary>
/// Orders files or folders by name, size, creation or write time, ascending or descending as the
/// mode says. Equal keys fall back to the name.
/// </summary>
public sealed class ModeComparer : IComparer<FileSystemInfo>
{
    private readonly PhotoBoxSettings mode;

    public ModeComparer(PhotoBoxSettings mode)
    {
        this.mode = mode;
    }

    public int Compare(FileSystemInfo? x, FileSystemInfo? y)
    {
        int result;
        switch ((int)mode / 2)
        {
            case 1:
                result = Length(x).CompareTo(Length(y));
                break;
            case 2:
                result = x!.CreationTime.CompareTo(y!.CreationTime);
                break;
            case 3:
                result = x!.LastWriteTime.CompareTo(y!.LastWriteTime);
                break;
            default:
                result = 0;
                break;
        }

        if (result == 0)
            result = string.Compare(x!.Name, y!.Name, StringComparison.OrdinalIgnoreCase);

        return (int)mode % 2 == 1 ? -result : result;
    }

    private static long Length(FileSystemInfo? info) => (info as FileInfo)?.Length ?? 0;
}

/// <summary>
/// Orders files or folders by name the way people count: runs of digits compare by their value,
/// so "img2" comes before "img10". Letters compare without regard to case.
/// </summary>
public sealed class FileInfoComparer : IComparer<FileSystemInfo>
{
    public int Compare(FileSystemInfo? x, FileSystemInfo? y)
    {
        string a = x!.Name, b = y!.Name;
        int i = 0, j = 0;
        while (i < a.Length && j < b.Length)
        {
            if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
            {
                int si = i, sj = j;
                while (i < a.Length && char.IsDigit(a[i])) i++;
                while (j < b.Length && char.IsDigit(b[j])) j++;
                string na = a.Substring(si, i - si).TrimStart('0'), nb = b.Substring(sj, j - sj).TrimStart('0');
                int result = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                if (result != 0) return result;
            }
            else
            {
                int result = char.ToUpperInvariant(a[i]).CompareTo(char.ToUpperInvariant(b[j]));
                if (result != 0) return result;
                i++;
                j++;
            }
        }

        return (a.Length - i).CompareTo(b.Length - j);
    }
}
