namespace ZendaLor.Forms
{
    partial class StopWatchForm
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
            this.lblMeasurementMode = new System.Windows.Forms.Label();
            this.lblS = new System.Windows.Forms.Label();
            this.lblDig10 = new System.Windows.Forms.Label();
            this.lblDig1 = new System.Windows.Forms.Label();
            this.lblDp = new System.Windows.Forms.Label();
            this.lblDig01 = new System.Windows.Forms.Label();
            this.lblDig001 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMeasurementMode
            // 
            this.lblMeasurementMode.AutoSize = true;
            this.lblMeasurementMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 100F);
            this.lblMeasurementMode.ForeColor = System.Drawing.Color.Lime;
            this.lblMeasurementMode.Location = new System.Drawing.Point(367, 46);
            this.lblMeasurementMode.Name = "lblMeasurementMode";
            this.lblMeasurementMode.Size = new System.Drawing.Size(574, 153);
            this.lblMeasurementMode.TabIndex = 1;
            this.lblMeasurementMode.Text = "Opening";
            // 
            // lblS
            // 
            this.lblS.BackColor = System.Drawing.Color.Transparent;
            this.lblS.Font = new System.Drawing.Font("Microsoft Sans Serif", 160F);
            this.lblS.ForeColor = System.Drawing.Color.Lime;
            this.lblS.Location = new System.Drawing.Point(885, 299);
            this.lblS.Name = "lblS";
            this.lblS.Size = new System.Drawing.Size(249, 294);
            this.lblS.TabIndex = 12;
            this.lblS.Text = "s";
            this.lblS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDig10
            // 
            this.lblDig10.BackColor = System.Drawing.Color.Transparent;
            this.lblDig10.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig10.ForeColor = System.Drawing.Color.Lime;
            this.lblDig10.Location = new System.Drawing.Point(152, 251);
            this.lblDig10.Name = "lblDig10";
            this.lblDig10.Size = new System.Drawing.Size(241, 294);
            this.lblDig10.TabIndex = 13;
            this.lblDig10.Text = "0";
            this.lblDig10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDig1
            // 
            this.lblDig1.BackColor = System.Drawing.Color.Transparent;
            this.lblDig1.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig1.ForeColor = System.Drawing.Color.Lime;
            this.lblDig1.Location = new System.Drawing.Point(320, 251);
            this.lblDig1.Name = "lblDig1";
            this.lblDig1.Size = new System.Drawing.Size(245, 294);
            this.lblDig1.TabIndex = 14;
            this.lblDig1.Text = "0";
            this.lblDig1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDp
            // 
            this.lblDp.BackColor = System.Drawing.Color.Transparent;
            this.lblDp.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDp.ForeColor = System.Drawing.Color.Lime;
            this.lblDp.Location = new System.Drawing.Point(481, 251);
            this.lblDp.Name = "lblDp";
            this.lblDp.Size = new System.Drawing.Size(146, 297);
            this.lblDp.TabIndex = 15;
            this.lblDp.Text = ".";
            this.lblDp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDig01
            // 
            this.lblDig01.BackColor = System.Drawing.Color.Transparent;
            this.lblDig01.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig01.ForeColor = System.Drawing.Color.Lime;
            this.lblDig01.Location = new System.Drawing.Point(549, 251);
            this.lblDig01.Name = "lblDig01";
            this.lblDig01.Size = new System.Drawing.Size(248, 294);
            this.lblDig01.TabIndex = 16;
            this.lblDig01.Text = "0";
            this.lblDig01.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDig001
            // 
            this.lblDig001.BackColor = System.Drawing.Color.Transparent;
            this.lblDig001.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig001.ForeColor = System.Drawing.Color.Lime;
            this.lblDig001.Location = new System.Drawing.Point(722, 251);
            this.lblDig001.Name = "lblDig001";
            this.lblDig001.Size = new System.Drawing.Size(249, 294);
            this.lblDig001.TabIndex = 17;
            this.lblDig001.Text = "0";
            this.lblDig001.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StopWatchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(1277, 602);
            this.Controls.Add(this.lblDig001);
            this.Controls.Add(this.lblDig01);
            this.Controls.Add(this.lblDp);
            this.Controls.Add(this.lblDig1);
            this.Controls.Add(this.lblDig10);
            this.Controls.Add(this.lblS);
            this.Controls.Add(this.lblMeasurementMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "StopWatchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TimerClock";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.VisibleChanged += new System.EventHandler(this.StopWatchForm_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StopWatchForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblMeasurementMode;
        private System.Windows.Forms.Label lblS;
        private System.Windows.Forms.Label lblDig10;
        private System.Windows.Forms.Label lblDig1;
        private System.Windows.Forms.Label lblDp;
        private System.Windows.Forms.Label lblDig01;
        private System.Windows.Forms.Label lblDig001;
    }
}
