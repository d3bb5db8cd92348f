namespace DalraVel_ConfigurationTool.Properties
{
    /// <summary>
    /// Strongly typed access to the images of Properties/Resources.resx
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("DalraVel_ConfigurationTool.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap circle_progress => (System.Drawing.Bitmap)ResourceManager.GetObject("circle_progress");
        internal static System.Drawing.Bitmap success => (System.Drawing.Bitmap)ResourceManager.GetObject("success");
        internal static System.Drawing.Bitmap failed => (System.Drawing.Bitmap)ResourceManager.GetObject("failed");
        internal static System.Drawing.Bitmap warnung_vor_quetschgefahr_w019 => (System.Drawing.Bitmap)ResourceManager.GetObject("warnung_vor_quetschgefahr_w019");
    }
}
