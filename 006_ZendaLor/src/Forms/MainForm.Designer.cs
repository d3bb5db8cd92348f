using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZendaLor.Managers;
using ZendaLor.DataEntities;
using System.Threading;
using System.Drawing;
using FTD2XX_NET;
using System.IO;
using System.Timers;
using FTDIHandler;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows;
using System.Media;
using System.Security.Cryptography.X509Certificates;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend4 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend5 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend6 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend7 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.gbActualValuesRaw_Temperature = new System.Windows.Forms.GroupBox();
            this.lblActualValuesRaw_Temperature = new System.Windows.Forms.Label();
            this.tbStatus = new System.Windows.Forms.TextBox();
            this.gbActualValues = new System.Windows.Forms.GroupBox();
            this.lblActualTrigger = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblStatusTorqueIs = new System.Windows.Forms.Label();
            this.tbActualDist = new System.Windows.Forms.TextBox();
            this.tbActualCurrent = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lblStatusCurrent = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblStatusSpeed = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblStatusPosition = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblStatusTemperature = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblStatusVoltage = new System.Windows.Forms.Label();
            this.tbActualCycleN = new System.Windows.Forms.TextBox();
            this.lblStatusQuality = new System.Windows.Forms.Label();
            this.tbActualQuality = new System.Windows.Forms.TextBox();
            this.lblStatusCycles = new System.Windows.Forms.Label();
            this.tbActualVoltage = new System.Windows.Forms.TextBox();
            this.tbActualSpeed = new System.Windows.Forms.TextBox();
            this.tbActualTemp = new System.Windows.Forms.TextBox();
            this.tbActualPos = new System.Windows.Forms.TextBox();
            this.gbActualValuesRaw = new System.Windows.Forms.GroupBox();
            this.lblActualValuesRaw = new System.Windows.Forms.Label();
            this.tabGraphAuf = new System.Windows.Forms.TabPage();
            this.label27 = new System.Windows.Forms.Label();
            this.cbAuf_X = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.cbAuf_Y2 = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cbAuf_Y1 = new System.Windows.Forms.ComboBox();
            this.chartAuf = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabGraphZu = new System.Windows.Forms.TabPage();
            this.label26 = new System.Windows.Forms.Label();
            this.cbZu_X = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cbZu_Y2 = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cbZu_Y1 = new System.Windows.Forms.ComboBox();
            this.chartZu = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabGraphLF_EP = new System.Windows.Forms.TabPage();
            this.chkLF_EP_LRM = new System.Windows.Forms.CheckBox();
            this.chkLF_EP_SM = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cbLF_EP_Y2 = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cbLF_EP_Y1 = new System.Windows.Forms.ComboBox();
            this.gbVarsLF_EP = new System.Windows.Forms.GroupBox();
            this.tbVarsLF_EP = new System.Windows.Forms.TextBox();
            this.gbPosAlgorithm = new System.Windows.Forms.GroupBox();
            this.rbLFalg3 = new System.Windows.Forms.RadioButton();
            this.rbLFalg2 = new System.Windows.Forms.RadioButton();
            this.rbLFalg1 = new System.Windows.Forms.RadioButton();
            this.chartLF_EP = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabGraphLF_DM = new System.Windows.Forms.TabPage();
            this.chkLF_DM_SM = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cbLF_DM_Y2 = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbLF_DM_Y1 = new System.Windows.Forms.ComboBox();
            this.gbVarsLF_DM = new System.Windows.Forms.GroupBox();
            this.tbVarsLF_DM = new System.Windows.Forms.TextBox();
            this.chartLF_DM = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabGraphAufZu = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tbCurrAvg = new System.Windows.Forms.TextBox();
            this.chartAufZu = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chkAufZu_SM = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbAufZu_Y2 = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cbAufZu_Y1 = new System.Windows.Forms.ComboBox();
            this.gbVarsAufZu = new System.Windows.Forms.GroupBox();
            this.tbVarsAufZu = new System.Windows.Forms.TextBox();
            this.tabGraphFreeMode = new System.Windows.Forms.TabPage();
            this.tbTTfilter = new System.Windows.Forms.TextBox();
            this.chkMotor1 = new System.Windows.Forms.CheckBox();
            this.chkMotor2 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbFree_X = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbVarsFree = new System.Windows.Forms.TextBox();
            this.chkFree_SM = new System.Windows.Forms.CheckBox();
            this.cbFree_Y2 = new System.Windows.Forms.ComboBox();
            this.cbFree_Y1 = new System.Windows.Forms.ComboBox();
            this.chartFreeMode = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabGraphTemperature = new System.Windows.Forms.TabPage();
            this.chartTemperature = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.btnBlock = new System.Windows.Forms.Button();
            this.btnTPDO = new System.Windows.Forms.Button();
            this.btnLernfahrt = new System.Windows.Forms.Button();
            this.btnAnnottest = new System.Windows.Forms.Button();
            this.btnLernfahrtDM = new System.Windows.Forms.Button();
            this.chkEnableLogging = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsmiDalraVel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLanguages = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGerman = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStartTimeMeasurement = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExploreLogFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.localToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFreeBlockTest = new System.Windows.Forms.Button();
            this.gbDataLoggerTemperature = new System.Windows.Forms.GroupBox();
            this.btnR_AUF0 = new System.Windows.Forms.Button();
            this.btnR_AUF1 = new System.Windows.Forms.Button();
            this.btnR_ZU0 = new System.Windows.Forms.Button();
            this.btnR_ZU1 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gbDataLoggerMotor = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SerialPortManager = new ZendaLor.Managers.SerialPortManager();
            this.serialPortManager_TSensor1 = new ZendaLor.Managers.SerialPortManager_TSensor();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabControl.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.gbActualValuesRaw_Temperature.SuspendLayout();
            this.gbActualValues.SuspendLayout();
            this.gbActualValuesRaw.SuspendLayout();
            this.tabGraphAuf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartAuf)).BeginInit();
            this.tabGraphZu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartZu)).BeginInit();
            this.tabGraphLF_EP.SuspendLayout();
            this.gbVarsLF_EP.SuspendLayout();
            this.gbPosAlgorithm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartLF_EP)).BeginInit();
            this.tabGraphLF_DM.SuspendLayout();
            this.gbVarsLF_DM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartLF_DM)).BeginInit();
            this.tabGraphAufZu.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartAufZu)).BeginInit();
            this.gbVarsAufZu.SuspendLayout();
            this.tabGraphFreeMode.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartFreeMode)).BeginInit();
            this.tabGraphTemperature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTemperature)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.gbDataLoggerTemperature.SuspendLayout();
            this.gbDataLoggerMotor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabStatus);
            this.tabControl.Controls.Add(this.tabGraphAuf);
            this.tabControl.Controls.Add(this.tabGraphZu);
            this.tabControl.Controls.Add(this.tabGraphLF_EP);
            this.tabControl.Controls.Add(this.tabGraphLF_DM);
            this.tabControl.Controls.Add(this.tabGraphAufZu);
            this.tabControl.Controls.Add(this.tabGraphFreeMode);
            this.tabControl.Controls.Add(this.tabGraphTemperature);
            this.tabControl.Location = new System.Drawing.Point(12, 131);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(989, 460);
            this.tabControl.TabIndex = 21;
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.gbActualValuesRaw_Temperature);
            this.tabStatus.Controls.Add(this.tbStatus);
            this.tabStatus.Controls.Add(this.gbActualValues);
            this.tabStatus.Controls.Add(this.gbActualValuesRaw);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus.Size = new System.Drawing.Size(981, 434);
            this.tabStatus.TabIndex = 3;
            this.tabStatus.Text = "Status";
            // 
            // gbActualValuesRaw_Temperature
            // 
            this.gbActualValuesRaw_Temperature.Controls.Add(this.lblActualValuesRaw_Temperature);
            this.gbActualValuesRaw_Temperature.Location = new System.Drawing.Point(789, 39);
            this.gbActualValuesRaw_Temperature.Name = "gbActualValuesRaw_Temperature";
            this.gbActualValuesRaw_Temperature.Size = new System.Drawing.Size(183, 290);
            this.gbActualValuesRaw_Temperature.TabIndex = 17;
            this.gbActualValuesRaw_Temperature.TabStop = false;
            this.gbActualValuesRaw_Temperature.Text = "Aktuelle Werte - Temperatur";
            this.gbActualValuesRaw_Temperature.Visible = false;
            // 
            // lblActualValuesRaw_Temperature
            // 
            this.lblActualValuesRaw_Temperature.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblActualValuesRaw_Temperature.Location = new System.Drawing.Point(16, 23);
            this.lblActualValuesRaw_Temperature.Name = "lblActualValuesRaw_Temperature";
            this.lblActualValuesRaw_Temperature.Size = new System.Drawing.Size(157, 257);
            this.lblActualValuesRaw_Temperature.TabIndex = 0;
            // 
            // tbStatus
            // 
            this.tbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbStatus.BackColor = System.Drawing.Color.White;
            this.tbStatus.Location = new System.Drawing.Point(6, 6);
            this.tbStatus.Multiline = true;
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new System.Drawing.Size(309, 422);
            this.tbStatus.TabIndex = 15;
            // 
            // gbActualValues
            // 
            this.gbActualValues.Controls.Add(this.lblActualTrigger);
            this.gbActualValues.Controls.Add(this.label18);
            this.gbActualValues.Controls.Add(this.lblStatusTorqueIs);
            this.gbActualValues.Controls.Add(this.tbActualDist);
            this.gbActualValues.Controls.Add(this.tbActualCurrent);
            this.gbActualValues.Controls.Add(this.label12);
            this.gbActualValues.Controls.Add(this.lblStatusCurrent);
            this.gbActualValues.Controls.Add(this.label11);
            this.gbActualValues.Controls.Add(this.lblStatusSpeed);
            this.gbActualValues.Controls.Add(this.label10);
            this.gbActualValues.Controls.Add(this.lblStatusPosition);
            this.gbActualValues.Controls.Add(this.label9);
            this.gbActualValues.Controls.Add(this.lblStatusTemperature);
            this.gbActualValues.Controls.Add(this.label8);
            this.gbActualValues.Controls.Add(this.lblStatusVoltage);
            this.gbActualValues.Controls.Add(this.tbActualCycleN);
            this.gbActualValues.Controls.Add(this.lblStatusQuality);
            this.gbActualValues.Controls.Add(this.tbActualQuality);
            this.gbActualValues.Controls.Add(this.lblStatusCycles);
            this.gbActualValues.Controls.Add(this.tbActualVoltage);
            this.gbActualValues.Controls.Add(this.tbActualSpeed);
            this.gbActualValues.Controls.Add(this.tbActualTemp);
            this.gbActualValues.Controls.Add(this.tbActualPos);
            this.gbActualValues.Location = new System.Drawing.Point(335, 39);
            this.gbActualValues.Name = "gbActualValues";
            this.gbActualValues.Size = new System.Drawing.Size(257, 290);
            this.gbActualValues.TabIndex = 13;
            this.gbActualValues.TabStop = false;
            this.gbActualValues.Text = "Aktuelle Werte";
            // 
            // lblActualTrigger
            // 
            this.lblActualTrigger.AutoSize = true;
            this.lblActualTrigger.ForeColor = System.Drawing.Color.Red;
            this.lblActualTrigger.Location = new System.Drawing.Point(6, 29);
            this.lblActualTrigger.Name = "lblActualTrigger";
            this.lblActualTrigger.Size = new System.Drawing.Size(109, 13);
            this.lblActualTrigger.TabIndex = 16;
            this.lblActualTrigger.Text = "Warte auf Auf-Fahrt ..";
            this.lblActualTrigger.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(215, 145);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(34, 13);
            this.label18.TabIndex = 15;
            this.label18.Text = "promil";
            // 
            // lblStatusTorqueIs
            // 
            this.lblStatusTorqueIs.Location = new System.Drawing.Point(0, 145);
            this.lblStatusTorqueIs.Name = "lblStatusTorqueIs";
            this.lblStatusTorqueIs.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusTorqueIs.Size = new System.Drawing.Size(94, 13);
            this.lblStatusTorqueIs.TabIndex = 13;
            this.lblStatusTorqueIs.Text = "Drehmoment-Ist";
            // 
            // tbActualDist
            // 
            this.tbActualDist.Location = new System.Drawing.Point(104, 142);
            this.tbActualDist.Name = "tbActualDist";
            this.tbActualDist.ReadOnly = true;
            this.tbActualDist.Size = new System.Drawing.Size(105, 20);
            this.tbActualDist.TabIndex = 14;
            this.tbActualDist.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbActualCurrent
            // 
            this.tbActualCurrent.Location = new System.Drawing.Point(104, 63);
            this.tbActualCurrent.Name = "tbActualCurrent";
            this.tbActualCurrent.ReadOnly = true;
            this.tbActualCurrent.Size = new System.Drawing.Size(105, 20);
            this.tbActualCurrent.TabIndex = 7;
            this.tbActualCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(215, 198);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 13);
            this.label12.TabIndex = 12;
            this.label12.Text = "V";
            // 
            // lblStatusCurrent
            // 
            this.lblStatusCurrent.Location = new System.Drawing.Point(9, 66);
            this.lblStatusCurrent.Name = "lblStatusCurrent";
            this.lblStatusCurrent.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusCurrent.Size = new System.Drawing.Size(85, 13);
            this.lblStatusCurrent.TabIndex = 0;
            this.lblStatusCurrent.Text = "Strom";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(215, 172);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(18, 13);
            this.label11.TabIndex = 11;
            this.label11.Text = "°C";
            // 
            // lblStatusSpeed
            // 
            this.lblStatusSpeed.Location = new System.Drawing.Point(9, 92);
            this.lblStatusSpeed.Name = "lblStatusSpeed";
            this.lblStatusSpeed.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusSpeed.Size = new System.Drawing.Size(85, 13);
            this.lblStatusSpeed.TabIndex = 1;
            this.lblStatusSpeed.Text = "Geschwindigkeit";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(215, 118);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "mm";
            // 
            // lblStatusPosition
            // 
            this.lblStatusPosition.Location = new System.Drawing.Point(9, 118);
            this.lblStatusPosition.Name = "lblStatusPosition";
            this.lblStatusPosition.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusPosition.Size = new System.Drawing.Size(85, 13);
            this.lblStatusPosition.TabIndex = 2;
            this.lblStatusPosition.Text = "Position";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(215, 92);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(33, 13);
            this.label9.TabIndex = 9;
            this.label9.Text = "mm/s";
            // 
            // lblStatusTemperature
            // 
            this.lblStatusTemperature.Location = new System.Drawing.Point(9, 172);
            this.lblStatusTemperature.Name = "lblStatusTemperature";
            this.lblStatusTemperature.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusTemperature.Size = new System.Drawing.Size(85, 13);
            this.lblStatusTemperature.TabIndex = 3;
            this.lblStatusTemperature.Text = "Temperatur";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(215, 66);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(22, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "mA";
            // 
            // lblStatusVoltage
            // 
            this.lblStatusVoltage.Location = new System.Drawing.Point(9, 198);
            this.lblStatusVoltage.Name = "lblStatusVoltage";
            this.lblStatusVoltage.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusVoltage.Size = new System.Drawing.Size(85, 13);
            this.lblStatusVoltage.TabIndex = 4;
            this.lblStatusVoltage.Text = "Spannung";
            // 
            // tbActualCycleN
            // 
            this.tbActualCycleN.Location = new System.Drawing.Point(104, 247);
            this.tbActualCycleN.Name = "tbActualCycleN";
            this.tbActualCycleN.ReadOnly = true;
            this.tbActualCycleN.Size = new System.Drawing.Size(105, 20);
            this.tbActualCycleN.TabIndex = 7;
            this.tbActualCycleN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStatusQuality
            // 
            this.lblStatusQuality.Location = new System.Drawing.Point(9, 224);
            this.lblStatusQuality.Name = "lblStatusQuality";
            this.lblStatusQuality.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusQuality.Size = new System.Drawing.Size(85, 13);
            this.lblStatusQuality.TabIndex = 5;
            this.lblStatusQuality.Text = "Qualität";
            // 
            // tbActualQuality
            // 
            this.tbActualQuality.Location = new System.Drawing.Point(104, 221);
            this.tbActualQuality.Name = "tbActualQuality";
            this.tbActualQuality.ReadOnly = true;
            this.tbActualQuality.Size = new System.Drawing.Size(105, 20);
            this.tbActualQuality.TabIndex = 7;
            this.tbActualQuality.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStatusCycles
            // 
            this.lblStatusCycles.Location = new System.Drawing.Point(9, 250);
            this.lblStatusCycles.Name = "lblStatusCycles";
            this.lblStatusCycles.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatusCycles.Size = new System.Drawing.Size(85, 13);
            this.lblStatusCycles.TabIndex = 6;
            this.lblStatusCycles.Text = "Zyklen";
            // 
            // tbActualVoltage
            // 
            this.tbActualVoltage.Location = new System.Drawing.Point(104, 195);
            this.tbActualVoltage.Name = "tbActualVoltage";
            this.tbActualVoltage.ReadOnly = true;
            this.tbActualVoltage.Size = new System.Drawing.Size(105, 20);
            this.tbActualVoltage.TabIndex = 7;
            this.tbActualVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbActualSpeed
            // 
            this.tbActualSpeed.Location = new System.Drawing.Point(104, 89);
            this.tbActualSpeed.Name = "tbActualSpeed";
            this.tbActualSpeed.ReadOnly = true;
            this.tbActualSpeed.Size = new System.Drawing.Size(105, 20);
            this.tbActualSpeed.TabIndex = 7;
            this.tbActualSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbActualTemp
            // 
            this.tbActualTemp.Location = new System.Drawing.Point(104, 169);
            this.tbActualTemp.Name = "tbActualTemp";
            this.tbActualTemp.ReadOnly = true;
            this.tbActualTemp.Size = new System.Drawing.Size(105, 20);
            this.tbActualTemp.TabIndex = 7;
            this.tbActualTemp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbActualPos
            // 
            this.tbActualPos.Location = new System.Drawing.Point(104, 115);
            this.tbActualPos.Name = "tbActualPos";
            this.tbActualPos.ReadOnly = true;
            this.tbActualPos.Size = new System.Drawing.Size(105, 20);
            this.tbActualPos.TabIndex = 7;
            this.tbActualPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbActualValuesRaw
            // 
            this.gbActualValuesRaw.Controls.Add(this.lblActualValuesRaw);
            this.gbActualValuesRaw.Location = new System.Drawing.Point(597, 39);
            this.gbActualValuesRaw.Name = "gbActualValuesRaw";
            this.gbActualValuesRaw.Size = new System.Drawing.Size(183, 290);
            this.gbActualValuesRaw.TabIndex = 16;
            this.gbActualValuesRaw.TabStop = false;
            this.gbActualValuesRaw.Text = "Aktuelle Werte - Motor (Rohdaten)";
            this.gbActualValuesRaw.Visible = false;
            // 
            // lblActualValuesRaw
            // 
            this.lblActualValuesRaw.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblActualValuesRaw.Location = new System.Drawing.Point(16, 23);
            this.lblActualValuesRaw.Name = "lblActualValuesRaw";
            this.lblActualValuesRaw.Size = new System.Drawing.Size(157, 257);
            this.lblActualValuesRaw.TabIndex = 0;
            // 
            // tabGraphAuf
            // 
            this.tabGraphAuf.BackColor = System.Drawing.Color.Transparent;
            this.tabGraphAuf.Controls.Add(this.label27);
            this.tabGraphAuf.Controls.Add(this.cbAuf_X);
            this.tabGraphAuf.Controls.Add(this.label28);
            this.tabGraphAuf.Controls.Add(this.cbAuf_Y2);
            this.tabGraphAuf.Controls.Add(this.label29);
            this.tabGraphAuf.Controls.Add(this.cbAuf_Y1);
            this.tabGraphAuf.Controls.Add(this.chartAuf);
            this.tabGraphAuf.Location = new System.Drawing.Point(4, 22);
            this.tabGraphAuf.Name = "tabGraphAuf";
            this.tabGraphAuf.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphAuf.Size = new System.Drawing.Size(981, 434);
            this.tabGraphAuf.TabIndex = 1;
            this.tabGraphAuf.Text = "Grafik Auf";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(12, 20);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(14, 13);
            this.label27.TabIndex = 41;
            this.label27.Text = "X";
            // 
            // cbAuf_X
            // 
            this.cbAuf_X.FormattingEnabled = true;
            this.cbAuf_X.Location = new System.Drawing.Point(32, 17);
            this.cbAuf_X.Name = "cbAuf_X";
            this.cbAuf_X.Size = new System.Drawing.Size(96, 21);
            this.cbAuf_X.TabIndex = 40;
            this.cbAuf_X.SelectedIndexChanged += new System.EventHandler(this.cbAuf_XY12_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(7, 74);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(20, 13);
            this.label28.TabIndex = 38;
            this.label28.Text = "Y2";
            // 
            // cbAuf_Y2
            // 
            this.cbAuf_Y2.FormattingEnabled = true;
            this.cbAuf_Y2.Location = new System.Drawing.Point(32, 71);
            this.cbAuf_Y2.Name = "cbAuf_Y2";
            this.cbAuf_Y2.Size = new System.Drawing.Size(96, 21);
            this.cbAuf_Y2.TabIndex = 37;
            this.cbAuf_Y2.SelectedIndexChanged += new System.EventHandler(this.cbAuf_XY12_SelectedIndexChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(7, 47);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(20, 13);
            this.label29.TabIndex = 36;
            this.label29.Text = "Y1";
            // 
            // cbAuf_Y1
            // 
            this.cbAuf_Y1.FormattingEnabled = true;
            this.cbAuf_Y1.Location = new System.Drawing.Point(32, 44);
            this.cbAuf_Y1.Name = "cbAuf_Y1";
            this.cbAuf_Y1.Size = new System.Drawing.Size(96, 21);
            this.cbAuf_Y1.TabIndex = 35;
            this.cbAuf_Y1.SelectedIndexChanged += new System.EventHandler(this.cbAuf_XY12_SelectedIndexChanged);
            // 
            // chartAuf
            // 
            this.chartAuf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            legend1.Name = "Legend1";
            this.chartAuf.Legends.Add(legend1);
            this.chartAuf.Location = new System.Drawing.Point(135, 6);
            this.chartAuf.Name = "chartAuf";
            this.chartAuf.Size = new System.Drawing.Size(839, 418);
            this.chartAuf.TabIndex = 1;
            this.chartAuf.Text = "chart1";
            this.chartAuf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartAuf_MouseMove);
            // 
            // tabGraphZu
            // 
            this.tabGraphZu.BackColor = System.Drawing.Color.Transparent;
            this.tabGraphZu.Controls.Add(this.label26);
            this.tabGraphZu.Controls.Add(this.cbZu_X);
            this.tabGraphZu.Controls.Add(this.label24);
            this.tabGraphZu.Controls.Add(this.cbZu_Y2);
            this.tabGraphZu.Controls.Add(this.label25);
            this.tabGraphZu.Controls.Add(this.cbZu_Y1);
            this.tabGraphZu.Controls.Add(this.chartZu);
            this.tabGraphZu.Location = new System.Drawing.Point(4, 22);
            this.tabGraphZu.Name = "tabGraphZu";
            this.tabGraphZu.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphZu.Size = new System.Drawing.Size(981, 434);
            this.tabGraphZu.TabIndex = 2;
            this.tabGraphZu.Text = "Grafik Zu";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(12, 20);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(14, 13);
            this.label26.TabIndex = 34;
            this.label26.Text = "X";
            // 
            // cbZu_X
            // 
            this.cbZu_X.FormattingEnabled = true;
            this.cbZu_X.Location = new System.Drawing.Point(32, 17);
            this.cbZu_X.Name = "cbZu_X";
            this.cbZu_X.Size = new System.Drawing.Size(96, 21);
            this.cbZu_X.TabIndex = 33;
            this.cbZu_X.SelectedIndexChanged += new System.EventHandler(this.cbZu_XY12_SelectedIndexChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(7, 74);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(20, 13);
            this.label24.TabIndex = 31;
            this.label24.Text = "Y2";
            // 
            // cbZu_Y2
            // 
            this.cbZu_Y2.FormattingEnabled = true;
            this.cbZu_Y2.Location = new System.Drawing.Point(32, 71);
            this.cbZu_Y2.Name = "cbZu_Y2";
            this.cbZu_Y2.Size = new System.Drawing.Size(96, 21);
            this.cbZu_Y2.TabIndex = 30;
            this.cbZu_Y2.SelectedIndexChanged += new System.EventHandler(this.cbZu_XY12_SelectedIndexChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(7, 47);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(20, 13);
            this.label25.TabIndex = 29;
            this.label25.Text = "Y1";
            // 
            // cbZu_Y1
            // 
            this.cbZu_Y1.FormattingEnabled = true;
            this.cbZu_Y1.Location = new System.Drawing.Point(32, 44);
            this.cbZu_Y1.Name = "cbZu_Y1";
            this.cbZu_Y1.Size = new System.Drawing.Size(96, 21);
            this.cbZu_Y1.TabIndex = 28;
            this.cbZu_Y1.SelectedIndexChanged += new System.EventHandler(this.cbZu_XY12_SelectedIndexChanged);
            // 
            // chartZu
            // 
            this.chartZu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            legend2.Name = "Legend1";
            this.chartZu.Legends.Add(legend2);
            this.chartZu.Location = new System.Drawing.Point(135, 6);
            this.chartZu.Name = "chartZu";
            this.chartZu.Size = new System.Drawing.Size(839, 418);
            this.chartZu.TabIndex = 1;
            this.chartZu.Text = "chart2";
            // 
            // tabGraphLF_EP
            // 
            this.tabGraphLF_EP.BackColor = System.Drawing.Color.Transparent;
            this.tabGraphLF_EP.Controls.Add(this.chkLF_EP_LRM);
            this.tabGraphLF_EP.Controls.Add(this.chkLF_EP_SM);
            this.tabGraphLF_EP.Controls.Add(this.label20);
            this.tabGraphLF_EP.Controls.Add(this.cbLF_EP_Y2);
            this.tabGraphLF_EP.Controls.Add(this.label21);
            this.tabGraphLF_EP.Controls.Add(this.cbLF_EP_Y1);
            this.tabGraphLF_EP.Controls.Add(this.gbVarsLF_EP);
            this.tabGraphLF_EP.Controls.Add(this.gbPosAlgorithm);
            this.tabGraphLF_EP.Controls.Add(this.chartLF_EP);
            this.tabGraphLF_EP.Location = new System.Drawing.Point(4, 22);
            this.tabGraphLF_EP.Name = "tabGraphLF_EP";
            this.tabGraphLF_EP.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphLF_EP.Size = new System.Drawing.Size(981, 434);
            this.tabGraphLF_EP.TabIndex = 5;
            this.tabGraphLF_EP.Text = "Lernfahrt-EP";
            // 
            // chkLF_EP_LRM
            // 
            this.chkLF_EP_LRM.AutoSize = true;
            this.chkLF_EP_LRM.Checked = true;
            this.chkLF_EP_LRM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLF_EP_LRM.Location = new System.Drawing.Point(32, 94);
            this.chkLF_EP_LRM.Name = "chkLF_EP_LRM";
            this.chkLF_EP_LRM.Size = new System.Drawing.Size(78, 17);
            this.chkLF_EP_LRM.TabIndex = 26;
            this.chkLF_EP_LRM.Text = "LR Monitor";
            this.chkLF_EP_LRM.UseVisualStyleBackColor = true;
            this.chkLF_EP_LRM.CheckedChanged += new System.EventHandler(this.chkLF_EP_LRM_CheckedChanged);
            // 
            // chkLF_EP_SM
            // 
            this.chkLF_EP_SM.AutoSize = true;
            this.chkLF_EP_SM.Checked = true;
            this.chkLF_EP_SM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLF_EP_SM.Location = new System.Drawing.Point(32, 71);
            this.chkLF_EP_SM.Name = "chkLF_EP_SM";
            this.chkLF_EP_SM.Size = new System.Drawing.Size(96, 17);
            this.chkLF_EP_SM.TabIndex = 25;
            this.chkLF_EP_SM.Text = "Statemaschine";
            this.chkLF_EP_SM.UseVisualStyleBackColor = true;
            this.chkLF_EP_SM.CheckedChanged += new System.EventHandler(this.chkLF_EP_SM_CheckedChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(7, 47);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(20, 13);
            this.label20.TabIndex = 24;
            this.label20.Text = "Y2";
            // 
            // cbLF_EP_Y2
            // 
            this.cbLF_EP_Y2.FormattingEnabled = true;
            this.cbLF_EP_Y2.Location = new System.Drawing.Point(32, 44);
            this.cbLF_EP_Y2.Name = "cbLF_EP_Y2";
            this.cbLF_EP_Y2.Size = new System.Drawing.Size(96, 21);
            this.cbLF_EP_Y2.TabIndex = 23;
            this.cbLF_EP_Y2.SelectedIndexChanged += new System.EventHandler(this.cbLF_EP_Y12_SelectedIndexChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(7, 20);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(20, 13);
            this.label21.TabIndex = 22;
            this.label21.Text = "Y1";
            // 
            // cbLF_EP_Y1
            // 
            this.cbLF_EP_Y1.FormattingEnabled = true;
            this.cbLF_EP_Y1.Location = new System.Drawing.Point(32, 17);
            this.cbLF_EP_Y1.Name = "cbLF_EP_Y1";
            this.cbLF_EP_Y1.Size = new System.Drawing.Size(96, 21);
            this.cbLF_EP_Y1.TabIndex = 21;
            this.cbLF_EP_Y1.SelectedIndexChanged += new System.EventHandler(this.cbLF_EP_Y12_SelectedIndexChanged);
            // 
            // gbVarsLF_EP
            // 
            this.gbVarsLF_EP.Controls.Add(this.tbVarsLF_EP);
            this.gbVarsLF_EP.Location = new System.Drawing.Point(8, 235);
            this.gbVarsLF_EP.Name = "gbVarsLF_EP";
            this.gbVarsLF_EP.Size = new System.Drawing.Size(122, 190);
            this.gbVarsLF_EP.TabIndex = 15;
            this.gbVarsLF_EP.TabStop = false;
            this.gbVarsLF_EP.Text = "Lernfahrt Statistik";
            // 
            // tbVarsLF_EP
            // 
            this.tbVarsLF_EP.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbVarsLF_EP.Location = new System.Drawing.Point(4, 22);
            this.tbVarsLF_EP.Multiline = true;
            this.tbVarsLF_EP.Name = "tbVarsLF_EP";
            this.tbVarsLF_EP.ReadOnly = true;
            this.tbVarsLF_EP.Size = new System.Drawing.Size(112, 162);
            this.tbVarsLF_EP.TabIndex = 1;
            // 
            // gbPosAlgorithm
            // 
            this.gbPosAlgorithm.Controls.Add(this.rbLFalg3);
            this.gbPosAlgorithm.Controls.Add(this.rbLFalg2);
            this.gbPosAlgorithm.Controls.Add(this.rbLFalg1);
            this.gbPosAlgorithm.Location = new System.Drawing.Point(8, 129);
            this.gbPosAlgorithm.Name = "gbPosAlgorithm";
            this.gbPosAlgorithm.Size = new System.Drawing.Size(122, 100);
            this.gbPosAlgorithm.TabIndex = 6;
            this.gbPosAlgorithm.TabStop = false;
            this.gbPosAlgorithm.Text = "Pos - Algorithmus";
            // 
            // rbLFalg3
            // 
            this.rbLFalg3.AutoSize = true;
            this.rbLFalg3.Location = new System.Drawing.Point(9, 69);
            this.rbLFalg3.Name = "rbLFalg3";
            this.rbLFalg3.Size = new System.Drawing.Size(80, 17);
            this.rbLFalg3.TabIndex = 2;
            this.rbLFalg3.Text = "Pos. Delta5";
            this.rbLFalg3.UseVisualStyleBackColor = true;
            // 
            // rbLFalg2
            // 
            this.rbLFalg2.AutoSize = true;
            this.rbLFalg2.Location = new System.Drawing.Point(9, 46);
            this.rbLFalg2.Name = "rbLFalg2";
            this.rbLFalg2.Size = new System.Drawing.Size(80, 17);
            this.rbLFalg2.TabIndex = 1;
            this.rbLFalg2.Text = "Pos. Delta1";
            this.rbLFalg2.UseVisualStyleBackColor = true;
            // 
            // rbLFalg1
            // 
            this.rbLFalg1.AutoSize = true;
            this.rbLFalg1.Checked = true;
            this.rbLFalg1.Location = new System.Drawing.Point(9, 23);
            this.rbLFalg1.Name = "rbLFalg1";
            this.rbLFalg1.Size = new System.Drawing.Size(87, 17);
            this.rbLFalg1.TabIndex = 0;
            this.rbLFalg1.TabStop = true;
            this.rbLFalg1.Text = "Aktuelle Pos.";
            this.rbLFalg1.UseVisualStyleBackColor = true;
            // 
            // chartLF_EP
            // 
            this.chartLF_EP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            legend3.Name = "Legend1";
            this.chartLF_EP.Legends.Add(legend3);
            this.chartLF_EP.Location = new System.Drawing.Point(135, 6);
            this.chartLF_EP.Name = "chartLF_EP";
            this.chartLF_EP.Size = new System.Drawing.Size(839, 418);
            this.chartLF_EP.TabIndex = 2;
            this.chartLF_EP.Text = "chart1";
            this.chartLF_EP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartLF_MouseDown);
            // 
            // tabGraphLF_DM
            // 
            this.tabGraphLF_DM.BackColor = System.Drawing.SystemColors.Control;
            this.tabGraphLF_DM.Controls.Add(this.chkLF_DM_SM);
            this.tabGraphLF_DM.Controls.Add(this.label17);
            this.tabGraphLF_DM.Controls.Add(this.cbLF_DM_Y2);
            this.tabGraphLF_DM.Controls.Add(this.label16);
            this.tabGraphLF_DM.Controls.Add(this.cbLF_DM_Y1);
            this.tabGraphLF_DM.Controls.Add(this.gbVarsLF_DM);
            this.tabGraphLF_DM.Controls.Add(this.chartLF_DM);
            this.tabGraphLF_DM.Location = new System.Drawing.Point(4, 22);
            this.tabGraphLF_DM.Name = "tabGraphLF_DM";
            this.tabGraphLF_DM.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphLF_DM.Size = new System.Drawing.Size(981, 434);
            this.tabGraphLF_DM.TabIndex = 6;
            this.tabGraphLF_DM.Text = "Lernfahrt-DM";
            // 
            // chkLF_DM_SM
            // 
            this.chkLF_DM_SM.AutoSize = true;
            this.chkLF_DM_SM.Checked = true;
            this.chkLF_DM_SM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLF_DM_SM.Location = new System.Drawing.Point(32, 71);
            this.chkLF_DM_SM.Name = "chkLF_DM_SM";
            this.chkLF_DM_SM.Size = new System.Drawing.Size(96, 17);
            this.chkLF_DM_SM.TabIndex = 21;
            this.chkLF_DM_SM.Text = "Statemaschine";
            this.chkLF_DM_SM.UseVisualStyleBackColor = true;
            this.chkLF_DM_SM.CheckedChanged += new System.EventHandler(this.chkLF_DM_SM_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(7, 47);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(20, 13);
            this.label17.TabIndex = 20;
            this.label17.Text = "Y2";
            // 
            // cbLF_DM_Y2
            // 
            this.cbLF_DM_Y2.FormattingEnabled = true;
            this.cbLF_DM_Y2.Location = new System.Drawing.Point(32, 44);
            this.cbLF_DM_Y2.Name = "cbLF_DM_Y2";
            this.cbLF_DM_Y2.Size = new System.Drawing.Size(96, 21);
            this.cbLF_DM_Y2.TabIndex = 19;
            this.cbLF_DM_Y2.SelectedIndexChanged += new System.EventHandler(this.cbLF_DM_Y12_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(7, 20);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(20, 13);
            this.label16.TabIndex = 18;
            this.label16.Text = "Y1";
            // 
            // cbLF_DM_Y1
            // 
            this.cbLF_DM_Y1.FormattingEnabled = true;
            this.cbLF_DM_Y1.Location = new System.Drawing.Point(32, 17);
            this.cbLF_DM_Y1.Name = "cbLF_DM_Y1";
            this.cbLF_DM_Y1.Size = new System.Drawing.Size(96, 21);
            this.cbLF_DM_Y1.TabIndex = 17;
            this.cbLF_DM_Y1.SelectedIndexChanged += new System.EventHandler(this.cbLF_DM_Y12_SelectedIndexChanged);
            // 
            // gbVarsLF_DM
            // 
            this.gbVarsLF_DM.Controls.Add(this.tbVarsLF_DM);
            this.gbVarsLF_DM.Location = new System.Drawing.Point(6, 121);
            this.gbVarsLF_DM.Name = "gbVarsLF_DM";
            this.gbVarsLF_DM.Size = new System.Drawing.Size(122, 190);
            this.gbVarsLF_DM.TabIndex = 16;
            this.gbVarsLF_DM.TabStop = false;
            this.gbVarsLF_DM.Text = "Lernfahrt Variablen";
            // 
            // tbVarsLF_DM
            // 
            this.tbVarsLF_DM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbVarsLF_DM.Location = new System.Drawing.Point(4, 22);
            this.tbVarsLF_DM.Multiline = true;
            this.tbVarsLF_DM.Name = "tbVarsLF_DM";
            this.tbVarsLF_DM.ReadOnly = true;
            this.tbVarsLF_DM.Size = new System.Drawing.Size(112, 162);
            this.tbVarsLF_DM.TabIndex = 1;
            // 
            // chartLF_DM
            // 
            this.chartLF_DM.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            legend4.Name = "Legend1";
            this.chartLF_DM.Legends.Add(legend4);
            this.chartLF_DM.Location = new System.Drawing.Point(135, 6);
            this.chartLF_DM.Name = "chartLF_DM";
            this.chartLF_DM.Size = new System.Drawing.Size(839, 418);
            this.chartLF_DM.TabIndex = 3;
            this.chartLF_DM.Text = "chart1";
            // 
            // tabGraphAufZu
            // 
            this.tabGraphAufZu.BackColor = System.Drawing.SystemColors.Control;
            this.tabGraphAufZu.Controls.Add(this.groupBox6);
            this.tabGraphAufZu.Controls.Add(this.chartAufZu);
            this.tabGraphAufZu.Controls.Add(this.chkAufZu_SM);
            this.tabGraphAufZu.Controls.Add(this.label22);
            this.tabGraphAufZu.Controls.Add(this.cbAufZu_Y2);
            this.tabGraphAufZu.Controls.Add(this.label23);
            this.tabGraphAufZu.Controls.Add(this.cbAufZu_Y1);
            this.tabGraphAufZu.Controls.Add(this.gbVarsAufZu);
            this.tabGraphAufZu.Location = new System.Drawing.Point(4, 22);
            this.tabGraphAufZu.Name = "tabGraphAufZu";
            this.tabGraphAufZu.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphAufZu.Size = new System.Drawing.Size(981, 434);
            this.tabGraphAufZu.TabIndex = 7;
            this.tabGraphAufZu.Text = "AufZu";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tbCurrAvg);
            this.groupBox6.Location = new System.Drawing.Point(10, 104);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(112, 107);
            this.groupBox6.TabIndex = 29;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Strom - Mittelung";
            // 
            // tbCurrAvg
            // 
            this.tbCurrAvg.Location = new System.Drawing.Point(12, 26);
            this.tbCurrAvg.Name = "tbCurrAvg";
            this.tbCurrAvg.Size = new System.Drawing.Size(77, 20);
            this.tbCurrAvg.TabIndex = 0;
            this.tbCurrAvg.Text = "1";
            // 
            // chartAufZu
            // 
            this.chartAufZu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            legend5.Name = "Legend1";
            this.chartAufZu.Legends.Add(legend5);
            this.chartAufZu.Location = new System.Drawing.Point(135, 6);
            this.chartAufZu.Name = "chartAufZu";
            this.chartAufZu.Size = new System.Drawing.Size(839, 418);
            this.chartAufZu.TabIndex = 28;
            this.chartAufZu.Text = "chart1";
            // 
            // chkAufZu_SM
            // 
            this.chkAufZu_SM.AutoSize = true;
            this.chkAufZu_SM.Checked = true;
            this.chkAufZu_SM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAufZu_SM.Location = new System.Drawing.Point(32, 71);
            this.chkAufZu_SM.Name = "chkAufZu_SM";
            this.chkAufZu_SM.Size = new System.Drawing.Size(96, 17);
            this.chkAufZu_SM.TabIndex = 27;
            this.chkAufZu_SM.Text = "Statemaschine";
            this.chkAufZu_SM.UseVisualStyleBackColor = true;
            this.chkAufZu_SM.CheckedChanged += new System.EventHandler(this.chkAufZu_SM_CheckedChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(7, 47);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(20, 13);
            this.label22.TabIndex = 26;
            this.label22.Text = "Y2";
            // 
            // cbAufZu_Y2
            // 
            this.cbAufZu_Y2.FormattingEnabled = true;
            this.cbAufZu_Y2.Location = new System.Drawing.Point(32, 44);
            this.cbAufZu_Y2.Name = "cbAufZu_Y2";
            this.cbAufZu_Y2.Size = new System.Drawing.Size(96, 21);
            this.cbAufZu_Y2.TabIndex = 25;
            this.cbAufZu_Y2.SelectedIndexChanged += new System.EventHandler(this.cbAufZu_Y12_SelectedIndexChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(7, 20);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(20, 13);
            this.label23.TabIndex = 24;
            this.label23.Text = "Y1";
            // 
            // cbAufZu_Y1
            // 
            this.cbAufZu_Y1.FormattingEnabled = true;
            this.cbAufZu_Y1.Location = new System.Drawing.Point(32, 17);
            this.cbAufZu_Y1.Name = "cbAufZu_Y1";
            this.cbAufZu_Y1.Size = new System.Drawing.Size(96, 21);
            this.cbAufZu_Y1.TabIndex = 23;
            this.cbAufZu_Y1.SelectedIndexChanged += new System.EventHandler(this.cbAufZu_Y12_SelectedIndexChanged);
            // 
            // gbVarsAufZu
            // 
            this.gbVarsAufZu.Controls.Add(this.tbVarsAufZu);
            this.gbVarsAufZu.Location = new System.Drawing.Point(10, 250);
            this.gbVarsAufZu.Name = "gbVarsAufZu";
            this.gbVarsAufZu.Size = new System.Drawing.Size(122, 190);
            this.gbVarsAufZu.TabIndex = 22;
            this.gbVarsAufZu.TabStop = false;
            this.gbVarsAufZu.Text = "Fahrt Variablen";
            // 
            // tbVarsAufZu
            // 
            this.tbVarsAufZu.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbVarsAufZu.Location = new System.Drawing.Point(4, 22);
            this.tbVarsAufZu.Multiline = true;
            this.tbVarsAufZu.Name = "tbVarsAufZu";
            this.tbVarsAufZu.ReadOnly = true;
            this.tbVarsAufZu.Size = new System.Drawing.Size(112, 162);
            this.tbVarsAufZu.TabIndex = 1;
            // 
            // tabGraphFreeMode
            // 
            this.tabGraphFreeMode.BackColor = System.Drawing.Color.Transparent;
            this.tabGraphFreeMode.Controls.Add(this.groupBox2);
            this.tabGraphFreeMode.Controls.Add(this.chkMotor1);
            this.tabGraphFreeMode.Controls.Add(this.chkMotor2);
            this.tabGraphFreeMode.Controls.Add(this.label3);
            this.tabGraphFreeMode.Controls.Add(this.cbFree_X);
            this.tabGraphFreeMode.Controls.Add(this.label1);
            this.tabGraphFreeMode.Controls.Add(this.label2);
            this.tabGraphFreeMode.Controls.Add(this.groupBox1);
            this.tabGraphFreeMode.Controls.Add(this.chkFree_SM);
            this.tabGraphFreeMode.Controls.Add(this.cbFree_Y2);
            this.tabGraphFreeMode.Controls.Add(this.cbFree_Y1);
            this.tabGraphFreeMode.Controls.Add(this.chartFreeMode);
            this.tabGraphFreeMode.Location = new System.Drawing.Point(4, 22);
            this.tabGraphFreeMode.Name = "tabGraphFreeMode";
            this.tabGraphFreeMode.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphFreeMode.Size = new System.Drawing.Size(981, 434);
            this.tabGraphFreeMode.TabIndex = 8;
            this.tabGraphFreeMode.Text = "Grafik frei Modus";
            // 
            // tbTTfilter
            // 
            this.tbTTfilter.Location = new System.Drawing.Point(6, 19);
            this.tbTTfilter.Name = "tbTTfilter";
            this.tbTTfilter.Size = new System.Drawing.Size(121, 20);
            this.tbTTfilter.TabIndex = 41;
            this.tbTTfilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbTTfilter_KeyDown);
            // 
            // chkMotor1
            // 
            this.chkMotor1.AutoSize = true;
            this.chkMotor1.Checked = true;
            this.chkMotor1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMotor1.Location = new System.Drawing.Point(32, 105);
            this.chkMotor1.Name = "chkMotor1";
            this.chkMotor1.Size = new System.Drawing.Size(59, 17);
            this.chkMotor1.TabIndex = 40;
            this.chkMotor1.Text = "Motor1";
            this.chkMotor1.UseVisualStyleBackColor = true;
            this.chkMotor1.CheckedChanged += new System.EventHandler(this.chkMotor_CheckedChanged);
            // 
            // chkMotor2
            // 
            this.chkMotor2.AutoSize = true;
            this.chkMotor2.Checked = true;
            this.chkMotor2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMotor2.Location = new System.Drawing.Point(32, 128);
            this.chkMotor2.Name = "chkMotor2";
            this.chkMotor2.Size = new System.Drawing.Size(59, 17);
            this.chkMotor2.TabIndex = 39;
            this.chkMotor2.Text = "Motor2";
            this.chkMotor2.UseVisualStyleBackColor = true;
            this.chkMotor2.CheckedChanged += new System.EventHandler(this.chkMotor_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 13);
            this.label3.TabIndex = 38;
            this.label3.Text = "X";
            // 
            // cbFree_X
            // 
            this.cbFree_X.FormattingEnabled = true;
            this.cbFree_X.Location = new System.Drawing.Point(32, 17);
            this.cbFree_X.Name = "cbFree_X";
            this.cbFree_X.Size = new System.Drawing.Size(96, 21);
            this.cbFree_X.TabIndex = 37;
            this.cbFree_X.SelectedIndexChanged += new System.EventHandler(this.cbFree_XY12_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 36;
            this.label1.Text = "Y2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 13);
            this.label2.TabIndex = 35;
            this.label2.Text = "Y1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbVarsFree);
            this.groupBox1.Location = new System.Drawing.Point(8, 253);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(122, 171);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fahrt Variablen";
            // 
            // tbVarsFree
            // 
            this.tbVarsFree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbVarsFree.Location = new System.Drawing.Point(4, 22);
            this.tbVarsFree.Multiline = true;
            this.tbVarsFree.Name = "tbVarsFree";
            this.tbVarsFree.ReadOnly = true;
            this.tbVarsFree.Size = new System.Drawing.Size(112, 162);
            this.tbVarsFree.TabIndex = 1;
            // 
            // chkFree_SM
            // 
            this.chkFree_SM.AutoSize = true;
            this.chkFree_SM.Checked = true;
            this.chkFree_SM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFree_SM.Location = new System.Drawing.Point(32, 151);
            this.chkFree_SM.Name = "chkFree_SM";
            this.chkFree_SM.Size = new System.Drawing.Size(109, 17);
            this.chkFree_SM.TabIndex = 33;
            this.chkFree_SM.Text = "Tooltips anzeigen";
            this.chkFree_SM.UseVisualStyleBackColor = true;
            this.chkFree_SM.CheckedChanged += new System.EventHandler(this.chkFree_SM_CheckedChanged);
            // 
            // cbFree_Y2
            // 
            this.cbFree_Y2.FormattingEnabled = true;
            this.cbFree_Y2.Location = new System.Drawing.Point(32, 71);
            this.cbFree_Y2.Name = "cbFree_Y2";
            this.cbFree_Y2.Size = new System.Drawing.Size(96, 21);
            this.cbFree_Y2.TabIndex = 32;
            this.cbFree_Y2.SelectedIndexChanged += new System.EventHandler(this.cbFree_XY12_SelectedIndexChanged);
            // 
            // cbFree_Y1
            // 
            this.cbFree_Y1.FormattingEnabled = true;
            this.cbFree_Y1.Location = new System.Drawing.Point(32, 44);
            this.cbFree_Y1.Name = "cbFree_Y1";
            this.cbFree_Y1.Size = new System.Drawing.Size(96, 21);
            this.cbFree_Y1.TabIndex = 31;
            this.cbFree_Y1.SelectedIndexChanged += new System.EventHandler(this.cbFree_XY12_SelectedIndexChanged);
            // 
            // chartFreeMode
            // 
            this.chartFreeMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            legend6.Name = "Legend1";
            this.chartFreeMode.Legends.Add(legend6);
            this.chartFreeMode.Location = new System.Drawing.Point(147, 6);
            this.chartFreeMode.Name = "chartFreeMode";
            this.chartFreeMode.Size = new System.Drawing.Size(828, 418);
            this.chartFreeMode.TabIndex = 29;
            this.chartFreeMode.Text = "chart1";
            this.chartFreeMode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartFreeMode_MouseMove);
            // 
            // tabGraphTemperature
            // 
            this.tabGraphTemperature.BackColor = System.Drawing.Color.Transparent;
            this.tabGraphTemperature.Controls.Add(this.chartTemperature);
            this.tabGraphTemperature.Location = new System.Drawing.Point(4, 22);
            this.tabGraphTemperature.Name = "tabGraphTemperature";
            this.tabGraphTemperature.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphTemperature.Size = new System.Drawing.Size(981, 434);
            this.tabGraphTemperature.TabIndex = 9;
            this.tabGraphTemperature.Text = "Temperatur";
            // 
            // chartTemperature
            // 
            this.chartTemperature.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            legend7.Name = "Legend1";
            this.chartTemperature.Legends.Add(legend7);
            this.chartTemperature.Location = new System.Drawing.Point(136, 6);
            this.chartTemperature.Name = "chartTemperature";
            this.chartTemperature.Size = new System.Drawing.Size(839, 418);
            this.chartTemperature.TabIndex = 30;
            this.chartTemperature.Text = "chart1";
            // 
            // btnBlock
            // 
            this.btnBlock.Location = new System.Drawing.Point(723, 6);
            this.btnBlock.Name = "btnBlock";
            this.btnBlock.Size = new System.Drawing.Size(50, 41);
            this.btnBlock.TabIndex = 23;
            this.btnBlock.Text = "Draw 1 block";
            this.btnBlock.UseVisualStyleBackColor = true;
            this.btnBlock.Click += new System.EventHandler(this.btnBlock_Click);
            // 
            // btnTPDO
            // 
            this.btnTPDO.Location = new System.Drawing.Point(776, 6);
            this.btnTPDO.Name = "btnTPDO";
            this.btnTPDO.Size = new System.Drawing.Size(56, 41);
            this.btnTPDO.TabIndex = 22;
            this.btnTPDO.Text = "Process 1 TPDO";
            this.btnTPDO.UseVisualStyleBackColor = true;
            this.btnTPDO.Click += new System.EventHandler(this.btnTPDO_Click);
            // 
            // btnLernfahrt
            // 
            this.btnLernfahrt.Location = new System.Drawing.Point(836, 6);
            this.btnLernfahrt.Name = "btnLernfahrt";
            this.btnLernfahrt.Size = new System.Drawing.Size(52, 41);
            this.btnLernfahrt.TabIndex = 22;
            this.btnLernfahrt.Text = "lf_ep.txt";
            this.btnLernfahrt.UseVisualStyleBackColor = true;
            this.btnLernfahrt.Click += new System.EventHandler(this.btnLernfahrt_Click);
            // 
            // btnAnnottest
            // 
            this.btnAnnottest.Location = new System.Drawing.Point(949, 6);
            this.btnAnnottest.Name = "btnAnnottest";
            this.btnAnnottest.Size = new System.Drawing.Size(43, 41);
            this.btnAnnottest.TabIndex = 24;
            this.btnAnnottest.Text = "Annot test";
            this.btnAnnottest.UseVisualStyleBackColor = true;
            this.btnAnnottest.Click += new System.EventHandler(this.btnAnnottest_Click);
            // 
            // btnLernfahrtDM
            // 
            this.btnLernfahrtDM.Location = new System.Drawing.Point(892, 6);
            this.btnLernfahrtDM.Name = "btnLernfahrtDM";
            this.btnLernfahrtDM.Size = new System.Drawing.Size(54, 41);
            this.btnLernfahrtDM.TabIndex = 25;
            this.btnLernfahrtDM.Text = "lf_dm.txt";
            this.btnLernfahrtDM.UseVisualStyleBackColor = true;
            this.btnLernfahrtDM.Click += new System.EventHandler(this.btnLernfahrtDM_Click);
            // 
            // chkEnableLogging
            // 
            this.chkEnableLogging.AutoSize = true;
            this.chkEnableLogging.Location = new System.Drawing.Point(494, 49);
            this.chkEnableLogging.Name = "chkEnableLogging";
            this.chkEnableLogging.Size = new System.Drawing.Size(131, 17);
            this.chkEnableLogging.TabIndex = 26;
            this.chkEnableLogging.Text = "Log-Dateien erzeugen";
            this.chkEnableLogging.UseVisualStyleBackColor = true;
            this.chkEnableLogging.CheckedChanged += new System.EventHandler(this.chkEnableLogging_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDalraVel,
            this.tsmiLanguages,
            this.tsmiStartTimeMeasurement,
            this.tsmiSettings,
            this.tsmiExploreLogFiles});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1013, 24);
            this.menuStrip1.TabIndex = 29;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tsmiDalraVel
            // 
            this.tsmiDalraVel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiConnect,
            this.tsmiDisconnect});
            this.tsmiDalraVel.Name = "tsmiDalraVel";
            this.tsmiDalraVel.Size = new System.Drawing.Size(64, 20);
            this.tsmiDalraVel.Text = "DalraVel";
            this.tsmiDalraVel.DropDownOpening += new System.EventHandler(this.tsmiDalraVel_DropDownOpening);
            this.tsmiDalraVel.DropDownOpened += new System.EventHandler(this.tsmiDalraVel_DropDownOpened);
            // 
            // tsmiConnect
            // 
            this.tsmiConnect.Name = "tsmiConnect";
            this.tsmiConnect.Size = new System.Drawing.Size(133, 22);
            this.tsmiConnect.Text = "Connect";
            this.tsmiConnect.DropDownOpening += new System.EventHandler(this.tsmiConnect_DropDownOpening);
            this.tsmiConnect.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsmiConnect_DropDownItemClicked);
            this.tsmiConnect.Click += new System.EventHandler(this.tsmiConnect_Click);
            // 
            // tsmiDisconnect
            // 
            this.tsmiDisconnect.Name = "tsmiDisconnect";
            this.tsmiDisconnect.Size = new System.Drawing.Size(133, 22);
            this.tsmiDisconnect.Text = "Disconnect";
            this.tsmiDisconnect.Click += new System.EventHandler(this.tsmiDisconnect_Click);
            // 
            // tsmiLanguages
            // 
            this.tsmiLanguages.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuGerman,
            this.menuEnglish});
            this.tsmiLanguages.Name = "tsmiLanguages";
            this.tsmiLanguages.Size = new System.Drawing.Size(71, 20);
            this.tsmiLanguages.Text = "Language";
            // 
            // menuGerman
            // 
            this.menuGerman.Checked = true;
            this.menuGerman.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuGerman.Name = "menuGerman";
            this.menuGerman.Size = new System.Drawing.Size(116, 22);
            this.menuGerman.Text = "German";
            this.menuGerman.Click += new System.EventHandler(this.menuGerman_Click);
            // 
            // menuEnglish
            // 
            this.menuEnglish.Name = "menuEnglish";
            this.menuEnglish.Size = new System.Drawing.Size(116, 22);
            this.menuEnglish.Text = "English";
            this.menuEnglish.Click += new System.EventHandler(this.menuEnglish_Click);
            // 
            // tsmiStartTimeMeasurement
            // 
            this.tsmiStartTimeMeasurement.Enabled = false;
            this.tsmiStartTimeMeasurement.Name = "tsmiStartTimeMeasurement";
            this.tsmiStartTimeMeasurement.Size = new System.Drawing.Size(87, 20);
            this.tsmiStartTimeMeasurement.Text = "Zeitmessung";
            this.tsmiStartTimeMeasurement.Click += new System.EventHandler(this.menuStartTimeMeasurement_Click);
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(90, 20);
            this.tsmiSettings.Text = "Einstellungen";
            this.tsmiSettings.Click += new System.EventHandler(this.tsmiSettings_Click);
            // 
            // tsmiExploreLogFiles
            // 
            this.tsmiExploreLogFiles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.localToolStripMenuItem,
            this.importToolStripMenuItem});
            this.tsmiExploreLogFiles.Name = "tsmiExploreLogFiles";
            this.tsmiExploreLogFiles.Size = new System.Drawing.Size(83, 20);
            this.tsmiExploreLogFiles.Text = "File explorer";
            this.tsmiExploreLogFiles.Click += new System.EventHandler(this.menuExploreLogFiles_Click);
            // 
            // localToolStripMenuItem
            // 
            this.localToolStripMenuItem.Name = "localToolStripMenuItem";
            this.localToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.localToolStripMenuItem.Text = "Local database";
            this.localToolStripMenuItem.Click += new System.EventHandler(this.localToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.importToolStripMenuItem.Text = "Import extern...";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // btnFreeBlockTest
            // 
            this.btnFreeBlockTest.Location = new System.Drawing.Point(652, 8);
            this.btnFreeBlockTest.Name = "btnFreeBlockTest";
            this.btnFreeBlockTest.Size = new System.Drawing.Size(50, 28);
            this.btnFreeBlockTest.TabIndex = 33;
            this.btnFreeBlockTest.Text = "FreeBlock";
            this.btnFreeBlockTest.UseVisualStyleBackColor = true;
            this.btnFreeBlockTest.Click += new System.EventHandler(this.btnFreeBlockTest_Click);
            // 
            // gbDataLoggerTemperature
            // 
            this.gbDataLoggerTemperature.Controls.Add(this.serialPortManager_TSensor1);
            this.gbDataLoggerTemperature.Location = new System.Drawing.Point(12, 77);
            this.gbDataLoggerTemperature.Name = "gbDataLoggerTemperature";
            this.gbDataLoggerTemperature.Size = new System.Drawing.Size(347, 47);
            this.gbDataLoggerTemperature.TabIndex = 36;
            this.gbDataLoggerTemperature.TabStop = false;
            this.gbDataLoggerTemperature.Text = "Temperatur";
            // 
            // btnR_AUF0
            // 
            this.btnR_AUF0.Location = new System.Drawing.Point(579, 101);
            this.btnR_AUF0.Name = "btnR_AUF0";
            this.btnR_AUF0.Size = new System.Drawing.Size(57, 30);
            this.btnR_AUF0.TabIndex = 38;
            this.btnR_AUF0.Text = "R_AUF0";
            this.btnR_AUF0.UseVisualStyleBackColor = true;
            this.btnR_AUF0.Visible = false;
            this.btnR_AUF0.Click += new System.EventHandler(this.btnR_AUF0_Click);
            // 
            // btnR_AUF1
            // 
            this.btnR_AUF1.Location = new System.Drawing.Point(642, 101);
            this.btnR_AUF1.Name = "btnR_AUF1";
            this.btnR_AUF1.Size = new System.Drawing.Size(57, 30);
            this.btnR_AUF1.TabIndex = 39;
            this.btnR_AUF1.Text = "R_AUF1";
            this.btnR_AUF1.UseVisualStyleBackColor = true;
            this.btnR_AUF1.Visible = false;
            this.btnR_AUF1.Click += new System.EventHandler(this.btnR_AUF1_Click);
            // 
            // btnR_ZU0
            // 
            this.btnR_ZU0.Location = new System.Drawing.Point(702, 101);
            this.btnR_ZU0.Name = "btnR_ZU0";
            this.btnR_ZU0.Size = new System.Drawing.Size(57, 30);
            this.btnR_ZU0.TabIndex = 40;
            this.btnR_ZU0.Text = "R_ZU0";
            this.btnR_ZU0.UseVisualStyleBackColor = true;
            this.btnR_ZU0.Visible = false;
            this.btnR_ZU0.Click += new System.EventHandler(this.btnR_ZU0_Click);
            // 
            // btnR_ZU1
            // 
            this.btnR_ZU1.Location = new System.Drawing.Point(765, 101);
            this.btnR_ZU1.Name = "btnR_ZU1";
            this.btnR_ZU1.Size = new System.Drawing.Size(57, 30);
            this.btnR_ZU1.TabIndex = 41;
            this.btnR_ZU1.Text = "R_ZU1";
            this.btnR_ZU1.UseVisualStyleBackColor = true;
            this.btnR_ZU1.Visible = false;
            this.btnR_ZU1.Click += new System.EventHandler(this.btnR_ZU1_Click);
            // 
            // gbDataLoggerMotor
            // 
            this.gbDataLoggerMotor.Controls.Add(this.SerialPortManager);
            this.gbDataLoggerMotor.Location = new System.Drawing.Point(12, 28);
            this.gbDataLoggerMotor.Name = "gbDataLoggerMotor";
            this.gbDataLoggerMotor.Size = new System.Drawing.Size(347, 48);
            this.gbDataLoggerMotor.TabIndex = 44;
            this.gbDataLoggerMotor.TabStop = false;
            this.gbDataLoggerMotor.Text = "Motor";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(702, 28);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(299, 58);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 27;
            this.pictureBox1.TabStop = false;
            // 
            // SerialPortManager
            // 
            this.SerialPortManager.Location = new System.Drawing.Point(18, 13);
            this.SerialPortManager.Margin = new System.Windows.Forms.Padding(4);
            this.SerialPortManager.Name = "SerialPortManager";
            this.SerialPortManager.Size = new System.Drawing.Size(320, 32);
            this.SerialPortManager.TabIndex = 32;
            this.SerialPortManager.Visible = false;
            this.SerialPortManager.WDMode = ZendaLor.DataEntities.WatchDogMode.Disabled;
            // 
            // serialPortManager_TSensor1
            // 
            this.serialPortManager_TSensor1.Location = new System.Drawing.Point(12, 13);
            this.serialPortManager_TSensor1.ManualCtrl = true;
            this.serialPortManager_TSensor1.Margin = new System.Windows.Forms.Padding(4);
            this.serialPortManager_TSensor1.Name = "serialPortManager_TSensor1";
            this.serialPortManager_TSensor1.Size = new System.Drawing.Size(328, 30);
            this.serialPortManager_TSensor1.TabIndex = 0;
            this.serialPortManager_TSensor1.WDMode = ZendaLor.DataEntities.WatchDogMode.Disabled;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbTTfilter);
            this.groupBox2.Location = new System.Drawing.Point(8, 174);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(133, 53);
            this.groupBox2.TabIndex = 42;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tooltip Filter";
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1013, 603);
            this.Controls.Add(this.gbDataLoggerMotor);
            this.Controls.Add(this.btnR_ZU1);
            this.Controls.Add(this.btnR_ZU0);
            this.Controls.Add(this.btnR_AUF1);
            this.Controls.Add(this.btnR_AUF0);
            this.Controls.Add(this.gbDataLoggerTemperature);
            this.Controls.Add(this.btnFreeBlockTest);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.chkEnableLogging);
            this.Controls.Add(this.btnLernfahrtDM);
            this.Controls.Add(this.btnAnnottest);
            this.Controls.Add(this.btnLernfahrt);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnBlock);
            this.Controls.Add(this.btnTPDO);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(960, 547);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.tabStatus.PerformLayout();
            this.gbActualValuesRaw_Temperature.ResumeLayout(false);
            this.gbActualValues.ResumeLayout(false);
            this.gbActualValues.PerformLayout();
            this.gbActualValuesRaw.ResumeLayout(false);
            this.tabGraphAuf.ResumeLayout(false);
            this.tabGraphAuf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartAuf)).EndInit();
            this.tabGraphZu.ResumeLayout(false);
            this.tabGraphZu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartZu)).EndInit();
            this.tabGraphLF_EP.ResumeLayout(false);
            this.tabGraphLF_EP.PerformLayout();
            this.gbVarsLF_EP.ResumeLayout(false);
            this.gbVarsLF_EP.PerformLayout();
            this.gbPosAlgorithm.ResumeLayout(false);
            this.gbPosAlgorithm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartLF_EP)).EndInit();
            this.tabGraphLF_DM.ResumeLayout(false);
            this.tabGraphLF_DM.PerformLayout();
            this.gbVarsLF_DM.ResumeLayout(false);
            this.gbVarsLF_DM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartLF_DM)).EndInit();
            this.tabGraphAufZu.ResumeLayout(false);
            this.tabGraphAufZu.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartAufZu)).EndInit();
            this.gbVarsAufZu.ResumeLayout(false);
            this.gbVarsAufZu.PerformLayout();
            this.tabGraphFreeMode.ResumeLayout(false);
            this.tabGraphFreeMode.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartFreeMode)).EndInit();
            this.tabGraphTemperature.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartTemperature)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gbDataLoggerTemperature.ResumeLayout(false);
            this.gbDataLoggerMotor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
