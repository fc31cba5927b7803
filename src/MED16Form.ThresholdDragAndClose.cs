/*
 * Lets the user drag a spike threshold line on the upper raw-data panel, guards the manual
 * acquisition button, and on closing can persist the session's settings. A dragged pixel row is
 * turned into a per-channel value in yMThreshAry, using the Y range typed in the min/max text
 * boxes and RawUpYScale, and the line is then redrawn. Closing always runs finishMethod first.
 * Saving happens only when the easy-settings preset is "Custom" and the user agrees: every setting
 * is written to the executable's appSettings, then the three pulse parameter sets (Step1PP,
 * Step2PP, StepMPP) go to six Shift-JIS CSV files. Small helpers turn text-box strings into
 * numeric strings, with fallbacks when parsing fails.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MelleVik
{
	public partial class MED16Form : Form
	{
		/// <summary>
		/// Converts a mouse Y position in pixels on panelRawDataUp into a threshold value for
		/// channel ch, stores it, and redraws the threshold line at that row. The mapping is
		/// linear: the top edge shows YMax and the bottom edge shows YMin. Example: height 200,
		/// YMin -100, YMax 100 gives 1 pixel per unit and a top at 100, so Y = 50 maps to a value
		/// of 50, which is then divided by RawUpYScale before it is stored.
		/// </summary>
		private void setSpikeThreshKiteitiDraw(float Y, int ch)
		{
			// Pixel row where the threshold line is drawn, worked out again from the stored value
			// further down.
			float num = 0f;
			float num2 = (float)panelRawDataUp.Width;
			float num3 = (float)panelRawDataUp.Height;
			// The axis limits come from the live text boxes, parsed by checkText, so the mapping
			// follows whatever range is typed in at the moment of the drag.
			float num4 = checkText(textBoxRawYMin.Text);
			float num5 = checkText(textBoxRawYMax.Text);
			// Pixels per display unit, taken as panel height divided by the Y span (YMax minus
			// YMin).
			float num6 = num3 / (num5 - num4);
			// Pixel offset of the value zero, counted from the top edge (YMax times pixels per
			// unit). For example 100 × 1 = 100 with the numbers above.
			float num7 = num6 * num5;
			// The pointer can be reported above or below the panel while dragging, so Y is clamped
			// to [0, height] and the threshold cannot go past the visible axis limits.
			if (Y < 0f)
			{
				Y = 0f;
			}

			if (Y > num3)
			{
				Y = num3;
			}

			// Inverts the linear mapping: value = (zero offset − Y) / pixels per unit. Y = 0 gives
			// YMax and Y = height gives YMin.
			float num8 = (num7 - Y) / num6;
			// The stored threshold is in units before RawUpYScale is applied, so it stays valid
			// when the display scale changes; other code that reads yMThreshAry[ch] sees the new
			// value at once.
			yMThreshAry[ch] = num8 / (float)RawUpYScale;
			// Maps the value back to a pixel row. This is the clamped Y again, apart from float
			// rounding, and the second clamp keeps that rounding from pushing it outside the
			// panel.
			num = num7 - num8 * num6;
			if (num < 0f)
			{
				num = 0f;
			}

			if (num > num3)
			{
				num = num3;
			}

			// Draws the line across the full panel width at the computed row, with the panel
			// height passed along to LineThreshold.
			LineThreshold(0f, num2, num, num3, 0f);
		}

		/// <summary>
		/// Sets DragOK to 0 whenever the pointer leaves the upper raw-data panel, so whatever drag
		/// state the mouse handlers keep there does not carry over when the pointer returns.
		/// </summary>
		private void panelRawDataUp_MouseLeave(object sender, EventArgs e)
		{
			DragOK = 0;
		}

		/// <summary>
		/// Starts manual acquisition, but only when PulsePost0Check returns 0.
		/// </summary>
		private void buttonMNL_Click(object sender, EventArgs e)
		{
			// Any nonzero result blocks the start. The alert states the rule: the last pulse's
			// "Post" value must be over 0 ms.
			if (PulsePost0Check() != 0)
			{
				// The alert is modal, so nothing happens until the user dismisses it, and
				// acquisition is not started afterwards either; the user has to fix the value and
				// press again.
				new ShowAlertForm("\"Post\" value of the last pulse must be over 0 ms").ShowDialog();
				GC.KeepAlive(this);
			}
			else
			{
				setManualAcquisition();
			}
		}

		/// <summary>
		/// Runs after the form has closed. finishMethod always runs; the settings are saved only
		/// for the "Custom" preset and only if the user confirms. Everything is inside one try, so
		/// the first exception (config file or CSV write) skips every later step, and the exception
		/// is written to the console and shown to the user.
		/// </summary>
		private void MED16Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// Runs before the preset check, so it happens even when nothing is saved.
				finishMethod();
				string text = "Custom";
				// Any preset other than "Custom" leaves the configuration file and the CSV files
				// untouched.
				if (comboBoxEasySettings.Text.Equals(text))
				{
					ShowAlertForm2 showAlertForm = new ShowAlertForm2("Would you like to save the current settings?");
					showAlertForm.ShowDialog();
					// kaitou holds the user's answer from the modal dialog. 0 means leave without
					// saving; any other value goes on to save everything.
					int kaitou = showAlertForm.kaitou;
					if (kaitou == 0)
					{
						return;
					}

					// ConfigurationUserLevel.None opens the configuration file that belongs to the
					// executable itself, not a per-user file.
					Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
					// Each key is removed before it is added. KeyValueConfigurationCollection.Add
					// on a key that still exists appends the new value with a comma instead of
					// replacing it, so dropping the Remove would build up values across sessions.
					// Removing a key that is absent does nothing.
					configuration.AppSettings.Settings.Remove("Input Range");
					string text2 = "Input Range";
					ComboBox comboBox = comboInputRange;
					configuration.AppSettings.Settings.Add(text2, comboBox.Text);
					configuration.AppSettings.Settings.Remove("Trace");
					string text3 = "Trace";
					ComboBox comboBox2 = comboBoxTrace;
					configuration.AppSettings.Settings.Add(text3, comboBox2.Text);
					configuration.AppSettings.Settings.Remove("Hours");
					string text4 = "Hours";
					ComboBox comboBox3 = comboBoxHours;
					configuration.AppSettings.Settings.Add(text4, comboBox3.Text);
					configuration.AppSettings.Settings.Remove("Min");
					string text5 = "Min";
					ComboBox comboBox4 = comboBoxMin;
					configuration.AppSettings.Settings.Add(text5, comboBox4.Text);
					configuration.AppSettings.Settings.Remove("Sec");
					string text6 = "Sec";
					ComboBox comboBox5 = comboBoxSec;
					configuration.AppSettings.Settings.Add(text6, comboBox5.Text);
					configuration.AppSettings.Settings.Remove("Hours Interval");
					string text7 = "Hours Interval";
					ComboBox comboBox6 = comboBoxInHours;
					configuration.AppSettings.Settings.Add(text7, comboBox6.Text);
					configuration.AppSettings.Settings.Remove("Min Interval");
					string text8 = "Min Interval";
					ComboBox comboBox7 = comboBoxInMin;
					configuration.AppSettings.Settings.Add(text8, comboBox7.Text);
					configuration.AppSettings.Settings.Remove("Sec Interval");
					string text9 = "Sec Interval";
					ComboBox comboBox8 = comboBoxInSec;
					configuration.AppSettings.Settings.Add(text9, comboBox8.Text);
					configuration.AppSettings.Settings.Remove("Low cut freq");
					string text10 = "Low cut freq";
					ComboBox comboBox9 = comboBoxHPF;
					configuration.AppSettings.Settings.Add(text10, comboBox9.Text);
					configuration.AppSettings.Settings.Remove("High cut freq");
					string text11 = "High cut freq";
					ComboBox comboBox10 = comboBoxLPF;
					configuration.AppSettings.Settings.Add(text11, comboBox10.Text);
					configuration.AppSettings.Settings.Remove("Low cut freq replay");
					string text12 = "Low cut freq replay";
					ComboBox comboBox11 = comboBoxHPFReplay;
					configuration.AppSettings.Settings.Add(text12, comboBox11.Text);
					configuration.AppSettings.Settings.Remove("High cut freq replay");
					string text13 = "High cut freq replay";
					ComboBox comboBox12 = comboBoxLPFReplay;
					configuration.AppSettings.Settings.Add(text13, comboBox12.Text);
					configuration.AppSettings.Settings.Remove("Data format");
					string text14 = "Data format";
					ComboBox comboBox13 = comboBoxDataFormat;
					configuration.AppSettings.Settings.Add(text14, comboBox13.Text);
					configuration.AppSettings.Settings.Remove("Data format Replay");
					string text15 = "Data format Replay";
					ComboBox comboBox14 = comboBoxDataFormatReplay;
					configuration.AppSettings.Settings.Add(text15, comboBox14.Text);
					configuration.AppSettings.Settings.Remove("RawData Autoscale");
					// Integer flags such as Rawauto are stored as the strings "True" and "False":
					// any nonzero value becomes "True".
					if (Rawauto != 0)
					{
						string text16 = "True";
						configuration.AppSettings.Settings.Add("RawData Autoscale", text16);
					}
					else
					{
						string text17 = "False";
						configuration.AppSettings.Settings.Add("RawData Autoscale", text17);
					}

					configuration.AppSettings.Settings.Remove("RawData Duration");
					string rawXaxis = RawXaxis;
					configuration.AppSettings.Settings.Add("RawData Duration", rawXaxis);
					configuration.AppSettings.Settings.Remove("RawData Voltage");
					string rawYaxis = RawYaxis;
					configuration.AppSettings.Settings.Add("RawData Voltage", rawYaxis);
					configuration.AppSettings.Settings.Remove("Selected RawData Autoscale");
					if (RawUpauto != 0)
					{
						string text18 = "True";
						configuration.AppSettings.Settings.Add("Selected RawData Autoscale", text18);
					}
					else
					{
						string text19 = "False";
						configuration.AppSettings.Settings.Add("Selected RawData Autoscale", text19);
					}

					configuration.AppSettings.Settings.Remove("Selected RawData Duration");
					string rawUpXaxis = RawUpXaxis;
					configuration.AppSettings.Settings.Add("Selected RawData Duration", rawUpXaxis);
					configuration.AppSettings.Settings.Remove("Selected Freq Autoscale");
					if (Freqauto != 0)
					{
						string text20 = "True";
						configuration.AppSettings.Settings.Add("Selected Freq Autoscale", text20);
					}
					else
					{
						string text21 = "False";
						configuration.AppSettings.Settings.Add("Selected Freq Autoscale", text21);
					}

					configuration.AppSettings.Settings.Remove("Step1Enable");
					if (CheckStep1Enable.Checked)
					{
						string text22 = "True";
						configuration.AppSettings.Settings.Add("Step1Enable", text22);
					}
					else
					{
						string text23 = "False";
						configuration.AppSettings.Settings.Add("Step1Enable", text23);
					}

					configuration.AppSettings.Settings.Remove("Step1F");
					string text24 = "Step1F";
					ComboBox comboBox15 = comboStep1F;
					configuration.AppSettings.Settings.Add(text24, comboBox15.Text);
					configuration.AppSettings.Settings.Remove("Step2Enable");
					if (CheckStep2Enable.Checked)
					{
						string text25 = "True";
						configuration.AppSettings.Settings.Add("Step2Enable", text25);
					}
					else
					{
						string text26 = "False";
						configuration.AppSettings.Settings.Add("Step2Enable", text26);
					}

					configuration.AppSettings.Settings.Remove("Step2F");
					string text27 = "Step2F";
					ComboBox comboBox16 = comboStep2F;
					configuration.AppSettings.Settings.Add(text27, comboBox16.Text);
					configuration.AppSettings.Settings.Remove("StepMF");
					string text28 = "StepMF";
					ComboBox comboBox17 = comboMNL;
					configuration.AppSettings.Settings.Add(text28, comboBox17.Text);
					configuration.AppSettings.Settings.Remove("Mode");
					string text29 = "Mode";
					// Mode is a byte, so it is stored as its decimal text, for example "2".
					byte mode = Mode;
					configuration.AppSettings.Settings.Add(text29, mode.ToString());
					configuration.AppSettings.Settings.Remove("ReplayMode");
					if (ReplayMode != 0)
					{
						string text30 = "True";
						configuration.AppSettings.Settings.Add("ReplayMode", text30);
					}
					else
					{
						string text31 = "False";
						configuration.AppSettings.Settings.Add("ReplayMode", text31);
					}

					configuration.AppSettings.Settings.Remove("textBoxRawYMax");
					string text32 = "textBoxRawYMax";
					TextBox textBox = textBoxRawYMax;
					// Each Y-axis limit passes through a getDoubleCheck helper, so text that
					// cannot be parsed is stored as a number string instead of raw text. For
					// textBoxRawYMax the fallback is "0.5".
					configuration.AppSettings.Settings.Add(text32, getDoubleChecktextBoxRawYMax(textBox.Text));
					configuration.AppSettings.Settings.Remove("textBoxRawYMin");
					string text33 = "textBoxRawYMin";
					TextBox textBox2 = textBoxRawYMin;
					configuration.AppSettings.Settings.Add(text33, getDoubleChecktextBoxRawYMin(textBox2.Text));
					configuration.AppSettings.Settings.Remove("textBoxFreqYMax");
					string text34 = "textBoxFreqYMax";
					TextBox textBox3 = textBoxFreqYMax;
					configuration.AppSettings.Settings.Add(text34, getDoubleChecktextBoxFreqYMax(textBox3.Text));
					configuration.AppSettings.Settings.Remove("textBoxFreqYMin");
					string text35 = "textBoxFreqYMin";
					TextBox textBox4 = textBoxFreqYMin;
					configuration.AppSettings.Settings.Add(text35, getDoubleChecktextBoxFreqYMin(textBox4.Text));
					configuration.AppSettings.Settings.Remove("Delay");
					string text36 = "Delay";
					ComboBox comboBox18 = comboBoxDelay;
					configuration.AppSettings.Settings.Add(text36, comboBox18.Text);
					configuration.AppSettings.Settings.Remove("SelectCh");
					// SelectOneCh is stored exactly as held; the channel numbers of the three
					// pulse sets that follow are stored as int text.
					string selectOneCh = SelectOneCh;
					configuration.AppSettings.Settings.Add("SelectCh", selectOneCh);
					configuration.AppSettings.Settings.Remove("Step1S1Ch");
					int s1Ch = Step1PP.S1Ch;
					configuration.AppSettings.Settings.Add("Step1S1Ch", s1Ch.ToString());
					configuration.AppSettings.Settings.Remove("Step1S2Ch");
					int s2Ch = Step1PP.S2Ch;
					configuration.AppSettings.Settings.Add("Step1S2Ch", s2Ch.ToString());
					configuration.AppSettings.Settings.Remove("Step2S1Ch");
					int s1Ch2 = Step2PP.S1Ch;
					configuration.AppSettings.Settings.Add("Step2S1Ch", s1Ch2.ToString());
					configuration.AppSettings.Settings.Remove("Step2S2Ch");
					int s2Ch2 = Step2PP.S2Ch;
					configuration.AppSettings.Settings.Add("Step2S2Ch", s2Ch2.ToString());
					configuration.AppSettings.Settings.Remove("StepMS1Ch");
					int s1Ch3 = StepMPP.S1Ch;
					configuration.AppSettings.Settings.Add("StepMS1Ch", s1Ch3.ToString());
					configuration.AppSettings.Settings.Remove("StepMS2Ch");
					int s2Ch3 = StepMPP.S2Ch;
					configuration.AppSettings.Settings.Add("StepMS2Ch", s2Ch3.ToString());
					configuration.AppSettings.Settings.Remove("comboBoxUnit");
					string text37 = "comboBoxUnit";
					ComboBox comboBox19 = comboBoxUnit;
					configuration.AppSettings.Settings.Add(text37, comboBox19.Text);
					configuration.AppSettings.Settings.Remove("comboBoxPulse");
					string text38 = "comboBoxPulse";
					ComboBox comboBox20 = comboBoxPulse;
					configuration.AppSettings.Settings.Add(text38, comboBox20.Text);
					// The stimulation text boxes for Step1, Step2 and M are copied verbatim with
					// no parsing, so invalid entries are saved as typed.
					configuration.AppSettings.Settings.Remove("textBoxDurationTrain");
					string text39 = "textBoxDurationTrain";
					TextBox textBox5 = textBoxDurationTrain;
					configuration.AppSettings.Settings.Add(text39, textBox5.Text);
					configuration.AppSettings.Settings.Remove("textBoxIntensity");
					string text40 = "textBoxIntensity";
					TextBox textBox6 = textBoxIntensity;
					configuration.AppSettings.Settings.Add(text40, textBox6.Text);
					configuration.AppSettings.Settings.Remove("textBoxPre");
					string text41 = "textBoxPre";
					TextBox textBox7 = textBoxPre;
					configuration.AppSettings.Settings.Add(text41, textBox7.Text);
					configuration.AppSettings.Settings.Remove("textBoxPost");
					string text42 = "textBoxPost";
					TextBox textBox8 = textBoxPost;
					configuration.AppSettings.Settings.Add(text42, textBox8.Text);
					configuration.AppSettings.Settings.Remove("textBoxUnits");
					string text43 = "textBoxUnits";
					TextBox textBox9 = textBoxUnits;
					configuration.AppSettings.Settings.Add(text43, textBox9.Text);
					configuration.AppSettings.Settings.Remove("textBoxAutoIncrement");
					string text44 = "textBoxAutoIncrement";
					TextBox textBox10 = textBoxAutoIncrement;
					configuration.AppSettings.Settings.Add(text44, textBox10.Text);
					configuration.AppSettings.Settings.Remove("comboBoxUnit2");
					string text45 = "comboBoxUnit2";
					ComboBox comboBox21 = comboBoxUnit2;
					configuration.AppSettings.Settings.Add(text45, comboBox21.Text);
					configuration.AppSettings.Settings.Remove("comboBoxPulse2");
					string text46 = "comboBoxPulse2";
					ComboBox comboBox22 = comboBoxPulse2;
					configuration.AppSettings.Settings.Add(text46, comboBox22.Text);
					configuration.AppSettings.Settings.Remove("textBoxDurationTrain2");
					string text47 = "textBoxDurationTrain2";
					TextBox textBox11 = textBoxDurationTrain2;
					configuration.AppSettings.Settings.Add(text47, textBox11.Text);
					configuration.AppSettings.Settings.Remove("textBoxIntensity2");
					string text48 = "textBoxIntensity2";
					TextBox textBox12 = textBoxIntensity2;
					configuration.AppSettings.Settings.Add(text48, textBox12.Text);
					configuration.AppSettings.Settings.Remove("textBoxPre2");
					string text49 = "textBoxPre2";
					TextBox textBox13 = textBoxPre2;
					configuration.AppSettings.Settings.Add(text49, textBox13.Text);
					configuration.AppSettings.Settings.Remove("textBoxPost2");
					string text50 = "textBoxPost2";
					TextBox textBox14 = textBoxPost2;
					configuration.AppSettings.Settings.Add(text50, textBox14.Text);
					configuration.AppSettings.Settings.Remove("textBoxUnits2");
					string text51 = "textBoxUnits2";
					TextBox textBox15 = textBoxUnits2;
					configuration.AppSettings.Settings.Add(text51, textBox15.Text);
					configuration.AppSettings.Settings.Remove("textBoxAutoIncrement2");
					string text52 = "textBoxAutoIncrement2";
					TextBox textBox16 = textBoxAutoIncrement2;
					configuration.AppSettings.Settings.Add(text52, textBox16.Text);
					configuration.AppSettings.Settings.Remove("comboBoxUnitM");
					string text53 = "comboBoxUnitM";
					ComboBox comboBox23 = comboBoxUnitM;
					configuration.AppSettings.Settings.Add(text53, comboBox23.Text);
					configuration.AppSettings.Settings.Remove("comboBoxPulseM");
					string text54 = "comboBoxPulseM";
					ComboBox comboBox24 = comboBoxPulseM;
					configuration.AppSettings.Settings.Add(text54, comboBox24.Text);
					configuration.AppSettings.Settings.Remove("textBoxDurationTrainM");
					string text55 = "textBoxDurationTrainM";
					TextBox textBox17 = textBoxDurationTrainM;
					configuration.AppSettings.Settings.Add(text55, textBox17.Text);
					configuration.AppSettings.Settings.Remove("textBoxIntensityM");
					string text56 = "textBoxIntensityM";
					TextBox textBox18 = textBoxIntensityM;
					configuration.AppSettings.Settings.Add(text56, textBox18.Text);
					configuration.AppSettings.Settings.Remove("textBoxPreM");
					string text57 = "textBoxPreM";
					TextBox textBox19 = textBoxPreM;
					configuration.AppSettings.Settings.Add(text57, textBox19.Text);
					configuration.AppSettings.Settings.Remove("textBoxPostM");
					string text58 = "textBoxPostM";
					TextBox textBox20 = textBoxPostM;
					configuration.AppSettings.Settings.Add(text58, textBox20.Text);
					configuration.AppSettings.Settings.Remove("textBoxUnitsM");
					string text59 = "textBoxUnitsM";
					TextBox textBox21 = textBoxUnitsM;
					configuration.AppSettings.Settings.Add(text59, textBox21.Text);
					configuration.AppSettings.Settings.Remove("textBoxAutoIncrementM");
					string text60 = "textBoxAutoIncrementM";
					TextBox textBox22 = textBoxAutoIncrementM;
					configuration.AppSettings.Settings.Add(text60, textBox22.Text);
					// The colors are split into R, G and B byte components, each stored as text
					// from 0 to 255, so they can be rebuilt from three keys.
					configuration.AppSettings.Settings.Remove("BackColor16R");
					string text61 = "BackColor16R";
					byte r = BackColor16.R;
					configuration.AppSettings.Settings.Add(text61, r.ToString());
					configuration.AppSettings.Settings.Remove("BackColor16G");
					string text62 = "BackColor16G";
					byte g = BackColor16.G;
					configuration.AppSettings.Settings.Add(text62, g.ToString());
					configuration.AppSettings.Settings.Remove("BackColor16B");
					string text63 = "BackColor16B";
					byte b = BackColor16.B;
					configuration.AppSettings.Settings.Add(text63, b.ToString());
					configuration.AppSettings.Settings.Remove("LineColor16R");
					string text64 = "LineColor16R";
					byte r2 = LineColor16.R;
					configuration.AppSettings.Settings.Add(text64, r2.ToString());
					configuration.AppSettings.Settings.Remove("LineColor16G");
					string text65 = "LineColor16G";
					byte g2 = LineColor16.G;
					configuration.AppSettings.Settings.Add(text65, g2.ToString());
					configuration.AppSettings.Settings.Remove("LineColor16B");
					string text66 = "LineColor16B";
					byte b2 = LineColor16.B;
					configuration.AppSettings.Settings.Add(text66, b2.ToString());
					configuration.AppSettings.Settings.Remove("GridColor16R");
					string text67 = "GridColor16R";
					byte r3 = GridColor16.R;
					configuration.AppSettings.Settings.Add(text67, r3.ToString());
					configuration.AppSettings.Settings.Remove("GridColor16G");
					string text68 = "GridColor16G";
					byte g3 = GridColor16.G;
					configuration.AppSettings.Settings.Add(text68, g3.ToString());
					configuration.AppSettings.Settings.Remove("GridColor16B");
					string text69 = "GridColor16B";
					byte b3 = GridColor16.B;
					configuration.AppSettings.Settings.Add(text69, b3.ToString());
					configuration.AppSettings.Settings.Remove("StepFilter");
					string text70 = "StepFilter";
					// hyouziStep is stored under the key "StepFilter"; the key name and the field
					// name differ.
					int num2 = hyouziStep;
					configuration.AppSettings.Settings.Add(text70, num2.ToString());
					configuration.AppSettings.Settings.Remove("UIType");
					string text71 = "UIType";
					string uIType = UIType;
					configuration.AppSettings.Settings.Add(text71, uIType);
					configuration.AppSettings.Settings.Remove("RawUpYUnit");
					string text72 = "RawUpYUnit";
					string rawUpYUnit = RawUpYUnit;
					configuration.AppSettings.Settings.Add(text72, rawUpYUnit);
					configuration.AppSettings.Settings.Remove("EpYUnit");
					string text73 = "EpYUnit";
					string epYUnit = EpYUnit;
					configuration.AppSettings.Settings.Add(text73, epYUnit);
					configuration.AppSettings.Settings.Remove("EpXUnit");
					string text74 = "EpXUnit";
					string epXUnit = EpXUnit;
					configuration.AppSettings.Settings.Add(text74, epXUnit);
					// ConfigurationSaveMode.Modified writes only the settings that have changed
					// back to the file.
					configuration.Save(ConfigurationSaveMode.Modified);
					// Refreshing the section makes later ConfigurationManager.AppSettings reads in
					// this process see the saved values instead of the cached ones.
					ConfigurationManager.RefreshSection("appSettings");
					// The file names are relative, so the CSV files land in the process's current
					// directory and replace any earlier files with those names. Step1 and Step2
					// use the writers that add a flag line.
					saveStimF1(Step1PP, "Step1 S1 Stim.csv");
					saveStimF2(Step1PP, "Step1 S2 Stim.csv");
					saveStimF1(Step2PP, "Step2 S1 Stim.csv");
					saveStimF2(Step2PP, "Step2 S2 Stim.csv");
					// The M set uses the writers without the flag line, so its files start
					// directly with the column header.
					saveStimMF1(StepMPP, "StepM S1 Stim.csv");
					saveStimMF2(StepMPP, "StepM S2 Stim.csv");
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				new ShowAlertForm("An error occurred while closing; settings may not have been saved: " + ex.Message).ShowDialog();
			}

			// Not reached when the user declines to save, because that branch returns early from
			// inside the try.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Writes the S1 pulse list of a parameter set as CSV, overwriting filename. Line one holds
		/// the flags, line two the column names, then one row per pulse in index order. Example:
		/// S1ChAddNum = 2 gives four lines, with the rows for PulseConfigS1[0] and [1].
		/// </summary>
		private void saveStimF1(PulseParameters step, string filename)
		{
			// append: false truncates an existing file. The text is encoded as Shift-JIS, so
			// whatever reads these files has to decode them the same way.
			StreamWriter streamWriter = new StreamWriter(filename, append: false, Encoding.GetEncoding("shift-jis"));
			string text = "True";
			string arg = text;
			// A nonzero addIncrementByRepS1 is written as "True" and zero as "False".
			if (step.addIncrementByRepS1 == 0)
			{
				arg = "False";
			}

			string arg2 = text;
			// repeatAll belongs to the whole set, so the same value also appears in the S2 file.
			if (step.repeatAll == 0)
			{
				arg2 = "False";
			}

			string arg3 = ",";
			// The flag line has the shape: by rep,<True|False>,repeat all the time,<True|False>.
			streamWriter.WriteLine("by rep" + arg3 + arg + arg3 + "repeat all the time" + arg3 + arg2);
			string arg4 = "Post";
			string arg5 = ",";
			string arg6 = "Pre";
			string arg7 = "Intensity";
			string arg8 = "Duration";
			// Column order is Pulsetype, Duration, Intensity, Pre, Post; each row below follows
			// the same order.
			streamWriter.WriteLine("Pulsetype" + arg5 + arg8 + arg5 + arg7 + arg5 + arg6 + arg5 + arg4);
			int num = 0;
			// The guard around the do-while matters: without it the loop body would run once and
			// read PulseConfigS1[0] even when the count is 0. With the guard, a zero count writes
			// only the two header lines.
			if (0 < step.S1ChAddNum)
			{
				int num32 = default(int);

				do
				{
					// Only the first S1ChAddNum entries are written, so the array must hold at
					// least that many.
					PulseConfigs pulseConfigs = step.PulseConfigS1[num];
					string post = pulseConfigs.Post;
					string arg9 = ",";
					string pre = pulseConfigs.Pre;
					string intensity = pulseConfigs.Intensity;
					string duration = pulseConfigs.Duration;
					// The fields are strings joined with commas as they are, with no quoting, so
					// each field is expected to contain no commas.
					streamWriter.WriteLine(pulseConfigs.Pulsetype + arg9 + duration + arg9 + intensity + arg9 + pre + arg9 + post);
					num32 = num + 1;
					num = num32;
				}
				while (num32 < step.S1ChAddNum);
			}

			// Close flushes the buffered text and releases the file.
			streamWriter.Close();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same layout as saveStimF1, but for the S2 list: the flag comes from addIncrementByRepS2,
		/// the count from S2ChAddNum and the rows from PulseConfigS2.
		/// </summary>
		private void saveStimF2(PulseParameters step, string filename)
		{
			StreamWriter streamWriter = new StreamWriter(filename, append: false, Encoding.GetEncoding("shift-jis"));
			string text = "True";
			string arg = text;
			if (step.addIncrementByRepS2 == 0)
			{
				arg = "False";
			}

			string arg2 = text;
			if (step.repeatAll == 0)
			{
				arg2 = "False";
			}

			string arg3 = ",";
			streamWriter.WriteLine("by rep" + arg3 + arg + arg3 + "repeat all the time" + arg3 + arg2);
			string arg4 = "Post";
			string arg5 = ",";
			string arg6 = "Pre";
			string arg7 = "Intensity";
			string arg8 = "Duration";
			streamWriter.WriteLine("Pulsetype" + arg5 + arg8 + arg5 + arg7 + arg5 + arg6 + arg5 + arg4);
			int num = 0;
			// A zero S2ChAddNum writes only the header lines, for the same reason as in the S1
			// writer.
			if (0 < step.S2ChAddNum)
			{
				int num32 = default(int);

				do
				{
					PulseConfigs pulseConfigs = step.PulseConfigS2[num];
					string post = pulseConfigs.Post;
					string arg9 = ",";
					string pre = pulseConfigs.Pre;
					string intensity = pulseConfigs.Intensity;
					string duration = pulseConfigs.Duration;
					streamWriter.WriteLine(pulseConfigs.Pulsetype + arg9 + duration + arg9 + intensity + arg9 + pre + arg9 + post);
					num32 = num + 1;
					num = num32;
				}
				while (num32 < step.S2ChAddNum);
			}

			streamWriter.Close();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Writes the S1 list of a parameter set, as used for StepMPP. There is no "by rep" or
		/// "repeat all" line: the first line is the column header, followed by one row per pulse
		/// for indices 0 to S1ChAddNum − 1.
		/// </summary>
		private void saveStimMF1(PulseParameters step, string filename)
		{
			StreamWriter streamWriter = new StreamWriter(filename, append: false, Encoding.GetEncoding("shift-jis"));
			string arg = "Post";
			string arg2 = ",";
			string arg3 = "Pre";
			string arg4 = "Intensity";
			string arg5 = "Duration";
			// The columns match the other writers, so M files differ from Step files only by the
			// missing flag line.
			streamWriter.WriteLine("Pulsetype" + arg2 + arg5 + arg2 + arg4 + arg2 + arg3 + arg2 + arg);
			int num = 0;
			if (0 < step.S1ChAddNum)
			{
				int num5 = default(int);

				do
				{
					PulseConfigs pulseConfigs = step.PulseConfigS1[num];
					string post = pulseConfigs.Post;
					string arg6 = ",";
					string pre = pulseConfigs.Pre;
					string intensity = pulseConfigs.Intensity;
					string duration = pulseConfigs.Duration;
					streamWriter.WriteLine(pulseConfigs.Pulsetype + arg6 + duration + arg6 + intensity + arg6 + pre + arg6 + post);
					num5 = num + 1;
					num = num5;
				}
				while (num5 < step.S1ChAddNum);
			}

			streamWriter.Close();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// S2 counterpart of saveStimMF1: a header, then rows from PulseConfigS2 up to S2ChAddNum,
		/// and no flag line.
		/// </summary>
		private void saveStimMF2(PulseParameters step, string filename)
		{
			StreamWriter streamWriter = new StreamWriter(filename, append: false, Encoding.GetEncoding("shift-jis"));
			string arg = "Post";
			string arg2 = ",";
			string arg3 = "Pre";
			string arg4 = "Intensity";
			string arg5 = "Duration";
			streamWriter.WriteLine("Pulsetype" + arg2 + arg5 + arg2 + arg4 + arg2 + arg3 + arg2 + arg);
			int num = 0;
			// A zero count leaves a file holding only the header line.
			if (0 < step.S2ChAddNum)
			{
				int num5 = default(int);

				do
				{
					PulseConfigs pulseConfigs = step.PulseConfigS2[num];
					string post = pulseConfigs.Post;
					string arg6 = ",";
					string pre = pulseConfigs.Pre;
					string intensity = pulseConfigs.Intensity;
					string duration = pulseConfigs.Duration;
					streamWriter.WriteLine(pulseConfigs.Pulsetype + arg6 + duration + arg6 + intensity + arg6 + pre + arg6 + post);
					num5 = num + 1;
					num = num5;
				}
				while (num5 < step.S2ChAddNum);
			}

			streamWriter.Close();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Turns text into an integer string, with "0" when parsing fails. int.Parse rejects
		/// decimals, so "1.5" gives "0". Out-of-range text such as "99999999999" and null both
		/// throw, and both give "0"; "15" gives "15".
		/// </summary>
		private string getIntChecktextDelay(string st)
		{
			double num = 0.0;
			try
			{
				// Parsing uses the current culture. The integer is widened to double, and for
				// whole numbers ToString prints it with no decimal part.
				num = int.Parse(st);
			}
			catch (Exception)
			{
				// Every exception type is caught, so format, overflow and null input all end up
				// here.
				num = 0.0;
			}

			string result = num.ToString();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Turns text into a double string, with "0.5" when parsing fails. It uses the current
		/// culture, so the expected decimal separator depends on system settings. Example: "2.50"
		/// gives "2.5", and "abc" or an empty string gives "0.5".
		/// </summary>
		private string getDoubleChecktextBoxRawYMax(string st)
		{
			double num = 0.5;
			try
			{
				num = double.Parse(st);
			}
			catch (Exception)
			{
				num = 0.5;
			}

			// The result is made from the parsed number, not the input text, so equal values are
			// always saved in the same form.
			string result = num.ToString();
			GC.KeepAlive(this);
			return result;
		}
	}
}
