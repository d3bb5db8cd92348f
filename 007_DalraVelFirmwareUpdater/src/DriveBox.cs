/*
 * A user control that lists the system's logical drive roots and exposes the chosen one as text.
 * The list is filled when the control loads, and on every resize the list box is set to the
 * control's size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalraVel_FirmwareUpdater
{
    public class DriveBox : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listBox1;

        public DriveBox()
        {
            this.InitializeComponent();
            // Moves the list box from its designer location (3,3) to the corner, so that matching
            // the control's size in OnResize does not overflow it.
            this.listBox1.Top = 0;
            this.listBox1.Left = 0;
        }

        // Set the size of the listbox to fit in the main class
        protected override void
            OnResize(System.EventArgs e)
        {
            listBox1.Size = this.Size;

            base.OnResize(e);
        }

        // Fill the listbox with drives on the system
        protected override void
            OnLoad(System.EventArgs e)
        {
            this.listBox1.DataSource = System.Environment.GetLogicalDrives();
            base.OnLoad(e);
        }

        // Provide a property to allow this to be used elsewhere
        public string SelectedDrive
        {
            get
            {
                // With no selection, or before the list is bound, this returns an empty string
                // rather than null.
                if (this.listBox1.SelectedValue == null)
                {
                    return "";
                }
                else
                {
                    return this.listBox1.SelectedValue.ToString();
                }
            }
        }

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
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(3, 3);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(66, 108);
            this.listBox1.TabIndex = 0;
            // 
            // DriveBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBox1);
            this.Name = "DriveBox";
            this.Size = new System.Drawing.Size(74, 116);
            this.ResumeLayout(false);
        }
    }
}
