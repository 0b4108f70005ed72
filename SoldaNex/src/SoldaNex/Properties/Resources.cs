/*
 * Typed access to the assembly's embedded resources. One ResourceManager for the
 * SoldaNex.Properties.Resources resources is created on first use. Each image property looks its
 * name up through it, using Culture; a null Culture means the current UI culture.
 */
namespace SoldaNex.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   Head of the strongly-typed resource class: the resource manager, the culture, and the
    ///   images that the main window uses (Resources.resx holds blank placeholders for them).
    /// </summary>
    internal partial class Resources {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                // The manager is created lazily without a lock, so concurrent first calls may each
                // build one before the field settles.
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("SoldaNex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Every access calls GetObject again, so each read returns whatever the ResourceManager
        /// supplies at that time.
        /// </summary>
        internal static System.Drawing.Bitmap application_view_detail => Image("application_view_detail");
        internal static System.Drawing.Bitmap cog => Image("cog");
        internal static System.Drawing.Bitmap folder_brick => Image("folder_brick");
        internal static System.Drawing.Bitmap heart => Image("heart");
        internal static System.Drawing.Bitmap information => Image("information");
        internal static System.Drawing.Bitmap lightning => Image("lightning");
        internal static System.Drawing.Bitmap lightning_delete => Image("lightning_delete");
        internal static System.Drawing.Bitmap report => Image("report");
        internal static System.Drawing.Bitmap script_code => Image("script_code");

        private static System.Drawing.Bitmap Image(string name) {
            // GetObject returns null for a missing name, which casts to a null Bitmap; an entry
            // that is not a Bitmap throws InvalidCastException.
            return (System.Drawing.Bitmap)ResourceManager.GetObject(name, resourceCulture);
        }
    }
}
