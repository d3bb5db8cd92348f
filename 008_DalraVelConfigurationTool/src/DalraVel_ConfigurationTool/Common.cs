/*
 * Declares the usage language choice and three status message kinds.
 */
using System.IO.Ports;
using System.Windows.Forms;
using System.Resources;

namespace DalraVel_ConfigurationTool
{
    /// <summary>
    /// Usage language enumerator
    /// </summary>
    public enum UsageLang { English, German }

    public enum StatusMsgType { INFO, WARNING, ERROR }
}
