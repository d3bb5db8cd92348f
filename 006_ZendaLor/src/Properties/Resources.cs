/*
 * Typed access to Properties/Resources.resx: the port status images and the button and file icons.
 */
using System.Drawing;
using System.Resources;

namespace ZendaLor.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// This looks up the resources named "ZendaLor.Properties.Resources" in the assembly that
        /// holds this class.
        /// </summary>
        internal static readonly ResourceManager ResourceManager = new ResourceManager("ZendaLor.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Each property asks the ResourceManager again on every read rather than caching. A name
        /// missing from the resources gives null, which the cast passes through.
        /// </summary>
        internal static Bitmap port_on => (Bitmap)ResourceManager.GetObject("port_on");
        internal static Bitmap port_off => (Bitmap)ResourceManager.GetObject("port_off");
        internal static Bitmap fileicon_16x16 => (Bitmap)ResourceManager.GetObject("fileicon_16x16");
        internal static Bitmap play_16x16 => (Bitmap)ResourceManager.GetObject("play_16x16");
        internal static Bitmap fileexport_120162 => (Bitmap)ResourceManager.GetObject("fileexport_120162");
        internal static Bitmap fileimport_120157 => (Bitmap)ResourceManager.GetObject("fileimport_120157");
    }
}
