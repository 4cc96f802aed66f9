/// <summary>
/// The images the toolpath form asks for by these names. Each is one of the resources above, as
/// the other version of the form's InitializeComponent loads them for the same menu items and
/// buttons.
/// </summary>
internal sealed partial class ImageResources
{
    internal static System.Drawing.Bitmap HandOpen() { return GetBitmapResource01(); }
    internal static System.Drawing.Bitmap HandClose() { return GetBitmapResource06(); }
    internal static System.Drawing.Bitmap dd() { return GetBitmapResource02(); }
    internal static System.Drawing.Bitmap df() { return GetBitmapResource04(); }
    internal static System.Drawing.Bitmap di() { return GetBitmapResource07(); }
    internal static System.Drawing.Bitmap dk() { return GetBitmapResource09(); }
    internal static System.Drawing.Bitmap dp() { return GetBitmapResource13(); }
    internal static System.Drawing.Bitmap dr() { return GetBitmapResource15(); }
    internal static System.Drawing.Bitmap du() { return GetBitmapResource18(); }
    internal static System.Drawing.Bitmap dw() { return GetBitmapResource20(); }
    internal static System.Drawing.Bitmap dy() { return GetBitmapResource22(); }
    internal static System.Drawing.Bitmap eb() { return GetBitmapResource24(); }
    internal static System.Drawing.Bitmap ed() { return GetBitmapResource26(); }
    internal static System.Drawing.Bitmap ef() { return GetBitmapResource28(); }
    internal static System.Drawing.Bitmap eh() { return GetBitmapResource30(); }
    // The "next" and "previous" arrows: the output options dialog's down and up arrows.
    internal static System.Drawing.Bitmap ej() { return GetBitmapResource32(); }
    internal static System.Drawing.Bitmap ea() { return GetBitmapResource17(); }
}
