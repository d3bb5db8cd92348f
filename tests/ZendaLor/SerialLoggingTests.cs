/*
 * Starts the serial logger with F5 on a port path that cannot be opened and checks the error text
 * in the status box and that the start/stop button's control state stays Stopped.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class SerialLoggingTests
    {
        [Fact]
        public void F5_on_the_main_window_starts_the_chosen_port_and_a_port_that_cannot_open_leaves_the_logger_stopped()
        {
            using (var w = new MainWindow(mode: ComMode.VirtualCOM))
            {
                var logger = w.Get<SerialPortManager>("_dataLogger");
                var combo = MainWindow.Get<ComboBox>(logger, "cbCOMPorts");
                // The path is added to the port list and index 0 is selected on the UI thread.
                w.Ui(() => { combo.Items.Add("/nonexistent/ttyS9"); combo.SelectedIndex = 0; });
                // OnKeyDown is called directly with F5, as a key press on the main window would
                // arrive.
                w.Call(w.Form, "OnKeyDown", new KeyEventArgs(Keys.F5));
                Assert.Contains("Serieller Port kann nicht geöffnet werden: I/O fehler", w.Get<TextBox>("tbStatus").Text);
                // The logger's state is kept in the Tag of its start/stop button.
                Assert.Equal(DataLoggerState.Stopped, ((DataLoggerCtrl)MainWindow.Get<Button>(logger, "btnLoggerStartStop").Tag).State);
            }
        }
    }
}
