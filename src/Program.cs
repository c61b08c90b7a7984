/*
 * Application entry point that checks the environment before opening the main window and appends
 * status suffixes to BuildTag along the way. It probes the network through NetworkMonitor and two
 * pings, counts loaded assemblies, and checks for Visual C++ redistributables, the kernel version
 * and the .NET Framework version; several of these checks can end the process with exit code -1 or
 * -2. A named mutex detects a running instance, and a second instance started with a file hands
 * that file over through InstanceRelay and exits. Process-wide ServicePointManager and ImageMagick
 * limits are then set before MainForm runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

internal static class Program
{
    private static Mutex? instanceMutex;
    /// <summary>
    /// Starts from the product version; later steps append suffixes in a fixed order (network
    /// flags, assembly count, then elevation).
    /// </summary>
    public static string BuildTag = ResourceStrings.K(1220985176) + Application.ProductVersion;

    [STAThread]
    private static void Main(string[] args)
    {
        // When the s.K() check fails, Main returns before any other step runs.
        if (!s.K())
        {
            return;
        }

        // Stays empty unless the first argument names an existing file; later code treats an empty
        // path as no file to open or relay.
        var filePath = string.Empty;
        if (args.Length != 0)
        {
            if (File.Exists(args[0]))
                filePath = args[0];
        }

        // Raises the thread pool's minimum worker and I/O threads to 25 each, so bursts of pool
        // work start without waiting for thread injection.
        _ = ThreadPool.SetMinThreads(25, 25);
        var monitor = new NetworkMonitor();
        try
        {
            // Blocks the UI thread until initialization ends. A failure surfaces from Wait as an
            // AggregateException, after the finally block has disposed the monitor.
            monitor.InitializeAsync().Wait();
            DateTimeOffset dt;

            if (monitor.IsAvailable())
            {
                UpdateChecker.IsConnected = true;
                if (monitor.GetAdapters().Count > 0)
                {
                    // Only the first adapter's expiry is used, and DateTime drops its offset.
                    dt = monitor.GetAdapters()[0].GetStatistics().ExpiresAt;
                    UpdateChecker.LastUpdateTime = dt.DateTime;
                }

                if (monitor.IsEnabled())
                {
                    UpdateChecker.HasNetworkFallback = true;
                    // The second host is pinged only when the first does not answer; success from
                    // either sets HasPendingCheck. Each attempt gets a 1000 ms timeout, and the
                    // result text is not used here.
                    if (!(TryPing(ResourceStrings.K(1220985317), out var pingResult, 1000)))
                    {
                        if (TryPing(ResourceStrings.K(1220985331), out pingResult, 1000))
                            UpdateChecker.HasPendingCheck = true;
                    }
                    else
                    {
                        UpdateChecker.HasPendingCheck = true;
                    }
                }
            }
        }
        finally
        {
            monitor.Dispose();
        }

        if (UpdateChecker.IsConnected)
            BuildTag += ResourceStrings.K(1220985291);
        if (UpdateChecker.HasNetworkFallback)
            BuildTag += ResourceStrings.K(1220985298);
        if (UpdateChecker.HasPendingCheck)
            BuildTag += ResourceStrings.K(1220985306);

        var baseName = Path.GetFileNameWithoutExtension(Environment.ProcessPath);
        if (baseName.EndsWith(ResourceStrings.K(1220986402), StringComparison.InvariantCultureIgnoreCase))
        {
            // Removes the last four characters when the name ends with the compared suffix,
            // ignoring case.
            baseName = baseName.Remove(baseName.Length - 4, 4);
        }

        var fileName = baseName + ResourceStrings.K(1220986423);
        // When the derived file sits next to the executable, the process exits with -1 before any
        // UI appears.
        if (File.Exists(Path.Combine(AppContext.BaseDirectory, fileName)))
            Environment.Exit(-1);

        try
        {
            var count = 0;
            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            // Assemblies whose names are in the skip list are passed over. If GetName throws, the
            // name stays empty and the assembly is not counted.
            foreach (var assembly in loadedAssemblies)
            {
                var assemblyName = string.Empty;
                try
                {
                    assemblyName = assembly.GetName().Name;
                    if (assemblyName == ResourceStrings.K(1220986472))
                    {
                        continue;
                    }
                    else if (assemblyName == ResourceStrings.K(1220986459))
                    {
                        continue;
                    }
                    else if (assemblyName == ResourceStrings.K(1220986505))
                    {
                        continue;
                    }
                    else if (assemblyName == ResourceStrings.K(1220986567))
                    {
                        continue;
                    }
                    else if (assemblyName == ResourceStrings.K(1220986670))
                    {
                        continue;
                    }
                    else if (assemblyName == ResourceStrings.K(1220986726))
                    {
                        continue;
                    }
                }
                catch { }

                if (!string.IsNullOrEmpty(assemblyName))
                {
                    var location = assembly.Location;
                    var name = assembly.FullName;

                    // An assembly is counted when it has a location and either its full name
                    // contains the given text or its location does not start with the given
                    // prefix.
                    if ((!string.IsNullOrEmpty(name) && name.Contains(ResourceStrings.K(1220986709)) && !string.IsNullOrEmpty(location))
                     || (!string.IsNullOrEmpty(location) && !location.StartsWith(ResourceStrings.K(1220986799), StringComparison.OrdinalIgnoreCase)))
                    {
                        count++;
                    }
                }
            }

            // Any exception during the scan skips this suffix entirely, so BuildTag carries no
            // count.
            BuildTag += $"{ResourceStrings.K(1220986773)}{count}";
        }
        catch (Exception)
        {
        }

        var redistCount = FrameworkDetector.FindVcRedistributables(ResourceStrings.K(1220986780)).Count;
        // With no redistributable found: Yes opens the download matching the process bitness
        // (8-byte pointers mean 64-bit) and exits with -1, Cancel exits with -1, and No continues
        // startup.
        if (!(redistCount > 0))
        {
            var buttons = MessageBoxButtons.YesNoCancel;
            var answer = MessageBox.Show(ResourceStrings.K(1220986849), ResourceStrings.K(1220985972), buttons);
            var url = ResourceStrings.K(1220985925);
            if (answer == DialogResult.Yes)
            {
                if (IntPtr.Size == 8)
                {
                    url = ResourceStrings.K(1220985995);
                }
                else
                {
                    url = ResourceStrings.K(1220986054);
                }
                var startInfo = new ProcessStartInfo(url)
                {
                    UseShellExecute = true
                };
                _ = Process.Start(startInfo);
                _ = MessageBox.Show(ResourceStrings.K(1220986173), ResourceStrings.K(1220986186));
                Environment.Exit(-1);
            }
            else if (answer == DialogResult.Cancel)
            {
                _ = MessageBox.Show(ResourceStrings.K(1220986207), ResourceStrings.K(1220986186));
                Environment.Exit(-1);
            }
        }

        var version = DirectN.WindowsVersionUtilities.KernelVersion;
        // Passes for a major version above 10, or for 10 with build 17763 or later; for example
        // 10.0.17134 exits with -2 and 10.0.19045 continues.
        if (!(version.Major > 10 || (version.Major == 10 && version.Build >= 17763)))
        {
            _ = MessageBox.Show(ResourceStrings.K(1220986280), ResourceStrings.K(1220985972));
            Environment.Exit(-2);
        }

        if (!FrameworkDetector.IsDotNet472OrLater())
        {
            var buttons = MessageBoxButtons.YesNoCancel;
            var result = MessageBox.Show(ResourceStrings.K(1220986347), ResourceStrings.K(1220985972), buttons);
            var arg = ResourceStrings.K(1220987412);
            // Yes and No each start a process, with different targets; Cancel starts nothing.
            // Startup continues in all three cases.
            if (result == DialogResult.Yes)
            {
                arg = ResourceStrings.K(1220987471);
            }

            if (result != DialogResult.Cancel)
            {
                _ = Process.Start(new ProcessStartInfo(arg)
                {
                    UseShellExecute = true
                });
            }
        }

        // Set before any form is created so that controls can read the scale when they are built.
        DpiScaler.SetScale(DpiHelper.DpiScaleX, DpiHelper.DpiScaleY, DpiHelper.ScreenSize);

        if (IsAdministrator())
            BuildTag += ResourceStrings.K(1220987637);
        else
            BuildTag += ResourceStrings.K(1220987645);

        // initiallyOwned is true, so isnew is false only when another process already holds the
        // named mutex. The static field keeps the mutex referenced for the life of the process.
        instanceMutex = new Mutex(true, ResourceStrings.K(1220987589), out var isnew);
        if (!isnew)
        {
            // A second instance without a file path does not exit and opens its own window.
            if (filePath.Length > 0)
            {
                InstanceRelay.GetInstance().Send(filePath);
                Environment.Exit(-1);
            }
        }

        // Process-wide defaults, set before the main form can start any requests. MaxServicePoints
        // 0 means no limit, and the timeouts are in milliseconds (15 s for DNS refresh, 5 min for
        // idle service points).
        ServicePointManager.UseNagleAlgorithm = true;
        ServicePointManager.DefaultConnectionLimit = 128;
        ServicePointManager.Expect100Continue = false;
        ServicePointManager.CheckCertificateRevocationList = false;
        ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
        ServicePointManager.EnableDnsRoundRobin = true;
        ServicePointManager.DnsRefreshTimeout = 15000;
        ServicePointManager.MaxServicePoints = 0;
        ServicePointManager.MaxServicePointIdleTime = 300000;

        // Caps ImageMagick's memory use at 85 percent before any image work begins.
        ImageMagick.ResourceLimits.LimitMemory(new ImageMagick.Percentage(85));

        // Must run before the first form is constructed.
        ApplicationConfiguration.Initialize();
        Application.Run(new MainForm(filePath));
    }

    private static bool ValidateServerCertificate(object sender, X509Certificate? certificate, X509Chain? chain, SslPolicyErrors sslPolicyErrors)
    {
        // Accepts a server certificate only when the SSL policy check reported no errors.
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    private static bool IsAdministrator()
    {
        // Returns false on non-NT platforms or versions below 6 without querying the identity.
        if ((Environment.OSVersion.Platform != PlatformID.Win32NT) || (Environment.OSVersion.Version.Major < 6))
        {
            return false;
        }

        using var identity = WindowsIdentity.GetCurrent();
        // IsInRole checks the current token, so an unelevated process run by an administrator
        // under UAC reports false.
        var isAdmin = identity == null ? false : new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
        return isAdmin;
    }

    private static bool TryPing(string host, out string result, int timeout)
    {
        var success = false;
        using var ping = new Ping();
        // A TTL of 128, the don't-fragment flag and an empty payload keep the echo request
        // minimal.
        var options = new PingOptions(128, dontFragment: true);
        var buff = new byte[0];

        try
        {
            // Every path assigns result, as the out parameter requires; only IPStatus.Success
            // makes the method return true.
            var reply = ping.Send(host, timeout, buff, options);
            if (reply.Status == IPStatus.Success)
            {
                result = $"{ResourceStrings.K(1220987692)}{reply.RoundtripTime}";
                success = true;
            }
            else if (reply.Status == IPStatus.TimedOut)
            {
                result = ResourceStrings.K(1220987697);
            }
            else
            {
                result = $"{ResourceStrings.K(1220987648)}{reply.Status}";
            }
        }
        catch (PingException pingx)
        {
            // Exceptions are turned into text instead of propagating: the socket error code when
            // one is wrapped, otherwise the message.
            if (pingx.InnerException is SocketException socketException)
            {
                result = $"{socketException.SocketErrorCode}";
            }
            else
            {
                result = pingx.Message ?? string.Empty;
            }
        }
        catch (Exception pingx)
        {
            result = pingx.Message ?? string.Empty;
        }

        return success;
    }
}
