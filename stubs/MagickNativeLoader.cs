// A platform shim, not a stand-in: under Mono on Linux, Magick.NET's native library carries its own
// copies of GLib and Fontconfig. Loaded the usual way into a process where libgdiplus has already
// brought in the system's copies, the two clash (GLib aborts the process, or Fontconfig loses its
// configuration and System.Drawing finds no fonts). Loading it first with RTLD_DEEPBIND makes it
// bind to its own copies; Magick.NET's later load of the same file reuses that. It runs once, when
// this assembly is loaded.
using System.IO;
using System.Runtime.InteropServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

internal static class MagickNativeLoader
{
    private const int RTLD_NOW = 2;

    private const int RTLD_DEEPBIND = 8;

    [DllImport("libdl.so.2")]
    private static extern IntPtr dlopen(string file, int mode);

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Load()
    {
        if (Environment.OSVersion.Platform != PlatformID.Unix)
            return;

        var name = "libMagick.Native-Q8-" + RuntimeInformation.OSArchitecture.ToString().ToLowerInvariant() + ".dll.so";
        var path = Path.Combine(Path.GetDirectoryName(typeof(MagickNativeLoader).Assembly.Location), name);
        if (File.Exists(path))
            dlopen(path, RTLD_NOW | RTLD_DEEPBIND);
    }
}
