namespace MelleVik
{
    public partial class MED16Form
    {
        /// <summary>
        /// Creates the window's controls, places them, fills the combo boxes and menus and wires
        /// their events. The layout set here is the starting one: drawSizeChange sizes and places
        /// the chart panels again from panelWindowDodai whenever the window changes size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelWindowDodai = new System.Windows.Forms.Panel();
            this.toolStripButtonMode = new System.Windows.Forms.Button();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.textBoxThreshold = new System.Windows.Forms.TextBox();
            this.labelCursor1 = new System.Windows.Forms.Label();
            this.textBoxEp1 = new System.Windows.Forms.TextBox();
            this.labelCursor2 = new System.Windows.Forms.Label();
            this.textBoxEp2 = new System.Windows.Forms.TextBox();
            this.panelAcquisitionNew = new System.Windows.Forms.Panel();
            this.toolStripButtonRec = new System.Windows.Forms.Button();
            this.toolStripButtonPlay = new System.Windows.Forms.Button();
            this.toolStripButtonPause = new System.Windows.Forms.Button();
            this.toolStripButtonStop = new System.Windows.Forms.Button();
            this.toolStripButtonBack = new System.Windows.Forms.Button();
            this.toolStripButtonNext = new System.Windows.Forms.Button();
            this.toolStripButtonSwitch = new System.Windows.Forms.Button();
            this.labelEasySettings = new System.Windows.Forms.Label();
            this.comboBoxEasySettings = new System.Windows.Forms.ComboBox();
            this.labelInputRange = new System.Windows.Forms.Label();
            this.comboInputRange = new System.Windows.Forms.ComboBox();
            this.labelTrace = new System.Windows.Forms.Label();
            this.comboBoxTrace = new System.Windows.Forms.ComboBox();
            this.labelTraceTime = new System.Windows.Forms.Label();
            this.comboBoxHours = new System.Windows.Forms.ComboBox();
            this.comboBoxMin = new System.Windows.Forms.ComboBox();
            this.comboBoxSec = new System.Windows.Forms.ComboBox();
            this.labelInterval = new System.Windows.Forms.Label();
            this.comboBoxInHours = new System.Windows.Forms.ComboBox();
            this.comboBoxInMin = new System.Windows.Forms.ComboBox();
            this.comboBoxInSec = new System.Windows.Forms.ComboBox();
            this.labelHPF = new System.Windows.Forms.Label();
            this.comboBoxHPF = new System.Windows.Forms.ComboBox();
            this.labelLPF = new System.Windows.Forms.Label();
            this.comboBoxLPF = new System.Windows.Forms.ComboBox();
            this.labelDataFormat = new System.Windows.Forms.Label();
            this.comboBoxDataFormat = new System.Windows.Forms.ComboBox();
            this.labelExportDire = new System.Windows.Forms.Label();
            this.textBoxExportDire = new System.Windows.Forms.TextBox();
            this.buttonExport = new System.Windows.Forms.Button();
            this.labelExportfilename = new System.Windows.Forms.Label();
            this.textBoxExportfilename = new System.Windows.Forms.TextBox();
            this.labelRemainingTraceTitle = new System.Windows.Forms.Label();
            this.labelRemainingTrace = new System.Windows.Forms.Label();
            this.labelRemainingTitle = new System.Windows.Forms.Label();
            this.labelRemaining = new System.Windows.Forms.Label();
            this.labelRemainigIntervalTitle = new System.Windows.Forms.Label();
            this.labelRemainigInterval = new System.Windows.Forms.Label();
            this.tabStim = new System.Windows.Forms.TabControl();
            this.tabStep1 = new System.Windows.Forms.TabPage();
            this.CheckStep1Enable = new System.Windows.Forms.CheckBox();
            this.labelStep1F = new System.Windows.Forms.Label();
            this.comboStep1F = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanelTrainStep1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelUnit = new System.Windows.Forms.Label();
            this.comboBoxUnit = new System.Windows.Forms.ComboBox();
            this.labelPulse = new System.Windows.Forms.Label();
            this.comboBoxPulse = new System.Windows.Forms.ComboBox();
            this.labelDurationTrain = new System.Windows.Forms.Label();
            this.textBoxDurationTrain = new System.Windows.Forms.TextBox();
            this.labelIntensity = new System.Windows.Forms.Label();
            this.textBoxIntensity = new System.Windows.Forms.TextBox();
            this.labelPre = new System.Windows.Forms.Label();
            this.textBoxPre = new System.Windows.Forms.TextBox();
            this.labelPost = new System.Windows.Forms.Label();
            this.textBoxPost = new System.Windows.Forms.TextBox();
            this.labelUnits = new System.Windows.Forms.Label();
            this.textBoxUnits = new System.Windows.Forms.TextBox();
            this.buttonAddStep1 = new System.Windows.Forms.Button();
            this.buttonDeleteStep1 = new System.Windows.Forms.Button();
            this.buttonRepeatAll = new System.Windows.Forms.Button();
            this.labelAutoIncrement = new System.Windows.Forms.Label();
            this.textBoxAutoIncrement = new System.Windows.Forms.TextBox();
            this.buttonbyrep = new System.Windows.Forms.Button();
            this.buttonInAllUnits = new System.Windows.Forms.Button();
            this.labelChStep1 = new System.Windows.Forms.Label();
            this.buttonCh1step1 = new System.Windows.Forms.Button();
            this.buttonCh2step1 = new System.Windows.Forms.Button();
            this.buttonCh3step1 = new System.Windows.Forms.Button();
            this.buttonCh4step1 = new System.Windows.Forms.Button();
            this.buttonCh5step1 = new System.Windows.Forms.Button();
            this.buttonCh6step1 = new System.Windows.Forms.Button();
            this.buttonCh7step1 = new System.Windows.Forms.Button();
            this.buttonCh8step1 = new System.Windows.Forms.Button();
            this.buttonCh9step1 = new System.Windows.Forms.Button();
            this.buttonCh10step1 = new System.Windows.Forms.Button();
            this.buttonCh11step1 = new System.Windows.Forms.Button();
            this.buttonCh12step1 = new System.Windows.Forms.Button();
            this.buttonCh13step1 = new System.Windows.Forms.Button();
            this.buttonCh14step1 = new System.Windows.Forms.Button();
            this.buttonCh15step1 = new System.Windows.Forms.Button();
            this.buttonCh16step1 = new System.Windows.Forms.Button();
            this.tabStep2 = new System.Windows.Forms.TabPage();
            this.CheckStep2Enable = new System.Windows.Forms.CheckBox();
            this.labelStep2F = new System.Windows.Forms.Label();
            this.comboStep2F = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanelTrainStep2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.comboBoxUnit2 = new System.Windows.Forms.ComboBox();
            this.labelPulse2 = new System.Windows.Forms.Label();
            this.comboBoxPulse2 = new System.Windows.Forms.ComboBox();
            this.labelDurationTrain2 = new System.Windows.Forms.Label();
            this.textBoxDurationTrain2 = new System.Windows.Forms.TextBox();
            this.labelIntensity2 = new System.Windows.Forms.Label();
            this.textBoxIntensity2 = new System.Windows.Forms.TextBox();
            this.labelPre2 = new System.Windows.Forms.Label();
            this.textBoxPre2 = new System.Windows.Forms.TextBox();
            this.labelPost2 = new System.Windows.Forms.Label();
            this.textBoxPost2 = new System.Windows.Forms.TextBox();
            this.labelUnits2 = new System.Windows.Forms.Label();
            this.textBoxUnits2 = new System.Windows.Forms.TextBox();
            this.buttonAddStep2 = new System.Windows.Forms.Button();
            this.buttonDeleteStep2 = new System.Windows.Forms.Button();
            this.buttonRepeatAll2 = new System.Windows.Forms.Button();
            this.labelAutoIncrement2 = new System.Windows.Forms.Label();
            this.textBoxAutoIncrement2 = new System.Windows.Forms.TextBox();
            this.buttonbyrep2 = new System.Windows.Forms.Button();
            this.buttonInAllUnits2 = new System.Windows.Forms.Button();
            this.labelChStep2 = new System.Windows.Forms.Label();
            this.buttonCh1step2 = new System.Windows.Forms.Button();
            this.buttonCh2step2 = new System.Windows.Forms.Button();
            this.buttonCh3step2 = new System.Windows.Forms.Button();
            this.buttonCh4step2 = new System.Windows.Forms.Button();
            this.buttonCh5step2 = new System.Windows.Forms.Button();
            this.buttonCh6step2 = new System.Windows.Forms.Button();
            this.buttonCh7step2 = new System.Windows.Forms.Button();
            this.buttonCh8step2 = new System.Windows.Forms.Button();
            this.buttonCh9step2 = new System.Windows.Forms.Button();
            this.buttonCh10step2 = new System.Windows.Forms.Button();
            this.buttonCh11step2 = new System.Windows.Forms.Button();
            this.buttonCh12step2 = new System.Windows.Forms.Button();
            this.buttonCh13step2 = new System.Windows.Forms.Button();
            this.buttonCh14step2 = new System.Windows.Forms.Button();
            this.buttonCh15step2 = new System.Windows.Forms.Button();
            this.buttonCh16step2 = new System.Windows.Forms.Button();
            this.tabStepM = new System.Windows.Forms.TabPage();
            this.labelStepMF = new System.Windows.Forms.Label();
            this.comboMNL = new System.Windows.Forms.ComboBox();
            this.buttonMNL = new System.Windows.Forms.Button();
            this.labelUnitM = new System.Windows.Forms.Label();
            this.comboBoxUnitM = new System.Windows.Forms.ComboBox();
            this.labelPulseM = new System.Windows.Forms.Label();
            this.comboBoxPulseM = new System.Windows.Forms.ComboBox();
            this.labelDurationTrainM = new System.Windows.Forms.Label();
            this.textBoxDurationTrainM = new System.Windows.Forms.TextBox();
            this.labelIntensityM = new System.Windows.Forms.Label();
            this.textBoxIntensityM = new System.Windows.Forms.TextBox();
            this.labelPreM = new System.Windows.Forms.Label();
            this.textBoxPreM = new System.Windows.Forms.TextBox();
            this.labelPostM = new System.Windows.Forms.Label();
            this.textBoxPostM = new System.Windows.Forms.TextBox();
            this.labelUnitsM = new System.Windows.Forms.Label();
            this.textBoxUnitsM = new System.Windows.Forms.TextBox();
            this.buttonAddStepM = new System.Windows.Forms.Button();
            this.buttonDeleteStepM = new System.Windows.Forms.Button();
            this.labelAutoIncrementM = new System.Windows.Forms.Label();
            this.textBoxAutoIncrementM = new System.Windows.Forms.TextBox();
            this.buttonInAllUnitsM = new System.Windows.Forms.Button();
            this.labelChStepMNL = new System.Windows.Forms.Label();
            this.buttonCh1stepMNL = new System.Windows.Forms.Button();
            this.buttonCh2stepMNL = new System.Windows.Forms.Button();
            this.buttonCh3stepMNL = new System.Windows.Forms.Button();
            this.buttonCh4stepMNL = new System.Windows.Forms.Button();
            this.buttonCh5stepMNL = new System.Windows.Forms.Button();
            this.buttonCh6stepMNL = new System.Windows.Forms.Button();
            this.buttonCh7stepMNL = new System.Windows.Forms.Button();
            this.buttonCh8stepMNL = new System.Windows.Forms.Button();
            this.buttonCh9stepMNL = new System.Windows.Forms.Button();
            this.buttonCh10stepMNL = new System.Windows.Forms.Button();
            this.buttonCh11stepMNL = new System.Windows.Forms.Button();
            this.buttonCh12stepMNL = new System.Windows.Forms.Button();
            this.buttonCh13stepMNL = new System.Windows.Forms.Button();
            this.buttonCh14stepMNL = new System.Windows.Forms.Button();
            this.buttonCh15stepMNL = new System.Windows.Forms.Button();
            this.buttonCh16stepMNL = new System.Windows.Forms.Button();
            this.panelReplay = new System.Windows.Forms.Panel();
            this.toolStripButtonRec2 = new System.Windows.Forms.Button();
            this.toolStripButtonPlay2 = new System.Windows.Forms.Button();
            this.toolStripButtonPause2 = new System.Windows.Forms.Button();
            this.toolStripButtonStop2 = new System.Windows.Forms.Button();
            this.toolStripButtonBack2 = new System.Windows.Forms.Button();
            this.toolStripButtonNext2 = new System.Windows.Forms.Button();
            this.toolStripButtonSwitch2 = new System.Windows.Forms.Button();
            this.buttonFileOpen = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelTraceFrom = new System.Windows.Forms.Label();
            this.textBoxTraceFrom = new System.Windows.Forms.TextBox();
            this.labelTraceTo = new System.Windows.Forms.Label();
            this.textBoxTraceTo = new System.Windows.Forms.TextBox();
            this.labelTimeFrom = new System.Windows.Forms.Label();
            this.textBoxTimeFrom = new System.Windows.Forms.TextBox();
            this.labelTimeTo = new System.Windows.Forms.Label();
            this.textBoxTimeTo = new System.Windows.Forms.TextBox();
            this.labelChRep = new System.Windows.Forms.Label();
            this.buttonCh1rep = new System.Windows.Forms.Button();
            this.buttonCh2rep = new System.Windows.Forms.Button();
            this.buttonCh3rep = new System.Windows.Forms.Button();
            this.buttonCh4rep = new System.Windows.Forms.Button();
            this.buttonCh5rep = new System.Windows.Forms.Button();
            this.buttonCh6rep = new System.Windows.Forms.Button();
            this.buttonCh7rep = new System.Windows.Forms.Button();
            this.buttonCh8rep = new System.Windows.Forms.Button();
            this.buttonCh9rep = new System.Windows.Forms.Button();
            this.buttonCh10rep = new System.Windows.Forms.Button();
            this.buttonCh11rep = new System.Windows.Forms.Button();
            this.buttonCh12rep = new System.Windows.Forms.Button();
            this.buttonCh13rep = new System.Windows.Forms.Button();
            this.buttonCh14rep = new System.Windows.Forms.Button();
            this.buttonCh15rep = new System.Windows.Forms.Button();
            this.buttonCh16rep = new System.Windows.Forms.Button();
            this.labelHPFReplay = new System.Windows.Forms.Label();
            this.comboBoxHPFReplay = new System.Windows.Forms.ComboBox();
            this.labelLPFReplay = new System.Windows.Forms.Label();
            this.comboBoxLPFReplay = new System.Windows.Forms.ComboBox();
            this.labelDataFormatReplay = new System.Windows.Forms.Label();
            this.comboBoxDataFormatReplay = new System.Windows.Forms.ComboBox();
            this.labelExportDireReplay = new System.Windows.Forms.Label();
            this.textBoxExportDireReplay = new System.Windows.Forms.TextBox();
            this.buttonExportReplay = new System.Windows.Forms.Button();
            this.labelExportfilenameReplay = new System.Windows.Forms.Label();
            this.textBoxExportfilenameReplay = new System.Windows.Forms.TextBox();
            this.labelDelay = new System.Windows.Forms.Label();
            this.comboBoxDelay = new System.Windows.Forms.ComboBox();
            this.labelRemainingTraceRepTitle = new System.Windows.Forms.Label();
            this.labelRemainingTraceRep = new System.Windows.Forms.Label();
            this.labelRemainingRepTitle = new System.Windows.Forms.Label();
            this.labelRemainingRep = new System.Windows.Forms.Label();
            this.panelTimeLineDodai = new System.Windows.Forms.Panel();
            this.textBoxTimeLineXMax = new System.Windows.Forms.TextBox();
            this.textBoxTimeLineXMin = new System.Windows.Forms.TextBox();
            this.textBoxStimF1Ymax = new System.Windows.Forms.TextBox();
            this.textBoxStimF1Ymin = new System.Windows.Forms.TextBox();
            this.textBoxStimF2Ymax = new System.Windows.Forms.TextBox();
            this.textBoxStimF2Ymin = new System.Windows.Forms.TextBox();
            this.panelStimF1 = new System.Windows.Forms.Panel();
            this.panelStimF2 = new System.Windows.Forms.Panel();
            this.panelreplaychart = new System.Windows.Forms.Panel();
            this.pictureBoxTimeLine = new System.Windows.Forms.PictureBox();
            this.panelRawDataDodai = new System.Windows.Forms.Panel();
            this.panelRawData1 = new System.Windows.Forms.Panel();
            this.panelRawDataUpDodai = new System.Windows.Forms.Panel();
            this.textBoxRawYMax = new System.Windows.Forms.TextBox();
            this.textBoxRawYMin = new System.Windows.Forms.TextBox();
            this.textBoxRawXMax = new System.Windows.Forms.TextBox();
            this.textBoxRawXMin = new System.Windows.Forms.TextBox();
            this.panelRawDataUp = new System.Windows.Forms.Panel();
            this.pictureBoxRawData = new System.Windows.Forms.PictureBox();
            this.panelFreqDodai = new System.Windows.Forms.Panel();
            this.textBoxFreqYMax = new System.Windows.Forms.TextBox();
            this.textBoxFreqYMin = new System.Windows.Forms.TextBox();
            this.textBoxFreqXMax = new System.Windows.Forms.TextBox();
            this.textBoxFreqXMin = new System.Windows.Forms.TextBox();
            this.panelFreq = new System.Windows.Forms.Panel();
            this.pictureBoxFreq = new System.Windows.Forms.PictureBox();
            this.contextMenuRaw = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRawX = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX10 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX20 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX50 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX100 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX200 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX300 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX400 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawX500 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRawY = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawYAuto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY5000 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY2500 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY2000 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY500 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY250 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY100 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY50 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY25 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY10 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY5 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY2_5 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawY1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRawPref = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawPrefLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawPrefBack = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawPrefGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawPrefDefalt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemType = new System.Windows.Forms.ToolStripMenuItem();
            this.TypeMenuItemAB = new System.Windows.Forms.ToolStripMenuItem();
            this.TypeMenuItemC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopyImage16 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuRawUp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRawUpX = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpX01 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpX05 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpX1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpX3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpX5 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpX10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRawUpYAuto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpYAutoOn = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpYAutoOff = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRawUpYUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpYUnitμV = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpYUnitmV = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRawUpPref = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpPrefLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpPrefBack = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpPrefGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRawUpPrefDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopyImageRawData = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuFreq = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemFreqYAuto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqYAutoOn = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqYAutoOff = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFreqYUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqYUnitμV = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqYUnitmV = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFreqXUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqXaxisSec = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqXaxisMin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStepFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemStepFilter1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemStepFilter2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemStepFilterAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFreqPref = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqPrefLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqPrefBack = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFreqPrefGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPrefDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopyImage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopyData = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialogBack = new System.Windows.Forms.ColorDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panelWindowDodai.SuspendLayout();
            this.panelAcquisitionNew.SuspendLayout();
            this.tabStim.SuspendLayout();
            this.tabStep1.SuspendLayout();
            this.tableLayoutPanelTrainStep1.SuspendLayout();
            this.tabStep2.SuspendLayout();
            this.tableLayoutPanelTrainStep2.SuspendLayout();
            this.tabStepM.SuspendLayout();
            this.panelReplay.SuspendLayout();
            this.panelTimeLineDodai.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTimeLine)).BeginInit();
            this.panelRawDataDodai.SuspendLayout();
            this.panelRawDataUpDodai.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRawData)).BeginInit();
            this.panelFreqDodai.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFreq)).BeginInit();
            this.contextMenuRaw.SuspendLayout();
            this.contextMenuRawUp.SuspendLayout();
            this.contextMenuFreq.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelWindowDodai
            // 
            this.panelWindowDodai.Controls.Add(this.toolStripButtonMode);
            this.panelWindowDodai.Controls.Add(this.labelThreshold);
            this.panelWindowDodai.Controls.Add(this.textBoxThreshold);
            this.panelWindowDodai.Controls.Add(this.labelCursor1);
            this.panelWindowDodai.Controls.Add(this.textBoxEp1);
            this.panelWindowDodai.Controls.Add(this.labelCursor2);
            this.panelWindowDodai.Controls.Add(this.textBoxEp2);
            this.panelWindowDodai.Controls.Add(this.panelAcquisitionNew);
            this.panelWindowDodai.Controls.Add(this.panelReplay);
            this.panelWindowDodai.Controls.Add(this.panelTimeLineDodai);
            this.panelWindowDodai.Controls.Add(this.panelRawDataDodai);
            this.panelWindowDodai.Controls.Add(this.panelRawDataUpDodai);
            this.panelWindowDodai.Controls.Add(this.panelFreqDodai);
            this.panelWindowDodai.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWindowDodai.Location = new System.Drawing.Point(0, 0);
            this.panelWindowDodai.Name = "panelWindowDodai";
            this.panelWindowDodai.Size = new System.Drawing.Size(1450, 830);
            this.panelWindowDodai.TabIndex = 0;
            // 
            // toolStripButtonMode
            // 
            this.toolStripButtonMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.toolStripButtonMode.Location = new System.Drawing.Point(255, 803);
            this.toolStripButtonMode.Name = "toolStripButtonMode";
            this.toolStripButtonMode.Size = new System.Drawing.Size(75, 24);
            this.toolStripButtonMode.TabIndex = 0;
            this.toolStripButtonMode.Text = "Spike";
            this.toolStripButtonMode.UseVisualStyleBackColor = true;
            this.toolStripButtonMode.Click += new System.EventHandler(this.toolStripButtonMode_Click);
            // 
            // labelThreshold
            // 
            this.labelThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelThreshold.AutoSize = true;
            this.labelThreshold.Location = new System.Drawing.Point(340, 808);
            this.labelThreshold.Name = "labelThreshold";
            this.labelThreshold.Size = new System.Drawing.Size(54, 13);
            this.labelThreshold.TabIndex = 1;
            this.labelThreshold.Text = "Threshold";
            // 
            // textBoxThreshold
            // 
            this.textBoxThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxThreshold.Location = new System.Drawing.Point(420, 805);
            this.textBoxThreshold.Name = "textBoxThreshold";
            this.textBoxThreshold.Size = new System.Drawing.Size(70, 20);
            this.textBoxThreshold.TabIndex = 2;
            this.textBoxThreshold.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxThreshold_KeyDown);
            // 
            // labelCursor1
            // 
            this.labelCursor1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCursor1.AutoSize = true;
            this.labelCursor1.Location = new System.Drawing.Point(340, 808);
            this.labelCursor1.Name = "labelCursor1";
            this.labelCursor1.Size = new System.Drawing.Size(70, 13);
            this.labelCursor1.TabIndex = 3;
            this.labelCursor1.Text = "EP cursor 1";
            this.labelCursor1.Visible = false;
            // 
            // textBoxEp1
            // 
            this.textBoxEp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxEp1.Location = new System.Drawing.Point(420, 805);
            this.textBoxEp1.Name = "textBoxEp1";
            this.textBoxEp1.Size = new System.Drawing.Size(70, 20);
            this.textBoxEp1.TabIndex = 4;
            this.textBoxEp1.Visible = false;
            this.textBoxEp1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEp1_KeyDown);
            // 
            // labelCursor2
            // 
            this.labelCursor2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCursor2.AutoSize = true;
            this.labelCursor2.Location = new System.Drawing.Point(500, 808);
            this.labelCursor2.Name = "labelCursor2";
            this.labelCursor2.Size = new System.Drawing.Size(70, 13);
            this.labelCursor2.TabIndex = 5;
            this.labelCursor2.Text = "EP cursor 2";
            this.labelCursor2.Visible = false;
            // 
            // textBoxEp2
            // 
            this.textBoxEp2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxEp2.Location = new System.Drawing.Point(580, 805);
            this.textBoxEp2.Name = "textBoxEp2";
            this.textBoxEp2.Size = new System.Drawing.Size(70, 20);
            this.textBoxEp2.TabIndex = 6;
            this.textBoxEp2.Visible = false;
            // 
            // panelAcquisitionNew
            // 
            this.panelAcquisitionNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelAcquisitionNew.Controls.Add(this.toolStripButtonRec);
            this.panelAcquisitionNew.Controls.Add(this.toolStripButtonPlay);
            this.panelAcquisitionNew.Controls.Add(this.toolStripButtonPause);
            this.panelAcquisitionNew.Controls.Add(this.toolStripButtonStop);
            this.panelAcquisitionNew.Controls.Add(this.toolStripButtonBack);
            this.panelAcquisitionNew.Controls.Add(this.toolStripButtonNext);
            this.panelAcquisitionNew.Controls.Add(this.toolStripButtonSwitch);
            this.panelAcquisitionNew.Controls.Add(this.labelEasySettings);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxEasySettings);
            this.panelAcquisitionNew.Controls.Add(this.labelInputRange);
            this.panelAcquisitionNew.Controls.Add(this.comboInputRange);
            this.panelAcquisitionNew.Controls.Add(this.labelTrace);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxTrace);
            this.panelAcquisitionNew.Controls.Add(this.labelTraceTime);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxHours);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxMin);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxSec);
            this.panelAcquisitionNew.Controls.Add(this.labelInterval);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxInHours);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxInMin);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxInSec);
            this.panelAcquisitionNew.Controls.Add(this.labelHPF);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxHPF);
            this.panelAcquisitionNew.Controls.Add(this.labelLPF);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxLPF);
            this.panelAcquisitionNew.Controls.Add(this.labelDataFormat);
            this.panelAcquisitionNew.Controls.Add(this.comboBoxDataFormat);
            this.panelAcquisitionNew.Controls.Add(this.labelExportDire);
            this.panelAcquisitionNew.Controls.Add(this.textBoxExportDire);
            this.panelAcquisitionNew.Controls.Add(this.buttonExport);
            this.panelAcquisitionNew.Controls.Add(this.labelExportfilename);
            this.panelAcquisitionNew.Controls.Add(this.textBoxExportfilename);
            this.panelAcquisitionNew.Controls.Add(this.labelRemainingTraceTitle);
            this.panelAcquisitionNew.Controls.Add(this.labelRemainingTrace);
            this.panelAcquisitionNew.Controls.Add(this.labelRemainingTitle);
            this.panelAcquisitionNew.Controls.Add(this.labelRemaining);
            this.panelAcquisitionNew.Controls.Add(this.labelRemainigIntervalTitle);
            this.panelAcquisitionNew.Controls.Add(this.labelRemainigInterval);
            this.panelAcquisitionNew.Controls.Add(this.tabStim);
            this.panelAcquisitionNew.Location = new System.Drawing.Point(0, 0);
            this.panelAcquisitionNew.Name = "panelAcquisitionNew";
            this.panelAcquisitionNew.Size = new System.Drawing.Size(250, 830);
            this.panelAcquisitionNew.TabIndex = 7;
            // 
            // toolStripButtonRec
            // 
            this.toolStripButtonRec.Location = new System.Drawing.Point(3, 3);
            this.toolStripButtonRec.Name = "toolStripButtonRec";
            this.toolStripButtonRec.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonRec.TabIndex = 0;
            this.toolStripButtonRec.Text = "Rec";
            this.toolStripButtonRec.UseVisualStyleBackColor = true;
            this.toolStripButtonRec.Click += new System.EventHandler(this.toolStripButtonRec_Click);
            // 
            // toolStripButtonPlay
            // 
            this.toolStripButtonPlay.Location = new System.Drawing.Point(63, 3);
            this.toolStripButtonPlay.Name = "toolStripButtonPlay";
            this.toolStripButtonPlay.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonPlay.TabIndex = 1;
            this.toolStripButtonPlay.Text = "Play";
            this.toolStripButtonPlay.UseVisualStyleBackColor = true;
            this.toolStripButtonPlay.Click += new System.EventHandler(this.toolStripButtonPlay_Click);
            // 
            // toolStripButtonPause
            // 
            this.toolStripButtonPause.Location = new System.Drawing.Point(123, 3);
            this.toolStripButtonPause.Name = "toolStripButtonPause";
            this.toolStripButtonPause.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonPause.TabIndex = 2;
            this.toolStripButtonPause.Text = "Pause";
            this.toolStripButtonPause.UseVisualStyleBackColor = true;
            this.toolStripButtonPause.Click += new System.EventHandler(this.toolStripButtonPause_Click);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.Location = new System.Drawing.Point(183, 3);
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonStop.TabIndex = 3;
            this.toolStripButtonStop.Text = "Stop";
            this.toolStripButtonStop.UseVisualStyleBackColor = true;
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripButtonBack
            // 
            this.toolStripButtonBack.Location = new System.Drawing.Point(3, 31);
            this.toolStripButtonBack.Name = "toolStripButtonBack";
            this.toolStripButtonBack.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonBack.TabIndex = 4;
            this.toolStripButtonBack.Text = "<<";
            this.toolStripButtonBack.UseVisualStyleBackColor = true;
            this.toolStripButtonBack.Click += new System.EventHandler(this.toolStripButtonBack_Click);
            // 
            // toolStripButtonNext
            // 
            this.toolStripButtonNext.Location = new System.Drawing.Point(63, 31);
            this.toolStripButtonNext.Name = "toolStripButtonNext";
            this.toolStripButtonNext.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonNext.TabIndex = 5;
            this.toolStripButtonNext.Text = ">>";
            this.toolStripButtonNext.UseVisualStyleBackColor = true;
            this.toolStripButtonNext.Click += new System.EventHandler(this.toolStripButtonNext_Click);
            // 
            // toolStripButtonSwitch
            // 
            this.toolStripButtonSwitch.Location = new System.Drawing.Point(123, 31);
            this.toolStripButtonSwitch.Name = "toolStripButtonSwitch";
            this.toolStripButtonSwitch.Size = new System.Drawing.Size(118, 26);
            this.toolStripButtonSwitch.TabIndex = 6;
            this.toolStripButtonSwitch.Text = "Replay";
            this.toolStripButtonSwitch.UseVisualStyleBackColor = true;
            this.toolStripButtonSwitch.Click += new System.EventHandler(this.toolStripButtonSwitch_Click);
            // 
            // labelEasySettings
            // 
            this.labelEasySettings.AutoSize = true;
            this.labelEasySettings.Location = new System.Drawing.Point(3, 66);
            this.labelEasySettings.Name = "labelEasySettings";
            this.labelEasySettings.Size = new System.Drawing.Size(36, 13);
            this.labelEasySettings.TabIndex = 7;
            this.labelEasySettings.Text = "Preset";
            // 
            // comboBoxEasySettings
            // 
            this.comboBoxEasySettings.FormattingEnabled = true;
            this.comboBoxEasySettings.Items.AddRange(new object[] {
            "Custom",
            "EP - baseline",
            "EP - culture",
            "EP - IO curve",
            "ERP",
            "LTP - HFS",
            "LTP - TBS",
            "Spontaneous",
            "Straight pacing"});
            this.comboBoxEasySettings.Location = new System.Drawing.Point(95, 62);
            this.comboBoxEasySettings.Name = "comboBoxEasySettings";
            this.comboBoxEasySettings.Size = new System.Drawing.Size(150, 21);
            this.comboBoxEasySettings.TabIndex = 8;
            this.comboBoxEasySettings.SelectedIndexChanged += new System.EventHandler(this.comboBoxEasySettings_SelectedIndexChanged);
            // 
            // labelInputRange
            // 
            this.labelInputRange.AutoSize = true;
            this.labelInputRange.Location = new System.Drawing.Point(3, 92);
            this.labelInputRange.Name = "labelInputRange";
            this.labelInputRange.Size = new System.Drawing.Size(96, 13);
            this.labelInputRange.TabIndex = 9;
            this.labelInputRange.Text = "Input range (μV)";
            // 
            // comboInputRange
            // 
            this.comboInputRange.FormattingEnabled = true;
            this.comboInputRange.Items.AddRange(new object[] {
            "1000",
            "2000",
            "5000",
            "10000"});
            this.comboInputRange.Location = new System.Drawing.Point(145, 88);
            this.comboInputRange.Name = "comboInputRange";
            this.comboInputRange.Size = new System.Drawing.Size(100, 21);
            this.comboInputRange.TabIndex = 10;
            // 
            // labelTrace
            // 
            this.labelTrace.AutoSize = true;
            this.labelTrace.Location = new System.Drawing.Point(3, 118);
            this.labelTrace.Name = "labelTrace";
            this.labelTrace.Size = new System.Drawing.Size(36, 13);
            this.labelTrace.TabIndex = 11;
            this.labelTrace.Text = "Traces";
            // 
            // comboBoxTrace
            // 
            this.comboBoxTrace.FormattingEnabled = true;
            this.comboBoxTrace.Items.AddRange(new object[] {
            "1",
            "10",
            "90",
            "100",
            "1000"});
            this.comboBoxTrace.Location = new System.Drawing.Point(145, 114);
            this.comboBoxTrace.Name = "comboBoxTrace";
            this.comboBoxTrace.Size = new System.Drawing.Size(100, 21);
            this.comboBoxTrace.TabIndex = 12;
            this.comboBoxTrace.TextChanged += new System.EventHandler(this.comboBoxTrace_TextChanged);
            this.comboBoxTrace.Click += new System.EventHandler(this.ComboBoxTextInputChange_Click);
            this.comboBoxTrace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEnter_KeyDown);
            // 
            // labelTraceTime
            // 
            this.labelTraceTime.AutoSize = true;
            this.labelTraceTime.Location = new System.Drawing.Point(3, 144);
            this.labelTraceTime.Name = "labelTraceTime";
            this.labelTraceTime.Size = new System.Drawing.Size(108, 13);
            this.labelTraceTime.TabIndex = 13;
            this.labelTraceTime.Text = "Trace time (h:m:s)";
            // 
            // comboBoxHours
            // 
            this.comboBoxHours.FormattingEnabled = true;
            this.comboBoxHours.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this.comboBoxHours.Location = new System.Drawing.Point(112, 140);
            this.comboBoxHours.Name = "comboBoxHours";
            this.comboBoxHours.Size = new System.Drawing.Size(42, 21);
            this.comboBoxHours.TabIndex = 14;
            this.comboBoxHours.TextChanged += new System.EventHandler(this.comboBoxTime_TextChanged);
            this.comboBoxHours.Click += new System.EventHandler(this.ComboBoxTextInputChange_Click);
            this.comboBoxHours.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEnter_KeyDown);
            // 
            // comboBoxMin
            // 
            this.comboBoxMin.FormattingEnabled = true;
            this.comboBoxMin.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.comboBoxMin.Location = new System.Drawing.Point(157, 140);
            this.comboBoxMin.Name = "comboBoxMin";
            this.comboBoxMin.Size = new System.Drawing.Size(42, 21);
            this.comboBoxMin.TabIndex = 15;
            this.comboBoxMin.TextChanged += new System.EventHandler(this.comboBoxTime_TextChanged);
            this.comboBoxMin.Click += new System.EventHandler(this.ComboBoxTextInputChange_Click);
            this.comboBoxMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEnter_KeyDown);
            // 
            // comboBoxSec
            // 
            this.comboBoxSec.FormattingEnabled = true;
            this.comboBoxSec.Items.AddRange(new object[] {
            "0",
            "0.1",
            "0.5",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.comboBoxSec.Location = new System.Drawing.Point(202, 140);
            this.comboBoxSec.Name = "comboBoxSec";
            this.comboBoxSec.Size = new System.Drawing.Size(43, 21);
            this.comboBoxSec.TabIndex = 16;
            this.comboBoxSec.TextChanged += new System.EventHandler(this.comboBoxTimeSec_TextChanged);
            this.comboBoxSec.Click += new System.EventHandler(this.ComboBoxTextInputChange_Click);
            this.comboBoxSec.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEnter_KeyDown);
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(3, 170);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(96, 13);
            this.labelInterval.TabIndex = 17;
            this.labelInterval.Text = "Interval (h:m:s)";
            // 
            // comboBoxInHours
            // 
            this.comboBoxInHours.FormattingEnabled = true;
            this.comboBoxInHours.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this.comboBoxInHours.Location = new System.Drawing.Point(112, 166);
            this.comboBoxInHours.Name = "comboBoxInHours";
            this.comboBoxInHours.Size = new System.Drawing.Size(42, 21);
            this.comboBoxInHours.TabIndex = 18;
            this.comboBoxInHours.TextChanged += new System.EventHandler(this.comboBoxTime_TextChanged);
            this.comboBoxInHours.Click += new System.EventHandler(this.ComboBoxTextInputChange_Click);
            this.comboBoxInHours.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEnter_KeyDown);
            // 
            // comboBoxInMin
            // 
            this.comboBoxInMin.FormattingEnabled = true;
            this.comboBoxInMin.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.comboBoxInMin.Location = new System.Drawing.Point(157, 166);
            this.comboBoxInMin.Name = "comboBoxInMin";
            this.comboBoxInMin.Size = new System.Drawing.Size(42, 21);
            this.comboBoxInMin.TabIndex = 19;
            this.comboBoxInMin.TextChanged += new System.EventHandler(this.comboBoxTime_TextChanged);
            this.comboBoxInMin.Click += new System.EventHandler(this.ComboBoxTextInputChange_Click);
            this.comboBoxInMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEnter_KeyDown);
            // 
            // comboBoxInSec
            // 
            this.comboBoxInSec.FormattingEnabled = true;
            this.comboBoxInSec.Items.AddRange(new object[] {
            "0",
            "0.1",
            "0.5",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.comboBoxInSec.Location = new System.Drawing.Point(202, 166);
            this.comboBoxInSec.Name = "comboBoxInSec";
            this.comboBoxInSec.Size = new System.Drawing.Size(43, 21);
            this.comboBoxInSec.TabIndex = 20;
            this.comboBoxInSec.TextChanged += new System.EventHandler(this.comboBoxTimeSec_TextChanged);
            this.comboBoxInSec.Click += new System.EventHandler(this.ComboBoxTextInputChange_Click);
            this.comboBoxInSec.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEnter_KeyDown);
            // 
            // labelHPF
            // 
            this.labelHPF.AutoSize = true;
            this.labelHPF.Location = new System.Drawing.Point(3, 196);
            this.labelHPF.Name = "labelHPF";
            this.labelHPF.Size = new System.Drawing.Size(84, 13);
            this.labelHPF.TabIndex = 21;
            this.labelHPF.Text = "High pass (Hz)";
            // 
            // comboBoxHPF
            // 
            this.comboBoxHPF.FormattingEnabled = true;
            this.comboBoxHPF.Items.AddRange(new object[] {
            "None",
            "0.1",
            "1",
            "10",
            "100",
            "300"});
            this.comboBoxHPF.Location = new System.Drawing.Point(145, 192);
            this.comboBoxHPF.Name = "comboBoxHPF";
            this.comboBoxHPF.Size = new System.Drawing.Size(100, 21);
            this.comboBoxHPF.TabIndex = 22;
            // 
            // labelLPF
            // 
            this.labelLPF.AutoSize = true;
            this.labelLPF.Location = new System.Drawing.Point(3, 222);
            this.labelLPF.Name = "labelLPF";
            this.labelLPF.Size = new System.Drawing.Size(78, 13);
            this.labelLPF.TabIndex = 23;
            this.labelLPF.Text = "Low pass (Hz)";
            // 
            // comboBoxLPF
            // 
            this.comboBoxLPF.FormattingEnabled = true;
            this.comboBoxLPF.Items.AddRange(new object[] {
            "None",
            "100",
            "300",
            "1000",
            "3000",
            "5000",
            "10000"});
            this.comboBoxLPF.Location = new System.Drawing.Point(145, 218);
            this.comboBoxLPF.Name = "comboBoxLPF";
            this.comboBoxLPF.Size = new System.Drawing.Size(100, 21);
            this.comboBoxLPF.TabIndex = 24;
            // 
            // labelDataFormat
            // 
            this.labelDataFormat.AutoSize = true;
            this.labelDataFormat.Location = new System.Drawing.Point(3, 248);
            this.labelDataFormat.Name = "labelDataFormat";
            this.labelDataFormat.Size = new System.Drawing.Size(66, 13);
            this.labelDataFormat.TabIndex = 25;
            this.labelDataFormat.Text = "Data format";
            // 
            // comboBoxDataFormat
            // 
            this.comboBoxDataFormat.FormattingEnabled = true;
            this.comboBoxDataFormat.Items.AddRange(new object[] {
            "Entry (16 bit)"});
            this.comboBoxDataFormat.Location = new System.Drawing.Point(110, 244);
            this.comboBoxDataFormat.Name = "comboBoxDataFormat";
            this.comboBoxDataFormat.Size = new System.Drawing.Size(135, 21);
            this.comboBoxDataFormat.TabIndex = 26;
            // 
            // labelExportDire
            // 
            this.labelExportDire.AutoSize = true;
            this.labelExportDire.Location = new System.Drawing.Point(3, 274);
            this.labelExportDire.Name = "labelExportDire";
            this.labelExportDire.Size = new System.Drawing.Size(36, 13);
            this.labelExportDire.TabIndex = 27;
            this.labelExportDire.Text = "Folder";
            // 
            // textBoxExportDire
            // 
            this.textBoxExportDire.Location = new System.Drawing.Point(60, 270);
            this.textBoxExportDire.Name = "textBoxExportDire";
            this.textBoxExportDire.Size = new System.Drawing.Size(155, 20);
            this.textBoxExportDire.TabIndex = 28;
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(218, 269);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(27, 22);
            this.buttonExport.TabIndex = 29;
            this.buttonExport.Text = "...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // labelExportfilename
            // 
            this.labelExportfilename.AutoSize = true;
            this.labelExportfilename.Location = new System.Drawing.Point(3, 300);
            this.labelExportfilename.Name = "labelExportfilename";
            this.labelExportfilename.Size = new System.Drawing.Size(54, 13);
            this.labelExportfilename.TabIndex = 30;
            this.labelExportfilename.Text = "File name";
            // 
            // textBoxExportfilename
            // 
            this.textBoxExportfilename.Location = new System.Drawing.Point(75, 296);
            this.textBoxExportfilename.Name = "textBoxExportfilename";
            this.textBoxExportfilename.Size = new System.Drawing.Size(170, 20);
            this.textBoxExportfilename.TabIndex = 31;
            // 
            // labelRemainingTraceTitle
            // 
            this.labelRemainingTraceTitle.AutoSize = true;
            this.labelRemainingTraceTitle.Location = new System.Drawing.Point(3, 326);
            this.labelRemainingTraceTitle.Name = "labelRemainingTraceTitle";
            this.labelRemainingTraceTitle.Size = new System.Drawing.Size(30, 13);
            this.labelRemainingTraceTitle.TabIndex = 32;
            this.labelRemainingTraceTitle.Text = "Trace";
            // 
            // labelRemainingTrace
            // 
            this.labelRemainingTrace.AutoSize = true;
            this.labelRemainingTrace.Location = new System.Drawing.Point(45, 326);
            this.labelRemainingTrace.Name = "labelRemainingTrace";
            this.labelRemainingTrace.Size = new System.Drawing.Size(10, 13);
            this.labelRemainingTrace.TabIndex = 33;
            this.labelRemainingTrace.Text = "";
            // 
            // labelRemainingTitle
            // 
            this.labelRemainingTitle.AutoSize = true;
            this.labelRemainingTitle.Location = new System.Drawing.Point(110, 326);
            this.labelRemainingTitle.Name = "labelRemainingTitle";
            this.labelRemainingTitle.Size = new System.Drawing.Size(54, 13);
            this.labelRemainingTitle.TabIndex = 34;
            this.labelRemainingTitle.Text = "Remaining";
            // 
            // labelRemaining
            // 
            this.labelRemaining.AutoSize = true;
            this.labelRemaining.Location = new System.Drawing.Point(175, 326);
            this.labelRemaining.Name = "labelRemaining";
            this.labelRemaining.Size = new System.Drawing.Size(10, 13);
            this.labelRemaining.TabIndex = 35;
            this.labelRemaining.Text = "";
            // 
            // labelRemainigIntervalTitle
            // 
            this.labelRemainigIntervalTitle.AutoSize = true;
            this.labelRemainigIntervalTitle.Location = new System.Drawing.Point(3, 346);
            this.labelRemainigIntervalTitle.Name = "labelRemainigIntervalTitle";
            this.labelRemainigIntervalTitle.Size = new System.Drawing.Size(108, 13);
            this.labelRemainigIntervalTitle.TabIndex = 36;
            this.labelRemainigIntervalTitle.Text = "Interval remaining";
            // 
            // labelRemainigInterval
            // 
            this.labelRemainigInterval.AutoSize = true;
            this.labelRemainigInterval.Location = new System.Drawing.Point(120, 346);
            this.labelRemainigInterval.Name = "labelRemainigInterval";
            this.labelRemainigInterval.Size = new System.Drawing.Size(10, 13);
            this.labelRemainigInterval.TabIndex = 37;
            this.labelRemainigInterval.Text = "";
            // 
            // tabStim
            // 
            this.tabStim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tabStim.Controls.Add(this.tabStep1);
            this.tabStim.Controls.Add(this.tabStep2);
            this.tabStim.Controls.Add(this.tabStepM);
            this.tabStim.Location = new System.Drawing.Point(0, 366);
            this.tabStim.Name = "tabStim";
            this.tabStim.SelectedIndex = 0;
            this.tabStim.Size = new System.Drawing.Size(250, 462);
            this.tabStim.TabIndex = 38;
            this.tabStim.SelectedIndexChanged += new System.EventHandler(this.tabStim_SelectedIndexChanged_1);
            // 
            // tabStep1
            // 
            this.tabStep1.Controls.Add(this.CheckStep1Enable);
            this.tabStep1.Controls.Add(this.labelStep1F);
            this.tabStep1.Controls.Add(this.comboStep1F);
            this.tabStep1.Controls.Add(this.tableLayoutPanelTrainStep1);
            this.tabStep1.Controls.Add(this.buttonAddStep1);
            this.tabStep1.Controls.Add(this.buttonDeleteStep1);
            this.tabStep1.Controls.Add(this.buttonRepeatAll);
            this.tabStep1.Controls.Add(this.labelAutoIncrement);
            this.tabStep1.Controls.Add(this.textBoxAutoIncrement);
            this.tabStep1.Controls.Add(this.buttonbyrep);
            this.tabStep1.Controls.Add(this.buttonInAllUnits);
            this.tabStep1.Controls.Add(this.labelChStep1);
            this.tabStep1.Controls.Add(this.buttonCh1step1);
            this.tabStep1.Controls.Add(this.buttonCh2step1);
            this.tabStep1.Controls.Add(this.buttonCh3step1);
            this.tabStep1.Controls.Add(this.buttonCh4step1);
            this.tabStep1.Controls.Add(this.buttonCh5step1);
            this.tabStep1.Controls.Add(this.buttonCh6step1);
            this.tabStep1.Controls.Add(this.buttonCh7step1);
            this.tabStep1.Controls.Add(this.buttonCh8step1);
            this.tabStep1.Controls.Add(this.buttonCh9step1);
            this.tabStep1.Controls.Add(this.buttonCh10step1);
            this.tabStep1.Controls.Add(this.buttonCh11step1);
            this.tabStep1.Controls.Add(this.buttonCh12step1);
            this.tabStep1.Controls.Add(this.buttonCh13step1);
            this.tabStep1.Controls.Add(this.buttonCh14step1);
            this.tabStep1.Controls.Add(this.buttonCh15step1);
            this.tabStep1.Controls.Add(this.buttonCh16step1);
            this.tabStep1.Location = new System.Drawing.Point(4, 22);
            this.tabStep1.Name = "tabStep1";
            this.tabStep1.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep1.Size = new System.Drawing.Size(242, 436);
            this.tabStep1.TabIndex = 0;
            this.tabStep1.Text = "Step 1";
            this.tabStep1.UseVisualStyleBackColor = true;
            // 
            // CheckStep1Enable
            // 
            this.CheckStep1Enable.AutoSize = true;
            this.CheckStep1Enable.Location = new System.Drawing.Point(5, 6);
            this.CheckStep1Enable.Name = "CheckStep1Enable";
            this.CheckStep1Enable.Size = new System.Drawing.Size(80, 17);
            this.CheckStep1Enable.TabIndex = 0;
            this.CheckStep1Enable.Text = "Use Step 1";
            this.CheckStep1Enable.UseVisualStyleBackColor = true;
            this.CheckStep1Enable.CheckedChanged += new System.EventHandler(this.CheckStep1Enable_CheckedChanged);
            // 
            // labelStep1F
            // 
            this.labelStep1F.AutoSize = true;
            this.labelStep1F.Location = new System.Drawing.Point(110, 8);
            this.labelStep1F.Name = "labelStep1F";
            this.labelStep1F.Size = new System.Drawing.Size(36, 13);
            this.labelStep1F.TabIndex = 1;
            this.labelStep1F.Text = "Output";
            // 
            // comboStep1F
            // 
            this.comboStep1F.FormattingEnabled = true;
            this.comboStep1F.Items.AddRange(new object[] {
            "S1",
            "S2"});
            this.comboStep1F.Location = new System.Drawing.Point(165, 4);
            this.comboStep1F.Name = "comboStep1F";
            this.comboStep1F.Size = new System.Drawing.Size(70, 21);
            this.comboStep1F.TabIndex = 2;
            this.comboStep1F.SelectedIndexChanged += new System.EventHandler(this.comboStep1F_SelectedIndexChanged);
            // 
            // tableLayoutPanelTrainStep1
            // 
            this.tableLayoutPanelTrainStep1.ColumnCount = 2;
            this.tableLayoutPanelTrainStep1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanelTrainStep1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelTrainStep1.Controls.Add(this.labelUnit, 0, 0);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.comboBoxUnit, 1, 0);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.labelPulse, 0, 1);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.comboBoxPulse, 1, 1);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.labelDurationTrain, 0, 2);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.textBoxDurationTrain, 1, 2);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.labelIntensity, 0, 3);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.textBoxIntensity, 1, 3);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.labelPre, 0, 4);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.textBoxPre, 1, 4);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.labelPost, 0, 5);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.textBoxPost, 1, 5);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.labelUnits, 0, 6);
            this.tableLayoutPanelTrainStep1.Controls.Add(this.textBoxUnits, 1, 6);
            this.tableLayoutPanelTrainStep1.Location = new System.Drawing.Point(3, 30);
            this.tableLayoutPanelTrainStep1.Name = "tableLayoutPanelTrainStep1";
            this.tableLayoutPanelTrainStep1.RowCount = 7;
            this.tableLayoutPanelTrainStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep1.Size = new System.Drawing.Size(236, 171);
            this.tableLayoutPanelTrainStep1.TabIndex = 3;
            // 
            // labelUnit
            // 
            this.labelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUnit.Location = new System.Drawing.Point(3, 0);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(104, 24);
            this.labelUnit.TabIndex = 0;
            this.labelUnit.Text = "Unit";
            this.labelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxUnit
            // 
            this.comboBoxUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxUnit.FormattingEnabled = true;
            this.comboBoxUnit.Items.AddRange(new object[] {
            "0"});
            this.comboBoxUnit.Location = new System.Drawing.Point(113, 2);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new System.Drawing.Size(120, 21);
            this.comboBoxUnit.TabIndex = 1;
            this.comboBoxUnit.Text = "0";
            this.comboBoxUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit_SelectedIndexChanged);
            // 
            // labelPulse
            // 
            this.labelPulse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPulse.Location = new System.Drawing.Point(3, 24);
            this.labelPulse.Name = "labelPulse";
            this.labelPulse.Size = new System.Drawing.Size(104, 24);
            this.labelPulse.TabIndex = 2;
            this.labelPulse.Text = "Pulse";
            this.labelPulse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxPulse
            // 
            this.comboBoxPulse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxPulse.FormattingEnabled = true;
            this.comboBoxPulse.Items.AddRange(new object[] {
            "Biphasic",
            "Monophasic"});
            this.comboBoxPulse.Location = new System.Drawing.Point(113, 26);
            this.comboBoxPulse.Name = "comboBoxPulse";
            this.comboBoxPulse.Size = new System.Drawing.Size(120, 21);
            this.comboBoxPulse.TabIndex = 3;
            this.comboBoxPulse.Text = "Biphasic";
            // 
            // labelDurationTrain
            // 
            this.labelDurationTrain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDurationTrain.Location = new System.Drawing.Point(3, 48);
            this.labelDurationTrain.Name = "labelDurationTrain";
            this.labelDurationTrain.Size = new System.Drawing.Size(104, 24);
            this.labelDurationTrain.TabIndex = 4;
            this.labelDurationTrain.Text = "Duration (ms)";
            this.labelDurationTrain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDurationTrain
            // 
            this.textBoxDurationTrain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDurationTrain.Location = new System.Drawing.Point(113, 50);
            this.textBoxDurationTrain.Name = "textBoxDurationTrain";
            this.textBoxDurationTrain.Size = new System.Drawing.Size(120, 20);
            this.textBoxDurationTrain.TabIndex = 5;
            this.textBoxDurationTrain.Text = "0.1";
            this.textBoxDurationTrain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain_KeyDown);
            // 
            // labelIntensity
            // 
            this.labelIntensity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIntensity.Location = new System.Drawing.Point(3, 72);
            this.labelIntensity.Name = "labelIntensity";
            this.labelIntensity.Size = new System.Drawing.Size(104, 24);
            this.labelIntensity.TabIndex = 6;
            this.labelIntensity.Text = "Intensity";
            this.labelIntensity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxIntensity
            // 
            this.textBoxIntensity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxIntensity.Location = new System.Drawing.Point(113, 74);
            this.textBoxIntensity.Name = "textBoxIntensity";
            this.textBoxIntensity.Size = new System.Drawing.Size(120, 20);
            this.textBoxIntensity.TabIndex = 7;
            this.textBoxIntensity.Text = "-10";
            this.textBoxIntensity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain_KeyDown);
            // 
            // labelPre
            // 
            this.labelPre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPre.Location = new System.Drawing.Point(3, 96);
            this.labelPre.Name = "labelPre";
            this.labelPre.Size = new System.Drawing.Size(104, 24);
            this.labelPre.TabIndex = 8;
            this.labelPre.Text = "Pre (ms)";
            this.labelPre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPre
            // 
            this.textBoxPre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPre.Location = new System.Drawing.Point(113, 98);
            this.textBoxPre.Name = "textBoxPre";
            this.textBoxPre.Size = new System.Drawing.Size(120, 20);
            this.textBoxPre.TabIndex = 9;
            this.textBoxPre.Text = "0";
            this.textBoxPre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain_KeyDown);
            // 
            // labelPost
            // 
            this.labelPost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPost.Location = new System.Drawing.Point(3, 120);
            this.labelPost.Name = "labelPost";
            this.labelPost.Size = new System.Drawing.Size(104, 24);
            this.labelPost.TabIndex = 10;
            this.labelPost.Text = "Post (ms)";
            this.labelPost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPost
            // 
            this.textBoxPost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPost.Location = new System.Drawing.Point(113, 122);
            this.textBoxPost.Name = "textBoxPost";
            this.textBoxPost.Size = new System.Drawing.Size(120, 20);
            this.textBoxPost.TabIndex = 11;
            this.textBoxPost.Text = "99.9";
            this.textBoxPost.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain_KeyDown);
            // 
            // labelUnits
            // 
            this.labelUnits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUnits.Location = new System.Drawing.Point(3, 144);
            this.labelUnits.Name = "labelUnits";
            this.labelUnits.Size = new System.Drawing.Size(104, 24);
            this.labelUnits.TabIndex = 12;
            this.labelUnits.Text = "Add units";
            this.labelUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxUnits
            // 
            this.textBoxUnits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxUnits.Location = new System.Drawing.Point(113, 146);
            this.textBoxUnits.Name = "textBoxUnits";
            this.textBoxUnits.Size = new System.Drawing.Size(120, 20);
            this.textBoxUnits.TabIndex = 13;
            this.textBoxUnits.Text = "1";
            this.textBoxUnits.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxUnits.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // buttonAddStep1
            // 
            this.buttonAddStep1.Location = new System.Drawing.Point(3, 204);
            this.buttonAddStep1.Name = "buttonAddStep1";
            this.buttonAddStep1.Size = new System.Drawing.Size(76, 25);
            this.buttonAddStep1.TabIndex = 4;
            this.buttonAddStep1.Text = "Add";
            this.buttonAddStep1.UseVisualStyleBackColor = true;
            this.buttonAddStep1.Click += new System.EventHandler(this.buttonAddStep1_Click);
            // 
            // buttonDeleteStep1
            // 
            this.buttonDeleteStep1.Location = new System.Drawing.Point(83, 204);
            this.buttonDeleteStep1.Name = "buttonDeleteStep1";
            this.buttonDeleteStep1.Size = new System.Drawing.Size(76, 25);
            this.buttonDeleteStep1.TabIndex = 5;
            this.buttonDeleteStep1.Text = "Delete";
            this.buttonDeleteStep1.UseVisualStyleBackColor = true;
            this.buttonDeleteStep1.Click += new System.EventHandler(this.buttonDeleteStep1_Click);
            // 
            // buttonRepeatAll
            // 
            this.buttonRepeatAll.Location = new System.Drawing.Point(163, 204);
            this.buttonRepeatAll.Name = "buttonRepeatAll";
            this.buttonRepeatAll.Size = new System.Drawing.Size(76, 25);
            this.buttonRepeatAll.TabIndex = 6;
            this.buttonRepeatAll.Text = "Repeat all";
            this.buttonRepeatAll.UseVisualStyleBackColor = true;
            this.buttonRepeatAll.Click += new System.EventHandler(this.buttonRepeatAll_Click);
            // 
            // labelAutoIncrement
            // 
            this.labelAutoIncrement.AutoSize = true;
            this.labelAutoIncrement.Location = new System.Drawing.Point(3, 239);
            this.labelAutoIncrement.Name = "labelAutoIncrement";
            this.labelAutoIncrement.Size = new System.Drawing.Size(54, 13);
            this.labelAutoIncrement.TabIndex = 7;
            this.labelAutoIncrement.Text = "Increment";
            // 
            // textBoxAutoIncrement
            // 
            this.textBoxAutoIncrement.Location = new System.Drawing.Point(68, 235);
            this.textBoxAutoIncrement.Name = "textBoxAutoIncrement";
            this.textBoxAutoIncrement.Size = new System.Drawing.Size(46, 20);
            this.textBoxAutoIncrement.TabIndex = 8;
            this.textBoxAutoIncrement.Text = "0";
            this.textBoxAutoIncrement.TextChanged += new System.EventHandler(this.textBoxAutoIncrement_TextChanged);
            this.textBoxAutoIncrement.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxAutoIncrement.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // buttonbyrep
            // 
            this.buttonbyrep.Location = new System.Drawing.Point(118, 234);
            this.buttonbyrep.Name = "buttonbyrep";
            this.buttonbyrep.Size = new System.Drawing.Size(56, 25);
            this.buttonbyrep.TabIndex = 9;
            this.buttonbyrep.Text = "By rep";
            this.buttonbyrep.UseVisualStyleBackColor = true;
            this.buttonbyrep.Click += new System.EventHandler(this.buttonbyrep_Click);
            // 
            // buttonInAllUnits
            // 
            this.buttonInAllUnits.Location = new System.Drawing.Point(178, 234);
            this.buttonInAllUnits.Name = "buttonInAllUnits";
            this.buttonInAllUnits.Size = new System.Drawing.Size(61, 25);
            this.buttonInAllUnits.TabIndex = 10;
            this.buttonInAllUnits.Text = "All units";
            this.buttonInAllUnits.UseVisualStyleBackColor = true;
            this.buttonInAllUnits.Click += new System.EventHandler(this.buttonInAllUnits_Click);
            // 
            // labelChStep1
            // 
            this.labelChStep1.AutoSize = true;
            this.labelChStep1.Location = new System.Drawing.Point(3, 266);
            this.labelChStep1.Name = "labelChStep1";
            this.labelChStep1.Size = new System.Drawing.Size(96, 13);
            this.labelChStep1.TabIndex = 11;
            this.labelChStep1.Text = "Stimulus channel";
            // 
            // buttonCh1step1
            // 
            this.buttonCh1step1.Location = new System.Drawing.Point(3, 284);
            this.buttonCh1step1.Name = "buttonCh1step1";
            this.buttonCh1step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh1step1.TabIndex = 12;
            this.buttonCh1step1.Text = "1";
            this.buttonCh1step1.UseVisualStyleBackColor = true;
            this.buttonCh1step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh2step1
            // 
            this.buttonCh2step1.Location = new System.Drawing.Point(63, 284);
            this.buttonCh2step1.Name = "buttonCh2step1";
            this.buttonCh2step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh2step1.TabIndex = 13;
            this.buttonCh2step1.Text = "2";
            this.buttonCh2step1.UseVisualStyleBackColor = true;
            this.buttonCh2step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh3step1
            // 
            this.buttonCh3step1.Location = new System.Drawing.Point(123, 284);
            this.buttonCh3step1.Name = "buttonCh3step1";
            this.buttonCh3step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh3step1.TabIndex = 14;
            this.buttonCh3step1.Text = "3";
            this.buttonCh3step1.UseVisualStyleBackColor = true;
            this.buttonCh3step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh4step1
            // 
            this.buttonCh4step1.Location = new System.Drawing.Point(183, 284);
            this.buttonCh4step1.Name = "buttonCh4step1";
            this.buttonCh4step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh4step1.TabIndex = 15;
            this.buttonCh4step1.Text = "4";
            this.buttonCh4step1.UseVisualStyleBackColor = true;
            this.buttonCh4step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh5step1
            // 
            this.buttonCh5step1.Location = new System.Drawing.Point(3, 312);
            this.buttonCh5step1.Name = "buttonCh5step1";
            this.buttonCh5step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh5step1.TabIndex = 16;
            this.buttonCh5step1.Text = "5";
            this.buttonCh5step1.UseVisualStyleBackColor = true;
            this.buttonCh5step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh6step1
            // 
            this.buttonCh6step1.Location = new System.Drawing.Point(63, 312);
            this.buttonCh6step1.Name = "buttonCh6step1";
            this.buttonCh6step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh6step1.TabIndex = 17;
            this.buttonCh6step1.Text = "6";
            this.buttonCh6step1.UseVisualStyleBackColor = true;
            this.buttonCh6step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh7step1
            // 
            this.buttonCh7step1.Location = new System.Drawing.Point(123, 312);
            this.buttonCh7step1.Name = "buttonCh7step1";
            this.buttonCh7step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh7step1.TabIndex = 18;
            this.buttonCh7step1.Text = "7";
            this.buttonCh7step1.UseVisualStyleBackColor = true;
            this.buttonCh7step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh8step1
            // 
            this.buttonCh8step1.Location = new System.Drawing.Point(183, 312);
            this.buttonCh8step1.Name = "buttonCh8step1";
            this.buttonCh8step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh8step1.TabIndex = 19;
            this.buttonCh8step1.Text = "8";
            this.buttonCh8step1.UseVisualStyleBackColor = true;
            this.buttonCh8step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh9step1
            // 
            this.buttonCh9step1.Location = new System.Drawing.Point(3, 340);
            this.buttonCh9step1.Name = "buttonCh9step1";
            this.buttonCh9step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh9step1.TabIndex = 20;
            this.buttonCh9step1.Text = "9";
            this.buttonCh9step1.UseVisualStyleBackColor = true;
            this.buttonCh9step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh10step1
            // 
            this.buttonCh10step1.Location = new System.Drawing.Point(63, 340);
            this.buttonCh10step1.Name = "buttonCh10step1";
            this.buttonCh10step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh10step1.TabIndex = 21;
            this.buttonCh10step1.Text = "10";
            this.buttonCh10step1.UseVisualStyleBackColor = true;
            this.buttonCh10step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh11step1
            // 
            this.buttonCh11step1.Location = new System.Drawing.Point(123, 340);
            this.buttonCh11step1.Name = "buttonCh11step1";
            this.buttonCh11step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh11step1.TabIndex = 22;
            this.buttonCh11step1.Text = "11";
            this.buttonCh11step1.UseVisualStyleBackColor = true;
            this.buttonCh11step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh12step1
            // 
            this.buttonCh12step1.Location = new System.Drawing.Point(183, 340);
            this.buttonCh12step1.Name = "buttonCh12step1";
            this.buttonCh12step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh12step1.TabIndex = 23;
            this.buttonCh12step1.Text = "12";
            this.buttonCh12step1.UseVisualStyleBackColor = true;
            this.buttonCh12step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh13step1
            // 
            this.buttonCh13step1.Location = new System.Drawing.Point(3, 368);
            this.buttonCh13step1.Name = "buttonCh13step1";
            this.buttonCh13step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh13step1.TabIndex = 24;
            this.buttonCh13step1.Text = "13";
            this.buttonCh13step1.UseVisualStyleBackColor = true;
            this.buttonCh13step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh14step1
            // 
            this.buttonCh14step1.Location = new System.Drawing.Point(63, 368);
            this.buttonCh14step1.Name = "buttonCh14step1";
            this.buttonCh14step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh14step1.TabIndex = 25;
            this.buttonCh14step1.Text = "14";
            this.buttonCh14step1.UseVisualStyleBackColor = true;
            this.buttonCh14step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh15step1
            // 
            this.buttonCh15step1.Location = new System.Drawing.Point(123, 368);
            this.buttonCh15step1.Name = "buttonCh15step1";
            this.buttonCh15step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh15step1.TabIndex = 26;
            this.buttonCh15step1.Text = "15";
            this.buttonCh15step1.UseVisualStyleBackColor = true;
            this.buttonCh15step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // buttonCh16step1
            // 
            this.buttonCh16step1.Location = new System.Drawing.Point(183, 368);
            this.buttonCh16step1.Name = "buttonCh16step1";
            this.buttonCh16step1.Size = new System.Drawing.Size(56, 25);
            this.buttonCh16step1.TabIndex = 27;
            this.buttonCh16step1.Text = "16";
            this.buttonCh16step1.UseVisualStyleBackColor = true;
            this.buttonCh16step1.Click += new System.EventHandler(this.buttonChstep1_Click);
            // 
            // tabStep2
            // 
            this.tabStep2.Controls.Add(this.CheckStep2Enable);
            this.tabStep2.Controls.Add(this.labelStep2F);
            this.tabStep2.Controls.Add(this.comboStep2F);
            this.tabStep2.Controls.Add(this.tableLayoutPanelTrainStep2);
            this.tabStep2.Controls.Add(this.buttonAddStep2);
            this.tabStep2.Controls.Add(this.buttonDeleteStep2);
            this.tabStep2.Controls.Add(this.buttonRepeatAll2);
            this.tabStep2.Controls.Add(this.labelAutoIncrement2);
            this.tabStep2.Controls.Add(this.textBoxAutoIncrement2);
            this.tabStep2.Controls.Add(this.buttonbyrep2);
            this.tabStep2.Controls.Add(this.buttonInAllUnits2);
            this.tabStep2.Controls.Add(this.labelChStep2);
            this.tabStep2.Controls.Add(this.buttonCh1step2);
            this.tabStep2.Controls.Add(this.buttonCh2step2);
            this.tabStep2.Controls.Add(this.buttonCh3step2);
            this.tabStep2.Controls.Add(this.buttonCh4step2);
            this.tabStep2.Controls.Add(this.buttonCh5step2);
            this.tabStep2.Controls.Add(this.buttonCh6step2);
            this.tabStep2.Controls.Add(this.buttonCh7step2);
            this.tabStep2.Controls.Add(this.buttonCh8step2);
            this.tabStep2.Controls.Add(this.buttonCh9step2);
            this.tabStep2.Controls.Add(this.buttonCh10step2);
            this.tabStep2.Controls.Add(this.buttonCh11step2);
            this.tabStep2.Controls.Add(this.buttonCh12step2);
            this.tabStep2.Controls.Add(this.buttonCh13step2);
            this.tabStep2.Controls.Add(this.buttonCh14step2);
            this.tabStep2.Controls.Add(this.buttonCh15step2);
            this.tabStep2.Controls.Add(this.buttonCh16step2);
            this.tabStep2.Location = new System.Drawing.Point(4, 22);
            this.tabStep2.Name = "tabStep2";
            this.tabStep2.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep2.Size = new System.Drawing.Size(242, 436);
            this.tabStep2.TabIndex = 1;
            this.tabStep2.Text = "Step 2";
            this.tabStep2.UseVisualStyleBackColor = true;
            // 
            // CheckStep2Enable
            // 
            this.CheckStep2Enable.AutoSize = true;
            this.CheckStep2Enable.Location = new System.Drawing.Point(5, 6);
            this.CheckStep2Enable.Name = "CheckStep2Enable";
            this.CheckStep2Enable.Size = new System.Drawing.Size(80, 17);
            this.CheckStep2Enable.TabIndex = 0;
            this.CheckStep2Enable.Text = "Use Step 2";
            this.CheckStep2Enable.UseVisualStyleBackColor = true;
            this.CheckStep2Enable.CheckedChanged += new System.EventHandler(this.CheckStep2Enable_CheckedChanged);
            // 
            // labelStep2F
            // 
            this.labelStep2F.AutoSize = true;
            this.labelStep2F.Location = new System.Drawing.Point(110, 8);
            this.labelStep2F.Name = "labelStep2F";
            this.labelStep2F.Size = new System.Drawing.Size(36, 13);
            this.labelStep2F.TabIndex = 1;
            this.labelStep2F.Text = "Output";
            // 
            // comboStep2F
            // 
            this.comboStep2F.FormattingEnabled = true;
            this.comboStep2F.Items.AddRange(new object[] {
            "S1",
            "S2"});
            this.comboStep2F.Location = new System.Drawing.Point(165, 4);
            this.comboStep2F.Name = "comboStep2F";
            this.comboStep2F.Size = new System.Drawing.Size(70, 21);
            this.comboStep2F.TabIndex = 2;
            this.comboStep2F.SelectedIndexChanged += new System.EventHandler(this.comboStep2F_SelectedIndexChanged);
            // 
            // tableLayoutPanelTrainStep2
            // 
            this.tableLayoutPanelTrainStep2.ColumnCount = 2;
            this.tableLayoutPanelTrainStep2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanelTrainStep2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelTrainStep2.Controls.Add(this.labelUnit2, 0, 0);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.comboBoxUnit2, 1, 0);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.labelPulse2, 0, 1);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.comboBoxPulse2, 1, 1);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.labelDurationTrain2, 0, 2);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.textBoxDurationTrain2, 1, 2);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.labelIntensity2, 0, 3);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.textBoxIntensity2, 1, 3);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.labelPre2, 0, 4);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.textBoxPre2, 1, 4);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.labelPost2, 0, 5);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.textBoxPost2, 1, 5);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.labelUnits2, 0, 6);
            this.tableLayoutPanelTrainStep2.Controls.Add(this.textBoxUnits2, 1, 6);
            this.tableLayoutPanelTrainStep2.Location = new System.Drawing.Point(3, 30);
            this.tableLayoutPanelTrainStep2.Name = "tableLayoutPanelTrainStep2";
            this.tableLayoutPanelTrainStep2.RowCount = 7;
            this.tableLayoutPanelTrainStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelTrainStep2.Size = new System.Drawing.Size(236, 171);
            this.tableLayoutPanelTrainStep2.TabIndex = 3;
            // 
            // labelUnit2
            // 
            this.labelUnit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUnit2.Location = new System.Drawing.Point(3, 0);
            this.labelUnit2.Name = "labelUnit2";
            this.labelUnit2.Size = new System.Drawing.Size(104, 24);
            this.labelUnit2.TabIndex = 0;
            this.labelUnit2.Text = "Unit";
            this.labelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxUnit2
            // 
            this.comboBoxUnit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxUnit2.FormattingEnabled = true;
            this.comboBoxUnit2.Items.AddRange(new object[] {
            "0"});
            this.comboBoxUnit2.Location = new System.Drawing.Point(113, 2);
            this.comboBoxUnit2.Name = "comboBoxUnit2";
            this.comboBoxUnit2.Size = new System.Drawing.Size(120, 21);
            this.comboBoxUnit2.TabIndex = 1;
            this.comboBoxUnit2.Text = "0";
            this.comboBoxUnit2.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit2_SelectedIndexChanged);
            // 
            // labelPulse2
            // 
            this.labelPulse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPulse2.Location = new System.Drawing.Point(3, 24);
            this.labelPulse2.Name = "labelPulse2";
            this.labelPulse2.Size = new System.Drawing.Size(104, 24);
            this.labelPulse2.TabIndex = 2;
            this.labelPulse2.Text = "Pulse";
            this.labelPulse2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxPulse2
            // 
            this.comboBoxPulse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxPulse2.FormattingEnabled = true;
            this.comboBoxPulse2.Items.AddRange(new object[] {
            "Biphasic",
            "Monophasic"});
            this.comboBoxPulse2.Location = new System.Drawing.Point(113, 26);
            this.comboBoxPulse2.Name = "comboBoxPulse2";
            this.comboBoxPulse2.Size = new System.Drawing.Size(120, 21);
            this.comboBoxPulse2.TabIndex = 3;
            this.comboBoxPulse2.Text = "Biphasic";
            // 
            // labelDurationTrain2
            // 
            this.labelDurationTrain2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDurationTrain2.Location = new System.Drawing.Point(3, 48);
            this.labelDurationTrain2.Name = "labelDurationTrain2";
            this.labelDurationTrain2.Size = new System.Drawing.Size(104, 24);
            this.labelDurationTrain2.TabIndex = 4;
            this.labelDurationTrain2.Text = "Duration (ms)";
            this.labelDurationTrain2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDurationTrain2
            // 
            this.textBoxDurationTrain2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDurationTrain2.Location = new System.Drawing.Point(113, 50);
            this.textBoxDurationTrain2.Name = "textBoxDurationTrain2";
            this.textBoxDurationTrain2.Size = new System.Drawing.Size(120, 20);
            this.textBoxDurationTrain2.TabIndex = 5;
            this.textBoxDurationTrain2.Text = "0.1";
            this.textBoxDurationTrain2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain2_KeyDown);
            // 
            // labelIntensity2
            // 
            this.labelIntensity2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIntensity2.Location = new System.Drawing.Point(3, 72);
            this.labelIntensity2.Name = "labelIntensity2";
            this.labelIntensity2.Size = new System.Drawing.Size(104, 24);
            this.labelIntensity2.TabIndex = 6;
            this.labelIntensity2.Text = "Intensity";
            this.labelIntensity2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxIntensity2
            // 
            this.textBoxIntensity2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxIntensity2.Location = new System.Drawing.Point(113, 74);
            this.textBoxIntensity2.Name = "textBoxIntensity2";
            this.textBoxIntensity2.Size = new System.Drawing.Size(120, 20);
            this.textBoxIntensity2.TabIndex = 7;
            this.textBoxIntensity2.Text = "-10";
            this.textBoxIntensity2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain2_KeyDown);
            // 
            // labelPre2
            // 
            this.labelPre2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPre2.Location = new System.Drawing.Point(3, 96);
            this.labelPre2.Name = "labelPre2";
            this.labelPre2.Size = new System.Drawing.Size(104, 24);
            this.labelPre2.TabIndex = 8;
            this.labelPre2.Text = "Pre (ms)";
            this.labelPre2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPre2
            // 
            this.textBoxPre2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPre2.Location = new System.Drawing.Point(113, 98);
            this.textBoxPre2.Name = "textBoxPre2";
            this.textBoxPre2.Size = new System.Drawing.Size(120, 20);
            this.textBoxPre2.TabIndex = 9;
            this.textBoxPre2.Text = "0";
            this.textBoxPre2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain2_KeyDown);
            // 
            // labelPost2
            // 
            this.labelPost2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPost2.Location = new System.Drawing.Point(3, 120);
            this.labelPost2.Name = "labelPost2";
            this.labelPost2.Size = new System.Drawing.Size(104, 24);
            this.labelPost2.TabIndex = 10;
            this.labelPost2.Text = "Post (ms)";
            this.labelPost2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPost2
            // 
            this.textBoxPost2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPost2.Location = new System.Drawing.Point(113, 122);
            this.textBoxPost2.Name = "textBoxPost2";
            this.textBoxPost2.Size = new System.Drawing.Size(120, 20);
            this.textBoxPost2.TabIndex = 11;
            this.textBoxPost2.Text = "99.9";
            this.textBoxPost2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrain2_KeyDown);
            // 
            // labelUnits2
            // 
            this.labelUnits2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUnits2.Location = new System.Drawing.Point(3, 144);
            this.labelUnits2.Name = "labelUnits2";
            this.labelUnits2.Size = new System.Drawing.Size(104, 24);
            this.labelUnits2.TabIndex = 12;
            this.labelUnits2.Text = "Add units";
            this.labelUnits2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxUnits2
            // 
            this.textBoxUnits2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxUnits2.Location = new System.Drawing.Point(113, 146);
            this.textBoxUnits2.Name = "textBoxUnits2";
            this.textBoxUnits2.Size = new System.Drawing.Size(120, 20);
            this.textBoxUnits2.TabIndex = 13;
            this.textBoxUnits2.Text = "1";
            this.textBoxUnits2.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxUnits2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // buttonAddStep2
            // 
            this.buttonAddStep2.Location = new System.Drawing.Point(3, 204);
            this.buttonAddStep2.Name = "buttonAddStep2";
            this.buttonAddStep2.Size = new System.Drawing.Size(76, 25);
            this.buttonAddStep2.TabIndex = 4;
            this.buttonAddStep2.Text = "Add";
            this.buttonAddStep2.UseVisualStyleBackColor = true;
            this.buttonAddStep2.Click += new System.EventHandler(this.buttonAddStep2_Click);
            // 
            // buttonDeleteStep2
            // 
            this.buttonDeleteStep2.Location = new System.Drawing.Point(83, 204);
            this.buttonDeleteStep2.Name = "buttonDeleteStep2";
            this.buttonDeleteStep2.Size = new System.Drawing.Size(76, 25);
            this.buttonDeleteStep2.TabIndex = 5;
            this.buttonDeleteStep2.Text = "Delete";
            this.buttonDeleteStep2.UseVisualStyleBackColor = true;
            this.buttonDeleteStep2.Click += new System.EventHandler(this.buttonDeleteStep2_Click);
            // 
            // buttonRepeatAll2
            // 
            this.buttonRepeatAll2.Location = new System.Drawing.Point(163, 204);
            this.buttonRepeatAll2.Name = "buttonRepeatAll2";
            this.buttonRepeatAll2.Size = new System.Drawing.Size(76, 25);
            this.buttonRepeatAll2.TabIndex = 6;
            this.buttonRepeatAll2.Text = "Repeat all";
            this.buttonRepeatAll2.UseVisualStyleBackColor = true;
            this.buttonRepeatAll2.Click += new System.EventHandler(this.buttonRepeatAll2_Click);
            // 
            // labelAutoIncrement2
            // 
            this.labelAutoIncrement2.AutoSize = true;
            this.labelAutoIncrement2.Location = new System.Drawing.Point(3, 239);
            this.labelAutoIncrement2.Name = "labelAutoIncrement2";
            this.labelAutoIncrement2.Size = new System.Drawing.Size(54, 13);
            this.labelAutoIncrement2.TabIndex = 7;
            this.labelAutoIncrement2.Text = "Increment";
            // 
            // textBoxAutoIncrement2
            // 
            this.textBoxAutoIncrement2.Location = new System.Drawing.Point(68, 235);
            this.textBoxAutoIncrement2.Name = "textBoxAutoIncrement2";
            this.textBoxAutoIncrement2.Size = new System.Drawing.Size(46, 20);
            this.textBoxAutoIncrement2.TabIndex = 8;
            this.textBoxAutoIncrement2.Text = "0";
            this.textBoxAutoIncrement2.TextChanged += new System.EventHandler(this.textBoxAutoIncrement2_TextChanged);
            this.textBoxAutoIncrement2.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxAutoIncrement2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // buttonbyrep2
            // 
            this.buttonbyrep2.Location = new System.Drawing.Point(118, 234);
            this.buttonbyrep2.Name = "buttonbyrep2";
            this.buttonbyrep2.Size = new System.Drawing.Size(56, 25);
            this.buttonbyrep2.TabIndex = 9;
            this.buttonbyrep2.Text = "By rep";
            this.buttonbyrep2.UseVisualStyleBackColor = true;
            this.buttonbyrep2.Click += new System.EventHandler(this.buttonbyrep2_Click);
            // 
            // buttonInAllUnits2
            // 
            this.buttonInAllUnits2.Location = new System.Drawing.Point(178, 234);
            this.buttonInAllUnits2.Name = "buttonInAllUnits2";
            this.buttonInAllUnits2.Size = new System.Drawing.Size(61, 25);
            this.buttonInAllUnits2.TabIndex = 10;
            this.buttonInAllUnits2.Text = "All units";
            this.buttonInAllUnits2.UseVisualStyleBackColor = true;
            this.buttonInAllUnits2.Click += new System.EventHandler(this.buttonInAllUnits2_Click);
            // 
            // labelChStep2
            // 
            this.labelChStep2.AutoSize = true;
            this.labelChStep2.Location = new System.Drawing.Point(3, 266);
            this.labelChStep2.Name = "labelChStep2";
            this.labelChStep2.Size = new System.Drawing.Size(96, 13);
            this.labelChStep2.TabIndex = 11;
            this.labelChStep2.Text = "Stimulus channel";
            // 
            // buttonCh1step2
            // 
            this.buttonCh1step2.Location = new System.Drawing.Point(3, 284);
            this.buttonCh1step2.Name = "buttonCh1step2";
            this.buttonCh1step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh1step2.TabIndex = 12;
            this.buttonCh1step2.Text = "1";
            this.buttonCh1step2.UseVisualStyleBackColor = true;
            this.buttonCh1step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh2step2
            // 
            this.buttonCh2step2.Location = new System.Drawing.Point(63, 284);
            this.buttonCh2step2.Name = "buttonCh2step2";
            this.buttonCh2step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh2step2.TabIndex = 13;
            this.buttonCh2step2.Text = "2";
            this.buttonCh2step2.UseVisualStyleBackColor = true;
            this.buttonCh2step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh3step2
            // 
            this.buttonCh3step2.Location = new System.Drawing.Point(123, 284);
            this.buttonCh3step2.Name = "buttonCh3step2";
            this.buttonCh3step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh3step2.TabIndex = 14;
            this.buttonCh3step2.Text = "3";
            this.buttonCh3step2.UseVisualStyleBackColor = true;
            this.buttonCh3step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh4step2
            // 
            this.buttonCh4step2.Location = new System.Drawing.Point(183, 284);
            this.buttonCh4step2.Name = "buttonCh4step2";
            this.buttonCh4step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh4step2.TabIndex = 15;
            this.buttonCh4step2.Text = "4";
            this.buttonCh4step2.UseVisualStyleBackColor = true;
            this.buttonCh4step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh5step2
            // 
            this.buttonCh5step2.Location = new System.Drawing.Point(3, 312);
            this.buttonCh5step2.Name = "buttonCh5step2";
            this.buttonCh5step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh5step2.TabIndex = 16;
            this.buttonCh5step2.Text = "5";
            this.buttonCh5step2.UseVisualStyleBackColor = true;
            this.buttonCh5step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh6step2
            // 
            this.buttonCh6step2.Location = new System.Drawing.Point(63, 312);
            this.buttonCh6step2.Name = "buttonCh6step2";
            this.buttonCh6step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh6step2.TabIndex = 17;
            this.buttonCh6step2.Text = "6";
            this.buttonCh6step2.UseVisualStyleBackColor = true;
            this.buttonCh6step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh7step2
            // 
            this.buttonCh7step2.Location = new System.Drawing.Point(123, 312);
            this.buttonCh7step2.Name = "buttonCh7step2";
            this.buttonCh7step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh7step2.TabIndex = 18;
            this.buttonCh7step2.Text = "7";
            this.buttonCh7step2.UseVisualStyleBackColor = true;
            this.buttonCh7step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh8step2
            // 
            this.buttonCh8step2.Location = new System.Drawing.Point(183, 312);
            this.buttonCh8step2.Name = "buttonCh8step2";
            this.buttonCh8step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh8step2.TabIndex = 19;
            this.buttonCh8step2.Text = "8";
            this.buttonCh8step2.UseVisualStyleBackColor = true;
            this.buttonCh8step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh9step2
            // 
            this.buttonCh9step2.Location = new System.Drawing.Point(3, 340);
            this.buttonCh9step2.Name = "buttonCh9step2";
            this.buttonCh9step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh9step2.TabIndex = 20;
            this.buttonCh9step2.Text = "9";
            this.buttonCh9step2.UseVisualStyleBackColor = true;
            this.buttonCh9step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh10step2
            // 
            this.buttonCh10step2.Location = new System.Drawing.Point(63, 340);
            this.buttonCh10step2.Name = "buttonCh10step2";
            this.buttonCh10step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh10step2.TabIndex = 21;
            this.buttonCh10step2.Text = "10";
            this.buttonCh10step2.UseVisualStyleBackColor = true;
            this.buttonCh10step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh11step2
            // 
            this.buttonCh11step2.Location = new System.Drawing.Point(123, 340);
            this.buttonCh11step2.Name = "buttonCh11step2";
            this.buttonCh11step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh11step2.TabIndex = 22;
            this.buttonCh11step2.Text = "11";
            this.buttonCh11step2.UseVisualStyleBackColor = true;
            this.buttonCh11step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh12step2
            // 
            this.buttonCh12step2.Location = new System.Drawing.Point(183, 340);
            this.buttonCh12step2.Name = "buttonCh12step2";
            this.buttonCh12step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh12step2.TabIndex = 23;
            this.buttonCh12step2.Text = "12";
            this.buttonCh12step2.UseVisualStyleBackColor = true;
            this.buttonCh12step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh13step2
            // 
            this.buttonCh13step2.Location = new System.Drawing.Point(3, 368);
            this.buttonCh13step2.Name = "buttonCh13step2";
            this.buttonCh13step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh13step2.TabIndex = 24;
            this.buttonCh13step2.Text = "13";
            this.buttonCh13step2.UseVisualStyleBackColor = true;
            this.buttonCh13step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh14step2
            // 
            this.buttonCh14step2.Location = new System.Drawing.Point(63, 368);
            this.buttonCh14step2.Name = "buttonCh14step2";
            this.buttonCh14step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh14step2.TabIndex = 25;
            this.buttonCh14step2.Text = "14";
            this.buttonCh14step2.UseVisualStyleBackColor = true;
            this.buttonCh14step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh15step2
            // 
            this.buttonCh15step2.Location = new System.Drawing.Point(123, 368);
            this.buttonCh15step2.Name = "buttonCh15step2";
            this.buttonCh15step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh15step2.TabIndex = 26;
            this.buttonCh15step2.Text = "15";
            this.buttonCh15step2.UseVisualStyleBackColor = true;
            this.buttonCh15step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // buttonCh16step2
            // 
            this.buttonCh16step2.Location = new System.Drawing.Point(183, 368);
            this.buttonCh16step2.Name = "buttonCh16step2";
            this.buttonCh16step2.Size = new System.Drawing.Size(56, 25);
            this.buttonCh16step2.TabIndex = 27;
            this.buttonCh16step2.Text = "16";
            this.buttonCh16step2.UseVisualStyleBackColor = true;
            this.buttonCh16step2.Click += new System.EventHandler(this.buttonChstep2_Click);
            // 
            // tabStepM
            // 
            this.tabStepM.Controls.Add(this.labelStepMF);
            this.tabStepM.Controls.Add(this.comboMNL);
            this.tabStepM.Controls.Add(this.buttonMNL);
            this.tabStepM.Controls.Add(this.labelUnitM);
            this.tabStepM.Controls.Add(this.comboBoxUnitM);
            this.tabStepM.Controls.Add(this.labelPulseM);
            this.tabStepM.Controls.Add(this.comboBoxPulseM);
            this.tabStepM.Controls.Add(this.labelDurationTrainM);
            this.tabStepM.Controls.Add(this.textBoxDurationTrainM);
            this.tabStepM.Controls.Add(this.labelIntensityM);
            this.tabStepM.Controls.Add(this.textBoxIntensityM);
            this.tabStepM.Controls.Add(this.labelPreM);
            this.tabStepM.Controls.Add(this.textBoxPreM);
            this.tabStepM.Controls.Add(this.labelPostM);
            this.tabStepM.Controls.Add(this.textBoxPostM);
            this.tabStepM.Controls.Add(this.labelUnitsM);
            this.tabStepM.Controls.Add(this.textBoxUnitsM);
            this.tabStepM.Controls.Add(this.buttonAddStepM);
            this.tabStepM.Controls.Add(this.buttonDeleteStepM);
            this.tabStepM.Controls.Add(this.labelAutoIncrementM);
            this.tabStepM.Controls.Add(this.textBoxAutoIncrementM);
            this.tabStepM.Controls.Add(this.buttonInAllUnitsM);
            this.tabStepM.Controls.Add(this.labelChStepMNL);
            this.tabStepM.Controls.Add(this.buttonCh1stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh2stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh3stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh4stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh5stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh6stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh7stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh8stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh9stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh10stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh11stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh12stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh13stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh14stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh15stepMNL);
            this.tabStepM.Controls.Add(this.buttonCh16stepMNL);
            this.tabStepM.Location = new System.Drawing.Point(4, 22);
            this.tabStepM.Name = "tabStepM";
            this.tabStepM.Padding = new System.Windows.Forms.Padding(3);
            this.tabStepM.Size = new System.Drawing.Size(242, 436);
            this.tabStepM.TabIndex = 2;
            this.tabStepM.Text = "Manual";
            this.tabStepM.UseVisualStyleBackColor = true;
            // 
            // labelStepMF
            // 
            this.labelStepMF.AutoSize = true;
            this.labelStepMF.Location = new System.Drawing.Point(3, 8);
            this.labelStepMF.Name = "labelStepMF";
            this.labelStepMF.Size = new System.Drawing.Size(36, 13);
            this.labelStepMF.TabIndex = 0;
            this.labelStepMF.Text = "Output";
            // 
            // comboMNL
            // 
            this.comboMNL.FormattingEnabled = true;
            this.comboMNL.Items.AddRange(new object[] {
            "S1",
            "S2"});
            this.comboMNL.Location = new System.Drawing.Point(50, 4);
            this.comboMNL.Name = "comboMNL";
            this.comboMNL.Size = new System.Drawing.Size(70, 21);
            this.comboMNL.TabIndex = 1;
            this.comboMNL.SelectedIndexChanged += new System.EventHandler(this.comboStepMNL_SelectedIndexChanged);
            // 
            // buttonMNL
            // 
            this.buttonMNL.Location = new System.Drawing.Point(135, 3);
            this.buttonMNL.Name = "buttonMNL";
            this.buttonMNL.Size = new System.Drawing.Size(104, 25);
            this.buttonMNL.TabIndex = 2;
            this.buttonMNL.Text = "Start Stim";
            this.buttonMNL.UseVisualStyleBackColor = true;
            this.buttonMNL.Click += new System.EventHandler(this.buttonMNL_Click);
            // 
            // labelUnitM
            // 
            this.labelUnitM.AutoSize = true;
            this.labelUnitM.Location = new System.Drawing.Point(3, 38);
            this.labelUnitM.Name = "labelUnitM";
            this.labelUnitM.Size = new System.Drawing.Size(24, 13);
            this.labelUnitM.TabIndex = 3;
            this.labelUnitM.Text = "Unit";
            // 
            // comboBoxUnitM
            // 
            this.comboBoxUnitM.FormattingEnabled = true;
            this.comboBoxUnitM.Items.AddRange(new object[] {
            "0"});
            this.comboBoxUnitM.Location = new System.Drawing.Point(113, 34);
            this.comboBoxUnitM.Name = "comboBoxUnitM";
            this.comboBoxUnitM.Size = new System.Drawing.Size(126, 21);
            this.comboBoxUnitM.TabIndex = 4;
            this.comboBoxUnitM.Text = "0";
            this.comboBoxUnitM.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnitM_SelectedIndexChanged);
            // 
            // labelPulseM
            // 
            this.labelPulseM.AutoSize = true;
            this.labelPulseM.Location = new System.Drawing.Point(3, 62);
            this.labelPulseM.Name = "labelPulseM";
            this.labelPulseM.Size = new System.Drawing.Size(30, 13);
            this.labelPulseM.TabIndex = 5;
            this.labelPulseM.Text = "Pulse";
            // 
            // comboBoxPulseM
            // 
            this.comboBoxPulseM.FormattingEnabled = true;
            this.comboBoxPulseM.Items.AddRange(new object[] {
            "Biphasic",
            "Monophasic"});
            this.comboBoxPulseM.Location = new System.Drawing.Point(113, 58);
            this.comboBoxPulseM.Name = "comboBoxPulseM";
            this.comboBoxPulseM.Size = new System.Drawing.Size(126, 21);
            this.comboBoxPulseM.TabIndex = 6;
            this.comboBoxPulseM.Text = "Biphasic";
            // 
            // labelDurationTrainM
            // 
            this.labelDurationTrainM.AutoSize = true;
            this.labelDurationTrainM.Location = new System.Drawing.Point(3, 86);
            this.labelDurationTrainM.Name = "labelDurationTrainM";
            this.labelDurationTrainM.Size = new System.Drawing.Size(78, 13);
            this.labelDurationTrainM.TabIndex = 7;
            this.labelDurationTrainM.Text = "Duration (ms)";
            // 
            // textBoxDurationTrainM
            // 
            this.textBoxDurationTrainM.Location = new System.Drawing.Point(113, 82);
            this.textBoxDurationTrainM.Name = "textBoxDurationTrainM";
            this.textBoxDurationTrainM.Size = new System.Drawing.Size(126, 20);
            this.textBoxDurationTrainM.TabIndex = 8;
            this.textBoxDurationTrainM.Text = "0.1";
            this.textBoxDurationTrainM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrainM_KeyDown);
            // 
            // labelIntensityM
            // 
            this.labelIntensityM.AutoSize = true;
            this.labelIntensityM.Location = new System.Drawing.Point(3, 110);
            this.labelIntensityM.Name = "labelIntensityM";
            this.labelIntensityM.Size = new System.Drawing.Size(54, 13);
            this.labelIntensityM.TabIndex = 9;
            this.labelIntensityM.Text = "Intensity";
            // 
            // textBoxIntensityM
            // 
            this.textBoxIntensityM.Location = new System.Drawing.Point(113, 106);
            this.textBoxIntensityM.Name = "textBoxIntensityM";
            this.textBoxIntensityM.Size = new System.Drawing.Size(126, 20);
            this.textBoxIntensityM.TabIndex = 10;
            this.textBoxIntensityM.Text = "-10";
            this.textBoxIntensityM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrainM_KeyDown);
            // 
            // labelPreM
            // 
            this.labelPreM.AutoSize = true;
            this.labelPreM.Location = new System.Drawing.Point(3, 134);
            this.labelPreM.Name = "labelPreM";
            this.labelPreM.Size = new System.Drawing.Size(48, 13);
            this.labelPreM.TabIndex = 11;
            this.labelPreM.Text = "Pre (ms)";
            // 
            // textBoxPreM
            // 
            this.textBoxPreM.Location = new System.Drawing.Point(113, 130);
            this.textBoxPreM.Name = "textBoxPreM";
            this.textBoxPreM.Size = new System.Drawing.Size(126, 20);
            this.textBoxPreM.TabIndex = 12;
            this.textBoxPreM.Text = "0";
            this.textBoxPreM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrainM_KeyDown);
            // 
            // labelPostM
            // 
            this.labelPostM.AutoSize = true;
            this.labelPostM.Location = new System.Drawing.Point(3, 158);
            this.labelPostM.Name = "labelPostM";
            this.labelPostM.Size = new System.Drawing.Size(54, 13);
            this.labelPostM.TabIndex = 13;
            this.labelPostM.Text = "Post (ms)";
            // 
            // textBoxPostM
            // 
            this.textBoxPostM.Location = new System.Drawing.Point(113, 154);
            this.textBoxPostM.Name = "textBoxPostM";
            this.textBoxPostM.Size = new System.Drawing.Size(126, 20);
            this.textBoxPostM.TabIndex = 14;
            this.textBoxPostM.Text = "99.9";
            this.textBoxPostM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTrainM_KeyDown);
            // 
            // labelUnitsM
            // 
            this.labelUnitsM.AutoSize = true;
            this.labelUnitsM.Location = new System.Drawing.Point(3, 182);
            this.labelUnitsM.Name = "labelUnitsM";
            this.labelUnitsM.Size = new System.Drawing.Size(54, 13);
            this.labelUnitsM.TabIndex = 15;
            this.labelUnitsM.Text = "Add units";
            // 
            // textBoxUnitsM
            // 
            this.textBoxUnitsM.Location = new System.Drawing.Point(113, 178);
            this.textBoxUnitsM.Name = "textBoxUnitsM";
            this.textBoxUnitsM.Size = new System.Drawing.Size(126, 20);
            this.textBoxUnitsM.TabIndex = 16;
            this.textBoxUnitsM.Text = "1";
            // 
            // buttonAddStepM
            // 
            this.buttonAddStepM.Location = new System.Drawing.Point(3, 204);
            this.buttonAddStepM.Name = "buttonAddStepM";
            this.buttonAddStepM.Size = new System.Drawing.Size(76, 25);
            this.buttonAddStepM.TabIndex = 17;
            this.buttonAddStepM.Text = "Add";
            this.buttonAddStepM.UseVisualStyleBackColor = true;
            this.buttonAddStepM.Click += new System.EventHandler(this.buttonAddStepM_Click);
            // 
            // buttonDeleteStepM
            // 
            this.buttonDeleteStepM.Location = new System.Drawing.Point(83, 204);
            this.buttonDeleteStepM.Name = "buttonDeleteStepM";
            this.buttonDeleteStepM.Size = new System.Drawing.Size(76, 25);
            this.buttonDeleteStepM.TabIndex = 18;
            this.buttonDeleteStepM.Text = "Delete";
            this.buttonDeleteStepM.UseVisualStyleBackColor = true;
            this.buttonDeleteStepM.Click += new System.EventHandler(this.buttonDeleteStepM_Click);
            // 
            // labelAutoIncrementM
            // 
            this.labelAutoIncrementM.AutoSize = true;
            this.labelAutoIncrementM.Location = new System.Drawing.Point(3, 239);
            this.labelAutoIncrementM.Name = "labelAutoIncrementM";
            this.labelAutoIncrementM.Size = new System.Drawing.Size(54, 13);
            this.labelAutoIncrementM.TabIndex = 19;
            this.labelAutoIncrementM.Text = "Increment";
            // 
            // textBoxAutoIncrementM
            // 
            this.textBoxAutoIncrementM.Location = new System.Drawing.Point(68, 235);
            this.textBoxAutoIncrementM.Name = "textBoxAutoIncrementM";
            this.textBoxAutoIncrementM.Size = new System.Drawing.Size(46, 20);
            this.textBoxAutoIncrementM.TabIndex = 20;
            this.textBoxAutoIncrementM.Text = "0";
            this.textBoxAutoIncrementM.TextChanged += new System.EventHandler(this.textBoxAutoIncrementM_TextChanged);
            this.textBoxAutoIncrementM.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxAutoIncrementM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // buttonInAllUnitsM
            // 
            this.buttonInAllUnitsM.Location = new System.Drawing.Point(118, 234);
            this.buttonInAllUnitsM.Name = "buttonInAllUnitsM";
            this.buttonInAllUnitsM.Size = new System.Drawing.Size(121, 25);
            this.buttonInAllUnitsM.TabIndex = 21;
            this.buttonInAllUnitsM.Text = "All units";
            this.buttonInAllUnitsM.UseVisualStyleBackColor = true;
            this.buttonInAllUnitsM.Click += new System.EventHandler(this.buttonInAllUnitsM_Click);
            // 
            // labelChStepMNL
            // 
            this.labelChStepMNL.AutoSize = true;
            this.labelChStepMNL.Location = new System.Drawing.Point(3, 266);
            this.labelChStepMNL.Name = "labelChStepMNL";
            this.labelChStepMNL.Size = new System.Drawing.Size(96, 13);
            this.labelChStepMNL.TabIndex = 22;
            this.labelChStepMNL.Text = "Stimulus channel";
            // 
            // buttonCh1stepMNL
            // 
            this.buttonCh1stepMNL.Location = new System.Drawing.Point(3, 284);
            this.buttonCh1stepMNL.Name = "buttonCh1stepMNL";
            this.buttonCh1stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh1stepMNL.TabIndex = 23;
            this.buttonCh1stepMNL.Text = "1";
            this.buttonCh1stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh1stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh2stepMNL
            // 
            this.buttonCh2stepMNL.Location = new System.Drawing.Point(63, 284);
            this.buttonCh2stepMNL.Name = "buttonCh2stepMNL";
            this.buttonCh2stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh2stepMNL.TabIndex = 24;
            this.buttonCh2stepMNL.Text = "2";
            this.buttonCh2stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh2stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh3stepMNL
            // 
            this.buttonCh3stepMNL.Location = new System.Drawing.Point(123, 284);
            this.buttonCh3stepMNL.Name = "buttonCh3stepMNL";
            this.buttonCh3stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh3stepMNL.TabIndex = 25;
            this.buttonCh3stepMNL.Text = "3";
            this.buttonCh3stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh3stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh4stepMNL
            // 
            this.buttonCh4stepMNL.Location = new System.Drawing.Point(183, 284);
            this.buttonCh4stepMNL.Name = "buttonCh4stepMNL";
            this.buttonCh4stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh4stepMNL.TabIndex = 26;
            this.buttonCh4stepMNL.Text = "4";
            this.buttonCh4stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh4stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh5stepMNL
            // 
            this.buttonCh5stepMNL.Location = new System.Drawing.Point(3, 312);
            this.buttonCh5stepMNL.Name = "buttonCh5stepMNL";
            this.buttonCh5stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh5stepMNL.TabIndex = 27;
            this.buttonCh5stepMNL.Text = "5";
            this.buttonCh5stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh5stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh6stepMNL
            // 
            this.buttonCh6stepMNL.Location = new System.Drawing.Point(63, 312);
            this.buttonCh6stepMNL.Name = "buttonCh6stepMNL";
            this.buttonCh6stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh6stepMNL.TabIndex = 28;
            this.buttonCh6stepMNL.Text = "6";
            this.buttonCh6stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh6stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh7stepMNL
            // 
            this.buttonCh7stepMNL.Location = new System.Drawing.Point(123, 312);
            this.buttonCh7stepMNL.Name = "buttonCh7stepMNL";
            this.buttonCh7stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh7stepMNL.TabIndex = 29;
            this.buttonCh7stepMNL.Text = "7";
            this.buttonCh7stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh7stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh8stepMNL
            // 
            this.buttonCh8stepMNL.Location = new System.Drawing.Point(183, 312);
            this.buttonCh8stepMNL.Name = "buttonCh8stepMNL";
            this.buttonCh8stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh8stepMNL.TabIndex = 30;
            this.buttonCh8stepMNL.Text = "8";
            this.buttonCh8stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh8stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh9stepMNL
            // 
            this.buttonCh9stepMNL.Location = new System.Drawing.Point(3, 340);
            this.buttonCh9stepMNL.Name = "buttonCh9stepMNL";
            this.buttonCh9stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh9stepMNL.TabIndex = 31;
            this.buttonCh9stepMNL.Text = "9";
            this.buttonCh9stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh9stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh10stepMNL
            // 
            this.buttonCh10stepMNL.Location = new System.Drawing.Point(63, 340);
            this.buttonCh10stepMNL.Name = "buttonCh10stepMNL";
            this.buttonCh10stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh10stepMNL.TabIndex = 32;
            this.buttonCh10stepMNL.Text = "10";
            this.buttonCh10stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh10stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh11stepMNL
            // 
            this.buttonCh11stepMNL.Location = new System.Drawing.Point(123, 340);
            this.buttonCh11stepMNL.Name = "buttonCh11stepMNL";
            this.buttonCh11stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh11stepMNL.TabIndex = 33;
            this.buttonCh11stepMNL.Text = "11";
            this.buttonCh11stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh11stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh12stepMNL
            // 
            this.buttonCh12stepMNL.Location = new System.Drawing.Point(183, 340);
            this.buttonCh12stepMNL.Name = "buttonCh12stepMNL";
            this.buttonCh12stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh12stepMNL.TabIndex = 34;
            this.buttonCh12stepMNL.Text = "12";
            this.buttonCh12stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh12stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh13stepMNL
            // 
            this.buttonCh13stepMNL.Location = new System.Drawing.Point(3, 368);
            this.buttonCh13stepMNL.Name = "buttonCh13stepMNL";
            this.buttonCh13stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh13stepMNL.TabIndex = 35;
            this.buttonCh13stepMNL.Text = "13";
            this.buttonCh13stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh13stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh14stepMNL
            // 
            this.buttonCh14stepMNL.Location = new System.Drawing.Point(63, 368);
            this.buttonCh14stepMNL.Name = "buttonCh14stepMNL";
            this.buttonCh14stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh14stepMNL.TabIndex = 36;
            this.buttonCh14stepMNL.Text = "14";
            this.buttonCh14stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh14stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh15stepMNL
            // 
            this.buttonCh15stepMNL.Location = new System.Drawing.Point(123, 368);
            this.buttonCh15stepMNL.Name = "buttonCh15stepMNL";
            this.buttonCh15stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh15stepMNL.TabIndex = 37;
            this.buttonCh15stepMNL.Text = "15";
            this.buttonCh15stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh15stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // buttonCh16stepMNL
            // 
            this.buttonCh16stepMNL.Location = new System.Drawing.Point(183, 368);
            this.buttonCh16stepMNL.Name = "buttonCh16stepMNL";
            this.buttonCh16stepMNL.Size = new System.Drawing.Size(56, 25);
            this.buttonCh16stepMNL.TabIndex = 38;
            this.buttonCh16stepMNL.Text = "16";
            this.buttonCh16stepMNL.UseVisualStyleBackColor = true;
            this.buttonCh16stepMNL.Click += new System.EventHandler(this.buttonChstepMNL_Click);
            // 
            // panelReplay
            // 
            this.panelReplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelReplay.Controls.Add(this.toolStripButtonRec2);
            this.panelReplay.Controls.Add(this.toolStripButtonPlay2);
            this.panelReplay.Controls.Add(this.toolStripButtonPause2);
            this.panelReplay.Controls.Add(this.toolStripButtonStop2);
            this.panelReplay.Controls.Add(this.toolStripButtonBack2);
            this.panelReplay.Controls.Add(this.toolStripButtonNext2);
            this.panelReplay.Controls.Add(this.toolStripButtonSwitch2);
            this.panelReplay.Controls.Add(this.buttonFileOpen);
            this.panelReplay.Controls.Add(this.textBoxFileName);
            this.panelReplay.Controls.Add(this.labelTraceFrom);
            this.panelReplay.Controls.Add(this.textBoxTraceFrom);
            this.panelReplay.Controls.Add(this.labelTraceTo);
            this.panelReplay.Controls.Add(this.textBoxTraceTo);
            this.panelReplay.Controls.Add(this.labelTimeFrom);
            this.panelReplay.Controls.Add(this.textBoxTimeFrom);
            this.panelReplay.Controls.Add(this.labelTimeTo);
            this.panelReplay.Controls.Add(this.textBoxTimeTo);
            this.panelReplay.Controls.Add(this.labelChRep);
            this.panelReplay.Controls.Add(this.buttonCh1rep);
            this.panelReplay.Controls.Add(this.buttonCh2rep);
            this.panelReplay.Controls.Add(this.buttonCh3rep);
            this.panelReplay.Controls.Add(this.buttonCh4rep);
            this.panelReplay.Controls.Add(this.buttonCh5rep);
            this.panelReplay.Controls.Add(this.buttonCh6rep);
            this.panelReplay.Controls.Add(this.buttonCh7rep);
            this.panelReplay.Controls.Add(this.buttonCh8rep);
            this.panelReplay.Controls.Add(this.buttonCh9rep);
            this.panelReplay.Controls.Add(this.buttonCh10rep);
            this.panelReplay.Controls.Add(this.buttonCh11rep);
            this.panelReplay.Controls.Add(this.buttonCh12rep);
            this.panelReplay.Controls.Add(this.buttonCh13rep);
            this.panelReplay.Controls.Add(this.buttonCh14rep);
            this.panelReplay.Controls.Add(this.buttonCh15rep);
            this.panelReplay.Controls.Add(this.buttonCh16rep);
            this.panelReplay.Controls.Add(this.labelHPFReplay);
            this.panelReplay.Controls.Add(this.comboBoxHPFReplay);
            this.panelReplay.Controls.Add(this.labelLPFReplay);
            this.panelReplay.Controls.Add(this.comboBoxLPFReplay);
            this.panelReplay.Controls.Add(this.labelDataFormatReplay);
            this.panelReplay.Controls.Add(this.comboBoxDataFormatReplay);
            this.panelReplay.Controls.Add(this.labelExportDireReplay);
            this.panelReplay.Controls.Add(this.textBoxExportDireReplay);
            this.panelReplay.Controls.Add(this.buttonExportReplay);
            this.panelReplay.Controls.Add(this.labelExportfilenameReplay);
            this.panelReplay.Controls.Add(this.textBoxExportfilenameReplay);
            this.panelReplay.Controls.Add(this.labelDelay);
            this.panelReplay.Controls.Add(this.comboBoxDelay);
            this.panelReplay.Controls.Add(this.labelRemainingTraceRepTitle);
            this.panelReplay.Controls.Add(this.labelRemainingTraceRep);
            this.panelReplay.Controls.Add(this.labelRemainingRepTitle);
            this.panelReplay.Controls.Add(this.labelRemainingRep);
            this.panelReplay.Location = new System.Drawing.Point(0, 0);
            this.panelReplay.Name = "panelReplay";
            this.panelReplay.Size = new System.Drawing.Size(250, 830);
            this.panelReplay.TabIndex = 8;
            // 
            // toolStripButtonRec2
            // 
            this.toolStripButtonRec2.Location = new System.Drawing.Point(3, 3);
            this.toolStripButtonRec2.Name = "toolStripButtonRec2";
            this.toolStripButtonRec2.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonRec2.TabIndex = 0;
            this.toolStripButtonRec2.Text = "Rec";
            this.toolStripButtonRec2.UseVisualStyleBackColor = true;
            this.toolStripButtonRec2.Click += new System.EventHandler(this.toolStripButtonRec_Click);
            // 
            // toolStripButtonPlay2
            // 
            this.toolStripButtonPlay2.Location = new System.Drawing.Point(63, 3);
            this.toolStripButtonPlay2.Name = "toolStripButtonPlay2";
            this.toolStripButtonPlay2.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonPlay2.TabIndex = 1;
            this.toolStripButtonPlay2.Text = "Play";
            this.toolStripButtonPlay2.UseVisualStyleBackColor = true;
            this.toolStripButtonPlay2.Click += new System.EventHandler(this.toolStripButtonPlay_Click);
            // 
            // toolStripButtonPause2
            // 
            this.toolStripButtonPause2.Location = new System.Drawing.Point(123, 3);
            this.toolStripButtonPause2.Name = "toolStripButtonPause2";
            this.toolStripButtonPause2.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonPause2.TabIndex = 2;
            this.toolStripButtonPause2.Text = "Pause";
            this.toolStripButtonPause2.UseVisualStyleBackColor = true;
            this.toolStripButtonPause2.Click += new System.EventHandler(this.toolStripButtonPause_Click);
            // 
            // toolStripButtonStop2
            // 
            this.toolStripButtonStop2.Location = new System.Drawing.Point(183, 3);
            this.toolStripButtonStop2.Name = "toolStripButtonStop2";
            this.toolStripButtonStop2.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonStop2.TabIndex = 3;
            this.toolStripButtonStop2.Text = "Stop";
            this.toolStripButtonStop2.UseVisualStyleBackColor = true;
            this.toolStripButtonStop2.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripButtonBack2
            // 
            this.toolStripButtonBack2.Location = new System.Drawing.Point(3, 31);
            this.toolStripButtonBack2.Name = "toolStripButtonBack2";
            this.toolStripButtonBack2.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonBack2.TabIndex = 4;
            this.toolStripButtonBack2.Text = "<<";
            this.toolStripButtonBack2.UseVisualStyleBackColor = true;
            this.toolStripButtonBack2.Click += new System.EventHandler(this.toolStripButtonBack_Click);
            // 
            // toolStripButtonNext2
            // 
            this.toolStripButtonNext2.Location = new System.Drawing.Point(63, 31);
            this.toolStripButtonNext2.Name = "toolStripButtonNext2";
            this.toolStripButtonNext2.Size = new System.Drawing.Size(58, 26);
            this.toolStripButtonNext2.TabIndex = 5;
            this.toolStripButtonNext2.Text = ">>";
            this.toolStripButtonNext2.UseVisualStyleBackColor = true;
            this.toolStripButtonNext2.Click += new System.EventHandler(this.toolStripButtonNext_Click);
            // 
            // toolStripButtonSwitch2
            // 
            this.toolStripButtonSwitch2.Location = new System.Drawing.Point(123, 31);
            this.toolStripButtonSwitch2.Name = "toolStripButtonSwitch2";
            this.toolStripButtonSwitch2.Size = new System.Drawing.Size(118, 26);
            this.toolStripButtonSwitch2.TabIndex = 6;
            this.toolStripButtonSwitch2.Text = "Record";
            this.toolStripButtonSwitch2.UseVisualStyleBackColor = true;
            this.toolStripButtonSwitch2.Click += new System.EventHandler(this.toolStripButtonSwitch_Click);
            // 
            // buttonFileOpen
            // 
            this.buttonFileOpen.Location = new System.Drawing.Point(3, 61);
            this.buttonFileOpen.Name = "buttonFileOpen";
            this.buttonFileOpen.Size = new System.Drawing.Size(60, 24);
            this.buttonFileOpen.TabIndex = 7;
            this.buttonFileOpen.Text = "Open";
            this.buttonFileOpen.UseVisualStyleBackColor = true;
            this.buttonFileOpen.Click += new System.EventHandler(this.buttonFileOpen_Click);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(66, 63);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(179, 20);
            this.textBoxFileName.TabIndex = 8;
            // 
            // labelTraceFrom
            // 
            this.labelTraceFrom.AutoSize = true;
            this.labelTraceFrom.Location = new System.Drawing.Point(3, 94);
            this.labelTraceFrom.Name = "labelTraceFrom";
            this.labelTraceFrom.Size = new System.Drawing.Size(30, 13);
            this.labelTraceFrom.TabIndex = 9;
            this.labelTraceFrom.Text = "Trace";
            // 
            // textBoxTraceFrom
            // 
            this.textBoxTraceFrom.Location = new System.Drawing.Point(80, 90);
            this.textBoxTraceFrom.Name = "textBoxTraceFrom";
            this.textBoxTraceFrom.Size = new System.Drawing.Size(60, 20);
            this.textBoxTraceFrom.TabIndex = 10;
            this.textBoxTraceFrom.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxTraceFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // labelTraceTo
            // 
            this.labelTraceTo.AutoSize = true;
            this.labelTraceTo.Location = new System.Drawing.Point(148, 94);
            this.labelTraceTo.Name = "labelTraceTo";
            this.labelTraceTo.Size = new System.Drawing.Size(12, 13);
            this.labelTraceTo.TabIndex = 11;
            this.labelTraceTo.Text = "to";
            // 
            // textBoxTraceTo
            // 
            this.textBoxTraceTo.Location = new System.Drawing.Point(170, 90);
            this.textBoxTraceTo.Name = "textBoxTraceTo";
            this.textBoxTraceTo.Size = new System.Drawing.Size(60, 20);
            this.textBoxTraceTo.TabIndex = 12;
            this.textBoxTraceTo.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxTraceTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // labelTimeFrom
            // 
            this.labelTimeFrom.AutoSize = true;
            this.labelTimeFrom.Location = new System.Drawing.Point(3, 120);
            this.labelTimeFrom.Name = "labelTimeFrom";
            this.labelTimeFrom.Size = new System.Drawing.Size(54, 13);
            this.labelTimeFrom.TabIndex = 13;
            this.labelTimeFrom.Text = "Time (ms)";
            // 
            // textBoxTimeFrom
            // 
            this.textBoxTimeFrom.Location = new System.Drawing.Point(80, 116);
            this.textBoxTimeFrom.Name = "textBoxTimeFrom";
            this.textBoxTimeFrom.Size = new System.Drawing.Size(60, 20);
            this.textBoxTimeFrom.TabIndex = 14;
            this.textBoxTimeFrom.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxTimeFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // labelTimeTo
            // 
            this.labelTimeTo.AutoSize = true;
            this.labelTimeTo.Location = new System.Drawing.Point(148, 120);
            this.labelTimeTo.Name = "labelTimeTo";
            this.labelTimeTo.Size = new System.Drawing.Size(12, 13);
            this.labelTimeTo.TabIndex = 15;
            this.labelTimeTo.Text = "to";
            // 
            // textBoxTimeTo
            // 
            this.textBoxTimeTo.Location = new System.Drawing.Point(170, 116);
            this.textBoxTimeTo.Name = "textBoxTimeTo";
            this.textBoxTimeTo.Size = new System.Drawing.Size(60, 20);
            this.textBoxTimeTo.TabIndex = 16;
            this.textBoxTimeTo.Click += new System.EventHandler(this.textBoxTextInputChange_Click);
            this.textBoxTimeTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEnter_KeyDown);
            // 
            // labelChRep
            // 
            this.labelChRep.AutoSize = true;
            this.labelChRep.Location = new System.Drawing.Point(3, 146);
            this.labelChRep.Name = "labelChRep";
            this.labelChRep.Size = new System.Drawing.Size(48, 13);
            this.labelChRep.TabIndex = 17;
            this.labelChRep.Text = "Channels";
            // 
            // buttonCh1rep
            // 
            this.buttonCh1rep.Location = new System.Drawing.Point(3, 164);
            this.buttonCh1rep.Name = "buttonCh1rep";
            this.buttonCh1rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh1rep.TabIndex = 18;
            this.buttonCh1rep.Text = "1";
            this.buttonCh1rep.UseVisualStyleBackColor = true;
            this.buttonCh1rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh2rep
            // 
            this.buttonCh2rep.Location = new System.Drawing.Point(63, 164);
            this.buttonCh2rep.Name = "buttonCh2rep";
            this.buttonCh2rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh2rep.TabIndex = 19;
            this.buttonCh2rep.Text = "2";
            this.buttonCh2rep.UseVisualStyleBackColor = true;
            this.buttonCh2rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh3rep
            // 
            this.buttonCh3rep.Location = new System.Drawing.Point(123, 164);
            this.buttonCh3rep.Name = "buttonCh3rep";
            this.buttonCh3rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh3rep.TabIndex = 20;
            this.buttonCh3rep.Text = "3";
            this.buttonCh3rep.UseVisualStyleBackColor = true;
            this.buttonCh3rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh4rep
            // 
            this.buttonCh4rep.Location = new System.Drawing.Point(183, 164);
            this.buttonCh4rep.Name = "buttonCh4rep";
            this.buttonCh4rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh4rep.TabIndex = 21;
            this.buttonCh4rep.Text = "4";
            this.buttonCh4rep.UseVisualStyleBackColor = true;
            this.buttonCh4rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh5rep
            // 
            this.buttonCh5rep.Location = new System.Drawing.Point(3, 192);
            this.buttonCh5rep.Name = "buttonCh5rep";
            this.buttonCh5rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh5rep.TabIndex = 22;
            this.buttonCh5rep.Text = "5";
            this.buttonCh5rep.UseVisualStyleBackColor = true;
            this.buttonCh5rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh6rep
            // 
            this.buttonCh6rep.Location = new System.Drawing.Point(63, 192);
            this.buttonCh6rep.Name = "buttonCh6rep";
            this.buttonCh6rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh6rep.TabIndex = 23;
            this.buttonCh6rep.Text = "6";
            this.buttonCh6rep.UseVisualStyleBackColor = true;
            this.buttonCh6rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh7rep
            // 
            this.buttonCh7rep.Location = new System.Drawing.Point(123, 192);
            this.buttonCh7rep.Name = "buttonCh7rep";
            this.buttonCh7rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh7rep.TabIndex = 24;
            this.buttonCh7rep.Text = "7";
            this.buttonCh7rep.UseVisualStyleBackColor = true;
            this.buttonCh7rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh8rep
            // 
            this.buttonCh8rep.Location = new System.Drawing.Point(183, 192);
            this.buttonCh8rep.Name = "buttonCh8rep";
            this.buttonCh8rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh8rep.TabIndex = 25;
            this.buttonCh8rep.Text = "8";
            this.buttonCh8rep.UseVisualStyleBackColor = true;
            this.buttonCh8rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh9rep
            // 
            this.buttonCh9rep.Location = new System.Drawing.Point(3, 220);
            this.buttonCh9rep.Name = "buttonCh9rep";
            this.buttonCh9rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh9rep.TabIndex = 26;
            this.buttonCh9rep.Text = "9";
            this.buttonCh9rep.UseVisualStyleBackColor = true;
            this.buttonCh9rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh10rep
            // 
            this.buttonCh10rep.Location = new System.Drawing.Point(63, 220);
            this.buttonCh10rep.Name = "buttonCh10rep";
            this.buttonCh10rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh10rep.TabIndex = 27;
            this.buttonCh10rep.Text = "10";
            this.buttonCh10rep.UseVisualStyleBackColor = true;
            this.buttonCh10rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh11rep
            // 
            this.buttonCh11rep.Location = new System.Drawing.Point(123, 220);
            this.buttonCh11rep.Name = "buttonCh11rep";
            this.buttonCh11rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh11rep.TabIndex = 28;
            this.buttonCh11rep.Text = "11";
            this.buttonCh11rep.UseVisualStyleBackColor = true;
            this.buttonCh11rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh12rep
            // 
            this.buttonCh12rep.Location = new System.Drawing.Point(183, 220);
            this.buttonCh12rep.Name = "buttonCh12rep";
            this.buttonCh12rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh12rep.TabIndex = 29;
            this.buttonCh12rep.Text = "12";
            this.buttonCh12rep.UseVisualStyleBackColor = true;
            this.buttonCh12rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh13rep
            // 
            this.buttonCh13rep.Location = new System.Drawing.Point(3, 248);
            this.buttonCh13rep.Name = "buttonCh13rep";
            this.buttonCh13rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh13rep.TabIndex = 30;
            this.buttonCh13rep.Text = "13";
            this.buttonCh13rep.UseVisualStyleBackColor = true;
            this.buttonCh13rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh14rep
            // 
            this.buttonCh14rep.Location = new System.Drawing.Point(63, 248);
            this.buttonCh14rep.Name = "buttonCh14rep";
            this.buttonCh14rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh14rep.TabIndex = 31;
            this.buttonCh14rep.Text = "14";
            this.buttonCh14rep.UseVisualStyleBackColor = true;
            this.buttonCh14rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh15rep
            // 
            this.buttonCh15rep.Location = new System.Drawing.Point(123, 248);
            this.buttonCh15rep.Name = "buttonCh15rep";
            this.buttonCh15rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh15rep.TabIndex = 32;
            this.buttonCh15rep.Text = "15";
            this.buttonCh15rep.UseVisualStyleBackColor = true;
            this.buttonCh15rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // buttonCh16rep
            // 
            this.buttonCh16rep.Location = new System.Drawing.Point(183, 248);
            this.buttonCh16rep.Name = "buttonCh16rep";
            this.buttonCh16rep.Size = new System.Drawing.Size(56, 25);
            this.buttonCh16rep.TabIndex = 33;
            this.buttonCh16rep.Text = "16";
            this.buttonCh16rep.UseVisualStyleBackColor = true;
            this.buttonCh16rep.Click += new System.EventHandler(this.buttonChrep_Click);
            // 
            // labelHPFReplay
            // 
            this.labelHPFReplay.AutoSize = true;
            this.labelHPFReplay.Location = new System.Drawing.Point(3, 284);
            this.labelHPFReplay.Name = "labelHPFReplay";
            this.labelHPFReplay.Size = new System.Drawing.Size(84, 13);
            this.labelHPFReplay.TabIndex = 34;
            this.labelHPFReplay.Text = "High pass (Hz)";
            // 
            // comboBoxHPFReplay
            // 
            this.comboBoxHPFReplay.FormattingEnabled = true;
            this.comboBoxHPFReplay.Items.AddRange(new object[] {
            "None",
            "0.1",
            "1",
            "10",
            "100",
            "300"});
            this.comboBoxHPFReplay.Location = new System.Drawing.Point(145, 280);
            this.comboBoxHPFReplay.Name = "comboBoxHPFReplay";
            this.comboBoxHPFReplay.Size = new System.Drawing.Size(100, 21);
            this.comboBoxHPFReplay.TabIndex = 35;
            // 
            // labelLPFReplay
            // 
            this.labelLPFReplay.AutoSize = true;
            this.labelLPFReplay.Location = new System.Drawing.Point(3, 310);
            this.labelLPFReplay.Name = "labelLPFReplay";
            this.labelLPFReplay.Size = new System.Drawing.Size(78, 13);
            this.labelLPFReplay.TabIndex = 36;
            this.labelLPFReplay.Text = "Low pass (Hz)";
            // 
            // comboBoxLPFReplay
            // 
            this.comboBoxLPFReplay.FormattingEnabled = true;
            this.comboBoxLPFReplay.Items.AddRange(new object[] {
            "None",
            "100",
            "300",
            "1000",
            "3000",
            "5000",
            "10000"});
            this.comboBoxLPFReplay.Location = new System.Drawing.Point(145, 306);
            this.comboBoxLPFReplay.Name = "comboBoxLPFReplay";
            this.comboBoxLPFReplay.Size = new System.Drawing.Size(100, 21);
            this.comboBoxLPFReplay.TabIndex = 37;
            // 
            // labelDataFormatReplay
            // 
            this.labelDataFormatReplay.AutoSize = true;
            this.labelDataFormatReplay.Location = new System.Drawing.Point(3, 336);
            this.labelDataFormatReplay.Name = "labelDataFormatReplay";
            this.labelDataFormatReplay.Size = new System.Drawing.Size(66, 13);
            this.labelDataFormatReplay.TabIndex = 38;
            this.labelDataFormatReplay.Text = "Data format";
            // 
            // comboBoxDataFormatReplay
            // 
            this.comboBoxDataFormatReplay.FormattingEnabled = true;
            this.comboBoxDataFormatReplay.Items.AddRange(new object[] {
            "Short (16 bit)",
            "CSV"});
            this.comboBoxDataFormatReplay.Location = new System.Drawing.Point(110, 332);
            this.comboBoxDataFormatReplay.Name = "comboBoxDataFormatReplay";
            this.comboBoxDataFormatReplay.Size = new System.Drawing.Size(135, 21);
            this.comboBoxDataFormatReplay.TabIndex = 39;
            // 
            // labelExportDireReplay
            // 
            this.labelExportDireReplay.AutoSize = true;
            this.labelExportDireReplay.Location = new System.Drawing.Point(3, 362);
            this.labelExportDireReplay.Name = "labelExportDireReplay";
            this.labelExportDireReplay.Size = new System.Drawing.Size(36, 13);
            this.labelExportDireReplay.TabIndex = 40;
            this.labelExportDireReplay.Text = "Folder";
            // 
            // textBoxExportDireReplay
            // 
            this.textBoxExportDireReplay.Location = new System.Drawing.Point(60, 358);
            this.textBoxExportDireReplay.Name = "textBoxExportDireReplay";
            this.textBoxExportDireReplay.Size = new System.Drawing.Size(155, 20);
            this.textBoxExportDireReplay.TabIndex = 41;
            // 
            // buttonExportReplay
            // 
            this.buttonExportReplay.Location = new System.Drawing.Point(218, 357);
            this.buttonExportReplay.Name = "buttonExportReplay";
            this.buttonExportReplay.Size = new System.Drawing.Size(27, 22);
            this.buttonExportReplay.TabIndex = 42;
            this.buttonExportReplay.Text = "...";
            this.buttonExportReplay.UseVisualStyleBackColor = true;
            this.buttonExportReplay.Click += new System.EventHandler(this.buttonExportReplay_Click);
            // 
            // labelExportfilenameReplay
            // 
            this.labelExportfilenameReplay.AutoSize = true;
            this.labelExportfilenameReplay.Location = new System.Drawing.Point(3, 388);
            this.labelExportfilenameReplay.Name = "labelExportfilenameReplay";
            this.labelExportfilenameReplay.Size = new System.Drawing.Size(54, 13);
            this.labelExportfilenameReplay.TabIndex = 43;
            this.labelExportfilenameReplay.Text = "File name";
            // 
            // textBoxExportfilenameReplay
            // 
            this.textBoxExportfilenameReplay.Location = new System.Drawing.Point(75, 384);
            this.textBoxExportfilenameReplay.Name = "textBoxExportfilenameReplay";
            this.textBoxExportfilenameReplay.Size = new System.Drawing.Size(170, 20);
            this.textBoxExportfilenameReplay.TabIndex = 44;
            // 
            // labelDelay
            // 
            this.labelDelay.AutoSize = true;
            this.labelDelay.Location = new System.Drawing.Point(3, 414);
            this.labelDelay.Name = "labelDelay";
            this.labelDelay.Size = new System.Drawing.Size(30, 13);
            this.labelDelay.TabIndex = 45;
            this.labelDelay.Text = "Delay";
            // 
            // comboBoxDelay
            // 
            this.comboBoxDelay.FormattingEnabled = true;
            this.comboBoxDelay.Items.AddRange(new object[] {
            "Fast"});
            this.comboBoxDelay.Location = new System.Drawing.Point(145, 410);
            this.comboBoxDelay.Name = "comboBoxDelay";
            this.comboBoxDelay.Size = new System.Drawing.Size(100, 21);
            this.comboBoxDelay.TabIndex = 46;
            // 
            // labelRemainingTraceRepTitle
            // 
            this.labelRemainingTraceRepTitle.AutoSize = true;
            this.labelRemainingTraceRepTitle.Location = new System.Drawing.Point(3, 442);
            this.labelRemainingTraceRepTitle.Name = "labelRemainingTraceRepTitle";
            this.labelRemainingTraceRepTitle.Size = new System.Drawing.Size(30, 13);
            this.labelRemainingTraceRepTitle.TabIndex = 47;
            this.labelRemainingTraceRepTitle.Text = "Trace";
            // 
            // labelRemainingTraceRep
            // 
            this.labelRemainingTraceRep.AutoSize = true;
            this.labelRemainingTraceRep.Location = new System.Drawing.Point(45, 442);
            this.labelRemainingTraceRep.Name = "labelRemainingTraceRep";
            this.labelRemainingTraceRep.Size = new System.Drawing.Size(10, 13);
            this.labelRemainingTraceRep.TabIndex = 48;
            this.labelRemainingTraceRep.Text = "";
            // 
            // labelRemainingRepTitle
            // 
            this.labelRemainingRepTitle.AutoSize = true;
            this.labelRemainingRepTitle.Location = new System.Drawing.Point(110, 442);
            this.labelRemainingRepTitle.Name = "labelRemainingRepTitle";
            this.labelRemainingRepTitle.Size = new System.Drawing.Size(24, 13);
            this.labelRemainingRepTitle.TabIndex = 49;
            this.labelRemainingRepTitle.Text = "Time";
            // 
            // labelRemainingRep
            // 
            this.labelRemainingRep.AutoSize = true;
            this.labelRemainingRep.Location = new System.Drawing.Point(150, 442);
            this.labelRemainingRep.Name = "labelRemainingRep";
            this.labelRemainingRep.Size = new System.Drawing.Size(10, 13);
            this.labelRemainingRep.TabIndex = 50;
            this.labelRemainingRep.Text = "";
            // 
            // panelTimeLineDodai
            // 
            this.panelTimeLineDodai.Controls.Add(this.textBoxTimeLineXMax);
            this.panelTimeLineDodai.Controls.Add(this.textBoxTimeLineXMin);
            this.panelTimeLineDodai.Controls.Add(this.textBoxStimF1Ymax);
            this.panelTimeLineDodai.Controls.Add(this.textBoxStimF1Ymin);
            this.panelTimeLineDodai.Controls.Add(this.textBoxStimF2Ymax);
            this.panelTimeLineDodai.Controls.Add(this.textBoxStimF2Ymin);
            this.panelTimeLineDodai.Controls.Add(this.panelStimF1);
            this.panelTimeLineDodai.Controls.Add(this.panelStimF2);
            this.panelTimeLineDodai.Controls.Add(this.panelreplaychart);
            this.panelTimeLineDodai.Controls.Add(this.pictureBoxTimeLine);
            this.panelTimeLineDodai.Location = new System.Drawing.Point(250, 0);
            this.panelTimeLineDodai.Name = "panelTimeLineDodai";
            this.panelTimeLineDodai.Size = new System.Drawing.Size(1200, 193);
            this.panelTimeLineDodai.TabIndex = 9;
            // 
            // textBoxTimeLineXMax
            // 
            this.textBoxTimeLineXMax.Location = new System.Drawing.Point(1140, 150);
            this.textBoxTimeLineXMax.Name = "textBoxTimeLineXMax";
            this.textBoxTimeLineXMax.Size = new System.Drawing.Size(50, 20);
            this.textBoxTimeLineXMax.TabIndex = 0;
            this.textBoxTimeLineXMax.Visible = false;
            this.textBoxTimeLineXMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTimeLineXMax_KeyDown);
            this.textBoxTimeLineXMax.DoubleClick += new System.EventHandler(this.textBoxTimeLineXMax_DoubleClick);
            // 
            // textBoxTimeLineXMin
            // 
            this.textBoxTimeLineXMin.Location = new System.Drawing.Point(55, 150);
            this.textBoxTimeLineXMin.Name = "textBoxTimeLineXMin";
            this.textBoxTimeLineXMin.Size = new System.Drawing.Size(50, 20);
            this.textBoxTimeLineXMin.TabIndex = 1;
            this.textBoxTimeLineXMin.Visible = false;
            this.textBoxTimeLineXMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTimeLineXMin_KeyDown);
            this.textBoxTimeLineXMin.DoubleClick += new System.EventHandler(this.textBoxTimeLineXMin_DoubleClick);
            // 
            // textBoxStimF1Ymax
            // 
            this.textBoxStimF1Ymax.Location = new System.Drawing.Point(25, 32);
            this.textBoxStimF1Ymax.Name = "textBoxStimF1Ymax";
            this.textBoxStimF1Ymax.Size = new System.Drawing.Size(50, 20);
            this.textBoxStimF1Ymax.TabIndex = 2;
            this.textBoxStimF1Ymax.Visible = false;
            this.textBoxStimF1Ymax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStimF1Ymax_KeyDown);
            this.textBoxStimF1Ymax.DoubleClick += new System.EventHandler(this.textBoxStimF1Ymax_DoubleClick);
            // 
            // textBoxStimF1Ymin
            // 
            this.textBoxStimF1Ymin.Location = new System.Drawing.Point(25, 67);
            this.textBoxStimF1Ymin.Name = "textBoxStimF1Ymin";
            this.textBoxStimF1Ymin.Size = new System.Drawing.Size(50, 20);
            this.textBoxStimF1Ymin.TabIndex = 3;
            this.textBoxStimF1Ymin.Visible = false;
            this.textBoxStimF1Ymin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStimF1Ymin_KeyDown);
            this.textBoxStimF1Ymin.DoubleClick += new System.EventHandler(this.textBoxStimF1Ymin_DoubleClick);
            // 
            // textBoxStimF2Ymax
            // 
            this.textBoxStimF2Ymax.Location = new System.Drawing.Point(25, 88);
            this.textBoxStimF2Ymax.Name = "textBoxStimF2Ymax";
            this.textBoxStimF2Ymax.Size = new System.Drawing.Size(50, 20);
            this.textBoxStimF2Ymax.TabIndex = 4;
            this.textBoxStimF2Ymax.Visible = false;
            this.textBoxStimF2Ymax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStimF2Ymax_KeyDown);
            this.textBoxStimF2Ymax.DoubleClick += new System.EventHandler(this.textBoxStimF2Ymax_DoubleClick);
            // 
            // textBoxStimF2Ymin
            // 
            this.textBoxStimF2Ymin.Location = new System.Drawing.Point(25, 124);
            this.textBoxStimF2Ymin.Name = "textBoxStimF2Ymin";
            this.textBoxStimF2Ymin.Size = new System.Drawing.Size(50, 20);
            this.textBoxStimF2Ymin.TabIndex = 5;
            this.textBoxStimF2Ymin.Visible = false;
            this.textBoxStimF2Ymin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStimF2Ymin_KeyDown);
            this.textBoxStimF2Ymin.DoubleClick += new System.EventHandler(this.textBoxStimF2Ymin_DoubleClick);
            // 
            // panelStimF1
            // 
            this.panelStimF1.BackColor = System.Drawing.Color.White;
            this.panelStimF1.Location = new System.Drawing.Point(80, 32);
            this.panelStimF1.Name = "panelStimF1";
            this.panelStimF1.Size = new System.Drawing.Size(1100, 56);
            this.panelStimF1.TabIndex = 6;
            this.panelStimF1.Click += new System.EventHandler(this.panelStimF1_Click);
            this.panelStimF1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelStimF1_Paint);
            // 
            // panelStimF2
            // 
            this.panelStimF2.BackColor = System.Drawing.Color.White;
            this.panelStimF2.Location = new System.Drawing.Point(80, 88);
            this.panelStimF2.Name = "panelStimF2";
            this.panelStimF2.Size = new System.Drawing.Size(1100, 56);
            this.panelStimF2.TabIndex = 7;
            this.panelStimF2.Click += new System.EventHandler(this.panelStimF2_Click);
            this.panelStimF2.Paint += new System.Windows.Forms.PaintEventHandler(this.panelStimF2_Paint);
            // 
            // panelreplaychart
            // 
            this.panelreplaychart.BackColor = System.Drawing.Color.White;
            this.panelreplaychart.Location = new System.Drawing.Point(0, 19);
            this.panelreplaychart.Name = "panelreplaychart";
            this.panelreplaychart.Size = new System.Drawing.Size(1200, 174);
            this.panelreplaychart.TabIndex = 8;
            this.panelreplaychart.Visible = false;
            // 
            // pictureBoxTimeLine
            // 
            this.pictureBoxTimeLine.BackColor = System.Drawing.Color.White;
            this.pictureBoxTimeLine.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxTimeLine.Name = "pictureBoxTimeLine";
            this.pictureBoxTimeLine.Size = new System.Drawing.Size(1200, 193);
            this.pictureBoxTimeLine.TabIndex = 9;
            this.pictureBoxTimeLine.TabStop = false;
            this.pictureBoxTimeLine.Click += new System.EventHandler(this.pictureBoxTimeLine_Click);
            this.pictureBoxTimeLine.DoubleClick += new System.EventHandler(this.pictureBoxTimeLine_DoubleClick);
            // 
            // panelRawDataDodai
            // 
            this.panelRawDataDodai.Controls.Add(this.panelRawData1);
            this.panelRawDataDodai.Location = new System.Drawing.Point(250, 193);
            this.panelRawDataDodai.Name = "panelRawDataDodai";
            this.panelRawDataDodai.Size = new System.Drawing.Size(1200, 220);
            this.panelRawDataDodai.TabIndex = 10;
            // 
            // panelRawData1
            // 
            this.panelRawData1.BackColor = System.Drawing.Color.White;
            this.panelRawData1.ContextMenuStrip = this.contextMenuRaw;
            this.panelRawData1.Location = new System.Drawing.Point(0, 19);
            this.panelRawData1.Name = "panelRawData1";
            this.panelRawData1.Size = new System.Drawing.Size(1200, 201);
            this.panelRawData1.TabIndex = 0;
            this.panelRawData1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRawData1_Paint);
            this.panelRawData1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelRawData1_MouseClick);
            // 
            // panelRawDataUpDodai
            // 
            this.panelRawDataUpDodai.Controls.Add(this.textBoxRawYMax);
            this.panelRawDataUpDodai.Controls.Add(this.textBoxRawYMin);
            this.panelRawDataUpDodai.Controls.Add(this.textBoxRawXMax);
            this.panelRawDataUpDodai.Controls.Add(this.textBoxRawXMin);
            this.panelRawDataUpDodai.Controls.Add(this.panelRawDataUp);
            this.panelRawDataUpDodai.Controls.Add(this.pictureBoxRawData);
            this.panelRawDataUpDodai.Location = new System.Drawing.Point(250, 412);
            this.panelRawDataUpDodai.Name = "panelRawDataUpDodai";
            this.panelRawDataUpDodai.Size = new System.Drawing.Size(600, 387);
            this.panelRawDataUpDodai.TabIndex = 11;
            // 
            // textBoxRawYMax
            // 
            this.textBoxRawYMax.Location = new System.Drawing.Point(29, 52);
            this.textBoxRawYMax.Name = "textBoxRawYMax";
            this.textBoxRawYMax.Size = new System.Drawing.Size(50, 20);
            this.textBoxRawYMax.TabIndex = 0;
            this.textBoxRawYMax.Visible = false;
            this.textBoxRawYMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRawYMax_KeyDown);
            this.textBoxRawYMax.DoubleClick += new System.EventHandler(this.textBoxRawYMax_DoubleClick);
            // 
            // textBoxRawYMin
            // 
            this.textBoxRawYMin.Location = new System.Drawing.Point(29, 319);
            this.textBoxRawYMin.Name = "textBoxRawYMin";
            this.textBoxRawYMin.Size = new System.Drawing.Size(50, 20);
            this.textBoxRawYMin.TabIndex = 1;
            this.textBoxRawYMin.Visible = false;
            this.textBoxRawYMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRawYMin_KeyDown);
            this.textBoxRawYMin.DoubleClick += new System.EventHandler(this.textBoxRawYMin_DoubleClick);
            // 
            // textBoxRawXMax
            // 
            this.textBoxRawXMax.Location = new System.Drawing.Point(524, 334);
            this.textBoxRawXMax.Name = "textBoxRawXMax";
            this.textBoxRawXMax.Size = new System.Drawing.Size(50, 20);
            this.textBoxRawXMax.TabIndex = 2;
            this.textBoxRawXMax.Visible = false;
            this.textBoxRawXMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRawXMax_KeyDown);
            this.textBoxRawXMax.DoubleClick += new System.EventHandler(this.textBoxRawXMax_DoubleClick);
            // 
            // textBoxRawXMin
            // 
            this.textBoxRawXMin.Location = new System.Drawing.Point(59, 334);
            this.textBoxRawXMin.Name = "textBoxRawXMin";
            this.textBoxRawXMin.Size = new System.Drawing.Size(50, 20);
            this.textBoxRawXMin.TabIndex = 3;
            this.textBoxRawXMin.Visible = false;
            this.textBoxRawXMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRawXMin_KeyDown);
            this.textBoxRawXMin.DoubleClick += new System.EventHandler(this.textBoxRawXMin_DoubleClick);
            // 
            // panelRawDataUp
            // 
            this.panelRawDataUp.BackColor = System.Drawing.Color.White;
            this.panelRawDataUp.ContextMenuStrip = this.contextMenuRawUp;
            this.panelRawDataUp.Location = new System.Drawing.Point(84, 62);
            this.panelRawDataUp.Name = "panelRawDataUp";
            this.panelRawDataUp.Size = new System.Drawing.Size(480, 267);
            this.panelRawDataUp.TabIndex = 4;
            this.panelRawDataUp.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRawDataUp_Paint);
            this.panelRawDataUp.DoubleClick += new System.EventHandler(this.panelRawDataUp_DoubleClick);
            this.panelRawDataUp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelRawDataUp_MouseClick);
            this.panelRawDataUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelRawDataUp_MouseDown);
            this.panelRawDataUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelRawDataUp_MouseUp);
            this.panelRawDataUp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelRawDataUp_MouseMove);
            this.panelRawDataUp.MouseLeave += new System.EventHandler(this.panelRawDataUp_MouseLeave);
            // 
            // pictureBoxRawData
            // 
            this.pictureBoxRawData.BackColor = System.Drawing.Color.White;
            this.pictureBoxRawData.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxRawData.Name = "pictureBoxRawData";
            this.pictureBoxRawData.Size = new System.Drawing.Size(600, 387);
            this.pictureBoxRawData.TabIndex = 5;
            this.pictureBoxRawData.TabStop = false;
            this.pictureBoxRawData.Click += new System.EventHandler(this.pictureBoxRawData_Click);
            // 
            // panelFreqDodai
            // 
            this.panelFreqDodai.Controls.Add(this.textBoxFreqYMax);
            this.panelFreqDodai.Controls.Add(this.textBoxFreqYMin);
            this.panelFreqDodai.Controls.Add(this.textBoxFreqXMax);
            this.panelFreqDodai.Controls.Add(this.textBoxFreqXMin);
            this.panelFreqDodai.Controls.Add(this.panelFreq);
            this.panelFreqDodai.Controls.Add(this.pictureBoxFreq);
            this.panelFreqDodai.Location = new System.Drawing.Point(850, 412);
            this.panelFreqDodai.Name = "panelFreqDodai";
            this.panelFreqDodai.Size = new System.Drawing.Size(600, 387);
            this.panelFreqDodai.TabIndex = 12;
            // 
            // textBoxFreqYMax
            // 
            this.textBoxFreqYMax.Location = new System.Drawing.Point(29, 52);
            this.textBoxFreqYMax.Name = "textBoxFreqYMax";
            this.textBoxFreqYMax.Size = new System.Drawing.Size(50, 20);
            this.textBoxFreqYMax.TabIndex = 0;
            this.textBoxFreqYMax.Visible = false;
            this.textBoxFreqYMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFreqYMax_KeyDown);
            this.textBoxFreqYMax.DoubleClick += new System.EventHandler(this.textBoxFreqYMax_DoubleClick);
            // 
            // textBoxFreqYMin
            // 
            this.textBoxFreqYMin.Location = new System.Drawing.Point(29, 319);
            this.textBoxFreqYMin.Name = "textBoxFreqYMin";
            this.textBoxFreqYMin.Size = new System.Drawing.Size(50, 20);
            this.textBoxFreqYMin.TabIndex = 1;
            this.textBoxFreqYMin.Visible = false;
            this.textBoxFreqYMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFreqYMin_KeyDown);
            this.textBoxFreqYMin.DoubleClick += new System.EventHandler(this.textBoxFreqYMin_DoubleClick);
            // 
            // textBoxFreqXMax
            // 
            this.textBoxFreqXMax.Location = new System.Drawing.Point(524, 334);
            this.textBoxFreqXMax.Name = "textBoxFreqXMax";
            this.textBoxFreqXMax.Size = new System.Drawing.Size(50, 20);
            this.textBoxFreqXMax.TabIndex = 2;
            this.textBoxFreqXMax.Visible = false;
            this.textBoxFreqXMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFreqXMax_KeyDown);
            this.textBoxFreqXMax.DoubleClick += new System.EventHandler(this.textBoxFreqXMax_DoubleClick);
            // 
            // textBoxFreqXMin
            // 
            this.textBoxFreqXMin.Location = new System.Drawing.Point(59, 334);
            this.textBoxFreqXMin.Name = "textBoxFreqXMin";
            this.textBoxFreqXMin.Size = new System.Drawing.Size(50, 20);
            this.textBoxFreqXMin.TabIndex = 3;
            this.textBoxFreqXMin.Visible = false;
            this.textBoxFreqXMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFreqXMin_KeyDown);
            this.textBoxFreqXMin.DoubleClick += new System.EventHandler(this.textBoxFreqXMin_DoubleClick);
            // 
            // panelFreq
            // 
            this.panelFreq.BackColor = System.Drawing.Color.White;
            this.panelFreq.ContextMenuStrip = this.contextMenuFreq;
            this.panelFreq.Location = new System.Drawing.Point(84, 62);
            this.panelFreq.Name = "panelFreq";
            this.panelFreq.Size = new System.Drawing.Size(480, 267);
            this.panelFreq.TabIndex = 4;
            this.panelFreq.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFreq_Paint);
            this.panelFreq.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelFreq_MouseClick);
            this.panelFreq.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelFreq_MouseMove);
            this.panelFreq.DoubleClick += new System.EventHandler(this.PanelFreq_DoubleClick);
            // 
            // pictureBoxFreq
            // 
            this.pictureBoxFreq.BackColor = System.Drawing.Color.White;
            this.pictureBoxFreq.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxFreq.Name = "pictureBoxFreq";
            this.pictureBoxFreq.Size = new System.Drawing.Size(600, 387);
            this.pictureBoxFreq.TabIndex = 5;
            this.pictureBoxFreq.TabStop = false;
            this.pictureBoxFreq.Click += new System.EventHandler(this.pictureBoxFreq_Click);
            // 
            // contextMenuRaw
            // 
            this.contextMenuRaw.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRawX,
            this.toolStripMenuItemRawY,
            this.toolStripMenuItemRawPref,
            this.toolStripMenuItemType,
            this.toolStripMenuItemCopyImage16});
            this.contextMenuRaw.Name = "contextMenuRaw";
            this.contextMenuRaw.Size = new System.Drawing.Size(181, 114);
            // 
            // toolStripMenuItemRawX
            // 
            this.toolStripMenuItemRawX.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemRawX1,
            this.MenuItemRawX10,
            this.MenuItemRawX20,
            this.MenuItemRawX50,
            this.MenuItemRawX100,
            this.MenuItemRawX200,
            this.MenuItemRawX300,
            this.MenuItemRawX400,
            this.MenuItemRawX500});
            this.toolStripMenuItemRawX.Name = "toolStripMenuItemRawX";
            this.toolStripMenuItemRawX.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemRawX.Text = "Duration (ms)";
            // 
            // MenuItemRawX1
            // 
            this.MenuItemRawX1.Name = "MenuItemRawX1";
            this.MenuItemRawX1.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX1.Text = "1";
            this.MenuItemRawX1.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX10
            // 
            this.MenuItemRawX10.Name = "MenuItemRawX10";
            this.MenuItemRawX10.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX10.Text = "10";
            this.MenuItemRawX10.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX20
            // 
            this.MenuItemRawX20.Name = "MenuItemRawX20";
            this.MenuItemRawX20.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX20.Text = "20";
            this.MenuItemRawX20.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX50
            // 
            this.MenuItemRawX50.Name = "MenuItemRawX50";
            this.MenuItemRawX50.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX50.Text = "50";
            this.MenuItemRawX50.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX100
            // 
            this.MenuItemRawX100.Name = "MenuItemRawX100";
            this.MenuItemRawX100.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX100.Text = "100";
            this.MenuItemRawX100.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX200
            // 
            this.MenuItemRawX200.Name = "MenuItemRawX200";
            this.MenuItemRawX200.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX200.Text = "200";
            this.MenuItemRawX200.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX300
            // 
            this.MenuItemRawX300.Name = "MenuItemRawX300";
            this.MenuItemRawX300.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX300.Text = "300";
            this.MenuItemRawX300.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX400
            // 
            this.MenuItemRawX400.Name = "MenuItemRawX400";
            this.MenuItemRawX400.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX400.Text = "400";
            this.MenuItemRawX400.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // MenuItemRawX500
            // 
            this.MenuItemRawX500.Name = "MenuItemRawX500";
            this.MenuItemRawX500.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawX500.Text = "500";
            this.MenuItemRawX500.Click += new System.EventHandler(this.comboduration_SelectedIndexChanged);
            // 
            // toolStripMenuItemRawY
            // 
            this.toolStripMenuItemRawY.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemRawYAuto,
            this.MenuItemRawY5000,
            this.MenuItemRawY2500,
            this.MenuItemRawY2000,
            this.MenuItemRawY1000,
            this.MenuItemRawY500,
            this.MenuItemRawY250,
            this.MenuItemRawY100,
            this.MenuItemRawY50,
            this.MenuItemRawY25,
            this.MenuItemRawY10,
            this.MenuItemRawY5,
            this.MenuItemRawY2_5,
            this.MenuItemRawY1});
            this.toolStripMenuItemRawY.Name = "toolStripMenuItemRawY";
            this.toolStripMenuItemRawY.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemRawY.Text = "Voltage (μV)";
            // 
            // MenuItemRawYAuto
            // 
            this.MenuItemRawYAuto.Name = "MenuItemRawYAuto";
            this.MenuItemRawYAuto.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawYAuto.Text = "Autoscale";
            this.MenuItemRawYAuto.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY5000
            // 
            this.MenuItemRawY5000.Name = "MenuItemRawY5000";
            this.MenuItemRawY5000.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY5000.Text = "5000";
            this.MenuItemRawY5000.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY2500
            // 
            this.MenuItemRawY2500.Name = "MenuItemRawY2500";
            this.MenuItemRawY2500.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY2500.Text = "2500";
            this.MenuItemRawY2500.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY2000
            // 
            this.MenuItemRawY2000.Name = "MenuItemRawY2000";
            this.MenuItemRawY2000.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY2000.Text = "2000";
            this.MenuItemRawY2000.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY1000
            // 
            this.MenuItemRawY1000.Name = "MenuItemRawY1000";
            this.MenuItemRawY1000.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY1000.Text = "1000";
            this.MenuItemRawY1000.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY500
            // 
            this.MenuItemRawY500.Name = "MenuItemRawY500";
            this.MenuItemRawY500.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY500.Text = "500";
            this.MenuItemRawY500.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY250
            // 
            this.MenuItemRawY250.Name = "MenuItemRawY250";
            this.MenuItemRawY250.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY250.Text = "250";
            this.MenuItemRawY250.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY100
            // 
            this.MenuItemRawY100.Name = "MenuItemRawY100";
            this.MenuItemRawY100.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY100.Text = "100";
            this.MenuItemRawY100.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY50
            // 
            this.MenuItemRawY50.Name = "MenuItemRawY50";
            this.MenuItemRawY50.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY50.Text = "50";
            this.MenuItemRawY50.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY25
            // 
            this.MenuItemRawY25.Name = "MenuItemRawY25";
            this.MenuItemRawY25.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY25.Text = "25";
            this.MenuItemRawY25.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY10
            // 
            this.MenuItemRawY10.Name = "MenuItemRawY10";
            this.MenuItemRawY10.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY10.Text = "10";
            this.MenuItemRawY10.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY5
            // 
            this.MenuItemRawY5.Name = "MenuItemRawY5";
            this.MenuItemRawY5.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY5.Text = "5";
            this.MenuItemRawY5.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY2_5
            // 
            this.MenuItemRawY2_5.Name = "MenuItemRawY2_5";
            this.MenuItemRawY2_5.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY2_5.Text = "2.5";
            this.MenuItemRawY2_5.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // MenuItemRawY1
            // 
            this.MenuItemRawY1.Name = "MenuItemRawY1";
            this.MenuItemRawY1.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawY1.Text = "1";
            this.MenuItemRawY1.Click += new System.EventHandler(this.combovoltage_SelectedIndexChanged);
            // 
            // toolStripMenuItemRawPref
            // 
            this.toolStripMenuItemRawPref.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemRawPrefLine,
            this.MenuItemRawPrefBack,
            this.MenuItemRawPrefGrid,
            this.MenuItemRawPrefDefalt});
            this.toolStripMenuItemRawPref.Name = "toolStripMenuItemRawPref";
            this.toolStripMenuItemRawPref.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemRawPref.Text = "Preference";
            // 
            // MenuItemRawPrefLine
            // 
            this.MenuItemRawPrefLine.Name = "MenuItemRawPrefLine";
            this.MenuItemRawPrefLine.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawPrefLine.Text = "Line color";
            this.MenuItemRawPrefLine.Click += new System.EventHandler(this.MenuItemRawPrefLine_Click);
            // 
            // MenuItemRawPrefBack
            // 
            this.MenuItemRawPrefBack.Name = "MenuItemRawPrefBack";
            this.MenuItemRawPrefBack.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawPrefBack.Text = "Background color";
            this.MenuItemRawPrefBack.Click += new System.EventHandler(this.MenuItemRawPrefBack_Click);
            // 
            // MenuItemRawPrefGrid
            // 
            this.MenuItemRawPrefGrid.Name = "MenuItemRawPrefGrid";
            this.MenuItemRawPrefGrid.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawPrefGrid.Text = "Grid color";
            this.MenuItemRawPrefGrid.Click += new System.EventHandler(this.MenuItemRawPrefGrid_Click);
            // 
            // MenuItemRawPrefDefalt
            // 
            this.MenuItemRawPrefDefalt.Name = "MenuItemRawPrefDefalt";
            this.MenuItemRawPrefDefalt.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawPrefDefalt.Text = "Default";
            this.MenuItemRawPrefDefalt.Click += new System.EventHandler(this.MenuItemRawPrefDefalt_Click);
            // 
            // toolStripMenuItemType
            // 
            this.toolStripMenuItemType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TypeMenuItemAB,
            this.TypeMenuItemC});
            this.toolStripMenuItemType.Name = "toolStripMenuItemType";
            this.toolStripMenuItemType.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemType.Text = "Type";
            // 
            // TypeMenuItemAB
            // 
            this.TypeMenuItemAB.Name = "TypeMenuItemAB";
            this.TypeMenuItemAB.Size = new System.Drawing.Size(180, 22);
            this.TypeMenuItemAB.Text = "A/B (4 x 4)";
            this.TypeMenuItemAB.Click += new System.EventHandler(this.TypeMenuItemAB_Click);
            // 
            // TypeMenuItemC
            // 
            this.TypeMenuItemC.Name = "TypeMenuItemC";
            this.TypeMenuItemC.Size = new System.Drawing.Size(180, 22);
            this.TypeMenuItemC.Text = "C (8 x 2)";
            this.TypeMenuItemC.Click += new System.EventHandler(this.TypeMenuItemC_Click);
            // 
            // toolStripMenuItemCopyImage16
            // 
            this.toolStripMenuItemCopyImage16.Name = "toolStripMenuItemCopyImage16";
            this.toolStripMenuItemCopyImage16.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemCopyImage16.Text = "Copy image";
            this.toolStripMenuItemCopyImage16.Click += new System.EventHandler(this.toolStripMenuItemCopyImage16_Click);
            // 
            // contextMenuRawUp
            // 
            this.contextMenuRawUp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRawUpX,
            this.toolStripMenuItemRawUpYAuto,
            this.toolStripMenuItemRawUpYUnit,
            this.toolStripMenuItemRawUpPref,
            this.toolStripMenuItemCopyImageRawData});
            this.contextMenuRawUp.Name = "contextMenuRawUp";
            this.contextMenuRawUp.Size = new System.Drawing.Size(181, 114);
            // 
            // toolStripMenuItemRawUpX
            // 
            this.toolStripMenuItemRawUpX.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemRawUpX01,
            this.MenuItemRawUpX05,
            this.MenuItemRawUpX1,
            this.MenuItemRawUpX3,
            this.MenuItemRawUpX5,
            this.MenuItemRawUpX10});
            this.toolStripMenuItemRawUpX.Name = "toolStripMenuItemRawUpX";
            this.toolStripMenuItemRawUpX.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemRawUpX.Text = "Duration (s)";
            // 
            // MenuItemRawUpX01
            // 
            this.MenuItemRawUpX01.Name = "MenuItemRawUpX01";
            this.MenuItemRawUpX01.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpX01.Text = "0.1";
            this.MenuItemRawUpX01.Click += new System.EventHandler(this.comboBoxDurationSelectCh_SelectedIndexChanged);
            // 
            // MenuItemRawUpX05
            // 
            this.MenuItemRawUpX05.Name = "MenuItemRawUpX05";
            this.MenuItemRawUpX05.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpX05.Text = "0.5";
            this.MenuItemRawUpX05.Click += new System.EventHandler(this.comboBoxDurationSelectCh_SelectedIndexChanged);
            // 
            // MenuItemRawUpX1
            // 
            this.MenuItemRawUpX1.Name = "MenuItemRawUpX1";
            this.MenuItemRawUpX1.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpX1.Text = "1";
            this.MenuItemRawUpX1.Click += new System.EventHandler(this.comboBoxDurationSelectCh_SelectedIndexChanged);
            // 
            // MenuItemRawUpX3
            // 
            this.MenuItemRawUpX3.Name = "MenuItemRawUpX3";
            this.MenuItemRawUpX3.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpX3.Text = "3";
            this.MenuItemRawUpX3.Click += new System.EventHandler(this.comboBoxDurationSelectCh_SelectedIndexChanged);
            // 
            // MenuItemRawUpX5
            // 
            this.MenuItemRawUpX5.Name = "MenuItemRawUpX5";
            this.MenuItemRawUpX5.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpX5.Text = "5";
            this.MenuItemRawUpX5.Click += new System.EventHandler(this.comboBoxDurationSelectCh_SelectedIndexChanged);
            // 
            // MenuItemRawUpX10
            // 
            this.MenuItemRawUpX10.Name = "MenuItemRawUpX10";
            this.MenuItemRawUpX10.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpX10.Text = "10";
            this.MenuItemRawUpX10.Click += new System.EventHandler(this.comboBoxDurationSelectCh_SelectedIndexChanged);
            // 
            // toolStripMenuItemRawUpYAuto
            // 
            this.toolStripMenuItemRawUpYAuto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemRawUpYAutoOn,
            this.MenuItemRawUpYAutoOff});
            this.toolStripMenuItemRawUpYAuto.Name = "toolStripMenuItemRawUpYAuto";
            this.toolStripMenuItemRawUpYAuto.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemRawUpYAuto.Text = "Autoscale";
            // 
            // MenuItemRawUpYAutoOn
            // 
            this.MenuItemRawUpYAutoOn.Name = "MenuItemRawUpYAutoOn";
            this.MenuItemRawUpYAutoOn.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpYAutoOn.Text = "On";
            this.MenuItemRawUpYAutoOn.Click += new System.EventHandler(this.checkBoxRawAuto_CheckedChanged);
            // 
            // MenuItemRawUpYAutoOff
            // 
            this.MenuItemRawUpYAutoOff.Name = "MenuItemRawUpYAutoOff";
            this.MenuItemRawUpYAutoOff.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpYAutoOff.Text = "Off";
            this.MenuItemRawUpYAutoOff.Click += new System.EventHandler(this.checkBoxRawAuto_CheckedChanged);
            // 
            // toolStripMenuItemRawUpYUnit
            // 
            this.toolStripMenuItemRawUpYUnit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemRawUpYUnitμV,
            this.MenuItemRawUpYUnitmV});
            this.toolStripMenuItemRawUpYUnit.Name = "toolStripMenuItemRawUpYUnit";
            this.toolStripMenuItemRawUpYUnit.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemRawUpYUnit.Text = "Voltage unit";
            // 
            // MenuItemRawUpYUnitμV
            // 
            this.MenuItemRawUpYUnitμV.Name = "MenuItemRawUpYUnitμV";
            this.MenuItemRawUpYUnitμV.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpYUnitμV.Text = "μV";
            this.MenuItemRawUpYUnitμV.Click += new System.EventHandler(this.MenuItemRawUpYaxisUnitμV_Click);
            // 
            // MenuItemRawUpYUnitmV
            // 
            this.MenuItemRawUpYUnitmV.Name = "MenuItemRawUpYUnitmV";
            this.MenuItemRawUpYUnitmV.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpYUnitmV.Text = "mV";
            this.MenuItemRawUpYUnitmV.Click += new System.EventHandler(this.MenuItemRawUpYaxisUnitmV_Click);
            // 
            // toolStripMenuItemRawUpPref
            // 
            this.toolStripMenuItemRawUpPref.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemRawUpPrefLine,
            this.MenuItemRawUpPrefBack,
            this.MenuItemRawUpPrefGrid,
            this.MenuItemRawUpPrefDefault});
            this.toolStripMenuItemRawUpPref.Name = "toolStripMenuItemRawUpPref";
            this.toolStripMenuItemRawUpPref.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemRawUpPref.Text = "Preference";
            // 
            // MenuItemRawUpPrefLine
            // 
            this.MenuItemRawUpPrefLine.Name = "MenuItemRawUpPrefLine";
            this.MenuItemRawUpPrefLine.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpPrefLine.Text = "Line color";
            this.MenuItemRawUpPrefLine.Click += new System.EventHandler(this.MenuItemRawUpPrefLine_Click);
            // 
            // MenuItemRawUpPrefBack
            // 
            this.MenuItemRawUpPrefBack.Name = "MenuItemRawUpPrefBack";
            this.MenuItemRawUpPrefBack.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpPrefBack.Text = "Background color";
            this.MenuItemRawUpPrefBack.Click += new System.EventHandler(this.MenuItemRawUpPrefBack_Click);
            // 
            // MenuItemRawUpPrefGrid
            // 
            this.MenuItemRawUpPrefGrid.Name = "MenuItemRawUpPrefGrid";
            this.MenuItemRawUpPrefGrid.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpPrefGrid.Text = "Grid color";
            this.MenuItemRawUpPrefGrid.Click += new System.EventHandler(this.MenuItemRawUpPrefGrid_Click);
            // 
            // MenuItemRawUpPrefDefault
            // 
            this.MenuItemRawUpPrefDefault.Name = "MenuItemRawUpPrefDefault";
            this.MenuItemRawUpPrefDefault.Size = new System.Drawing.Size(180, 22);
            this.MenuItemRawUpPrefDefault.Text = "Default";
            this.MenuItemRawUpPrefDefault.Click += new System.EventHandler(this.MenuItemRawUpPrefDefault_Click);
            // 
            // toolStripMenuItemCopyImageRawData
            // 
            this.toolStripMenuItemCopyImageRawData.Name = "toolStripMenuItemCopyImageRawData";
            this.toolStripMenuItemCopyImageRawData.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemCopyImageRawData.Text = "Copy image";
            this.toolStripMenuItemCopyImageRawData.Click += new System.EventHandler(this.toolStripMenuItemCopyImageRawData_Click);
            // 
            // contextMenuFreq
            // 
            this.contextMenuFreq.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFreqYAuto,
            this.toolStripMenuItemFreqYUnit,
            this.toolStripMenuItemFreqXUnit,
            this.toolStripMenuItemStepFilter,
            this.toolStripMenuItemFreqPref,
            this.toolStripMenuItemCopyImage,
            this.toolStripMenuItemCopyData});
            this.contextMenuFreq.Name = "contextMenuFreq";
            this.contextMenuFreq.Size = new System.Drawing.Size(181, 158);
            // 
            // toolStripMenuItemFreqYAuto
            // 
            this.toolStripMenuItemFreqYAuto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFreqYAutoOn,
            this.MenuItemFreqYAutoOff});
            this.toolStripMenuItemFreqYAuto.Name = "toolStripMenuItemFreqYAuto";
            this.toolStripMenuItemFreqYAuto.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFreqYAuto.Text = "Autoscale";
            // 
            // MenuItemFreqYAutoOn
            // 
            this.MenuItemFreqYAutoOn.Name = "MenuItemFreqYAutoOn";
            this.MenuItemFreqYAutoOn.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqYAutoOn.Text = "On";
            this.MenuItemFreqYAutoOn.Click += new System.EventHandler(this.checkBoxFreqAuto_CheckedChanged);
            // 
            // MenuItemFreqYAutoOff
            // 
            this.MenuItemFreqYAutoOff.Name = "MenuItemFreqYAutoOff";
            this.MenuItemFreqYAutoOff.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqYAutoOff.Text = "Off";
            this.MenuItemFreqYAutoOff.Click += new System.EventHandler(this.checkBoxFreqAuto_CheckedChanged);
            // 
            // toolStripMenuItemFreqYUnit
            // 
            this.toolStripMenuItemFreqYUnit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFreqYUnitμV,
            this.MenuItemFreqYUnitmV});
            this.toolStripMenuItemFreqYUnit.Name = "toolStripMenuItemFreqYUnit";
            this.toolStripMenuItemFreqYUnit.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFreqYUnit.Text = "Voltage unit";
            // 
            // MenuItemFreqYUnitμV
            // 
            this.MenuItemFreqYUnitμV.Name = "MenuItemFreqYUnitμV";
            this.MenuItemFreqYUnitμV.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqYUnitμV.Text = "μV";
            this.MenuItemFreqYUnitμV.Click += new System.EventHandler(this.MenuItemFreqYaxisUnitμV_Click);
            // 
            // MenuItemFreqYUnitmV
            // 
            this.MenuItemFreqYUnitmV.Name = "MenuItemFreqYUnitmV";
            this.MenuItemFreqYUnitmV.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqYUnitmV.Text = "mV";
            this.MenuItemFreqYUnitmV.Click += new System.EventHandler(this.MenuItemFreqYaxisUnitmV_Click);
            // 
            // toolStripMenuItemFreqXUnit
            // 
            this.toolStripMenuItemFreqXUnit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFreqXaxisSec,
            this.MenuItemFreqXaxisMin});
            this.toolStripMenuItemFreqXUnit.Name = "toolStripMenuItemFreqXUnit";
            this.toolStripMenuItemFreqXUnit.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFreqXUnit.Text = "Time unit";
            // 
            // MenuItemFreqXaxisSec
            // 
            this.MenuItemFreqXaxisSec.Name = "MenuItemFreqXaxisSec";
            this.MenuItemFreqXaxisSec.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqXaxisSec.Text = "sec";
            this.MenuItemFreqXaxisSec.Click += new System.EventHandler(this.MenuItemFreqXaxisSec_Click);
            // 
            // MenuItemFreqXaxisMin
            // 
            this.MenuItemFreqXaxisMin.Name = "MenuItemFreqXaxisMin";
            this.MenuItemFreqXaxisMin.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqXaxisMin.Text = "min";
            this.MenuItemFreqXaxisMin.Click += new System.EventHandler(this.MenuItemFreqXaxisMin_Click);
            // 
            // toolStripMenuItemStepFilter
            // 
            this.toolStripMenuItemStepFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemStepFilter1,
            this.MenuItemStepFilter2,
            this.MenuItemStepFilterAll});
            this.toolStripMenuItemStepFilter.Name = "toolStripMenuItemStepFilter";
            this.toolStripMenuItemStepFilter.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemStepFilter.Text = "Step";
            // 
            // MenuItemStepFilter1
            // 
            this.MenuItemStepFilter1.Name = "MenuItemStepFilter1";
            this.MenuItemStepFilter1.Size = new System.Drawing.Size(180, 22);
            this.MenuItemStepFilter1.Text = "Step 1";
            this.MenuItemStepFilter1.Click += new System.EventHandler(this.MenuItemStepFilter1_Click);
            // 
            // MenuItemStepFilter2
            // 
            this.MenuItemStepFilter2.Name = "MenuItemStepFilter2";
            this.MenuItemStepFilter2.Size = new System.Drawing.Size(180, 22);
            this.MenuItemStepFilter2.Text = "Step 2";
            this.MenuItemStepFilter2.Click += new System.EventHandler(this.MenuItemStepFilter2_Click);
            // 
            // MenuItemStepFilterAll
            // 
            this.MenuItemStepFilterAll.Name = "MenuItemStepFilterAll";
            this.MenuItemStepFilterAll.Size = new System.Drawing.Size(180, 22);
            this.MenuItemStepFilterAll.Text = "All";
            this.MenuItemStepFilterAll.Click += new System.EventHandler(this.MenuItemStepFilterAll_Click);
            // 
            // toolStripMenuItemFreqPref
            // 
            this.toolStripMenuItemFreqPref.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFreqPrefLine,
            this.MenuItemFreqPrefBack,
            this.MenuItemFreqPrefGrid,
            this.MenuItemPrefDefault});
            this.toolStripMenuItemFreqPref.Name = "toolStripMenuItemFreqPref";
            this.toolStripMenuItemFreqPref.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFreqPref.Text = "Preference";
            // 
            // MenuItemFreqPrefLine
            // 
            this.MenuItemFreqPrefLine.Name = "MenuItemFreqPrefLine";
            this.MenuItemFreqPrefLine.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqPrefLine.Text = "Line color";
            this.MenuItemFreqPrefLine.Click += new System.EventHandler(this.MenuItemFreqPrefLine_Click);
            // 
            // MenuItemFreqPrefBack
            // 
            this.MenuItemFreqPrefBack.Name = "MenuItemFreqPrefBack";
            this.MenuItemFreqPrefBack.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqPrefBack.Text = "Background color";
            this.MenuItemFreqPrefBack.Click += new System.EventHandler(this.MenuItemFreqPrefBack_Click);
            // 
            // MenuItemFreqPrefGrid
            // 
            this.MenuItemFreqPrefGrid.Name = "MenuItemFreqPrefGrid";
            this.MenuItemFreqPrefGrid.Size = new System.Drawing.Size(180, 22);
            this.MenuItemFreqPrefGrid.Text = "Grid color";
            this.MenuItemFreqPrefGrid.Click += new System.EventHandler(this.MenuItemFreqPrefGrid_Click);
            // 
            // MenuItemPrefDefault
            // 
            this.MenuItemPrefDefault.Name = "MenuItemPrefDefault";
            this.MenuItemPrefDefault.Size = new System.Drawing.Size(180, 22);
            this.MenuItemPrefDefault.Text = "Default";
            this.MenuItemPrefDefault.Click += new System.EventHandler(this.MenuItemPrefDefault_Click);
            // 
            // toolStripMenuItemCopyImage
            // 
            this.toolStripMenuItemCopyImage.Name = "toolStripMenuItemCopyImage";
            this.toolStripMenuItemCopyImage.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemCopyImage.Text = "Copy image";
            this.toolStripMenuItemCopyImage.Click += new System.EventHandler(this.toolStripMenuItemCopyImage_Click);
            // 
            // toolStripMenuItemCopyData
            // 
            this.toolStripMenuItemCopyData.Name = "toolStripMenuItemCopyData";
            this.toolStripMenuItemCopyData.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemCopyData.Text = "Copy data";
            this.toolStripMenuItemCopyData.Click += new System.EventHandler(this.toolStripMenuItemCopyData_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // MED16Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1450, 830);
            this.Controls.Add(this.panelWindowDodai);
            this.Name = "MED16Form";
            this.Text = "MED16";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MED16Form_FormClosed);
            this.Load += new System.EventHandler(this.MED16Form_Load);
            this.SizeChanged += new System.EventHandler(this.MED16Form_SizeChanged);
            this.panelWindowDodai.ResumeLayout(false);
            this.panelWindowDodai.PerformLayout();
            this.panelAcquisitionNew.ResumeLayout(false);
            this.panelAcquisitionNew.PerformLayout();
            this.tabStim.ResumeLayout(false);
            this.tabStep1.ResumeLayout(false);
            this.tabStep1.PerformLayout();
            this.tableLayoutPanelTrainStep1.ResumeLayout(false);
            this.tableLayoutPanelTrainStep1.PerformLayout();
            this.tabStep2.ResumeLayout(false);
            this.tabStep2.PerformLayout();
            this.tableLayoutPanelTrainStep2.ResumeLayout(false);
            this.tableLayoutPanelTrainStep2.PerformLayout();
            this.tabStepM.ResumeLayout(false);
            this.tabStepM.PerformLayout();
            this.panelReplay.ResumeLayout(false);
            this.panelReplay.PerformLayout();
            this.panelTimeLineDodai.ResumeLayout(false);
            this.panelTimeLineDodai.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTimeLine)).EndInit();
            this.panelRawDataDodai.ResumeLayout(false);
            this.panelRawDataUpDodai.ResumeLayout(false);
            this.panelRawDataUpDodai.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRawData)).EndInit();
            this.panelFreqDodai.ResumeLayout(false);
            this.panelFreqDodai.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFreq)).EndInit();
            this.contextMenuRaw.ResumeLayout(false);
            this.contextMenuRawUp.ResumeLayout(false);
            this.contextMenuFreq.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
