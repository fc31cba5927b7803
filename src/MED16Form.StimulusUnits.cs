/*
 * Builds and edits the sampled stimulation waveforms for the two outputs of a step, and wires the
 * buttons and text boxes that drive them. An add button first checks that every input text parses
 * as a number, then calls setStepF with the step and output that match the tab's selector.
 * setStepF checks the new total length against the record time, then regenerates the whole
 * amplitude array from every unit's stored text settings. After that it updates the X-axis limits,
 * the unit selector and both previews. getNowStep maps the selected tab to its step object, so
 * redraws always follow the visible tab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Inserts addUnits identical pulse units into output S1 (f == 0) or S2 (any other f) of
        /// step and rebuilds that output's sample array from scratch. It returns 1 on success and 0
        /// when the pattern would be longer than the record time. A non-zero manualtf skips the
        /// record-time check.
        /// </summary>
        private int setStepF(PulseParameters step, int f, string textBoxDurationTrain, 
            string textBoxIntensity, string textBoxPre, string textBoxPost, 
            string comboBoxPulse, string comboBoxUnits, ComboBox comboBoxUnitObj, 
            string textBoxUnits, byte manualtf)
        {
            // Unit number, counted from 1, after which the new units go; 0 puts them before every
            // existing unit.
            int insertAfter = int.Parse(comboBoxUnitObj.Text);
            int addUnits = int.Parse(textBoxUnits);
            // Sample count of the rebuilt waveform. It is the sum of pre + pulse + post samples
            // for each unit and sizes PulseAmplitudeAry, so it must use the same truncations as
            // the rebuild loop below.
            int totalLength = 0;

            if (f == 0)
            {
                // Existing units are always added to the length, since the rebuild renders them all.
                if (step.S1ChAddNum > 0)
                {
                    for (int i = 0; i < step.S1ChAddNum; i++)
                    {
                        float existingDuration = float.Parse(step.PulseConfigS1[i].Duration);
                        // Each value is multiplied by 20 to give samples. Because one sample
                        // counts as 0.00005 s in the time checks below, 20 samples make 1 ms, so
                        // Duration, Pre and Post are read as milliseconds. Each part is truncated
                        // to int on its own, just as in the rebuild loop, so the summed length
                        // matches the positions written there.
                        int existingPre = (int)(double.Parse(step.PulseConfigS1[i].Pre) * 20.0);
                        totalLength += (int)(double.Parse(step.PulseConfigS1[i].Post) * 20.0) + (int)(existingDuration * 20.0) + existingPre;
                    }
                }
                // All new units share one set of settings, so this adds the same per-unit length
                // addUnits times.
                for (int i = 0; i < addUnits; i++)
                {
                    float newDuration = float.Parse(textBoxDurationTrain);
                    int newPre = (int)(double.Parse(textBoxPre) * 20.0);
                    totalLength += (int)(double.Parse(textBoxPost) * 20.0) + (int)(newDuration * 20.0) + newPre;
                }

                // Record time is hours × 3600 + minutes × 60 + seconds. For example, 0 h 1 min 0 s
                // gives 60 s, which allows at most 1,200,000 samples at 0.00005 s each.
                if (manualtf == 0)
                {
                    float recordTime = float.Parse(comboBoxHours.Text) * 3600f;
                    recordTime = (float)(float.Parse(comboBoxMin.Text) * 60.0 + recordTime);
                    if ((float)totalLength * (double)0.00005f > (float)(float.Parse(comboBoxSec.Text) + (double)recordTime))
                    {
                        new ShowAlertForm("A stimulation pattern must be shorter than the record time.").ShowDialog();
                        // The check runs before any array is replaced, so a rejected insert leaves
                        // step exactly as it was.
                        return 0;
                    }
                }

                // The existing configs are copied out first because PulseConfigS1 is reallocated
                // just below and the old array would otherwise be lost.
                PulseConfigs[] previous = new PulseConfigs[step.S1ChAddNum];
                for (int i = 0; i < step.S1ChAddNum; i++)
                {
                    previous[i] = step.PulseConfigS1[i];
                }
                int count = step.S1ChAddNum + addUnits;
                step.AryLengthS1 = new int[count];
                step.PulseConfigS1 = new PulseConfigs[count];
                step.PulseAmplitudeAry = new float[totalLength];

                // pos is the next free sample, unitIndex is the next slot in the new config
                // arrays, and offset maps a slot to the old unit index. offset is 0 before the
                // insertion point and -1 after it, because the insertion slot consumes one loop
                // pass without reading an old unit.
                int pos = 0;
                int unitIndex = 0;
                int offset = 0;
                // The loop runs one pass more than there are old units, so the insertion can land
                // after the last one. With 3 old units and insertAfter 2, slots 0 and 1 copy old
                // units 0 and 1, slot 2 adds the new units, and slot 3 copies old unit 2.
                for (int slot = 0; slot < step.S1ChAddNum + 1; slot++)
                {
                    if (slot == insertAfter)
                    {
                        for (int n = 0; n < addUnits; n++)
                        {
                            PulseConfigs config = new PulseConfigs();
                            float duration = float.Parse(textBoxDurationTrain);
                            float intensity = float.Parse(textBoxIntensity);
                            int pre = (int)(double.Parse(textBoxPre) * 20.0);
                            int post = (int)(double.Parse(textBoxPost) * 20.0);
                            config.Pulsetype = comboBoxPulse;
                            config.Duration = textBoxDurationTrain;
                            config.Intensity = textBoxIntensity;
                            config.Pre = textBoxPre;
                            config.Post = textBoxPost;

                            // The pre pause is written as explicit zero samples ahead of the
                            // pulse.
                            for (int k = 0; k < pre; k++)
                            {
                                step.PulseAmplitudeAry[pos + k] = 0f;
                            }
                            pos += pre;
                            int pulseLength = (int)(duration * 20.0);
                            for (int k = 0; k < pulseLength; k++)
                            {
                                // A biphasic pulse is positive for its first half and negative for
                                // the rest. With a duration of 0.5, pulseLength is 10 and the
                                // split is at (int)(0.5 × 10) = 5, so samples 0–4 are +intensity
                                // and samples 5–9 are −intensity. A monophasic pulse stays
                                // +intensity throughout.
                                if (comboBoxPulse.Equals("Biphasic") && k >= (int)(duration * 10.0))
                                {
                                    step.PulseAmplitudeAry[pos + k] = -intensity;
                                }
                                else
                                {
                                    step.PulseAmplitudeAry[pos + k] = intensity;
                                }
                            }
                            pos += pulseLength;
                            for (int k = 0; k < post; k++)
                            {
                                step.PulseAmplitudeAry[pos + k] = 0f;
                            }
                            pos += post;
                            // The unit's length in samples is stored next to its config, in the
                            // same order as the units in the waveform.
                            step.AryLengthS1[unitIndex] = post + pulseLength + pre;
                            step.PulseConfigS1[unitIndex] = config;
                            unitIndex++;
                        }
                        // From here on, each later slot reads the old unit one index lower.
                        offset = -1;
                    }
                    else
                    {
                        // Old units are rendered again from their stored text settings, so their
                        // samples are regenerated rather than copied from the previous array.
                        PulseConfigs config = previous[slot + offset];
                        float duration = float.Parse(config.Duration);
                        float intensity = float.Parse(config.Intensity);
                        int pre = (int)(double.Parse(config.Pre) * 20.0);
                        int post = (int)(double.Parse(config.Post) * 20.0);
                        string pulseType = config.Pulsetype;

                        for (int k = 0; k < pre; k++)
                        {
                            step.PulseAmplitudeAry[pos + k] = 0f;
                        }
                        pos += pre;
                        int pulseLength = (int)(duration * 20.0);
                        for (int k = 0; k < pulseLength; k++)
                        {
                            if (pulseType.Equals("Biphasic") && k >= (int)(duration * 10.0))
                            {
                                step.PulseAmplitudeAry[pos + k] = -intensity;
                            }
                            else
                            {
                                step.PulseAmplitudeAry[pos + k] = intensity;
                            }
                        }
                        pos += pulseLength;
                        for (int k = 0; k < post; k++)
                        {
                            step.PulseAmplitudeAry[pos + k] = 0f;
                        }
                        pos += post;
                        step.AryLengthS1[unitIndex] = post + pulseLength + pre;
                        step.PulseConfigS1[unitIndex] = config;
                        unitIndex++;
                    }
                }

                // The count is raised only after the rebuild, because the loop above bounds itself
                // by the old count.
                step.S1ChAddNum += addUnits;
                // The X-axis maximum comes from the longer of the two outputs, converted from
                // samples to seconds. For example, 20,000 samples display as 1.00000.
                double timeLineMax = getTimeLineXMax(step) * 5e-05;
                textBoxTimeLineXMax.Text = timeLineMax.ToString("0.00000");
                textBoxTimeLineXMin.Text = "0";
                string[] unitNumbers = new string[step.S1ChAddNum];
                for (int i = 1; i <= step.S1ChAddNum; i++)
                {
                    unitNumbers[i - 1] = i.ToString();
                }
                // The unit selector is refilled with 1..count and set to the last unit, so the
                // next insert defaults to appending at the end.
                comboBoxUnitObj.Items.Clear();
                comboBoxUnitObj.Items.AddRange((object[])unitNumbers);
                comboBoxUnitObj.Text = unitNumbers.Length > 0 ? unitNumbers[unitNumbers.Length - 1] : "0";
                // Both previews are redrawn for the step on the selected tab, not necessarily the
                // step passed in.
                autoStimF1Draw(getNowStep());
                autoStimF2Draw(getNowStep());
                return 1;
            }

            // Output S2 follows the same steps as S1, using the S2ChAddNum, PulseConfigS2,
            // AryLengthS2 and PulseAmplitudeAryS2 members.
            if (step.S2ChAddNum > 0)
            {
                for (int i = 0; i < step.S2ChAddNum; i++)
                {
                    float existingDuration = float.Parse(step.PulseConfigS2[i].Duration);
                    int existingPre = (int)(double.Parse(step.PulseConfigS2[i].Pre) * 20.0);
                    totalLength += (int)(double.Parse(step.PulseConfigS2[i].Post) * 20.0) + (int)(existingDuration * 20.0) + existingPre;
                }
            }
            for (int i = 0; i < addUnits; i++)
            {
                float newDuration = float.Parse(textBoxDurationTrain);
                int newPre = (int)(double.Parse(textBoxPre) * 20.0);
                totalLength += (int)(double.Parse(textBoxPost) * 20.0) + (int)(newDuration * 20.0) + newPre;
            }

            // The record-time check uses the same seconds arithmetic as for S1, and a rejection
            // returns 0 before anything changes.
            if (manualtf == 0)
            {
                float recordTime = float.Parse(comboBoxHours.Text) * 3600f;
                recordTime = (float)(float.Parse(comboBoxMin.Text) * 60.0 + recordTime);
                if ((float)totalLength * (double)0.00005f > (float)(float.Parse(comboBoxSec.Text) + (double)recordTime))
                {
                    new ShowAlertForm("A stimulation pattern must be shorter than the record time.").ShowDialog();
                    return 0;
                }
            }

            // The S2 configs are copied out before PulseConfigS2 is reallocated.
            PulseConfigs[] previous2 = new PulseConfigs[step.S2ChAddNum];
            for (int i = 0; i < step.S2ChAddNum; i++)
            {
                previous2[i] = step.PulseConfigS2[i];
            }
            int count2 = step.S2ChAddNum + addUnits;
            step.AryLengthS2 = new int[count2];
            step.PulseConfigS2 = new PulseConfigs[count2];
            step.PulseAmplitudeAryS2 = new float[totalLength];

            int pos2 = 0;
            int unitIndex2 = 0;
            int offset2 = 0;
            // The insertion rule is the same as for S1: slots up to insertAfter copy old units at
            // the same index, and later slots read one index lower through offset2.
            for (int slot = 0; slot < step.S2ChAddNum + 1; slot++)
            {
                if (slot == insertAfter)
                {
                    for (int n = 0; n < addUnits; n++)
                    {
                        PulseConfigs config = new PulseConfigs();
                        float duration = float.Parse(textBoxDurationTrain);
                        float intensity = float.Parse(textBoxIntensity);
                        int pre = (int)(double.Parse(textBoxPre) * 20.0);
                        int post = (int)(double.Parse(textBoxPost) * 20.0);
                        config.Pulsetype = comboBoxPulse;
                        config.Duration = textBoxDurationTrain;
                        config.Intensity = textBoxIntensity;
                        config.Pre = textBoxPre;
                        config.Post = textBoxPost;

                        for (int k = 0; k < pre; k++)
                        {
                            step.PulseAmplitudeAryS2[pos2 + k] = 0f;
                        }
                        pos2 += pre;
                        int pulseLength = (int)(duration * 20.0);
                        for (int k = 0; k < pulseLength; k++)
                        {
                            if (comboBoxPulse.Equals("Biphasic") && k >= (int)(duration * 10.0))
                            {
                                step.PulseAmplitudeAryS2[pos2 + k] = -intensity;
                            }
                            else
                            {
                                step.PulseAmplitudeAryS2[pos2 + k] = intensity;
                            }
                        }
                        pos2 += pulseLength;
                        for (int k = 0; k < post; k++)
                        {
                            step.PulseAmplitudeAryS2[pos2 + k] = 0f;
                        }
                        pos2 += post;
                        step.AryLengthS2[unitIndex2] = post + pulseLength + pre;
                        step.PulseConfigS2[unitIndex2] = config;
                        unitIndex2++;
                    }
                    // Later S2 slots read previous2 one index lower.
                    offset2 = -1;
                }
                else
                {
                    PulseConfigs config = previous2[slot + offset2];
                    float duration = float.Parse(config.Duration);
                    float intensity = float.Parse(config.Intensity);
                    int pre = (int)(double.Parse(config.Pre) * 20.0);
                    int post = (int)(double.Parse(config.Post) * 20.0);
                    string pulseType = config.Pulsetype;

                    for (int k = 0; k < pre; k++)
                    {
                        step.PulseAmplitudeAryS2[pos2 + k] = 0f;
                    }
                    pos2 += pre;
                    int pulseLength = (int)(duration * 20.0);
                    for (int k = 0; k < pulseLength; k++)
                    {
                        if (pulseType.Equals("Biphasic") && k >= (int)(duration * 10.0))
                        {
                            step.PulseAmplitudeAryS2[pos2 + k] = -intensity;
                        }
                        else
                        {
                            step.PulseAmplitudeAryS2[pos2 + k] = intensity;
                        }
                    }
                    pos2 += pulseLength;
                    for (int k = 0; k < post; k++)
                    {
                        step.PulseAmplitudeAryS2[pos2 + k] = 0f;
                    }
                    pos2 += post;
                    step.AryLengthS2[unitIndex2] = post + pulseLength + pre;
                    step.PulseConfigS2[unitIndex2] = config;
                    unitIndex2++;
                }
            }

            // The S2 unit count grows only after the rebuild, which relied on the old count.
            step.S2ChAddNum += addUnits;
            double timeLineMax2 = getTimeLineXMax(step) * 5e-05;
            textBoxTimeLineXMax.Text = timeLineMax2.ToString("0.00000");
            textBoxTimeLineXMin.Text = "0";
            string[] unitNumbers2 = new string[step.S2ChAddNum];
            for (int i = 1; i <= step.S2ChAddNum; i++)
            {
                unitNumbers2[i - 1] = i.ToString();
            }
            comboBoxUnitObj.Items.Clear();
            comboBoxUnitObj.Items.AddRange((object[])unitNumbers2);
            comboBoxUnitObj.Text = unitNumbers2.Length > 0 ? unitNumbers2[unitNumbers2.Length - 1] : "0";
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());
            return 1;
        }

        /// <summary>
        /// Returns the S1 sample count, or 0 when the step or its array is null.
        /// </summary>
        private int getTimeLineXMaxF1(PulseParameters step)
        {
            int length = 0;
            try
            {
                if (step != null && step.PulseAmplitudeAry != null)
                {
                    length = step.PulseAmplitudeAry.Length;
                }
                else
                {
                    length = 0;
                }
            }
            catch (Exception)
            {
                length = 0;
            }
            return length;
        }

        /// <summary>
        /// Returns the S2 sample count, or 0 when the step or its array is null.
        /// </summary>
        private int getTimeLineXMaxF2(PulseParameters step)
        {
            int length = 0;
            try
            {
                if (step != null && step.PulseAmplitudeAryS2 != null)
                {
                    length = step.PulseAmplitudeAryS2.Length;
                }
                else
                {
                    length = 0;
                }
            }
            catch (Exception)
            {
                length = 0;
            }
            return length;
        }

        /// <summary>
        /// Returns the larger of the two outputs' sample counts, which is the timeline length that
        /// setStepF converts to seconds.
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
            }
            catch (Exception)
            {
                length = 0;
            }
            return length;
        }

        /// <summary>
        /// Adds units to the first tab's step. The comboStep1F text "S1" selects output 0, and any
        /// other text selects output 1. The record-time check is always enforced because manualtf
        /// is 0.
        /// </summary>
        private void buttonAddStep1_Click(object sender, EventArgs e)
        {
            if (Step1Check1() != 0)
            {
                if (comboStep1F.Text.Equals("S1"))
                {
                    setStepF(Step1PP, 0, textBoxDurationTrain.Text, textBoxIntensity.Text, textBoxPre.Text, textBoxPost.Text,
                        comboBoxPulse.Text, comboBoxUnit.Text, comboBoxUnit, textBoxUnits.Text, 0);
                }
                else
                {
                    setStepF(Step1PP, 1, textBoxDurationTrain.Text, textBoxIntensity.Text, textBoxPre.Text, textBoxPost.Text,
                        comboBoxPulse.Text, comboBoxUnit.Text, comboBoxUnit, textBoxUnits.Text, 0);
                }
            }
            else
            {
                new ShowAlertForm("Please input a numerical value.").ShowDialog();
            }
        }

        /// <summary>
        /// Returns 1 only when every first-tab input parses as a number, the unit fields as int. It checks the intensity
        /// through getIntensityValue rather than as raw text.
        /// </summary>
        private byte Step1Check1()
        {
            try
            {
                int.Parse(comboBoxUnit.Text);
                float.Parse(textBoxDurationTrain.Text);
                float.Parse(getIntensityValue(textBoxIntensity));
                float.Parse(textBoxPre.Text);
                float.Parse(textBoxPost.Text);
                int.Parse(textBoxUnits.Text);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This check does the same for the second tab's controls.
        /// </summary>
        private byte Step2Check1()
        {
            try
            {
                int.Parse(comboBoxUnit2.Text);
                float.Parse(textBoxDurationTrain2.Text);
                float.Parse(getIntensityValue(textBoxIntensity2));
                float.Parse(textBoxPre2.Text);
                float.Parse(textBoxPost2.Text);
                int.Parse(textBoxUnits2.Text);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// This check does the same for the controls with the M suffix.
        /// </summary>
        private byte StepMCheck1()
        {
            try
            {
                int.Parse(comboBoxUnitM.Text);
                float.Parse(textBoxDurationTrainM.Text);
                float.Parse(getIntensityValue(textBoxIntensityM));
                float.Parse(textBoxPreM.Text);
                float.Parse(textBoxPostM.Text);
                int.Parse(textBoxUnitsM.Text);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// initialSettingLastOneMemory is called only while PaintTatiagari is non-zero.
        /// </summary>
        private void panelStimF1_Paint(object sender, PaintEventArgs e)
        {
            if (PaintTatiagari != 0)
            {
                initialSettingLastOneMemory();
            }
        }

        /// <summary>
        /// A double-click hides the Y-limit box without redrawing.
        /// </summary>
        private void textBoxStimF1Ymax_DoubleClick(object sender, EventArgs e)
        {
            if (textBoxStimF1Ymax.Visible)
            {
                textBoxStimF1Ymax.Visible = false;
            }
        }

        private void textBoxStimF1Ymin_DoubleClick(object sender, EventArgs e)
        {
            if (textBoxStimF1Ymin.Visible)
            {
                textBoxStimF1Ymin.Visible = false;
            }
        }

        /// <summary>
        /// Pressing Enter hides the box and redraws the S1 preview for the current tab's step, but
        /// only while Tatiagari is 0.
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
        /// The selected unit is deleted from the chosen output first, so setPulseConfig then fills
        /// the edit controls from the step after deletion.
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
        /// Tab index 0 maps to Step1PP and index 1 to Step2PP; any other index falls through to
        /// StepMPP.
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
            if (textBoxStimF2Ymax.Visible)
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
            if (textBoxStimF2Ymin.Visible)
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
        /// Returns 1 only when the output has a channel assigned (not -1) and holds at least one
        /// unit. S == 0 means output S1, and any other value means S2.
        /// </summary>
        private byte getStimOnOrOff(PulseParameters step, int S)
        {
            if (S == 0)
            {
                if (step.S1Ch != -1)
                {
                    return (byte)(step.S1ChAddNum == 0 ? 0 : 1);
                }
                return 0;
            }
            if (step.S2Ch != -1)
            {
                return (byte)(step.S2ChAddNum == 0 ? 0 : 1);
            }
            return 0;
        }

        /// <summary>
        /// The second tab uses its own controls; "S1" in comboStep2F selects output 0, and anything
        /// else selects output 1.
        /// </summary>
        private void buttonAddStep2_Click(object sender, EventArgs e)
        {
            if (Step2Check1() != 0)
            {
                if (comboStep2F.Text.Equals("S1"))
                {
                    setStepF(Step2PP, 0, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text, textBoxPost2.Text,
                        comboBoxPulse2.Text, comboBoxUnit2.Text, comboBoxUnit2, textBoxUnits2.Text, 0);
                }
                else
                {
                    setStepF(Step2PP, 1, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text, textBoxPost2.Text,
                        comboBoxPulse2.Text, comboBoxUnit2.Text, comboBoxUnit2, textBoxUnits2.Text, 0);
                }
            }
            else
            {
                new ShowAlertForm("Please input a numerical value.").ShowDialog();
            }
        }
    }
}
