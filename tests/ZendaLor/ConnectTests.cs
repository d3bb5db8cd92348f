/*
 * Walks the Connect menu of the main window in direct D2XX mode. FTD2XX_DEVICES lists two loopback
 * peers as attached cables, the drop-down shows them, a click connects one, and Disconnect
 * releases it. The window's private handlers are called by name through the MainWindow helper, and
 * the results are read back from private fields and from the data logger's controls. The second
 * test empties the device list and answers the message box that follows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Helpers;
using Xunit;
using ZendaLor.DataEntities;

namespace Tests.ZendaLor
{
    public class ConnectTests
    {
        [Fact]
        public void Connect_lists_the_targets_connects_the_chosen_one_and_disconnect_releases_it()
        {
            using (var other = new LoopbackPeer(s => { }))
            using (var peer = new LoopbackPeer(s => { while (s.ReadByte() >= 0) { } }))
            {
                // Entries are separated by ';' and fields by ','; their order gives the menu
                // indices 0 and 1 seen below.
                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "OT0001,Other cable," + other.Endpoint + ";DV0002,DalraVel USB," + peer.Endpoint);
                using (var w = new MainWindow(mode: ComMode.DirectD2XX))
                {
                    var connect = w.Get<ToolStripMenuItem>("tsmiConnect");
                    w.Call(w.Form, "tsmiConnect_DropDownOpening", connect, EventArgs.Empty);
                    var items = connect.DropDownItems.Cast<ToolStripMenuItem>().ToArray();
                    Assert.Equal(new[] { "0 - Other cable (OT0001)", "1 - DalraVel USB (DV0002)" }, items.Select(i => i.Text));
                    // Index 1 clicks the second entry, so the test shows that the connection
                    // follows the clicked item and not simply the first one.
                    w.Call(w.Form, "tsmiConnect_DropDownItemClicked", connect, new ToolStripItemClickedEventArgs(items[1]));

                    var handler = w.Get<global::FTDI_Handler.FTDIHandler>("_ftdiHandler");
                    Assert.True(handler.IsTargetConnected);
                    Assert.True(System.Threading.SpinWait.SpinUntil(() => peer.Accepted == 1, 5000)); // counted on the peer's accept thread
                    var logger = w.Get<Control>("_dataLogger");
                    Assert.Equal("DalraVel USB (DV0002)", MainWindow.Get<TextBox>(logger, "tbTargetDevice").Text);
                    Assert.True(MainWindow.Get<Button>(logger, "btnLoggerStartStop").Enabled);
                    // Reopening the menu rebuilds the list, and the connected entry has to come
                    // back checked.
                    w.Call(w.Form, "tsmiConnect_DropDownOpening", connect, EventArgs.Empty);
                    Assert.True(((ToolStripMenuItem)connect.DropDownItems[1]).Checked);

                    w.Call(w.Form, "tsmiDisconnect_Click", null, EventArgs.Empty);
                    Assert.False(handler.IsTargetConnected);
                    Assert.Equal("", MainWindow.Get<TextBox>(logger, "tbTargetDevice").Text);
                    Assert.False(MainWindow.Get<Button>(logger, "btnLoggerStartStop").Enabled);
                }
            }
        }

        [Fact]
        public void Connect_without_an_attached_target_says_so()
        {
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "");
            using (var w = new MainWindow(mode: ComMode.DirectD2XX))
            {
                var connect = w.Get<ToolStripMenuItem>("tsmiConnect");
                w.Call(w.Form, "tsmiConnect_DropDownOpening", connect, EventArgs.Empty);
                // The answer is set up before the click, since the box appears during that call.
                var message = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
                w.Call(w.Form, "tsmiConnect_Click", connect, EventArgs.Empty);
                Assert.Equal("DalraVel ist nicht angeschlossen", message.Result);
            }
        }
    }
}
