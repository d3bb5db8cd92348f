/*
 * Holds three static lock objects, shared by every MainForm instance, for the form's code to lock
 * on.
 */
using System.Windows.Forms;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        #region Field
        private static object tpdoDataLock = new object();
        private static object temperatureDataLock = new object();
        private static object blockDataLock = new object();
        #endregion
    }
}
