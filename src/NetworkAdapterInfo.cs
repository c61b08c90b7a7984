using System;
using System.Net.NetworkInformation;

/// <summary>
/// Information about a network adapter
/// </summary>
public sealed class NetworkAdapterInfo
{
    #region Properties

    /// <summary>
    /// Every field keeps its default until the matching setter is called. No setter validates or
    /// copies its value.
    /// </summary>
    private Guid interfaceGuid;
    private Guid deviceGuid;
    private AdapterSettings settings;
    private AdapterStatus status;
    private bool isConnected;
    private bool isDefault;
    private LicenseInfo statistics;
    private NetworkInterface networkInterface;

    /// <summary>
    /// Network interface ID
    /// </summary>
    public Guid GetInterfaceGuid()
    {
        return interfaceGuid;
    }

    /// <summary>
    /// Only code in the same assembly can set these values, so outside callers can only read them.
    /// </summary>
    internal void SetInterfaceGuid(Guid value)
    {
        interfaceGuid = value;
    }

    /// <summary>
    /// Device ID
    /// </summary>
    public Guid GetDeviceGuid()
    {
        return deviceGuid;
    }

    internal void SetDeviceGuid(Guid value)
    {
        deviceGuid = value;
    }

    /// <summary>
    /// Adapter settings
    /// </summary>
    public AdapterSettings GetSettings()
    {
        return settings;
    }

    internal void SetSettings(AdapterSettings value)
    {
        settings = value;
    }

    /// <summary>
    /// Adapter status
    /// </summary>
    public AdapterStatus GetStatus()
    {
        return status;
    }

    internal void SetStatus(AdapterStatus value)
    {
        status = value;
    }

    /// <summary>
    /// Whether the adapter is connected
    /// </summary>
    public bool GetIsConnected()
    {
        return isConnected;
    }

    internal void SetIsConnected(bool value)
    {
        isConnected = value;
    }

    /// <summary>
    /// Whether this is the default adapter
    /// </summary>
    public bool GetIsDefault()
    {
        return isDefault;
    }

    internal void SetIsDefault(bool value)
    {
        isDefault = value;
    }

    /// <summary>
    /// Adapter statistics
    /// </summary>
    public LicenseInfo GetStatistics()
    {
        return statistics;
    }

    /// <summary>
    /// The stored value is returned exactly as it was set. Nothing refreshes it from the adapter.
    /// </summary>
    internal void SetStatistics(LicenseInfo value)
    {
        statistics = value;
    }

    /// <summary>
    /// Network interface meta data
    /// </summary>
    public NetworkInterface GetNetworkInterface()
    {
        return networkInterface;
    }

    /// <summary>
    /// Unlike the other setters this one is public, so any caller can replace the stored interface
    /// object.
    /// </summary>
    public void SetNetworkInterface(NetworkInterface value)
    {
        networkInterface = value;
    }

    #endregion
}
