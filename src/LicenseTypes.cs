/// <summary>
/// The data types that NetworkAdapterInfo, LicenseInfo and GuidBoundItem hold. The files read no
/// members of them; DeviceArgs carries the id that GuidBoundItem passes to its base.
/// </summary>
public sealed class AdapterSettings
{
}

public enum AdapterStatus
{
    Unknown,
}

public enum DeviceStatus
{
    Unknown,
}

public sealed class ExpiryInfo
{
}

public class DeviceArgs
{
    public DeviceArgs(Guid id)
    {
        Id = id;
    }

    public Guid Id { get; }
}
