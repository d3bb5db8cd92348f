namespace DalraVel_FirmwareUpdater
{
    partial class PrepareUSBStickForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrepareUSBStickForm));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.lblUSBDrives = new System.Windows.Forms.Label();
            this.btnUSBPrepare = new System.Windows.Forms.Button();
            this.btnUSBDriveRefresh = new System.Windows.Forms.Button();
            this.lvUSBDrives = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lblUSBDrives
            // 
            this.lblUSBDrives.AutoSize = true;
            this.lblUSBDrives.Location = new System.Drawing.Point(9, 12);
            this.lblUSBDrives.Name = "lblUSBDrives";
            this.lblUSBDrives.Size = new System.Drawing.Size(97, 13);
            this.lblUSBDrives.TabIndex = 17;
            this.lblUSBDrives.Text = "Removable Drives:";
            // 
            // btnUSBPrepare
            // 
            this.btnUSBPrepare.Location = new System.Drawing.Point(187, 62);
            this.btnUSBPrepare.Name = "btnUSBPrepare";
            this.btnUSBPrepare.Size = new System.Drawing.Size(180, 45);
            this.btnUSBPrepare.TabIndex = 18;
            this.btnUSBPrepare.Text = "Format and copy firmware to disk";
            this.btnUSBPrepare.UseVisualStyleBackColor = true;
            this.btnUSBPrepare.Click += new System.EventHandler(this.btnPrepare_Click);
            // 
            // btnUSBDriveRefresh
            // 
            this.btnUSBDriveRefresh.Image = global::DalraVel_FirmwareUpdater.Properties.Resources.refresh_0_19_16x16;
            this.btnUSBDriveRefresh.Location = new System.Drawing.Point(133, 28);
            this.btnUSBDriveRefresh.Name = "btnUSBDriveRefresh";
            this.btnUSBDriveRefresh.Size = new System.Drawing.Size(24, 24);
            this.btnUSBDriveRefresh.TabIndex = 19;
            this.btnUSBDriveRefresh.UseVisualStyleBackColor = true;
            this.btnUSBDriveRefresh.Click += new System.EventHandler(this.btnUSBDriveRefresh_Click);
            // 
            // lvUSBDrives
            // 
            this.lvUSBDrives.Location = new System.Drawing.Point(12, 28);
            this.lvUSBDrives.MultiSelect = false;
            this.lvUSBDrives.Name = "lvUSBDrives";
            this.lvUSBDrives.Scrollable = false;
            this.lvUSBDrives.Size = new System.Drawing.Size(115, 122);
            this.lvUSBDrives.TabIndex = 20;
            this.lvUSBDrives.UseCompatibleStateImageBehavior = false;
            this.lvUSBDrives.View = System.Windows.Forms.View.SmallIcon;
            this.lvUSBDrives.SelectedIndexChanged += new System.EventHandler(this.lvUSBDrives_SelectedIndexChanged);
            // 
            // PrepareUSBStickForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 162);
            this.Controls.Add(this.lvUSBDrives);
            this.Controls.Add(this.btnUSBDriveRefresh);
            this.Controls.Add(this.btnUSBPrepare);
            this.Controls.Add(this.lblUSBDrives);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Prepare USB Stick";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label lblUSBDrives;
        private System.Windows.Forms.Button btnUSBPrepare;
        private System.Windows.Forms.Button btnUSBDriveRefresh;
        private System.Windows.Forms.ListView lvUSBDrives;
    }
}
