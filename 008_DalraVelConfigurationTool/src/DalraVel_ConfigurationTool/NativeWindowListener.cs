/*
 * Wraps a Win32 window so the program can receive WM_COPYDATA messages and hand their text to a
 * callback. One constructor makes a plain window titled with the calling assembly's name and
 * stores the callback; the other makes a visible 100 by 100 BUTTON child inside a given form.
 * Every message passes through WndProc, which extracts string payloads tagged with id 2 and then
 * forwards all messages to default handling.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Reflection;

namespace DalraVel_ConfigurationTool
{
    class NativeWindowListener : NativeWindow
    {
        //Demo
        //  https://docs.microsoft.com/fr-fr/dotnet/api/system.windows.forms.nativewindow?view=net-5.0
        //  https://stackoverflow.com/questions/694291/detect-process-window-activate-event

        private int windowHandle;
        private Form _parent;

        const int WS_CHILD = 0x40000000;
        const int WS_VISIBLE = 0x10000000; 
        const int WM_ACTIVATEAPP = 0x001C;

        public delegate void ActivateFormDelegate(string cmdline);

        private ActivateFormDelegate _activateFormDelegate;


        public NativeWindowListener(ActivateFormDelegate afd)
        {
            // Set the Text property of the NativeWindow.
            _activateFormDelegate = afd;
            // Default CreateParams carry no WS_VISIBLE style, so this window is created without
            // being shown.
            CreateParams cp = new CreateParams();
            cp.Caption = Assembly.GetCallingAssembly().GetName().Name;

            CreateHandle(cp);
        }

        public NativeWindowListener(Form parent)
        {            
            _parent = parent;
            
            // Set the Text property of the NativeWindow.
            CreateParams cp = new CreateParams();
            cp.Caption = Assembly.GetCallingAssembly().GetName().Name;
            cp.ClassName = "BUTTON";

            cp.X = 100;
            cp.Y = 100;
            cp.Height = 100;
            cp.Width = 100;
            cp.Parent = parent.Handle;
            // OR-ing the two styles gives 0x50000000: a visible child window clipped to the parent
            // form's client area.
            cp.Style = (WS_VISIBLE | WS_CHILD);


            // Create the actual window.
            CreateHandle(cp);
        }

       [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
        protected override void OnHandleChange()
        {

            // The OnHandleChange method is called when the Handle property changes. If you need 
            // to do anything with the handle you should do that here.
            
            windowHandle = (int)Handle;
        }


        // Listen for operating system messages listed at: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowmessages.asp

        [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {

            if (m.Msg == WIN32.WM_COPYDATA)
            {
                // lParam points at the sender's COPYDATASTRUCT, which is valid only while this
                // message is being handled, so its fields are copied out now.
                WIN32.COPYDATASTRUCT cds = (WIN32.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(WIN32.COPYDATASTRUCT));
                int dataId = (int)cds.dwData;
                if (dataId == 2)  {
                    // Reads ANSI characters up to the first null byte; cbData is not consulted.
                    string s = Marshal.PtrToStringAnsi(cds.lpData);

                    _activateFormDelegate?.Invoke(s);    //Call deleget (none with the parent-form constructor)
                }
            }
            // Default processing runs for every message, including the copies handled above.
            base.WndProc(ref m);
        }
    }
}
