/*
 * Serves the icons and bitmaps embedded in this assembly through one shared ResourceManager.
 * GetResourceManager builds that manager on first use, naming the resource set with a string from
 * StringResources.GetString, and every GetIconNN or GetBitmapNN getter goes through it. Each
 * getter fetches one object by a name from StringResources.GetString, passes the culture stored by
 * SetCulture, and casts the result to Icon or Bitmap. The culture field is the only other shared
 * state, so setting it changes the lookups of all getters called afterwards.
 */
using System.Reflection;

/// <summary>
/// DebuggerNonUserCode makes the debugger step over these members, and GeneratedCode records the
/// StronglyTypedResourceBuilder tool named in it.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
public sealed class ImageResources {
    /// <summary>
    /// Cached manager, null until the first GetResourceManager call; every getter reaches it
    /// through that method rather than reading the field, so none can see it unset.
    /// </summary>
    private static System.Resources.ResourceManager resourceManager;
    /// <summary>
    /// Culture passed to every lookup; it stays null until SetCulture is called, and a null culture
    /// makes ResourceManager fall back to the current thread's UI culture.
    /// </summary>
    private static System.Globalization.CultureInfo resourceCulture;
    /// <summary>
    /// Returns the shared manager, creating it on the first call so that no resources are touched
    /// until an image is requested.
    /// </summary>
    public static System.Resources.ResourceManager GetResourceManager() {
        // The check and the assignment are not under a lock, so two threads making the first call
        // together may each build a manager; the later assignment is kept, and both managers read
        // the same assembly.
        if ((object.ReferenceEquals(resourceManager, null) == true)) {
            // The base name from StringResources.GetString has to match the resource set embedded
            // in this assembly, otherwise the first GetObject call throws
            // MissingManifestResourceException.
            System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager(StringResources.GetString(1984287595), typeof(ImageResources).Assembly);
            // The manager is built in a local and stored only once constructed, so a constructor
            // that throws leaves the field null and the next call tries again.
            resourceManager = manager;
        }
        return resourceManager;
    }
    /// <summary>
    /// Returns whatever SetCulture last stored, or null if it was never called.
    /// </summary>
    public static System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    /// <summary>
    /// Stores the culture for later lookups only; objects already returned by the getters are not
    /// reloaded, and passing null restores the fallback to the current UI culture.
    /// </summary>
    public static void SetCulture(System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    /// <summary>
    /// Each getter follows one pattern: GetObject looks up the resource name from
    /// StringResources.GetString under resourceCulture, and the explicit cast turns the result into
    /// an Icon. A name absent from the resource set gives null, which the cast passes through,
    /// while an object of another type throws InvalidCastException.
    /// </summary>
    public static System.Drawing.Icon GetIcon01() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287543), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Icon GetIcon02() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287524), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    /// <summary>
    /// Bitmap getters differ from the icon ones only in the cast target, so a key whose resource is
    /// stored as an icon would fail here with InvalidCastException.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmap01() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287508), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap02() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287513), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    /// <summary>
    /// The numeric keys are not in getter order; each getter is bound to its own key, so renaming
    /// or reordering a getter does not change which resource it returns.
    /// </summary>
    public static System.Drawing.Icon GetIcon03() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287503), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Icon GetIcon04() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287740), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap03() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984260401), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap04() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287723), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon05() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287708), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    /// <summary>
    /// Getters of both kinds are interleaved, so the suffix counts within one kind only:
    /// GetBitmap05 comes right after GetIcon05 and is the fifth bitmap, but it is the tenth getter
    /// in the class.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmap05() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287691), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap06() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287664), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon06() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287651), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap07() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287636), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    /// <summary>
    /// Culture is read at call time, so the same getter can return different images before and
    /// after SetCulture when culture-specific resource sets exist.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmap08() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984236332), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon07() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984287619), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap09() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277617), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon08() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277602), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap10() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277585), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon09() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277581), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap11() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984290887), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon10() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277563), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    /// <summary>
    /// Each call goes through GetObject again; the getter keeps no reference of its own to the
    /// returned bitmap, so any caching is left to the ResourceManager.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmap12() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984258121), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap13() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277527), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon11() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277531), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap14() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984236327), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap15() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277517), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon12() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277744), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap16() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277729), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap17() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277715), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap18() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277699), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    /// <summary>
    /// Adding a resource means adding a getter of this shape with its own key and matching cast;
    /// nothing else in the class lists the resources.
    /// </summary>
    public static System.Drawing.Icon GetIcon13() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277687), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap19() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277671), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon14() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277675), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap20() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277659), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon15() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277640), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap21() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984256307), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap22() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277857), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Icon GetIcon16() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277844), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    /// <summary>
    /// A failed lookup is not caught here, so a MissingManifestResourceException or
    /// InvalidCastException reaches the caller of the getter.
    /// </summary>
    public static System.Drawing.Icon GetIcon17() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277829), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap23() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277810), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap24() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277805), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap25() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277767), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap26() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984278015), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap27() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277995), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap28() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277967), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap29() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277927), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap30() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984277914), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    /// <summary>
    /// The key is passed to StringResources.GetString on every call, so the name is resolved again
    /// each time rather than stored in a field.
    /// </summary>
    public static System.Drawing.Icon GetIcon18() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984278131), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Icon GetIcon19() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984278113), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap31() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984278107), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap32() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984278067), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap33() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984246052), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    public static System.Drawing.Bitmap GetBitmap34() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984278036), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    /// <summary>
    /// GetIcon20 closes a set of 20 icon getters and 34 bitmap getters; a getter whose name is
    /// missing from the resource set returns null when called, not an error when the manager is
    /// created.
    /// </summary>
    public static System.Drawing.Icon GetIcon20() {
        object obj = GetResourceManager().GetObject(StringResources.GetString(1984278023), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
}
