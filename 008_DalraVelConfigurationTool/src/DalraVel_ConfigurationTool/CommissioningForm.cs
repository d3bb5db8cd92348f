/*
 * Shows a fixed commissioning dialog with a warning text and a progress image, then reports the
 * outcome. The constructor fills the texts from the shared MultiLang object, hides the close
 * button and result line, and shrinks the window to 350 pixels high. When the result is known,
 * StopSuccess or StopFailed swaps the image and message and starts a timer that grows the window
 * until the hidden controls are shown.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MultiLanguage;
using static System.Math;
using System.ComponentModel;
using DalraVel_ConfigurationTool.Properties;

namespace DalraVel_ConfigurationTool
{
    public partial class CommissioningForm : Form
    {

        private MultiLang _ml;
        private PictureBox picProgress;
        private PictureBox pictureBox1;
        private Label lblCommissioningLabel;
        private Label lblCommissioningText;
        private Button btnClose;
        private System.Windows.Forms.Timer tmrAnimation;
        private Label lblStatusResult;
        private IContainer components = null;
        
        public CommissioningForm(MultiLang ml)
        {
            InitializeComponent();

            picProgress.Image = Resources.circle_progress;
            btnClose.Visible = false;
            lblStatusResult.Visible = false;
            // 350 is less than the designer client height of 366 plus the frame, so the bottom
            // strip where btnClose sits at y 314 starts cut off.
            Height = 350;


            _ml = ml;

            Text = _ml.GetElementTextGUI(XMLElementType.FormText) + " " + Constants.Version;

            #region GUI Part
            lblCommissioningLabel.Text = _ml.GetElementTextGUI(XMLElementType.QrCommissionLabel);
            lblCommissioningText.Text = _ml.GetElementTextMsg(XMLMessageType.CommissioningWarning);
            btnClose.Text = _ml.GetElementTextGUI(XMLElementType.Close);
            #endregion
        }


        #region Public Functions

        /// <summary>
        /// Stops the progress in success mode
        /// </summary>
        public void StopSuccess()
        {
            btnClose.Visible = false;

            lblStatusResult.Text = _ml.GetElementTextMsg("CommissioningSuccessfull");
            picProgress.Image = Resources.success;

            // Each 10 ms tick adds 5 pixels, so from 350 it takes ten ticks to reach 400, where
            // the handler stops the timer and reveals the result.
            tmrAnimation.Start();
        }

        /// <summary>
        /// Stops the progress in failed mode
        /// </summary>
        public void StopFailed()
        {
            btnClose.Visible = false;

            lblStatusResult.Text = _ml.GetElementTextMsg("CommissioningFailed");
            picProgress.Image = Resources.failed;

            tmrAnimation.Start();
        }

        #endregion
        

        #region GUI Events

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The designer turns ControlBox off, so the title bar has no close box and this
            // button, shown only after the animation, closes the dialog.
            Close();
        }
        #endregion

        private void tmrAnimation_Tick(object sender, System.EventArgs e)
        {
            // The assignment happens before the comparison, so the final step also grows the
            // window: 395 + 5 = 400 meets the limit.
            if ((this.Height = this.Height + 5) >= 400)
            {                
                tmrAnimation.Stop();
                Thread.Sleep(20);

                lblStatusResult.Visible = true;
                picProgress.Visible = true;
                btnClose.Visible = true;
            }
        }

   

        #region IContainer Implementation

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // tmrAnimation is created with components as its container, so the timer is
                // disposed here as well.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommissioningForm));
            this.picProgress = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblCommissioningLabel = new System.Windows.Forms.Label();
            this.lblCommissioningText = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
            this.lblStatusResult = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // picProgress
            // 
            this.picProgress.BackColor = System.Drawing.Color.Transparent;
            this.picProgress.Image = global::DalraVel_ConfigurationTool.Properties.Resources.circle_progress;
            this.picProgress.Location = new System.Drawing.Point(178, 218);
            this.picProgress.Name = "picProgress";
            this.picProgress.Size = new System.Drawing.Size(68, 64);
            this.picProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picProgress.TabIndex = 2;
            this.picProgress.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DalraVel_ConfigurationTool.Properties.Resources.warnung_vor_quetschgefahr_w019;
            this.pictureBox1.Location = new System.Drawing.Point(16, 25);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(62, 56);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // lblCommissioningLabel
            // 
            this.lblCommissioningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommissioningLabel.Location = new System.Drawing.Point(84, 25);
            this.lblCommissioningLabel.Name = "lblCommissioningLabel";
            this.lblCommissioningLabel.Size = new System.Drawing.Size(236, 56);
            this.lblCommissioningLabel.TabIndex = 4;
            this.lblCommissioningLabel.Text = "Commissioning";
            this.lblCommissioningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCommissioningText
            // 
            this.lblCommissioningText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommissioningText.Location = new System.Drawing.Point(18, 98);
            this.lblCommissioningText.Name = "lblCommissioningText";
            this.lblCommissioningText.Size = new System.Drawing.Size(397, 120);
            this.lblCommissioningText.TabIndex = 5;
            this.lblCommissioningText.Text = resources.GetString("lblCommissioningText.Text");
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(137, 314);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(150, 37);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tmrAnimation
            // 
            this.tmrAnimation.Interval = 10;
            this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
            // 
            // lblStatusResult
            // 
            this.lblStatusResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusResult.Location = new System.Drawing.Point(8, 285);
            this.lblStatusResult.Name = "lblStatusResult";
            this.lblStatusResult.Size = new System.Drawing.Size(411, 22);
            this.lblStatusResult.TabIndex = 7;
            this.lblStatusResult.Text = "Success!";
            this.lblStatusResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CommissioningForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 366);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatusResult);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblCommissioningText);
            this.Controls.Add(this.lblCommissioningLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.picProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CommissioningForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CommissioningForm";
            ((System.ComponentModel.ISupportInitialize)(this.picProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }

  
}
