using System.Collections.Generic;

// Stands for the licence server that Program.Main asks at start: when it grants a licence it
// lists adapters whose statistics (a LicenseInfo) carry the licence date, and the start then
// pings two hosts. It cannot be had, and a licence check stays in force: this stand-in always
// refuses. It is never available and lists no adapters, so UpdateChecker's flags and
// LastUpdateTime stay unset and nothing after it pings.
internal sealed class NetworkMonitor : IDisposable
{
    private readonly List<NetworkAdapterInfo> adapters = new List<NetworkAdapterInfo>();

    public Task InitializeAsync()
    {
        return Task.CompletedTask;
    }

    public bool IsAvailable()
    {
        return false;
    }

    public bool IsEnabled()
    {
        return false;
    }

    public List<NetworkAdapterInfo> GetAdapters()
    {
        return adapters;
    }

    public void Dispose()
    {
    }
}
