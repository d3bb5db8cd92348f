/*
 * Shows a small fixed-size dialog that collects a contract number, a contract position and a
 * multi-line description, and exposes them through three read-only properties once it closes.
 * Clicking OK closes the dialog with an OK result. If any field is empty, the user is asked
 * whether to continue with the export, and answering No keeps the dialog open.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZendaLor.Forms
{
	public class BackupInfoForm : System.Windows.Forms.Form
	{
        #region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlContractPos;
        private System.Windows.Forms.Label lblContractPos;
        private System.Windows.Forms.Panel pnlContractNum;
        private System.Windows.Forms.Label lblContractNum;
        private System.Windows.Forms.TextBox tbContractPos;
        private System.Windows.Forms.TextBox tbContractNum;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label lblDescription;

        #endregion

        public string ContractNr
        {
            get { return tbContractNum.Text; }
        }

        public string ContractPos
        {
            get { return tbContractPos.Text; }
        }

        public string Description
        {
            get { return tbDescription.Text; }
        }

        public BackupInfoForm()
        {
            InitializeComponent();
            // Giving the button a DialogResult makes a click close the form with OK, which is the
            // result the FormClosing handler tests.
            this.btnOK.DialogResult = DialogResult.OK;
        }

        private void BackupInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes with any other result skip the check entirely.
            if (this.DialogResult == DialogResult.OK)
            {
                // Only truly empty text counts as missing, so a field holding just spaces passes.
                if (tbContractNum.Text == string.Empty || tbContractPos.Text == string.Empty 
                    || tbDescription.Text == string.Empty)
                {
                    if (MessageBox.Show("Nicht alle Felder sind ausgefüllt. Wollen Sie weiter mit dem Export vorgehen?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Cancelling the close keeps the dialog open with the entered text intact
                        // so the user can fill in the rest.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated Code

        private void InitializeComponent()
        {
            this.pnlContractPos = new System.Windows.Forms.Panel();
            this.tbContractPos = new System.Windows.Forms.TextBox();
            this.lblContractPos = new System.Windows.Forms.Label();
            this.pnlContractNum = new System.Windows.Forms.Panel();
            this.lblContractNum = new System.Windows.Forms.Label();
            this.tbContractNum = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pnlContractPos.SuspendLayout();
            this.pnlContractNum.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContractPos
            // 
            this.pnlContractPos.BackColor = System.Drawing.Color.LightBlue;
            this.pnlContractPos.Controls.Add(this.tbContractPos);
            this.pnlContractPos.Controls.Add(this.lblContractPos);
            this.pnlContractPos.Location = new System.Drawing.Point(7, 42);
            this.pnlContractPos.Margin = new System.Windows.Forms.Padding(4);
            this.pnlContractPos.Name = "pnlContractPos";
            this.pnlContractPos.Size = new System.Drawing.Size(464, 31);
            this.pnlContractPos.TabIndex = 2;
            // 
            // tbContractPos
            // 
            this.tbContractPos.Location = new System.Drawing.Point(139, 5);
            this.tbContractPos.Name = "tbContractPos";
            this.tbContractPos.Size = new System.Drawing.Size(312, 22);
            this.tbContractPos.TabIndex = 2;
            // 
            // lblContractPos
            // 
            this.lblContractPos.AutoSize = true;
            this.lblContractPos.BackColor = System.Drawing.Color.Transparent;
            this.lblContractPos.Location = new System.Drawing.Point(13, 7);
            this.lblContractPos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblContractPos.Name = "lblContractPos";
            this.lblContractPos.Size = new System.Drawing.Size(118, 17);
            this.lblContractPos.TabIndex = 3;
            this.lblContractPos.Text = "Contract position:";
            // 
            // pnlContractNum
            // 
            this.pnlContractNum.BackColor = System.Drawing.Color.LightBlue;
            this.pnlContractNum.Controls.Add(this.lblContractNum);
            this.pnlContractNum.Controls.Add(this.tbContractNum);
            this.pnlContractNum.Location = new System.Drawing.Point(7, 9);
            this.pnlContractNum.Margin = new System.Windows.Forms.Padding(4);
            this.pnlContractNum.Name = "pnlContractNum";
            this.pnlContractNum.Size = new System.Drawing.Size(464, 32);
            this.pnlContractNum.TabIndex = 1;
            // 
            // lblContractNum
            // 
            this.lblContractNum.AutoSize = true;
            this.lblContractNum.BackColor = System.Drawing.Color.Transparent;
            this.lblContractNum.Location = new System.Drawing.Point(11, 7);
            this.lblContractNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblContractNum.Name = "lblContractNum";
            this.lblContractNum.Size = new System.Drawing.Size(120, 17);
            this.lblContractNum.TabIndex = 3;
            this.lblContractNum.Text = "Contract nummer:";
            // 
            // tbContractNum
            // 
            this.tbContractNum.Location = new System.Drawing.Point(139, 6);
            this.tbContractNum.Name = "tbContractNum";
            this.tbContractNum.Size = new System.Drawing.Size(312, 22);
            this.tbContractNum.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(146, 235);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(159, 38);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightBlue;
            this.panel1.Controls.Add(this.tbDescription);
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Location = new System.Drawing.Point(7, 75);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(464, 148);
            this.panel1.TabIndex = 3;
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(139, 7);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDescription.Size = new System.Drawing.Size(312, 135);
            this.tbDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(48, 7);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(83, 17);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description:";
            // 
            // BackupInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 286);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlContractPos);
            this.Controls.Add(this.pnlContractNum);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "BackupInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ClientInfoForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BackupInfoForm_FormClosing);
            this.pnlContractPos.ResumeLayout(false);
            this.pnlContractPos.PerformLayout();
            this.pnlContractNum.ResumeLayout(false);
            this.pnlContractNum.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
