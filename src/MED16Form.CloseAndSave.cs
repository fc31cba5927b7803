/*
 * Saves the form's settings when it closes, and copies the displayed data to the clipboard from a
 * menu command. When the form closes, finishMethod runs first. Then, only if the preset selector
 * reads "Custom" and the prompt returns a nonzero kaitou, control values and display settings are
 * written to the executable's appSettings. Six pulse tables are then written as Shift-JIS CSV
 * files by the saveStim helpers. The copy handler takes its data from the file reader when
 * ReplayMode is nonzero, or from live acquisition otherwise, and picks amplitude, spike-rate or
 * interval output by Mode before placing tab-separated text on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        #region -change by form transition-
        /// <summary>
        /// Runs after the form has closed. Everything here, including prompting, saving the
        /// settings and writing the stim files, happens inside one try block, so the close itself
        /// is never interrupted by a failure in these steps.
        /// </summary>
        private void MED16Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any exception below skips every remaining step. For example, if saving the
            // configuration throws, none of the six stim CSV files is written. The exception is
            // then only printed by the catch at the end.
            try
            {
                // finishMethod runs before the preset check, so it runs on every close whether or
                // not settings are saved.
                finishMethod();

                // string.Equals is an ordinal, case-sensitive comparison, so only the exact text
                // "Custom" leads to the save prompt; any other preset closes without saving.
                if (comboBoxEasySettings.Text.Equals("Custom"))
                {
                    // The using block disposes the dialog only after its answer in kaitou has been
                    // read and acted on, so the whole save runs while the dialog object is still
                    // alive.
                    using (ShowAlertForm2 alertForm = new ShowAlertForm2("Would you like to save the current settings?"))
                    {
                    // ShowDialog blocks until the user dismisses the prompt; kaitou is read only
                    // after that, and any nonzero value counts as a request to save.
                    alertForm.ShowDialog();

                    // the current settings are saved
                    if (alertForm.kaitou != 0)
                    {
                        // ConfigurationUserLevel.None opens the configuration file that belongs to
                        // the executable itself rather than a per-user file, so the saved values
                        // apply to every user of this installation.
                        Configuration myConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                        // write application settings
                        myConfig.AppSettings.Settings.Remove("Input Range");
                        // Each key is removed and then added with the control's current text, so
                        // every key ends up holding just the value from this session. The text is
                        // stored exactly as typed, without any parsing.
                        myConfig.AppSettings.Settings.Add("Input Range", comboInputRange.Text);

                        myConfig.AppSettings.Settings.Remove("Trace");
                        myConfig.AppSettings.Settings.Add("Trace", comboBoxTrace.Text);

                        myConfig.AppSettings.Settings.Remove("Hours");
                        myConfig.AppSettings.Settings.Add("Hours", comboBoxHours.Text);

                        myConfig.AppSettings.Settings.Remove("Min");
                        myConfig.AppSettings.Settings.Add("Min", comboBoxMin.Text);

                        myConfig.AppSettings.Settings.Remove("Sec");
                        myConfig.AppSettings.Settings.Add("Sec", comboBoxSec.Text);


                        // The interval settings use their own " Interval" keys so they stay
                        // separate from the duration keys Hours, Min and Sec above.
                        myConfig.AppSettings.Settings.Remove("Hours Interval");
                        myConfig.AppSettings.Settings.Add("Hours Interval", comboBoxInHours.Text);
                        myConfig.AppSettings.Settings.Remove("Min Interval");
                        myConfig.AppSettings.Settings.Add("Min Interval", comboBoxInMin.Text);
                        myConfig.AppSettings.Settings.Remove("Sec Interval");
                        myConfig.AppSettings.Settings.Add("Sec Interval", comboBoxInSec.Text);
                        // The four cutoff keys keep the live and replay filter choices apart; the
                        // replay variants carry a " replay" suffix.
                        myConfig.AppSettings.Settings.Remove("Low cut freq");
                        myConfig.AppSettings.Settings.Add("Low cut freq", comboBoxHPF.Text);

                        myConfig.AppSettings.Settings.Remove("High cut freq");
                        myConfig.AppSettings.Settings.Add("High cut freq", comboBoxLPF.Text);

                        myConfig.AppSettings.Settings.Remove("Low cut freq replay");
                        myConfig.AppSettings.Settings.Add("Low cut freq replay", comboBoxHPFReplay.Text);

                        myConfig.AppSettings.Settings.Remove("High cut freq replay");
                        myConfig.AppSettings.Settings.Add("High cut freq replay", comboBoxLPFReplay.Text);

                        // Data format is saved separately for recording and replay, matching the
                        // two combo boxes.
                        myConfig.AppSettings.Settings.Remove("Data format");
                        myConfig.AppSettings.Settings.Add("Data format", comboBoxDataFormat.Text);

                        myConfig.AppSettings.Settings.Remove("Data format Replay");
                        myConfig.AppSettings.Settings.Add("Data format Replay", comboBoxDataFormatReplay.Text);


                        // The autoscale flags are stored as the strings "True"/"False" from a
                        // nonzero test. For example, a Rawauto of 2 is saved as "True" and only 0
                        // gives "False".
                        myConfig.AppSettings.Settings.Remove("RawData Autoscale");
                        if (Rawauto != 0)
                        {
                            myConfig.AppSettings.Settings.Add("RawData Autoscale", "True");
                        }
                        else
                        {
                            myConfig.AppSettings.Settings.Add("RawData Autoscale", "False");
                        }

                        myConfig.AppSettings.Settings.Remove("RawData Duration");
                        // RawXaxis and RawYaxis are passed straight to Add, so they are already
                        // strings and are saved without any conversion.
                        myConfig.AppSettings.Settings.Add("RawData Duration", RawXaxis);

                        myConfig.AppSettings.Settings.Remove("RawData Voltage");
                        myConfig.AppSettings.Settings.Add("RawData Voltage", RawYaxis);


                        myConfig.AppSettings.Settings.Remove("Selected RawData Autoscale");
                        // The same nonzero-to-"True" rule applies to RawUpauto; only its duration
                        // is saved alongside it, with no voltage key for the selected view.
                        if (RawUpauto != 0)
                        {
                            myConfig.AppSettings.Settings.Add("Selected RawData Autoscale", "True");
                        }
                        else
                        {
                            myConfig.AppSettings.Settings.Add("Selected RawData Autoscale", "False");
                        }

                        myConfig.AppSettings.Settings.Remove("Selected RawData Duration");
                        myConfig.AppSettings.Settings.Add("Selected RawData Duration", RawUpXaxis);


                        myConfig.AppSettings.Settings.Remove("Selected Freq Autoscale");
                        // Only the autoscale flag is saved for the frequency view; its Y limits
                        // are stored further down through the textBoxFreqY helpers.
                        if (Freqauto != 0)
                        {
                            myConfig.AppSettings.Settings.Add("Selected Freq Autoscale", "True");
                        }
                        else
                        {
                            myConfig.AppSettings.Settings.Add("Selected Freq Autoscale", "False");
                        }


                        myConfig.AppSettings.Settings.Remove("Step1Enable");
                        // The checkbox state is written as "True" or "False" directly from
                        // Checked, unlike the integer flags above.
                        if (CheckStep1Enable.Checked)
                        {
                            myConfig.AppSettings.Settings.Add("Step1Enable", "True");
                        }
                        else
                        {
                            myConfig.AppSettings.Settings.Add("Step1Enable", "False");
                        }

                        myConfig.AppSettings.Settings.Remove("Step1F");
                        myConfig.AppSettings.Settings.Add("Step1F", comboStep1F.Text);

                        myConfig.AppSettings.Settings.Remove("Step2Enable");
                        if (CheckStep2Enable.Checked)
                        {
                            myConfig.AppSettings.Settings.Add("Step2Enable", "True");
                        }
                        else
                        {
                            myConfig.AppSettings.Settings.Add("Step2Enable", "False");
                        }

                        myConfig.AppSettings.Settings.Remove("Step2F");
                        myConfig.AppSettings.Settings.Add("Step2F", comboStep2F.Text);

                        myConfig.AppSettings.Settings.Remove("StepMF");
                        myConfig.AppSettings.Settings.Add("StepMF", comboMNL.Text);


                        myConfig.AppSettings.Settings.Remove("Mode");
                        // Mode is a byte saved as decimal text, e.g. 1 becomes "1". It is the same
                        // value the copy handler below branches on to pick amplitude, spike-rate
                        // or interval output.
                        byte n6Mode = this.Mode;
                        myConfig.AppSettings.Settings.Add("Mode", n6Mode.ToString());

                        myConfig.AppSettings.Settings.Remove("ReplayMode");
                        // ReplayMode uses the nonzero rule: any nonzero value is saved as "True",
                        // and 0 as "False".
                        if (ReplayMode != 0)
                        {
                            myConfig.AppSettings.Settings.Add("ReplayMode", "True");
                        }
                        else
                        {
                            myConfig.AppSettings.Settings.Add("ReplayMode", "False");
                        }


                        // The axis limits go through the getDoubleCheck helpers, so text that does
                        // not parse is stored as that helper's default instead of the raw text.
                        // For example, "abc" in textBoxRawYMax is saved as "0.5".
                        myConfig.AppSettings.Settings.Remove("textBoxRawYMax");
                        myConfig.AppSettings.Settings.Add(
                            "textBoxRawYMax",
                            getDoubleChecktextBoxRawYMax(textBoxRawYMax.Text)
                        );

                        myConfig.AppSettings.Settings.Remove("textBoxRawYMin");
                        myConfig.AppSettings.Settings.Add(
                            "textBoxRawYMin",
                            getDoubleChecktextBoxRawYMin(textBoxRawYMin.Text)
                        );

                        myConfig.AppSettings.Settings.Remove("textBoxFreqYMax");
                        myConfig.AppSettings.Settings.Add(
                            "textBoxFreqYMax",
                            getDoubleChecktextBoxFreqYMax(textBoxFreqYMax.Text)
                        );

                        myConfig.AppSettings.Settings.Remove("textBoxFreqYMin");
                        myConfig.AppSettings.Settings.Add(
                            "textBoxFreqYMin",
                            getDoubleChecktextBoxFreqYMin(textBoxFreqYMin.Text)
                        );


                        // Delay is saved as the combo box text exactly as shown.
                        myConfig.AppSettings.Settings.Remove("Delay");
                        myConfig.AppSettings.Settings.Add("Delay", comboBoxDelay.Text);

                        myConfig.AppSettings.Settings.Remove("SelectCh");
                        myConfig.AppSettings.Settings.Add("SelectCh", SelectOneCh);

                        // The channel numbers of the three PulseParameters objects are saved here.
                        // The same three objects supply the pulse tables written to CSV after the
                        // configuration is saved.
                        myConfig.AppSettings.Settings.Remove("Step1S1Ch");
                        myConfig.AppSettings.Settings.Add("Step1S1Ch", Step1PP.S1Ch.ToString());

                        myConfig.AppSettings.Settings.Remove("Step1S2Ch");
                        myConfig.AppSettings.Settings.Add("Step1S2Ch", Step1PP.S2Ch.ToString());

                        myConfig.AppSettings.Settings.Remove("Step2S1Ch");
                        myConfig.AppSettings.Settings.Add("Step2S1Ch", Step2PP.S1Ch.ToString());

                        myConfig.AppSettings.Settings.Remove("Step2S2Ch");
                        myConfig.AppSettings.Settings.Add("Step2S2Ch", Step2PP.S2Ch.ToString());

                        myConfig.AppSettings.Settings.Remove("StepMS1Ch");
                        myConfig.AppSettings.Settings.Add("StepMS1Ch", StepMPP.S1Ch.ToString());

                        myConfig.AppSettings.Settings.Remove("StepMS2Ch");
                        myConfig.AppSettings.Settings.Add("StepMS2Ch", StepMPP.S2Ch.ToString());


                        //Event info

                        //S1
                        myConfig.AppSettings.Settings.Remove("comboBoxUnit");
                        myConfig.AppSettings.Settings.Add("comboBoxUnit", comboBoxUnit.Text);

                        myConfig.AppSettings.Settings.Remove("comboBoxPulse");
                        myConfig.AppSettings.Settings.Add("comboBoxPulse", comboBoxPulse.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxDurationTrain");
                        myConfig.AppSettings.Settings.Add("textBoxDurationTrain", textBoxDurationTrain.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxIntensity");
                        myConfig.AppSettings.Settings.Add("textBoxIntensity", textBoxIntensity.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxPre");
                        myConfig.AppSettings.Settings.Add("textBoxPre", textBoxPre.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxPost");
                        myConfig.AppSettings.Settings.Add("textBoxPost", textBoxPost.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxUnits");
                        myConfig.AppSettings.Settings.Add("textBoxUnits", textBoxUnits.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxAutoIncrement");
                        myConfig.AppSettings.Settings.Add("textBoxAutoIncrement", textBoxAutoIncrement.Text);


                        //S2
                        myConfig.AppSettings.Settings.Remove("comboBoxUnit2");
                        // The S2 group repeats the S1 key names with a "2" suffix, and the SM
                        // group below repeats them with an "M" suffix, so the three groups differ
                        // only by that suffix.
                        myConfig.AppSettings.Settings.Add("comboBoxUnit2", comboBoxUnit2.Text);

                        myConfig.AppSettings.Settings.Remove("comboBoxPulse2");
                        myConfig.AppSettings.Settings.Add("comboBoxPulse2", comboBoxPulse2.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxDurationTrain2");
                        myConfig.AppSettings.Settings.Add("textBoxDurationTrain2", textBoxDurationTrain2.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxIntensity2");
                        myConfig.AppSettings.Settings.Add("textBoxIntensity2", textBoxIntensity2.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxPre2");
                        myConfig.AppSettings.Settings.Add("textBoxPre2", textBoxPre2.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxPost2");
                        myConfig.AppSettings.Settings.Add("textBoxPost2", textBoxPost2.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxUnits2");
                        myConfig.AppSettings.Settings.Add("textBoxUnits2", textBoxUnits2.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxAutoIncrement2");
                        myConfig.AppSettings.Settings.Add("textBoxAutoIncrement2", textBoxAutoIncrement2.Text);



                        //SM
                        myConfig.AppSettings.Settings.Remove("comboBoxUnitM");
                        myConfig.AppSettings.Settings.Add("comboBoxUnitM", comboBoxUnitM.Text);

                        myConfig.AppSettings.Settings.Remove("comboBoxPulseM");
                        myConfig.AppSettings.Settings.Add("comboBoxPulseM", comboBoxPulseM.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxDurationTrainM");
                        myConfig.AppSettings.Settings.Add("textBoxDurationTrainM", textBoxDurationTrainM.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxIntensityM");
                        myConfig.AppSettings.Settings.Add("textBoxIntensityM", textBoxIntensityM.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxPreM");
                        myConfig.AppSettings.Settings.Add("textBoxPreM", textBoxPreM.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxPostM");
                        myConfig.AppSettings.Settings.Add("textBoxPostM", textBoxPostM.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxUnitsM");
                        myConfig.AppSettings.Settings.Add("textBoxUnitsM", textBoxUnitsM.Text);

                        myConfig.AppSettings.Settings.Remove("textBoxAutoIncrementM");
                        myConfig.AppSettings.Settings.Add("textBoxAutoIncrementM", textBoxAutoIncrementM.Text);




                        //setting info
                        myConfig.AppSettings.Settings.Remove("BackColor16R");
                        // Each color is split into its R, G and B components, which are bytes
                        // saved as decimal text 0–255. For example, a color (255,128,0) gives
                        // "255", "128" and "0" under the R, G and B keys.
                        myConfig.AppSettings.Settings.Add("BackColor16R", BackColor16.R.ToString());
                        myConfig.AppSettings.Settings.Remove("BackColor16G");
                        myConfig.AppSettings.Settings.Add("BackColor16G", BackColor16.G.ToString());
                        myConfig.AppSettings.Settings.Remove("BackColor16B");
                        myConfig.AppSettings.Settings.Add("BackColor16B", BackColor16.B.ToString());

                        myConfig.AppSettings.Settings.Remove("LineColor16R");
                        myConfig.AppSettings.Settings.Add("LineColor16R", LineColor16.R.ToString());
                        myConfig.AppSettings.Settings.Remove("LineColor16G");
                        myConfig.AppSettings.Settings.Add("LineColor16G", LineColor16.G.ToString());
                        myConfig.AppSettings.Settings.Remove("LineColor16B");
                        myConfig.AppSettings.Settings.Add("LineColor16B", LineColor16.B.ToString());

                        myConfig.AppSettings.Settings.Remove("GridColor16R");
                        myConfig.AppSettings.Settings.Add("GridColor16R", GridColor16.R.ToString());
                        myConfig.AppSettings.Settings.Remove("GridColor16G");
                        myConfig.AppSettings.Settings.Add("GridColor16G", GridColor16.G.ToString());
                        myConfig.AppSettings.Settings.Remove("GridColor16B");
                        myConfig.AppSettings.Settings.Add("GridColor16B", GridColor16.B.ToString());

                        myConfig.AppSettings.Settings.Remove("StepFilter");
                        // hyouziStep is saved as a number; the copy handler treats -1 as "all
                        // steps" and any other value as one step number.
                        myConfig.AppSettings.Settings.Add("StepFilter", hyouziStep.ToString());

                        myConfig.AppSettings.Settings.Remove("UIType");
                        myConfig.AppSettings.Settings.Add("UIType", UIType);

                        // The unit strings are saved as they are. EpYUnit equal to "mV" switches
                        // the copy handler's amplitude header from uV to mV.
                        myConfig.AppSettings.Settings.Remove("RawUpYUnit");
                        myConfig.AppSettings.Settings.Add("RawUpYUnit", RawUpYUnit);
                        myConfig.AppSettings.Settings.Remove("EpYUnit");
                        myConfig.AppSettings.Settings.Add("EpYUnit", EpYUnit);
                        myConfig.AppSettings.Settings.Remove("EpXUnit");
                        myConfig.AppSettings.Settings.Add("EpXUnit", EpXUnit);

                        // save data
                        myConfig.Save(ConfigurationSaveMode.Modified);

                        // RefreshSection discards the cached appSettings section, so the next
                        // ConfigurationManager.AppSettings read in this process reloads the values
                        // just saved instead of the ones read at startup.
                        ConfigurationManager.RefreshSection("appSettings");

                        //save stim file
                        saveStimF1(Step1PP, "Step1 S1 Stim.csv");
                        // The stim files are written only after the configuration has been saved.
                        // Each file name is relative, so it is resolved against the current
                        // working directory, and any existing file is overwritten because append
                        // is false.
                        saveStimF2(Step1PP, "Step1 S2 Stim.csv");

                        // Step1 and Step2 use the F1/F2 writers, which add a leading line holding
                        // the by-rep and repeat-all flags.
                        saveStimF1(Step2PP, "Step2 S1 Stim.csv");
                        saveStimF2(Step2PP, "Step2 S2 Stim.csv");

                        // The M step uses the MF writers, which omit that flags line and start
                        // directly with the column header.
                        saveStimMF1(StepMPP, "StepM S1 Stim.csv");
                        saveStimMF2(StepMPP, "StepM S2 Stim.csv");
                    }
                    }
                }


            }
            catch (Exception ee)
            {
                // The exception is only written with Console.WriteLine and not rethrown, so a
                // failed save never stops the form from finishing its close.
                Console.WriteLine(ee);
            }
        }




        //save stim file
        private void saveStimF1(PulseParameters step, string filename)
        {
            // Writes the S1 pulse table of one step as Shift-JIS comma-separated text. The first
            // line holds the flags, the second the column names, and then one row per configured
            // pulse.
            StreamWriter stimFile1 = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
            string text5 = "True";
            string text = text5;
            // addIncrementByRepS1 becomes "True" unless it is 0. The shared repeatAll flag below
            // follows the same rule.
            if (step.addIncrementByRepS1 == 0)
            {
                text = "False";
            }
            string text2 = text5;
            if (step.repeatAll == 0)
            {
                text2 = "False";
            }
            string text3 = ",";
            // For example, with the by-rep flag 0 and repeatAll 1, this writes "by
            // rep,False,repeat all the time,True".
            stimFile1.WriteLine(string.Concat(new string[] { "by rep", text3, text, text3, "repeat all the time", text3, text2 }));
            string text4 = ",";
            stimFile1.WriteLine(string.Concat(new string[] { "Pulsetype", text4, "Duration", text4, "Intensity", text4, "Pre", text4, "Post" }));
            int i = 0;
            // With S1ChAddNum at 0 or below, the loop is skipped and the file holds only the two
            // header lines. Otherwise the first S1ChAddNum entries of PulseConfigS1 are read, so
            // the count must not exceed that array's length.
            if (0 < step.S1ChAddNum)
            {
                do
                {
                    PulseConfigs config = step.PulseConfigS1[i];
                    string text6 = ",";
                    // Each row writes the five PulseConfigs fields verbatim, in the same order as
                    // the header, joined by commas.
                    stimFile1.WriteLine(string.Concat(new string[] { config.Pulsetype, text6, config.Duration, text6, config.Intensity, text6, config.Pre, text6, config.Post }));
                    i++;
                } while (i < step.S1ChAddNum);
            }
            // Close flushes the buffered text to disk; lines are not guaranteed to be in the file
            // before this point.
            stimFile1.Close();
        }

        /// <summary>
        /// Same layout as saveStimF1, but it reads the S2 side: addIncrementByRepS2 for the by-rep
        /// flag, S2ChAddNum for the row count and PulseConfigS2 for the rows. repeatAll is the same
        /// field used by both sides.
        /// </summary>
        private void saveStimF2(PulseParameters step, string filename)
        {
            StreamWriter stimFile2 = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
            string text5 = "True";
            string text = text5;
            if (step.addIncrementByRepS2 == 0)
            {
                text = "False";
            }
            string text2 = text5;
            if (step.repeatAll == 0)
            {
                text2 = "False";
            }
            string text3 = ",";
            stimFile2.WriteLine(string.Concat(new string[] { "by rep", text3, text, text3, "repeat all the time", text3, text2 }));
            string text4 = ",";
            stimFile2.WriteLine(string.Concat(new string[] { "Pulsetype", text4, "Duration", text4, "Intensity", text4, "Pre", text4, "Post" }));
            int i = 0;
            if (0 < step.S2ChAddNum)
            {
                do
                {
                    PulseConfigs config = step.PulseConfigS2[i];
                    string text6 = ",";
                    stimFile2.WriteLine(string.Concat(new string[] { config.Pulsetype, text6, config.Duration, text6, config.Intensity, text6, config.Pre, text6, config.Post }));
                    i++;
                } while (i < step.S2ChAddNum);
            }
            stimFile2.Close();
        }

        /// <summary>
        /// Writes the S1 pulse table like saveStimF1 but without the flags line, so the column
        /// header is the first line of the file.
        /// </summary>
        private void saveStimMF1(PulseParameters step, string filename)
        {
            StreamWriter stimFile1 = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
            string text = ",";
            stimFile1.WriteLine(string.Concat(new string[] { "Pulsetype", text, "Duration", text, "Intensity", text, "Pre", text, "Post" }));
            int i = 0;
            if (0 < step.S1ChAddNum)
            {
                do
                {
                    PulseConfigs config = step.PulseConfigS1[i];
                    string text2 = ",";
                    stimFile1.WriteLine(string.Concat(new string[] { config.Pulsetype, text2, config.Duration, text2, config.Intensity, text2, config.Pre, text2, config.Post }));
                    i++;
                } while (i < step.S1ChAddNum);
            }
            stimFile1.Close();
        }

        /// <summary>
        /// S2 counterpart of saveStimMF1: it reads S2ChAddNum and PulseConfigS2 and writes no flags
        /// line.
        /// </summary>
        private void saveStimMF2(PulseParameters step, string filename)
        {
            StreamWriter stimFile2 = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
            string text = ",";
            stimFile2.WriteLine(string.Concat(new string[] { "Pulsetype", text, "Duration", text, "Intensity", text, "Pre", text, "Post" }));
            int i = 0;
            if (0 < step.S2ChAddNum)
            {
                do
                {
                    PulseConfigs config = step.PulseConfigS2[i];
                    string text2 = ",";
                    stimFile2.WriteLine(string.Concat(new string[] { config.Pulsetype, text2, config.Duration, text2, config.Intensity, text2, config.Pre, text2, config.Post }));
                    i++;
                } while (i < step.S2ChAddNum);
            }
            stimFile2.Close();
        }


        /// <summary>
        /// Parses the text as an int and returns it formatted as a double. For example, "12"
        /// returns "12". Text that int.Parse rejects, such as "3.5", "", null or a value beyond the
        /// int range, returns "0".
        /// </summary>
        private string getIntChecktextDelay(string st)
        {
            double number;
            try
            {
                number = (double)int.Parse(st);
            }
            catch (Exception)
            {


                number = 0;

            }
            return number.ToString();
        }

        /// <summary>
        /// Returns the parsed Y maximum as text, or "0.5" when parsing fails. For example, "2.5"
        /// returns "2.5" and "abc" returns "0.5". Both parsing and formatting use the current
        /// culture.
        /// </summary>
        private string getDoubleChecktextBoxRawYMax(string st)
        {
            double number = 0.5;
            try
            {
                number = double.Parse(st);

            }
            catch (Exception)
            {
                number = 0.5;

            }

            return number.ToString();
        }


        /// <summary>
        /// Same as the maximum helper, but the fallback is -0.5. For example, "x" returns "-0.5"
        /// and "-1" returns "-1".
        /// </summary>
        private string getDoubleChecktextBoxRawYMin(string st)
        {
            double number = -0.5;
            try
            {
                number = double.Parse(st);
            }
            catch (Exception)
            {
                number = -0.5;
            }
            return number.ToString();
        }
        /// <summary>
        /// Fallback for the frequency-axis maximum is 10. For example, "" returns "10" and "25"
        /// returns "25".
        /// </summary>
        private string getDoubleChecktextBoxFreqYMax(string st)
        {
            double number = 10;

            try
            {
                number = double.Parse(st);
            }
            catch (Exception)
            {


                number = 10;

            }
            return number.ToString();
        }

        /// <summary>
        /// Fallback for the frequency-axis minimum is 0, returned as "0". number is always assigned
        /// by either the parse or the catch before it is formatted.
        /// </summary>
        private string getDoubleChecktextBoxFreqYMin(string st)
        {
            double number;

            try
            {
                number = double.Parse(st);
            }
            catch (Exception)
            {
                number = 0;
            }

            return number.ToString();
        }


        /// <summary>
        /// Builds tab-separated text and replaces the clipboard contents with it. Mode 1 copies
        /// amplitude data, Mode 0 copies spike rates, and any other Mode copies spike intervals.
        /// ReplayMode selects this.reader when nonzero and this.acquisition otherwise.
        /// </summary>
        private void toolStripMenuItemCopyData_Click(object sender, EventArgs e)
        {
            byte n6Mode = this.Mode;
            if (n6Mode == 1)
            {
                // Replay reads from this.reader, using its own selectch channel and
                // conversionFactor.
                if (ReplayMode != 0)
                {
                    // The header unit is uV unless EpYUnit is exactly "mV".
                    string text = "time (ms)" + "\t" + "Amplitude (uV)" + "\n";

                    if (EpYUnit.Equals("mV"))
                    {
                        text = "time (ms)" + "\t" + "Amplitude (mV)" + "\n";
                    }

                    // A hyouziStep of -1 copies all steps, with steps 1 and 2 side by side; any
                    // other value copies only that one step.
                    int step = this.hyouziStep;
                    if (step == -1)
                    {
                        // StepMax is the number of steps the entries cycle through; it decides
                        // whether a second column pair is added.
                        int num = this.reader.StepMax;
                        if (num > 1)
                        {
                            string tab = "\t";
                            text = string.Concat(new string[]
                            {
                                "time (ms)",
                                tab,
                                "Amplitude (uV)",
                                tab,
                                "time (ms)_step2",
                                tab,
                                "Amplitude (uV)_step2",
                                "\n"
                            });
                            if (EpYUnit.Equals("mV"))
                            {
                                string tabMv = "\t";
                                text = string.Concat(new string[]
                                {
                                    "time (ms)",
                                    tabMv,
                                    "Amplitude (mV)",
                                    tabMv,
                                    "time (ms)_step2",
                                    tabMv,
                                    "Amplitude (mV)_step2",
                                    "\n"
                                });
                            }
                        }

                        // Entries cycle through the steps, and stepIndex is i % num. With num = 2:
                        // i = 0 starts a row "t0\ta0", i = 1 appends "\tt1\ta1\n", and i = 2
                        // starts the next row. With num = 3, entries with stepIndex 2 are not
                        // copied, because only indexes 0 and 1 produce output.
                        int i = 0;
                        FileReader fileReader = this.reader;
                        if (0 < fileReader.EpIndex)
                        {
                            do
                            {
                                int stepIndex = 0;
                                // When StepMax is 0, stepIndex stays 0, so every entry is written;
                                // num is then not above 1, so each entry ends with a newline and
                                // gets its own row.
                                if (num != 0)
                                {
                                    stepIndex = i % num;
                                }

                                if (stepIndex == 0)
                                {
                                    // Amplitude is the raw value times EpYScale times
                                    // conversionFactor. For example, 200 × 0.5 × 0.01 gives 1.
                                    double amplitude = fileReader.EPAmpData[fileReader.selectch][i] * this.EpYScale * fileReader.conversionFactor;
                                    double time = fileReader.OffsetAry[i];
                                    text += time + "\t" + amplitude;
                                }

                                // Only when more than one step exists does the stepIndex-1 entry
                                // close the row. With one step or none, each entry is closed by
                                // the else branch instead.
                                if (num > 1)
                                {
                                    if (1 == stepIndex)
                                    {
                                        fileReader = this.reader;
                                        double amplitude = fileReader.EPAmpData[fileReader.selectch][i] * this.EpYScale * fileReader.conversionFactor;
                                        double time = fileReader.OffsetAry[i];
                                        text = string.Concat(new string[]
                                        {
                                            text,
                                            "\t",
                                            time.ToString(),
                                            "\t",
                                            amplitude.ToString(),
                                            "\n"
                                        });
                                    }
                                }
                                else
                                {
                                    text += "\n";
                                }
                                i++;
                                // this.reader is read again on every pass, so the loop bound
                                // EpIndex is taken from whatever object the field holds at that
                                // moment.
                                fileReader = this.reader;
                            }
                            while (i < fileReader.EpIndex);
                        }
                        // The text always holds at least the header line, so it is never empty
                        // when it is placed on the clipboard.
                        Clipboard.SetText(text);
                    }
                    else
                    {
                        // Single-step copy. The requested step is clamped to StepMax, so a step
                        // number above the count copies the last step.
                        FileReader fileReader = this.reader;
                        int maxStep = fileReader.StepMax;
                        if (step > maxStep)
                        {
                            step = maxStep;
                        }
                        int j = 0;
                        if (0 < fileReader.EpIndex)
                        {
                            do
                            {
                                int stepIndex = 0;
                                if (maxStep != 0)
                                {
                                    // Entry j maps to a 1-based step, with a result of 0 turned
                                    // into maxStep. With maxStep 3: j = 0 → 1, j = 1 → 2, j = 2 →
                                    // 3, j = 3 → 1. When maxStep is 0 and the step was clamped to
                                    // 0, every entry matches.
                                    stepIndex = (j + 1) % maxStep;
                                }
                                if (stepIndex == 0)
                                {
                                    stepIndex = maxStep;
                                }

                                // Each matching entry becomes its own "time\tamplitude" line under
                                // the single-pair header.
                                if (step == stepIndex)
                                {
                                    double amplitude = fileReader.EPAmpData[fileReader.selectch][j] * this.EpYScale * fileReader.conversionFactor;
                                    double time = fileReader.OffsetAry[j];
                                    text = string.Concat(new string[]
                                    {
                                        text,
                                        time.ToString(),
                                        "\t",
                                        amplitude.ToString(),
                                        "\n"
                                    });
                                }
                                j++;
                                fileReader = this.reader;
                            }
                            while (j < fileReader.EpIndex);
                        }
                        Clipboard.SetText(text);
                    }
                }
                else
                {
                    // Live branch. It has the same layout as replay, but the data comes from
                    // this.acquisition, the channel from this.selectCh, and the step count from
                    // timer.getMaxStepNum.
                    string text = "time (ms)" + "\t" + "Amplitude (uV)" + "\n";

                    if (EpYUnit.Equals("mV"))
                    {
                        text = "time (ms)" + "\t" + "Amplitude (mV)" + "\n";
                    }

                    int step = this.hyouziStep;
                    if (step == -1)
                    {
                        // getMaxStepNum plays the role StepMax plays in replay: it sets the
                        // interleave period and whether the second column pair appears.
                        int num = this.timer.getMaxStepNum();
                        if (num > 1)
                        {
                            string text44 = "\t";
                            text = string.Concat(new string[]
                            {
                                "time (ms)",
                                text44,
                                "Amplitude (uV)",
                                text44,
                                "time (ms)_step2",
                                text44,
                                "Amplitude (uV)_step2",
                                "\n"
                            });
                            if (EpYUnit.Equals("mV"))
                            {
                                string text45 = "\t";
                                text = string.Concat(new string[]
                                {
                                    "time (ms)",
                                    text45,
                                    "Amplitude (mV)",
                                    text45,
                                    "time (ms)_step2",
                                    text45,
                                    "Amplitude (mV)_step2",
                                    "\n"
                                });
                            }
                        }

                        int i = 0;
                        AcquisitionNI acquisitionNI = this.acquisition;
                        if (0 < acquisitionNI.EpIndex)
                        {
                            do
                            {
                                int num7 = 0;
                                if (num != 0)
                                {
                                    // num7 is i % num, as in replay: 0 starts a row with step 1, 1
                                    // appends step 2 and ends the row, and higher values are not
                                    // copied.
                                    num7 = i % num;
                                }

                                if (num7 == 0)
                                {
                                    // The live amplitude is divided by shortRate instead of
                                    // multiplied by a conversion factor, and both operands are
                                    // cast to double first. For example, 300 × 1 / 100 gives 3; a
                                    // shortRate of 0 yields Infinity or NaN rather than an
                                    // exception.
                                    double shortRate = (double)acquisitionNI.EPAmpData[this.selectCh][i] * this.EpYScale / (double)acquisitionNI.shortRate;
                                    double time = acquisitionNI.epKeikaTime[i];
                                    text += time + "\t" + shortRate;
                                }

                                if (num > 1)
                                {
                                    if (1 == num7)
                                    {
                                        acquisitionNI = this.acquisition;
                                        double shortRate = (double)acquisitionNI.EPAmpData[this.selectCh][i] * this.EpYScale / (double)acquisitionNI.shortRate;
                                        double time = acquisitionNI.epKeikaTime[i];
                                        text = string.Concat(new string[]
                                        {
                                            text,
                                            "\t",
                                            time.ToString(),
                                            "\t",
                                            shortRate.ToString(),
                                            "\n"
                                        });
                                    }

                                }
                                else
                                {
                                    text += "\n";
                                }
                                i++;
                                acquisitionNI = this.acquisition;
                            }
                            while (i < acquisitionNI.EpIndex);
                        }
                        Clipboard.SetText(text);
                    }
                    else
                    {
                        // num9 clamps the requested step to getMaxStepNum, matching the replay
                        // branch's clamp.
                        int num8 = this.timer.getMaxStepNum();
                        int num9;
                        if (step <= num8)
                        {
                            num9 = step;
                        }
                        else
                        {
                            num9 = num8;
                        }
                        step = num9;
                        int j = 0;
                        AcquisitionNI acquisitionNI = this.acquisition;
                        if (0 < acquisitionNI.EpIndex)
                        {
                            do
                            {
                                int num10 = 0;
                                if (num8 != 0)
                                {
                                    // This uses the same 1-based step mapping as replay, (j + 1) %
                                    // num8 with 0 turned into num8, so entries matching the
                                    // requested step are written one per line.
                                    num10 = (j + 1) % num8;
                                }
                                if (num10 == 0)
                                {
                                    num10 = num8;
                                }

                                if (step == num10)
                                {
                                    double shortRate = (double)acquisitionNI.EPAmpData[this.selectCh][j] * this.EpYScale / (double)acquisitionNI.shortRate;
                                    double time = acquisitionNI.epKeikaTime[j];
                                    text = string.Concat(new string[]
                                    {
                                        text,
                                        time.ToString(),
                                        "\t",
                                        shortRate.ToString(),
                                        "\n"
                                    });
                                }
                                j++;
                                acquisitionNI = this.acquisition;
                            }
                            while (j < acquisitionNI.EpIndex);
                        }
                        Clipboard.SetText(text);
                    }
                }
            }

            else if (n6Mode == 0)
            {
                // Mode 0 copies spike rates: one "time\tcount" line per entry, up to spikeIndex.
                if (ReplayMode != 0)
                {
                    string text = "time (ms)" + "\t" + "Spikes per Second" + "\n";
                    int k = 0;
                    FileReader fileReader = this.reader;
                    // spikeIndex is cast to int for the comparison. With 0 entries, only the
                    // header is copied.
                    if (0 < (int)fileReader.spikeIndex)
                    {
                        do
                        {
                            // Replay takes the counts from the reader's selectch channel, and the
                            // times from spikeTime at the same index k.
                            short spikes = fileReader.SpikeData[fileReader.selectch][k];
                            double time = fileReader.spikeTime[k];
                            text = string.Concat(new string[]
                            {
                                text,
                                time.ToString(),
                                "\t",
                                spikes.ToString(),
                                "\n"
                            });
                            k++;
                            fileReader = this.reader;
                        }
                        while (k < (int)fileReader.spikeIndex);
                    }
                    Clipboard.SetText(text);
                }
                else
                {
                    string text = "time (ms)" + "\t" + "Spikes per Second" + "\n";
                    int k = 0;
                    AcquisitionNI acquisitionNI = this.acquisition;
                    if (0 < (int)acquisitionNI.spikeIndex)
                    {
                        do
                        {
                            // Live data uses this.selectCh. The count is converted to short and
                            // the time to double before both are formatted.
                            short num13 = (short)acquisitionNI.SpikeData[this.selectCh][k];
                            double num14 = (double)acquisitionNI.spikeTime[k];
                            text = string.Concat(new string[]
                            {
                                text,
                                num14.ToString(),
                                "\t",
                                num13.ToString(),
                                "\n"
                            });
                            k++;
                            acquisitionNI = this.acquisition;
                        }
                        while (k < (int)acquisitionNI.spikeIndex);
                    }
                    Clipboard.SetText(text);
                }
            }
            else if (ReplayMode != 0)
            {
                // Any Mode other than 0 or 1 copies interspike intervals computed from the
                // selected channel's timestamps.
                string text = "time (ms)" + "\t" + "ISI (ms)" + "\n";
                // k starts at 1 because each interval needs the previous timestamp, so n
                // timestamps give n − 1 rows.
                int k = 1;
                FileReader fileReader = this.reader;
                // At least two timestamps are needed; with a spikeCount of 0 or 1, only the header
                // is copied.
                if (1 < fileReader.spikeCount[fileReader.selectch])
                {
                    do
                    {
                        int[] array = fileReader.TimeStampData[fileReader.selectch];
                        // Both the interval and the time are scaled by 0.05. For example, stamps
                        // 100 then 140 give time 7 and interval 2.
                        float interval = (array[k] - array[k - 1]) * 0.05f;
                        float time = fileReader.TimeStampData[fileReader.selectch][k] * 0.05f;
                        text = string.Concat(new string[]
                        {
                            text,
                            time.ToString(),
                            "\t",
                            interval.ToString(),
                            "\n"
                        });
                        k++;
                        fileReader = this.reader;
                    }
                    while (k < fileReader.spikeCount[fileReader.selectch]);
                }
                Clipboard.SetText(text);
            }
            else
            {
                // Live intervals read this.acquisition, with the channel taken from this.selectCh.
                // Both are read again on each pass before the loop bound is checked.
                string text = "time (ms)" + "\t" + "ISI (ms)" + "\n";
                int k = 1;
                int num15 = this.selectCh;
                AcquisitionNI acquisitionNI = this.acquisition;
                if (1 < acquisitionNI.spikeCount[num15])
                {
                    do
                    {
                        int[] array = acquisitionNI.TimeStampData[num15];
                        float num16 = (array[k] - array[k - 1]) * 0.05f;
                        float num17 = acquisitionNI.TimeStampData[num15][k] * 0.05f;
                        text = string.Concat(new string[]
                        {
                            text,
                            num17.ToString(),
                            "\t",
                            num16.ToString(),
                            "\n"
                        });
                        k++;
                        num15 = this.selectCh;
                        acquisitionNI = this.acquisition;
                    }
                    while (k < acquisitionNI.spikeCount[num15]);
                }
                // The clipboard is replaced by the header followed by one line per interval.
                Clipboard.SetText(text);
            }
        }
        #endregion
    }
}
