using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Forms;

namespace Tests.ZendaLor
{
    /// <summary>Runs a ZendaLor main window on its own UI thread and reaches into its members.</summary>
    sealed class MainWindow : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public MainForm Form;
        public readonly string OutputDir = Path.Combine(Path.GetTempPath(), "zendalor-test-" + Guid.NewGuid().ToString("N"));
        readonly Thread thread;
        readonly DateTime opened = DateTime.Now;

        static MainWindow()
        {
            // settings, logs and crash dumps of the program go to a temporary folder, not to the machine's folders
            var dir = Path.Combine(Path.GetTempPath(), "zendalor-test-settings");
            Directory.CreateDirectory(dir);
            SetStatic("DataloggerSettingDir", dir);
            SetStatic("DataloggerSettingsFile", Path.Combine(dir, "settings.xml"));
            SetStatic("DataloggerLogsDir", dir);
            SetStatic("DataloggerCrashDumpFile", Path.Combine(dir, "crashdump.txt"));
            // Mono's file dialogs open in the folder remembered in ~/.mono/mwf_config and hang on Save or Open when it is gone
            Type.GetType("System.Windows.Forms.MWFConfig, " + typeof(Form).Assembly.FullName)?.GetMethod("SetValue", Any).Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });
        }

        public static void SetStatic(string field, object value) =>
            typeof(MainForm).Assembly.GetType("ZendaLor.Constants").GetField(field, Any).SetValue(null, value);

        /// <summary>Starts the program's Main with these switches; Form is the window it opened.</summary>
        public static MainWindow StartProgram(params string[] args) => new MainWindow(() =>
            typeof(MainForm).Assembly.GetType("ZendaLor.Program").GetMethod("Main", Any).Invoke(null, new object[] { args }));

        public MainWindow(bool expert = false, ComMode mode = ComMode.Simulation, bool tmode = false, string logfile = null)
            : this(() => Application.Run(new MainForm(expert, mode, tmode, logfile))) { }

        MainWindow(Action run)
        {
            Directory.CreateDirectory(OutputDir);
            var before = Application.OpenForms.OfType<MainForm>().ToArray();
            thread = new Thread(() => run()) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Form = Wait(() => Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.IsHandleCreated && f.Visible && !before.Contains(f)));
            Ui(() => Get<SettingsForm>("_settingsForm").Settings.DatalogsOutputDir = OutputDir);
        }

        public T Get<T>(string field) => (T)Form.GetType().GetField(field, Any).GetValue(Form);
        public static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

        /// <summary>Calls a method of the window (or of target) on the UI thread.</summary>
        public object Call(string method, params object[] args) => Call(Form, method, args);
        public object Call(object target, string method, params object[] args)
        {
            object result = null;
            Ui(() => result = target.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args));
            return result;
        }

        /// <summary>Runs a on the UI thread and waits for it a few seconds at most (a dialog that nobody answers fails the test).</summary>
        public void Ui(Action a)
        {
            Exception error = null;
            var done = Form.BeginInvoke(new Action(() => { try { a(); } catch (Exception e) { error = e; } }));
            bool back = done.AsyncWaitHandle.WaitOne(15000);
            // the list of open windows only when failing: the UI thread changes it while this thread would read it
            Assert.True(back, back ? null : "the UI thread did not come back; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
            if (error != null) throw error;
        }

        /// <summary>Types a file name into a file dialog and presses its Open or Save button.</summary>
        public static void ChooseFile(Form dialog, string path)
        {
            var all = new System.Collections.Generic.List<Control>();
            Action<Control> walk = null;
            walk = c => { foreach (Control x in c.Controls) { all.Add(x); walk(x); } };
            walk(dialog);
            all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.")).Text = path;
            all.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        }

        /// <summary>The files matching pattern in the date and hour folders the program writes to, from the window's opening to now (a test may cross an hour).</summary>
        public string[] Logs(string pattern) => new[] { opened, DateTime.Now }.Select(t => Path.Combine(OutputDir, t.ToString("yyyyMMdd"), t.ToString("HH")))
            .Distinct().Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, pattern)).ToArray();

        /// <summary>Polls until value gives something other than null or false, for at most a few seconds.</summary>
        public static T Wait<T>(Func<T> value, int ms = 8000)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (true)
            {
                T v = default(T);
                try { v = value(); } catch (Exception) { }
                if (v != null && !v.Equals(false)) return v;
                Assert.True(DateTime.Now < until, "timed out waiting");
                Thread.Sleep(50);
            }
        }

        /// <summary>Answers the next modal window of the given type (a message box, a dialog) on its thread and returns its text.</summary>
        public static System.Threading.Tasks.Task<string> Answer(string typeName, Action<Form> answer, int ms = 12000) => System.Threading.Tasks.Task.Run(() =>
        {
            var f = Wait(() => Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(x => x.GetType().Name == typeName && x.Visible), ms);
            string text = null;
            f.Invoke(new Action(() => { text = f.GetType().GetField("msgbox_text", Any)?.GetValue(f) as string ?? f.Text; answer(f); }));
            return text;
        });

        public void Dispose()
        {
            try { Ui(() => Form.Close()); } catch (Exception) { }
            if (!thread.Join(3000))
                try { Ui(Application.ExitThread); } catch (Exception) { } // Mono sometimes keeps a window open that was the owner of a dialog
            thread.Join(3000);
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", null);
            try { Directory.Delete(OutputDir, true); } catch (Exception) { }
        }
    }
}
