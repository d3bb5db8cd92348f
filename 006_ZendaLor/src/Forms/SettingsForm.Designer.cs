namespace ZendaLor.Forms
{
    partial class SettingsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.gbTimeMeasurement = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.pbM2DSollSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM1DSollSerieColor = new System.Windows.Forms.PictureBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.pbM2DIstSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM2SpeedSollSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM2SppedIstSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM2CurrentSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM2AnnotFltrColor = new System.Windows.Forms.PictureBox();
            this.pbM2AnnotColor = new System.Windows.Forms.PictureBox();
            this.pbM2PosDemSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM2PosIstSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM1DIstSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM1SpeedSollSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM1SppedIstSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM1AnnotFltrColor = new System.Windows.Forms.PictureBox();
            this.pbM1CurrentSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM1AnnotColor = new System.Windows.Forms.PictureBox();
            this.pbM1PosDemSerieColor = new System.Windows.Forms.PictureBox();
            this.pbM1PosIstSerieColor = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblStopwatchColor = new System.Windows.Forms.Label();
            this.pbStopwatchColor = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.gbDatalogger = new System.Windows.Forms.GroupBox();
            this.btnDatalogsOutputDir = new System.Windows.Forms.Button();
            this.tbDatalogsOutputDir = new System.Windows.Forms.TextBox();
            this.lblDatalogsOutputDir = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbTimeMeasurement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2DSollSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1DSollSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2DIstSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2SpeedSollSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2SppedIstSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2CurrentSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2AnnotFltrColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2AnnotColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2PosDemSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2PosIstSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1DIstSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1SpeedSollSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1SppedIstSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1AnnotFltrColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1CurrentSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1AnnotColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1PosDemSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1PosIstSerieColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStopwatchColor)).BeginInit();
            this.gbDatalogger.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTimeMeasurement
            // 
            this.gbTimeMeasurement.Controls.Add(this.label15);
            this.gbTimeMeasurement.Controls.Add(this.pbM2DSollSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1DSollSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.label16);
            this.gbTimeMeasurement.Controls.Add(this.label14);
            this.gbTimeMeasurement.Controls.Add(this.label20);
            this.gbTimeMeasurement.Controls.Add(this.label19);
            this.gbTimeMeasurement.Controls.Add(this.label18);
            this.gbTimeMeasurement.Controls.Add(this.label17);
            this.gbTimeMeasurement.Controls.Add(this.label13);
            this.gbTimeMeasurement.Controls.Add(this.label7);
            this.gbTimeMeasurement.Controls.Add(this.label8);
            this.gbTimeMeasurement.Controls.Add(this.label9);
            this.gbTimeMeasurement.Controls.Add(this.label10);
            this.gbTimeMeasurement.Controls.Add(this.label24);
            this.gbTimeMeasurement.Controls.Add(this.label11);
            this.gbTimeMeasurement.Controls.Add(this.label23);
            this.gbTimeMeasurement.Controls.Add(this.label12);
            this.gbTimeMeasurement.Controls.Add(this.pbM2DIstSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM2SpeedSollSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM2SppedIstSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM2CurrentSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM2AnnotFltrColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM2AnnotColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM2PosDemSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM2PosIstSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1DIstSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1SpeedSollSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1SppedIstSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1AnnotFltrColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1CurrentSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1AnnotColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1PosDemSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.pbM1PosIstSerieColor);
            this.gbTimeMeasurement.Controls.Add(this.label6);
            this.gbTimeMeasurement.Controls.Add(this.label5);
            this.gbTimeMeasurement.Controls.Add(this.label4);
            this.gbTimeMeasurement.Controls.Add(this.label22);
            this.gbTimeMeasurement.Controls.Add(this.label3);
            this.gbTimeMeasurement.Controls.Add(this.label21);
            this.gbTimeMeasurement.Controls.Add(this.label2);
            this.gbTimeMeasurement.Controls.Add(this.label1);
            this.gbTimeMeasurement.Controls.Add(this.lblStopwatchColor);
            this.gbTimeMeasurement.Controls.Add(this.pbStopwatchColor);
            this.gbTimeMeasurement.Location = new System.Drawing.Point(12, 12);
            this.gbTimeMeasurement.Name = "gbTimeMeasurement";
            this.gbTimeMeasurement.Size = new System.Drawing.Size(552, 279);
            this.gbTimeMeasurement.TabIndex = 2;
            this.gbTimeMeasurement.TabStop = false;
            this.gbTimeMeasurement.Text = "Farbschema";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(320, 245);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 13);
            this.label15.TabIndex = 20;
            this.label15.Text = "D-soll";
            // 
            // pbM2DSollSerieColor
            // 
            this.pbM2DSollSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2DSollSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2DSollSerieColor.Location = new System.Drawing.Point(359, 245);
            this.pbM2DSollSerieColor.Name = "pbM2DSollSerieColor";
            this.pbM2DSollSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2DSollSerieColor.TabIndex = 19;
            this.pbM2DSollSerieColor.TabStop = false;
            this.pbM2DSollSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1DSollSerieColor
            // 
            this.pbM1DSollSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1DSollSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1DSollSerieColor.Location = new System.Drawing.Point(73, 245);
            this.pbM1DSollSerieColor.Name = "pbM1DSollSerieColor";
            this.pbM1DSollSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1DSollSerieColor.TabIndex = 18;
            this.pbM1DSollSerieColor.TabStop = false;
            this.pbM1DSollSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(34, 245);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(33, 13);
            this.label16.TabIndex = 17;
            this.label16.Text = "D-soll";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(395, 54);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(40, 13);
            this.label14.TabIndex = 16;
            this.label14.Text = "Motor2";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(450, 85);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(44, 13);
            this.label20.TabIndex = 16;
            this.label20.Text = "Tooltips";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(165, 85);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(44, 13);
            this.label19.TabIndex = 16;
            this.label19.Text = "Tooltips";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(334, 85);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(41, 13);
            this.label18.TabIndex = 16;
            this.label18.Text = "Kurven";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(49, 85);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(41, 13);
            this.label17.TabIndex = 16;
            this.label17.Text = "Kurven";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(92, 54);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(40, 13);
            this.label13.TabIndex = 16;
            this.label13.Text = "Motor1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(320, 223);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "D-ist";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(316, 201);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "V-soll";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(321, 179);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(27, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "V-ist";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(314, 157);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "Strom";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(428, 132);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(41, 13);
            this.label24.TabIndex = 14;
            this.label24.Text = "gefiltert";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(312, 135);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 14;
            this.label11.Text = "Pos-D";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(424, 110);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(45, 13);
            this.label23.TabIndex = 15;
            this.label23.Text = "standart";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(304, 113);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(44, 13);
            this.label12.TabIndex = 15;
            this.label12.Text = "Position";
            // 
            // pbM2DIstSerieColor
            // 
            this.pbM2DIstSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2DIstSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2DIstSerieColor.Location = new System.Drawing.Point(359, 223);
            this.pbM2DIstSerieColor.Name = "pbM2DIstSerieColor";
            this.pbM2DIstSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2DIstSerieColor.TabIndex = 4;
            this.pbM2DIstSerieColor.TabStop = false;
            this.pbM2DIstSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM2SpeedSollSerieColor
            // 
            this.pbM2SpeedSollSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2SpeedSollSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2SpeedSollSerieColor.Location = new System.Drawing.Point(359, 201);
            this.pbM2SpeedSollSerieColor.Name = "pbM2SpeedSollSerieColor";
            this.pbM2SpeedSollSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2SpeedSollSerieColor.TabIndex = 5;
            this.pbM2SpeedSollSerieColor.TabStop = false;
            this.pbM2SpeedSollSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM2SppedIstSerieColor
            // 
            this.pbM2SppedIstSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2SppedIstSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2SppedIstSerieColor.Location = new System.Drawing.Point(359, 179);
            this.pbM2SppedIstSerieColor.Name = "pbM2SppedIstSerieColor";
            this.pbM2SppedIstSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2SppedIstSerieColor.TabIndex = 6;
            this.pbM2SppedIstSerieColor.TabStop = false;
            this.pbM2SppedIstSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM2CurrentSerieColor
            // 
            this.pbM2CurrentSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2CurrentSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2CurrentSerieColor.Location = new System.Drawing.Point(359, 157);
            this.pbM2CurrentSerieColor.Name = "pbM2CurrentSerieColor";
            this.pbM2CurrentSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2CurrentSerieColor.TabIndex = 7;
            this.pbM2CurrentSerieColor.TabStop = false;
            this.pbM2CurrentSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM2AnnotFltrColor
            // 
            this.pbM2AnnotFltrColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2AnnotFltrColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2AnnotFltrColor.Location = new System.Drawing.Point(475, 132);
            this.pbM2AnnotFltrColor.Name = "pbM2AnnotFltrColor";
            this.pbM2AnnotFltrColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2AnnotFltrColor.TabIndex = 8;
            this.pbM2AnnotFltrColor.TabStop = false;
            this.pbM2AnnotFltrColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM2AnnotColor
            // 
            this.pbM2AnnotColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2AnnotColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2AnnotColor.Location = new System.Drawing.Point(475, 110);
            this.pbM2AnnotColor.Name = "pbM2AnnotColor";
            this.pbM2AnnotColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2AnnotColor.TabIndex = 9;
            this.pbM2AnnotColor.TabStop = false;
            this.pbM2AnnotColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM2PosDemSerieColor
            // 
            this.pbM2PosDemSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2PosDemSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2PosDemSerieColor.Location = new System.Drawing.Point(359, 135);
            this.pbM2PosDemSerieColor.Name = "pbM2PosDemSerieColor";
            this.pbM2PosDemSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2PosDemSerieColor.TabIndex = 8;
            this.pbM2PosDemSerieColor.TabStop = false;
            this.pbM2PosDemSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM2PosIstSerieColor
            // 
            this.pbM2PosIstSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM2PosIstSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM2PosIstSerieColor.Location = new System.Drawing.Point(359, 113);
            this.pbM2PosIstSerieColor.Name = "pbM2PosIstSerieColor";
            this.pbM2PosIstSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM2PosIstSerieColor.TabIndex = 9;
            this.pbM2PosIstSerieColor.TabStop = false;
            this.pbM2PosIstSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1DIstSerieColor
            // 
            this.pbM1DIstSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1DIstSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1DIstSerieColor.Location = new System.Drawing.Point(73, 223);
            this.pbM1DIstSerieColor.Name = "pbM1DIstSerieColor";
            this.pbM1DIstSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1DIstSerieColor.TabIndex = 3;
            this.pbM1DIstSerieColor.TabStop = false;
            this.pbM1DIstSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1SpeedSollSerieColor
            // 
            this.pbM1SpeedSollSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1SpeedSollSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1SpeedSollSerieColor.Location = new System.Drawing.Point(73, 201);
            this.pbM1SpeedSollSerieColor.Name = "pbM1SpeedSollSerieColor";
            this.pbM1SpeedSollSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1SpeedSollSerieColor.TabIndex = 3;
            this.pbM1SpeedSollSerieColor.TabStop = false;
            this.pbM1SpeedSollSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1SppedIstSerieColor
            // 
            this.pbM1SppedIstSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1SppedIstSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1SppedIstSerieColor.Location = new System.Drawing.Point(73, 179);
            this.pbM1SppedIstSerieColor.Name = "pbM1SppedIstSerieColor";
            this.pbM1SppedIstSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1SppedIstSerieColor.TabIndex = 3;
            this.pbM1SppedIstSerieColor.TabStop = false;
            this.pbM1SppedIstSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1AnnotFltrColor
            // 
            this.pbM1AnnotFltrColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1AnnotFltrColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1AnnotFltrColor.Location = new System.Drawing.Point(189, 132);
            this.pbM1AnnotFltrColor.Name = "pbM1AnnotFltrColor";
            this.pbM1AnnotFltrColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1AnnotFltrColor.TabIndex = 3;
            this.pbM1AnnotFltrColor.TabStop = false;
            this.pbM1AnnotFltrColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1CurrentSerieColor
            // 
            this.pbM1CurrentSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1CurrentSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1CurrentSerieColor.Location = new System.Drawing.Point(73, 157);
            this.pbM1CurrentSerieColor.Name = "pbM1CurrentSerieColor";
            this.pbM1CurrentSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1CurrentSerieColor.TabIndex = 3;
            this.pbM1CurrentSerieColor.TabStop = false;
            this.pbM1CurrentSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1AnnotColor
            // 
            this.pbM1AnnotColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1AnnotColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1AnnotColor.Location = new System.Drawing.Point(189, 110);
            this.pbM1AnnotColor.Name = "pbM1AnnotColor";
            this.pbM1AnnotColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1AnnotColor.TabIndex = 3;
            this.pbM1AnnotColor.TabStop = false;
            this.pbM1AnnotColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1PosDemSerieColor
            // 
            this.pbM1PosDemSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1PosDemSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1PosDemSerieColor.Location = new System.Drawing.Point(73, 135);
            this.pbM1PosDemSerieColor.Name = "pbM1PosDemSerieColor";
            this.pbM1PosDemSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1PosDemSerieColor.TabIndex = 3;
            this.pbM1PosDemSerieColor.TabStop = false;
            this.pbM1PosDemSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // pbM1PosIstSerieColor
            // 
            this.pbM1PosIstSerieColor.BackColor = System.Drawing.Color.Lime;
            this.pbM1PosIstSerieColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbM1PosIstSerieColor.Location = new System.Drawing.Point(73, 113);
            this.pbM1PosIstSerieColor.Name = "pbM1PosIstSerieColor";
            this.pbM1PosIstSerieColor.Size = new System.Drawing.Size(16, 16);
            this.pbM1PosIstSerieColor.TabIndex = 3;
            this.pbM1PosIstSerieColor.TabStop = false;
            this.pbM1PosIstSerieColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(34, 223);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(28, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "D-ist";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 201);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "V-soll";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(35, 179);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "V-ist";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(142, 132);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(41, 13);
            this.label22.TabIndex = 2;
            this.label22.Text = "gefiltert";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 157);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Strom";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(138, 110);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(45, 13);
            this.label21.TabIndex = 2;
            this.label21.Text = "standart";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 135);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Pos-D";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 113);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Position";
            // 
            // lblStopwatchColor
            // 
            this.lblStopwatchColor.AutoSize = true;
            this.lblStopwatchColor.Location = new System.Drawing.Point(14, 21);
            this.lblStopwatchColor.Name = "lblStopwatchColor";
            this.lblStopwatchColor.Size = new System.Drawing.Size(167, 13);
            this.lblStopwatchColor.TabIndex = 2;
            this.lblStopwatchColor.Text = "Stopuhr Zeitmessung Schriftfarbe:";
            // 
            // pbStopwatchColor
            // 
            this.pbStopwatchColor.BackColor = System.Drawing.Color.Lime;
            this.pbStopwatchColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbStopwatchColor.Location = new System.Drawing.Point(187, 21);
            this.pbStopwatchColor.Name = "pbStopwatchColor";
            this.pbStopwatchColor.Size = new System.Drawing.Size(16, 16);
            this.pbStopwatchColor.TabIndex = 1;
            this.pbStopwatchColor.TabStop = false;
            this.pbStopwatchColor.Click += new System.EventHandler(this.pbColorControl_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(357, 451);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(104, 34);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Speichern";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gbDatalogger
            // 
            this.gbDatalogger.Controls.Add(this.btnDatalogsOutputDir);
            this.gbDatalogger.Controls.Add(this.tbDatalogsOutputDir);
            this.gbDatalogger.Controls.Add(this.lblDatalogsOutputDir);
            this.gbDatalogger.Location = new System.Drawing.Point(12, 306);
            this.gbDatalogger.Name = "gbDatalogger";
            this.gbDatalogger.Size = new System.Drawing.Size(552, 117);
            this.gbDatalogger.TabIndex = 4;
            this.gbDatalogger.TabStop = false;
            this.gbDatalogger.Text = "Datenlogger";
            // 
            // btnDatalogsOutputDir
            // 
            this.btnDatalogsOutputDir.Location = new System.Drawing.Point(497, 50);
            this.btnDatalogsOutputDir.Name = "btnDatalogsOutputDir";
            this.btnDatalogsOutputDir.Size = new System.Drawing.Size(24, 23);
            this.btnDatalogsOutputDir.TabIndex = 16;
            this.btnDatalogsOutputDir.Text = "...";
            this.btnDatalogsOutputDir.UseVisualStyleBackColor = true;
            this.btnDatalogsOutputDir.Click += new System.EventHandler(this.btnDatalogsOutputDir_Click);
            // 
            // tbDatalogsOutputDir
            // 
            this.tbDatalogsOutputDir.Location = new System.Drawing.Point(27, 52);
            this.tbDatalogsOutputDir.Name = "tbDatalogsOutputDir";
            this.tbDatalogsOutputDir.Size = new System.Drawing.Size(464, 20);
            this.tbDatalogsOutputDir.TabIndex = 4;
            this.tbDatalogsOutputDir.TextChanged += new System.EventHandler(this.tbDatalogsOutputDir_TextChanged);
            // 
            // lblDatalogsOutputDir
            // 
            this.lblDatalogsOutputDir.AutoSize = true;
            this.lblDatalogsOutputDir.Location = new System.Drawing.Point(24, 36);
            this.lblDatalogsOutputDir.Name = "lblDatalogsOutputDir";
            this.lblDatalogsOutputDir.Size = new System.Drawing.Size(150, 13);
            this.lblDatalogsOutputDir.TabIndex = 3;
            this.lblDatalogsOutputDir.Text = "Datenlog-Dateien Speicherort:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(464, 451);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 34);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Abbruch";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(12, 451);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(125, 34);
            this.btnReset.TabIndex = 3;
            this.btnReset.Text = "Alle Einstellungen zurücksetzen";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ZendaLor.Properties.Resources.fileexport_120162;
            this.btnExport.Location = new System.Drawing.Point(188, 451);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(40, 34);
            this.btnExport.TabIndex = 6;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = global::ZendaLor.Properties.Resources.fileimport_120157;
            this.btnImport.Location = new System.Drawing.Point(142, 451);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(40, 34);
            this.btnImport.TabIndex = 6;
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 508);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbDatalogger);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gbTimeMeasurement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Datalogger Einstellungen";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.gbTimeMeasurement.ResumeLayout(false);
            this.gbTimeMeasurement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2DSollSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1DSollSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2DIstSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2SpeedSollSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2SppedIstSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2CurrentSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2AnnotFltrColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2AnnotColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2PosDemSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM2PosIstSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1DIstSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1SpeedSollSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1SppedIstSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1AnnotFltrColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1CurrentSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1AnnotColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1PosDemSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbM1PosIstSerieColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStopwatchColor)).EndInit();
            this.gbDatalogger.ResumeLayout(false);
            this.gbDatalogger.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.PictureBox pbStopwatchColor;
        private System.Windows.Forms.GroupBox gbTimeMeasurement;
        private System.Windows.Forms.Label lblStopwatchColor;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox gbDatalogger;
        private System.Windows.Forms.Label lblDatalogsOutputDir;
        private System.Windows.Forms.TextBox tbDatalogsOutputDir;
        private System.Windows.Forms.Button btnDatalogsOutputDir;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox pbM1PosDemSerieColor;
        private System.Windows.Forms.PictureBox pbM1PosIstSerieColor;
        private System.Windows.Forms.PictureBox pbM1DIstSerieColor;
        private System.Windows.Forms.PictureBox pbM1SpeedSollSerieColor;
        private System.Windows.Forms.PictureBox pbM1SppedIstSerieColor;
        private System.Windows.Forms.PictureBox pbM1CurrentSerieColor;
        private System.Windows.Forms.PictureBox pbM2DIstSerieColor;
        private System.Windows.Forms.PictureBox pbM2SpeedSollSerieColor;
        private System.Windows.Forms.PictureBox pbM2SppedIstSerieColor;
        private System.Windows.Forms.PictureBox pbM2CurrentSerieColor;
        private System.Windows.Forms.PictureBox pbM2PosDemSerieColor;
        private System.Windows.Forms.PictureBox pbM2PosIstSerieColor;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.PictureBox pbM2DSollSerieColor;
        private System.Windows.Forms.PictureBox pbM1DSollSerieColor;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.PictureBox pbM2AnnotFltrColor;
        private System.Windows.Forms.PictureBox pbM2AnnotColor;
        private System.Windows.Forms.PictureBox pbM1AnnotFltrColor;
        private System.Windows.Forms.PictureBox pbM1AnnotColor;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
