/*
 * Sets up the main form's controls when it loads and restores the settings from the previous
 * session. The Load handler switches eighteen combo boxes to fixed-list style. It then writes
 * built-in defaults into button colours, combo and text boxes, axis fields, channel numbers,
 * thresholds and display units, and calls the mode-apply helpers after setting their mode fields.
 * initialSettingLastOneMemory overwrites those defaults from matching appSettings keys and from
 * per-step stimulus CSV files, then runs the checks and change handlers that push the restored
 * values into axes, frames and enable states. The two CSV loaders shown select a Step1 frame, pass
 * each data row to setStepF and raise the by-rep and repeat-all flags from marker lines; a missing
 * or unreadable file only prints a console message.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        
        // MED16アプリケーションの初期設定作業(Formロード時の処理)
        private void MED16Form_Load(object sender, EventArgs e)
        {
            // Keep this call ahead of TatiagariSyokiti, because the defaults there set Text on
            // these same combo boxes, and in DropDownList style the text has to match a list entry
            // to become the selection.
            comboBoxDropDownStyle();  // コンボボックスをドロップダウンリストにする
            // Writes the built-in startup state and reads no configuration, so these values stay
            // in force only until initialSettingLastOneMemory replaces them.
            TatiagariSyokiti();
        }
        
        // コンボボックスのドロップダウンスタイルをドロップダウンリストにする
        private void comboBoxDropDownStyle()
        {
            // Eighteen boxes become pick-only lists; comboBoxTrace and the hour, minute, second
            // and interval boxes are not included, so they keep their existing style and accept
            // free text.
            comboInputRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxEasySettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxHPF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxLPF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboStep1F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPulse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxDataFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboStep2F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxUnit2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPulse2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboMNL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxUnitM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPulseM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxHPFReplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxLPFReplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxDataFormatReplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }
        
        // 立ち上がり初期値
        private void TatiagariSyokiti()
        {
            // 刺激設定ボタンの色
            buttonAddStep1.ForeColor = ButtonForeColor;
            // All fourteen stimulus-setting buttons of Step1, Step2 and the MNL step get the same
            // foreground colour; later the repeat-all buttons can be switched to the selected
            // colour pair when their flag is set.
            buttonDeleteStep1.ForeColor = ButtonForeColor;
            buttonInAllUnits.ForeColor = ButtonForeColor;
            buttonbyrep.ForeColor = ButtonForeColor;
            buttonRepeatAll.ForeColor = ButtonForeColor;
            buttonAddStep2.ForeColor = ButtonForeColor;
            buttonDeleteStep2.ForeColor = ButtonForeColor;
            buttonInAllUnits2.ForeColor = ButtonForeColor;
            buttonbyrep2.ForeColor = ButtonForeColor;
            buttonRepeatAll2.ForeColor = ButtonForeColor;
            buttonMNL.ForeColor = ButtonForeColor;
            buttonAddStepM.ForeColor = ButtonForeColor;
            buttonDeleteStepM.ForeColor = ButtonForeColor;
            buttonInAllUnitsM.ForeColor = ButtonForeColor;
            // Background colour for the same fourteen buttons, paired with the foreground colour
            // above.
            this.buttonAddStep1.BackColor = ButtonBackColor;
            this.buttonDeleteStep1.BackColor = ButtonBackColor;
            this.buttonInAllUnits.BackColor = ButtonBackColor;
            this.buttonbyrep.BackColor = ButtonBackColor;
            this.buttonRepeatAll.BackColor = ButtonBackColor;
            this.buttonAddStep2.BackColor = ButtonBackColor;
            this.buttonDeleteStep2.BackColor = ButtonBackColor;
            this.buttonInAllUnits2.BackColor = ButtonBackColor;
            this.buttonbyrep2.BackColor = ButtonBackColor;
            this.buttonRepeatAll2.BackColor = ButtonBackColor;
            this.buttonMNL.BackColor = ButtonBackColor;
            this.buttonAddStepM.BackColor = ButtonBackColor;
            this.buttonDeleteStepM.BackColor = ButtonBackColor;
            this.buttonInAllUnitsM.BackColor = ButtonBackColor;

            // 再生・記録ボタンの色
            toolStripButtonBack.ForeColor = ButtonForeColorP;
            // On this tool strip the six transport buttons use the P colour pair and only the
            // record button uses the separate R pair.
            toolStripButtonPlay.ForeColor = ButtonForeColorP;
            toolStripButtonPause.ForeColor = ButtonForeColorP;
            toolStripButtonNext.ForeColor = ButtonForeColorP;
            toolStripButtonStop.ForeColor = ButtonForeColorP;
            toolStripButtonSwitch.ForeColor = ButtonForeColorP;
            toolStripButtonRec.ForeColor = ButtonForeColorR;
            this.toolStripButtonBack.BackColor = ButtonBackColorP;
            this.toolStripButtonPlay.BackColor = ButtonBackColorP;
            this.toolStripButtonPause.BackColor = ButtonBackColorP;
            this.toolStripButtonNext.BackColor = ButtonBackColorP;
            this.toolStripButtonStop.BackColor = ButtonBackColorP;
            this.toolStripButtonSwitch.BackColor = ButtonBackColorP;
            this.toolStripButtonRec.BackColor = ButtonBackColorR;

            // The second tool strip is coloured exactly like the first: P pair for six buttons, R
            // pair for record.
            toolStripButtonBack2.ForeColor = ButtonForeColorP;
            toolStripButtonPlay2.ForeColor = ButtonForeColorP;
            toolStripButtonPause2.ForeColor = ButtonForeColorP;
            toolStripButtonNext2.ForeColor = ButtonForeColorP;
            toolStripButtonStop2.ForeColor = ButtonForeColorP;
            toolStripButtonSwitch2.ForeColor = ButtonForeColorP;
            toolStripButtonRec2.ForeColor = ButtonForeColorR;
            this.toolStripButtonBack2.BackColor = ButtonBackColorP;
            this.toolStripButtonPlay2.BackColor = ButtonBackColorP;
            this.toolStripButtonPause2.BackColor = ButtonBackColorP;
            this.toolStripButtonNext2.BackColor = ButtonBackColorP;
            this.toolStripButtonStop2.BackColor = ButtonBackColorP;
            this.toolStripButtonSwitch2.BackColor = ButtonBackColorP;
            this.toolStripButtonRec2.BackColor = ButtonBackColorR;

            // toolStripButtonMode
            toolStripButtonMode.ForeColor = ButtonForeColorP;

            // The mode button takes the same P background as the transport buttons.
            this.toolStripButtonMode.BackColor = ButtonBackColorP;

            // comboBoxEasySettings is in DropDownList style, so this selects its Custom entry when
            // the list holds one.
            comboBoxEasySettings.Text = "Custom";

            SetButtonGroup();

            // Keeps the pointerinfo window from getting its own taskbar entry.
            pointerinfo.ShowInTaskbar = false;

            // 残り時間表示をクリア
            labelRemainigInterval.Text = "";
            // All five remaining-time labels start empty.
            labelRemaining.Text = "";
            labelRemainingTrace.Text = "";
            labelRemainingRep.Text = "";
            labelRemainingTraceRep.Text = "";

            // STOP中を灰色表示にする
            StopTyuuDisable();
            // Creates a new FileReader each time these defaults run, replacing any instance that
            // reader held before.
            reader = new MelleVik.FileReader();

            // -------------------------------------------------------------------------
            // 計測タブ入力範囲
            comboInputRange.Text = "2000";
        
            // 計測タブ総捕捉数
            comboBoxTrace.Text = "1";

            // 計測タブ捕捉時間
            comboBoxHours.Text = "0";
            // The default capture time is 0 h 20 min 0 s, and the capture interval below defaults
            // to 0 h 0 min 0 s; the config keys Hours, Min, Sec and their Interval forms refill
            // these boxes later.
            comboBoxMin.Text = "20";
            comboBoxSec.Text = "0";

            // 計測タブ捕捉間隔
            comboBoxInHours.Text = "0";
            comboBoxInMin.Text = "0";
            comboBoxInSec.Text = "0";

            // 各Step計測filterHigh pass cut freq[Hz]
            comboBoxHPF.Text = "1";
            // Measurement filters default to a 1 Hz high-pass and a 5000 Hz low-pass; on restore,
            // "Low cut freq" refills comboBoxHPF and "High cut freq" refills comboBoxLPF.
            comboBoxLPF.Text = "5000";

            // リプレイタブfilterHigh pass cut freq[Hz]
            comboBoxHPFReplay.Text = "None";
            // Replay filters start as None and are refilled from the "Low cut freq replay" and
            // "High cut freq replay" keys.
            comboBoxLPFReplay.Text = "None";

            // 各Step計測Data format
            comboBoxDataFormat.Text = "Entry (16 bit)";
            // リプレイタブData format
            comboBoxDataFormatReplay.Text = "Short (16 bit)";

            // Raw autoscale starts off, so the fixed 500 ms by 50 μV values are the ones in
            // effect; on restore, RawYaxis is pushed to the axis only while Rawauto is 0.
            setRawAuto(0);      // Raw Data Autoscale OFF
            RawXaxis = "500";      // Raw dataグラフX軸（時間[ms]）
            RawYaxis = "50";       // Raw dataグラフY軸（電圧[μV)]

            setRawUpAuto(0);    // Selected Raw Data Autoscale OFF
            // RawUpXaxis is kept as text; on restore it feeds RawUpCheck and also becomes the text
            // of textBoxRawXMax.
            RawUpXaxis = "10";      // Selected Raw dataグラフX軸（時間[ms]）

            setFreqAuto(0);     // Selected Freq Autoscale[dB] OFF

            CheckStep1Enable.Checked = false;           // Step1を使用する
            // Both steps start disabled and on frame S1; the Step1Enable, Step2Enable, Step1F and
            // Step2F keys can override these on restore.
            comboStep1F.Text = "S1";                    // Step1 Frame切替
            CheckStep2Enable.Checked = false;           // Step2を使用する
            comboStep2F.Text = "S1";                    // Step2 Frame切替

            // StepMNL切替
            comboMNL.Text = "S1";

            // 試験モード（Operating control mode)の初期化処理 Mode=0：High Speed
            Mode = 0;
            // Mode has to be assigned before initializeModeApply runs, because that call applies
            // whatever Mode holds; the restore path repeats this pair when it reaches the Mode
            // key.
            initializeModeApply();

            // リプレイタブ動作切替え(Operating Mode) ReplayMode = 0:HighSpeed　ReplayMode = 1:High Resolution
            ReplayMode = 0;
            // Same pattern as Mode: ReplayMode is assigned first, then initializeSwitchApply
            // applies it; the restore path repeats both when it reaches the ReplayMode key.
            initializeSwitchApply();

            // ==============================================================
            // 波形表示Step１の刺激とEPRecordの軸最大、最小値初期化
            // ==============================================================
            // 波形窓(上)Y軸（Auto Scale: OFF)
            textBoxRawYMax.Text = "50";
            // Default fixed Y range for the upper waveform window is -50 to 50.
            textBoxRawYMin.Text = "-50";

            // 周波数窓(下)Y軸（Auto Scale: OFF)
            textBoxFreqYMax.Text = "10";
            // Default fixed Y range for the lower frequency window is 0 to 10.
            textBoxFreqYMin.Text = "0";

            // ディレイ
            comboBoxDelay.Text = "Fast";

            // 表示チャンネル初期値設定
            SelectOneCh = "1";
            // SelectOneCh holds the text form and selectCh the integer form of the same channel,
            // so both have to change together, as the SelectCh restore also does.
            selectCh = 1;

            // 刺激チャンネル初期値設定
            Step1PP.S1Ch = -1;
            // All six stimulus channels start at -1; on restore a missing key leaves this -1,
            // while a value that fails to parse writes 0 instead.
            Step1PP.S2Ch = -1;

            Step2PP.S1Ch = -1;
            Step2PP.S2Ch = -1;

            StepMPP.S1Ch = -1;
            StepMPP.S2Ch = -1;

            // 窓のサイズ初期値設定
            drawSizeChange();

            // 立ち上がり初期値
            Tatiagari = 0;

            // Spontaneous Activityの閾値の初期設定
            for (int i = 0; i < 16; i++)
            {
                // Fills the first 16 entries of both threshold arrays, 10.0 in the first and 80.0
                // in the second; each array needs at least 16 elements or the indexing throws.
                EPThreshAry1[i] = 10.0f;
                EPThreshAry2[i] = 80.0f;
            }

            // 表示単位の初期設定
            UIType = "C";
            // The restore keys accept exactly "A", "μV" and "sec" for these fields and map any
            // other text to "C", "mV" or "min".
            RawUpYUnit = "μV";
            EpYUnit = "μV";
            EpXUnit = "sec";
        }
        // 前回終了時の設定を復元する
        private void initialSettingLastOneMemory()
        {
            // The background components default to 255 each, so with no BackColor16 keys the
            // background is built as FromArgb(255, 255, 255), which is white; the line and grid
            // components default to 0, which is black.
            int alpha = 0xff, beta = 0xff, gamma = 0xff;
            int alpha2 = 0, beta2 = 0, gamma2 = 0;
            int alpha3 = 0, beta3 = 0, gamma3 = 0;
            int Step1DLCFR = 0, Step1DLCFG = 0, Step1DLCFB = 0;
            int Step2DLCFR = 0, Step2DLCFG = 0, Step2DLCFB = 0;
            // Holds each appSettings key name during the two passes below.
            String key;         // 設定ファイルのキー

            // =============================================================================
            //  計測タブ入力範囲、総捕捉数、捕捉時間
            // =============================================================================
            foreach (String e in System.Configuration.ConfigurationManager.AppSettings)
            {
                // Enumerating AppSettings yields the key names, and each is tested with Equals, an
                // exact case-sensitive match, so a key written as "input range" is ignored and the
                // box keeps its earlier value.
                key = (string)e;
                if (key.Equals("Input Range"))
                {
                    // The stored text is assigned as it is; because comboInputRange is a
                    // DropDownList box, the text has to match one of its entries to be selected.
                    comboInputRange.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Trace"))
                {
                    // comboBoxTrace is not in DropDownList style, so any stored text appears as it
                    // is.
                    comboBoxTrace.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Hours"))
                {
                    comboBoxHours.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Min"))
                {
                    comboBoxMin.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Sec"))
                {
                    comboBoxSec.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
            }
            // ----------------------------------------------------------------

            // ----------------------------------------------------------------
            // 前回の刺激保存ファイルの呼び出し(step1F1)
            // ----------------------------------------------------------------
            setStimLastOneMemoryStep1F1("Step1 S1 Stim.csv");

            // ----------------------------------------------------------------
            // 前回の刺激保存ファイルの呼び出し(step1F2)
            // ----------------------------------------------------------------
            setStimLastOneMemoryStep1F2("Step1 S2 Stim.csv");

            // ==============================================================
            // 波形表示Step１の刺激の軸最大、最小値初期化
            // ==============================================================
            textBoxStimF1Ymin.Text = "0";
            // Both Stim F1 Y limits are reset to 0 after the Step1 files are read, and
            // Stimautoscale runs at the end of this method.
            textBoxStimF1Ymax.Text = "0";

            // The stimulus loaders only ever set repeatAll to 1. Any nonzero value counts as on,
            // so a value of 2 takes the first branch, is written as 1 into p, and gives the
            // repeat-all button the selected colour pair; zero gives the normal pair.
            PulseParameters p = Step1PP;
            if (p.repeatAll != 0)
            {
                p.repeatAll = 1;
                buttonRepeatAll.ForeColor = ButtonForeColorSele;
                this.buttonRepeatAll.BackColor = ButtonBackColorSele;
            }
            else
            {
                p.repeatAll = 0;
                buttonRepeatAll.ForeColor = ButtonForeColor;
                this.buttonRepeatAll.BackColor = ButtonBackColor;
            }
            // ByRepの色（ボタンの色）を変更
            setByRepColorStep1();
            // AutoIncの文字を変更
            setAutoIncTextStep1();



            // ----------------------------------------------------------------
            // 前回の刺激保存ファイルの呼び出し(step2F1)
            // ----------------------------------------------------------------
            setStimLastOneMemoryStep2F1("Step2 S1 Stim.csv");

            // ----------------------------------------------------------------
            // 前回の刺激保存ファイルの呼び出し(step2F2)
            // ----------------------------------------------------------------
            setStimLastOneMemoryStep2F2("Step2 S2 Stim.csv");

            // Same colouring for the Step2 repeat-all button, read from Step2PP after the two
            // Step2 files are loaded.
            PulseParameters p2 = Step2PP;
            if (p2.repeatAll != 0)
            {
                p2.repeatAll = 1;
                buttonRepeatAll2.ForeColor = ButtonForeColorSele;
                this.buttonRepeatAll2.BackColor = ButtonBackColorSele;
            }
            else
            {
                p2.repeatAll = 0;
                buttonRepeatAll2.ForeColor = ButtonForeColor;
                this.buttonRepeatAll2.BackColor = ButtonBackColor;
            }
            // ByRepの色（ボタンの色）を変更
            setByRepColorStep2();
            // AutoIncの文字を変更
            setAutoIncTextStep2();


            // ----------------------------------------------------------------
            // 前回の刺激保存ファイルの呼び出し(stepMNLF1)
            // ----------------------------------------------------------------
            setStimLastOneMemoryMNLF1("StepM S1 Stim.csv");

            // ----------------------------------------------------------------
            // 前回の刺激保存ファイルの呼び出し(stepMNLF2)
            // ----------------------------------------------------------------
            setStimLastOneMemoryMNLF2("StepM S2 Stim.csv");

            // ----------------------------------------------------------------

            foreach (String e in System.Configuration.ConfigurationManager.AppSettings)
            {
                // This second pass runs after all six stimulus files are loaded, so the frame
                // selections it restores (Step1F, Step2F, StepMF) are not undone by the loaders,
                // which set comboStep1F to S1 and then to S2.
                key = (string)e;
                if (key.Equals("Hours Interval"))
                {
                    comboBoxInHours.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Min Interval"))
                {
                    comboBoxInMin.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Sec Interval"))
                {
                    comboBoxInSec.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Low cut freq"))
                {
                    // The low cutoff belongs to the high-pass filter, so "Low cut freq" goes to
                    // comboBoxHPF and "High cut freq" goes to comboBoxLPF.
                    comboBoxHPF.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("High cut freq"))
                {
                    comboBoxLPF.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Low cut freq replay"))
                {
                    comboBoxHPFReplay.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("High cut freq replay"))
                {
                    comboBoxLPFReplay.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Data format Replay"))
                {
                    comboBoxDataFormatReplay.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                // 波形表示Y軸（Auto Scale: ON, OFF)
                if (key.Equals("RawData Autoscale"))
                {
                    // Only the exact text "True" turns autoscale on; "true", "1" or an empty value
                    // all lead to setRawAuto(0).
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("True"))
                    {
                        setRawAuto(1);
                    }
                    else
                    {
                        setRawAuto(0);
                    }
                }
                // 波形表示X軸（時間）
                if (key.Equals("RawData Duration"))
                {
                    // The raw duration and voltage are stored here as strings and applied only
                    // after the loop, through RawXCheck and RawYCheck.
                    RawXaxis = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                // 波形表示Y軸（電圧）
                if (key.Equals("RawData Voltage"))
                {
                    RawYaxis=System.Configuration.ConfigurationManager.AppSettings[key];
                }
                //選択波形表示Y軸（Auto Scale: ON, OFF)
                if (key.Equals("Selected RawData Autoscale"))
                {
                    // ToString on a string returns the same text, so this is the same exact "True"
                    // test as for raw autoscale.
                    if (System.Configuration.ConfigurationManager.AppSettings[key].ToString().Equals("True"))
                    {
                        setRawUpAuto(1);
                    }
                    else
                    {
                        setRawUpAuto(0);
                    }
                }
                // 選択波形表示X軸（時間）
                if (key.Equals("Selected RawData Duration"))
                {
                    // After the loop this value goes both to RawUpCheck and to textBoxRawXMax.
                    RawUpXaxis = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                // 選択周波数表示Y軸（Auto Scale: ON, OFF)
                if (key.Equals("Selected Freq Autoscale"))
                {
                    if (System.Configuration.ConfigurationManager.AppSettings[key].ToString().Equals("True"))
                    {
                        setFreqAuto(1);
                    }
                    else
                    {
                        setFreqAuto(0);
                    }
                }
                // for Step1F1
                if (key.Equals("Step1F"))
                {
                    // The frame choice is only stored in the combo box here; comboStep1FChange
                    // applies it after the loop.
                    comboStep1F.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                // for Step2F1
                if (key.Equals("Step2F"))
                {
                    comboStep2F.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                // for StepMF1
                if (key.Equals("StepMF"))
                {
                    comboMNL.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                // for Mode
                if (key.Equals("Mode"))
                {
                    // int.Parse has no catch here, so non-numeric text throws out of this method.
                    // The cast to byte keeps the low eight bits in an unchecked context, so 256
                    // becomes 0. initializeModeApply runs immediately, before the remaining keys
                    // are read.
                    Mode = (byte)int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                    initializeModeApply();
                }

                // リプレイモードの状態を復元
                if (key.Equals("ReplayMode"))
                {
                    // Any text other than exactly "True" selects ReplayMode 0, and
                    // initializeSwitchApply then applies the choice immediately.
                    if (System.Configuration.ConfigurationManager.AppSettings[key].ToString().Equals("True"))
                    {
                        ReplayMode = 1;
                    }
                    else
                    {
                        ReplayMode = 0;
                    }
                    // リプレイタブ動作切替え(Operating Mode) ReplayMode = 0:HighSpeed　ReplayMode = 1:High Resolution
                    initializeSwitchApply();
                }
                // ==============================================================
                // 波形表示の軸最大、最小値の復元
                // ==============================================================
                // 波形窓(上)Y軸最大値の復元
                if (key.Equals("textBoxRawYMax"))
                {
                    // The axis limits are restored as raw text with no numeric check at this
                    // point.
                    textBoxRawYMax.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("textBoxRawYMin"))
                {
                    textBoxRawYMin.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("textBoxFreqYMax"))
                {
                    textBoxFreqYMax.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("textBoxFreqYMin"))
                {
                    textBoxFreqYMin.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }
                // ディレイ
                if (key.Equals("Delay"))
                {
                    // comboBoxDelay is in DropDownList style, so the saved text has to match one
                    // of its entries to be selected.
                    comboBoxDelay.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                // 表示チャンネル、刺激チャンネルの復元
                if (key.Equals("SelectCh"))
                {
                    // SelectOneCh takes the raw text before the parse; Int32.Parse has no catch,
                    // so text such as "x" throws out of this method after SelectOneCh has already
                    // been set.
                    String w = System.Configuration.ConfigurationManager.AppSettings[key];
                    SelectOneCh = w;
                    selectCh = System.Int32.Parse(w);
                }
                if (key.Equals("Step1S1Ch"))
                {
                    try
                    {
                        // If the saved text fails to parse, the channel is set to 0, whereas a
                        // missing key leaves whatever the field held (-1 if the startup defaults
                        // ran); for example, "abc" gives 0 and no key gives -1.
                        Step1PP.S1Ch = System.Int32.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception)
                    {
                        Step1PP.S1Ch = 0;
                    }
                }
                if (key.Equals("Step1S2Ch"))
                {
                    try
                    {
                        Step1PP.S2Ch = System.Int32.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception)
                    {
                        Step1PP.S2Ch = 0;
                    }
                }
                // The Step2 channels follow the same parse-or-0 rule.
                if (key.Equals("Step2S1Ch"))
                {
                    try
                    {
                        Step2PP.S1Ch = System.Int32.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception)
                    {
                        Step2PP.S1Ch = 0;
                    }
                }
                if (key.Equals("Step2S2Ch"))
                {
                    try
                    {
                        Step2PP.S2Ch = System.Int32.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception)
                    {
                        Step2PP.S2Ch = 0;
                    }
                }
                // The MNL step channels follow the same parse-or-0 rule.
                if (key.Equals("StepMS1Ch"))
                {
                    try
                    {
                        StepMPP.S1Ch = System.Int32.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception)
                    {
                        StepMPP.S1Ch = 0;
                    }
                }
                if (key.Equals("StepMS2Ch"))
                {
                    try
                    {
                        StepMPP.S2Ch = System.Int32.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception)
                    {
                        StepMPP.S2Ch = 0;
                    }
                }

                // ---------------------------------------------------------
                // Step1F1
                // ---------------------------------------------------------

                if (key.Equals("comboBoxUnit"))
                {
                    // Each key here is the control's own name, so renaming a control without
                    // renaming its key stops that control from being restored.
                    comboBoxUnit.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("comboBoxPulse"))
                {
                    comboBoxPulse.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxDurationTrain"))
                {
                    textBoxDurationTrain.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxIntensity"))
                {
                    textBoxIntensity.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxPre"))
                {
                    textBoxPre.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxPost"))
                {
                    textBoxPost.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxUnits"))
                {
                    textBoxUnits.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxAutoIncrement"))
                {
                    // After the loop, this text is copied into both autoincrementS1 and
                    // autoincrementS2 of Step1PP.
                    textBoxAutoIncrement.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }


                // ---------------------------------------------------------
                // Step2F1
                // ---------------------------------------------------------

                if (key.Equals("comboBoxUnit2"))
                {
                    // The Step2 boxes use the same control-name keys with a trailing 2.
                    comboBoxUnit2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("comboBoxPulse2"))
                {
                    comboBoxPulse2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxDurationTrain2"))
                {
                    textBoxDurationTrain2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxIntensity2"))
                {
                    textBoxIntensity2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxPre2"))
                {
                    textBoxPre2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxPost2"))
                {
                    textBoxPost2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxUnits2"))
                {
                    textBoxUnits2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxAutoIncrement2"))
                {
                    // After the loop, this text is copied into both autoincrement fields of
                    // Step2PP.
                    textBoxAutoIncrement2.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                // ---------------------------------------------------------
                // StepMF1
                // ---------------------------------------------------------
                if (key.Equals("comboBoxUnitM"))
                {
                    // The MNL step boxes use the same control-name keys with a trailing M.
                    comboBoxUnitM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("comboBoxPulseM"))
                {
                    comboBoxPulseM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxDurationTrainM"))
                {
                    textBoxDurationTrainM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxIntensityM"))
                {
                    textBoxIntensityM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxPreM"))
                {
                    textBoxPreM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxPostM"))
                {
                    textBoxPostM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxUnitsM"))
                {
                    textBoxUnitsM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("textBoxAutoIncrementM"))
                {
                    // After the loop, this text is copied into both autoincrement fields of
                    // StepMPP.
                    textBoxAutoIncrementM.Text = System.Configuration.ConfigurationManager.AppSettings[key];
                }

                // ----------------------------------------------------------------
                // グラフの背景色
                // ----------------------------------------------------------------
                if (key.Equals("BackColor16R"))
                {
                    // Each colour component is parsed with no catch, so non-numeric text throws.
                    // The components are combined only after the loop, where Color.FromArgb throws
                    // ArgumentException for any value outside 0 to 255.
                    alpha = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("BackColor16G"))
                {
                    beta = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("BackColor16B"))
                {
                    gamma = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }

                // ----------------------------------------------------------------
                // グラフの線の色
                // ----------------------------------------------------------------
                if (key.Equals("LineColor16R"))
                {
                    // The line colour components follow the same parse rule and default to 0.
                    alpha2 = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineColor16G"))
                {
                    beta2 = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineColor16B"))
                {
                    gamma2 = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                // ----------------------------------------------------------------
                // Step1の刺激の線の色
                // ----------------------------------------------------------------
                if (key.Equals("LineStep1ColorR"))
                {
                    Step1DLCFR = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep1ColorG"))
                {
                    Step1DLCFG = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep1ColorB"))
                {
                    Step1DLCFB = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                // ----------------------------------------------------------------
                // Step2の刺激の線の色
                // ----------------------------------------------------------------
                if (key.Equals("LineStep2ColorR"))
                {
                    Step2DLCFR = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep2ColorG"))
                {
                    Step2DLCFG = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep2ColorB"))
                {
                    Step2DLCFB = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }

                // ----------------------------------------------------------------
                // グラフのグリッドの色
                // ----------------------------------------------------------------
                if (key.Equals("GridColor16R"))
                {
                    // The grid colour components follow the same parse rule and default to 0.
                    alpha3 = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("GridColor16G"))
                {
                    beta3 = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("GridColor16B"))
                {
                    gamma3 = int.Parse(System.Configuration.ConfigurationManager.AppSettings[key]);
                }

                // ----------------------------------------------------------------
                // 刺激を使用するかどうか
                // ----------------------------------------------------------------
                if (key.Equals("Step2Enable"))
                {
                    // The loop only sets the check boxes; EnableChangeStep1 and EnableChangeStep2
                    // are called after the loop, once every key has been read.
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("True"))
                    {
                        this.CheckStep2Enable.Checked = true;
                    }
                    else
                    {
                        this.CheckStep2Enable.Checked = false;
                    }
                }
                if (key.Equals("Step1Enable"))
                {
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("True"))
                    {
                        this.CheckStep1Enable.Checked = true;
                    }
                    else
                    {
                        this.CheckStep1Enable.Checked = false;
                    }
                }

                // ----------------------------------------------------------------
                // StepFilter(表示するStep)
                // ----------------------------------------------------------------
                if (key.Equals("StepFilter"))
                {
                    // The only recognised values are "1" and "2"; any other text sets hyouziStep
                    // to -1, and a missing key leaves it unchanged.
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("1"))
                    {
                        this.hyouziStep = 1;
                    }
                    else if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("2"))
                    {
                        this.hyouziStep = 2;
                    }
                    else
                    {
                        this.hyouziStep = -1;
                    }
                }
                // ----------------------------------------------------------------
                // UIタイプ
                // ----------------------------------------------------------------
                if (key.Equals("UIType"))
                {
                    // Only "A" is kept; any other value, for example "B", becomes "C".
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("A"))
                    {
                        UIType = "A";
                    }
                    else
                    {
                        UIType = "C";
                    }
                }
                // ----------------------------------------------------------------
                // 対象グラフのY軸の表示単位（μV or mV）
                // ----------------------------------------------------------------
                if (key.Equals("RawUpYUnit"))
                {
                    // Only the exact string "μV" keeps microvolts; any other value, including an
                    // empty one, selects mV.
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("μV"))
                    {
                        RawUpYUnit = "μV";
                    }
                    else
                    {
                        RawUpYUnit = "mV";
                    }
                }
                // ----------------------------------------------------------------
                // 対象グラフのY軸の表示単位（μV or mV）
                // ----------------------------------------------------------------
                if (key.Equals("EpYUnit"))
                {
                    // Same rule for the evoked-potential Y unit: exactly "μV" or else mV.
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("μV"))
                    {
                        EpYUnit = "μV";
                    }
                    else
                    {
                        EpYUnit = "mV";
                    }
                }
                // ----------------------------------------------------------------
                // 対象グラフのX軸の表示単位（sec or min）
                // ----------------------------------------------------------------
                if (key.Equals("EpXUnit"))
                {
                    // Only the exact string "sec" keeps seconds; anything else selects min.
                    if (System.Configuration.ConfigurationManager.AppSettings[key].Equals("sec"))
                    {
                        EpXUnit = "sec";
                    }
                    else
                    {
                        EpXUnit = "min";
                    }
                }
            }
            // ===========================================================================
            // 表記の復元(4ch/16ch、1ch/2ch/4ch)
            // ===========================================================================
            TypeSelectCheck();

            // 波形窓のサイズ変更
            drawSizeChange();

            // 表示Stepの復元
            StepFilterCheckOff();
            // StepFilterCheckOff runs first, then StepFilterCheck receives hyouziStep, which is 1,
            // 2, -1, or its earlier value when the StepFilter key was absent.
            StepFilterCheck(hyouziStep);

            // オートインクリメント値を刺激パラメータに反映する
            Step1PP.autoincrementS1 = textBoxAutoIncrement.Text;
            // Each step has a single auto-increment box, so its S1 and S2 fields receive the same
            // text.
            Step1PP.autoincrementS2 = textBoxAutoIncrement.Text;
            Step2PP.autoincrementS1 = textBoxAutoIncrement2.Text;
            Step2PP.autoincrementS2 = textBoxAutoIncrement2.Text;
            StepMPP.autoincrementS1 = textBoxAutoIncrementM.Text;
            StepMPP.autoincrementS2 = textBoxAutoIncrementM.Text;

            // With no BackColor16 keys this builds FromArgb(255, 255, 255); with LineColor16R=0,
            // G=128 and B=255 the line colour would be FromArgb(0, 128, 255).
            Color co = Color.FromArgb(alpha, beta, gamma);
            BackColor16 = co;

            Color co2 = Color.FromArgb(alpha2, beta2, gamma2);
            LineColor16 = co2;

            Color color3 = Color.FromArgb(alpha3, beta3, gamma3);
            GridColor16 = color3;

            // The X range is fixed to start at 0 and end at the restored duration, so a saved
            // "Selected RawData Duration" of 10 shows 0 to 10.
            RawUpCheck(RawUpXaxis);
            textBoxRawXMin.Text = "0";
            textBoxRawXMax.Text = RawUpXaxis;
            RawXCheck(RawXaxis);
            // With autoscale on, the stored RawYaxis is not pushed to the axis here.
            if (Rawauto == 0)
            {
                RawYCheck(RawYaxis);
            }
            RawUpYaxisUnitCheck(RawUpYUnit);
            EpYaxisUnitCheck(EpYUnit);
            EpXaxisUnitCheck(EpXUnit);

            setTraceDisable();

            // 刺激の切り替え
            comboStep1FChange();
            // These handlers run only after every key has been read, so they act on the restored
            // frame selections rather than on whatever frame the stimulus loaders left selected.
            comboStep2FChange();
            comboStepMNLChange();

            // 刺激有効にした時
            EnableChangeStep1();
            EnableChangeStep2();

            // The stimulus axes are autoscaled last, after frames and enable states are in place.
            Stimautoscale();
        }
        // 刺激をかける設定ファイルを呼び出す(Step1 S1)
        private void setStimLastOneMemoryStep1F1(String filename)
        {
            // フレームを切替え
            comboStep1F.Text = "S1";
            // Frame S1 is selected and comboStep1FChange runs before reading, so the rows below
            // are applied while S1 is chosen; comboStep1FChange runs again after the file to
            // refresh the display.
            comboStep1FChange();


            String[] parameter;
            int count;
            // Starts as null so the finally block closes the file only if it was actually opened.
            System.IO.StreamReader stimFile = null;

            try
            {
                // ファイルを開く
                stimFile = new System.IO.StreamReader(filename);

                // ファイルの内容を読み込む
                String stimFileLine = null;
                count = 0;
                while ((stimFileLine = stimFile.ReadLine()) != null)
                {
                    parameter = stimFileLine.Split(new[] { ',' });

                    // A line is a data row only from the third line on and only with exactly five
                    // comma fields. All other lines, including the first two, are checked for the
                    // by-rep and repeat-all markers instead. The split is on plain commas, so a
                    // quoted field that contains a comma changes the field count.
                    if (count >= 2 && parameter.Length == 5)
                    {
                        // Fields are passed in the order 1, 2, 3, 4, then 0, with the row index
                        // count - 2 as text, so the third line of the file is row "0" and the
                        // fifth is row "2". This loader passes 0 where the S2 loader passes 1. A
                        // return of 0 from setStepF stops reading the rest of the file.
                        if (setStepF(Step1PP, 0, parameter[1], parameter[2], parameter[3], parameter[4], parameter[0], (count - 2).ToString(), comboBoxUnit, "1", 0) == 0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < parameter.Length; j++)
                        {
                            // The markers are read by position: field 0 must be exactly "by rep"
                            // and field 1 "True"; field 2 must be "repeat all the time" and field
                            // 3 "True". A line with one or two fields, including a blank line,
                            // throws at parameter[2], which ends the read through the catch; rows
                            // already passed to setStepF stay applied.
                            if (parameter[0].Equals("by rep") && parameter[1].Equals("True"))
                            {
                                // These flags are only ever set to 1 here and never cleared, so a
                                // file that says False leaves an earlier 1 in place.
                                this.Step1PP.addIncrementByRepS1 = 1;
                            }

                            if (parameter[2].Equals("repeat all the time") && parameter[3].Equals("True"))
                            {
                                this.Step1PP.repeatAll = 1;
                            }
                        }
                    }

                    count++;
                }
            }
            catch (Exception e)
            {
                // Any exception from opening, reading or setStepF is only written to the console;
                // the method then continues through the finally block to the frame refresh.
                Console.WriteLine("Stim Last One Error" + e);
            }
            finally
            {
                // ファイルを閉じる
                if (stimFile != null)
                    stimFile.Close();
            }
            // Refreshes the display with frame S1 after its rows have been applied.
            comboStep1FChange();
        }
        // 刺激をかける設定ファイルを呼び出す(Step1 S2)
        private void setStimLastOneMemoryStep1F2(String filename)
        {
            // Follows the same procedure as the S1 loader, but selects frame S2 before reading and
            // refreshes it again afterwards.
            comboStep1F.Text = "S2";
            comboStep1FChange();

            String[] parameter;
            int count;
            System.IO.StreamReader stimFile = null;

            try
            {
                // ファイルを開く
                stimFile = new System.IO.StreamReader(filename);

                // ファイルの内容を読み込む
                String stimFileLine = null;
                count = 0;
                while ((stimFileLine = stimFile.ReadLine()) != null)
                {
                    parameter = stimFileLine.Split(new[] { ',' });

                    if (count >= 2 && parameter.Length == 5)
                    {
                        // Passes 1 where the S1 loader passes 0, and reuses the same comboBoxUnit
                        // and Step1PP.
                        if (setStepF(Step1PP, 1, parameter[1], parameter[2], parameter[3], parameter[4], parameter[0], (count - 2).ToString(), comboBoxUnit, "1", 0) == 0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < parameter.Length; j++)
                        {
                            if (parameter[0].Equals("by rep") && parameter[1].Equals("True"))
                            {
                                // Sets the S2 by-rep flag, which is separate from the S1 flag set
                                // by the other loader.
                                this.Step1PP.addIncrementByRepS2 = 1;
                            }
                            if (parameter[2].Equals("repeat all the time") && parameter[3].Equals("True"))
                            {
                                // repeatAll is one flag shared by both Step1 files, so either the
                                // S1 or the S2 file can turn it on.
                                this.Step1PP.repeatAll = 1;
                            }
                        }
                    }

                    count++;
                }
            }
            catch (Exception e)
            {
                // As in the S1 loader, a failure is only printed, and any rows read before it stay
                // applied.
                Console.WriteLine("Stim Last One Error" + e);
            }
            finally
            {
                // ファイルを閉じる
                if (stimFile != null)
                    stimFile.Close();
            }
            // Leaves comboStep1F on S2 after this refresh; the Step1F key, read later in
            // initialSettingLastOneMemory, can change it back.
            comboStep1FChange();
        }
    }
}
