/*
 * Builds stimulation pulse sample arrays from easy-setting pulse configs, applies saved or default
 * settings to the three PulseParameters sets (Step1PP, Step2PP, StepMPP) and their controls, and
 * runs the acquisition loop. AcquisitionLoop moves in half-second passes and alternates a rest
 * (KyuusiTyuu nonzero) with a recorded trace. When the rest countdown reaches zero, it outputs
 * stimulation through StimOutPut. At the end of each trace, getStimPatternArray creates, but does
 * not start, a thread for the next step's pulses, and StimSleepStart later starts that same
 * thread, so both must see the same step, checkboxes and on/off state. Buttons carry their
 * selected and enabled state in their colors, which the setButtonEnable helpers swap.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

namespace MelleVik
{
	public partial class MED16Form : Form
	{
		/// <summary>
		/// Builds the flat S2 sample array of step, one segment per config in order. Pre, pulse and
		/// Post each become value × 20 samples, truncated. With the defaults (Pre 0, Duration 0.1,
		/// Post 99.9) a segment is 0 + 2 + 1998 = 2000 samples. An empty config array gives empty
		/// arrays and S2ChAddNum 0, and float.Parse throws on empty or non-numeric text.
		/// </summary>
		private void setPulseEasySettingMS2(PulseConfigs[] PulseConfigMF2, PulseParameters step)
		{
			// This first pass only sizes the output. Duration, Pre and Post of every entry are
			// parsed here, so a bad value in any of them throws before step is changed.
			int count = PulseConfigMF2.Length;
			int totalLength = 0;
			for (int i = 0; i < count; i++)
			{
				float duration = float.Parse(PulseConfigMF2[i].Duration);
				int preSamples = (int)((double)float.Parse(PulseConfigMF2[i].Pre) * 20.0);
				int postSamples = (int)((double)float.Parse(PulseConfigMF2[i].Post) * 20.0);
				// Subtracting (int)(duration × -20) adds the pulse sample count, because the cast
				// truncates toward zero. For 0.1 (slightly above 0.1 once widened to double),
				// -2.0000000298 becomes -2, so 2 is added.
				totalLength += postSamples - (int)((double)duration * -20.0) + preSamples;
			}
			// The per-entry lengths later stored in AryLengthS2 repeat this sum entry by entry, so
			// they add up to PulseAmplitudeAryS2.Length.
			step.AryLengthS2 = new int[count];
			step.PulseConfigS2 = new PulseConfigs[count];
			step.PulseAmplitudeAryS2 = new float[totalLength];
			for (int j = 0; j < totalLength; j++)
			{
				step.PulseAmplitudeAryS2[j] = 0f;
			}
			// offset is the write position in PulseAmplitudeAryS2 and moves through the pre, pulse
			// and post parts of each entry in turn. configIndex always equals k.
			int offset = 0;
			int configIndex = 0;
			for (int k = 0; k < count; k++)
			{
				new PulseConfigs();
				float duration = float.Parse(PulseConfigMF2[configIndex].Duration);
				float intensity = float.Parse(PulseConfigMF2[configIndex].Intensity);
				int preSamples = (int)((double)float.Parse(PulseConfigMF2[configIndex].Pre) * 20.0);
				int postSamples = (int)((double)float.Parse(PulseConfigMF2[configIndex].Post) * 20.0);
				PulseConfigs pulseConfig = PulseConfigMF2[configIndex];
				string pulseType = pulseConfig.Pulsetype;
				// PulseConfigS2 receives the entry taken from the input array, not a value rebuilt
				// from the parsed numbers.
				PulseConfigs storedConfig = pulseConfig;
				for (int l = 0; l < preSamples; l++)
				{
					step.PulseAmplitudeAryS2[l + offset] = 0f;
				}
				offset += preSamples;
				// Duration 0.15 gives 3 samples here. If the count is zero or less, no pulse
				// samples are written and the segment holds only pre and post.
				int pulseSamples = (int)((double)duration * 20.0);
				if (0 < pulseSamples)
				{
					int sample = offset;
					// negStart + sample is the index within the current pulse, starting at 0.
					int negStart = -offset;
					do
					{
						if (pulseType.Equals("Biphasic"))
						{
							// A biphasic pulse switches sign after (int)(duration × 10) samples,
							// which is half the pulse rounded down. Duration 0.1 gives 2 samples:
							// the first at intensity, the second at -intensity. Duration 0.15
							// gives one sample at intensity, then two at -intensity. Any other
							// Pulsetype text, including a different letter case, gives a
							// monophasic pulse at intensity.
							if (negStart + sample < (int)((double)duration * 10.0))
							{
								step.PulseAmplitudeAryS2[sample] = intensity;
							}
							else
							{
								step.PulseAmplitudeAryS2[sample] = -intensity;
							}
						}
						else
						{
							step.PulseAmplitudeAryS2[sample] = intensity;
						}
						sample++;
					}
					while (negStart + sample < pulseSamples);
				}
				// Subtracting this negative count moves offset past the pulse just written, the
				// same count as pulseSamples.
				int negPulseSamples = (int)((double)duration * -20.0);
				offset -= negPulseSamples;
				for (int l = 0; l < postSamples; l++)
				{
					step.PulseAmplitudeAryS2[l + offset] = 0f;
				}
				offset += postSamples;
				// This is the same segment length the first pass added for this entry.
				step.AryLengthS2[configIndex] = postSamples - negPulseSamples + preSamples;
				step.PulseConfigS2[configIndex] = storedConfig;
				configIndex++;
			}
			// S2ChAddNum records how many pulse entries the S2 array holds.
			step.S2ChAddNum = count;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Applies one EasySettings to all three parameter sets. Steps 1 and 2 receive the same S1
		/// and S2 configs, increments and by-rep flags, while the manual set uses the MS configs.
		/// It then refreshes the unit combos and time axis, redraws both previews and unchecks step
		/// 2, so step 2 gives no stimulation until it is checked again.
		/// </summary>
		private void setPulseEasySetting(EasySettings easysettings)
		{
			this.setPulseEasySettingS1(easysettings.PulseConfigS1, this.Step1PP);
			this.setPulseEasySettingS1(easysettings.PulseConfigS1, this.Step2PP);
			this.setPulseEasySettingMS1(easysettings.PulseConfigMS1, this.StepMPP);
			this.setPulseEasySettingS2(easysettings.PulseConfigS2, this.Step1PP);
			this.setPulseEasySettingS2(easysettings.PulseConfigS2, this.Step2PP);
			this.setPulseEasySettingMS2(easysettings.PulseConfigMS2, this.StepMPP);
			this.Step1PP.addIncrementByRepS1 = easysettings.byrepf1;
			this.Step1PP.addIncrementByRepS2 = easysettings.byrepf2;
			this.Step2PP.addIncrementByRepS1 = easysettings.byrepf1;
			this.Step2PP.addIncrementByRepS2 = easysettings.byrepf2;
			this.textBoxAutoIncrement.Text = easysettings.increase;
			this.textBoxAutoIncrement2.Text = easysettings.increase;
			this.Step1PP.autoincrementS1 = easysettings.increase;
			this.Step1PP.autoincrementS2 = easysettings.increase;
			this.Step2PP.autoincrementS1 = easysettings.increase;
			this.Step2PP.autoincrementS2 = easysettings.increase;
			// The by-rep button shows as selected based only on step 1's S1 flag.
			if (this.Step1PP.addIncrementByRepS1 != 0)
			{
				this.buttonbyrep.ForeColor = this.ButtonForeColorSele;
				this.buttonbyrep.BackColor = this.ButtonBackColorSele;
			}
			else
			{
				this.buttonbyrep.ForeColor = this.ButtonForeColor;
				this.buttonbyrep.BackColor = this.ButtonBackColor;
			}
			this.comboStep2F.Text = "S1";
			// Fills the unit combo with "1" to "N" for N S1 entries and selects the last one: N =
			// 3 gives "1","2","3" and shows "3". With no S1 entries, the combo keeps its old
			// items.
			int step2Count = this.Step2PP.S1ChAddNum;
			string[] array = new string[step2Count];
			for (int i = 1; i <= step2Count; i++)
			{
				array[i - 1] = Convert.ToString(i);
			}
			if (this.Step2PP.S1ChAddNum != 0)
			{
				this.comboBoxUnit2.Items.Clear();
				this.comboBoxUnit2.Items.AddRange(array);
				this.comboBoxUnit2.Text = array[array.Length - 1];
			}
			this.comboMNL.Text = "S1";
			int manualCount = this.StepMPP.S1ChAddNum;
			string[] array2 = new string[manualCount];
			for (int j = 1; j <= manualCount; j++)
			{
				array2[j - 1] = Convert.ToString(j);
			}
			if (this.StepMPP.S1ChAddNum != 0)
			{
				this.comboBoxUnitM.Items.Clear();
				this.comboBoxUnitM.Items.AddRange(array2);
				this.comboBoxUnitM.Text = array2[array2.Length - 1];
			}
			this.tabStim.SelectedIndex = 0;
			this.comboStep1F.Text = "S1";
			// The axis maximum is the step 1 S1 array length times 5E-05, shown with five
			// decimals. A 2000-sample array gives 0.10000.
			double timeLineMax = (double)this.Step1PP.PulseAmplitudeAry.Length * 5E-05;
			this.textBoxTimeLineXMax.Text = timeLineMax.ToString("0.00000");
			this.textBoxTimeLineXMin.Text = "0";
			int step1Count = this.Step1PP.S1ChAddNum;
			string[] array3 = new string[step1Count];
			for (int k = 1; k <= step1Count; k++)
			{
				array3[k - 1] = Convert.ToString(k);
			}
			if (this.Step1PP.S1ChAddNum != 0)
			{
				this.comboBoxUnit.Items.Clear();
				this.comboBoxUnit.Items.AddRange(array3);
				this.comboBoxUnit.Text = array3[array3.Length - 1];
			}
			// Both previews are drawn only after all three parameter sets have been rebuilt and
			// the step 1 controls set.
			this.autoStimF1Draw(this.getNowStep());
			this.autoStimF2Draw(this.getNowStep());
			this.CheckStep2Enable.Checked = false;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Restores a saved setting in which each step has its own configs, increments and by-rep
		/// flags, unlike setPulseEasySetting. The increment boxes show step 1's S1 and S2 values.
		/// After the same combo and preview refresh, it clears every channel button to BackColor1
		/// and restores each set's S1 and S2 channels, coloring only from S1Ch.
		/// </summary>
		private void setPulseEasySettingLoad(SaveEasySettings saveeasysettings)
		{
			this.setPulseEasySettingS1(saveeasysettings.PulseConfigS1Step1, this.Step1PP);
			this.setPulseEasySettingS1(saveeasysettings.PulseConfigS1Step2, this.Step2PP);
			this.setPulseEasySettingMS1(saveeasysettings.PulseConfigS1Manual, this.StepMPP);
			this.setPulseEasySettingS2(saveeasysettings.PulseConfigS2Step1, this.Step1PP);
			this.setPulseEasySettingS2(saveeasysettings.PulseConfigS2Step2, this.Step2PP);
			this.setPulseEasySettingMS2(saveeasysettings.PulseConfigS2Manual, this.StepMPP);
			this.Step1PP.addIncrementByRepS1 = saveeasysettings.byrepf1;
			this.Step1PP.addIncrementByRepS2 = saveeasysettings.byrepf2;
			this.Step2PP.addIncrementByRepS1 = saveeasysettings.byrepf1Step2;
			this.Step2PP.addIncrementByRepS2 = saveeasysettings.byrepf2Step2;
			this.textBoxAutoIncrement.Text = saveeasysettings.increaseS1;
			this.textBoxAutoIncrement2.Text = saveeasysettings.increaseS2;
			this.Step1PP.autoincrementS1 = saveeasysettings.increaseS1;
			this.Step1PP.autoincrementS2 = saveeasysettings.increaseS2;
			this.Step2PP.autoincrementS1 = saveeasysettings.increaseS1Step2;
			this.Step2PP.autoincrementS2 = saveeasysettings.increaseS2Step2;
			if (this.Step1PP.addIncrementByRepS1 != 0)
			{
				this.buttonbyrep.ForeColor = this.ButtonForeColorSele;
				this.buttonbyrep.BackColor = this.ButtonBackColorSele;
			}
			else
			{
				this.buttonbyrep.ForeColor = this.ButtonForeColor;
				this.buttonbyrep.BackColor = this.ButtonBackColor;
			}
			this.comboStep2F.Text = "S1";
			int step2Count = this.Step2PP.S1ChAddNum;
			string[] array = new string[step2Count];
			for (int i = 1; i <= step2Count; i++)
			{
				array[i - 1] = Convert.ToString(i);
			}
			if (this.Step2PP.S1ChAddNum != 0)
			{
				this.comboBoxUnit2.Items.Clear();
				this.comboBoxUnit2.Items.AddRange(array);
				this.comboBoxUnit2.Text = array[array.Length - 1];
			}
			this.comboMNL.Text = "S1";
			int manualCount = this.StepMPP.S1ChAddNum;
			string[] array2 = new string[manualCount];
			for (int j = 1; j <= manualCount; j++)
			{
				array2[j - 1] = Convert.ToString(j);
			}
			if (this.StepMPP.S1ChAddNum != 0)
			{
				this.comboBoxUnitM.Items.Clear();
				this.comboBoxUnitM.Items.AddRange(array2);
				this.comboBoxUnitM.Text = array2[array2.Length - 1];
			}
			this.tabStim.SelectedIndex = 0;
			this.comboStep1F.Text = "S1";
			double timeLineMax = (double)this.Step1PP.PulseAmplitudeAry.Length * 5E-05;
			this.textBoxTimeLineXMax.Text = timeLineMax.ToString("0.00000");
			this.textBoxTimeLineXMin.Text = "0";
			int step1Count = this.Step1PP.S1ChAddNum;
			string[] array3 = new string[step1Count];
			for (int k = 1; k <= step1Count; k++)
			{
				array3[k - 1] = Convert.ToString(k);
			}
			if (this.Step1PP.S1ChAddNum != 0)
			{
				this.comboBoxUnit.Items.Clear();
				this.comboBoxUnit.Items.AddRange(array3);
				this.comboBoxUnit.Text = array3[array3.Length - 1];
			}
			this.autoStimF1Draw(this.getNowStep());
			this.autoStimF2Draw(this.getNowStep());
			this.CheckStep2Enable.Checked = false;
			// Each channel button array must hold at least 16 entries.
			for (int l = 0; l < 16; l++)
			{
				this.buttonsstep1[l].BackColor = this.BackColor1;
			}
			for (int m = 0; m < 16; m++)
			{
				this.buttonsstep1[m].BackColor = this.BackColor1;
			}
			// S2Ch is restored, but only S1Ch is passed to the coloring call.
			this.Step1PP.S1Ch = saveeasysettings.stimChS1;
			this.Step1PP.S2Ch = saveeasysettings.stimChS2;
			this.colorStimChStep1(this.Step1PP.S1Ch);
			for (int n = 0; n < 16; n++)
			{
				this.buttonsstep2[n].BackColor = this.BackColor1;
			}
			for (int o = 0; o < 16; o++)
			{
				this.buttonsstep2[o].BackColor = this.BackColor1;
			}
			this.Step2PP.S1Ch = saveeasysettings.stimChS1Step2;
			this.Step2PP.S2Ch = saveeasysettings.stimChS2Step2;
			this.colorStimChStep2(this.Step2PP.S1Ch);
			for (int p = 0; p < 16; p++)
			{
				this.buttonsstepMNL[p].BackColor = this.BackColor1;
			}
			for (int q = 0; q < 16; q++)
			{
				this.buttonsstepMNL[q].BackColor = this.BackColor1;
			}
			this.StepMPP.S1Ch = saveeasysettings.stimChS1Manual;
			this.StepMPP.S2Ch = saveeasysettings.stimChS2Manual;
			this.colorStimChMNL(this.StepMPP.S1Ch);
		}

		/// <summary>
		/// Resets to defaults by replacing the three PulseParameters with new instances, so any
		/// pulse arrays built earlier are dropped. Step 1 gets S1 channel 0, which is highlighted;
		/// every other channel slot is set to -1 and gets no highlight.
		/// </summary>
		private void EasySettingSyokika()
		{
			this.Step1PP = null;
			this.Step2PP = null;
			this.StepMPP = null;
			this.Step1PP = new PulseParameters();
			this.Step2PP = new PulseParameters();
			this.StepMPP = new PulseParameters();
			for (int i = 0; i < 16; i++)
			{
				this.buttonsstep1[i].BackColor = this.BackColor1;
			}
			for (int j = 0; j < 16; j++)
			{
				this.buttonsstep1[j].BackColor = this.BackColor1;
			}
			this.Step1PP.S1Ch = 0;
			this.colorStimChStep1(this.Step1PP.S1Ch);
			this.Step1PP.S2Ch = -1;
			for (int k = 0; k < 16; k++)
			{
				this.buttonsstep2[k].BackColor = this.BackColor1;
			}
			for (int l = 0; l < 16; l++)
			{
				this.buttonsstep2[l].BackColor = this.BackColor1;
			}
			this.Step2PP.S1Ch = -1;
			this.Step2PP.S2Ch = -1;
			for (int m = 0; m < 16; m++)
			{
				this.buttonsstepMNL[m].BackColor = this.BackColor1;
			}
			for (int n = 0; n < 16; n++)
			{
				this.buttonsstepMNL[n].BackColor = this.BackColor1;
			}
			this.StepMPP.S1Ch = -1;
			this.StepMPP.S2Ch = -1;
			// Each unit combo gets the single item "0". The pulse fields are reset to a biphasic
			// pulse of 0.1 at -10 with Pre 0 and Post 99.9, which the ×20 conversion turns into a
			// 2000-sample segment.
			string[] array = new string[1];
			array[0] = "0";
			this.comboBoxUnit.Items.Clear();
			this.comboBoxUnit.Items.AddRange(array);
			this.comboBoxUnit.Text = "0";
			this.comboBoxPulse.Text = "Biphasic";
			this.textBoxDurationTrain.Text = "0.1";
			this.textBoxIntensity.Text = "-10";
			this.textBoxPre.Text = "0";
			this.textBoxPost.Text = "99.9";
			this.comboBoxUnit2.Items.Clear();
			this.comboBoxUnit2.Items.AddRange(array);
			this.comboBoxUnit2.Text = "0";
			this.comboBoxPulse2.Text = "Biphasic";
			this.textBoxDurationTrain2.Text = "0.1";
			this.textBoxIntensity2.Text = "-10";
			this.textBoxPre2.Text = "0";
			this.textBoxPost2.Text = "99.9";
			this.comboBoxUnitM.Items.Clear();
			this.comboBoxUnitM.Items.AddRange(array);
			this.comboBoxUnitM.Text = "0";
			this.comboBoxPulseM.Text = "Biphasic";
			this.textBoxDurationTrainM.Text = "0.1";
			this.textBoxIntensityM.Text = "-10";
			this.textBoxPreM.Text = "0";
			this.textBoxPostM.Text = "99.9";
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The button's ForeColor acts as its toggle state. The normal color turns repeatAll on for
		/// step 1 and switches to the selected colors. Any other color, including a disabled-alpha
		/// color, turns it off.
		/// </summary>
		private void buttonRepeatAll_Click(object sender, EventArgs e)
		{
			if (this.buttonRepeatAll.ForeColor == this.ButtonForeColor)
			{
				this.Step1PP.repeatAll = 1;
				this.buttonRepeatAll.ForeColor = this.ButtonForeColorSele;
				this.buttonRepeatAll.BackColor = this.ButtonBackColorSele;
			}
			else
			{
				this.Step1PP.repeatAll = 0;
				this.buttonRepeatAll.ForeColor = this.ButtonForeColor;
				this.buttonRepeatAll.BackColor = this.ButtonBackColor;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same toggle for step 2's repeatAll.
		/// </summary>
		private void buttonRepeatAll2_Click(object sender, EventArgs e)
		{
			if (this.buttonRepeatAll2.ForeColor == this.ButtonForeColor)
			{
				this.Step2PP.repeatAll = 1;
				this.buttonRepeatAll2.ForeColor = this.ButtonForeColorSele;
				this.buttonRepeatAll2.BackColor = this.ButtonBackColorSele;
			}
			else
			{
				this.Step2PP.repeatAll = 0;
				this.buttonRepeatAll2.ForeColor = this.ButtonForeColor;
				this.buttonRepeatAll2.BackColor = this.ButtonBackColor;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A click in the panel closes its context menu if one is set.
		/// </summary>
		private void panelFreq_MouseClick(object sender, MouseEventArgs e)
		{
			ContextMenuStrip contextMenuFreq = this.contextMenuFreq;
			if (contextMenuFreq != null)
			{
				contextMenuFreq.Hide();
			}
			GC.KeepAlive(this);
		}

		private void panelRawDataUp_MouseClick(object sender, MouseEventArgs e)
		{
			ContextMenuStrip contextMenuRawUp = this.contextMenuRawUp;
			if (contextMenuRawUp != null)
			{
				contextMenuRawUp.Hide();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Clears all filter checks before checking one, so only one entry stays checked. An
		/// immediate redraw happens only while Tatiagari is 0.
		/// </summary>
		private void MenuItemStepFilter1_Click(object sender, EventArgs e)
		{
			this.StepFilterCheckOff();
			this.StepFilterCheck(1);
			this.hyouziStep = 1;
			if (this.Tatiagari == 0)
			{
				this.DrawFreqSelectCh();
			}
		}

		private void MenuItemStepFilter2_Click(object sender, EventArgs e)
		{
			this.StepFilterCheckOff();
			this.StepFilterCheck(2);
			this.hyouziStep = 2;
			if (this.Tatiagari == 0)
			{
				this.DrawFreqSelectCh();
			}
		}

		/// <summary>
		/// -1 stands for all steps, the same value passed to StepFilterCheck.
		/// </summary>
		private void MenuItemStepFilterAll_Click(object sender, EventArgs e)
		{
			this.StepFilterCheckOff();
			this.StepFilterCheck(-1);
			this.hyouziStep = -1;
			if (this.Tatiagari == 0)
			{
				this.DrawFreqSelectCh();
			}
		}

		/// <summary>
		/// Sets Enabled from tf (0 disables, any other value enables) and swaps between normal and
		/// alpha colors. Selected and unselected stay distinct: selected becomes selected-alpha and
		/// back. A color matching neither pair is left unchanged, so repeating a call does nothing.
		/// sender must be a ButtonBase.
		/// </summary>
		private void setButtonEnable(object sender, byte tf)
		{
			byte flag;
			if (tf == 0)
			{
				flag = 0;
			}
			else
			{
				flag = 1;
			}
			((Control)sender).Enabled = flag != 0;
			if (tf != 0)
			{
				if (((Control)sender).ForeColor == this.ButtonForeColorAlpha)
				{
					((Control)sender).ForeColor = this.ButtonForeColor;
					((ButtonBase)sender).BackColor = this.ButtonBackColor;
				}
				else if (((Control)sender).ForeColor == this.ButtonForeColorSeleAlpha)
				{
					((Control)sender).ForeColor = this.ButtonForeColorSele;
					((ButtonBase)sender).BackColor = this.ButtonBackColorSele;
				}
			}
			else if (((Control)sender).ForeColor == this.ButtonForeColor)
			{
				((Control)sender).ForeColor = this.ButtonForeColorAlpha;
				((ButtonBase)sender).BackColor = this.ButtonBackColorAlpha;
			}
			else if (((Control)sender).ForeColor == this.ButtonForeColorSele)
			{
				((Control)sender).ForeColor = this.ButtonForeColorSeleAlpha;
				((ButtonBase)sender).BackColor = this.ButtonBackColorSeleAlpha;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Performs the same color swap as setButtonEnable but leaves Enabled unchanged.
		/// </summary>
		private void setButtonEnableColor(object sender, byte tf)
		{
			if (tf != 0)
			{
				if (((Control)sender).ForeColor == this.ButtonForeColorAlpha)
				{
					((Control)sender).ForeColor = this.ButtonForeColor;
					((ButtonBase)sender).BackColor = this.ButtonBackColor;
				}
				else if (((Control)sender).ForeColor == this.ButtonForeColorSeleAlpha)
				{
					((Control)sender).ForeColor = this.ButtonForeColorSele;
					((ButtonBase)sender).BackColor = this.ButtonBackColorSele;
				}
			}
			else if (((Control)sender).ForeColor == this.ButtonForeColor)
			{
				((Control)sender).ForeColor = this.ButtonForeColorAlpha;
				((ButtonBase)sender).BackColor = this.ButtonBackColorAlpha;
			}
			else if (((Control)sender).ForeColor == this.ButtonForeColorSele)
			{
				((Control)sender).ForeColor = this.ButtonForeColorSeleAlpha;
				((ButtonBase)sender).BackColor = this.ButtonBackColorSeleAlpha;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Play-button variant that uses the P colors, which have no selected state.
		/// </summary>
		private void setButtonEnablePlayButton(object sender, byte tf)
		{
			byte flag;
			if (tf == 0)
			{
				flag = 0;
			}
			else
			{
				flag = 1;
			}
			((Control)sender).Enabled = flag != 0;
			if (tf != 0)
			{
				if (((Control)sender).ForeColor == this.ButtonForeColorAlphaP)
				{
					((Control)sender).ForeColor = this.ButtonForeColorP;
					((ButtonBase)sender).BackColor = this.ButtonBackColorP;
				}
			}
			else if (((Control)sender).ForeColor == this.ButtonForeColorP)
			{
				((Control)sender).ForeColor = this.ButtonForeColorAlphaP;
				((ButtonBase)sender).BackColor = this.ButtonBackColorAlphaP;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Record-button variant that uses the R colors.
		/// </summary>
		private void setButtonEnableRecordButton(object sender, byte tf)
		{
			byte flag;
			if (tf == 0)
			{
				flag = 0;
			}
			else
			{
				flag = 1;
			}
			((Control)sender).Enabled = flag != 0;
			if (tf != 0)
			{
				if (((Control)sender).ForeColor == this.ButtonForeColorAlphaR)
				{
					((Control)sender).ForeColor = this.ButtonForeColorR;
					((ButtonBase)sender).BackColor = this.ButtonBackColorR;
				}
			}
			else if (((Control)sender).ForeColor == this.ButtonForeColorR)
			{
				((Control)sender).ForeColor = this.ButtonForeColorAlphaR;
				((ButtonBase)sender).BackColor = this.ButtonBackColorAlphaR;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// StimOnOff is cleared first so the loop's rest-end check no longer calls StimOutPut.
		/// Drawing ends before GLFW is terminated, analog output stops before acquisition, and the
		/// data file is closed only when rectf is nonzero.
		/// </summary>
		private void finishMethod()
		{
			this.StimOnOff = 0;
			this.stimStop = 1;
			this.OpenGLEND();
			this.acquisition.StimStop = 1;
			Module1.glfwTerminate();
			this.acquisition.TeisiAO();
			this.acquisition.Teisi();
			if (this.rectf != 0)
			{
				this.acquisition.fileclose();
			}
			this.StopTyuuDisable();
		}

		private void AcquisitionLoop()
		{
			for (;;)
			{
				if (this.StopTyuu == 0)
				{
					if (this.PauseTyuu == 0)
					{
						// The rest ends here: recording starts, IntervalTime is set from the
						// traces left, and StimOutPut starts the thread that getStimPatternArray
						// last created.
						if (this.IntervalTime <= 0f)
						{
							this.KyuusiTyuu = 0;
							double nowTrace = this.timer.getnowtrace();
							this.IntervalTime = this.getIntervalAll(this.timer.getTraceMax() - nowTrace);
							if (this.StimOnOff != 0)
							{
								this.StimOutPut();
							}
						}
						if (this.KyuusiTyuu == 0)
						{
							// At the start of every trace after the first, the elapsed time is
							// stored as that trace's offset.
							if (this.timer.getTime() == 0.0 && this.timer.getnowtrace() != 0.0)
							{
								this.timer.setTraceOffsetMsec(this.timer.getKeikaTime());
							}
							// Kiroku receives the trace's remaining time; a return of 1 stops the
							// loop with the sampling-error alert.
							if (this.acquisition.Kiroku(this.timer.getRemainingTime()) == 1)
							{
								break;
							}
							this.timer.Plus500ms();
							this.timer.Plusblock();
							if (this.timer.getnowblock() == 4.0)
							{
								this.thresholdKeisann();
							}
							// The trace label is 1-based: nowtrace 0 is shown as trace 1.
							int value = (int)(this.timer.getnowtrace() + 1.0);
							this.labelRemainingTrace.Text = this.traceHyouzi(value);
							this.labelRemaining.Text = this.timer.getTimeRemaining();
							float intervalTime = this.IntervalTime;
							float remaining = intervalTime - 0.5f;
							this.IntervalTime = remaining;
							// IntervalTime keeps counting down while recording, so it runs from
							// one rest end to the next. Rounding to one decimal keeps repeated
							// float subtraction at tenths: 3.3 steps 2.8, 2.3 … 0.3, -0.2, and the
							// ≤ 0 test then ends the rest.
							this.IntervalTime = (float)Math.Round((double)remaining, 1);
							this.labelRemainigInterval.Text = this.getIntervalRemaining();
						}
						else
						{
							// During a rest, only the interval counts down and @readonly(10) reads
							// data; the chart is not drawn.
							float intervalTime = this.IntervalTime;
							float remaining2 = intervalTime - 0.5f;
							this.IntervalTime = remaining2;
							this.IntervalTime = (float)Math.Round((double)remaining2, 1);
							this.labelRemainigInterval.Text = this.getIntervalRemaining();
							if (this.acquisition.@readonly(10) == 1)
							{
								break;
							}
						}
						if (this.PauseTyuu == 0 && this.KyuusiTyuu == 0)
						{
							this.DrawChart();
						}
						// At the end of a trace, the trace and step counters advance first, so the
						// pattern prepared below is for the next step. With no traces left, the
						// run finishes.
						if (this.timer.getRemainingTime() <= 0.0)
						{
							this.timer.PlusTrace();
							this.timer.PlusStep();
							double remainingTrace = this.timer.getRemainingTrace();
							if (remainingTrace <= 0.0)
							{
								this.labelRemainigInterval.Text = "00:00:00";
								this.finishMethod();
								return;
							}
							// Otherwise a rest begins: stimulation stops, the timer resets and
							// acquisition.first is set before the next trace. A new pattern is
							// prepared only while StimOnOff is nonzero.
							this.acquisition.StimStop = 1;
							this.timer.ResetTimer();
							this.acquisition.first = 1;
							this.KyuusiTyuu = 1;
							if (this.StimOnOff != 0)
							{
								this.getStimPatternArray();
								this.poTaskStimChSelect();
							}
							// The pause buttons are enabled at the start of each rest.
							this.setButtonEnablePlayButton(this.toolStripButtonPause, 1);
							this.setButtonEnablePlayButton(this.toolStripButtonPause2, 1);
						}
						this.timer.PlusKeikaTime();
						Module1.glfwPollEvents();
					}
					else
					{
						// Pausing stops both acquisition and analog output. If the pause comes
						// during a rest, the manual button is enabled and the interval restarts at
						// its full length.
						this.acquisition.TeisiStoponly();
						this.acquisition.teisiOnlyAO();
						if (this.KyuusiTyuu != 0)
						{
							this.setButtonEnable(this.buttonMNL, 1);
							this.IntervalTime = this.getIntervalAll(this.timer.getTraceMax() - this.timer.getnowtrace());
						}
						// Pumps GLFW events in a loop until PauseTyuu is cleared elsewhere. The
						// method returns afterwards, so this call of the loop ends whether or not
						// a stop follows.
						if (this.PauseTyuu != 0)
						{
							do
							{
								Module1.glfwPollEvents();
								if (this.stimStop == 1)
								{
									this.buttonMNL.Text = "Start Stim";
								}
							}
							while (this.PauseTyuu != 0);
						}
						if (this.StopTyuu != 0)
						{
							this.finishMethod();
						}
						return;
					}
				}
				else
				{
					this.finishMethod();
					return;
				}
			}
			// The alert is shown only after finishMethod has stopped output and acquisition, and
			// ShowDialog blocks until it is closed.
			ShowAlertForm alertForm = new ShowAlertForm("The acquisition has stopped due to a sampling error.");
			this.finishMethod();
			alertForm.ShowDialog();
		}

		/// <summary>
		/// Picks the next stimulation from the current step (0 uses Step1PP, 1 uses Step2PP), that
		/// step's checkbox and which of S1 and S2 are on. It sets up the matching task and creates
		/// the thread without starting it. A Thread can start only once, so a new one is created
		/// each time. With no stimulation, both channel fields become 24 and StimOnOff becomes 0.
		/// </summary>
		private void getStimPatternArray()
		{
			if (this.StopTyuu != 0)
			{
				this.acquisition.TeisiAO();
				GC.KeepAlive(this);
				return;
			}
			if (this.timer.getStep() == 0)
			{
				if (this.CheckStep1Enable.Checked)
				{
					// Both S1 and S2 on uses the combined task and thread; exactly one on uses
					// that output's own task and thread.
					if (this.getStimOnOrOff(this.Step1PP, 0) != 0 && this.getStimOnOrOff(this.Step1PP, 1) != 0)
					{
						this.setTaskStep1();
						this.threadF1F2 = new Thread(new ThreadStart(this.aoTaskStep1));
						this.StimOnOff = 1;
						return;
					}
					if (this.getStimOnOrOff(this.Step1PP, 0) != 0 && this.getStimOnOrOff(this.Step1PP, 1) == 0)
					{
						this.setTaskStep1S1();
						this.threadF1 = new Thread(new ThreadStart(this.aoTaskStep1S1));
						this.StimOnOff = 1;
						return;
					}
					if (this.getStimOnOrOff(this.Step1PP, 0) == 0 && this.getStimOnOrOff(this.Step1PP, 1) != 0)
					{
						this.setTaskStep1S2();
						this.threadF2 = new Thread(new ThreadStart(this.aoTaskStep1S2));
						this.StimOnOff = 1;
						return;
					}
					this.acquisition.chS1 = 24;
					this.acquisition.chS2 = 24;
					this.StimOnOff = 0;
					return;
				}
				else
				{
					this.acquisition.chS1 = 24;
					this.acquisition.chS2 = 24;
					this.StimOnOff = 0;
				}
				return;
			}
			else if (this.timer.getStep() == 1)
			{
				if (this.CheckStep2Enable.Checked)
				{
					if (this.getStimOnOrOff(this.Step2PP, 0) != 0 && this.getStimOnOrOff(this.Step2PP, 1) != 0)
					{
						this.setTaskStep2();
						this.threadS2F1F2 = new Thread(new ThreadStart(this.aoTaskStep2));
						this.StimOnOff = 1;
						return;
					}
					if (this.getStimOnOrOff(this.Step2PP, 0) != 0 && this.getStimOnOrOff(this.Step2PP, 1) == 0)
					{
						this.setTaskStep2S1();
						this.threadS2F1 = new Thread(new ThreadStart(this.aoTaskStep2S1));
						this.StimOnOff = 1;
						return;
					}
					if (this.getStimOnOrOff(this.Step2PP, 0) == 0 && this.getStimOnOrOff(this.Step2PP, 1) != 0)
					{
						this.setTaskStep2S2();
						this.threadS2F2 = new Thread(new ThreadStart(this.aoTaskStep2S2));
						this.StimOnOff = 1;
						return;
					}
					this.acquisition.chS1 = 24;
					this.acquisition.chS2 = 24;
					this.StimOnOff = 0;
					return;
				}
				else
				{
					this.acquisition.chS1 = 24;
					this.acquisition.chS2 = 24;
					this.StimOnOff = 0;
				}
				return;
			}
			else
			{
				this.acquisition.chS1 = 24;
				this.acquisition.chS2 = 24;
				this.StimOnOff = 0;
				return;
			}
		}

		/// <summary>
		/// Starts the thread that getStimPatternArray created, choosing it by the same step,
		/// checkbox and on/off tests. Those tests must give the same answer as when the thread was
		/// made, because only the chosen thread was created and each can start once. When stopping,
		/// it only stops analog output.
		/// </summary>
		private void StimSleepStart()
		{
			if (this.StopTyuu != 0)
			{
				this.acquisition.TeisiAO();
				GC.KeepAlive(this);
				return;
			}
			if (this.timer.getStep() == 0)
			{
				if (this.CheckStep1Enable.Checked)
				{
					if (this.getStimOnOrOff(this.Step1PP, 0) != 0 && this.getStimOnOrOff(this.Step1PP, 1) != 0)
					{
						this.threadF1F2.Start();
					}
					else if (this.getStimOnOrOff(this.Step1PP, 0) != 0 && this.getStimOnOrOff(this.Step1PP, 1) == 0)
					{
						this.threadF1.Start();
					}
					else if (this.getStimOnOrOff(this.Step1PP, 0) == 0 && this.getStimOnOrOff(this.Step1PP, 1) != 0)
					{
						this.threadF2.Start();
					}
				}
			}
			else if (this.timer.getStep() == 1 && this.CheckStep2Enable.Checked)
			{
				if (this.getStimOnOrOff(this.Step2PP, 0) != 0 && this.getStimOnOrOff(this.Step2PP, 1) != 0)
				{
					this.threadS2F1F2.Start();
				}
				else if (this.getStimOnOrOff(this.Step2PP, 0) != 0 && this.getStimOnOrOff(this.Step2PP, 1) == 0)
				{
					this.threadS2F1.Start();
				}
				else if (this.getStimOnOrOff(this.Step2PP, 0) == 0 && this.getStimOnOrOff(this.Step2PP, 1) != 0)
				{
					this.threadS2F2.Start();
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// AOTask sets up the analog output before the pulse thread starts.
		/// </summary>
		private void StimOutPut()
		{
			this.acquisition.AOTask();
			this.StimSleepStart();
		}

		/// <summary>
		/// The export folder text changes only when the dialog closes with OK.
		/// </summary>
		private void buttonExportReplay_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			{
				if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					string selectedPath = folderBrowserDialog.SelectedPath;
					this.textBoxExportDireReplay.Text = selectedPath;
				}
			}
			GC.KeepAlive(this);
		}
	}
}
