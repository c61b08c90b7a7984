/*
 * Pairs an ExpiryInfo with a Guid passed to the DeviceArgs base; the item is set once at
 * construction and read through Item().
 */
using System;

internal sealed class GuidBoundItem : DeviceArgs {
    private ExpiryInfo item;
    
    public GuidBoundItem(Guid id, ExpiryInfo item) : base(id) {
        this.SetItem(item);
    }

    public ExpiryInfo Item() {
        return this.item;
    }
    
    private void SetItem(ExpiryInfo value) {
        this.item = value;
    }
}
