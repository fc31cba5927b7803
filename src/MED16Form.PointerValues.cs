/*
 * Part of the main form that turns the data behind the plot panel into text. It copies the current
 * plot's series to the clipboard and, as the mouse moves over the panel, finds the plotted point
 * under the cursor and shows its value in a floating pointer window. Both paths branch the same
 * way: on Mode (1 the EP amplitude series, 0 spike rate, anything else interspike intervals) and
 * on ReplayMode (non-zero reads from reader, zero from acquisition). The hit-test helpers rebuild
 * the plot's value-to-pixel mapping from panelFreq's size, stored y limits and the x limit text
 * boxes, writing the x limits back into form fields as they go. The three parse helpers normalise
 * axis text, falling back to a fixed default.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace MelleVik
{
	public partial class MED16Form : Form
	{
		/// <summary>
		/// Parses the y-minimum text with the current culture and returns it re-formatted, so
		/// "-0.50" comes back as "-0.5"; any text that fails to parse, including null or empty,
		/// yields the default -0.5 instead of throwing.
		/// </summary>
		private string getDoubleChecktextBoxRawYMin(string st)
		{
			double num = -0.5;
			try
			{
				num = double.Parse(st);
			}
			catch (Exception)
			{
				num = -0.5;
			}
			string result = num.ToString();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Same pattern with a default of 10: "abc" returns "10" and "12.0" returns "12".
		/// </summary>
		private string getDoubleChecktextBoxFreqYMax(string st)
		{
			double num = 10.0;
			try
			{
				num = double.Parse(st);
			}
			catch (Exception)
			{
				num = 10.0;
			}
			string result = num.ToString();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Same pattern with a default of 0, so unparsable text gives back "0".
		/// </summary>
		private string getDoubleChecktextBoxFreqYMin(string st)
		{
			double num = 0.0;
			try
			{
				num = double.Parse(st);
			}
			catch (Exception)
			{
				num = 0.0;
			}
			string result = num.ToString();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Builds tab-separated text, header row first, for whichever series the plot shows, and
		/// puts it on the clipboard, replacing what was there. Each branch reads its arrays from
		/// reader for replay or from acquisition for live recording, and uses the channel index
		/// belonging to that same source.
		/// </summary>
		private void toolStripMenuItemCopyData_Click(object sender, EventArgs e)
		{
			int num = Mode;
			if (num == 1)
			{
				// Replay amplitudes are raw values times EpYScale times the reader's
				// conversionFactor; the header unit switches to mV only when EpYUnit is exactly
				// "mV".
				if (ReplayMode != 0)
				{
					string text = "\n";
					string text2 = "Amplitude (uV)";
					string text3 = "time (ms)" + "\t" + text2 + text;
					if (EpYUnit.Equals("mV"))
					{
						text = "\n";
						text2 = "Amplitude (mV)";
						text3 = "time (ms)" + "\t" + text2 + text;
					}
					int num2 = hyouziStep;
					// hyouziStep of -1 means all steps: records repeat in cycles of StepMax, and
					// only the first two steps of each cycle are copied, side by side in one row.
					if (num2 == -1)
					{
						num2 = reader.StepMax;
						if (num2 > 1)
						{
							text = "\n";
							text2 = "Amplitude (uV)_step2";
							string text4 = "\t";
							string text5 = "time (ms)_step2";
							string text6 = "Amplitude (uV)";
							// With more than one step the header gets a second time/amplitude pair
							// for step 2; the mV variant below reuses text3 as scratch before
							// rebuilding the whole header.
							text3 = "time (ms)" + text4 + text6 + text4 + text5 + text4 + text2 + text;
							if (EpYUnit.Equals("mV"))
							{
								text6 = "\n";
								text5 = "Amplitude (mV)_step2";
								text4 = "\t";
								text3 = "time (ms)_step2";
								text2 = "Amplitude (mV)";
								text3 = "time (ms)" + text4 + text2 + text4 + text3 + text4 + text5 + text6;
							}
						}
						// Example with StepMax 3: records 0 and 1 fill a row, record 2 is skipped,
						// records 3 and 4 form the next row. When StepMax is 0 every record counts
						// as the first step.
						for (int i = 0; i < reader.EpIndex; i++)
						{
							int num3 = 0;
							if (num2 != 0)
							{
								num3 = i % num2;
							}
							if (0 == num3)
							{
								double num4 = (double)reader.EPAmpData[reader.selectch][i] * (double)EpYScale * (double)reader.conversionFactor;
								double num5 = reader.OffsetAry[i];
								string text7 = "\t";
								// A first-step pair is written without a line break; the
								// second-step pair below completes the row, or, with a single
								// step, the newline in the else branch does.
								text3 = text3 + num5.ToString() + text7 + num4.ToString();
							}
							if (num2 > 1)
							{
								if (1 == num3)
								{
									string text8 = "\n";
									double num6 = (double)reader.EPAmpData[reader.selectch][i] * (double)EpYScale * (double)reader.conversionFactor;
									double num7 = reader.OffsetAry[i];
									string text9 = "\t";
									string text10 = "\t";
									text3 = text3 + text10 + num7.ToString() + text9 + num6.ToString() + text8;
								}
							}
							else
							{
								// Only reached when there is at most one step, where every
								// remainder is 0, so each record becomes its own row.
								text3 += "\n";
							}
						}
						// If the records end on a first-step record with no partner, the last row
						// has no trailing newline.
						Clipboard.SetText(text3);
					}
					else
					{
						// A specific step is clamped to StepMax, then compared with each record's
						// 1-based step number within its cycle.
						int stepMax = reader.StepMax;
						num2 = ((num2 <= stepMax) ? num2 : stepMax);
						for (int j = 0; j < reader.EpIndex; j++)
						{
							// Step number is (j + 1) % stepMax with a remainder of 0 mapped to
							// stepMax; for stepMax 3, j = 0, 1, 2, 3 give 1, 2, 3, 1. With stepMax
							// 0 every record gets 0, so all are copied when the clamped step is 0
							// and none when it is negative.
							int num8 = stepMax;
							if (stepMax != 0 && (j + 1) % stepMax != 0)
							{
								num8 = (j + 1) % stepMax;
							}
							if (num2 == num8)
							{
								double num9 = reader.EPAmpData[reader.selectch][j] * (double)EpYScale * (double)reader.conversionFactor;
								double num10 = reader.OffsetAry[j];
								string text11 = "\n";
								string text12 = "\t";
								text3 = text3 + num10.ToString() + text12 + num9.ToString() + text11;
							}
						}
						Clipboard.SetText(text3);
					}
				}
				else
				{
					// Live recording mirrors the replay branch, but the step count comes from
					// timer.getMaxStepNum(), times come from epKeikaTime, and amplitudes are
					// divided by acquisition.shortRate instead of multiplied by a conversion
					// factor.
					string text13 = "\n";
					string text14 = "Amplitude (uV)";
					string text15 = "time (ms)" + "\t" + text14 + text13;
					if (EpYUnit.Equals("mV"))
					{
						text13 = "\n";
						text14 = "Amplitude (mV)";
						text15 = "time (ms)" + "\t" + text14 + text13;
					}
					int num11 = hyouziStep;
					if (num11 == -1)
					{
						num11 = timer.getMaxStepNum();
						if (num11 > 1)
						{
							text13 = "\n";
							text14 = "Amplitude (uV)_step2";
							string text16 = "\t";
							string text17 = "time (ms)_step2";
							string text18 = "Amplitude (uV)";
							text15 = "time (ms)" + text16 + text18 + text16 + text17 + text16 + text14 + text13;
							if (EpYUnit.Equals("mV"))
							{
								text13 = "\n";
								text14 = "Amplitude (mV)_step2";
								text16 = "\t";
								text15 = "time (ms)_step2";
								text18 = "Amplitude (mV)";
								text15 = "time (ms)" + text16 + text18 + text16 + text15 + text16 + text14 + text13;
							}
						}
						for (int k = 0; k < acquisition.EpIndex; k++)
						{
							int num12 = 0;
							if (num11 != 0)
							{
								num12 = k % num11;
							}
							if (0 == num12)
							{
								double num13 = (double)acquisition.EPAmpData[selectCh][k] * (double)EpYScale / (double)acquisition.shortRate;
								double num14 = acquisition.epKeikaTime[k];
								string text19 = "\t";
								text15 = text15 + num14.ToString() + text19 + num13.ToString();
							}
							if (num11 > 1)
							{
								if (1 == num12)
								{
									string text20 = "\n";
									double num15 = (double)acquisition.EPAmpData[selectCh][k] * (double)EpYScale / (double)acquisition.shortRate;
									double num16 = acquisition.epKeikaTime[k];
									string text21 = "\t";
									string text22 = "\t";
									text15 = text15 + text22 + num16.ToString() + text21 + num15.ToString() + text20;
								}
							}
							else
							{
								text15 += "\n";
							}
						}
						Clipboard.SetText(text15);
					}
					else
					{
						int maxStepNum = timer.getMaxStepNum();
						num11 = ((num11 <= maxStepNum) ? num11 : maxStepNum);
						for (int l = 0; l < acquisition.EpIndex; l++)
						{
							int num17 = maxStepNum;
							if (maxStepNum != 0 && (l + 1) % maxStepNum != 0)
							{
								num17 = (l + 1) % maxStepNum;
							}
							if (num11 == num17)
							{
								double num18 = (double)acquisition.EPAmpData[selectCh][l] * (double)EpYScale / (double)acquisition.shortRate;
								double num19 = acquisition.epKeikaTime[l];
								string text23 = "\n";
								string text24 = "\t";
								text15 = text15 + num19.ToString() + text24 + num18.ToString() + text23;
							}
						}
						Clipboard.SetText(text15);
					}
				}
			}
			else if (num == 0)
			{
				// Spike-rate rows pair each spikeTime entry with the value stored for the selected
				// channel at the same index, up to spikeIndex.
				if (ReplayMode != 0)
				{
					string text25 = "\n";
					string text26 = "Spikes per Second";
					string text27 = "time (ms)" + "\t" + text26 + text25;
					for (int m = 0; m < reader.spikeIndex; m++)
					{
						short num20 = reader.SpikeData[reader.selectch][m];
						double num21 = reader.spikeTime[m];
						string text28 = "\n";
						string text29 = "\t";
						text27 = text27 + num21.ToString() + text29 + num20.ToString() + text28;
					}
					Clipboard.SetText(text27);
				}
				else
				{
					string text30 = "\n";
					string text31 = "Spikes per Second";
					string text32 = "time (ms)" + "\t" + text31 + text30;
					for (int n = 0; n < acquisition.spikeIndex; n++)
					{
						short num22 = acquisition.SpikeData[selectCh][n];
						double num23 = acquisition.spikeTime[n];
						string text33 = "\n";
						string text34 = "\t";
						text32 = text32 + num23.ToString() + text34 + num22.ToString() + text33;
					}
					Clipboard.SetText(text32);
				}
			}
			else if (ReplayMode != 0)
			{
				string text35 = "\n";
				string text36 = "ISI (ms)";
				string text37 = "time (ms)" + "\t" + text36 + text35;
				for (int num24 = 1; num24 < reader.spikeCount[reader.selectch]; num24++)
				{
					int[] array = reader.TimeStampData[reader.selectch];
					float num25 = (array[num24] - array[num24 - 1]) * 0.05f;
					float num26 = reader.TimeStampData[reader.selectch][num24] * 0.05f;
					string text38 = "\n";
					string text39 = "\t";
					text37 = text37 + num26.ToString() + text39 + num25.ToString() + text38;
				}
				Clipboard.SetText(text37);
			}
			else
			{
				// Same as the replay branch, from the live acquisition's stamps and count for
				// selectCh.
				string text40 = "\n";
				string text41 = "ISI (ms)";
				string text42 = "time (ms)" + "\t" + text41 + text40;
				for (int num27 = 1; num27 < acquisition.spikeCount[selectCh]; num27++)
				{
					int[] array2 = acquisition.TimeStampData[selectCh];
					float num28 = (array2[num27] - array2[num27 - 1]) * 0.05f;
					float num29 = acquisition.TimeStampData[selectCh][num27] * 0.05f;
					string text43 = "\n";
					string text44 = "\t";
					text42 = text42 + num29.ToString() + text44 + num28.ToString() + text43;
				}
				Clipboard.SetText(text42);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Keeps the floating pointer window beside the mouse and shows or hides it depending on
		/// whether a plotted point lies under the cursor. Its position adds the form's position,
		/// panelFreqDodai's offset and the YohakuYRaw/yokoidouRaw and YohakuTRaw/tateidouRaw terms
		/// to the mouse point, 60 pixels up. It is resized to its label plus 10 by 5 pixels on
		/// every move, even while hidden.
		/// </summary>
		private void panelFreq_MouseMove(object sender, MouseEventArgs e)
		{
			int num = panelFreqDodai.Left;
			double num2 = (float)(base.Left + num);
			double num3 = YohakuYRaw + num2 + (double)yokoidouRaw;
			num = (int)((float)e.X + num3);
			pointerinfo.Left = num;
			num = panelFreqDodai.Top;
			double num4 = (float)(base.Top + num);
			double num5 = YohakuTRaw + num4 + (double)tateidouRaw;
			num = (int)((float)e.Y + num5 - 60.0);
			pointerinfo.Top = num;
			num = pointerinfo.getLabelSizeWidth() + 10;
			pointerinfo.Width = num;
			num = pointerinfo.getLabelSizeHeight() + 5;
			pointerinfo.Height = num;
			// Each mode and source pair calls its own hit-test only while that source's DrawInProgress/DrawFlag
			// is non-zero; a result starting with -1 means no point was hit. The showing flag
			// keeps Show and Hide from being called again on every move when the state has not
			// changed.
			int num6 = Mode;
			if (num6 == 1)
			{
				if (ReplayMode != 0)
				{
					if (reader.DrawInProgress != 0)
					{
						float[] readEPZahyou = getReadEPZahyou(e.X, e.Y);
						if (readEPZahyou[0] == -1f)
						{
							if (pointerinfo.showing == 1)
							{
								pointerinfo.Hide();
								pointerinfo.showing = 0;
							}
						}
						else
						{
							if (pointerinfo.showing == 0)
							{
								pointerinfo.Show();
								pointerinfo.showing = 1;
							}
							// Replay EP values use setLabelText while live EP values use
							// setLabelTextStim; spike-rate and ISI values below all use
							// setLabelTextSpike.
							pointerinfo.setLabelText(readEPZahyou);
						}
					}
				}
				else if (acquisition.DrawFlag != 0)
				{
					float[] recEPZahyou = getRecEPZahyou(e.X, e.Y);
					if (recEPZahyou[0] == -1f)
					{
						if (pointerinfo.showing == 1)
						{
							pointerinfo.Hide();
							pointerinfo.showing = 0;
						}
					}
					else
					{
						if (pointerinfo.showing == 0)
						{
							pointerinfo.Show();
							pointerinfo.showing = 1;
						}
						pointerinfo.setLabelTextStim(recEPZahyou);
					}
				}
			}
			else if (num6 == 0)
			{
				if (ReplayMode != 0)
				{
					if (reader.DrawInProgress != 0)
					{
						float[] readFreqSpikeZahyou = getReadFreqSpikeZahyou(e.X, e.Y);
						if (readFreqSpikeZahyou[0] == -1f)
						{
							if (pointerinfo.showing == 1)
							{
								pointerinfo.Hide();
								pointerinfo.showing = 0;
							}
						}
						else
						{
							if (pointerinfo.showing == 0)
							{
								pointerinfo.Show();
								pointerinfo.showing = 1;
							}
							pointerinfo.setLabelTextSpike(readFreqSpikeZahyou);
						}
					}
				}
				else if (acquisition.DrawFlag != 0)
				{
					float[] recFreqSpikeZahyou = getRecFreqSpikeZahyou(e.X, e.Y);
					if (recFreqSpikeZahyou[0] == -1f)
					{
						if (pointerinfo.showing == 1)
						{
							pointerinfo.Hide();
							pointerinfo.showing = 0;
						}
					}
					else
					{
						if (pointerinfo.showing == 0)
						{
							pointerinfo.Show();
							pointerinfo.showing = 1;
						}
						pointerinfo.setLabelTextSpike(recFreqSpikeZahyou);
					}
				}
			}
			else if (ReplayMode != 0)
			{
				if (reader.DrawInProgress != 0)
				{
					float[] readISIZahyou = getReadISIZahyou(e.X, e.Y);
					if (readISIZahyou[0] == -1f)
					{
						if (pointerinfo.showing == 1)
						{
							pointerinfo.Hide();
							pointerinfo.showing = 0;
						}
					}
					else
					{
						if (pointerinfo.showing == 0)
						{
							pointerinfo.Show();
							pointerinfo.showing = 1;
						}
						pointerinfo.setLabelTextSpike(readISIZahyou);
					}
				}
			}
			else if (acquisition.DrawFlag != 0)
			{
				float[] recISIZahyou = getRecISIZahyou(e.X, e.Y);
				if (recISIZahyou[0] == -1f)
				{
					if (pointerinfo.showing == 1)
					{
						pointerinfo.Hide();
						pointerinfo.showing = 0;
					}
				}
				else
				{
					if (pointerinfo.showing == 0)
					{
						pointerinfo.Show();
						pointerinfo.showing = 1;
					}
					pointerinfo.setLabelTextSpike(recISIZahyou);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the first spike-rate point, in index order, whose plotted position lies within
		/// Rf pixels of the mouse on both axes, edges included. The result is its time divided by
		/// 1000 and rounded to one decimal, plus its value, or {-1, -1} when no point is near. Runs
		/// on every mouse move, scanning all spikeIndex entries.
		/// </summary>
		private float[] getReadFreqSpikeZahyou(int xMP, int yMP)
		{
			float width = panelFreq.Width;
			float num = (float)panelFreq.Height;
			float num2 = freqyMin;
			float num3 = freqyMax;
			// Pixels per y unit, and num5 is the y pixel of value 0, since screen y grows
			// downward: height 200 with limits 0..10 gives 20 px per unit and baseline 200, so a
			// value of 5 lands at y 100.
			float num4 = (float)((double)num / ((double)num3 - (double)num2));
			float num5 = (float)((double)num4 * (double)num3);
			// The x limits are the text box values times EpXScale, and are stored into freqxMin
			// and freqxMax as a side effect of hit-testing.
			double num6 = checkText(textBoxFreqXMin.Text);
			double num7 = (float)EpXScale * num6;
			double num8 = checkText(textBoxFreqXMax.Text);
			double num9 = (float)EpXScale * num8;
			freqxMin = (float)num7;
			freqxMax = (float)num9;
			// Pixels per x unit: width 500 over 0..1000 gives 0.5, so time 400 sits at x 200.
			float num10 = (float)((double)width / (double)(float)(num9 - num7));
			FileReader fileReader = reader;
			int selectch = fileReader.selectch;
			int spikeIndex = (int)fileReader.spikeIndex;
			double[] spikeTime = fileReader.spikeTime;
			for (int num11 = 0; num11 < spikeIndex; num11++)
			{
				double num12 = spikeTime[num11];
				// Only points inside the x limits are tested; the inclusive comparisons mean the
				// limits themselves count.
				if (num12 >= num7 && num12 <= num9)
				{
					float num13 = (float)((num12 - num7) * (double)num10);
					float num14 = (float)((double)num5 + 0.0 - (double)fileReader.SpikeData[selectch][num11] * (double)num4);
					int rf = Rf;
					int num15 = -rf;
					if ((double)(float)(num15 + xMP) <= (double)num13 && (double)(float)(rf + xMP) >= (double)num13 && (double)(float)(num15 + yMP) <= (double)num14 && (double)(float)(rf + yMP) >= (double)num14)
					{
						float num16 = (float)Math.Round((double)(float)(spikeTime[num11] / 1000.0), 1);
						float[] obj = new float[2] { num16, 0f };
						FileReader fileReader2 = reader;
						obj[1] = fileReader2.SpikeData[fileReader2.selectch][num11];
						return obj;
					}
				}
			}
			return new float[2] { -1f, -1f };
		}

		/// <summary>
		/// Live counterpart of getReadFreqSpikeZahyou with the same scaling and hit rule, reading
		/// acquisition's spike arrays for the form's selectCh.
		/// </summary>
		private float[] getRecFreqSpikeZahyou(int xMP, int yMP)
		{
			float num = panelFreq.Width;
			float num2 = panelFreq.Height;
			float num3 = freqyMin;
			float num4 = freqyMax;
			float num5 = (float)((double)num2 / ((double)num4 - (double)num3));
			float num6 = (float)((double)num5 * (double)num4);
			double num7 = checkText(textBoxFreqXMin.Text);
			double num8 = (float)EpXScale * num7;
			double num9 = checkText(textBoxFreqXMax.Text);
			double num10 = (float)EpXScale * num9;
			freqxMin = (float)num8;
			freqxMax = (float)num10;
			float num11 = (float)((double)num / (double)(float)(num10 - num8));
			int num12 = selectCh;
			AcquisitionNI acquisitionNI = acquisition;
			int spikeIndex = (int)acquisitionNI.spikeIndex;
			double[] spikeTime = acquisitionNI.spikeTime;
			for (int num13 = 0; num13 < spikeIndex; num13++)
			{
				double num14 = spikeTime[num13];
				if (num14 >= num8 && num14 <= num10)
				{
					float num15 = (float)((num14 - num8) * (double)num11);
					float num16 = (float)((double)num6 + 0.0 - (double)acquisitionNI.SpikeData[num12][num13] * (double)num5);
					int rf = Rf;
					int num17 = -rf;
					if ((double)(float)(num17 + xMP) <= (double)num15 && (double)(float)(rf + xMP) >= (double)num15 && (double)(float)(num17 + yMP) <= (double)num16 && (double)(float)(rf + yMP) >= (double)num16)
					{
						float num18 = (float)Math.Round((double)(float)(spikeTime[num13] / 1000.0), 1);
						float[] array = new float[2] { num18, 0f };
						float[] obj = array;
						AcquisitionNI acquisitionNI2 = acquisition;
						obj[1] = acquisitionNI2.SpikeData[selectCh][num13];
						return array;
					}
				}
			}
			return new float[2] { -1f, -1f };
		}

		/// <summary>
		/// Hit-tests the live ISI plot. A point's x is its time stamp times 0.05, and its y is the
		/// gap to the previous stamp times 0.05, placed with isiyMin and isiyMax the way the
		/// spike-rate plot uses its limits. The x limits go into isixMin and isixMax. Any
		/// exception, such as an index outside the stamp arrays, is written to the console and
		/// treated as no hit.
		/// </summary>
		private float[] getRecISIZahyou(int xMP, int yMP)
		{
			try
			{
				float width = panelFreq.Width;
				float height = panelFreq.Height;
				float num = isiyMin;
				float num2 = isiyMax;
				float num3 = (float)(height / ((double)num2 - (double)num));
				float num6 = (float)((double)num3 * (double)num2);
				double num7 = checkText(textBoxFreqXMin.Text);
				double num8 = (float)EpXScale * num7;
				double num9 = checkText(textBoxFreqXMax.Text);
				double num10 = (float)EpXScale * num9;
				int num11 = (int)(num10 - num8);
				this.isixMin = (float)num8;
				this.isixMax = (float)num10;
				float num13 = (float)((double)width / (double)(float)num11);
				int selectCh = this.selectCh;
				// Starts at the second spike because the first has no earlier stamp to form an
				// interval with.
				for (int i = 1; i < this.acquisition.spikeCount[selectCh]; i++)
				{
					int[] array = this.acquisition.TimeStampData[selectCh];
					int num14 = array[i];
					// This constant is 0.05f widened to double, so positions use the same factor
					// as the copied ISI values.
					double num15 = (float)num14 * 0.05000000074505806;
					if (num15 >= num8 && num15 <= num10)
					{
						float num5 = (float)((num15 - num8) * (double)num13);
						int num16 = i - 1;
						float num4 = (float)((double)num6 + 0.0 - (float)(num14 - array[num16]) * 0.05000000074505806 * (double)num3);
						int rf = this.Rf;
						if ((double)((float)(xMP - rf)) <= (double)num5 && (double)((float)(rf + xMP)) >= (double)num5 && (double)((float)(yMP - rf)) <= (double)num4 && (double)((float)(rf + yMP)) >= (double)num4)
						{
							// The reported time is the scaled stamp divided by 1000 and rounded to
							// one decimal, taken from the same pair of stamps that placed the
							// point.
							float num17 = (float)Math.Round((double)(float)(num15 / 1000.0), 1);
							int[] timeStampData = this.acquisition.TimeStampData[selectCh];
							return new float[]
							{
								num17,
								(timeStampData[i] - timeStampData[num16]) * 0.05f
							};
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("error" + ex);
			}
			GC.KeepAlive(this);
			return new float[2] { -1f, -1f };
		}

		/// <summary>
		/// Replay counterpart of getRecISIZahyou, reading the reader's stamps and counts for its
		/// own selectch, with the same scaling, hit rule and exception handling.
		/// </summary>
		private float[] getReadISIZahyou(int xMP, int yMP)
		{
			try
			{
				float width = this.panelFreq.Width;
				float height = this.panelFreq.Height;
				float num = this.isiyMin;
				float num2 = this.isiyMax;
				float num3 = (float)(height / ((double)num2 - (double)num));
				float num6 = (float)((double)num3 * (double)num2);
				double num7 = this.checkText(this.textBoxFreqXMin.Text);
				double num8 = (float)this.EpXScale * num7;
				double num9 = this.checkText(this.textBoxFreqXMax.Text);
				double num10 = (float)this.EpXScale * num9;
				int num11 = (int)(num10 - num8);
				this.isixMin = (float)num8;
				this.isixMax = (float)num10;
				float num13 = (float)((double)width / (double)(float)num11);
				FileReader fileReader = this.reader;
				int selectch = fileReader.selectch;
				for (int i = 1; i < fileReader.spikeCount[selectch]; i++)
				{
					int[] timeStampData = fileReader.TimeStampData[selectch];
					int num14 = timeStampData[i];
					double num15 = (float)num14 * 0.05000000074505806;
					if (num15 >= num8 && num15 <= num10)
					{
						float num5 = (float)((num15 - num8) * (double)num13);
						int num16 = i - 1;
						float num4 = (float)((double)num6 + 0.0 - (float)(num14 - timeStampData[num16]) * 0.05000000074505806 * (double)num3);
						int rf = this.Rf;
						if ((double)((float)(xMP - rf)) <= (double)num5 && (double)((float)(rf + xMP)) >= (double)num5 && (double)((float)(yMP - rf)) <= (double)num4 && (double)((float)(rf + yMP)) >= (double)num4)
						{
							float num17 = (float)Math.Round((double)(float)(num15 / 1000.0), 1);
							int[] readerTimeStamps = this.reader.TimeStampData[selectch];
							return new float[]
							{
								num17,
								(readerTimeStamps[i] - readerTimeStamps[num16]) * 0.05f
							};
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("error" + ex);
			}
			GC.KeepAlive(this);
			return new float[2] { -1f, -1f };
		}

		/// <summary>
		/// Hit-tests the replayed EP amplitude plot, using epyMin and epyMax for the y scale and
		/// storing the x limits in epxMin and epxMax. Which records are tested follows the copy's
		/// step rules: with hyouziStep -1, the first two steps of each StepMax cycle; otherwise,
		/// only the clamped step.
		/// </summary>
		private float[] getReadEPZahyou(int xMP, int yMP)
		{
			float width = panelFreq.Width;
			float num = (float)panelFreq.Height;
			float num2 = epyMin;
			float num3 = epyMax;
			float num4 = (float)((double)num / ((double)num3 - (double)num2));
			float num5 = (float)((double)num4 * (double)num3);
			double num6 = checkText(textBoxFreqXMin.Text);
			double num8 = (float)EpXScale * num6;
			double num9 = checkText(textBoxFreqXMax.Text);
			// EpXScale is kept here so a hit's time can be divided back by it.
			int num7 = EpXScale;
			double num10 = (float)num7 * num9;
			epxMin = (float)num8;
			epxMax = (float)num10;
			float num11 = (float)((double)width / (double)(float)(num10 - num8));
			if (hyouziStep == -1)
			{
				FileReader fileReader = reader;
				int stepMax = fileReader.StepMax;
				int epIndex = fileReader.EpIndex;
				for (int num12 = 0; num12 < epIndex; num12++)
				{
					int num13 = 0;
					if (stepMax != 0)
					{
						num13 = num12 % stepMax;
					}
					if (0 == num13 || (stepMax > 1 && 1 == num13))
					{
						double num14 = fileReader.epKeikaTime[num12];
						if (num14 >= num8 && num14 <= num10)
						{
							float num15 = (float)((num14 - num8) * (double)num11);
							// The amplitude gets conversionFactor and EpYScale before the y scale,
							// the same product the hit returns as its value.
							float num16 = (float)((double)num5 + 0.0 - fileReader.EPAmpData[fileReader.selectch][num12] * (double)fileReader.conversionFactor * (double)num4 * (double)EpYScale);
							int rf = Rf;
							int num17 = -rf;
							if ((double)(float)(num17 + xMP) <= (double)num15 && (double)(float)(rf + xMP) >= (double)num15 && (double)(float)(num17 + yMP) <= (double)num16 && (double)(float)(rf + yMP) >= (double)num16)
							{
								// Reported time is epKeikaTime divided by EpXScale and rounded to
								// two decimals; with EpXScale 1000, a time of 1234 reports 1.23.
								float num21 = (float)Math.Round((double)(float)(fileReader.epKeikaTime[num12] / (double)num7), 2);
								float[] obj2 = new float[2] { num21, 0f };
								FileReader fileReader2 = reader;
								obj2[1] = (float)(fileReader2.EPAmpData[fileReader2.selectch][num12] * fileReader2.conversionFactor * (double)EpYScale);
								return obj2;
							}
						}
					}
				}
				return new float[2] { -1f, -1f };
			}
			FileReader fileReader3 = reader;
			int stepMax2 = fileReader3.StepMax;
			// Same clamp and 1-based cycle position as the copy's single-step branch, so the
			// points tested are the ones that branch would copy.
			int num22 = ((hyouziStep <= stepMax2) ? hyouziStep : stepMax2);
			int epIndex2 = fileReader3.EpIndex;
			for (int i = 0; i < epIndex2; i++)
			{
				int num24 = stepMax2;
				if (stepMax2 != 0 && (i + 1) % stepMax2 != 0)
				{
					num24 = (i + 1) % stepMax2;
				}
				if (num22 == num24)
				{
					double num25 = fileReader3.epKeikaTime[i];
					if (num25 >= num8 && num25 <= num10)
					{
						float num26 = (float)((num25 - num8) * (double)num11);
						float num27 = (float)((double)num5 + 0.0 - fileReader3.EPAmpData[fileReader3.selectch][i] * (double)fileReader3.conversionFactor * (double)num4 * (double)EpYScale);
						int rf = Rf;
						int num28 = -rf;
						if ((double)(float)(num28 + xMP) <= (double)num26 && (double)(float)(rf + xMP) >= (double)num26 && (double)(float)(num28 + yMP) <= (double)num27 && (double)(float)(rf + yMP) >= (double)num27)
						{
							float num29 = (float)Math.Round((double)(float)(fileReader3.epKeikaTime[i] / (double)num7), 2);
							float[] obj2 = new float[2] { num29, 0f };
							FileReader fileReader4 = reader;
							obj2[1] = (float)(fileReader4.EPAmpData[fileReader4.selectch][i] * fileReader4.conversionFactor * (double)EpYScale);
							return obj2;
						}
					}
				}
			}
			return new float[2] { -1f, -1f };
		}
	}
}
