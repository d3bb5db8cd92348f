namespace ZendaLor.Forms
{
    partial class FileExplorerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFileExplore = new System.Windows.Forms.Button();
            this.lvFilebrowser = new System.Windows.Forms.ListView();
            this.clIcon = new System.Windows.Forms.ColumnHeader();
            this.clFilename = new System.Windows.Forms.ColumnHeader();
            this.clTimestamp = new System.Windows.Forms.ColumnHeader();
            this.clSize = new System.Windows.Forms.ColumnHeader();
            this.chkExtendView = new System.Windows.Forms.CheckBox();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.btnZip = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDatabasePath = new System.Windows.Forms.Label();
            this.pnlDatabaseSrc = new System.Windows.Forms.Panel();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.gpWithSelection = new System.Windows.Forms.GroupBox();
            this.btnFileLoad = new System.Windows.Forms.Button();
            this.btnFileView = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.gpWithResult = new System.Windows.Forms.GroupBox();
            this.btnLoadDB = new System.Windows.Forms.Button();
            this.pnlContractNum = new System.Windows.Forms.Panel();
            this.lblContractNumVal = new System.Windows.Forms.Label();
            this.lblContractNum = new System.Windows.Forms.Label();
            this.pnlContractPos = new System.Windows.Forms.Panel();
            this.lblContractPosVal = new System.Windows.Forms.Label();
            this.lblContractPos = new System.Windows.Forms.Label();
            this.tbBckDescription = new System.Windows.Forms.TextBox();
            this.pnlDatabaseSrc.SuspendLayout();
            this.pnlControl.SuspendLayout();
            this.gpWithSelection.SuspendLayout();
            this.gpWithResult.SuspendLayout();
            this.pnlContractNum.SuspendLayout();
            this.pnlContractPos.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(73, 23);
            this.dtpStartDate.Margin = new System.Windows.Forms.Padding(4);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(265, 22);
            this.dtpStartDate.TabIndex = 2;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Location = new System.Drawing.Point(73, 55);
            this.dtpEndDate.Margin = new System.Windows.Forms.Padding(4);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(265, 22);
            this.dtpEndDate.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 28);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Start:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 60);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "End:";
            // 
            // btnFileExplore
            // 
            this.btnFileExplore.Location = new System.Drawing.Point(11, 123);
            this.btnFileExplore.Margin = new System.Windows.Forms.Padding(4);
            this.btnFileExplore.Name = "btnFileExplore";
            this.btnFileExplore.Size = new System.Drawing.Size(159, 38);
            this.btnFileExplore.TabIndex = 5;
            this.btnFileExplore.Text = "Explore";
            this.btnFileExplore.UseVisualStyleBackColor = true;
            this.btnFileExplore.Click += new System.EventHandler(this.btnFileExplore_Click);
            // 
            // lvFilebrowser
            // 
            this.lvFilebrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFilebrowser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clIcon,
            this.clFilename,
            this.clTimestamp,
            this.clSize});
            this.lvFilebrowser.FullRowSelect = true;
            this.lvFilebrowser.Location = new System.Drawing.Point(0, 229);
            this.lvFilebrowser.Margin = new System.Windows.Forms.Padding(4);
            this.lvFilebrowser.Name = "lvFilebrowser";
            this.lvFilebrowser.Size = new System.Drawing.Size(996, 461);
            this.lvFilebrowser.TabIndex = 6;
            this.lvFilebrowser.UseCompatibleStateImageBehavior = false;
            this.lvFilebrowser.View = System.Windows.Forms.View.Details;
            this.lvFilebrowser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFilebrowser_ColumnClick);
            this.lvFilebrowser.SelectedIndexChanged += new System.EventHandler(this.lvFilebrowser_SelectedIndexChanged);
            this.lvFilebrowser.Click += new System.EventHandler(this.lvFilebrowser_Click);
            this.lvFilebrowser.DoubleClick += new System.EventHandler(this.lvFilebrowser_DoubleClick);
            this.lvFilebrowser.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvFilebrowser_MouseClick);
            this.lvFilebrowser.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvFilebrowser_MouseDown);
            // 
            // clIcon
            // 
            this.clIcon.Text = "";
            this.clIcon.Width = 27;
            // 
            // clFilename
            // 
            this.clFilename.Text = "Filename";
            this.clFilename.Width = 327;
            // 
            // clTimestamp
            // 
            this.clTimestamp.Text = "Timestamp";
            this.clTimestamp.Width = 228;
            // 
            // clSize
            // 
            this.clSize.Text = "Size";
            this.clSize.Width = 106;
            // 
            // chkExtendView
            // 
            this.chkExtendView.AutoSize = true;
            this.chkExtendView.Location = new System.Drawing.Point(15, 165);
            this.chkExtendView.Margin = new System.Windows.Forms.Padding(4);
            this.chkExtendView.Name = "chkExtendView";
            this.chkExtendView.Size = new System.Drawing.Size(147, 21);
            this.chkExtendView.TabIndex = 7;
            this.chkExtendView.Text = "erweiterter Ansicht";
            this.chkExtendView.UseVisualStyleBackColor = true;
            this.chkExtendView.CheckedChanged += new System.EventHandler(this.cbExtendView_CheckedChanged);
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpStartTime.Location = new System.Drawing.Point(345, 23);
            this.dtpStartTime.Margin = new System.Windows.Forms.Padding(4);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Size = new System.Drawing.Size(76, 22);
            this.dtpStartTime.TabIndex = 34;
            this.dtpStartTime.Value = new System.DateTime(2015, 9, 14, 16, 25, 0, 0);
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpEndTime.Location = new System.Drawing.Point(345, 55);
            this.dtpEndTime.Margin = new System.Windows.Forms.Padding(4);
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.ShowUpDown = true;
            this.dtpEndTime.Size = new System.Drawing.Size(76, 22);
            this.dtpEndTime.TabIndex = 34;
            this.dtpEndTime.Value = new System.DateTime(2015, 9, 14, 16, 25, 0, 0);
            // 
            // btnZip
            // 
            this.btnZip.Location = new System.Drawing.Point(607, 33);
            this.btnZip.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnZip.Name = "btnZip";
            this.btnZip.Size = new System.Drawing.Size(159, 38);
            this.btnZip.TabIndex = 35;
            this.btnZip.Text = "Export";
            this.btnZip.UseVisualStyleBackColor = true;
            this.btnZip.Click += new System.EventHandler(this.buttonZip_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(213, 133);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(492, 4);
            this.progressBar1.TabIndex = 36;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(12, 7);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "Database:";
            // 
            // lblDatabasePath
            // 
            this.lblDatabasePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDatabasePath.BackColor = System.Drawing.Color.Transparent;
            this.lblDatabasePath.Location = new System.Drawing.Point(95, 7);
            this.lblDatabasePath.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDatabasePath.Name = "lblDatabasePath";
            this.lblDatabasePath.Size = new System.Drawing.Size(885, 16);
            this.lblDatabasePath.TabIndex = 37;
            this.lblDatabasePath.Click += new System.EventHandler(this.lblDatabasePath_Click);
            // 
            // pnlDatabaseSrc
            // 
            this.pnlDatabaseSrc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDatabaseSrc.BackColor = System.Drawing.Color.LightBlue;
            this.pnlDatabaseSrc.Controls.Add(this.lblDatabasePath);
            this.pnlDatabaseSrc.Controls.Add(this.label3);
            this.pnlDatabaseSrc.Location = new System.Drawing.Point(3, 2);
            this.pnlDatabaseSrc.Margin = new System.Windows.Forms.Padding(4);
            this.pnlDatabaseSrc.Name = "pnlDatabaseSrc";
            this.pnlDatabaseSrc.Size = new System.Drawing.Size(993, 31);
            this.pnlDatabaseSrc.TabIndex = 38;
            // 
            // pnlControl
            // 
            this.pnlControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlControl.Controls.Add(this.gpWithSelection);
            this.pnlControl.Controls.Add(this.lblStatus);
            this.pnlControl.Controls.Add(this.gpWithResult);
            this.pnlControl.Controls.Add(this.progressBar1);
            this.pnlControl.Controls.Add(this.chkExtendView);
            this.pnlControl.Location = new System.Drawing.Point(3, 35);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(993, 194);
            this.pnlControl.TabIndex = 40;
            // 
            // gpWithSelection
            // 
            this.gpWithSelection.Controls.Add(this.btnFileExplore);
            this.gpWithSelection.Controls.Add(this.btnFileLoad);
            this.gpWithSelection.Controls.Add(this.btnFileView);
            this.gpWithSelection.Location = new System.Drawing.Point(799, 5);
            this.gpWithSelection.Name = "gpWithSelection";
            this.gpWithSelection.Size = new System.Drawing.Size(182, 182);
            this.gpWithSelection.TabIndex = 41;
            this.gpWithSelection.TabStop = false;
            this.gpWithSelection.Text = "With selected";
            // 
            // btnFileLoad
            // 
            this.btnFileLoad.Location = new System.Drawing.Point(11, 31);
            this.btnFileLoad.Margin = new System.Windows.Forms.Padding(4);
            this.btnFileLoad.Name = "btnFileLoad";
            this.btnFileLoad.Size = new System.Drawing.Size(159, 38);
            this.btnFileLoad.TabIndex = 40;
            this.btnFileLoad.Text = "Load";
            this.btnFileLoad.UseVisualStyleBackColor = true;
            this.btnFileLoad.Click += new System.EventHandler(this.btnFileLoad_Click);
            // 
            // btnFileView
            // 
            this.btnFileView.Location = new System.Drawing.Point(11, 77);
            this.btnFileView.Margin = new System.Windows.Forms.Padding(4);
            this.btnFileView.Name = "btnFileView";
            this.btnFileView.Size = new System.Drawing.Size(159, 38);
            this.btnFileView.TabIndex = 41;
            this.btnFileView.Text = "View";
            this.btnFileView.UseVisualStyleBackColor = true;
            this.btnFileView.Click += new System.EventHandler(this.btnFileView_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(376, 141);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(257, 20);
            this.lblStatus.TabIndex = 37;
            this.lblStatus.Text = "Loading 0/0 (Errors 0)";
            // 
            // gpWithResult
            // 
            this.gpWithResult.Controls.Add(this.btnLoadDB);
            this.gpWithResult.Controls.Add(this.btnZip);
            this.gpWithResult.Controls.Add(this.label1);
            this.gpWithResult.Controls.Add(this.dtpStartDate);
            this.gpWithResult.Controls.Add(this.dtpEndTime);
            this.gpWithResult.Controls.Add(this.dtpEndDate);
            this.gpWithResult.Controls.Add(this.dtpStartTime);
            this.gpWithResult.Controls.Add(this.label2);
            this.gpWithResult.Location = new System.Drawing.Point(10, 5);
            this.gpWithResult.Name = "gpWithResult";
            this.gpWithResult.Size = new System.Drawing.Size(783, 94);
            this.gpWithResult.TabIndex = 38;
            this.gpWithResult.TabStop = false;
            this.gpWithResult.Text = "Result";
            // 
            // btnLoadDB
            // 
            this.btnLoadDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoadDB.Location = new System.Drawing.Point(441, 33);
            this.btnLoadDB.Margin = new System.Windows.Forms.Padding(4);
            this.btnLoadDB.Name = "btnLoadDB";
            this.btnLoadDB.Size = new System.Drawing.Size(159, 38);
            this.btnLoadDB.TabIndex = 6;
            this.btnLoadDB.Text = "Show";
            this.btnLoadDB.UseVisualStyleBackColor = true;
            this.btnLoadDB.Click += new System.EventHandler(this.btnLoadDB_Click);
            // 
            // pnlContractNum
            // 
            this.pnlContractNum.BackColor = System.Drawing.Color.LightGray;
            this.pnlContractNum.Controls.Add(this.lblContractNumVal);
            this.pnlContractNum.Controls.Add(this.lblContractNum);
            this.pnlContractNum.Location = new System.Drawing.Point(3, 36);
            this.pnlContractNum.Margin = new System.Windows.Forms.Padding(4);
            this.pnlContractNum.Name = "pnlContractNum";
            this.pnlContractNum.Size = new System.Drawing.Size(454, 31);
            this.pnlContractNum.TabIndex = 41;
            // 
            // lblContractNumVal
            // 
            this.lblContractNumVal.BackColor = System.Drawing.Color.Transparent;
            this.lblContractNumVal.Location = new System.Drawing.Point(141, 7);
            this.lblContractNumVal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblContractNumVal.Name = "lblContractNumVal";
            this.lblContractNumVal.Size = new System.Drawing.Size(302, 16);
            this.lblContractNumVal.TabIndex = 37;
            // 
            // lblContractNum
            // 
            this.lblContractNum.AutoSize = true;
            this.lblContractNum.BackColor = System.Drawing.Color.Transparent;
            this.lblContractNum.Location = new System.Drawing.Point(12, 7);
            this.lblContractNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblContractNum.Name = "lblContractNum";
            this.lblContractNum.Size = new System.Drawing.Size(120, 17);
            this.lblContractNum.TabIndex = 3;
            this.lblContractNum.Text = "Contract nummer:";
            // 
            // pnlContractPos
            // 
            this.pnlContractPos.BackColor = System.Drawing.Color.LightGray;
            this.pnlContractPos.Controls.Add(this.lblContractPosVal);
            this.pnlContractPos.Controls.Add(this.lblContractPos);
            this.pnlContractPos.Location = new System.Drawing.Point(3, 69);
            this.pnlContractPos.Margin = new System.Windows.Forms.Padding(4);
            this.pnlContractPos.Name = "pnlContractPos";
            this.pnlContractPos.Size = new System.Drawing.Size(454, 31);
            this.pnlContractPos.TabIndex = 42;
            // 
            // lblContractPosVal
            // 
            this.lblContractPosVal.BackColor = System.Drawing.Color.Transparent;
            this.lblContractPosVal.Location = new System.Drawing.Point(138, 7);
            this.lblContractPosVal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblContractPosVal.Name = "lblContractPosVal";
            this.lblContractPosVal.Size = new System.Drawing.Size(305, 16);
            this.lblContractPosVal.TabIndex = 37;
            // 
            // lblContractPos
            // 
            this.lblContractPos.AutoSize = true;
            this.lblContractPos.BackColor = System.Drawing.Color.Transparent;
            this.lblContractPos.Location = new System.Drawing.Point(12, 7);
            this.lblContractPos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblContractPos.Name = "lblContractPos";
            this.lblContractPos.Size = new System.Drawing.Size(118, 17);
            this.lblContractPos.TabIndex = 3;
            this.lblContractPos.Text = "Contract position:";
            // 
            // tbBckDescription
            // 
            this.tbBckDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBckDescription.BackColor = System.Drawing.Color.LightGray;
            this.tbBckDescription.Location = new System.Drawing.Point(459, 36);
            this.tbBckDescription.Multiline = true;
            this.tbBckDescription.Name = "tbBckDescription";
            this.tbBckDescription.ReadOnly = true;
            this.tbBckDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBckDescription.Size = new System.Drawing.Size(535, 63);
            this.tbBckDescription.TabIndex = 43;
            // 
            // FileExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(998, 690);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.tbBckDescription);
            this.Controls.Add(this.pnlContractPos);
            this.Controls.Add(this.pnlContractNum);
            this.Controls.Add(this.pnlDatabaseSrc);
            this.Controls.Add(this.lvFilebrowser);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "FileExplorerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FileManagerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileExplorerForm_FormClosing);
            this.Load += new System.EventHandler(this.FileExplorerForm_Load);
            this.pnlDatabaseSrc.ResumeLayout(false);
            this.pnlDatabaseSrc.PerformLayout();
            this.pnlControl.ResumeLayout(false);
            this.pnlControl.PerformLayout();
            this.gpWithSelection.ResumeLayout(false);
            this.gpWithResult.ResumeLayout(false);
            this.gpWithResult.PerformLayout();
            this.pnlContractNum.ResumeLayout(false);
            this.pnlContractNum.PerformLayout();
            this.pnlContractPos.ResumeLayout(false);
            this.pnlContractPos.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnFileExplore;
        private System.Windows.Forms.ListView lvFilebrowser;
        private System.Windows.Forms.ColumnHeader clIcon;
        private System.Windows.Forms.ColumnHeader clFilename;
        private System.Windows.Forms.ColumnHeader clTimestamp;
        private System.Windows.Forms.ColumnHeader clSize;
        private System.Windows.Forms.CheckBox chkExtendView;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        private System.Windows.Forms.Button btnZip;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDatabasePath;
        private System.Windows.Forms.Panel pnlDatabaseSrc;
        private System.Windows.Forms.Panel pnlControl;
        private System.Windows.Forms.Panel pnlContractNum;
        private System.Windows.Forms.Label lblContractNumVal;
        private System.Windows.Forms.Label lblContractNum;
        private System.Windows.Forms.Panel pnlContractPos;
        private System.Windows.Forms.Label lblContractPosVal;
        private System.Windows.Forms.Label lblContractPos;
        private System.Windows.Forms.TextBox tbBckDescription;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.GroupBox gpWithSelection;
        private System.Windows.Forms.Button btnFileLoad;
        private System.Windows.Forms.GroupBox gpWithResult;
        private System.Windows.Forms.Button btnLoadDB;
        private System.Windows.Forms.Button btnFileView;
    }
}
