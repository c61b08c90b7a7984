using System;

/// <summary>
/// Licence details whose setters are internal, so only this assembly can fill them in.
/// </summary>
public sealed class LicenseInfo
{
    /// <summary>
    /// Gets the license.
    /// </summary>
    public DeviceStatus License { get; internal set; }

    /// <summary>
    /// Gets the issued date.
    /// </summary>
    public DateTimeOffset IssuedAt { get; internal set; }

    /// <summary>
    /// Gets the expiry date.
    /// </summary>
    public DateTimeOffset ExpiresAt { get; internal set; }

    /// <summary>
    /// Gets the customer name.
    /// </summary>
    public string CustomerName { get; internal set; }

    /// <summary>
    /// Gets the product key.
    /// </summary>
    public string ProductKey { get; internal set; }

    /// <summary>
    /// Gets the install id.
    /// </summary>
    public Guid InstallId { get; internal set; }
}
