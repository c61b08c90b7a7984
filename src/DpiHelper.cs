/*
 * Reads screen measurements from the Windows GDI device capabilities of the screen device context.
 * Each query gets that context with GetDC, reads one or two values with GetDeviceCaps and releases
 * it with ReleaseDC before returning, so calls hold nothing between them. The static constructor
 * stores only the horizontal desktop scale; DpiScaleY and ScreenSize keep their defaults until
 * assigned.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

internal sealed class DpiHelper
{
    static DpiHelper()
    {
        DpiScaleX = QueryDesktopScaleX();
    }

    [DllImport("user32.dll", EntryPoint = "GetDC", ExactSpelling = true)]
    private static extern IntPtr GetDC(IntPtr hWnd);

    [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", ExactSpelling = true)]
    private static extern int GetDeviceCaps(IntPtr hdc, int index);

    [DllImport("user32.dll", EntryPoint = "ReleaseDC", ExactSpelling = true)]
    private static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hdc);

    public static float DpiScaleX { get; set; }

    public static float DpiScaleY { get; set; }

    public static Size ScreenSize { get; set; }

    public static Size QueryScreenSize()
    {
        IntPtr hdc = GetDC(IntPtr.Zero);
        Size result = default(Size);
        // Indices 8 and 10 are HORZRES and VERTRES, the screen width and height in pixels as GDI
        // reports them.
        result.Width = GetDeviceCaps(hdc, 8);
        result.Height = GetDeviceCaps(hdc, 10);
        ReleaseDC(IntPtr.Zero, hdc);
        return result;
    }

    public static int QueryDpiX()
    {
        IntPtr hdc = GetDC(IntPtr.Zero);
        int result = GetDeviceCaps(hdc, 88);
        ReleaseDC(IntPtr.Zero, hdc);
        return result;
    }

    public static int QueryDpiY()
    {
        IntPtr hdc = GetDC(IntPtr.Zero);
        int result = GetDeviceCaps(hdc, 90);
        ReleaseDC(IntPtr.Zero, hdc);
        return result;
    }

    public static Size QueryDesktopSize()
    {
        IntPtr hdc = GetDC(IntPtr.Zero);
        Size result = default(Size);
        result.Width = GetDeviceCaps(hdc, 118);
        result.Height = GetDeviceCaps(hdc, 117);
        ReleaseDC(IntPtr.Zero, hdc);
        return result;
    }

    public static float QueryDesktopScaleX()
    {
        IntPtr hdc = GetDC(IntPtr.Zero);
        // Divides DESKTOPHORZRES by HORZRES: a reported 2880 over 1440 gives 2.0. Float division
        // means a zero denominator yields infinity or NaN rather than an exception.
        float result = (float)GetDeviceCaps(hdc, 118) / (float)GetDeviceCaps(hdc, 8);
        ReleaseDC(IntPtr.Zero, hdc);
        return result;
    }

    public static float QueryDesktopScaleY()
    {
        IntPtr hdc = GetDC(IntPtr.Zero);
        float result = (float)GetDeviceCaps(hdc, 117) / (float)GetDeviceCaps(hdc, 10);
        ReleaseDC(IntPtr.Zero, hdc);
        return result;
    }
}
