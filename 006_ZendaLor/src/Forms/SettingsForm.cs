/*
 * Edits the data logger's display colours and datalog output folder through colour swatches and a
 * text box, keeping the values in the Settings object. ReadSettings loads that object from an XML
 * file and formPopulate copies it into the controls; Save runs formVerify, then formCollect copies
 * the controls back, then saveForm serialises Settings to Constants.DataloggerSettingsFile. Each
 * swatch is a PictureBox whose BackColor is the stored colour, and every swatch shares
 * pbColorControl_Click. Edits enable the Save button, and Reset, Import and Export work on the XML
 * file.
 */
using ZendaLor.DataEntities;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZendaLor.Helpers;
using System.IO;

namespace ZendaLor.Forms
{
    public partial class SettingsForm : Form
    {
        #region Public Members
        /// <summary>
        /// Starts as a default object so Load can populate the controls even if ReadSettings is
        /// never called; ReadSettings and saveForm replace or persist it.
        /// </summary>
        public DataLoggerSettings Settings { get; set; } = new DataLoggerSettings();
        #endregion
        #region Constructor
        public SettingsForm()
        {
            InitializeComponent();
            toolTip1.SetToolTip(btnExport, "Export settings");
            toolTip1.SetToolTip(btnImport, "Import settings");

            // Save stays disabled until a swatch is clicked, the folder text changes or an import
            // succeeds.
            btnSave.Enabled = false;
            // Gives Cancel a dialog result, so clicking it closes a modally shown form and
            // ShowDialog returns Abort.
            btnCancel.DialogResult = DialogResult.Abort;
        }
        #endregion

        #region Events Handler

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            btnSave.Enabled = false;
            // Assigning the folder text inside formPopulate raises TextChanged, which enables Save
            // again whenever the loaded path differs from the box's previous text.
            formPopulate();
        }
        #endregion

