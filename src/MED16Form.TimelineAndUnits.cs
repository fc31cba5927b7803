/*
 * Builds the stimulation timeline for the step chosen by the selected tab, and handles the
 * controls that edit it. setStepF drives most of it. Adding units to channel S1 or S2 recomputes
 * that channel's total sample count, checks it against the record time, and rebuilds the channel's
 * whole amplitude array and unit list from scratch. It then refills the unit combo box and redraws
 * the graphs. Clicking the timeline picture box hit-tests fixed screen regions to show axis-limit
 * text boxes. Pressing Enter in one hides it and redraws, and double-clicking hides it without
 * redrawing.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace MelleVik
{
	public partial class MED16Form : Form
	{
		/// <summary>
		/// Sets the S2 graph's Y limits from the data and then redraws it. Any exception is
		/// swallowed, so a failed scan or draw leaves the limit boxes and graph as they were.
		/// </summary>
		private void autoStimF2Draw(PulseParameters step)
		{
			try
			{
				// length is the longer of the two channel arrays, and the loop is also capped by
				// the S2 length, so it scans exactly the S2 samples.
				int length = getTimeLineXMax(step);
				// min and max both start at 0, so the range always includes zero. For samples
				// between -3 and 5 the limits become 6.00 and -4.00 after the 1-unit padding
				// below.
				float min = 0f;
				float max = 0f;
				int i = 0;
				while (i < length && i < getTimeLineXMaxF2(step))
				{
					float value = step.PulseAmplitudeAryS2[i];
					if ((double)value > (double)max)
					{
						max = value;
					}
					if ((double)value < (double)min)
					{
						min = value;
					}
					i++;
				}
				float yMax = max + 1f;
				textBoxStimF2Ymax.Text = yMax.ToString("0.00");
				float yMin = min - 1f;
				textBoxStimF2Ymin.Text = yMin.ToString("0.00");
				// Redraws from the step the selected tab points to, not from the step argument.
				drawStimF2(getNowStep());
			}
			catch (Exception)
			{
			}
		}

		private void pictureBoxTimeLine_Click(object sender, EventArgs e)
		{
			// The cast assumes the Click event was raised with MouseEventArgs; other EventArgs
			// would throw here.
			int x = ((MouseEventArgs)e).X;
			int y = ((MouseEventArgs)e).Y;
			// Both X-limit boxes are hidden on every click, so at most one stays visible
			// afterwards. The Y-limit boxes are not hidden here and close only by Enter or
			// double-click.
			textBoxTimeLineXMax.Visible = false;
			textBoxTimeLineXMin.Visible = false;
			float clickX = (float)x;
			// The X-min box region starts 30 px left of the graph origin, shifted by ScrollX, and
			// is 50 px wide. Its Y band runs from 5 to 26 px below the bottom of the two stacked
			// panels, which is why the panel height is doubled.
			double xMinLeft = MarginLeft - 25.0 - 5.0 + ScrollX;
			if (clickX > xMinLeft && clickX < xMinLeft + 50.0 && y > (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou + 5.0) && y < (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou + 21.0 + 5.0))
			{
				textBoxTimeLineXMin.Visible = true;
			}
			// The X-max box region is a 50 px span starting 40 px before the right edge of the
			// panel width, in the same Y band as X-min.
			if (clickX > MarginLeft + (double)panelStimF1.Width - 50.0 + 10.0 + ScrollX && clickX < MarginLeft + (double)panelStimF1.Width - 50.0 + 10.0 + ScrollX + 50.0 && y > (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou + 5.0) && y < (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou + 21.0 + 5.0))
			{
				textBoxTimeLineXMax.Visible = true;
			}
			if (clickX > MarginLeft + (double)panelStimF1.Width - 50.0 + 10.0 + ScrollX && clickX < MarginLeft + (double)panelStimF1.Width - 50.0 + 10.0 + ScrollX + 50.0 && y > (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou + 5.0) && y < (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou + 21.0 + 5.0))
			{
				textBoxTimeLineXMax.Visible = true;
			}
			// The four Y-limit regions share a 50 px column that ends 5 px left of the graph; each
			// uses a 21 px tall band.
			if (clickX > MarginLeft - 50.0 - 5.0 + ScrollX && clickX < MarginLeft - 5.0 + ScrollX)
			{
				// top is the upper edge of the S1 graph, so this band holds the S1 Y-max box.
				double top = (double)tateidou + (double)YohakuTStim;
				if (y > (int)top && y < (int)(top + 21.0))
				{
					textBoxStimF1Ymax.Visible = true;
				}
			}
			// This band is the last 21 px of the first panel height, the bottom of the S1 graph.
			if (clickX > MarginLeft - 50.0 - 5.0 + ScrollX && clickX < MarginLeft - 5.0 + ScrollX && y > (int)(YohakuTStim + (double)panelStimF1.Height + tateidou - 21.0) && y < (int)(YohakuTStim + (double)panelStimF1.Height + tateidou))
			{
				textBoxStimF1Ymin.Visible = true;
			}
			// This band is the first 21 px below the S1 graph, the top of the S2 graph.
			if (clickX > MarginLeft - 50.0 - 5.0 + ScrollX && clickX < MarginLeft - 5.0 + ScrollX && y > (int)(YohakuTStim + (double)panelStimF1.Height + tateidou) && y < (int)(YohakuTStim + (double)panelStimF1.Height + tateidou + 21.0))
			{
				textBoxStimF2Ymax.Visible = true;
			}
			// This band is the last 21 px before twice the panel height, the bottom of the S2
			// graph.
			if (clickX > MarginLeft - 50.0 - 5.0 + ScrollX && clickX < MarginLeft - 5.0 + ScrollX && y > (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou - 21.0) && y < (int)(YohakuTStim + (double)(panelStimF1.Height * 2) + tateidou))
			{
				textBoxStimF2Ymin.Visible = true;
			}
		}

		private void textBoxTimeLineXMin_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter is ignored while Tatiagari is nonzero. Both graphs are redrawn because they
			// share one X range.
			if (e.KeyCode == Keys.Return && Tatiagari == 0)
			{
				textBoxTimeLineXMin.Visible = false;
				drawStimF1(getNowStep());
				drawStimF2(getNowStep());
			}
		}

		private void textBoxTimeLineXMax_DoubleClick(object sender, EventArgs e)
		{
			bool visible = textBoxTimeLineXMax.Visible;
			bool flag = true;
			if (visible == flag)
			{
				textBoxTimeLineXMax.Visible = false;
			}
		}

		private void textBoxTimeLineXMax_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && Tatiagari == 0)
			{
				textBoxTimeLineXMax.Visible = false;
				drawStimF1(getNowStep());
				drawStimF2(getNowStep());
			}
		}

		private void textBoxTimeLineXMin_DoubleClick(object sender, EventArgs e)
		{
			bool visible = textBoxTimeLineXMin.Visible;
			bool flag = true;
			if (visible == flag)
			{
				textBoxTimeLineXMin.Visible = false;
			}
		}

		/// <summary>
		/// Fills comboBoxUnit2 with the labels "1" to count and selects the last one. A count of 0
		/// gives the single item "0", and the syun argument is not read. Both graphs are then
		/// redrawn.
		/// </summary>
		private void Step2SetUnitNumber(int count, int syun)
		{
			string[] items = new string[count];
			int i = 1;
			if (1 <= count)
			{
				do
				{
					int n = i;
					items[i - 1] = n.ToString();
					i++;
				}
				while (i <= count);
			}
			// items is empty when count is 0, so items[items.Length - 1] is only reached in this
			// branch.
			if (count > 0)
			{
				comboBoxUnit2.Items.Clear();
				comboBoxUnit2.Items.AddRange(items);
				comboBoxUnit2.Text = items[items.Length - 1];
			}
			else
			{
				string[] zeroItems = new string[1]
				{
					"0"
				};
				comboBoxUnit2.Items.Clear();
				comboBoxUnit2.Items.AddRange(zeroItems);
				comboBoxUnit2.Text = "0";
			}
			autoStimF1Draw(getNowStep());
			autoStimF2Draw(getNowStep());
		}

		/// <summary>
		/// Same as Step2SetUnitNumber, but fills comboBoxUnit.
		/// </summary>
		private void Step1SetUnitNumber(int count, int syun)
		{
			string[] items = new string[count];
			int i = 1;
			if (1 <= count)
			{
				do
				{
					int n = i;
					items[i - 1] = n.ToString();
					i++;
				}
				while (i <= count);
			}
			if (count > 0)
			{
				comboBoxUnit.Items.Clear();
				comboBoxUnit.Items.AddRange(items);
				comboBoxUnit.Text = items[items.Length - 1];
			}
			else
			{
				string[] zeroItems = new string[1]
				{
					"0"
				};
				comboBoxUnit.Items.Clear();
				comboBoxUnit.Items.AddRange(zeroItems);
				comboBoxUnit.Text = "0";
			}
			autoStimF1Draw(getNowStep());
			autoStimF2Draw(getNowStep());
		}

		/// <summary>
		/// Same as Step2SetUnitNumber, but fills comboBoxUnitM.
		/// </summary>
		private void MNLSetUnitNumber(int count, int syun)
		{
			string[] items = new string[count];
			int i = 1;
			if (1 <= count)
			{
				do
				{
					int n = i;
					items[i - 1] = n.ToString();
					i++;
				}
				while (i <= count);
			}
			if (count > 0)
			{
				comboBoxUnitM.Items.Clear();
				comboBoxUnitM.Items.AddRange(items);
				comboBoxUnitM.Text = items[items.Length - 1];
			}
			else
			{
				string[] zeroItems = new string[1]
				{
					"0"
				};
				comboBoxUnitM.Items.Clear();
				comboBoxUnitM.Items.AddRange(zeroItems);
				comboBoxUnitM.Text = "0";
			}
			autoStimF1Draw(getNowStep());
			autoStimF2Draw(getNowStep());
		}

		/// <summary>
		/// Inserts textBoxUnits copies of one pulse unit into channel S1 (S == 0) or S2 (any other
		/// S), after the first N units, where N is the number shown in comboBoxUnitObj. Returns 0
		/// if the pattern would exceed the record time and 1 otherwise. The comboBoxUnits string is
		/// not read. Each unit is pre zeros, then the pulse, then post zeros. Each text value is
		/// scaled by 20 samples, and each sample counts as 5E-05 s, so one unit of text spans 1 ms
		/// of timeline.
		/// </summary>
		private int setStepF(PulseParameters step, int S, string textBoxDurationTrain, string textBoxIntensity, string textBoxPre, string textBoxPost, string comboBoxPulse, string comboBoxUnits, ComboBox comboBoxUnitObj, string textBoxUnits, byte manualtf)
		{
			if (S == 0)
			{
				// insertAt is the number of existing units kept ahead of the new ones; 0 puts the
				// new units first.
				int insertAt = int.Parse(comboBoxUnitObj.Text);
				int totalLength = 0;
				int addCount = int.Parse(textBoxUnits);
				if (insertAt == 0 && step.S1ChAddNum == 0)
				{
					if (0 < addCount)
					{
						int remaining = addCount;
						do
						{
							float duration = float.Parse(textBoxDurationTrain);
							int pre = (int)(double.Parse(textBoxPre) * 20.0);
							// Subtracting (int)(duration * -20.0) adds the truncated duration
							// times 20. For example, pre 1, duration 0.5 and post 2 give 20 + 10 +
							// 40 = 70 samples per unit.
							totalLength += (int)(double.Parse(textBoxPost) * 20.0) - (int)(duration * -20.0) + pre;
							remaining--;
						}
						while (remaining > 0);
					}
				}
				else
				{
					// Existing units are summed from their stored text, and then the new units are
					// added on top.
					int index = 0;
					if (0 < step.S1ChAddNum)
					{
						do
						{
							float duration = float.Parse(step.PulseConfigS1[index].Duration);
							int pre = (int)(double.Parse(step.PulseConfigS1[index].Pre) * 20.0);
							totalLength += (int)(double.Parse(step.PulseConfigS1[index].Post) * 20.0) - (int)(duration * -20.0) + pre;
							index++;
						}
						while (index < step.S1ChAddNum);
					}
					if (0 < addCount)
					{
						int remaining = addCount;
						do
						{
							float duration = float.Parse(textBoxDurationTrain);
							int pre = (int)(double.Parse(textBoxPre) * 20.0);
							totalLength += (int)(double.Parse(textBoxPost) * 20.0) - (int)(duration * -20.0) + pre;
							remaining--;
						}
						while (remaining > 0);
					}
				}
				// manualtf nonzero skips the record-time limit.
				if (manualtf == 0)
				{
					float recordTime = float.Parse(comboBoxHours.Text) * 3600f;
					recordTime = (float)(float.Parse(comboBoxMin.Text) * 60.0 + recordTime);
					// The record time is hours*3600 + minutes*60 + seconds. A total of 40000
					// samples is 2 s, so it fails against a 0:0:1 record time.
					if ((float)totalLength * (double)5E-05f > (float)((double)float.Parse(comboBoxSec.Text) + (double)recordTime))
					{
						new ShowAlertForm("A stimulation pattern must be shorter than the record time.").ShowDialog();
						return 0;
					}
				}
				// The old configs are copied out before the arrays are reallocated below, because
				// the rebuild reads them back by index.
				int oldCount = step.S1ChAddNum;
				PulseConfigs[] oldConfigs = new PulseConfigs[oldCount];
				int copyIndex = 0;
				if (0 < oldCount)
				{
					do
					{
						oldConfigs[copyIndex] = step.PulseConfigS1[copyIndex];
						copyIndex++;
					}
					while (copyIndex < step.S1ChAddNum);
				}
				int newCount = step.S1ChAddNum + addCount;
				step.AryLengthS1 = new int[newCount];
				step.PulseConfigS1 = new PulseConfigs[newCount];
				// The array is sized to the full new pattern and rewritten from sample 0, so
				// earlier samples are regenerated rather than kept.
				step.PulseAmplitudeAry = new float[totalLength];
				int clearIndex = 0;
				if (0 < totalLength)
				{
					do
					{
						step.PulseAmplitudeAry[clearIndex] = 0f;
						clearIndex++;
					}
					while (clearIndex < totalLength);
				}
				int position = 0;
				int shift = 0;
				int configIndex = 0;
				int slot = 0;
				// One pass per existing unit plus one extra pass, which is the slot where the new
				// block goes.
				if (0 < step.S1ChAddNum + 1)
				{
					do
					{
						// At slot insertAt all new units are written in a row. Before that slot,
						// shift is 0 and old unit slot is copied. After it, shift is -1 and old
						// unit slot-1 is copied. For 3 old units and insertAt 2 the order is old0,
						// old1, new..., old2.
						if (slot == insertAt)
						{
							if (0 < addCount)
							{
								int remaining = addCount;
								do
								{
									PulseConfigs pulseConfigs = new PulseConfigs();
									float duration = float.Parse(textBoxDurationTrain);
									float intensity = float.Parse(textBoxIntensity);
									int pre = (int)(double.Parse(textBoxPre) * 20.0);
									int post = (int)(double.Parse(textBoxPost) * 20.0);
									pulseConfigs.Pulsetype = comboBoxPulse;
									pulseConfigs.Duration = textBoxDurationTrain;
									pulseConfigs.Intensity = textBoxIntensity;
									pulseConfigs.Pre = textBoxPre;
									pulseConfigs.Post = textBoxPost;
									// shift is reused here as a scratch counter; it is set to -1
									// once the new block is written.
									shift = 0;
									if (0 < pre)
									{
										do
										{
											step.PulseAmplitudeAry[shift + position] = 0f;
											shift++;
										}
										while (shift < pre);
									}
									position += pre;
									int pulseLength = (int)(duration * 20.0);
									if (0 < pulseLength)
									{
										shift = position;
										int start = -position;
										do
										{
											// A biphasic pulse is positive for the first
											// duration*10 samples and negative for the rest. With
											// duration 0.5 that gives samples 0–4 at +intensity
											// and 5–9 at -intensity; any other type is flat at
											// +intensity.
											if (comboBoxPulse.Equals("Biphasic"))
											{
												if (start + shift < (int)(duration * 10.0))
												{
													step.PulseAmplitudeAry[shift] = intensity;
												}
												else
												{
													step.PulseAmplitudeAry[shift] = 0f - intensity;
												}
											}
											else
											{
												step.PulseAmplitudeAry[shift] = intensity;
											}
											shift++;
										}
										while (start + shift < pulseLength);
									}
									// negativeLength is the pulse length negated, so subtracting
									// it moves position past the pulse.
									int negativeLength = (int)(duration * -20.0);
									position -= negativeLength;
									shift = 0;
									if (0 < post)
									{
										do
										{
											step.PulseAmplitudeAry[shift + position] = 0f;
											shift++;
										}
										while (shift < post);
									}
									position += post;
									// Records the unit's sample count, pre + pulse + post, at the
									// same index as its config.
									step.AryLengthS1[configIndex] = post - negativeLength + pre;
									step.PulseConfigS1[configIndex] = pulseConfigs;
									configIndex++;
									remaining--;
								}
								while (remaining > 0);
							}
							shift = -1;
						}
						else
						{
							// Old units are regenerated from their stored text, so their samples
							// follow their own pulse type and values.
							PulseConfigs existing = oldConfigs[slot + shift];
							float duration = float.Parse(existing.Duration);
							float intensity = float.Parse(existing.Intensity);
							int pre = (int)(double.Parse(existing.Pre) * 20.0);
							int post = (int)(double.Parse(existing.Post) * 20.0);
							string pulsetype = existing.Pulsetype;
							int sample = 0;
							if (0 < pre)
							{
								do
								{
									step.PulseAmplitudeAry[sample + position] = 0f;
									sample++;
								}
								while (sample < pre);
							}
							position += pre;
							int pulseLength = (int)(duration * 20.0);
							if (0 < pulseLength)
							{
								sample = position;
								int start = -position;
								do
								{
									if (pulsetype.Equals("Biphasic"))
									{
										if (sample + start < (int)(duration * 10.0))
										{
											step.PulseAmplitudeAry[sample] = intensity;
										}
										else
										{
											step.PulseAmplitudeAry[sample] = 0f - intensity;
										}
									}
									else
									{
										step.PulseAmplitudeAry[sample] = intensity;
									}
									sample++;
								}
								while (sample + start < pulseLength);
							}
							int negativeLength = (int)(duration * -20.0);
							position -= negativeLength;
							sample = 0;
							if (0 < post)
							{
								do
								{
									step.PulseAmplitudeAry[sample + position] = 0f;
									sample++;
								}
								while (sample < post);
							}
							position += post;
							step.AryLengthS1[configIndex] = post - negativeLength + pre;
							step.PulseConfigS1[configIndex] = existing;
							configIndex++;
						}
						slot++;
					}
					while (slot < step.S1ChAddNum + 1);
				}
				// The channel's unit count is raised only after the loop, because the loop bound
				// reads the old count.
				step.S1ChAddNum += addCount;
				// The X-limit boxes are reset to the full span in seconds, from 0 to the longer
				// channel's length times 5E-05.
				double timeLineMax = getTimeLineXMax(step) * 5E-05;
				textBoxTimeLineXMax.Text = timeLineMax.ToString("0.00000");
				textBoxTimeLineXMin.Text = "0";
				int unitCount = step.S1ChAddNum;
				string[] units = new string[unitCount];
				int unit = 1;
				if (1 <= unitCount)
				{
					do
					{
						int label = unit;
						units[unit - 1] = label.ToString();
						unit++;
					}
					while (unit <= step.S1ChAddNum);
				}
				comboBoxUnitObj.Items.Clear();
				comboBoxUnitObj.Items.AddRange(units);
				// The unit combo is refilled with "1" to the new count, and the last unit is
				// selected.
				comboBoxUnitObj.Text = units.Length > 0 ? units[units.Length - 1] : "0";
				autoStimF1Draw(getNowStep());
				autoStimF2Draw(getNowStep());
				return 1;
			}
			// The S2 path repeats the S1 steps above against S2ChAddNum, PulseConfigS2,
			// AryLengthS2 and PulseAmplitudeAryS2.
			int insertAt2 = int.Parse(comboBoxUnitObj.Text);
			int totalLength2 = 0;
			int addCount2 = int.Parse(textBoxUnits);
			if (insertAt2 == 0 && step.S2ChAddNum == 0)
			{
				if (0 < addCount2)
				{
					int remaining = addCount2;
					do
					{
						float duration = float.Parse(textBoxDurationTrain);
						int pre = (int)(double.Parse(textBoxPre) * 20.0);
						totalLength2 += (int)(double.Parse(textBoxPost) * 20.0) - (int)(duration * -20.0) + pre;
						remaining--;
					}
					while (remaining > 0);
				}
			}
			else
			{
				int index = 0;
				if (0 < step.S2ChAddNum)
				{
					do
					{
						float duration = float.Parse(step.PulseConfigS2[index].Duration);
						int pre = (int)(double.Parse(step.PulseConfigS2[index].Pre) * 20.0);
						totalLength2 += (int)(double.Parse(step.PulseConfigS2[index].Post) * 20.0) - (int)(duration * -20.0) + pre;
						index++;
					}
					while (index < step.S2ChAddNum);
				}
				if (0 < addCount2)
				{
					int remaining = addCount2;
					do
					{
						float duration = float.Parse(textBoxDurationTrain);
						int pre = (int)(double.Parse(textBoxPre) * 20.0);
						totalLength2 += (int)(double.Parse(textBoxPost) * 20.0) - (int)(duration * -20.0) + pre;
						remaining--;
					}
					while (remaining > 0);
				}
			}
			if (manualtf == 0)
			{
				float recordTime2 = float.Parse(comboBoxHours.Text) * 3600f;
				recordTime2 = (float)(float.Parse(comboBoxMin.Text) * 60.0 + recordTime2);
				if ((float)totalLength2 * (double)5E-05f > (float)((double)float.Parse(comboBoxSec.Text) + (double)recordTime2))
				{
					new ShowAlertForm("A stimulation pattern must be shorter than the record time.").ShowDialog();
					return 0;
				}
			}
			int oldCount2 = step.S2ChAddNum;
			PulseConfigs[] oldConfigs2 = new PulseConfigs[oldCount2];
			int copyIndex2 = 0;
			if (0 < oldCount2)
			{
				do
				{
					oldConfigs2[copyIndex2] = step.PulseConfigS2[copyIndex2];
					copyIndex2++;
				}
				while (copyIndex2 < step.S2ChAddNum);
			}
			int newCount2 = step.S2ChAddNum + addCount2;
			step.AryLengthS2 = new int[newCount2];
			step.PulseConfigS2 = new PulseConfigs[newCount2];
			// The S1 arrays are not touched on this path; only S2 is rebuilt.
			step.PulseAmplitudeAryS2 = new float[totalLength2];
			int clearIndex2 = 0;
			if (0 < totalLength2)
			{
				do
				{
					step.PulseAmplitudeAryS2[clearIndex2] = 0f;
					clearIndex2++;
				}
				while (clearIndex2 < totalLength2);
			}
			int position2 = 0;
			int configIndex2 = 0;
			int shift2 = 0;
			int slot2 = 0;
			if (0 < step.S2ChAddNum + 1)
			{
				do
				{
					if (slot2 == insertAt2)
					{
						if (0 < addCount2)
						{
							int remaining = addCount2;
							do
							{
								PulseConfigs pulseConfigs2 = new PulseConfigs();
								float duration = float.Parse(textBoxDurationTrain);
								float intensity = float.Parse(textBoxIntensity);
								int pre = (int)(double.Parse(textBoxPre) * 20.0);
								int post = (int)(double.Parse(textBoxPost) * 20.0);
								pulseConfigs2.Pulsetype = comboBoxPulse;
								pulseConfigs2.Duration = textBoxDurationTrain;
								pulseConfigs2.Intensity = textBoxIntensity;
								pulseConfigs2.Pre = textBoxPre;
								pulseConfigs2.Post = textBoxPost;
								shift2 = 0;
								if (0 < pre)
								{
									do
									{
										step.PulseAmplitudeAryS2[shift2 + position2] = 0f;
										shift2++;
									}
									while (shift2 < pre);
								}
								position2 += pre;
								int pulseLength = (int)(duration * 20.0);
								if (0 < pulseLength)
								{
									shift2 = position2;
									int start = -position2;
									do
									{
										if (comboBoxPulse.Equals("Biphasic"))
										{
											if (start + shift2 < (int)(duration * 10.0))
											{
												step.PulseAmplitudeAryS2[shift2] = intensity;
											}
											else
											{
												step.PulseAmplitudeAryS2[shift2] = 0f - intensity;
											}
										}
										else
										{
											step.PulseAmplitudeAryS2[shift2] = intensity;
										}
										shift2++;
									}
									while (start + shift2 < pulseLength);
								}
								int negativeLength = (int)(duration * -20.0);
								position2 -= negativeLength;
								shift2 = 0;
								if (0 < post)
								{
									do
									{
										step.PulseAmplitudeAryS2[shift2 + position2] = 0f;
										shift2++;
									}
									while (shift2 < post);
								}
								position2 += post;
								step.AryLengthS2[configIndex2] = post - negativeLength + pre;
								step.PulseConfigS2[configIndex2] = pulseConfigs2;
								configIndex2++;
								remaining--;
							}
							while (remaining > 0);
						}
						// From here on, old S2 configs are read one slot back, as in the S1 path.
						shift2 = -1;
					}
					else
					{
						PulseConfigs existing = oldConfigs2[slot2 + shift2];
						float duration = float.Parse(existing.Duration);
						float intensity = float.Parse(existing.Intensity);
						int pre = (int)(double.Parse(existing.Pre) * 20.0);
						int post = (int)(double.Parse(existing.Post) * 20.0);
						string pulsetype2 = existing.Pulsetype;
						int sample = 0;
						if (0 < pre)
						{
							do
							{
								step.PulseAmplitudeAryS2[sample + position2] = 0f;
								sample++;
							}
							while (sample < pre);
						}
						position2 += pre;
						int pulseLength = (int)(duration * 20.0);
						if (0 < pulseLength)
						{
							sample = position2;
							int start = -position2;
							do
							{
								if (pulsetype2.Equals("Biphasic"))
								{
									if (sample + start < (int)(duration * 10.0))
									{
										step.PulseAmplitudeAryS2[sample] = intensity;
									}
									else
									{
										step.PulseAmplitudeAryS2[sample] = 0f - intensity;
									}
								}
								else
								{
									step.PulseAmplitudeAryS2[sample] = intensity;
								}
								sample++;
							}
							while (sample + start < pulseLength);
						}
						int negativeLength = (int)(duration * -20.0);
						position2 -= negativeLength;
						sample = 0;
						if (0 < post)
						{
							do
							{
								step.PulseAmplitudeAryS2[sample + position2] = 0f;
								sample++;
							}
							while (sample < post);
						}
						position2 += post;
						step.AryLengthS2[configIndex2] = post - negativeLength + pre;
						step.PulseConfigS2[configIndex2] = existing;
						configIndex2++;
					}
					slot2++;
				}
				while (slot2 < step.S2ChAddNum + 1);
			}
			// As for S1, the count is updated after the loop and then drives the combo labels.
			step.S2ChAddNum += addCount2;
			double timeLineMax2 = getTimeLineXMax(step) * 5E-05;
			textBoxTimeLineXMax.Text = timeLineMax2.ToString("0.00000");
			textBoxTimeLineXMin.Text = "0";
			int unitCount2 = step.S2ChAddNum;
			string[] units2 = new string[unitCount2];
			int unit2 = 1;
			if (1 <= unitCount2)
			{
				do
				{
					int label = unit2;
					units2[unit2 - 1] = label.ToString();
					unit2++;
				}
				while (unit2 <= step.S2ChAddNum);
			}
			comboBoxUnitObj.Items.Clear();
			comboBoxUnitObj.Items.AddRange(units2);
			comboBoxUnitObj.Text = units2.Length > 0 ? units2[units2.Length - 1] : "0";
			autoStimF1Draw(getNowStep());
			autoStimF2Draw(getNowStep());
			return 1;
		}

		/// <summary>
		/// Returns the S1 sample count. If the array is null, the Length access throws and 0 is
		/// returned.
		/// </summary>
		private int getTimeLineXMaxF1(PulseParameters step)
		{
			int result = 0;
			try
			{
				result = step.PulseAmplitudeAry.Length;
				return result;
			}
			catch (Exception)
			{
				result = 0;
				return result;
			}
		}

		/// <summary>
		/// Returns the S2 sample count, or 0 when the array is null.
		/// </summary>
		private int getTimeLineXMaxF2(PulseParameters step)
		{
			int result = 0;
			try
			{
				result = step.PulseAmplitudeAryS2.Length;
				return result;
			}
			catch (Exception)
			{
				result = 0;
				return result;
			}
		}

		/// <summary>
		/// The timeline span is the longer of the two channels, so a step with only one channel
		/// built still gets its full width.
		/// </summary>
		private int getTimeLineXMax(PulseParameters step)
		{
			int length = 0;
			try
			{
				length = getTimeLineXMaxF1(step);
				if (length < getTimeLineXMaxF2(step))
				{
					length = getTimeLineXMaxF2(step);
				}
				return length;
			}
			catch (Exception)
			{
				length = 0;
				return length;
			}
		}

		/// <summary>
		/// Validates the Step 1 fields, then adds units to S1 when comboStep1F reads "S1" and to S2
		/// for any other text. manualtf 0 keeps the record-time check, and the return value of
		/// setStepF is not used.
		/// </summary>
		private void buttonAddStep1_Click(object sender, EventArgs e)
		{
			if (Step1Check1() != 0)
			{
				if (comboStep1F.Text.Equals("S1"))
				{
					setStepF(Step1PP, 0, textBoxDurationTrain.Text, textBoxIntensity.Text, textBoxPre.Text, textBoxPost.Text, comboBoxPulse.Text, comboBoxUnit.Text, comboBoxUnit, textBoxUnits.Text, 0);
				}
				else
				{
					setStepF(Step1PP, 1, textBoxDurationTrain.Text, textBoxIntensity.Text, textBoxPre.Text, textBoxPost.Text, comboBoxPulse.Text, comboBoxUnit.Text, comboBoxUnit, textBoxUnits.Text, 0);
				}
			}
			else
			{
				new ShowAlertForm("Please input a numerical value.").ShowDialog();
			}
		}

		/// <summary>
		/// Returns 1 only if every field parses as a number, with the unit fields as int. The parsed values are discarded.
		/// setStepF parses the fields again, parsing the unit counts as int.
		/// </summary>
		private byte Step1Check1()
		{
			try
			{
				// Each parse throws on bad text. The catch turns any failure into 0 before
				// setStepF can run.
				float value = int.Parse(comboBoxUnit.Text);
				value = float.Parse(textBoxDurationTrain.Text);
				value = float.Parse(getIntensityValue(textBoxIntensity));
				value = float.Parse(textBoxPre.Text);
				value = float.Parse(textBoxPost.Text);
				value = int.Parse(textBoxUnits.Text);
				byte b = 1;
				return b;
			}
			catch (Exception)
			{
				byte result = 0;
				return result;
			}
		}

		/// <summary>
		/// Returns 1 only when all six Step 2 fields, including both unit fields, parse as float;
		/// the values are discarded.
		/// </summary>
		private byte Step2Check1()
		{
			byte result;
			try
			{
				float value = float.Parse(comboBoxUnit2.Text);
				value = float.Parse(textBoxDurationTrain2.Text);
				value = float.Parse(getIntensityValue(textBoxIntensity2));
				value = float.Parse(textBoxPre2.Text);
				value = float.Parse(textBoxPost2.Text);
				value = float.Parse(textBoxUnits2.Text);
				byte b = 1;
				result = b;
			}
			catch (Exception)
			{
				byte b2 = 0;
				result = b2;
			}
			return result;
		}

		/// <summary>
		/// Same check as Step2Check1, for the fields with the M suffix.
		/// </summary>
		private byte StepMCheck1()
		{
			byte result;
			try
			{
				float value = float.Parse(comboBoxUnitM.Text);
				value = float.Parse(textBoxDurationTrainM.Text);
				value = float.Parse(getIntensityValue(textBoxIntensityM));
				value = float.Parse(textBoxPreM.Text);
				value = float.Parse(textBoxPostM.Text);
				value = float.Parse(textBoxUnitsM.Text);
				byte b = 1;
				result = b;
			}
			catch (Exception)
			{
				byte b2 = 0;
				result = b2;
			}
			return result;
		}

		/// <summary>
		/// While PaintTatiagari is nonzero, every paint of the S1 panel calls
		/// initialSettingLastOneMemory.
		/// </summary>
		private void panelStimF1_Paint(object sender, PaintEventArgs e)
		{
			if (PaintTatiagari != 0)
			{
				initialSettingLastOneMemory();
			}
		}

		/// <summary>
		/// Double-clicking a visible limit box hides it without redrawing, so the typed value
		/// applies only at the next draw.
		/// </summary>
		private void textBoxStimF1Ymax_DoubleClick(object sender, EventArgs e)
		{
			bool visible = textBoxStimF1Ymax.Visible;
			bool flag = true;
			if (visible == flag)
			{
				textBoxStimF1Ymax.Visible = false;
			}
		}

		private void textBoxStimF1Ymin_DoubleClick(object sender, EventArgs e)
		{
			bool visible = textBoxStimF1Ymin.Visible;
			bool flag = true;
			if (visible == flag)
			{
				textBoxStimF1Ymin.Visible = false;
			}
		}

		/// <summary>
		/// The Y-limit boxes redraw only their own graph, because each graph has its own Y range.
		/// </summary>
		private void textBoxStimF1Ymin_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && Tatiagari == 0)
			{
				textBoxStimF1Ymin.Visible = false;
				drawStimF1(getNowStep());
			}
		}

		private void textBoxStimF1Ymax_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && Tatiagari == 0)
			{
				textBoxStimF1Ymax.Visible = false;
				drawStimF1(getNowStep());
			}
		}

		/// <summary>
		/// Deletes from the channel picked by comboStep1F ("S1" → 0, else 1). The same step,
		/// channel and Step 1 controls are then passed to setPulseConfig.
		/// </summary>
		private void buttonDeleteStep1_Click(object sender, EventArgs e)
		{
			if (comboStep1F.Text.Equals("S1"))
			{
				deleteSyori(Step1PP, 0, comboBoxUnit);
				setPulseConfig(Step1PP, 0, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
			}
			else
			{
				deleteSyori(Step1PP, 1, comboBoxUnit);
				setPulseConfig(Step1PP, 1, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
			}
		}

		private void panelStimF2_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Tab 0 maps to Step1PP, tab 1 to Step2PP, and any other index to StepMPP. Every redraw in
		/// this file goes through this mapping.
		/// </summary>
		private PulseParameters getNowStep()
		{
			if (tabStim.SelectedIndex == 0)
			{
				return Step1PP;
			}
			if (tabStim.SelectedIndex == 1)
			{
				return Step2PP;
			}
			return StepMPP;
		}

		private void textBoxStimF2Ymax_DoubleClick(object sender, EventArgs e)
		{
			bool visible = textBoxStimF2Ymax.Visible;
			bool flag = true;
			if (visible == flag)
			{
				textBoxStimF2Ymax.Visible = false;
			}
		}

		private void textBoxStimF2Ymax_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && Tatiagari == 0)
			{
				textBoxStimF2Ymax.Visible = false;
				drawStimF2(getNowStep());
			}
		}

		private void textBoxStimF2Ymin_DoubleClick(object sender, EventArgs e)
		{
			bool visible = textBoxStimF2Ymin.Visible;
			bool flag = true;
			if (visible == flag)
			{
				textBoxStimF2Ymin.Visible = false;
			}
		}

		private void textBoxStimF2Ymin_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && Tatiagari == 0)
			{
				textBoxStimF2Ymin.Visible = false;
				drawStimF2(getNowStep());
			}
		}

		/// <summary>
		/// Returns 1 only when the chosen channel has an assigned Ch value other than -1 and at
		/// least one added unit. S == 0 checks S1, and any other value checks S2.
		/// </summary>
		private byte getStimOnOrOff(PulseParameters step, int S)
		{
			if (S == 0)
			{
				if (step.S1Ch != -1)
				{
					byte result;
					if (step.S1ChAddNum == 0)
					{
						result = 0;
						return result;
					}
					result = 1;
					return result;
				}
				return 0;
			}
			if (step.S2Ch != -1)
			{
				byte result2;
				if (step.S2ChAddNum == 0)
				{
					result2 = 0;
					return result2;
				}
				result2 = 1;
				return result2;
			}
			return 0;
		}

		/// <summary>
		/// Same flow as buttonAddStep1_Click, using the Step 2 controls and Step2PP.
		/// </summary>
		private void buttonAddStep2_Click(object sender, EventArgs e)
		{
			if (Step2Check1() != 0)
			{
				if (comboStep2F.Text.Equals("S1"))
				{
					setStepF(Step2PP, 0, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text, textBoxPost2.Text, comboBoxPulse2.Text, comboBoxUnit2.Text, comboBoxUnit2, textBoxUnits2.Text, 0);
				}
				else
				{
					setStepF(Step2PP, 1, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text, textBoxPost2.Text, comboBoxPulse2.Text, comboBoxUnit2.Text, comboBoxUnit2, textBoxUnits2.Text, 0);
				}
			}
			else
			{
				new ShowAlertForm("Please input a numerical value.").ShowDialog();
			}
		}
	}
}
