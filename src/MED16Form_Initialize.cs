/*
 * Sets up the main form when it loads. MED16Form_Load makes the listed combo boxes pick-only and
 * then runs TatiagariSyokiti, which colours the step and playback buttons, clears the
 * remaining-time labels, and writes default recording, filter, display, stimulation and threshold
 * values into controls and form fields. initialSettingLastOneMemory lays the saved appSettings
 * values over those defaults in two passes, loading the per-step stimulation CSV files between the
 * passes. It then pushes the combined state through the axis, colour and step refresh methods.
 * setStimLastOneMemoryStep1F1 shows how one of those CSV files is read into Step1PP. The defaults
 * must be in place before the restore runs, because any key missing from the configuration leaves
 * its default untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Configuration;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Load handler. The drop-down styles are fixed first so that the Text assignments made in
        /// TatiagariSyokiti choose from each combo's item list instead of typing free text into an
        /// editable box.
        /// </summary>
        private void MED16Form_Load(object sender, EventArgs e)
        {
            comboBoxDropDownStyle();
            TatiagariSyokiti();

        }
        /// <summary>
        /// Switches every combo box on the recording, filter, stimulation, replay and delay
        /// controls to DropDownList. The user can then only pick listed entries, and any later
        /// assignment to Text has to match an existing item to take effect.
        /// </summary>
        private void comboBoxDropDownStyle()
        {
            comboInputRange.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxEasySettings.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxHPF.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLPF.DropDownStyle = ComboBoxStyle.DropDownList;
            comboStep1F.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPulse.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDataFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            comboStep2F.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxUnit2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPulse2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboMNL.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxUnitM.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPulseM.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxHPFReplay.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLPFReplay.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDataFormatReplay.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDelay.DropDownStyle = ComboBoxStyle.DropDownList;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Writes the startup state: button colours, cleared labels, a new FileReader, default
        /// combo and text values, modes, channel selections, axis units and the 16 per-channel
        /// thresholds. initialSettingLastOneMemory later overwrites only the keys it finds in the
        /// configuration, so everything set here is the fallback.
        /// </summary>
        private void TatiagariSyokiti() { 
            /**Step1 **/
            buttonAddStep1.ForeColor = ButtonForeColor;
            // The Step1, Step2 and MNL panels all share the ButtonForeColor/ButtonBackColor pair.
            // initialSettingLastOneMemory later swaps the repeat-all buttons to the Sele pair when
            // a saved repeat-all flag is set, and otherwise puts them back to this pair.
            buttonDeleteStep1.ForeColor = ButtonForeColor;
            buttonInAllUnits.ForeColor = ButtonForeColor;
            buttonbyrep.ForeColor = ButtonForeColor;
            buttonRepeatAll.ForeColor = ButtonForeColor;
            /**Step2 **/
            buttonAddStep2.ForeColor = ButtonForeColor;
            buttonDeleteStep2.ForeColor = ButtonForeColor;
            buttonInAllUnits2.ForeColor = ButtonForeColor;
            buttonbyrep2.ForeColor = ButtonForeColor;
            buttonRepeatAll2.ForeColor = ButtonForeColor;
            /**StepMNL **/
            buttonMNL.ForeColor = ButtonForeColor;
            buttonAddStepM.ForeColor = ButtonForeColor;
            buttonDeleteStepM.ForeColor = ButtonForeColor;
            buttonInAllUnitsM.ForeColor = ButtonForeColor;
            /**Step1 **/
            buttonAddStep1.BackColor = ButtonBackColor;
            buttonDeleteStep1.BackColor = ButtonBackColor;
            buttonInAllUnits.BackColor = ButtonBackColor;
            buttonbyrep.BackColor = ButtonBackColor;
            buttonRepeatAll.BackColor = ButtonBackColor;
            /**Step2 **/
            buttonAddStep2.BackColor = ButtonBackColor;
            buttonDeleteStep2.BackColor = ButtonBackColor;
            buttonInAllUnits2.BackColor = ButtonBackColor;
            buttonbyrep2.BackColor = ButtonBackColor;
            buttonRepeatAll2.BackColor = ButtonBackColor;
            /**StepMNL **/
            buttonMNL.BackColor = ButtonBackColor;
            buttonAddStepM.BackColor = ButtonBackColor;
            buttonDeleteStepM.BackColor = ButtonBackColor;
            buttonInAllUnitsM.BackColor = ButtonBackColor;
            /* Rep(Stim) */
            this.toolStripButtonBack.ForeColor = ButtonForeColorP;
            // Playback strip buttons use the P colour pair, and only the record button uses the R
            // pair, so it stands out from the transport buttons.
            this.toolStripButtonPlay.ForeColor = ButtonForeColorP;
            this.toolStripButtonPause.ForeColor = ButtonForeColorP;
            this.toolStripButtonNext.ForeColor = ButtonForeColorP;
            this.toolStripButtonStop.ForeColor = ButtonForeColorP;
            this.toolStripButtonSwitch.ForeColor = ButtonForeColorP;
            this.toolStripButtonRec.ForeColor = ButtonForeColorR;

            this.toolStripButtonBack.BackColor = ButtonBackColorP;
            this.toolStripButtonPlay.BackColor = ButtonBackColorP;
            this.toolStripButtonPause.BackColor = ButtonBackColorP;
            this.toolStripButtonNext.BackColor = ButtonBackColorP;
            this.toolStripButtonStop.BackColor = ButtonBackColorP;
            this.toolStripButtonSwitch.BackColor = ButtonBackColorP;
            this.toolStripButtonRec.BackColor = ButtonBackColorR;
            
            /* Rep(Stim) Step2*/
            this.toolStripButtonBack2.ForeColor = ButtonForeColorP;
            // The Step2 strip repeats the Step1 strip colouring button for button, so the two
            // panels look alike.
            this.toolStripButtonPlay2.ForeColor = ButtonForeColorP;
            this.toolStripButtonPause2.ForeColor = ButtonForeColorP;
            this.toolStripButtonNext2.ForeColor = ButtonForeColorP;
            this.toolStripButtonStop2.ForeColor = ButtonForeColorP;
            this.toolStripButtonSwitch2.ForeColor = ButtonForeColorP;
            this.toolStripButtonRec2.ForeColor = ButtonForeColorR;

            this.toolStripButtonBack2.BackColor = ButtonBackColorP;
            this.toolStripButtonPlay2.BackColor = ButtonBackColorP;
            this.toolStripButtonPause2.BackColor = ButtonBackColorP;
            this.toolStripButtonNext2.BackColor = ButtonBackColorP;
            this.toolStripButtonStop2.BackColor = ButtonBackColorP;
            this.toolStripButtonSwitch2.BackColor = ButtonBackColorP;
            this.toolStripButtonRec2.BackColor = ButtonBackColorR;
            /* Stim mode */
            this.toolStripButtonMode.ForeColor = ButtonForeColorP;
            this.toolStripButtonMode.BackColor = ButtonBackColorP;
            
            // "Custom" is one of the easy-settings list items. Because the combo is DropDownList,
            // it must match an item exactly for this assignment to select anything.
            comboBoxEasySettings.Text = "Custom";
            SetButtonGroup();
            // Keeps the pointerinfo window from getting its own taskbar entry.
            pointerinfo.ShowInTaskbar = false;
            // The remaining-time and remaining-trace labels start empty and are filled only once a
            // run reports progress.
            labelRemainigInterval.Text = "";
            labelRemaining.Text = "";
            labelRemainingTrace.Text = "";
            labelRemainingRep.Text = "";
            labelRemainingTraceRep.Text = "";
            StopTyuuDisable();
            
          /**ファイルリーダー**/
            reader = new FileReader();
            // Recording defaults as list text: input range 2000, 1 trace, a duration of 0 h 20 min
            // 0 s, and an interval of 0 h 0 min 0 s.
            comboInputRange.Text = "2000";
            comboBoxTrace.Text = "1";
            comboBoxHours.Text = "0";
            comboBoxMin.Text = "20";
            comboBoxSec.Text = "0";
            comboBoxInHours.Text = "0";
            comboBoxInMin.Text = "0";
            comboBoxInSec.Text = "0";

            // Live filter cut-offs default to 1 and 5000. Replay filters default to "None", so
            // replayed data is left unfiltered unless saved settings say otherwise.
            comboBoxHPF.Text = "1";
            comboBoxLPF.Text = "5000";

            comboBoxHPFReplay.Text = "None";
            comboBoxLPFReplay.Text = "None";
            comboBoxDataFormat.Text = "Entry (16 bit)";
            comboBoxDataFormatReplay.Text = "Short (16 bit)";
            
            /* 表示自動調整 */
            setRawAuto(0);
            RawXaxis = "500";
            RawYaxis = "50";
            
            setRawUpAuto(0);
            RawUpXaxis = "10";
            
            setFreqAuto(0);
            
            /************** Stim、MNL画面*****************/
            /***** Step1*****/
            CheckStep1Enable.Checked = false;
            // Both steps start unchecked, and every stimulus function combo (Step1, Step2, MNL)
            // starts on "S1".
            comboStep1F.Text = "S1";
            /***** Step2*****/
            CheckStep2Enable.Checked = false;
            comboStep2F.Text = "S1";
            /***** MNL *****/
            comboMNL.Text = "S1";


            /***** Mode/ReplayMode *****/
            Mode = 0;
            // Mode and ReplayMode are assigned before their apply methods run, because each apply
            // call acts on the current field value. The restore loop repeats the same
            // assign-then-apply pairing.
            initializeModeApply();
            ReplayMode = 0;
            initializeSwitchApply();
            
            /***** Editable *****/
            textBoxRawYMax.Text = "50";
            // The raw Y range -50..50 matches the 50 stored in RawYaxis. The frequency Y range
            // starts at 0..10.
            textBoxRawYMin.Text = "-50";
            textBoxFreqYMax.Text = "10";
            textBoxFreqYMin.Text = "0";

            /***** Delay *****/
            comboBoxDelay.Text = "Fast";

            // Channel 1 is selected both as text and as an int. All six stimulus channel fields
            // start at -1. The restore writes 0 when a saved channel cannot be parsed, so -1 means
            // no saved key was found and 0 means a saved value was unreadable.
            SelectOneCh = "1";
            selectCh = 1;
            Step1PP.S1Ch=-1;
            Step1PP.S2Ch=-1;
            Step2PP.S1Ch=-1;
            Step2PP.S2Ch=-1;
            StepMPP.S1Ch=-1;
            StepMPP.S2Ch=-1;
            
            // drawSizeChange runs with the defaults in place, and then Tatiagari is cleared to 0.
            drawSizeChange();
            Tatiagari = 0;
            /***** EPThreshold *****/
            for (int i = 0; i < 16; i++)
            {
                // Each of the 16 channels gets threshold values 10 and 80, which requires both
                // arrays to hold at least 16 elements.
                EPThreshAry1[i] = 10;
                EPThreshAry2[i] = 80;
            }
            /***** UI *****/
            UIType = "C";
            /***** UIUnit *****/
            RawUpYUnit = "μV";
            // Default units are μV for both Y axes and sec for the EP X axis. The restore accepts
            // only these values or their single alternatives, mV and min.
            EpYUnit = "μV";
            EpXUnit = "sec";
        }

        /// <summary>
        /// Overlays the saved settings onto the defaults. A first pass over AppSettings restores
        /// input range, trace count and duration. The Step1, Step2 and MNL CSV files are then
        /// loaded. A second pass restores all other keys. Afterwards the collected values are
        /// pushed into fields and refresh methods. Key matching uses string.Equals, which is exact
        /// and case-sensitive, so "trace" would not restore the "Trace" setting. Keys that are
        /// absent keep the values set in TatiagariSyokiti.
        /// </summary>
        private void initialSettingLastOneMemory() 
        {
            /********************** 下の保存と同じ順で記述　start *******************************/
            foreach (string key in ConfigurationManager.AppSettings)
            {
                // First pass: only the recording size and duration keys are read here, before the
                // stimulation files are loaded.
                if (key.Equals("Input Range")) 
                {
                    comboInputRange.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Trace"))
                {
                    this.comboBoxTrace.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Hours")) 
                {
                    this.comboBoxHours.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Min"))
                {
                    this.comboBoxMin.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Sec"))
                {
                    this.comboBoxSec.Text = ConfigurationManager.AppSettings[key];
                }
                
            }

            
            /**Step1 Last StimAssign**/
            setStimLastOneMemoryStep1F1("Step1 S1 Stim.csv");
            // Each step has one CSV per output, S1 and S2. The file name is relative, so
            // StreamReader resolves it against the current working directory. A missing file is
            // logged by the loader and leaves that output's parameters unchanged.
            setStimLastOneMemoryStep1F2("Step1 S2 Stim.csv");
            
            // Both Stim F1 Y limits are reset to 0 after loading. Stimautoscale runs at the very
            // end of this method.
            textBoxStimF1Ymin.Text = "0";
            textBoxStimF1Ymax.Text = "0";
            
            /**Step1 by repeat all **/
            PulseParameters Step1PPi = Step1PP;
            // Step1PP.repeatAll may have been set to 1 by the Step1 CSV loader from a "repeat all
            // the time,True" field. Any nonzero value is treated as on: it is normalised to 1 and
            // the repeat-all button is shown in the selected colours. Zero restores the normal
            // colours.
            if (Step1PPi.repeatAll != 0)
            {
                Step1PPi.repeatAll = 1;
                buttonRepeatAll.ForeColor = ButtonForeColorSele;
                buttonRepeatAll.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step1PPi.repeatAll = 0;
                buttonRepeatAll.ForeColor = ButtonForeColor;
                buttonRepeatAll.BackColor = ButtonBackColor;
            }
            // Once repeat-all is coloured, the by-rep button colour and the auto-increment text
            // are refreshed for Step1.
            setByRepColorStep1();

            
            /**AutoIncrement Reflect**/
            setAutoIncTextStep1();
            /**Step2 Last StimAssign**/
            setStimLastOneMemoryStep2F1("Step2 S1 Stim.csv");
            // Step2 follows the same sequence as Step1: load both CSV files, settle the repeat-all
            // colours, then refresh by-rep and auto-increment.
            setStimLastOneMemoryStep2F2("Step2 S2 Stim.csv");
            /**Step2 by repeat all **/
            PulseParameters Step2PPi = Step2PP;
            if (Step2PPi.repeatAll != 0)
            {
                Step2PPi.repeatAll = 1;
                buttonRepeatAll2.ForeColor = ButtonForeColorSele;
                buttonRepeatAll2.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step2PPi.repeatAll = 0;
                buttonRepeatAll2.ForeColor = ButtonForeColor;
                buttonRepeatAll2.BackColor = ButtonBackColor;
            }
            setByRepColorStep2();
            /**AutoIncrement Reflect**/
            setAutoIncTextStep2();
            /**MNL Last StimAssign**/
            setStimLastOneMemoryMNLF1("StepM S1 Stim.csv");
            // The MNL files are loaded without any repeat-all or by-rep colour handling.
            setStimLastOneMemoryMNLF2("StepM S2 Stim.csv");

            // Colour channels start as a white background with black line and grid. Each channel
            // is replaced only if its own key exists. Example: with only BackColor16R=240 saved,
            // the background becomes (240,255,255).
            int BackColor16R = 255,BackColor16G = 255,BackColor16B = 255;
            int LineColor16R = 0, LineColor16G = 0, LineColor16B = 0;
            int GridColor16R = 0, GridColor16G = 0, GridColor16B = 0;
            
            // Second pass, over the same AppSettings collection. Keys are matched independently,
            // so their order in the configuration does not matter, except that setting Mode or
            // ReplayMode applies it at once.
            foreach (string key in ConfigurationManager.AppSettings)
            {
                if (key.Equals("Hours Interval"))
                {
                    comboBoxInHours.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Min Interval"))
                {
                    comboBoxInMin.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Sec Interval"))
                {
                    comboBoxInSec.Text = ConfigurationManager.AppSettings[key];
                }

                // Values are copied as text into DropDownList combos, so a saved value that is not
                // in a combo's item list does not select any entry there.
                if (key.Equals("Low cut freq"))
                {
                    comboBoxHPF.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("High cut freq"))
                {
                    comboBoxLPF.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Low cut freq replay"))
                {
                    comboBoxHPFReplay.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("High cut freq replay"))
                {
                    comboBoxLPFReplay.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Data format Replay"))
                {
                    comboBoxDataFormatReplay.Text = ConfigurationManager.AppSettings[key];
                }

                // Only the exact string "True" turns autoscale on. "true" or any other text turns
                // it off. The same rule is used for the selected-raw and frequency autoscale keys
                // below.
                if (key.Equals("RawData Autoscale"))
                {
                    string InputRawautoStr = "True";
                    if (ConfigurationManager.AppSettings[key].Equals(InputRawautoStr))
                    {
                        setRawAuto(1);
                    }
                    else
                    {
                        setRawAuto(0);
                    }
                }
                // Duration and voltage are stored as strings with no checking here. RawXCheck, and
                // RawYCheck when autoscale is off, use them after the loop.
                if (key.Equals("RawData Duration"))
                {
                     RawXaxis = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("RawData Voltage"))
                {
                    RawYaxis = ConfigurationManager.AppSettings[key];
                }

                if (key.Equals("Selected RawData Autoscale")) 
                {
                    string InputRawUpautoStr = "True";
                    if (ConfigurationManager.AppSettings[key].Equals(InputRawUpautoStr))
                    {
                        setRawUpAuto(1);
                    }
                    else
                    {
                        setRawUpAuto(0);
                    }
                }
                if (key.Equals("Selected RawData Duration"))
                {
                    RawUpXaxis = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Selected Freq Autoscale"))
                {
                    string InputFreqautoStr = "True";
                    if (ConfigurationManager.AppSettings[key].Equals(InputFreqautoStr))
                    {
                        setFreqAuto(1);
                    }
                    else
                    {
                        setFreqAuto(0);
                    }
                }

                // The saved stimulus function selections are restored into the combos.
                // comboStep1FChange, comboStep2FChange and comboStepMNLChange apply them after the
                // loop.
                if (key.Equals("Step1F")) {
                    comboStep1F.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Step2F"))
                {
                    comboStep2F.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("StepMF"))
                {
                    comboMNL.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Mode"))
                {
                    // int.Parse throws FormatException on non-numeric text, and that exception is
                    // not caught here. In the default unchecked context the cast keeps only the
                    // low 8 bits, so 256 becomes 0 and 300 becomes 44.
                    Mode = (byte)int.Parse(ConfigurationManager.AppSettings[key]);
                    initializeModeApply();
                }
                if (key.Equals("ReplayMode"))
                {
                    // ReplayMode becomes 1 only for exactly "True" and is 0 otherwise.
                    // initializeSwitchApply runs right away with the new value.
                    string InputReplayStr = "True";
                    if (ConfigurationManager.AppSettings[key].Equals(InputReplayStr))
                    {
                        ReplayMode = 1;
                    }
                    else
                    {
                        ReplayMode = 0;
                    }
                    initializeSwitchApply();
                }

                // The Y-limit text boxes are restored verbatim. Nothing here checks that the
                // values are numbers or that max exceeds min.
                if (key.Equals("textBoxRawYMax"))
                {
                    textBoxRawYMax.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("textBoxRawYMin"))
                {
                    textBoxRawYMin.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("textBoxFreqYMax"))
                {
                    textBoxFreqYMax.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("textBoxFreqYMin"))
                {
                    textBoxFreqYMin.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("Delay"))
                {
                    comboBoxDelay.Text = ConfigurationManager.AppSettings[key];
                }
                if (key.Equals("SelectCh"))
                {
                    // The selected channel is kept both as text and as an int. Unlike the stimulus
                    // channel keys below, a parse failure here is not caught and leaves this
                    // method.
                    string SelectChS1 = ConfigurationManager.AppSettings[key];
                    SelectOneCh = SelectChS1;
                    selectCh = int.Parse(SelectChS1);
                    
                }
                if (key.Equals("Step1S1Ch"))
                {
                    try
                    {
                        // A saved channel that cannot be parsed becomes 0. That value differs from
                        // the -1 left in place when no key is present.
                        Step1PP.S1Ch = int.Parse(ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception ex)
                    { Step1PP.S1Ch = 0; }
                }
                if (key.Equals("Step1S2Ch"))
                {
                    try
                    {
                        Step1PP.S2Ch = int.Parse(ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception ex)
                    { Step1PP.S2Ch = 0; }
                }
                if (key.Equals("Step2S1Ch"))
                {
                    try
                    {
                        Step2PP.S1Ch = int.Parse(ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception ex)
                    { Step2PP.S1Ch = 0; }
                }
                if (key.Equals("Step2S2Ch"))
                {
                    try
                    {
                        Step2PP.S2Ch = int.Parse(ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception ex)
                    { Step2PP.S2Ch = 0; }
                }
                if (key.Equals("StepMS1Ch"))
                {
                    try
                    {
                        StepMPP.S1Ch = int.Parse(ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception ex)
                    { StepMPP.S1Ch = 0; }

                }
                if (key.Equals("StepMS2Ch"))
                {
                    try
                    {
                        StepMPP.S2Ch = int.Parse(ConfigurationManager.AppSettings[key]);
                    }
                    catch (Exception ex)
                    { StepMPP.S2Ch = 0; }

                }

                // Stimulation panel values for Step1 (no suffix), Step2 (suffix 2) and MNL (suffix
                // M) are copied verbatim as text. Unit and pulse are DropDownList combos, so their
                // saved text must match a list item. The others are free text boxes.
                if (key.Equals("comboBoxUnit"))
                    comboBoxUnit.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("comboBoxPulse"))
                    comboBoxPulse.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxDurationTrain"))
                    textBoxDurationTrain.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxIntensity"))
                    textBoxIntensity.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxPre"))
                    textBoxPre.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxPost"))
                    textBoxPost.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxUnits"))
                    textBoxUnits.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxAutoIncrement"))
                    textBoxAutoIncrement.Text = ConfigurationManager.AppSettings[key];

                if (key.Equals("comboBoxUnit2"))
                    comboBoxUnit2.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("comboBoxPulse2"))
                    comboBoxPulse2.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxDurationTrain2"))
                    textBoxDurationTrain2.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxIntensity2"))
                    textBoxIntensity2.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxPre2"))
                    textBoxPre2.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxPost2"))
                    textBoxPost2.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxUnits2"))
                    textBoxUnits2.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxAutoIncrement2"))
                    textBoxAutoIncrement2.Text = ConfigurationManager.AppSettings[key];

                if (key.Equals("comboBoxUnitM"))
                    comboBoxUnitM.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("comboBoxPulseM"))
                    comboBoxPulseM.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxDurationTrainM"))
                    textBoxDurationTrainM.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxIntensityM"))
                    textBoxIntensityM.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxPreM"))
                    textBoxPreM.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxPostM"))
                    textBoxPostM.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxUnitsM"))
                    textBoxUnitsM.Text = ConfigurationManager.AppSettings[key];
                if (key.Equals("textBoxAutoIncrementM"))
                    textBoxAutoIncrementM.Text = ConfigurationManager.AppSettings[key];
                /*-------ここまでStim画面-------*/
                if (key.Equals("BackColor16R"))
                {
                    // Colour components are parsed with int.Parse. Non-numeric text throws here,
                    // and a value outside 0..255 makes Color.FromArgb throw after the loop.
                    // Neither exception is caught in this method.
                    BackColor16R = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("BackColor16G"))
                {
                    BackColor16G = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("BackColor16B"))
                {
                    BackColor16B = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineColor16R"))
                {
                    LineColor16R = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineColor16G"))
                {
                    LineColor16G = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineColor16B"))
                {
                    LineColor16B = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                int LineStep1Color16G = 0, LineStep1Color16B = 0, LineStep2Color16R = 0, LineStep2Color16G = 0, LineStep2Color16B = 0;
                if (key.Equals("LineStep1ColorR"))
                {
                    int LineStep1Color16Runused = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep1ColorG"))
                {
                    LineStep1Color16G= int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep1ColorB"))
                {
                    LineStep1Color16B = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep2ColorR"))
                {
                    LineStep2Color16R = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep2ColorG"))
                {
                    LineStep2Color16G = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("LineStep2ColorB"))
                {
                    LineStep2Color16B = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("GridColor16R"))
                {
                    GridColor16R = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("GridColor16G"))
                {
                    GridColor16G = int.Parse(ConfigurationManager.AppSettings[key]);
                }
                if (key.Equals("GridColor16B"))
                {
                    GridColor16B = int.Parse(ConfigurationManager.AppSettings[key]);
                }

                // Each step checkbox is checked only for exactly "True". EnableChangeStep1 and
                // EnableChangeStep2 are called after the loop, so the enabled state is applied
                // even if setting Checked raised no event.
                if (key.Equals("Step2Enable"))
                {
                    string Step2EnableTrue = "True";
                    if (ConfigurationManager.AppSettings[key].Equals(Step2EnableTrue))
                    {
                        CheckStep2Enable.Checked = true;
                    }
                    else
                    {
                        CheckStep2Enable.Checked = false;
                    }
                }

                if (key.Equals("Step1Enable"))
                {
                    string Step1EnableTrue = "True";
                    if (ConfigurationManager.AppSettings[key].Equals(Step1EnableTrue))
                    {
                        CheckStep1Enable.Checked = true;
                    }
                    else
                    {
                        CheckStep1Enable.Checked = false;
                    }
                }
                // The step filter maps "1" to 1, "2" to 2 and any other text to -1. If the key is
                // absent, hyouziStep keeps whatever value it already had when StepFilterCheck
                // receives it below.
                if (key.Equals("StepFilter"))
                {
                    string Step1True = "1";
                    if (ConfigurationManager.AppSettings[key].Equals(Step1True))
                    {
                        hyouziStep = 1;
                    }
                    else
                    {
                        string Step2True = "2";
                        if (ConfigurationManager.AppSettings[key].Equals(Step2True))
                        {
                            hyouziStep = 2;
                        }
                        else
                        {
                            hyouziStep = -1;
                        }
                    }
                }
                // Only "A" selects UI type A. Every other value, including a lowercase "a", falls
                // back to the default "C".
                if (key.Equals("UIType"))
                {
                    string AUITrue = "A";
                    if (ConfigurationManager.AppSettings[key].Equals(AUITrue))
                    {
                        UIType = "A";
                    }
                    else
                    {
                        UIType = "C";
                    }
                }
                // The axis units work as two-way switches: the exact default text (μV, or sec)
                // keeps the default, and any other text selects the alternative (mV, or min).
                if (key.Equals("RawUpYUnit"))
                {
                    string YUnitmicro = "μV";
                    if (ConfigurationManager.AppSettings[key].Equals(YUnitmicro))
                    {
                        RawUpYUnit = "μV";
                    }
                    else
                    {
                        RawUpYUnit = "mV";
                    }
                }
                if (key.Equals("EpYUnit"))
                {
                    string EpYUnitmicro = "μV";
                    if (ConfigurationManager.AppSettings[key].Equals(EpYUnitmicro))
                    {
                        EpYUnit = "μV";
                    }
                    else
                    {
                        EpYUnit = "mV";
                    }
                }
                if (key.Equals("EpXUnit"))
                {
                    string EpXUnitsec = "sec";
                    if (ConfigurationManager.AppSettings[key].Equals(EpXUnitsec))
                    {
                        EpXUnit = "sec";
                    }
                    else
                    {
                        EpXUnit = "min";
                    }
                }
            }
            /******************** 下の保存と同じ順で記述　end *******************************/
            TypeSelectCheck();
            drawSizeChange();
            StepFilterCheckOff();
            StepFilterCheck(hyouziStep);
            /***** 最後の設定を反映 ******/
            Step1PP.autoincrementS1 = textBoxAutoIncrement.Text;
            Step1PP.autoincrementS2 = textBoxAutoIncrement.Text;
            Step2PP.autoincrementS1 = textBoxAutoIncrement2.Text;
            Step2PP.autoincrementS2 = textBoxAutoIncrement2.Text;
            StepMPP.autoincrementS1 = textBoxAutoIncrementM.Text;
            StepMPP.autoincrementS2 = textBoxAutoIncrementM.Text;
            
            // The three collected colours are built only now, once every channel key has been
            // seen. This means a key's position in the configuration cannot produce a half-updated
            // colour.
            Color BackColor16temp = Color.FromArgb(BackColor16R,BackColor16G,BackColor16B);
            BackColor16 = BackColor16temp;
            Color LineColor16temp = Color.FromArgb(LineColor16R,LineColor16G,LineColor16B);
            LineColor16 = LineColor16temp;
            Color GridColor16temp = Color.FromArgb(GridColor16R, GridColor16G, GridColor16B);
            GridColor16 = GridColor16temp;

            // The axis strings restored above are applied here. The fixed raw Y range is applied
            // only when Rawauto is 0, so that an autoscaled view is not pinned to the saved
            // voltage.
            RawUpCheck(RawUpXaxis);
            RawXCheck(RawXaxis);
            if(Rawauto==0){
                RawYCheck(RawYaxis);
            }
            RawUpYaxisUnitCheck(RawUpYUnit);
            EpYaxisUnitCheck(EpYUnit);
            EpXaxisUnitCheck(EpXUnit);
            // A final refresh: trace controls, the three stimulus function combos and both step
            // enable states are re-evaluated against the restored values, and then the stimulation
            // plot is autoscaled.
            setTraceDisable();
            comboStep1FChange();
            comboStep2FChange();
            comboStepMNLChange();
            EnableChangeStep1();
            EnableChangeStep2();
            Stimautoscale();
        }

        /// <summary>
        /// Loads Step1 output S1 from a CSV. The function combo is forced to "S1" and its change
        /// handler runs before reading. Every line from the third onward with exactly five fields
        /// is a step row, and all other lines, including the first two, are searched for the by-rep
        /// and repeat-all flags. comboStep1FChange runs again after the finally block, whether or
        /// not reading succeeded.
        /// </summary>
        private void setStimLastOneMemoryStep1F1(string filename) 
        {
            comboStep1F.Text = "S1";
            comboStep1FChange();
            string[] value;
            int carrent=0;
            System.IO.StreamReader sr = null;
            try
            {
                // A missing or unreadable file makes the constructor throw. The catch logs the
                // error and nothing is loaded, and sr stays null, so the finally block skips
                // Close.
                sr = new StreamReader(filename);
                string intext=null;
                int line=0;
                int j = 0;
                while ((intext = sr.ReadLine()) != null)
                {
                    line++;
                    j = 0;
                    value = intext.Split(',');
                    if (line >= 3 && value.Length == 5) 
                    {
                        carrent = line - 3;
                        // Passes fields 1 to 4 first and field 0 afterwards, together with the
                        // step index, the Step1 unit combo and "1". If setStepF returns 0, reading
                        // stops, and the rows after it are not loaded.
                        if (setStepF(Step1PP, 0, value[1], value[2], value[3], value[4], value[0], "" + carrent, comboBoxUnit, "1", 0) == 0) break;
                    }
                    else 
                    { 
                        while(j<value.Length)
                        {
                            // A non-row line must have at least four fields to be tested. A
                            // shorter line throws IndexOutOfRangeException, which the catch logs,
                            // and reading ends with the rows loaded so far kept. Flags are matched
                            // only by exact text such as "by rep,True".
                            if (value[0].Equals("by rep")&&value[1].Equals("True")) 
                            {
                                Step1PP.addIncrementByRepS1 = 1;
                            }
                            if (value[2].Equals("repeat all the time") && value[3].Equals("True"))
                            {
                                Step1PP.repeatAll = 1;
                            }
                            j++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from opening the file to parsing a line, is only written to the
                // console. Parameters loaded before the failure remain in Step1PP.
                Console.WriteLine("Stim Last One Error" + ex);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
            comboStep1FChange();
        }
    }
}