        #region Public  Methods
        /// <summary>
        /// A missing file is not an error: Settings falls back to defaults and the method returns
        /// true. If deserialising throws, an error box is shown, false is returned, and both
        /// Settings and the controls keep their previous values.
        /// </summary>
        public bool ReadSettings(string spath)
        {
            XmlSerializerHelper<DataLoggerSettings> xmlDataLoggerSettins = new XmlSerializerHelper<DataLoggerSettings>();
            if (File.Exists(spath))
            {
                try { Settings = xmlDataLoggerSettins.Read(spath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Cannot read " + spath, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else { Settings = new DataLoggerSettings(); }

            // Runs only after Settings has been replaced, so the swatches and folder box always
            // show the object just loaded.
            formPopulate();

            return true;
        }
        private bool writeSettings()
        {
            return true;
        }
        #endregion

        #region Private Methods
        private void formPopulate()
        {
            pbStopwatchColor.BackColor      = Settings.StopWatchBgColor;
            pbM1PosIstSerieColor.BackColor  = Settings.M1SeriePosIstColor;
            pbM1PosDemSerieColor.BackColor  = Settings.M1SeriePosDemColor;
            pbM1CurrentSerieColor.BackColor = Settings.M1SerieCurrentColor;
            pbM1SppedIstSerieColor.BackColor= Settings.M1SerieVistColor;
            pbM1SpeedSollSerieColor.BackColor = Settings.M1SerieVsollColor;
            pbM1DIstSerieColor.BackColor    = Settings.M1SerieDistColor;
            pbM1DSollSerieColor.BackColor    = Settings.M1SerieDsollColor;
            pbM2PosIstSerieColor.BackColor = Settings.M2SeriePosIstColor;
            pbM2PosDemSerieColor.BackColor = Settings.M2SeriePosDemColor;
            pbM2CurrentSerieColor.BackColor = Settings.M2SerieCurrentColor;
            pbM2SppedIstSerieColor.BackColor = Settings.M2SerieVistColor;
            pbM2SpeedSollSerieColor.BackColor = Settings.M2SerieVsollColor;
            pbM2DIstSerieColor.BackColor = Settings.M2SerieDistColor;
            pbM2DSollSerieColor.BackColor = Settings.M2SerieDsollColor;
            pbM1AnnotColor.BackColor        = Settings.M1AnnotColor;
            pbM1AnnotFltrColor.BackColor     = Settings.M1AnnotFltrColor;
            pbM2AnnotColor.BackColor = Settings.M2AnnotColor;
            pbM2AnnotFltrColor.BackColor = Settings.M2AnnotFltrColor;
            tbDatalogsOutputDir.Text            = Settings.DatalogsOutputDir;
            
            // Focuses the folder box and puts the caret after its last character instead of
            // selecting all of it.
            this.tbDatalogsOutputDir.Focus();
            this.tbDatalogsOutputDir.Select(this.tbDatalogsOutputDir.Text.Length, 0);            
        }
        private void formClear()
        {
        }
        private bool formVerify()
        {
            // Only an empty string is rejected; whitespace or a folder that does not exist passes.
            if (tbDatalogsOutputDir.Text == string.Empty)
            {
                MessageBox.Show("Ungültiger Pfad ist eingegeben",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Mirrors formPopulate field by field, so a new colour setting needs a line in both
        /// methods and a swatch wired to pbColorControl_Click.
        /// </summary>
        private void formCollect()
        {
            Settings.DatalogsOutputDir = tbDatalogsOutputDir.Text;

            Settings.StopWatchBgColor = pbStopwatchColor.BackColor;
            Settings.M1SeriePosIstColor = pbM1PosIstSerieColor.BackColor;
            Settings.M1SeriePosDemColor = pbM1PosDemSerieColor.BackColor;
            Settings.M1SerieCurrentColor = pbM1CurrentSerieColor.BackColor;
            Settings.M1SerieVistColor = pbM1SppedIstSerieColor.BackColor;
            Settings.M1SerieVsollColor = pbM1SpeedSollSerieColor.BackColor;
            Settings.M1SerieDistColor = pbM1DIstSerieColor.BackColor;
            Settings.M1SerieDsollColor = pbM1DSollSerieColor.BackColor;
            Settings.M2SeriePosIstColor = pbM2PosIstSerieColor.BackColor;
            Settings.M2SeriePosDemColor = pbM2PosDemSerieColor.BackColor;
            Settings.M2SerieCurrentColor = pbM2CurrentSerieColor.BackColor;
            Settings.M2SerieVistColor = pbM2SppedIstSerieColor.BackColor;
            Settings.M2SerieVsollColor = pbM2SpeedSollSerieColor.BackColor;
            Settings.M2SerieDistColor = pbM2DIstSerieColor.BackColor;
            Settings.M2SerieDsollColor = pbM2DSollSerieColor.BackColor;
            Settings.M1AnnotColor = pbM1AnnotColor.BackColor;
            Settings.M1AnnotFltrColor = pbM1AnnotFltrColor.BackColor;
            Settings.M2AnnotColor = pbM2AnnotColor.BackColor;
            Settings.M2AnnotFltrColor = pbM2AnnotFltrColor.BackColor;
        }
        private bool saveForm()
        {
            // CreateDirectory does nothing if the folder exists, and creating it first lets the
            // first save succeed on a fresh setup.
            Directory.CreateDirectory(Constants.DataloggerSettingDir);
            XmlSerializerHelper<DataLoggerSettings> xmlDataLoggerSettins = new XmlSerializerHelper<DataLoggerSettings>();
            try
            {
                xmlDataLoggerSettins.Save(Constants.DataloggerSettingsFile, Settings);
                MessageBox.Show("Die Einstellungen wurden erfoglreich gespeichert.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // On failure the file may be unchanged, while Settings already holds the collected
                // values in memory.
                MessageBox.Show("Cannot save " + Constants.DataloggerSettingsFile + Environment.NewLine + ex.Message, 
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion

        #region Control Event Handler
        /// <summary>
        /// Shared by every swatch; the sender identifies which one to recolour, so each handler
        /// wiring must point at a PictureBox.
        /// </summary>
        private void pbColorControl_Click(object sender, EventArgs e)
        {
            var pb = (PictureBox)sender;

            // Seeding the dialog with the swatch's colour makes it open on the current value;
            // FullOpen shows the custom colour area right away.
            colorDialog1.Color = pb.BackColor;
            colorDialog1.AnyColor = true;
            colorDialog1.FullOpen = true;
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)
            {
                pb.BackColor = colorDialog1.Color;
            }

            // Runs after the dialog whichever button closed it, so Save becomes enabled even when
            // the colour is left as it was.
            btnSave.Enabled = true;


        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Verifying before formCollect keeps Settings untouched when the folder box is empty.
            if (formVerify())
            {
                formCollect();
                if(saveForm())
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    // Reloads Settings from the file just written, so Settings matches what was
                    // persisted.
                    ReadSettings(Constants.DataloggerSettingsFile);
                }
            }
        }
        private void btnDatalogsOutputDir_Click(object sender, EventArgs e)
        {
            // The browser opens at the folder currently typed; a cancelled browse leaves the text
            // as it was.
            var fd = new FolderBrowserDialog();
            fd.SelectedPath = tbDatalogsOutputDir.Text;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                tbDatalogsOutputDir.Text = fd.SelectedPath;
            }
        }

        private void pbM1PosIstSerieColor_Click(object sender, EventArgs e)
        {

        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Example: confirming deletes the settings file, ReadSettings then finds no file and
            // loads defaults into Settings and the controls, and saveForm writes those defaults
            // back. Controls are not collected first, so unsaved edits are discarded.
            if (MessageBox.Show("Alle Einstellugen werden zu den Standardwerte zurückgesetzt",
                                Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                try
                {
                    // File.Delete does not throw when the file is already absent, so a reset also
                    // works before anything was saved.
                    File.Delete(Constants.DataloggerSettingsFile);
                    ReadSettings(Constants.DataloggerSettingsFile);
                    saveForm();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Cannot reset " + Constants.DataloggerSettingsFile + Environment.NewLine + ex.Message,
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            string Sourece = string.Empty;
            var fd = new OpenFileDialog();
            fd.Filter = "XML Dateien (*.xml)|*.xml";
            fd.FilterIndex = 1;
            if (fd.ShowDialog() != DialogResult.OK) return;
            Sourece = fd.FileName;
           
            try
            {
                // ReadSettings reports read errors itself and returns false, leaving Save
                // disabled. Imported values only reach disk once Save is pressed.
                if (ReadSettings(Sourece))
                    btnSave.Enabled = true;
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot override " + Constants.DataloggerSettingsFile, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string Target = string.Empty;
            var fd = new SaveFileDialog();
            fd.Filter = "XML Dateien (*.xml)|*.xml";
            fd.FilterIndex = 1;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                Target = fd.FileName;
                try
                {
                    // Copies the settings file as last saved, so unsaved edits in the form are not
                    // exported; if no file has been saved yet the copy throws and the error box is
                    // shown. Passing true overwrites an existing target.
                    File.Copy(Constants.DataloggerSettingsFile, Target, true);
                    MessageBox.Show("Export successfull!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception)
                {
                    MessageBox.Show("Cannot write to " + Target, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Export Vorgang ist abgebrochen!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


                   
        }

        private void tbDatalogsOutputDir_TextChanged(object sender, EventArgs e)
        {
            // Any change, including one made by formPopulate or the folder browser, marks the form
            // as editable for saving.
            btnSave.Enabled = true;
        }

        #endregion

    }
}
