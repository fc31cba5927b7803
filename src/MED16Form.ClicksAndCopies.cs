/*
 * Handles the multi-channel view's mouse and button actions: hit-testing clicks on the raw-signal
 * grid and the evoked-response chart, tracking which stimulus channel each protocol step uses,
 * toggling replay channel buttons, copying panels to the clipboard and totalling time entries in
 * milliseconds. The hit-tests turn data values into panel pixels with the same scaling the charts
 * use, then compare them with the cursor. State is shared through form fields: selectCh,
 * epxMin/epxMax, the Step1PP/Step2PP/StepMPP parameter sets and the button arrays. SetButtonGroup
 * must fill those arrays before any button handler or colour method indexes them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik;

public partial class MED16Form : Form
{
	/// <summary>
	/// Returns {time, amplitude, S1 strength, S2 strength} for the first recorded evoked-response
	/// point that lies inside the square from (xMP−Rf, yMP−Rf) to (xMP+Rf, yMP+Rf). It returns {-1,
	/// -1, 0, 0} when no point is hit. It also writes epxMin/epxMax from the X-range text boxes as
	/// a side effect.
	/// </summary>
	private float[] getRecEPZahyou(int xMP, int yMP)
	{
		float[] array = new float[4];
		float num = panelFreq.Width;
		float num2 = panelFreq.Height;
		float num3 = epyMin;
		float num4 = epyMax;
		// num5 is pixels per amplitude unit and num6 is the Y pixel of zero amplitude. For
		// example, height 200 with epyMin −50 and epyMax 50 gives num5 = 2 and num6 = 100, so a
		// scaled amplitude of 25 lands at y = 100 − 50 = 50.
		float num5 = (float)((double)num2 / ((double)num4 - (double)num3));
		float num6 = (float)((double)num5 * (double)num4);
		double num7 = checkText(textBoxFreqXMin.Text);
		double num8 = (float)EpXScale * num7;
		double num9 = checkText(textBoxFreqXMax.Text);
		double num10 = (float)EpXScale * num9;
		epxMin = (float)num8;
		epxMax = (float)num10;
		// Pixels per time unit. For example, width 500 over 0..1000 gives 0.5 px per unit.
		float num11 = (float)((double)num / (double)(float)(num10 - num8));
		// When hyouziStep is −1, all steps are shown; any other value limits the search to one
		// step number.
		if (hyouziStep == -1)
		{
			int maxStepNum = timer.getMaxStepNum();
			for (int i = 0; i < acquisition.EpIndex; i++)
			{
				int num12 = 0;
				if (maxStepNum != 0)
				{
					num12 = i % maxStepNum;
				}
				// Keeps only entries whose position within the step cycle is 0, or also 1 when
				// there is more than one step. With maxStepNum 3, indices 0,1,3,4,6,7 are tested
				// and 2,5 are skipped. With maxStepNum 0, every entry is kept.
				if (num12 != 0 && !(maxStepNum > 1 && num12 == 1))
				{
					continue;
				}
				double num13 = acquisition.epKeikaTime[i];
				// Points outside the visible time window are never drawn, so they cannot be hit.
				if (!(num13 >= num8) || !(num13 <= num10))
				{
					continue;
				}
				float num14 = (float)((num13 - num8) * (double)num11);
				float num15 = (float)(num6 + 0.0 - (double)acquisition.EPAmpData[selectCh][i] * (double)num5 / (double)acquisition.shortRate * (double)EpYScale);
				if ((double)(float)(-Rf + xMP) <= (double)num14 && (double)(float)(Rf + xMP) >= (double)num14 && (double)(float)(-Rf + yMP) <= (double)num15 && (double)(float)(Rf + yMP) >= (double)num15)
				{
					float num16 = (float)Math.Round((double)(float)(acquisition.epKeikaTime[i] / EpXScale), 2);
					array[0] = num16;
					array[1] = (float)(acquisition.EPAmpData[selectCh][i] / acquisition.shortRate * EpYScale);
					// When both steps are enabled, entries alternate between the steps. Even i
					// uses Step1PP and odd i uses Step2PP, with index i/2 truncated. For example,
					// i = 4 gives Step1PP with index 2, and i = 5 gives Step2PP with index 2.
					if (CheckStep1Enable.Checked && CheckStep2Enable.Checked)
					{
						double num17 = (float)i * 0.5;
						int num18 = (int)num17;
						float num19 = num18;
						if (num17 == (double)num19)
						{
							array[2] = getMaxIntensity(Step1PP, 0, num18);
						}
						else
						{
							array[2] = getMaxIntensity(Step2PP, 0, num18);
						}
						if (num17 == (double)num19)
						{
							array[3] = getMaxIntensity(Step1PP, 1, num18);
						}
						else
						{
							array[3] = getMaxIntensity(Step2PP, 1, num18);
						}
					}
					else if (CheckStep1Enable.Checked)
					{
						array[2] = getMaxIntensity(Step1PP, 0, i);
						array[3] = getMaxIntensity(Step1PP, 1, i);
					}
					else if (CheckStep2Enable.Checked)
					{
						array[2] = getMaxIntensity(Step2PP, 0, i);
						array[3] = getMaxIntensity(Step2PP, 1, i);
					}
					else
					{
						array[2] = 0f;
						array[3] = 0f;
					}
					GC.KeepAlive(this);
					return array;
				}
			}
		}
		else
		{
			int num20 = timer.getMaxStepNum();
			// Clamped so a step number beyond the configured count matches the last step.
			int num21 = hyouziStep;
			if (num21 > num20)
			{
				num21 = num20;
			}
			for (int j = 0; j < acquisition.EpIndex; j++)
			{
				int num22;
				if (num20 == 0)
				{
					num22 = num20;
				}
				else
				{
					// Converts the entry number to a 1-based step number. With 3 steps, j =
					// 0,1,2,3 gives 1,2,3,1.
					num22 = (j + 1) % num20;
					if (0 == num22)
					{
						num22 = num20;
					}
				}
				if (num21 != num22)
				{
					continue;
				}
				double num23 = acquisition.epKeikaTime[j];
				if (!(num23 >= num8) || !(num23 <= num10))
				{
					continue;
				}
				float num24 = (float)((num23 - num8) * (double)num11);
				float num25 = (float)(num6 + 0.0 - (double)acquisition.EPAmpData[selectCh][j] * (double)num5 / (double)acquisition.shortRate * (double)EpYScale);
				if ((double)(float)(-Rf + xMP) <= (double)num24 && (double)(float)(Rf + xMP) >= (double)num24 && (double)(float)(-Rf + yMP) <= (double)num25 && (double)(float)(Rf + yMP) >= (double)num25)
				{
					// This branch reports time divided by EpXScale and rounded to two decimals, as
					// the all-steps branch does.
					float num26 = (float)Math.Round((double)(float)(acquisition.epKeikaTime[j] / EpXScale), 2);
					array[0] = num26;
					array[1] = (float)(acquisition.EPAmpData[selectCh][j] / acquisition.shortRate * EpYScale);
					if (CheckStep1Enable.Checked && CheckStep2Enable.Checked)
					{
						double num27 = (float)j * 0.5;
						int num28 = (int)num27;
						float num29 = num28;
						if (num27 == (double)num29)
						{
							array[2] = getMaxIntensity(Step1PP, 0, num28);
						}
						else
						{
							array[2] = getMaxIntensity(Step2PP, 0, num28);
						}
						if (num27 == (double)num29)
						{
							array[3] = getMaxIntensity(Step1PP, 1, num28);
						}
						else
						{
							array[3] = getMaxIntensity(Step2PP, 1, num28);
						}
					}
					else if (CheckStep1Enable.Checked)
					{
						array[2] = getMaxIntensity(Step1PP, 0, j);
						array[3] = getMaxIntensity(Step1PP, 1, j);
					}
					else if (CheckStep2Enable.Checked)
					{
						array[2] = getMaxIntensity(Step2PP, 0, j);
						array[3] = getMaxIntensity(Step2PP, 1, j);
					}
					else
					{
						array[2] = 0f;
						array[3] = 0f;
					}
					GC.KeepAlive(this);
					return array;
				}
			}
		}
		array[0] = -1f;
		array[1] = -1f;
		return array;
	}

	/// <summary>
	/// Returns the largest absolute Intensity among the step's S1 entries (f == 0) or S2 entries
	/// (any other f). When by-repetition increment is on, index × increment is added and negative
	/// results are clamped to 0. For example, intensities "3" and "-5" give 5; with an increment of
	/// −2 at index 3 that becomes −1 and returns 0. float.Parse throws on non-numeric Intensity
	/// text.
	/// </summary>
	private float getMaxIntensity(PulseParameters step, int f, int index)
	{
		float value = 0f;
		if (f == 0)
		{
			for (int i = 0; i < step.S1ChAddNum; i++)
			{
				if ((double)value < (double)Math.Abs(float.Parse(step.PulseConfigS1[i].Intensity)))
				{
					value = Math.Abs(float.Parse(step.PulseConfigS1[i].Intensity));
				}
			}
			if (step.addIncrementByRepS1 != 0)
			{
				double num = (double)(float)index * (double)step.autoincrementS1float + (double)value;
				if (num < 0.0)
				{
					GC.KeepAlive(this);
					return 0f;
				}
				return (float)num;
			}
			return value;
		}
		for (int j = 0; j < step.S2ChAddNum; j++)
		{
			if ((double)value < (double)Math.Abs(float.Parse(step.PulseConfigS2[j].Intensity)))
			{
				value = Math.Abs(float.Parse(step.PulseConfigS2[j].Intensity));
			}
		}
		if (step.addIncrementByRepS2 != 0)
		{
			double num2 = (double)(float)index * (double)step.autoincrementS2float + (double)value;
			if (num2 < 0.0)
			{
				GC.KeepAlive(this);
				return 0f;
			}
			return (float)num2;
		}
		return value;
	}

	/// <summary>
	/// Maps a click to a channel number 0–15 and stores it in selectCh and SelectOneCh, and in
	/// reader.selectch during replay, then redraws. A click on a gap, on an edge (the comparisons
	/// are strict) or outside every cell selects channel 0.
	/// </summary>
	private void panelRawData1_MouseClick(object sender, MouseEventArgs e)
	{
		contextMenuRaw?.Hide();
		int x = e.X;
		int y = e.Y;
		// Integer division happens before the float conversion, so the cell sizes are whole
		// pixels. The default grid is 8×2, and "A" switches to 4×4.
		float num = (panelRawData1.Width - 45) / 8;
		float num2 = (panelRawData1.Height - 15) / 2;
		int num3 = 0;
		if (UIType.Equals("A"))
		{
			num = (panelRawData1.Width - 25) / 4;
			num2 = (panelRawData1.Height - 25) / 4;
		}
		// num5 runs −35..40 in steps of 5, so there are 16 cells. The per-row offsets make each
		// row's first cell start at x = 5 with a 5-pixel gap after each cell. For example, cell 4
		// gets −15 + 20 = 5 and cell 12 gets 25 − 20 = 5.
		int num5 = -35;
		for (int num6 = 0; num5 < 45; num6++, num5 += 5)
		{
			float num4;
			float num7;
			// "C" lays the 16 cells out as two rows of 8; every other type uses four rows of 4.
			if (UIType.Equals("C"))
			{
				if (num6 < 8)
				{
					num4 = (float)((double)(float)num6 * (double)num + (float)(num5 + 40));
					num7 = 5f;
				}
				else
				{
					num4 = (float)((double)(float)(num6 - 8) * (double)num + (float)num5);
					num7 = num2 + 10f;
				}
			}
			else if (num6 >= 12)
			{
				num4 = (float)((double)(float)(num6 - 12) * (double)num + (float)(num5 - 20));
				num7 = (float)((double)num2 * 3.0 + 20.0);
			}
			else if (num6 >= 8)
			{
				num4 = (float)((double)(float)(num6 - 8) * (double)num + (float)num5);
				num7 = (float)((double)num2 * 2.0 + 15.0);
			}
			else if (num6 >= 4)
			{
				num4 = (float)((double)(float)(num6 - 4) * (double)num + (float)(num5 + 20));
				num7 = num2 + 10f;
			}
			else
			{
				num4 = (float)((double)(float)num6 * (double)num + (float)(num5 + 40));
				num7 = 5f;
			}
			if ((double)num4 < (double)x && (double)num4 + (double)num > (double)x && (double)num7 < (double)y && (double)num7 + (double)num2 > (double)y)
			{
				num3 = num6;
				break;
			}
		}
		selectCh = num3;
		string text = (SelectOneCh = num3.ToString());
		int selectch;
		// During replay, the channel is parsed back from its text and passed to the reader before
		// redrawing.
		if (ReplayMode != 0)
		{
			selectch = int.Parse(text);
			reader.selectch = selectch;
		}
		if (ReplayMode == 0)
		{
			if (acquisition.DrawFlag != 0)
			{
				sizechange = 1;
				DrawChart();
			}
			else
			{
				DrawWaku();
				DrawSelectChWaku();
				DrawSelectFreqChWaku();
			}
		}
		else if (reader.DrawInProgress != 0)
		{
			DrawChartLoad();
			sizechange = 1;
			DrawSelectCh();
			DrawFreqSelectCh();
		}
		else
		{
			DrawWaku();
			DrawSelectChWaku();
			DrawSelectFreqChWaku();
		}
	}

	/// <summary>
	/// Copies the window's on-screen pixels into a new bitmap through GetDC/BitBlt and places the
	/// bitmap on the clipboard. The bitmap's HDC must be released before the bitmap is handed on,
	/// and ReleaseDC must pair with GetDC.
	/// </summary>
	private void toolStripMenuItemCopyImage_Click(object sender, EventArgs e)
	{
		nint wND = panelFreqDodai.Handle.ToInt32();
		nint num = Module1.GetDC(wND);
		Bitmap bitmap = new Bitmap(panelFreqDodai.Width, panelFreqDodai.Height);
		using Graphics graphics = Graphics.FromImage(bitmap);
		nint num2 = graphics.GetHdc();
		Module1.BitBlt(num2, 0, 0, panelFreqDodai.Width, panelFreqDodai.Height, num, 0, 0, 13369376);
		graphics.ReleaseHdc(new IntPtr(num2));
		Module1.ReleaseDC(wND, num);
		Clipboard.SetDataObject(bitmap);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Does the same pixel copy as the frequency-panel handler, for panelRawDataUpDodai.
	/// </summary>
	private void toolStripMenuItemCopyImageRawData_Click(object sender, EventArgs e)
	{
		nint wND = panelRawDataUpDodai.Handle.ToInt32();
		nint num = Module1.GetDC(wND);
		Bitmap bitmap = new Bitmap(panelRawDataUpDodai.Width, panelRawDataUpDodai.Height);
		using Graphics graphics = Graphics.FromImage(bitmap);
		nint num2 = graphics.GetHdc();
		Module1.BitBlt(num2, 0, 0, panelRawDataUpDodai.Width, panelRawDataUpDodai.Height, num, 0, 0, 13369376);
		graphics.ReleaseHdc(new IntPtr(num2));
		Module1.ReleaseDC(wND, num);
		Clipboard.SetDataObject(bitmap);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Does the same pixel copy, for panelRawDataDodai.
	/// </summary>
	private void toolStripMenuItemCopyImage16_Click(object sender, EventArgs e)
	{
		nint wND = panelRawDataDodai.Handle.ToInt32();
		nint num = Module1.GetDC(wND);
		Bitmap bitmap = new Bitmap(panelRawDataDodai.Width, panelRawDataDodai.Height);
		using Graphics graphics = Graphics.FromImage(bitmap);
		nint num2 = graphics.GetHdc();
		Module1.BitBlt(num2, 0, 0, panelRawDataDodai.Width, panelRawDataDodai.Height, num, 0, 0, 13369376);
		graphics.ReleaseHdc(new IntPtr(num2));
		Module1.ReleaseDC(wND, num);
		Clipboard.SetDataObject(bitmap);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Toggles a replay channel button between BackColor1 (selected) and Gray (off); a button of
	/// any other colour is left unchanged.
	/// </summary>
	private void buttonChrep_Click(object sender, EventArgs e)
	{
		if (((Control)sender).BackColor == BackColor1)
		{
			((Control)sender).BackColor = Color.Gray;
		}
		else if (((Control)sender).BackColor == Color.Gray)
		{
			((Control)sender).BackColor = BackColor1;
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Stores ACary1 and greys every button whose entry is 0; every other button that is not
	/// already grey is set to BackColor1. A nonzero entry therefore never re-enables a grey button.
	/// ACary1 needs at least 16 entries.
	/// </summary>
	public void ChSelector(byte[] ACary1)
	{
		ACaryrep = ACary1;
		int num = 0;
		do
		{
			if (ACaryrep[num] == 0)
			{
				((Control)buttonsrep[num]).BackColor = Color.Gray;
			}
			if (((Control)buttonsrep[num]).BackColor != Color.Gray)
			{
				((Control)buttonsrep[num]).BackColor = BackColor1;
			}
			num++;
		}
		while (num < 16);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Rebuilds ACSelectaryrep from the button colours: 1 where a button shows BackColor1, 0
	/// otherwise.
	/// </summary>
	public void GetSelectCh()
	{
		int num = 0;
		do
		{
			ACSelectaryrep[num] = 0;
			num++;
		}
		while (num < 16);
		int num2 = 0;
		do
		{
			if (((Control)buttonsrep[num2]).BackColor == BackColor1)
			{
				ACSelectaryrep[num2] = 1;
			}
			num2++;
		}
		while (num2 < 16);
	}

	/// <summary>
	/// Fills the four 16-button arrays in channel order, so index n is channel n + 1, then resets
	/// the three stimulus groups to BackColor1.
	/// </summary>
	public void SetButtonGroup()
	{
		buttonsrep[0] = buttonCh1rep;
		buttonsrep[1] = buttonCh2rep;
		buttonsrep[2] = buttonCh3rep;
		buttonsrep[3] = buttonCh4rep;
		buttonsrep[4] = buttonCh5rep;
		buttonsrep[5] = buttonCh6rep;
		buttonsrep[6] = buttonCh7rep;
		buttonsrep[7] = buttonCh8rep;
		buttonsrep[8] = buttonCh9rep;
		buttonsrep[9] = buttonCh10rep;
		buttonsrep[10] = buttonCh11rep;
		buttonsrep[11] = buttonCh12rep;
		buttonsrep[12] = buttonCh13rep;
		buttonsrep[13] = buttonCh14rep;
		buttonsrep[14] = buttonCh15rep;
		buttonsrep[15] = buttonCh16rep;
		buttonsstep1[0] = buttonCh1step1;
		buttonsstep1[1] = buttonCh2step1;
		buttonsstep1[2] = buttonCh3step1;
		buttonsstep1[3] = buttonCh4step1;
		buttonsstep1[4] = buttonCh5step1;
		buttonsstep1[5] = buttonCh6step1;
		buttonsstep1[6] = buttonCh7step1;
		buttonsstep1[7] = buttonCh8step1;
		buttonsstep1[8] = buttonCh9step1;
		buttonsstep1[9] = buttonCh10step1;
		buttonsstep1[10] = buttonCh11step1;
		buttonsstep1[11] = buttonCh12step1;
		buttonsstep1[12] = buttonCh13step1;
		buttonsstep1[13] = buttonCh14step1;
		buttonsstep1[14] = buttonCh15step1;
		buttonsstep1[15] = buttonCh16step1;
		buttonsstep2[0] = buttonCh1step2;
		buttonsstep2[1] = buttonCh2step2;
		buttonsstep2[2] = buttonCh3step2;
		buttonsstep2[3] = buttonCh4step2;
		buttonsstep2[4] = buttonCh5step2;
		buttonsstep2[5] = buttonCh6step2;
		buttonsstep2[6] = buttonCh7step2;
		buttonsstep2[7] = buttonCh8step2;
		buttonsstep2[8] = buttonCh9step2;
		buttonsstep2[9] = buttonCh10step2;
		buttonsstep2[10] = buttonCh11step2;
		buttonsstep2[11] = buttonCh12step2;
		buttonsstep2[12] = buttonCh13step2;
		buttonsstep2[13] = buttonCh14step2;
		buttonsstep2[14] = buttonCh15step2;
		buttonsstep2[15] = buttonCh16step2;
		buttonsstepMNL[0] = buttonCh1stepMNL;
		buttonsstepMNL[1] = buttonCh2stepMNL;
		buttonsstepMNL[2] = buttonCh3stepMNL;
		buttonsstepMNL[3] = buttonCh4stepMNL;
		buttonsstepMNL[4] = buttonCh5stepMNL;
		buttonsstepMNL[5] = buttonCh6stepMNL;
		buttonsstepMNL[6] = buttonCh7stepMNL;
		buttonsstepMNL[7] = buttonCh8stepMNL;
		buttonsstepMNL[8] = buttonCh9stepMNL;
		buttonsstepMNL[9] = buttonCh10stepMNL;
		buttonsstepMNL[10] = buttonCh11stepMNL;
		buttonsstepMNL[11] = buttonCh12stepMNL;
		buttonsstepMNL[12] = buttonCh13stepMNL;
		buttonsstepMNL[13] = buttonCh14stepMNL;
		buttonsstepMNL[14] = buttonCh15stepMNL;
		buttonsstepMNL[15] = buttonCh16stepMNL;
		int i = 0;
		for (int num = 16; i < num; i++)
		{
			((Control)buttonsstep1[i]).BackColor = BackColor1;
		}
		int j = 0;
		for (int num2 = 16; j < num2; j++)
		{
			((Control)buttonsstep2[j]).BackColor = BackColor1;
		}
		int k = 0;
		for (int num3 = 16; k < num3; k++)
		{
			((Control)buttonsstepMNL[k]).BackColor = BackColor1;
		}
	}

	/// <summary>
	/// Keeps at most one red button in the group. Clicking the red button clears them all; clicking
	/// any other clears the rest and marks it red. The button text is a 1-based channel number, and
	/// the combo chooses whether S1Ch or S2Ch is set. Choosing the current channel again sets −1,
	/// meaning none.
	/// </summary>
	private void buttonChstep1_Click(object sender, EventArgs e)
	{
		if (((Control)sender).BackColor == Color.Red)
		{
			for (int i = 0; i <= 15; i++)
			{
				((Control)buttonsstep1[i]).BackColor = BackColor1;
			}
		}
		else
		{
			for (int j = 0; j <= 15; j++)
			{
				((Control)buttonsstep1[j]).BackColor = BackColor1;
			}
			((Control)sender).BackColor = Color.Red;
		}
		int num = int.Parse(((Control)sender).Text) - 1;
		if (comboStep1F.Text.Equals("S1"))
		{
			if (num == Step1PP.S1Ch)
			{
				Step1PP.S1Ch = -1;
			}
			else
			{
				Step1PP.S1Ch = num;
			}
		}
		else if (num == Step1PP.S2Ch)
		{
			Step1PP.S2Ch = -1;
		}
		else
		{
			Step1PP.S2Ch = num;
		}
	}

	/// <summary>
	/// Repaints the group so that only the button whose text equals ch + 1 is red; a ch of −1
	/// leaves none red.
	/// </summary>
	private void colorStimChStep1(int ch)
	{
		int i = 0;
		for (int num = 16; i < num; i++)
		{
			((Control)buttonsstep1[i]).BackColor = BackColor1;
		}
		int j = 0;
		for (int num2 = 16; j < num2; j++)
		{
			if (int.Parse(((Control)buttonsstep1[j]).Text) - 1 == ch)
			{
				((Control)buttonsstep1[j]).BackColor = Color.Red;
			}
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Uses the same single-selection and −1 toggle rules as the step-1 handler, applied to Step2PP
	/// and comboStep2F.
	/// </summary>
	private void buttonChstep2_Click(object sender, EventArgs e)
	{
		if (((Control)sender).BackColor == Color.Red)
		{
			for (int i = 0; i <= 15; i++)
			{
				((Control)buttonsstep2[i]).BackColor = BackColor1;
			}
		}
		else
		{
			for (int j = 0; j <= 15; j++)
			{
				((Control)buttonsstep2[j]).BackColor = BackColor1;
			}
			((Control)sender).BackColor = Color.Red;
		}
		int num = int.Parse(((Control)sender).Text) - 1;
		if (comboStep2F.Text.Equals("S1"))
		{
			if (num == Step2PP.S1Ch)
			{
				Step2PP.S1Ch = -1;
			}
			else
			{
				Step2PP.S1Ch = num;
			}
		}
		else if (num == Step2PP.S2Ch)
		{
			Step2PP.S2Ch = -1;
		}
		else
		{
			Step2PP.S2Ch = num;
		}
	}

	/// <summary>
	/// Uses the same repaint rule as colorStimChStep1, for the step-2 buttons.
	/// </summary>
	private void colorStimChStep2(int ch)
	{
		int i = 0;
		for (int num = 16; i < num; i++)
		{
			((Control)buttonsstep2[i]).BackColor = BackColor1;
		}
		int j = 0;
		for (int num2 = 16; j < num2; j++)
		{
			if (int.Parse(((Control)buttonsstep2[j]).Text) - 1 == ch)
			{
				((Control)buttonsstep2[j]).BackColor = Color.Red;
			}
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Uses the same single-selection and −1 toggle rules, applied to StepMPP and comboMNL.
	/// </summary>
	private void buttonChstepMNL_Click(object sender, EventArgs e)
	{
		if (((Control)sender).BackColor == Color.Red)
		{
			for (int i = 0; i <= 15; i++)
			{
				((Control)buttonsstepMNL[i]).BackColor = BackColor1;
			}
		}
		else
		{
			for (int j = 0; j <= 15; j++)
			{
				((Control)buttonsstepMNL[j]).BackColor = BackColor1;
			}
			((Control)sender).BackColor = Color.Red;
		}
		int num = int.Parse(((Control)sender).Text) - 1;
		if (comboMNL.Text.Equals("S1"))
		{
			if (num == StepMPP.S1Ch)
			{
				StepMPP.S1Ch = -1;
			}
			else
			{
				StepMPP.S1Ch = num;
			}
		}
		else if (num == StepMPP.S2Ch)
		{
			StepMPP.S2Ch = -1;
		}
		else
		{
			StepMPP.S2Ch = num;
		}
	}

	/// <summary>
	/// Uses the same repaint rule, for the MNL buttons.
	/// </summary>
	private void colorStimChMNL(int ch)
	{
		int i = 0;
		for (int num = 16; i < num; i++)
		{
			((Control)buttonsstepMNL[i]).BackColor = BackColor1;
		}
		int j = 0;
		for (int num2 = 16; j < num2; j++)
		{
			if (int.Parse(((Control)buttonsstepMNL[j]).Text) - 1 == ch)
			{
				((Control)buttonsstepMNL[j]).BackColor = Color.Red;
			}
		}
		GC.KeepAlive(this);
	}

	private void comboStepMNL_SelectedIndexChanged(object sender, EventArgs e)
	{
		comboStepMNLChange();
		setAutoIncTextStepMNL();
	}

	/// <summary>
	/// Shows the channel and unit count for whichever output the combo selects; 0 means S1 and 1
	/// means S2, as with f in getMaxIntensity.
	/// </summary>
	private void comboStepMNLChange()
	{
		if (comboMNL.Text.Equals("S1"))
		{
			colorStimChMNL(StepMPP.S1Ch);
			MNLSetUnitNumber(StepMPP.S1ChAddNum, 0);
		}
		else
		{
			colorStimChMNL(StepMPP.S2Ch);
			MNLSetUnitNumber(StepMPP.S2ChAddNum, 1);
		}
	}

	private void tabStim_SelectedIndexChanged_1(object sender, EventArgs e)
	{
		// The frame is redrawn only when StopTyuu is set, no acquisition drawing is in progress
		// and replay is off.
		if (StopTyuu != 0 && acquisition.DrawFlag == 0 && ReplayMode == 0)
		{
			DrawWaku();
		}
		setByRepColorStep2();
		Stimautoscale();
	}

	/// <summary>
	/// Converts hours, minutes and decimal seconds to milliseconds as (h·3600 + m·60 + s)·1000. For
	/// example, 1 h 2 min 3.5 s gives 3 723 500. int.Parse throws if the hour or minute text is not
	/// a whole number.
	/// </summary>
	private float getgoukeiTraceTime()
	{
		float num = int.Parse(comboBoxHours.Text);
		float num2 = int.Parse(comboBoxMin.Text);
		float result = (float)(((float)double.Parse(comboBoxSec.Text) + (num * 60.0 * 60.0 + num2 * 60.0)) * 1000.0);
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Performs the same conversion using the In combo boxes.
	/// </summary>
	private float getgoukeiTraceTimeIn()
	{
		float num = int.Parse(comboBoxInHours.Text);
		float num2 = int.Parse(comboBoxInMin.Text);
		float num3 = float.Parse(comboBoxInSec.Text);
		GC.KeepAlive(this);
		return (float)((num * 60.0 * 60.0 + num2 * 60.0 + num3) * 1000.0);
	}
}
