/*
 * Typed access to Properties/Resources.resx: the refresh button's image.
 */
using System.Drawing;
using System.Resources;

namespace DalraVel_FirmwareUpdater.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// Looked up by this base name in this assembly's resources.
        /// </summary>
        internal static readonly ResourceManager ResourceManager = new ResourceManager("DalraVel_FirmwareUpdater.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Each access asks the manager again; a non-Bitmap entry fails the cast.
        /// </summary>
        internal static Bitmap refresh_0_19_16x16 => (Bitmap)ResourceManager.GetObject("refresh_0_19_16x16");
    }
}
