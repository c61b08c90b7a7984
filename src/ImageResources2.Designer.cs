[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCode]
internal sealed class ImageResources2
{
    private static global::System.Resources.ResourceManager resourceManager;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal static global::System.Resources.ResourceManager ResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new global::System.Resources.ResourceManager(global::ResourceStrings.K(1221000068), typeof(ImageResources2).Assembly);
        }

        return resourceManager;
    }

    internal static global::System.Globalization.CultureInfo ResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(global::System.Globalization.CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static global::System.Drawing.Bitmap CheckedIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1221000163), resourceCulture);
    }

    internal static global::System.Drawing.Bitmap ArrowIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1221000185), resourceCulture);
    }

    internal static global::System.Drawing.Bitmap CloseIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1221000159), resourceCulture);
    }

    internal static global::System.Drawing.Bitmap CheckIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1220999228), resourceCulture);
    }

    internal static global::System.Drawing.Bitmap ToggleIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1220999190), resourceCulture);
    }

    internal static global::System.Drawing.Bitmap PinIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1220999282), resourceCulture);
    }

    internal static global::System.Drawing.Bitmap RemoveIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1220999250), resourceCulture);
    }

    internal static global::System.Drawing.Bitmap ScrollIcon()
    {
        return (global::System.Drawing.Bitmap)ResourceManager().GetObject(global::ResourceStrings.K(1220999353), resourceCulture);
    }
}
