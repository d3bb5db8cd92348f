/*
 * Exit code 1 means the XML defaults could not be written or read back. A failed icon load still
 * returns 0 and only appends LastError to the printed count.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ContentIcons;

namespace Examples
{
    /// <summary>ContIcons: writes its built-in defaults, reads them, loads the icons of a folder and prints the path lookups.</summary>
    static class ContentIconsExample
    {
        public static int Run(string[] args)
        {
            // Icons come from the first argument or, without one, from the current directory.
            string folder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            var icons = new ContIcons(Path.Combine(Path.GetTempPath(), "Icons.xml"));

            // InitXML must succeed first; when it fails, ReadXML is not called.
            if (!icons.InitXML() || !icons.ReadXML())
            {
                Console.WriteLine("error: " + icons.LastError);
                return 1;
            }
            foreach (int index in new[] { 0, 15 })
                Console.WriteLine($"GUI {index}: {icons.GetElementTextGUI(index)}");
            foreach (int index in new[] { 1, 31, 66, 9999 })
                Console.WriteLine($"content {index}: {icons.GetElementTextContent(index)}");

            // The ImageList is disposed once its count has been printed.
            using (var il = new ImageList())
            {
                bool ok = icons.GetIcons(folder, il);
                Console.WriteLine($"{il.Images.Count} icons loaded from {folder}" + (ok ? "" : ", LastError:" + icons.LastError));
            }
            return 0;
        }
    }
}
