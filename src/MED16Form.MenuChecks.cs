/*
 * Keeps the form's menu check marks in step with the display settings, and runs manual
 * stimulation. Most menu groups come as a pair: a *CheckOff method clears every item in the group
 * and the matching *Check method ticks the one item whose value matches, so callers run them in
 * that order to leave a single tick. The unit click handlers rescale the axis limit text boxes,
 * store the new unit and scale factor, then redraw. setManualAcquisition uses the buttonMNL text
 * as its state: one call sizes and opens an export file, starts analog output on a thread and then
 * blocks in ManualLoop, and a later call aborts that thread and sets stimStop, which ends the
 * loop. The input handlers replace numeric text that does not parse with fixed defaults.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace MelleVik;

public partial class MED16Form : Form
{
	/// <summary>
	/// Any nonzero tf is stored as it is and ticks the On item; zero stores 0 and ticks Off. Both
	/// items are set on every call, so they always end up opposite.
	/// </summary>
	public void setFreqAuto(byte tf)
	{
		if (tf != 0)
		{
			Freqauto = tf;
			MenuItemFreqYAutoOn.Checked = true;
			MenuItemFreqYAutoOff.Checked = false;
		}
		else
		{
			Freqauto = 0;
			MenuItemFreqYAutoOn.Checked = false;
			MenuItemFreqYAutoOff.Checked = true;
		}
	}

	/// <summary>
	/// Clears all six raw-up scale items. RawUpCheck only sets a tick and never clears one, so call
	/// this first.
	/// </summary>
	public void RawUpCheckOff()
	{
		MenuItemRawUpX01.Checked = false;
		MenuItemRawUpX05.Checked = false;
		MenuItemRawUpX1.Checked = false;
		MenuItemRawUpX3.Checked = false;
		MenuItemRawUpX5.Checked = false;
		MenuItemRawUpX10.Checked = false;
	}

	public void RawUpCheck(string x)
	{
		// x is parsed again for each comparison, with the current culture, and the double must
		// equal the literal exactly. For example, "0.5" ticks X05, while "2" or "0.51" ticks
		// nothing. Text that does not parse throws.
		if (double.Parse(x) == 0.1)
		{
			MenuItemRawUpX01.Checked = true;
		}
		else if (double.Parse(x) == 0.5)
		{
			MenuItemRawUpX05.Checked = true;
		}
		else if (double.Parse(x) == 1.0)
		{
			MenuItemRawUpX1.Checked = true;
		}
		else if (double.Parse(x) == 3.0)
		{
			MenuItemRawUpX3.Checked = true;
		}
		else if (double.Parse(x) == 5.0)
		{
			MenuItemRawUpX5.Checked = true;
		}
		else if (double.Parse(x) == 10.0)
		{
			MenuItemRawUpX10.Checked = true;
		}
	}

	/// <summary>
	/// Clears all nine raw X scale items before RawXCheck sets one.
	/// </summary>
	public void RawXCheckOff()
	{
		MenuItemRawX1.Checked = false;
		MenuItemRawX10.Checked = false;
		MenuItemRawX20.Checked = false;
		MenuItemRawX50.Checked = false;
		MenuItemRawX100.Checked = false;
		MenuItemRawX200.Checked = false;
		MenuItemRawX300.Checked = false;
		MenuItemRawX400.Checked = false;
		MenuItemRawX500.Checked = false;
	}

	public void RawXCheck(string x)
	{
		// Follows the same exact-match pattern for the values 1 to 500; a value between the steps,
		// such as "150", leaves every item unticked.
		if (double.Parse(x) == 1.0)
		{
			MenuItemRawX1.Checked = true;
		}
		else if (double.Parse(x) == 10.0)
		{
			MenuItemRawX10.Checked = true;
		}
		else if (double.Parse(x) == 20.0)
		{
			MenuItemRawX20.Checked = true;
		}
		else if (double.Parse(x) == 50.0)
		{
			MenuItemRawX50.Checked = true;
		}
		else if (double.Parse(x) == 100.0)
		{
			MenuItemRawX100.Checked = true;
		}
		else if (double.Parse(x) == 200.0)
		{
			MenuItemRawX200.Checked = true;
		}
		else if (double.Parse(x) == 300.0)
		{
			MenuItemRawX300.Checked = true;
		}
		else if (double.Parse(x) == 400.0)
		{
			MenuItemRawX400.Checked = true;
		}
		else if (double.Parse(x) == 500.0)
		{
			MenuItemRawX500.Checked = true;
		}
	}

	/// <summary>
	/// Clears the thirteen fixed Y scale items and the Auto item.
	/// </summary>
	public void RawYCheckOff()
	{
		MenuItemRawY5000.Checked = false;
		MenuItemRawY2500.Checked = false;
		MenuItemRawY2000.Checked = false;
		MenuItemRawY1000.Checked = false;
		MenuItemRawY500.Checked = false;
		MenuItemRawY250.Checked = false;
		MenuItemRawY100.Checked = false;
		MenuItemRawY50.Checked = false;
		MenuItemRawY25.Checked = false;
		MenuItemRawY10.Checked = false;
		MenuItemRawY5.Checked = false;
		MenuItemRawY2_5.Checked = false;
		MenuItemRawY1.Checked = false;
		MenuItemRawYAuto.Checked = false;
	}

	public void RawYCheck(string y)
	{
		// No input ticks the Auto item, so after RawYCheckOff it stays cleared whatever y is.
		if (double.Parse(y) == 5000.0)
		{
			MenuItemRawY5000.Checked = true;
		}
		else if (double.Parse(y) == 2500.0)
		{
			MenuItemRawY2500.Checked = true;
		}
		else if (double.Parse(y) == 2000.0)
		{
			MenuItemRawY2000.Checked = true;
		}
		else if (double.Parse(y) == 1000.0)
		{
			MenuItemRawY1000.Checked = true;
		}
		else if (double.Parse(y) == 500.0)
		{
			MenuItemRawY500.Checked = true;
		}
		else if (double.Parse(y) == 250.0)
		{
			MenuItemRawY250.Checked = true;
		}
		else if (double.Parse(y) == 100.0)
		{
			MenuItemRawY100.Checked = true;
		}
		else if (double.Parse(y) == 50.0)
		{
			MenuItemRawY50.Checked = true;
		}
		else if (double.Parse(y) == 25.0)
		{
			MenuItemRawY25.Checked = true;
		}
		else if (double.Parse(y) == 10.0)
		{
			MenuItemRawY10.Checked = true;
		}
		else if (double.Parse(y) == 5.0)
		{
			MenuItemRawY5.Checked = true;
		}
		else if (double.Parse(y) == 2.5)
		{
			MenuItemRawY2_5.Checked = true;
		}
		else if (double.Parse(y) == 1.0)
		{
			MenuItemRawY1.Checked = true;
		}
	}

	public void StepFilterCheckOff()
	{
		MenuItemStepFilter1.Checked = false;
		MenuItemStepFilter2.Checked = false;
		MenuItemStepFilterAll.Checked = false;
	}

	/// <summary>
	/// 1 and 2 pick a single step, and -1 picks the All item; any other value ticks nothing.
	/// </summary>
	public void StepFilterCheck(int f)
	{
		if (f == 1)
		{
			MenuItemStepFilter1.Checked = true;
		}
		else if (f == 2)
		{
			MenuItemStepFilter2.Checked = true;
		}
		else if (f == -1)
		{
			MenuItemStepFilterAll.Checked = true;
		}
	}

	/// <summary>
	/// Scans Step1PP, Step2PP and StepMPP in that order, each for its S1 channel and then its S2
	/// channel. A channel is checked only when its add count is nonzero. Returns 1 at the first
	/// checked channel whose last amplitude is nonzero, otherwise 0.
	/// </summary>
	public byte PulsePost0Check()
	{
		PulseParameters step1PP = Step1PP;
		if (step1PP.S1ChAddNum != 0)
		{
			float[] pulseAmplitudeAry = step1PP.PulseAmplitudeAry;
			// Only the final amplitude sample counts; nonzero values earlier in the array do not
			// change the result.
			if (pulseAmplitudeAry[pulseAmplitudeAry.Length - 1] != 0f)
			{
				return 1;
			}
		}
		if (step1PP.S2ChAddNum != 0)
		{
			float[] pulseAmplitudeAryS = step1PP.PulseAmplitudeAryS2;
			if (pulseAmplitudeAryS[pulseAmplitudeAryS.Length - 1] != 0f)
			{
				return 1;
			}
		}
		PulseParameters step2PP = Step2PP;
		if (step2PP.S1ChAddNum != 0)
		{
			float[] pulseAmplitudeAry2 = step2PP.PulseAmplitudeAry;
			if (pulseAmplitudeAry2[pulseAmplitudeAry2.Length - 1] != 0f)
			{
				return 1;
			}
		}
		if (step2PP.S2ChAddNum != 0)
		{
			float[] pulseAmplitudeAryS2 = step2PP.PulseAmplitudeAryS2;
			if (pulseAmplitudeAryS2[pulseAmplitudeAryS2.Length - 1] != 0f)
			{
				return 1;
			}
		}
		PulseParameters stepMPP = StepMPP;
		if (stepMPP.S1ChAddNum != 0)
		{
			float[] pulseAmplitudeAry3 = stepMPP.PulseAmplitudeAry;
			if (pulseAmplitudeAry3[pulseAmplitudeAry3.Length - 1] != 0f)
			{
				return 1;
			}
		}
		if (stepMPP.S2ChAddNum != 0)
		{
			float[] pulseAmplitudeAryS3 = stepMPP.PulseAmplitudeAryS2;
			if (pulseAmplitudeAryS3[pulseAmplitudeAryS3.Length - 1] != 0f)
			{
				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Any UIType other than "A" ticks C. This only sets a tick and never clears the other item.
	/// </summary>
	private void TypeSelectCheck()
	{
		if (UIType.Equals("A"))
		{
			TypeMenuItemAB.Checked = true;
		}
		else
		{
			TypeMenuItemC.Checked = true;
		}
	}

	/// <summary>
	/// UIType is set before drawSizeChange runs, so the redraw sees the new type; both items are
	/// set so exactly one is ticked.
	/// </summary>
	private void TypeMenuItemAB_Click(object sender, EventArgs e)
	{
		UIType = "A";
		TypeMenuItemAB.Checked = true;
		TypeMenuItemC.Checked = false;
		drawSizeChange();
	}

	private void TypeMenuItemC_Click(object sender, EventArgs e)
	{
		UIType = "C";
		TypeMenuItemC.Checked = true;
		TypeMenuItemAB.Checked = false;
		drawSizeChange();
	}

	/// <summary>
	/// The button text acts as the state: "Start Stim" starts the run, and any other text takes the
	/// stop path.
	/// </summary>
	public void setManualAcquisition()
	{
		if (buttonMNL.Text.Equals("Start Stim"))
		{
			acquisition.InitializeChannelArrays();
			int num;
			// num is the output length in samples. With both channels on, it is the longer of the
			// two arrays, so 20000 and 15000 give 20000. With only channel 0 on, it is the
			// PulseAmplitudeAry length; with only channel 1 on, it is the PulseAmplitudeAryS2
			// length.
			if (getStimOnOrOff(StepMPP, 0) != 0 && getStimOnOrOff(StepMPP, 1) != 0)
			{
				PulseParameters stepMPP = StepMPP;
				int num2 = stepMPP.PulseAmplitudeAryS2.Length;
				int num3 = stepMPP.PulseAmplitudeAry.Length;
				num = ((num3 >= num2) ? num3 : num2);
			}
			else if (getStimOnOrOff(StepMPP, 0) != 0 && getStimOnOrOff(StepMPP, 1) == 0)
			{
				num = StepMPP.PulseAmplitudeAry.Length;
			}
			else
			{
				// Neither channel is on, so nothing is cleared of state beyond InitializeChannelArrays, no file
				// is opened, no task is started and the button keeps its text.
				if (getStimOnOrOff(StepMPP, 0) != 0 || getStimOnOrOff(StepMPP, 1) == 0)
				{
					return;
				}
				num = StepMPP.PulseAmplitudeAryS2.Length;
			}
			// Recording needs rectf nonzero. Day, month, hour, minute and second are zero-padded
			// to two digits, so month 3 becomes "03". Year and milliseconds are used as they are.
			if (rectf != 0)
			{
				DateTime now = DateTime.Now;
				string text = now.Year.ToString();
				string text2 = now.Month.ToString();
				string text3 = now.Day.ToString();
				string text4 = now.Hour.ToString();
				string text5 = now.Minute.ToString();
				string text6 = now.Second.ToString();
				string text7 = now.Millisecond.ToString();
				if (text3.Length == 1)
				{
					text3 = "0" + text3;
				}
				if (text2.Length == 1)
				{
					text2 = "0" + text2;
				}
				if (text4.Length == 1)
				{
					text4 = "0" + text4;
				}
				if (text5.Length == 1)
				{
					text5 = "0" + text5;
				}
				if (text6.Length == 1)
				{
					text6 = "0" + text6;
				}
				string text8 = "_";
				// Builds a prefix of the form year, month, day, "_", hour "h", minute "m", second
				// "s", "_", which is placed before the user's file name.
				string text9 = text + text2 + text3 + text8 + text4 + "h" + text5 + "m" + text6 + "s" + text8;
				// The Timer gets the same padded parts plus the unpadded milliseconds and is
				// handed to fileopenManual with the file.
				Timer timer = new Timer(0.0, 0.0, 0.0, 0.0);
				timer.setYear(text);
				timer.setMonth(text2);
				timer.setDay(text3);
				timer.setHour(text4);
				timer.setMinute(text5);
				timer.setSecond(text6);
				timer.setMsec(text7);
				// num is scaled by about 0.05 and truncated. For example, num 20000 gives num4
				// 1000 and a second argument of 1000/500+1 = 3; num 999 gives 49 and 1.
				int num4 = (int)(num * 0.05000000074505806);
				// The file is opened only when endatExportOn is also nonzero. Its path joins the
				// export directory, the timestamp prefix, the user file name and a fixed suffix.
				if (acquisition.endatExportOn != 0)
				{
					acquisition.fileopenManual(textBoxExportDire.Text + "\\" + text9 + textBoxExportfilename.Text + "_Manual Stim.endat", num4 / 500 + 1, num4, timer);
				}
			}
			// Reset before starting, because a 1 left from an earlier stop would make ManualLoop
			// finish on its first pass.
			stimStop = 0;
			// The output setup variant is chosen by which channels are on; the case with neither
			// channel on has already returned above.
			if (getStimOnOrOff(StepMPP, 0) != 0 && getStimOnOrOff(StepMPP, 1) != 0)
			{
				setaoTaskMNL();
			}
			else if (getStimOnOrOff(StepMPP, 0) != 0 && getStimOnOrOff(StepMPP, 1) == 0)
			{
				setaoTaskMNL1();
			}
			else if (getStimOnOrOff(StepMPP, 0) == 0 && getStimOnOrOff(StepMPP, 1) != 0)
			{
				setaoTaskMNL2();
			}
			// The task is started and AOTaskMNL is run before the output thread is created.
			acquisition.startTaskOnly();
			acquisition.AOTaskMNL();
			// All three branches start the same aoTaskMNL thread and store it in threadMNL, where
			// the stop path can find it.
			if (getStimOnOrOff(StepMPP, 0) != 0 && getStimOnOrOff(StepMPP, 1) != 0)
			{
				Thread thread = new Thread(aoTaskMNL);
				threadMNL = thread;
				thread.Start();
				buttonMNL.Text = "Stop Stim";
			}
			else if (getStimOnOrOff(StepMPP, 0) != 0 && getStimOnOrOff(StepMPP, 1) == 0)
			{
				Thread thread2 = new Thread(aoTaskMNL);
				threadMNL = thread2;
				thread2.Start();
				buttonMNL.Text = "Stop Stim";
			}
			else if (getStimOnOrOff(StepMPP, 0) == 0 && getStimOnOrOff(StepMPP, 1) != 0)
			{
				Thread thread3 = new Thread(aoTaskMNL);
				threadMNL = thread3;
				thread3.Start();
				buttonMNL.Text = "Stop Stim";
			}
			// Blocks this call until ManualLoop sees a stop or a sampling failure.
			ManualLoop();
		}
		else
		{
			// Acts only if a thread was started. After aborting it and stopping output, it sets
			// stimStop to 1 so that ManualLoop finishes. The button text is not changed here.
			Thread thread4 = threadMNL;
			if (thread4 != null)
			{
				thread4.Abort();
				acquisition.teisiOnlyAO();
				stimStop = 1;
			}
		}
	}

	/// <summary>
	/// manualKiroku is called only while KyuusiTyuu is nonzero, because of short-circuiting. The
	/// loop exits normally only when it returns 1, and that path shows the sampling-error alert;
	/// stimStop set to 1 is the quiet exit. The chart is redrawn only while both PauseTyuu and
	/// KyuusiTyuu are nonzero.
	/// </summary>
	private void ManualLoop()
	{
		while (KyuusiTyuu == 0 || acquisition.manualKiroku() != 1)
		{
			if (PauseTyuu != 0 && KyuusiTyuu != 0)
			{
				DrawChart();
			}
			if (stimStop == 1)
			{
				finishMethodManual();
				return;
			}
		}
		// finishMethodManual runs before the modal dialog, so acquisition is stopped and the file
		// closed while the alert is shown.
		ShowAlertForm alertForm = new ShowAlertForm("The acquisition has stopped due to a sampling error.");
		finishMethodManual();
		alertForm.ShowDialog();
	}

	/// <summary>
	/// Stops the acquisition first and closes the manual file only when rectf is nonzero.
	/// </summary>
	private void finishMethodManual()
	{
		acquisition.TeisiStoponly();
		if (rectf != 0)
		{
			acquisition.filecloseManual();
		}
	}

	/// <summary>
	/// RawUpYScale is 1 for mV and 1000 for μV. Coming from any other scale, both limits are
	/// divided by 1000, so 5000 becomes "5.00000". If mV is already selected, the text is left as
	/// it is. The tick and scale factor are then updated through the CheckOff and Check pair before
	/// the redraw.
	/// </summary>
	private void MenuItemRawUpYaxisUnitmV_Click(object sender, EventArgs e)
	{
		if (RawUpYScale != 1)
		{
			float num = checkText(textBoxRawYMax.Text) / 1000f;
			float num2 = checkText(textBoxRawYMin.Text) / 1000f;
			TextBox obj = textBoxRawYMax;
			float num3 = num;
			obj.Text = num3.ToString("0.00000");
			TextBox obj2 = textBoxRawYMin;
			num3 = num2;
			obj2.Text = num3.ToString("0.00000");
		}
		RawUpYaxisUnitCheckOff();
		string text = "mV";
		RawUpYUnit = text;
		RawUpYaxisUnitCheck(text);
		DrawSelectCh();
	}

	/// <summary>
	/// Coming from any scale other than 1000, the limits are multiplied by 1000, so 0.25 becomes
	/// "250.00000".
	/// </summary>
	private void MenuItemRawUpYaxisUnitμV_Click(object sender, EventArgs e)
	{
		if (RawUpYScale != 1000)
		{
			float num = checkText(textBoxRawYMax.Text) * 1000f;
			float num2 = checkText(textBoxRawYMin.Text) * 1000f;
			TextBox obj = textBoxRawYMax;
			float num3 = num;
			obj.Text = num3.ToString("0.00000");
			TextBox obj2 = textBoxRawYMin;
			num3 = num2;
			obj2.Text = num3.ToString("0.00000");
		}
		RawUpYaxisUnitCheckOff();
		string text = "μV";
		RawUpYUnit = text;
		RawUpYaxisUnitCheck(text);
		DrawSelectCh();
	}

	public void RawUpYaxisUnitCheckOff()
	{
		MenuItemRawUpYUnitmV.Checked = false;
		MenuItemRawUpYUnitμV.Checked = false;
	}

	/// <summary>
	/// Besides the tick, this sets RawUpYScale, which the click handlers read on the next switch.
	/// Strings other than "μV" and "mV" change neither.
	/// </summary>
	public void RawUpYaxisUnitCheck(string x)
	{
		if (x.Equals("μV"))
		{
			MenuItemRawUpYUnitμV.Checked = true;
			RawUpYScale = 1000;
		}
		else if (x.Equals("mV"))
		{
			MenuItemRawUpYUnitmV.Checked = true;
			RawUpYScale = 1;
		}
	}

	/// <summary>
	/// Limits are rescaled only when Mode is 1. In other modes, only the unit, tick and EpYScale
	/// change, and the text stays as typed.
	/// </summary>
	private void MenuItemFreqYaxisUnitmV_Click(object sender, EventArgs e)
	{
		if (Mode == 1 && EpYScale != 1)
		{
			float num = checkText(textBoxFreqYMax.Text) / 1000f;
			float num2 = checkText(textBoxFreqYMin.Text) / 1000f;
			TextBox obj = textBoxFreqYMax;
			float num3 = num;
			obj.Text = num3.ToString("0.00000");
			TextBox obj2 = textBoxFreqYMin;
			num3 = num2;
			obj2.Text = num3.ToString("0.00000");
		}
		EpYaxisUnitCheckOff();
		string text = "mV";
		EpYUnit = text;
		EpYaxisUnitCheck(text);
		DrawFreqSelectCh();
	}

	private void MenuItemFreqYaxisUnitμV_Click(object sender, EventArgs e)
	{
		if (Mode == 1 && EpYScale != 1000)
		{
			float num = checkText(textBoxFreqYMax.Text) * 1000f;
			float num2 = checkText(textBoxFreqYMin.Text) * 1000f;
			TextBox obj = textBoxFreqYMax;
			float num3 = num;
			obj.Text = num3.ToString("0.00000");
			TextBox obj2 = textBoxFreqYMin;
			num3 = num2;
			obj2.Text = num3.ToString("0.00000");
		}
		EpYaxisUnitCheckOff();
		string text = "μV";
		EpYUnit = text;
		EpYaxisUnitCheck(text);
		DrawFreqSelectCh();
	}

	public void EpYaxisUnitCheckOff()
	{
		MenuItemFreqYUnitmV.Checked = false;
		MenuItemFreqYUnitμV.Checked = false;
	}

	/// <summary>
	/// Keeps EpYScale at 1000 for μV or 1 for mV; other strings leave it unchanged.
	/// </summary>
	public void EpYaxisUnitCheck(string x)
	{
		if (x.Equals("μV"))
		{
			MenuItemFreqYUnitμV.Checked = true;
			EpYScale = 1000;
		}
		else if (x.Equals("mV"))
		{
			MenuItemFreqYUnitmV.Checked = true;
			EpYScale = 1;
		}
	}

	/// <summary>
	/// EpXScale is 1000 for sec and 60000 for min. Moving to seconds multiplies both limits by 60,
	/// so 2.5 becomes "150.00000".
	/// </summary>
	private void MenuItemFreqXaxisSec_Click(object sender, EventArgs e)
	{
		if (EpXScale != 1000)
		{
			float num = checkText(textBoxFreqXMin.Text) * 60f;
			float num2 = checkText(textBoxFreqXMax.Text) * 60f;
			TextBox obj = textBoxFreqXMin;
			float num3 = num;
			obj.Text = num3.ToString("0.00000");
			TextBox obj2 = textBoxFreqXMax;
			num3 = num2;
			obj2.Text = num3.ToString("0.00000");
		}
		EpXaxisUnitCheckOff();
		string text = "sec";
		EpXUnit = text;
		EpXaxisUnitCheck(text);
		DrawFreqSelectCh();
	}

	/// <summary>
	/// Moving to minutes divides both limits by 60, so 90 becomes "1.50000".
	/// </summary>
	private void MenuItemFreqXaxisMin_Click(object sender, EventArgs e)
	{
		if (EpXScale != 60000)
		{
			float num = checkText(textBoxFreqXMin.Text) / 60f;
			float num2 = checkText(textBoxFreqXMax.Text) / 60f;
			TextBox obj = textBoxFreqXMin;
			float num3 = num;
			obj.Text = num3.ToString("0.00000");
			TextBox obj2 = textBoxFreqXMax;
			num3 = num2;
			obj2.Text = num3.ToString("0.00000");
		}
		EpXaxisUnitCheckOff();
		string text = "min";
		EpXUnit = text;
		EpXaxisUnitCheck(text);
		DrawFreqSelectCh();
	}

	public void EpXaxisUnitCheckOff()
	{
		MenuItemFreqXaxisSec.Checked = false;
		MenuItemFreqXaxisMin.Checked = false;
	}

	/// <summary>
	/// Sets EpXScale together with the tick; strings other than "sec" and "min" change nothing.
	/// </summary>
	public void EpXaxisUnitCheck(string x)
	{
		if (x.Equals("sec"))
		{
			MenuItemFreqXaxisSec.Checked = true;
			EpXScale = 1000;
		}
		else if (x.Equals("min"))
		{
			MenuItemFreqXaxisMin.Checked = true;
			EpXScale = 60000;
		}
	}

	private void ComboBoxTextInputChange_Click(object sender, EventArgs e)
	{
		applyEnterBackColor();
	}

	private void textBoxTextInputChange_Click(object sender, EventArgs e)
	{
		applyEnterBackColor();
	}

	/// <summary>
	/// Checks every numeric field before SetSelectStepStimConfig reads them. The trace, units and
	/// trace range fields fall back to "1"; the time, interval and increment fields fall back to
	/// "0".
	/// </summary>
	private void applyEnterBackColor()
	{
		comboBox_NumberKisei_1(comboBoxTrace);
		comboBox_NumberKisei(comboBoxHours);
		comboBox_NumberKisei(comboBoxMin);
		comboBox_NumberKisei(comboBoxSec);
		comboBox_NumberKisei(comboBoxInHours);
		comboBox_NumberKisei(comboBoxInMin);
		comboBox_NumberKisei(comboBoxInSec);
		textBox_NumberKisei(textBoxAutoIncrement);
		textBox_NumberKisei(textBoxAutoIncrement2);
		textBox_NumberKisei(textBoxAutoIncrementM);
		textBox_NumberKisei_1(textBoxUnits);
		textBox_NumberKisei_1(textBoxUnits2);
		textBox_NumberKisei_1(textBoxTraceFrom);
		textBox_NumberKisei_1(textBoxTraceTo);
		textBox_NumberKisei(textBoxTimeFrom);
		textBox_NumberKisei(textBoxTimeTo);
		SetSelectStepStimConfig();
	}

	/// <summary>
	/// Any exception from float.Parse with the current culture, such as on letters, replaces the
	/// text with "1"; parseable text is left untouched.
	/// </summary>
	private void comboBox_NumberKisei_1(object sender)
	{
		try
		{
			float.Parse(((ComboBox)sender).Text);
		}
		catch (Exception)
		{
			((ComboBox)sender).Text = "1";
		}
	}

	private void textBox_NumberKisei_1(object sender)
	{
		try
		{
			float.Parse(((TextBox)sender).Text);
		}
		catch (Exception)
		{
			((TextBox)sender).Text = "1";
		}
	}

	/// <summary>
	/// Same check, but unparseable text becomes "0".
	/// </summary>
	private void comboBox_NumberKisei(object sender)
	{
		try
		{
			float.Parse(((ComboBox)sender).Text);
		}
		catch (Exception)
		{
			((ComboBox)sender).Text = "0";
		}
	}

	private void textBox_NumberKisei(object sender)
	{
		try
		{
			float.Parse(((TextBox)sender).Text);
		}
		catch (Exception)
		{
			((TextBox)sender).Text = "0";
		}
	}

	private void comboBoxEnter_KeyDown(object sender, KeyEventArgs e)
	{
	}

	private void textBoxEnter_KeyDown(object sender, KeyEventArgs e)
	{
	}

        private void textBoxThreshold_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Acts only on Enter. In replay mode the threshold goes into the slot for
            // reader.selectch and is redrawn with DrawSelectChLoad; otherwise it goes into the
            // slot for selectCh and is redrawn with DrawSelectCh. Text that TryParse rejects is
            // reset to "-0.05", and -0.05 is stored.
            if (e.KeyCode == Keys.Return)
            {
                if (ReplayMode != 0)
                {
                    float result = 0.0f;
                    if (float.TryParse(this.textBoxThreshold.Text, out result))
                    {
                        yMThreshAry[reader.selectch] = result;
                        DrawSelectChLoad();
                    }
                    else
                    {
                        this.textBoxThreshold.Text = "-0.05"; yMThreshAry[reader.selectch] = -0.05f;
                        DrawSelectChLoad();
                    }
                }
                else
                {
                    float result = 0.0f;
                    if (float.TryParse(textBoxThreshold.Text, out result))
                    {
                        yMThreshAry[selectCh] = result;
                        DrawSelectCh();
                    }
                    else
                    {
                        this.textBoxThreshold.Text = "-0.05";yMThreshAry[selectCh] = -0.05f;
                        DrawSelectCh();
                    }
                }
            }
        }

        private void textBoxEp1_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Acts only on Enter and follows the same replay and live split as the threshold box,
            // writing to EPThreshAry1 with 10 as the fallback. The text is parsed a second time
            // after TryParse succeeds, which gives the same value.
            if (e.KeyCode == Keys.Return)
            {
                if (ReplayMode != 0)
                {
                    float result = 0.0f;
                    if (float.TryParse(this.textBoxEp1.Text, out result))
                    {
                        float result_1 = float.Parse(this.textBoxEp1.Text); EPThreshAry1[reader.selectch] = result_1;
                        DrawSelectChLoad();
                    }
                    else
                    {
                        this.textBoxEp1.Text = "10";EPThreshAry1[reader.selectch] = 10.0f;
                        DrawSelectChLoad();
                    }
                }
                else
                {
                    float result = 0.0f;
                    if (float.TryParse(textBoxEp1.Text, out result))
                    {
                        result = float.Parse(this.textBoxEp1.Text); EPThreshAry1[selectCh] = result;
                        DrawSelectCh();
                    }
                    else
                    {
                        this.textBoxEp1.Text = "10"; EPThreshAry1[selectCh] = 10.0f;
                        DrawSelectCh();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the container only if it was created.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

	/// <summary>
	/// On an explicit dispose, the finally block makes base.Dispose(true) run even if disposing the
	/// components throws. The finalizer path skips the components and calls base.Dispose(false).
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			try
			{
				DisposeComponents();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}
