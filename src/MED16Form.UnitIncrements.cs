/*
 * Builds and edits the stimulus pulse trains of the two channels S1 and S2 held by each
 * PulseParameters step, and links them to the stimulus panels and edit controls. Each configured
 * unit adds Pre, Duration and Post segments at 20 samples per unit value, and the float array for
 * a channel is stored in PulseAmplitudeAry or PulseAmplitudeAryS2 and then drawn. A panel click is
 * mapped to a sample index through the timeline text boxes, and then to a 1-based unit number.
 * Increment text and by-repetition flags are kept per channel, and the active tab's channel combo
 * decides which one a control reads or writes.
 */
using Microsoft.Win32;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using MelleVik;
using Microsoft.CSharp;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        #region stimulus_parent
        /// <summary>
        /// Applies the channel's auto-increment once to every Biphasic unit and rebuilds that
        /// channel's sample array; f of 0 selects S1, and any other value selects S2. Intensities
        /// move away from zero, so 2 with an increment of 0.5 becomes 2.5 and -2 becomes -2.5. The
        /// new value is written back as text into the unit's config. Non-biphasic units keep their
        /// value but are still stored again through ToString.
        /// </summary>
        private void setPulseAllUnitsIncrement(PulseParameters step, int f)
        {
            // Any exception, such as float.Parse on non-numeric text, ends the method with no
            // message. Units already processed keep their changed Intensity text.
            try
            {
                int i;
                int j;
                int num;
                int num2;
                float num3;
                float num4 = 0f;
                if (f == 0)
                {
                    // The increment is parsed even when S1 has no units, so an unparsable
                    // increment ends the method here.
                    float num5 = float.Parse(step.autoincrementS1);
                    if (step.S1ChAddNum != 0)
                    {
                        int num7 = 0;
                        string text = null;
                        // This first pass only sizes the array. Each unit needs (int)(Pre*20) +
                        // (int)(Duration*20) + (int)(Post*20) samples, with each part truncated on
                        // its own. Subtracting (int)(Duration * -20) equals adding (int)(Duration
                        // * 20) because the cast truncates toward zero. Example: Pre 1, Duration
                        // 0.5 and Post 2 give 20 + 10 + 40 = 70 samples.
                        for (num2 = 0; num2 < step.S1ChAddNum; num2++)
                        {
                            num3 = float.Parse(step.PulseConfigS1[num2].Duration);
                            int num8 = (int)(float.Parse(step.PulseConfigS1[num2].Pre) * 20.0);
                            int num9 = (int)(float.Parse(step.PulseConfigS1[num2].Post) * 20.0);
                            num7 += num9 - (int)(num3 * -20.0) + num8;
                        }
                        float[] array = new float[num7];
                        // The new array is stored in the step before it is filled, so the step
                        // already refers to it while the second pass writes into it.
                        step.PulseAmplitudeAry = array;
                        for (num = 0; num < num7; num++)
                        {
                            array[num] = 0f;
                        }
                        // i is the write position. It advances by the same three truncated counts
                        // used when sizing, which keeps every write inside the array.
                        i = 0;
                        for (num2 = 0; num2 < step.S1ChAddNum; num2++)
                        {
                            num3 = float.Parse(step.PulseConfigS1[num2].Duration);
                            float num10 = float.Parse(step.PulseConfigS1[num2].Intensity);
                            int num8 = (int)(float.Parse(step.PulseConfigS1[num2].Pre) * 20.0);
                            int num9 = (int)(float.Parse(step.PulseConfigS1[num2].Post) * 20.0);
                            text = step.PulseConfigS1[num2].Pulsetype;
                            // Only Biphasic units receive the increment. The sign of the current
                            // intensity sets the direction, and zero counts as positive.
                            if (text.Equals("Biphasic"))
                            {
                                if (num10 < 0f)
                                {
                                    num10 -= num5;
                                }
                                else
                                {
                                    num10 += num5;
                                }
                            }
                            float num11 = num10;
                            step.PulseConfigS1[num2].Intensity = num11.ToString();
                            for (num = 0; num < num8; num++)
                            {
                                array[num + i] = 0f;
                            }
                            i += num8;
                            // A Biphasic unit spends its first (int)(Duration*10) samples at
                            // +intensity and the rest at -intensity. For Duration 0.25 the pulse
                            // is 5 samples: 2 positive and 3 negative, because 2.5 truncates to 2.
                            for (j = 0; j < (int)(num3 * 20.0); j++)
                            {
                                if (text.Equals("Biphasic"))
                                {
                                    if (j < (int)(num3 * 10.0))
                                    {
                                        array[j + i] = num10;
                                    }
                                    else
                                    {
                                        array[j + i] = 0f - num10;
                                    }
                                }
                                else
                                {
                                    array[j + i] = num10;
                                }
                            }
                            i += (int)(num3 * 20.0);
                            for (num = 0; num < num9; num++)
                            {
                                array[num + i] = 0f;
                            }
                            i += num9;
                        }
                        // Only the S1 panel is redrawn, and it uses the step from getNowStep
                        // rather than the step argument.
                        autoStimF1Draw(getNowStep());
                    }
                    // Returning here keeps the S1 branch out of the S2 code below, also when S1
                    // has no units and nothing was redrawn.
                    return;
                }
                // The S2 branch follows the same rules with autoincrementS2, PulseConfigS2 and
                // PulseAmplitudeAryS2; here j holds the total sample count.
                num4 = float.Parse(step.autoincrementS2);
                if (step.S2ChAddNum != 0)
                {
                    j = 0;
                    string text = null;
                    for (num2 = 0; num2 < step.S2ChAddNum; num2++)
                    {
                        float num13 = float.Parse(step.PulseConfigS2[num2].Duration);
                        int num14 = (int)(float.Parse(step.PulseConfigS2[num2].Pre) * 20.0);
                        int num15 = (int)(float.Parse(step.PulseConfigS2[num2].Post) * 20.0);
                        j += num15 - (int)(num13 * -20.0) + num14;
                    }
                    float[] array2 = new float[j];
                    step.PulseAmplitudeAryS2 = array2;
                    for (num = 0; num < j; num++)
                    {
                        array2[num] = 0f;
                    }
                    i = 0;
                    for (num2 = 0; num2 < step.S2ChAddNum; num2++)
                    {
                        num3 = float.Parse(step.PulseConfigS2[num2].Duration);
                        float num16 = float.Parse(step.PulseConfigS2[num2].Intensity);
                        int num14 = (int)(float.Parse(step.PulseConfigS2[num2].Pre) * 20.0);
                        int num15 = (int)(float.Parse(step.PulseConfigS2[num2].Post) * 20.0);
                        text = step.PulseConfigS2[num2].Pulsetype;
                        if (text.Equals("Biphasic"))
                        {
                            if (num16 < 0f)
                            {
                                num16 -= num4;
                            }
                            else
                            {
                                num16 += num4;
                            }
                        }
                        float num17 = num16;
                        step.PulseConfigS2[num2].Intensity = num17.ToString();
                        for (num = 0; num < num14; num++)
                        {
                            array2[num + i] = 0f;
                        }
                        i += num14;
                        for (int k = 0; k < (int)(num3 * 20.0); k++)
                        {
                            if (text.Equals("Biphasic"))
                            {
                                if (k < (int)(num3 * 10.0))
                                {
                                    array2[k + i] = num16;
                                }
                                else
                                {
                                    array2[k + i] = 0f - num16;
                                }
                            }
                            else
                            {
                                array2[k + i] = num16;
                            }
                        }
                        i += (int)(num3 * 20.0);
                        for (num = 0; num < num15; num++)
                        {
                            array2[num + i] = 0f;
                        }
                        i += num15;
                    }
                    // After an S2 change both panels are redrawn, S2 first.
                    autoStimF2Draw(getNowStep());
                    autoStimF1Draw(getNowStep());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the sample array the channel would have at repetition roop, with each Biphasic
        /// intensity shifted by roop times the stored float increment. Unlike
        /// setPulseAllUnitsIncrement, it changes neither the unit configs nor the stored arrays. f
        /// of 0 selects S1, and any other value selects S2.
        /// </summary>
        private float[] getPulseAllUnitsIncrementRep(PulseParameters step, int f, int roop)
        {
            float[] array;
            if (f == 0)
            {
                // When the channel has no units, this all-zero array, sized like the stored array,
                // is what is returned; the stored array must therefore not be null.
                array = new float[step.PulseAmplitudeAry.Length];
                // Uses the float field autoincrementS1float, not the text autoincrementS1 that
                // setPulseAllUnitsIncrement parses.
                float num = step.autoincrementS1float;
                int num2 = step.S1ChAddNum;
                if (num2 != 0)
                {
                    int num4 = 0;
                    string text = null;
                    for (int i = 0; i < num2; i++)
                    {
                        float num5 = float.Parse(step.PulseConfigS1[i].Duration);
                        int num6 = (int)(float.Parse(step.PulseConfigS1[i].Pre) * 20.0);
                        int num7 = (int)(float.Parse(step.PulseConfigS1[i].Post) * 20.0);
                        num4 += num7 - (int)(num5 * -20.0) + num6;
                    }
                    array = new float[num4];
                    for (int j = 0; j < num4; j++)
                    {
                        array[j] = 0f;
                    }
                    int num8 = 0;
                    for (int k = 0; k < step.S1ChAddNum; k++)
                    {
                        float num9 = float.Parse(step.PulseConfigS1[k].Duration);
                        float num10 = float.Parse(step.PulseConfigS1[k].Intensity);
                        int num6 = (int)(float.Parse(step.PulseConfigS1[k].Pre) * 20.0);
                        int num7 = (int)(float.Parse(step.PulseConfigS1[k].Post) * 20.0);
                        text = step.PulseConfigS1[k].Pulsetype;
                        // The shift is roop times the increment, and the result is clamped so it
                        // never crosses zero. Example: 2 with increment 0.5 and roop 3 gives 3.5.
                        // Example: -1 with increment -0.3 and roop 5 gives -1 + 1.5 = 0.5, which
                        // is clamped to 0.
                        if (text.Equals("Biphasic"))
                        {
                            if (num10 < 0f)
                            {
                                num10 -= (float)roop * num;
                                if (num10 > 0f)
                                {
                                    num10 = 0f;
                                }
                            }
                            else
                            {
                                num10 = (float)roop * num + num10;
                                if (num10 < 0f)
                                {
                                    num10 = 0f;
                                }
                            }
                        }
                        for (int l = 0; l < num6; l++)
                        {
                            array[l + num8] = 0f;
                        }
                        num8 += num6;
                        // num11 is the pulse length in samples. Biphasic units flip sign after
                        // (int)(Duration*10) samples, the same as when the stored arrays are
                        // built.
                        int num11 = (int)(num9 * 20.0);
                        for (int m = 0; m < num11; m++)
                        {
                            if (text.Equals("Biphasic"))
                            {
                                if (m < (int)(num9 * 10.0))
                                {
                                    array[m + num8] = num10;
                                }
                                else
                                {
                                    array[m + num8] = 0f - num10;
                                }
                            }
                            else
                            {
                                array[m + num8] = num10;
                            }
                        }
                        num8 += (int)(num9 * 20.0);
                        for (int n = 0; n < num7; n++)
                        {
                            array[n + num8] = 0f;
                        }
                        num8 += num7;
                    }
                }
                // The S1 result is returned here; the code below handles every other value of f.
                return array;
            }
            // The S2 branch mirrors the S1 branch, using PulseConfigS2, S2ChAddNum and
            // autoincrementS2float.
            array = new float[step.PulseAmplitudeAryS2.Length];
            float num12 = step.autoincrementS2float;
            int num13 = step.S2ChAddNum;
            if (num13 != 0)
            {
                int num15 = 0;
                string text = null;
                for (int i = 0; i < num13; i++)
                {
                    float num5 = float.Parse(step.PulseConfigS2[i].Duration);
                    int num6 = (int)(float.Parse(step.PulseConfigS2[i].Pre) * 20.0);
                    int num7 = (int)(float.Parse(step.PulseConfigS2[i].Post) * 20.0);
                    num15 += num7 - (int)(num5 * -20.0) + num6;
                }
                array = new float[num15];
                for (int j = 0; j < num15; j++)
                {
                    array[j] = 0f;
                }
                int num8 = 0;
                for (int k = 0; k < step.S2ChAddNum; k++)
                {
                    float num9 = float.Parse(step.PulseConfigS2[k].Duration);
                    float num10 = float.Parse(step.PulseConfigS2[k].Intensity);
                    int num6 = (int)(float.Parse(step.PulseConfigS2[k].Pre) * 20.0);
                    int num7 = (int)(float.Parse(step.PulseConfigS2[k].Post) * 20.0);
                    text = step.PulseConfigS2[k].Pulsetype;
                    if (text.Equals("Biphasic"))
                    {
                        if (num10 < 0f)
                        {
                            num10 -= (float)roop * num12;
                            if (num10 > 0f)
                            {
                                num10 = 0f;
                            }
                        }
                        else
                        {
                            num10 = (float)roop * num12 + num10;
                            if (num10 < 0f)
                            {
                                num10 = 0f;
                            }
                        }
                    }
                    for (int l = 0; l < num6; l++)
                    {
                        // The pre-time zeros are written into the returned array, which is
                        // already zero in those slots.
                        array[l + num8] = 0f;
                    }
                    num8 += num6;
                    int num11 = (int)(num9 * 20.0);
                    for (int m = 0; m < num11; m++)
                    {
                        if (text.Equals("Biphasic"))
                        {
                            if (m < (int)(num9 * 10.0))
                            {
                                array[m + num8] = num10;
                            }
                            else
                            {
                                array[m + num8] = 0f - num10;
                            }
                        }
                        else
                        {
                            array[m + num8] = num10;
                        }
                    }
                    num8 += (int)(num9 * 20.0);
                    for (int n = 0; n < num7; n++)
                    {
                        array[n + num8] = 0f;
                    }
                    num8 += num7;
                }
            }
            return array;
        }

        /// <summary>
        /// Returns the start and end sample offsets of 1-based unit number unit in the S1 array, as
        /// [start, end]. It walks units 0 to unit-1, summing the same truncated Pre, Duration and
        /// Post counts used to build the array. Example: if each unit has Pre 1, Duration 2 and
        /// Post 1, it is 80 samples long, so unit 2 gives [80, 160]. A unit of 0 or less returns
        /// [0, 0], and unit must not exceed the number of configured units.
        /// </summary>
        private int[] getprepostF1(PulseParameters step, int unit)
        {
            int[] array = new int[2];
            int num = 0;
            int num2 = 0;
            int num6 = 0;
            int num7 = 0;
            if (0 < unit)
            {
                do
                {
                    float num3 = float.Parse(step.PulseConfigS1[num2].Duration);
                    float.Parse(step.PulseConfigS1[num2].Intensity);
                    int num4 = (int)(float.Parse(step.PulseConfigS1[num2].Pre) * 20.0);
                    int num5 = (int)(float.Parse(step.PulseConfigS1[num2].Post) * 20.0);
                    num6 = num;
                    num += num5 - (int)(num3 * -20.0) + num4;
                    num7 = num;
                    num2++;
                }
                while (num2 < unit);
            }
            array[0] = num6;
            array[1] = num7;
            return array;
        }


        /// <summary>
        /// Handles a click on the S1 panel by finding the S1 unit under the click's X pixel and
        /// selecting S1 and that unit in the active tab's controls. Both panels are then redrawn.
        /// EventArgs is cast to MouseEventArgs, so the handler depends on being raised with mouse
        /// data.
        /// </summary>
        private void panelStimF1_Click(object sender, EventArgs e)
        {
            int x = ((MouseEventArgs)e).X;
            getF1UnitNumber(getNowStep(), x);
            // Tab index 0 drives the Step 1 controls, index 1 the Step 2 controls, and any other
            // index the M controls. A click that matches no unit writes "0" into the unit box.
            if (tabStim.SelectedIndex == 0)
            {
                comboStep1F.Text = "S1";
                comboBoxUnit.Text = getF1UnitNumber(getNowStep(), x);
            }
            else if (tabStim.SelectedIndex == 1)
            {
                comboStep2F.Text = "S1";
                comboBoxUnit2.Text = getF1UnitNumber(getNowStep(), x);
            }
            else
            {
                comboMNL.Text = "S1";
                comboBoxUnitM.Text = getF1UnitNumber(getNowStep(), x);
            }
            drawStimF1(getNowStep());
            drawStimF2(getNowStep());
        }

        /// <summary>
        /// Maps pixel X on the timeline to a 1-based S1 unit number as text, or "0" when none
        /// matches. The visible range comes from the timeline min and max boxes in seconds,
        /// converted to sample indices at 20000 samples per second. WidthTimeLine pixels are spread
        /// evenly over those samples.
        /// </summary>
        private string getF1UnitNumber(PulseParameters step, int X)
        {
            try
            {
                int num = (int)(checkText(textBoxTimeLineXMin.Text) * 20000.0);
                double num2 = checkText(textBoxTimeLineXMax.Text);
                // num3 is the end sample of the visible range: (max - min)*20000 plus min*20000,
                // where min has already been truncated to an int.
                int num3 = (int)((num2 - checkText(textBoxTimeLineXMin.Text)) * 20000.0 + (float)num);
                float widthTimeLine = WidthTimeLine;
                int num4 = num3 - num;
                // num5 is pixels per sample. Example: min 0 and max 0.01 give samples 0 to 200,
                // and a width of 400 pixels gives 2 pixels per sample.
                float num5 = (float)((double)widthTimeLine / (double)(float)num4);
                int num6 = step.PulseAmplitudeAry.Length;
                float num7 = 0f;
                int num8 = 0;
                int num9 = num + 1;
                // Walks samples from min+1, adding one sample's width each step, and keeps the
                // last sample whose cumulative pixel position is at or left of X. It stops at the
                // visible end or at the array length. Example: at 2 pixels per sample and X of 41,
                // sample 20 reaches 40 and sample 21 reaches 42, so num8 becomes 20. If no sample
                // qualifies, num8 stays 0, which falls inside unit 1.
                while (num9 < num3 && num6 > num9)
                {
                    num7 = (float)((double)num7 + (double)num5);
                    if ((double)num7 <= (double)(float)X)
                    {
                        num8 = num9;
                    }
                    num9++;
                }
                int num10 = 0;
                int num12 = 0;
                int num13 = 0;
                // Finds the unit whose sample range [start, end] contains num8. Neighbouring
                // ranges share their boundary sample, so a boundary index goes to the earlier
                // unit. With 80-sample units, samples 20 and 80 are both unit 1.
                while (num13 < step.S1ChAddNum)
                {
                    float num14 = float.Parse(step.PulseConfigS1[num13].Duration);
                    float num15 = float.Parse(step.PulseConfigS1[num13].Intensity);
                    int num16 = (int)(float.Parse(step.PulseConfigS1[num13].Pre) * 20.0);
                    int num17 = (int)(float.Parse(step.PulseConfigS1[num13].Post) * 20.0);
                    num10 = num12;
                    num12 = num12 + num16 + (int)(num14 * 20.0) + num17;
                    if (num10 <= num8 && num8 <= num12)
                    {
                        return (num13 + 1).ToString();
                    }
                    num13++;
                }
                // Reached when num8 lies past the last unit or when the channel has no units.
                return "0";
            }
            catch (Exception)
            {
                // Any exception, for example from float.Parse on a unit config or from reading the
                // length of a null amplitude array, yields "0".
                return "0";
            }
        }

        /// <summary>
        /// S2 counterpart of getprepostF1. It returns [start, end] sample offsets of 1-based unit
        /// number unit within the S2 array, or [0, 0] for a unit of 0 or less.
        /// </summary>
        private int[] getprepostF2(PulseParameters step, int unit)
        {
            int[] array = new int[2];
            int num = 0;
            int num2 = 0;
            int num6 = 0;
            int num7 = 0;
            if (0 < unit)
            {
                do
                {
                    float num3 = float.Parse(step.PulseConfigS2[num2].Duration);
                    float.Parse(step.PulseConfigS2[num2].Intensity);
                    int num4 = (int)(float.Parse(step.PulseConfigS2[num2].Pre) * 20.0);
                    int num5 = (int)(float.Parse(step.PulseConfigS2[num2].Post) * 20.0);
                    num6 = num;
                    num += num5 - (int)(num3 * -20.0) + num4;
                    num7 = num;
                    num2++;
                }
                while (num2 < unit);
            }
            array[0] = num6;
            array[1] = num7;
            return array;
        }


        /// <summary>
        /// Handles a click on the S2 panel. Unlike the S1 handler, the controls change only when
        /// the click lands on an S2 unit. Both panels are redrawn either way, S2 first.
        /// </summary>
        private void panelStimF2_Click(object sender, EventArgs e)
        {
            int x = ((MouseEventArgs)e).X;
            // On a hit, the unit number is computed again for the assignment below, so the lookup
            // runs twice.
            if (!getF2UnitNumber(getNowStep(), x).Equals("0"))
            {
                if (tabStim.SelectedIndex == 0)
                {
                    comboStep1F.Text = "S2";
                    comboBoxUnit.Text = getF2UnitNumber(getNowStep(), x);
                }
                else if (tabStim.SelectedIndex == 1)
                {
                    comboStep2F.Text = "S2";
                    comboBoxUnit2.Text = getF2UnitNumber(getNowStep(), x);
                }
                else
                {
                    comboMNL.Text = "S2";
                    comboBoxUnitM.Text = getF2UnitNumber(getNowStep(), x);
                }
            }
            drawStimF2(getNowStep());
            drawStimF1(getNowStep());
        }

        /// <summary>
        /// S2 counterpart of getF1UnitNumber. It uses the same pixel-to-sample walk over the
        /// timeline range, bounded by the length of PulseAmplitudeAryS2, and then the same
        /// inclusive range search over PulseConfigS2.
        /// </summary>
        private string getF2UnitNumber(PulseParameters step, int X)
        {
            try
            {
                int num = (int)(checkText(textBoxTimeLineXMin.Text) * 20000.0);
                double num2 = checkText(textBoxTimeLineXMax.Text);
                int num3 = (int)((num2 - checkText(textBoxTimeLineXMin.Text)) * 20000.0 + (float)num);
                float widthTimeLine = WidthTimeLine;
                int num4 = num3 - num;
                float num5 = (float)((double)widthTimeLine / (double)(float)num4);
                int num6 = step.PulseAmplitudeAryS2.Length;
                float num7 = 0f;
                int num8 = 0;
                int num9 = num + 1;
                while (num9 < num3 && num6 > num9)
                {
                    num7 = (float)((double)num7 + (double)num5);
                    if ((double)num7 <= (double)(float)X)
                    {
                        num8 = num9;
                    }
                    num9++;
                }
                int num10 = 0;
                int num12 = 0;
                int num13 = 0;
                while (num13 < step.S2ChAddNum)
                {
                    float num14 = float.Parse(step.PulseConfigS2[num13].Duration);
                    float num15 = float.Parse(step.PulseConfigS2[num13].Intensity);
                    int num16 = (int)(float.Parse(step.PulseConfigS2[num13].Pre) * 20.0);
                    int num17 = (int)(float.Parse(step.PulseConfigS2[num13].Post) * 20.0);
                    num10 = num12;
                    num12 = num12 + num16 + (int)(num14 * 20.0) + num17;
                    if (num10 <= num8 && num8 <= num12)
                    {
                        return (num13 + 1).ToString();
                    }
                    num13++;
                }
                return "0";
            }
            catch (Exception)
            {
                return "0";
            }
        }
 

        /// <summary>
        /// Toggles Step1PP's by-repetition flag for the channel in comboStep1F; any text other than
        /// "S1" counts as S2. The button's fore color holds the state, with ButtonForeColor meaning
        /// off. A click while off sets the flag to 1 and applies the selected colors, and a click
        /// while on sets 0 and restores the normal colors.
        /// </summary>
        private void buttonbyrep_Click(object sender, EventArgs e)
        {
            if (comboStep1F.Text.Equals("S1"))
            {
                if (buttonbyrep.ForeColor == ButtonForeColor)
                {
                    Step1PP.addIncrementByRepS1 = 1;
                    buttonbyrep.ForeColor = ButtonForeColorSele;
                    buttonbyrep.BackColor = ButtonBackColorSele;
                }
                else
                {
                    Step1PP.addIncrementByRepS1 = 0;
                    buttonbyrep.ForeColor = ButtonForeColor;
                    buttonbyrep.BackColor = ButtonBackColor;
                }
            }
            else if (buttonbyrep.ForeColor == ButtonForeColor)
            {
                Step1PP.addIncrementByRepS2 = 1;
                buttonbyrep.ForeColor = ButtonForeColorSele;
                buttonbyrep.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step1PP.addIncrementByRepS2 = 0;
                buttonbyrep.ForeColor = ButtonForeColor;
                buttonbyrep.BackColor = ButtonBackColor;
            }
        }

        /// <summary>
        /// Shows the M step's stored increment text for the chosen channel. setAutoIncTextStep1 and
        /// setAutoIncTextStep2 do the same for Step 1 and Step 2.
        /// </summary>
        private void setAutoIncTextStepMNL()
        {
            if (comboMNL.Text.Equals("S1"))
            {
                textBoxAutoIncrementM.Text = StepMPP.autoincrementS1;
            }
            else
            {
                textBoxAutoIncrementM.Text = StepMPP.autoincrementS2;
            }
        }

        /// <summary>
        /// Sets buttonbyrep's colors from Step1PP's stored flag for the chosen channel, so the
        /// button matches the data after a channel switch; any nonzero flag counts as on.
        /// buttonbyrep_Click reads these colors back as the current state.
        /// </summary>
        private void setByRepColorStep1()
        {
            if (comboStep1F.Text.Equals("S1"))
            {
                if (Step1PP.addIncrementByRepS1 != 0)
                {
                    buttonbyrep.ForeColor = ButtonForeColorSele;
                    buttonbyrep.BackColor = ButtonBackColorSele;
                }
                else
                {
                    buttonbyrep.ForeColor = ButtonForeColor;
                    buttonbyrep.BackColor = ButtonBackColor;
                }
            }
            else if (Step1PP.addIncrementByRepS2 != 0)
            {
                buttonbyrep.ForeColor = ButtonForeColorSele;
                buttonbyrep.BackColor = ButtonBackColorSele;
            }
            else
            {
                buttonbyrep.ForeColor = ButtonForeColor;
                buttonbyrep.BackColor = ButtonBackColor;
            }
        }

        private void setAutoIncTextStep1()
        {
            if (comboStep1F.Text.Equals("S1"))
            {
                textBoxAutoIncrement.Text = Step1PP.autoincrementS1;
            }
            else
            {
                textBoxAutoIncrement.Text = Step1PP.autoincrementS2;
            }
        }

        /// <summary>
        /// Step 2 version of setByRepColorStep1, for buttonbyrep2 and Step2PP.
        /// </summary>
        private void setByRepColorStep2()
        {
            if (comboStep2F.Text.Equals("S1"))
            {
                if (Step2PP.addIncrementByRepS1 != 0)
                {
                    buttonbyrep2.ForeColor = ButtonForeColorSele;
                    buttonbyrep2.BackColor = ButtonBackColorSele;
                }
                else
                {
                    buttonbyrep2.ForeColor = ButtonForeColor;
                    buttonbyrep2.BackColor = ButtonBackColor;
                }
            }
            else if (Step2PP.addIncrementByRepS2 != 0)
            {
                buttonbyrep2.ForeColor = ButtonForeColorSele;
                buttonbyrep2.BackColor = ButtonBackColorSele;
            }
            else
            {
                buttonbyrep2.ForeColor = ButtonForeColor;
                buttonbyrep2.BackColor = ButtonBackColor;
            }
            // The enabled-state colouring is applied after the on/off colors are set.
            setButtonEnableColor(buttonbyrep2, (byte)(buttonbyrep2.Enabled ? 1 : 0));
        }

        private void setAutoIncTextStep2()
        {
            if (comboStep2F.Text.Equals("S1"))
            {
                textBoxAutoIncrement2.Text = Step2PP.autoincrementS1;
            }
            else
            {
                textBoxAutoIncrement2.Text = Step2PP.autoincrementS2;
            }
        }

        /// <summary>
        /// Stores the raw text as the increment of the chosen Step 1 channel without checking it.
        /// setPulseAllUnitsIncrement parses these strings later with float.Parse.
        /// </summary>
        private void textBoxAutoIncrement_TextChanged(object sender, EventArgs e)
        {
            if (comboStep1F.Text.Equals("S1"))
            {
                Step1PP.autoincrementS1 = textBoxAutoIncrement.Text;
            }
            else
            {
                Step1PP.autoincrementS2 = textBoxAutoIncrement.Text;
            }
        }

        /// <summary>
        /// Step 2 counterpart that stores the box text in Step2PP for the channel chosen in
        /// comboStep2F.
        /// </summary>
        private void textBoxAutoIncrement2_TextChanged(object sender, EventArgs e)
        {
            if (comboStep2F.Text.Equals("S1"))
            {
                Step2PP.autoincrementS1 = textBoxAutoIncrement2.Text;
            }
            else
            {
                Step2PP.autoincrementS2 = textBoxAutoIncrement2.Text;
            }
        }

        /// <summary>
        /// Step 2 counterpart of buttonbyrep_Click, toggling Step2PP's flags through buttonbyrep2's
        /// fore color.
        /// </summary>
        private void buttonbyrep2_Click(object sender, EventArgs e)
        {
            if (comboStep2F.Text.Equals("S1"))
            {
                if (buttonbyrep2.ForeColor == ButtonForeColor)
                {
                    Step2PP.addIncrementByRepS1 = 1;
                    buttonbyrep2.ForeColor = ButtonForeColorSele;
                    buttonbyrep2.BackColor = ButtonBackColorSele;
                }
                else
                {
                    Step2PP.addIncrementByRepS1 = 0;
                    buttonbyrep2.ForeColor = ButtonForeColor;
                    buttonbyrep2.BackColor = ButtonBackColor;
                }
            }
            else if (buttonbyrep2.ForeColor == ButtonForeColor)
            {
                Step2PP.addIncrementByRepS2 = 1;
                buttonbyrep2.ForeColor = ButtonForeColorSele;
                buttonbyrep2.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step2PP.addIncrementByRepS2 = 0;
                buttonbyrep2.ForeColor = ButtonForeColor;
                buttonbyrep2.BackColor = ButtonBackColor;
            }
        }

        /// <summary>
        /// On Enter, marks the edited box with the entry background color. If Step2Check1 returns
        /// nonzero, the Step 2 fields are applied as text to the unit named in comboBoxUnit2 on the
        /// chosen channel; a zero result shows a modal alert instead.
        /// </summary>
        private void textBoxTrain2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ((TextBoxBase)sender).BackColor = StimTextEnterBackColor;
                if (Step2Check1() != 0)
                {
                    if (comboStep2F.Text.Equals("S1"))
                    {
                        setPulseModify(Step2PP, 0, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text, textBoxPost2.Text, comboBoxPulse2.Text, comboBoxUnit2.Text);
                    }
                    else
                    {
                        setPulseModify(Step2PP, 1, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text, textBoxPost2.Text, comboBoxPulse2.Text, comboBoxUnit2.Text);
                    }
                }
                else
                {
                    new ShowAlertForm("Please input a numerical value.").ShowDialog();
                }
            }
        }

        /// <summary>
        /// Applies the M step's increment once to all units of the chosen channel, then reloads the
        /// M fields from StepMPP. The reload comes after the increment so the intensity box shows
        /// the changed value.
        /// </summary>
        private void buttonInAllUnitsM_Click(object sender, EventArgs e)
        {
            if (comboMNL.Text.Equals("S1"))
            {
                setPulseAllUnitsIncrement(StepMPP, 0);
                setPulseConfig(StepMPP, 0, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }
            else
            {
                setPulseAllUnitsIncrement(StepMPP, 1);
                setPulseConfig(StepMPP, 1, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }
        }

        /// <summary>
        /// Deletes through deleteSyori with comboBoxUnitM, then reloads the M fields from StepMPP
        /// for the same channel.
        /// </summary>
        private void buttonDeleteStepM_Click(object sender, EventArgs e)
        {
            if (comboMNL.Text.Equals("S1"))
            {
                deleteSyori(StepMPP, 0, comboBoxUnitM);
                setPulseConfig(StepMPP, 0, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }
            else
            {
                deleteSyori(StepMPP, 1, comboBoxUnitM);
                setPulseConfig(StepMPP, 1, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }
        }

        /// <summary>
        /// Stores the raw M increment text for the chosen channel without checking it.
        /// </summary>
        private void textBoxAutoIncrementM_TextChanged(object sender, EventArgs e)
        {
            if (comboMNL.Text.Equals("S1"))
            {
                StepMPP.autoincrementS1 = textBoxAutoIncrementM.Text;
            }
            else
            {
                StepMPP.autoincrementS2 = textBoxAutoIncrementM.Text;
            }
        }

        /// <summary>
        /// Adds units to the M step after StepMCheck1 accepts the fields. The unit count comes from
        /// textBoxUnitsM, and comboBoxUnitM is passed both as its text and as the control itself.
        /// </summary>
        private void buttonAddStepM_Click(object sender, EventArgs e)
        {
            if (StepMCheck1() != 0)
            {
                if (comboMNL.Text.Equals("S1"))
                {
                    ComboBox sender2 = comboBoxUnitM;
                    setStepF(StepMPP, 0, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text, textBoxPostM.Text, comboBoxPulseM.Text, sender2.Text, sender2, textBoxUnitsM.Text, 1);
                }
                else
                {
                    ComboBox sender2 = comboBoxUnitM;
                    setStepF(StepMPP, 1, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text, textBoxPostM.Text, comboBoxPulseM.Text, sender2.Text, sender2, textBoxUnitsM.Text, 1);
                }
            }
            else
            {
                new ShowAlertForm("Please input a numerical value.").ShowDialog();
            }
        }

        /// <summary>
        /// M counterpart of textBoxTrain2_KeyDown, validated by StepMCheck1 and applied to StepMPP.
        /// </summary>
        private void textBoxTrainM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ((TextBoxBase)sender).BackColor = StimTextEnterBackColor;
                if (StepMCheck1() != 0)
                {
                    if (comboMNL.Text.Equals("S1"))
                    {
                        setPulseModify(StepMPP, 0, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text, textBoxPostM.Text, comboBoxPulseM.Text, comboBoxUnitM.Text);
                    }
                    else
                    {
                        setPulseModify(StepMPP, 1, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text, textBoxPostM.Text, comboBoxPulseM.Text, comboBoxUnitM.Text);
                    }
                }
                else
                {
                    new ShowAlertForm("Please input a numerical value.").ShowDialog();
                }
            }
        }

        /// <summary>
        /// When another Step 2 unit is chosen, loads its settings into the Step 2 fields and
        /// redraws only the chosen channel's panel.
        /// </summary>
        private void comboBoxUnit2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboStep2F.Text.Equals("S1"))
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

        /// <summary>
        /// Same as comboBoxUnit2_SelectedIndexChanged, for the M controls and StepMPP.
        /// </summary>
        private void comboBoxUnitM_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboMNL.Text.Equals("S1"))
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
        /// Sets the timeline to run from 0 to the length of the current step's longer channel
        /// array, then redraws both panels. Each sample is 5E-05 seconds, which matches the 20000
        /// samples per second used by the click mapping; for example, 3000 samples give "0.15000".
        /// A channel with no units is ignored, and if neither channel has units the boxes keep
        /// their text.
        /// </summary>
        private void Stimautoscale()
        {
            PulseParameters nowStep = getNowStep();
            int s1ChAddNum = nowStep.S1ChAddNum;
            if (s1ChAddNum != 0 && nowStep.S2ChAddNum != 0)
            {
                float[] pulseAmplitudeAry = nowStep.PulseAmplitudeAry;
                float[] pulseAmplitudeAryS = nowStep.PulseAmplitudeAryS2;
                // When the lengths are equal the S1 array is used, which gives the same value.
                if (pulseAmplitudeAry.Length < pulseAmplitudeAryS.Length)
                {
                    float num = (float)pulseAmplitudeAryS.Length * 5E-05f;
                    textBoxTimeLineXMax.Text = num.ToString("0.00000");
                }
                else
                {
                    float num2 = (float)pulseAmplitudeAry.Length * 5E-05f;
                    textBoxTimeLineXMax.Text = num2.ToString("0.00000");
                }
                textBoxTimeLineXMin.Text = "0";
            }
            else if (s1ChAddNum != 0)
            {
                float num3 = (float)nowStep.PulseAmplitudeAry.Length * 5E-05f;
                textBoxTimeLineXMax.Text = num3.ToString("0.00000");
                textBoxTimeLineXMin.Text = "0";
            }
            else if (nowStep.S2ChAddNum != 0)
            {
                float num4 = (float)nowStep.PulseAmplitudeAryS2.Length * 5E-05f;
                textBoxTimeLineXMax.Text = num4.ToString("0.00000");
                textBoxTimeLineXMin.Text = "0";
            }
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());
        }

        /// <summary>
        /// Double-clicking the timeline restores the automatic range.
        /// </summary>
        private void pictureBoxTimeLine_DoubleClick(object sender, EventArgs e)
        {
            Stimautoscale();
        }
        #endregion
    }
}
