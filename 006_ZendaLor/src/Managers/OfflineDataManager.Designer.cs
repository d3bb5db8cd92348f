namespace ZendaLor.Managers
{
    partial class OfflineDataManager
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbDataSource = new System.Windows.Forms.GroupBox();
            this.btnResumeNextFile = new System.Windows.Forms.Button();
            this.lblCurrentFile = new System.Windows.Forms.Label();
            this.gbSeparateor = new System.Windows.Forms.GroupBox();
            this.btnLoggerStartStop = new System.Windows.Forms.Button();
            this.pbLoggerStatus = new System.Windows.Forms.PictureBox();
            this.gbDataSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // gbDataSource
            // 
            this.gbDataSource.Controls.Add(this.btnResumeNextFile);
            this.gbDataSource.Controls.Add(this.lblCurrentFile);
            this.gbDataSource.Location = new System.Drawing.Point(3, -5);
            this.gbDataSource.Name = "gbDataSource";
            this.gbDataSource.Size = new System.Drawing.Size(336, 42);
            this.gbDataSource.TabIndex = 0;
            this.gbDataSource.TabStop = false;
            // 
            // btnResumeNextFile
            // 
            this.btnResumeNextFile.Image = global::ZendaLor.Properties.Resources.play_16x16;
            this.btnResumeNextFile.Location = new System.Drawing.Point(305, 10);
            this.btnResumeNextFile.Name = "btnResumeNextFile";
            this.btnResumeNextFile.Size = new System.Drawing.Size(28, 28);
            this.btnResumeNextFile.TabIndex = 1;
            this.btnResumeNextFile.UseVisualStyleBackColor = true;
            this.btnResumeNextFile.Click += new System.EventHandler(this.btnResumeNextFile_Click);
            // 
            // lblCurrentFile
            // 
            this.lblCurrentFile.Location = new System.Drawing.Point(5, 12);
            this.lblCurrentFile.Name = "lblCurrentFile";
            this.lblCurrentFile.Size = new System.Drawing.Size(292, 24);
            this.lblCurrentFile.TabIndex = 0;
            this.lblCurrentFile.Text = "label1";
            // 
            // gbSeparateor
            // 
            this.gbSeparateor.Location = new System.Drawing.Point(346, 0);
            this.gbSeparateor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbSeparateor.Name = "gbSeparateor";
            this.gbSeparateor.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbSeparateor.Size = new System.Drawing.Size(3, 34);
            this.gbSeparateor.TabIndex = 25;
            this.gbSeparateor.TabStop = false;
            // 
            // btnLoggerStartStop
            // 
            this.btnLoggerStartStop.Location = new System.Drawing.Point(398, 2);
            this.btnLoggerStartStop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnLoggerStartStop.Name = "btnLoggerStartStop";
            this.btnLoggerStartStop.Size = new System.Drawing.Size(164, 34);
            this.btnLoggerStartStop.TabIndex = 23;
            this.btnLoggerStartStop.Text = "Daten Logger starten";
            this.btnLoggerStartStop.UseVisualStyleBackColor = true;
            this.btnLoggerStartStop.Click += new System.EventHandler(this.btnLoggerStartStop_Click);
            // 
            // pbLoggerStatus
            // 
            this.pbLoggerStatus.Enabled = false;
            this.pbLoggerStatus.Location = new System.Drawing.Point(362, 9);
            this.pbLoggerStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pbLoggerStatus.Name = "pbLoggerStatus";
            this.pbLoggerStatus.Size = new System.Drawing.Size(21, 20);
            this.pbLoggerStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLoggerStatus.TabIndex = 24;
            this.pbLoggerStatus.TabStop = false;
            // 
            // OfflineDataManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbSeparateor);
            this.Controls.Add(this.btnLoggerStartStop);
            this.Controls.Add(this.pbLoggerStatus);
            this.Controls.Add(this.gbDataSource);
            this.Name = "OfflineDataManager";
            this.Size = new System.Drawing.Size(569, 37);
            this.gbDataSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbDataSource;
        private System.Windows.Forms.GroupBox gbSeparateor;
        private System.Windows.Forms.Button btnLoggerStartStop;
        private System.Windows.Forms.PictureBox pbLoggerStatus;
        private System.Windows.Forms.Label lblCurrentFile;
        private System.Windows.Forms.Button btnResumeNextFile;

        bool IDataLogger.Visible {  get => this.Visible;  set=> this.Visible=value;  }
        System.Drawing.Point IDataLogger.Location {  get => this.Location; set=> this.Location = value;  }
    }
}
