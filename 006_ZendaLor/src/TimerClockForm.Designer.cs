namespace ZendaLor
{
    partial class TimerClockForm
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
            this.lblMeasurementMode = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblDig10 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDig1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblDig01 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblDig001 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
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
            // panel1
            // 
            this.panel1.Controls.Add(this.lblDig10);
            this.panel1.Location = new System.Drawing.Point(72, 44);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(165, 294);
            this.panel1.TabIndex = 5;
            // 
            // lblDig10
            // 
            this.lblDig10.BackColor = System.Drawing.Color.Transparent;
            this.lblDig10.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig10.ForeColor = System.Drawing.Color.Lime;
            this.lblDig10.Location = new System.Drawing.Point(4, 0);
            this.lblDig10.Name = "lblDig10";
            this.lblDig10.Size = new System.Drawing.Size(241, 294);
            this.lblDig10.TabIndex = 5;
            this.lblDig10.Text = "0";
            this.lblDig10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblDig1);
            this.panel2.Location = new System.Drawing.Point(240, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(165, 294);
            this.panel2.TabIndex = 5;
            // 
            // lblDig1
            // 
            this.lblDig1.BackColor = System.Drawing.Color.Transparent;
            this.lblDig1.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig1.ForeColor = System.Drawing.Color.Lime;
            this.lblDig1.Location = new System.Drawing.Point(3, 0);
            this.lblDig1.Name = "lblDig1";
            this.lblDig1.Size = new System.Drawing.Size(245, 294);
            this.lblDig1.TabIndex = 5;
            this.lblDig1.Text = "0";
            this.lblDig1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(411, 41);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(89, 297);
            this.panel3.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Lime;
            this.label3.Location = new System.Drawing.Point(-5, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(146, 297);
            this.label3.TabIndex = 5;
            this.label3.Text = ".";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblDig01);
            this.panel4.Location = new System.Drawing.Point(481, 43);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(165, 295);
            this.panel4.TabIndex = 5;
            // 
            // lblDig01
            // 
            this.lblDig01.BackColor = System.Drawing.Color.Transparent;
            this.lblDig01.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig01.ForeColor = System.Drawing.Color.Lime;
            this.lblDig01.Location = new System.Drawing.Point(3, 0);
            this.lblDig01.Name = "lblDig01";
            this.lblDig01.Size = new System.Drawing.Size(248, 294);
            this.lblDig01.TabIndex = 5;
            this.lblDig01.Text = "0";
            this.lblDig01.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lblDig001);
            this.panel5.Location = new System.Drawing.Point(647, 41);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(165, 297);
            this.panel5.TabIndex = 5;
            // 
            // lblDig001
            // 
            this.lblDig001.BackColor = System.Drawing.Color.Transparent;
            this.lblDig001.Font = new System.Drawing.Font("DS-Digital", 249.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDig001.ForeColor = System.Drawing.Color.Lime;
            this.lblDig001.Location = new System.Drawing.Point(5, 0);
            this.lblDig001.Name = "lblDig001";
            this.lblDig001.Size = new System.Drawing.Size(249, 294);
            this.lblDig001.TabIndex = 5;
            this.lblDig001.Text = "0";
            this.lblDig001.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 160F);
            this.label1.ForeColor = System.Drawing.Color.Lime;
            this.label1.Location = new System.Drawing.Point(852, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(249, 294);
            this.label1.TabIndex = 6;
            this.label1.Text = "s";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.panel5);
            this.panel6.Controls.Add(this.panel4);
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Controls.Add(this.panel2);
            this.panel6.Controls.Add(this.panel1);
            this.panel6.Location = new System.Drawing.Point(95, 203);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1134, 389);
            this.panel6.TabIndex = 7;
            // 
            // TimerClockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(1277, 602);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.lblMeasurementMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TimerClockForm";
            this.Text = "TimerClock";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.VisibleChanged += new System.EventHandler(this.TimerClockForm_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TimerClockForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblMeasurementMode;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblDig10;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblDig1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lblDig01;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblDig001;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel6;

    }
}
