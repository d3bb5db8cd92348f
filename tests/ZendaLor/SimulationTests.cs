/*
 * Replays a folder of two recorded logs through the simulation logger, one file at a time. The
 * source folder is set by reflection, and the logger is started with its folder dialog answered.
 * The test steps with the resume button and waits for the current-file label. It checks the plots
 * and the first line of the newest log, then stops with the save question answered No.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class SimulationTests
    {
        [Fact]
        public void Simulation_replays_a_folder_of_log_files_through_the_processing()
        {
            using (var w = new MainWindow(mode: ComMode.Simulation))
            {
                string source = Path.Combine(w.OutputDir, "replay");
                Directory.CreateDirectory(source);
                File.Copy(D2xxLoggingTests.LogFile(1), Path.Combine(source, "a.txt"));
                File.Copy(D2xxLoggingTests.LogFile(2), Path.Combine(source, "b.txt"));
                var sim = w.Get<OfflineDataManager>("_dataLogger");
                // The simulation reads from this private field, so the replay folder is set here
                // before starting.
                sim.GetType().GetField("_datasourcedir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(sim, source);

                // Starting the logger opens a folder dialog, which this task confirms with OK.
                var folder = MainWindow.Answer("DialogForm", f => f.DialogResult = DialogResult.OK);
                D2xxLoggingTests.StartStop(w);
                folder.Wait();
                var resume = MainWindow.Get<Button>(sim, "btnResumeNextFile");
                // The resume button is enabled once the current file has been replayed.
                MainWindow.Wait(() => resume.Enabled);
                Assert.Equal("a.txt", MainWindow.Get<Label>(sim, "lblCurrentFile").Text);
                w.Ui(resume.PerformClick);
                MainWindow.Wait(() => MainWindow.Get<Label>(sim, "lblCurrentFile").Text == "b.txt" && resume.Enabled);
                // After both files the open chart holds 8 points, the same count as dropping the
                // two files together.
                Assert.Equal(8, w.Get<Chart>("chartAuf").Series[0].Points.Count);
                // Log names sort in time order, so the last one is the newest log the replay
                // wrote.
                Assert.Equal("AufA,1", File.ReadAllLines(Directory.GetFiles(w.OutputDir, "DalraVel_LOG_*.txt", SearchOption.AllDirectories).OrderBy(f => f).Last())[0]);
                w.Ui(resume.PerformClick);
                // After the second file there is nothing left to replay.
                MainWindow.Wait(() => MainWindow.Get<Label>(sim, "lblCurrentFile").Text == "no more files");

                // Stopping asks about unsaved data, and the answer is No.
                var unsaved = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.No);
                D2xxLoggingTests.StartStop(w);
                unsaved.Wait();
                // The start/stop button is back to its start label once the logger has stopped.
                Assert.Equal("Daten Logger starten", MainWindow.Get<Button>(sim, "btnLoggerStartStop").Text);
            }
        }
    }
}
