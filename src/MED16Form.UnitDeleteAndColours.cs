/*
 * Deletes or edits one pulse unit in the S1 or S2 list of a PulseParameters step, shows a selected
 * unit's values in the edit controls, and sets the plot colours. Each delete or edit rebuilds the
 * channel's whole amplitude sample array from the per-unit string configs. Each unit is laid out
 * as a pre gap, the pulse, then a post gap, at 20 samples per unit of value. The per-unit lengths
 * are then updated, the timeline range is reset and the plots are redrawn. Event handlers pick the
 * step object, the channel (0 for S1, anything else for S2) and the control set, call a worker,
 * and then call setPulseConfig to refresh the fields. The colour handlers share one dialog and
 * three colour fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MED16Library;
using System.Drawing;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// 選択されたパルスを削除する処理
        /// </summary>
        private void deleteSyori(PulseParameters step, int F, ComboBox comboBoxUnit)
        {
            // F selects the channel. 0 rebuilds S1 (PulseConfigS1, PulseAmplitudeAry, AryLengthS1,
            // S1ChAddNum), and any other value rebuilds S2 with the matching S2 members. The two
            // branches are otherwise identical, so a change to one must be mirrored in the other.
            if (F == 0)
            {
                // comboBoxUnit holds a 1-based unit number, with "0" meaning no unit. int.Parse
                // throws on non-numeric text. A nonzero value is expected to lie within
                // 1..S1ChAddNum, so that exactly one unit is skipped when filling the new config
                // array of count - 1 slots.
                int index = int.Parse(comboBoxUnit.Text);
                if (index != 0)
                {
                    // The first pass sums the sample length of every unit except the one being
                    // removed, so the new array holds only the surviving units.
                    int LenAllPulse = 0;
                    for (int k = 0; k < step.S1ChAddNum; k++)
                    {
                        float duration = float.Parse(step.PulseConfigS1[k].Duration);
                        int len3 = (int)(float.Parse(step.PulseConfigS1[k].Pre) * 20);
                        int len4 = (int)(float.Parse(step.PulseConfigS1[k].Post) * 20);
                        if (k != (index - 1))
                        {
                            // Each unit takes pre*20 + duration*20 + post*20 samples, each part
                            // truncated to int separately. Subtracting (int)(duration * -20) adds
                            // the pulse length, because the cast truncates toward zero. Example:
                            // pre 0.1, duration 0.5 and post 0.2 give 2 + 10 + 4 = 16 samples.
                            LenAllPulse += len4 - (int)(duration * -20) + len3;
                        }
                    }

                    // A new array of exactly the survivors' total length is allocated, so every
                    // sample not written as pulse stays 0.
                    step.PulseAmplitudeAry = new float[LenAllPulse];

                    for (int l = 0; l < LenAllPulse; l++)
                    {
                        step.PulseAmplitudeAry[l] = 0.0f;
                    }

                    // The configs are copied into a local array first because PulseConfigS1 is
                    // about to be replaced by a shorter array. The layout loop still needs every
                    // original entry, including the removed one, so that n keeps matching the
                    // 1-based index.
                    int count = step.S1ChAddNum;
                    PulseConfigs[] configArray = new PulseConfigs[count];
                    for (int n = 0; n < count; n++)
                    {
                        configArray[n] = step.PulseConfigS1[n];
                    }

                    count = step.S1ChAddNum;
                    // The new array has count - 1 slots. Survivors are packed from slot 0 through
                    // newIndex, so every unit after the deleted one moves down one slot.
                    step.PulseConfigS1 = new PulseConfigs[count - 1];

                    //パルスの配置と配列の作成
                    int pos = 0;
                    // pos is the write position in the new amplitude array and newIndex is the
                    // slot for the next surviving unit. Both advance only for units that are kept.
                    int newIndex = 0;
                    for (int n = 0; n < count; n++)
                    {
                        PulseConfigs item = new PulseConfigs();
                        // All config fields are stored as strings and parsed here with
                        // float.Parse, which follows the current culture and throws on text that
                        // is not a number.
                        float duration = float.Parse(configArray[n].Duration);
                        float intensity = float.Parse(configArray[n].Intensity);
                        int len3 = (int)(float.Parse(configArray[n].Pre) * 20);
                        int len4 = (int)(float.Parse(configArray[n].Post) * 20);
                        item = configArray[n];
                        string pulseType = item.Pulsetype;
                        // The removed unit (1-based index against 0-based n) writes nothing and
                        // takes no space, so later units shift left by its sample length.
                        if (n != index - 1)
                        {
                            // Pre gap: len3 zero samples before the pulse starts at pos.
                            for (int m = 0; m < len3; m++)
                            {
                                step.PulseAmplitudeAry[m + pos] = 0.0f;
                            }

                            pos += len3;
                            // pulseLen is the pulse's sample count. The check guards the do-while
                            // below, whose body always runs once and would otherwise write one
                            // sample for a zero-length pulse.
                            int pulseLen = (int)(duration * 20);
                            if (0 < pulseLen)
                            {
                                int p = pos;
                                // offset is -pos, so offset + p counts samples from 0 within this
                                // pulse.
                                int offset = -pos;
                                do
                                {
                                    // A "Biphasic" pulse (exact, case-sensitive match) is
                                    // +intensity for its first (int)(duration * 10) samples and
                                    // -intensity for the rest. Any other type stays at +intensity
                                    // throughout. Example: duration 0.5 gives 10 samples, 0–4
                                    // positive and 5–9 negative. Duration 0.55 gives 11 samples
                                    // split 5 positive and 6 negative.
                                    if (pulseType.Equals("Biphasic"))
                                    {
                                        if ((offset + p) < ((int)(duration * 10)))
                                        {
                                            step.PulseAmplitudeAry[p] = intensity;
                                        }
                                        else
                                        {
                                            step.PulseAmplitudeAry[p] = -1 * intensity;
                                        }
                                    }
                                    else
                                    {
                                        step.PulseAmplitudeAry[p] = intensity;
                                    }
                                    p++;
                                } while ((offset + p) < pulseLen);
                            }
                            // Subtracting (int)(duration * -20) moves pos past exactly pulseLen
                            // samples, matching the length counted in the first pass.
                            int negPulseLen = (int)(duration * -20);
                            pos -= negPulseLen;
                            // Post gap: len4 zero samples after the pulse, after which pos points
                            // at the next unit's start.
                            for (int m = 0; m < len4; m++)
                            {
                                step.PulseAmplitudeAry[m + pos] = 0.0f;
                            }

                            pos += len4;
                            // The unit's sample length is stored at its packed slot, using the
                            // first pass's formula, so the stored lengths add up to the array
                            // length.
                            step.AryLengthS1[newIndex] = (len4 - negPulseLen) + len3;
                            step.PulseConfigS1[newIndex] = item;
                            newIndex++;
                        }
                    }

                    // The count is decremented only now, because both loops above had to iterate
                    // over the old count.
                    int newCount = step.S1ChAddNum - 1;
                    step.S1ChAddNum = newCount;
                    // With no units left, the list becomes the single entry "0", which this method
                    // and setPulseConfig treat as no unit selected.
                    if (newCount == 0)
                    {
                        string[] items = new string[] { "0" };
                        comboBoxUnit.Items.Clear();
                        comboBoxUnit.Items.AddRange(items);
                        comboBoxUnit.Text = items[items.Length - 1];
                    }
                    else
                    {
                        // Otherwise the list is rebuilt as "1".."newCount" and the last unit is
                        // selected. For example, deleting one of 3 units leaves "1" and "2", with
                        // "2" selected.
                        string[] unitItems = new string[newCount];
                        int unitNo = 1;
                        int lastUnit = newCount;
                        if (1 <= lastUnit)
                        {
                            do
                            {
                                int unitValue = unitNo;
                                unitItems[unitNo - 1] = unitValue.ToString();
                                unitNo++;
                            } while (unitNo <= step.S1ChAddNum);
                        }
                        comboBoxUnit.Items.Clear();
                        comboBoxUnit.Items.AddRange(unitItems);
                        comboBoxUnit.Text = unitItems[unitItems.Length - 1];
                    }

                    // getTimeLineXMax's result is scaled by 5e-05 and shown with two decimals as
                    // the timeline maximum, so a return of 20000 shows "1.00". The minimum is
                    // reset to 0.
                    double timeLineXMax = getTimeLineXMax(step) * 5e-05;

                    textBoxTimeLineXMax.Text = timeLineXMax.ToString("0.00");
                    textBoxTimeLineXMin.Text = "0";
                    // Both plots are redrawn from getNowStep(), not from the step argument.
                    autoStimF1Draw(getNowStep());
                    autoStimF2Draw(getNowStep());
                }
            }
            else
            {
                // S2 branch: the same delete algorithm applied to PulseConfigS2,
                // PulseAmplitudeAryS2, AryLengthS2 and S2ChAddNum.
                int index = int.Parse(comboBoxUnit.Text);
                if (index != 0)
                {
                    int LenAllPulse = 0;
                    for (int k = 0; k < step.S2ChAddNum; k++)
                    {
                        float duration = float.Parse(step.PulseConfigS2[k].Duration);
                        int len3 = (int)(float.Parse(step.PulseConfigS2[k].Pre) * 20);
                        int len4 = (int)(float.Parse(step.PulseConfigS2[k].Post) * 20);
                        if (k != index - 1)
                        {
                            // Same per-unit length as the S1 branch: pre, pulse and post samples,
                            // skipping the unit being removed.
                            LenAllPulse += (len4 - ((int)(duration * -20))) + len3;
                        }
                    }

                    step.PulseAmplitudeAryS2 = new float[LenAllPulse];
                    for (int l = 0; l < LenAllPulse; l++)
                    {
                        step.PulseAmplitudeAryS2[l] = 0.0f;
                    }

                    int count = step.S2ChAddNum;
                    // The originals are kept in configArray2 because PulseConfigS2 is replaced by
                    // a shorter array two steps later.
                    PulseConfigs[] configArray2 = new PulseConfigs[count];
                    for (int n = 0; n < count; n++)
                    {
                        configArray2[n] = step.PulseConfigS2[n];
                    }

                    count = step.S2ChAddNum;
                    step.PulseConfigS2 = new PulseConfigs[count - 1];

                    int pos = 0;
                    int newIndex = 0;
                    for (int n = 0; n < count; n++)
                    {
                        PulseConfigs item = new PulseConfigs();
                        float duration = float.Parse(configArray2[n].Duration);
                        float intensity = float.Parse(configArray2[n].Intensity);
                        int len3 = (int)(float.Parse(configArray2[n].Pre) * 20);
                        int len4 = (int)(float.Parse(configArray2[n].Post) * 20);
                        item = configArray2[n];
                        string pulseType = item.Pulsetype;
                        if (n != index - 1)
                        {
                            for (int m = 0; m < len3; m++)
                            {
                                step.PulseAmplitudeAryS2[m + pos] = 0.0f;
                            }

                            pos += len3;
                            int pulseLen = (int)(duration * 20);
                            if (0 < pulseLen)
                            {
                                int p = pos;
                                int offset = -pos;
                                do
                                {
                                    // Same biphasic split as S1: the first half of the pulse
                                    // samples is positive and the rest negative.
                                    if (pulseType.Equals("Biphasic"))
                                    {
                                        if ((offset + p) < ((int)(duration * 10)))
                                        {
                                            step.PulseAmplitudeAryS2[p] = intensity;
                                        }
                                        else
                                        {
                                            step.PulseAmplitudeAryS2[p] = -1 * intensity;
                                        }
                                    }
                                    else
                                    {
                                        step.PulseAmplitudeAryS2[p] = intensity;
                                    }
                                    p++;
                                } while ((offset + p) < pulseLen);
                            }
                            int negPulseLen = (int)(duration * -20);
                            pos -= negPulseLen;
                            for (int m = 0; m < len4; m++)
                            {
                                step.PulseAmplitudeAryS2[m + pos] = 0.0f;
                            }

                            pos += len4;
                            // The surviving unit's length and config are stored at its packed slot
                            // newIndex, not at n.
                            step.AryLengthS2[newIndex] = (len4 - negPulseLen) + len3;
                            step.PulseConfigS2[newIndex] = item;
                            newIndex++;
                        }
                    }

                    int newCount = step.S2ChAddNum - 1;
                    step.S2ChAddNum = newCount;
                    if (newCount == 0)
                    {
                        string[] items = new string[] { "0" };
                        comboBoxUnit.Items.Clear();
                        comboBoxUnit.Items.AddRange(items);
                        comboBoxUnit.Text = items[items.Length - 1];
                    }
                    else
                    {
                        string[] unitItems = new string[newCount];
                        int unitNo = 1;
                        int lastUnit = newCount;
                        if (1 <= lastUnit)
                        {
                            do
                            {
                                int unitValue = unitNo;
                                unitItems[unitNo - 1] = unitValue.ToString();
                                unitNo++;
                            } while (unitNo <= step.S2ChAddNum);
                        }
                        comboBoxUnit.Items.Clear();
                        comboBoxUnit.Items.AddRange(unitItems);
                        comboBoxUnit.Text = unitItems[unitItems.Length - 1];
                    }

                    // Same timeline reset and redraw as the S1 branch, again with two decimals.
                    double timeLineXMax = getTimeLineXMax(step) * 5e-05;

                    textBoxTimeLineXMax.Text = timeLineXMax.ToString("0.00");
                    textBoxTimeLineXMin.Text = "0";
                    autoStimF1Draw(getNowStep());
                    autoStimF2Draw(getNowStep());
                }
            }
        }


        /// <summary>
        /// Deletes the selected unit of Step2PP on the channel named by comboStep2F ("S1" gives 0,
        /// anything else 1), then reloads the edit fields. The order matters: deleteSyori has just
        /// set comboBoxUnit2 to the last remaining unit, which setPulseConfig then reads. If the
        /// unit was set to "0", the fields keep their old text.
        /// </summary>
        private void buttonDeleteStep2_Click(object sender, EventArgs e)
        {
            if (this.comboStep2F.Text.Equals("S1"))
            {
                deleteSyori(Step2PP, 0, this.comboBoxUnit2);
                setPulseConfig(Step2PP, 0, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2, textBoxPre2, textBoxPost2);
            }
            else
            {
                deleteSyori(Step2PP, 1, this.comboBoxUnit2);
                setPulseConfig(Step2PP, 1, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2, textBoxPre2, textBoxPost2);
            }
        }

        /// <summary>
        /// Picks the line colour. The dialog is preset with the current colour and its result is
        /// not examined, so a cancel writes that same colour back. SizeChangeDraw then repaints
        /// with the new colour.
        /// </summary>
        private void MenuItemRawPrefLine_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = LineColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.LineColor16 = col;

            this.SizeChangeDraw();

        }

        /// <summary>
        /// Same preset, pick and repaint pattern for the background colour BackColor16.
        /// </summary>
        private void MenuItemRawPrefBack_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = BackColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.BackColor16 = col;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// Same pattern for the grid colour GridColor16.
        /// </summary>
        private void MenuItemRawPrefGrid_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = GridColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.GridColor16 = col;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// Restores all three plot colours from LineColor1, BackColor1 and GridColor1, then
        /// repaints.
        /// </summary>
        private void MenuItemRawPrefDefalt_Click(object sender, EventArgs e)
        {
            this.LineColor16 = LineColor1;
            this.BackColor16 = BackColor1;
            this.GridColor16 = GridColor1;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// This RawUp handler writes the same LineColor16 field as the Raw and Freq menus, so a
        /// pick from any of them changes one shared colour.
        /// </summary>
        private void MenuItemRawUpPrefLine_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = LineColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.LineColor16 = col;

            this.SizeChangeDraw();

        }

        /// <summary>
        /// Shared BackColor16 again, with the same dialog and cancel behaviour as the other
        /// pickers.
        /// </summary>
        private void MenuItemRawUpPrefBack_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = BackColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.BackColor16 = col;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// Shared GridColor16, picked the same way.
        /// </summary>
        private void MenuItemRawUpPrefGrid_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = GridColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.GridColor16 = col;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// Same reset to the "1" colour set as the other default handlers.
        /// </summary>
        private void MenuItemRawUpPrefDefault_Click(object sender, EventArgs e)
        {
            this.LineColor16 = LineColor1;
            this.BackColor16 = BackColor1;
            this.GridColor16 = GridColor1;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// The Freq menu picks into the same shared LineColor16.
        /// </summary>
        private void MenuItemFreqPrefLine_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = LineColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.LineColor16 = col;

            this.SizeChangeDraw();

        }

        /// <summary>
        /// The Freq menu picks into the same shared BackColor16.
        /// </summary>
        private void MenuItemFreqPrefBack_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = BackColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.BackColor16 = col;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// The Freq menu picks into the same shared GridColor16.
        /// </summary>
        private void MenuItemFreqPrefGrid_Click(object sender, EventArgs e)
        {
            colorDialogBack.Color = GridColor16;
            colorDialogBack.ShowDialog();

            Color col = colorDialogBack.Color;
            this.GridColor16 = col;

            this.SizeChangeDraw();
        }

        /// <summary>
        /// Resets the shared colours to the "1" set and repaints.
        /// </summary>
        private void MenuItemPrefDefault_Click(object sender, EventArgs e)
        {
            this.LineColor16 = LineColor1;
            this.BackColor16 = BackColor1;
            this.GridColor16 = GridColor1;

            this.SizeChangeDraw();
        }


        /// <summary>
        /// When the selected Step 1 unit changes, reloads the edit fields for the channel named by
        /// comboStep1F. It redraws only that channel's plot, with drawStimF1 for "S1" and
        /// drawStimF2 otherwise.
        /// </summary>
        private void comboBoxUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboStep1F.Text.Equals("S1"))
            {
                setPulseConfig(Step1PP, 0, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
                drawStimF1(getNowStep());
            }
            else
            {
                setPulseConfig(Step1PP, 1, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
                drawStimF2(getNowStep());
            }
        }

        /// <summary>
        /// Refreshes the fields and plot for the active stimulus tab. Tab 0 uses Step1PP and its
        /// controls, tab 1 uses Step2PP and the "2" controls, and any other tab uses StepMPP with
        /// the "M" controls and comboMNL as the channel selector. "S1" draws with drawStimF1 and
        /// anything else with drawStimF2.
        /// </summary>
        private void SetSelectStepStimConfig()
        {
            if (this.tabStim.SelectedIndex == 0)
            {
                if (this.comboStep1F.Text.Equals("S1"))
                {
                    setPulseConfig(Step1PP, 0, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
                    drawStimF1(getNowStep());
                }
                else
                {
                    setPulseConfig(Step1PP, 1, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
                    drawStimF2(getNowStep());
                }
            }
            else if (this.tabStim.SelectedIndex == 1)
            {
                if (this.comboStep2F.Text.Equals("S1"))
                {
                    setPulseConfig(Step2PP, 0, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2, textBoxPre2, textBoxPost2);
                    drawStimF1(getNowStep());
                }
                else
                {
                    setPulseConfig(Step2PP, 1, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2, textBoxPre2, textBoxPost2);
                    drawStimF2(getNowStep());
                }
            }
            else if (this.comboMNL.Text.Equals("S1"))
            {
                setPulseConfig(StepMPP, 0, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
                drawStimF1(getNowStep());
            }
            else
            {
                setPulseConfig(StepMPP, 1, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
                drawStimF2(getNowStep());
            }
        }

        /// <summary>
        /// パルスが選択された際に表示されるパルスの情報を制御する処理
        /// </summary>
        private void setPulseConfig(PulseParameters step, int F, ComboBox comboBoxPulse, ComboBox comboBoxUnit, TextBox textBoxDurationTrain, TextBox textBoxIntensity, TextBox textBoxPre, TextBox textBoxPost)
        {
            // The unit text is parsed before the channel test, so non-numeric text throws for
            // either channel. "0" leaves all five controls unchanged. Otherwise the stored strings
            // of unit index - 1 are shown as they are.
            int index = int.Parse(comboBoxUnit.Text);
            if (F == 0)
            {
                if (index != 0)
                {
                    comboBoxPulse.Text = step.PulseConfigS1[index - 1].Pulsetype;
                    textBoxDurationTrain.Text = step.PulseConfigS1[index - 1].Duration;
                    textBoxIntensity.Text = step.PulseConfigS1[index - 1].Intensity;
                    textBoxPre.Text = step.PulseConfigS1[index - 1].Pre;
                    textBoxPost.Text = step.PulseConfigS1[index - 1].Post;
                }
            }
            else if (index != 0)
            {
                comboBoxPulse.Text = step.PulseConfigS2[index - 1].Pulsetype;
                textBoxDurationTrain.Text = step.PulseConfigS2[index - 1].Duration;
                textBoxIntensity.Text = step.PulseConfigS2[index - 1].Intensity;
                textBoxPre.Text = step.PulseConfigS2[index - 1].Pre;
                textBoxPost.Text = step.PulseConfigS2[index - 1].Post;
            }
        }

        /// <summary>
        /// Applies edited values to one unit and rebuilds that channel's whole amplitude array. All
        /// inputs arrive as strings, and comboBoxUnit is the 1-based unit number, with "0" doing
        /// nothing. Unlike deleteSyori, the unit count and the array slots keep their sizes, and
        /// only the target unit's config is replaced.
        /// </summary>
        private void setPulseModify(PulseParameters step, int F, string textBoxDurationTrain, string textBoxIntensity, string textBoxPre, string textBoxPost, string comboBoxPulse, string comboBoxUnit)
        {
            if (F == 0)
            {
                int index = int.Parse(comboBoxUnit);
                if (index != 0)
                {
                    // The length pass uses the edited duration, pre and post for the target unit,
                    // since these decide how many samples it takes. Example: pre 0.1 and post 0.2
                    // with duration changed from 0.5 to 1.0 grow the unit from 16 to 26 samples.
                    int lengthAry = 0;
                    //先に配列全体の長さを求める
                    for (int k = 0; k < step.S1ChAddNum; k++)
                    {
                        float duration = float.Parse(step.PulseConfigS1[k].Duration);
                        int len3 = (int)(float.Parse(step.PulseConfigS1[k].Pre) * 20);
                        int len4 = (int)(float.Parse(step.PulseConfigS1[k].Post) * 20);
                        if (k == (index - 1))
                        {
                            duration = float.Parse(textBoxDurationTrain);
                            len3 = (int)(float.Parse(textBoxPre) * 20);
                            len4 = (int)(float.Parse(textBoxPost) * 20);
                        }
                        lengthAry += (len4 - ((int)(duration * -20))) + len3;
                    }

                    // A new array of exactly the new total is allocated, so a longer or shorter
                    // unit shifts every later unit's position.
                    step.PulseAmplitudeAry = new float[lengthAry];

                    for (int l = 0; l < lengthAry; l++)
                    {
                        step.PulseAmplitudeAry[l] = 0.0f;
                    }

                    int pos = 0;
                    // The second pass lays out each unit at pos and parses the same values as the
                    // first pass, so pos ends exactly at lengthAry. Changing the formula in one
                    // pass only would mismatch the array size.
                    for (int n = 0; n < step.S1ChAddNum; n++)
                    {
                        // For units not being edited, config is replaced by the stored item. For
                        // the edited unit it is a fresh object holding the raw edited strings,
                        // which later rebuilds parse again.
                        PulseConfigs config = new PulseConfigs();
                        float duration = float.Parse(step.PulseConfigS1[n].Duration);
                        float intensity = float.Parse(step.PulseConfigS1[n].Intensity);
                        int len3 = (int)(float.Parse(step.PulseConfigS1[n].Pre) * 20);
                        int len4 = (int)(float.Parse(step.PulseConfigS1[n].Post) * 20);
                        PulseConfigs item = step.PulseConfigS1[n];
                        // The waveform shape is taken from the stored item's Pulsetype, and for
                        // the edited unit from the edited one.
                        string pulseType = item.Pulsetype;
                        if (n == (index - 1))
                        {
                            duration = float.Parse(textBoxDurationTrain);
                            // Intensity is read from the edited text here but not in the length
                            // pass, because it does not change the sample count.
                            intensity = float.Parse(textBoxIntensity);
                            len3 = (int)(float.Parse(textBoxPre) * 20);
                            len4 = (int)(float.Parse(textBoxPost) * 20);
                            config.Pulsetype = comboBoxPulse;
                            pulseType = comboBoxPulse;
                            config.Duration = textBoxDurationTrain;
                            config.Intensity = textBoxIntensity;
                            config.Pre = textBoxPre;
                            config.Post = textBoxPost;
                        }
                        else
                        {
                            config = item;
                        }

                        // Pre gap zeros, then the pulse, then post gap zeros, in the same layout
                        // deleteSyori uses.
                        for (int m = 0; m < len3; m++)
                        {
                            step.PulseAmplitudeAry[m + pos] = 0.0f;
                        }

                        pos += len3;
                        int pulseLen = (int)(duration * 20);
                        if (0 < pulseLen)
                        {
                            int p = pos;
                            int offset = -pos;
                            do
                            {
                                // Same split as elsewhere: "Biphasic" is positive for the first
                                // (int)(duration * 10) samples and negative after that, and other
                                // types are constant.
                                if (pulseType.Equals("Biphasic"))
                                {
                                    if ((offset + p) < ((int)(duration * 10)))
                                    {
                                        step.PulseAmplitudeAry[p] = intensity;
                                    }
                                    else
                                    {
                                        step.PulseAmplitudeAry[p] = -1 * intensity;
                                    }
                                }
                                else
                                {
                                    step.PulseAmplitudeAry[p] = intensity;
                                }
                                p++;
                            } while ((offset + p) < pulseLen);
                        }
                        int negPulseLen = (int)(duration * -20);
                        pos -= negPulseLen;
                        for (int m = 0; m < len4; m++)
                        {
                            step.PulseAmplitudeAry[m + pos] = 0.0f;
                        }

                        pos += len4;
                        // The length and config are updated in place at n, since no unit is
                        // removed here.
                        step.AryLengthS1[n] = (len4 - negPulseLen) + len3;
                        step.PulseConfigS1[n] = config;
                    }

                    double timeLineXMax = getTimeLineXMax(step) * 5e-05;

                    // The timeline maximum is shown with five decimals here, whereas deleteSyori
                    // shows two.
                    textBoxTimeLineXMax.Text = timeLineXMax.ToString("0.00000");
                    textBoxTimeLineXMin.Text = "0";
                    autoStimF1Draw(getNowStep());
                    autoStimF2Draw(getNowStep());
                }
            }
            else
            {
                // S2 branch: the same edit algorithm applied to PulseConfigS2,
                // PulseAmplitudeAryS2, AryLengthS2 and S2ChAddNum.
                int index = int.Parse(comboBoxUnit);
                if (index != 0)
                {
                    int lengthAry = 0;
                    for (int k = 0; k < step.S2ChAddNum; k++)
                    {
                        float duration = float.Parse(step.PulseConfigS2[k].Duration);
                        int len3 = (int)(float.Parse(step.PulseConfigS2[k].Pre) * 20);
                        int len4 = (int)(float.Parse(step.PulseConfigS2[k].Post) * 20);
                        if (k == (index - 1))
                        {
                            duration = float.Parse(textBoxDurationTrain);
                            len3 = (int)(float.Parse(textBoxPre) * 20);
                            len4 = (int)(float.Parse(textBoxPost) * 20);
                        }
                        // As in S1, the target unit's length comes from the edited text, not from
                        // its stored config.
                        lengthAry += (len4 - ((int)(duration * -20))) + len3;
                    }

                    step.PulseAmplitudeAryS2 = new float[lengthAry];

                    for (int l = 0; l < lengthAry; l++)
                    {
                        step.PulseAmplitudeAryS2[l] = 0.0f;
                    }

                    int pos = 0;
                    for (int n = 0; n < step.S2ChAddNum; n++)
                    {
                        PulseConfigs config = new PulseConfigs();
                        float duration = float.Parse(step.PulseConfigS2[n].Duration);
                        float intensity = float.Parse(step.PulseConfigS2[n].Intensity);
                        int len3 = (int)(float.Parse(step.PulseConfigS2[n].Pre) * 20);
                        int len4 = (int)(float.Parse(step.PulseConfigS2[n].Post) * 20);
                        PulseConfigs item = step.PulseConfigS2[n];
                        string pulseType = item.Pulsetype;
                        // The edited unit takes its values and pulse type from the text arguments,
                        // and every other unit keeps its stored config.
                        if (n == (index - 1))
                        {
                            duration = float.Parse(textBoxDurationTrain);
                            intensity = float.Parse(textBoxIntensity);
                            len3 = (int)(float.Parse(textBoxPre) * 20);
                            len4 = (int)(float.Parse(textBoxPost) * 20);
                            config.Pulsetype = comboBoxPulse;
                            pulseType = comboBoxPulse;
                            config.Duration = textBoxDurationTrain;
                            config.Intensity = textBoxIntensity;
                            config.Pre = textBoxPre;
                            config.Post = textBoxPost;
                        }
                        else
                        {
                            config = item;
                        }

                        for (int m = 0; m < len3; m++)
                        {
                            step.PulseAmplitudeAryS2[m + pos] = 0.0f;
                        }

                        pos += len3;
                        int pulseLen = (int)(duration * 20);
                        if (0 < pulseLen)
                        {
                            int p = pos;
                            int offset = -pos;
                            do
                            {
                                if (pulseType.Equals("Biphasic"))
                                {
                                    if ((offset + p) < ((int)(duration * 10)))
                                    {
                                        step.PulseAmplitudeAryS2[p] = intensity;
                                    }
                                    else
                                    {
                                        step.PulseAmplitudeAryS2[p] = -1 * intensity;
                                    }
                                }
                                else
                                {
                                    step.PulseAmplitudeAryS2[p] = intensity;
                                }
                                p++;
                            } while ((offset + p) < pulseLen);
                        }
                        int negPulseLen = (int)(duration * -20);
                        pos -= negPulseLen;
                        for (int m = 0; m < len4; m++)
                        {
                            step.PulseAmplitudeAryS2[m + pos] = 0.0f;
                        }

                        pos += len4;
                        // In-place update at n, matching the S1 branch.
                        step.AryLengthS2[n] = (len4 - negPulseLen) + len3;
                        step.PulseConfigS2[n] = config;
                    }

                    double timeLineXMax = getTimeLineXMax(step) * 5e-05;


                    textBoxTimeLineXMax.Text = timeLineXMax.ToString("0.00000");
                    textBoxTimeLineXMin.Text = "0";
                    // The S2 branch redraws F2 before F1, the reverse of the S1 branch. Both use
                    // getNowStep().
                    autoStimF2Draw(getNowStep());
                    autoStimF1Draw(getNowStep());
                }
            }
        }

        #region enter押したときの処理
        private void textBoxTrain_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter triggers an update. The sender's background is set to
            // StimTextEnterBackColor before validation, so it changes even when the check fails.
            if (e.KeyCode == Keys.Return)
            {
                ((TextBoxBase)sender).BackColor = StimTextEnterBackColor;
                // When Step1Check1 returns nonzero, the Step 1 fields are applied to the selected
                // unit of Step1PP on the channel named by comboStep1F. When it returns zero, an
                // alert is shown and the step is left unchanged.
                if (Step1Check1() != 0)
                {
                    if (this.comboStep1F.Text.Equals("S1"))
                    {
                        setPulseModify(Step1PP, 0, textBoxDurationTrain.Text, textBoxIntensity.Text, textBoxPre.Text, textBoxPost.Text, comboBoxPulse.Text, this.comboBoxUnit.Text);
                    }
                    else
                    {
                        setPulseModify(Step1PP, 1, textBoxDurationTrain.Text, textBoxIntensity.Text, textBoxPre.Text, textBoxPost.Text, comboBoxPulse.Text, this.comboBoxUnit.Text);
                    }
                }
                else
                {
                    ShowAlertForm form = new ShowAlertForm("Please input a numerical value.");
                    form.ShowDialog();
                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// Calls setPulseAllUnitsIncrement on Step1PP for the channel chosen by comboStep1F, then
        /// reloads the edit fields so they show the selected unit as it is after that call.
        /// </summary>
        private void buttonInAllUnits_Click(object sender, EventArgs e)
        {
            if (this.comboStep1F.Text.Equals("S1"))
            {
                setPulseAllUnitsIncrement(Step1PP, 0);
                setPulseConfig(Step1PP, 0, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
            }
            else
            {
                setPulseAllUnitsIncrement(Step1PP, 1);
                setPulseConfig(Step1PP, 1, comboBoxPulse, comboBoxUnit, textBoxDurationTrain, textBoxIntensity, textBoxPre, textBoxPost);
            }
        }

        /// <summary>
        /// The same sequence for Step 2, using Step2PP, comboStep2F and the "2" controls.
        /// </summary>
        private void buttonInAllUnits2_Click(object sender, EventArgs e)
        {
            if (this.comboStep2F.Text.Equals("S1"))
            {
                setPulseAllUnitsIncrement(Step2PP, 0);
                setPulseConfig(Step2PP, 0, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2, textBoxPre2, textBoxPost2);
            }
            else
            {
                setPulseAllUnitsIncrement(Step2PP, 1);
                setPulseConfig(Step2PP, 1, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2, textBoxPre2, textBoxPost2);
            }
        }
    }
}
