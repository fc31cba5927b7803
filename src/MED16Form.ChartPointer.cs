/*
 * Shows values for chart points under the mouse, picks a channel from a click on the raw-data
 * grid, and copies two chart panels to the clipboard as images. The hover handler picks one of six
 * hit-test methods: Mode chooses EP, spike-frequency or ISI data, and ReplayMode chooses the
 * reader or the live acquisition object. Each hit-test rebuilds the chart's value-to-pixel mapping
 * from the panel size, the stored y range and the x-range text boxes scaled by EpXScale. It then
 * scans the points in order and returns the first one within PointRadius pixels of the cursor, or
 * -1 in its first element when none is near. The click handler writes selectCh, SelectOneCh and,
 * in replay, reader.selectch, which later hover lookups use as the channel to scan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Places the floating pointerinfo label near the cursor, then runs the hit-test that
        /// matches the current chart and data source and shows, hides or refills the label. The
        /// label is shown only while a point is under the cursor.
        /// </summary>
        private void panelFreq_MouseMove(object sender, MouseEventArgs e)
        {

            // Cursor coordinates are relative to panelFreq, so the form position, the
            // panelFreqDodai position and the margin and scroll offsets are added to get the label
            // position. For example, form Left 100, dodai Left 20, MarginYRaw 30, yokoidouRaw 0
            // and e.X 50 give Left 200.
            double dodaiLeft = panelFreqDodai.Left + Left;
            double offsetX = MarginYRaw + dodaiLeft + yokoidouRaw;
            pointerinfo.Left = (int)((float)e.X + offsetX);
            double dodaiTop = panelFreqDodai.Top + Top;
            double offsetY = YohakuTRaw + dodaiTop + tateidouRaw;
            // The label is lifted 60 pixels above the pointer so it does not sit under the cursor.
            pointerinfo.Top = (int)((float)e.Y + offsetY - 60.0);
            // The label box is sized to its text plus 10 pixels of width and 5 of height.
            pointerinfo.Width = pointerinfo.getLabelSizeWidth() + 10;
            pointerinfo.Height = pointerinfo.getLabelSizeHeight() + 5;
            // Mode 1 uses EP amplitude points, Mode 0 uses spike-frequency points, and every other
            // value uses ISI points. Each branch follows the same show, hide or fill pattern.
            switch (Mode)
            {
                case 1:
                    {
                        // In replay, nothing happens unless the reader is drawing, so the label
                        // keeps whatever state it had.
                        if (ReplayMode != 0)
                        {
                            if (reader.DrawInProgress != 0)
                            {
                                float[] readEPZahyou = getReadEPZahyou(e.X, e.Y);
                                // A first element of -1 means no point is near the cursor. The
                                // showing flag makes Show and Hide run only when the visibility
                                // actually changes, not on every mouse move.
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

                                    // Replay EP results carry only time and amplitude, so the
                                    // two-value label setter is used.
                                    pointerinfo.setLabelText(readEPZahyou);
                                }
                            }
                        }
                        else
                        {
                            // In live mode, nothing is done until acquisition drawing has started;
                            // break leaves the label as it was.
                            if (acquisition.DrawFlag == 0)
                            {
                                break;
                            }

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

                                // Live EP results carry four values, the last two being stimulus
                                // intensities, so the Stim variant of the label setter is used.
                                pointerinfo.setLabelTextStim(recEPZahyou);
                            }
                        }

                        break;
                    }
                case 0:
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

                                    // Spike-frequency and ISI results both use the spike label
                                    // setter with a time and a value.
                                    pointerinfo.setLabelTextSpike(readFreqSpikeZahyou);
                                }
                            }
                        }
                        else
                        {
                            if (acquisition.DrawFlag == 0)
                            {
                                break;
                            }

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

                        break;
                    }
                default:
                    {
                        if (ReplayMode != 0)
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
                        else
                        {
                            if (acquisition.DrawFlag == 0)
                            {
                                break;
                            }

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

                        break;
                    }
            }

        }


        /// <summary>
        /// Hit-tests replay spike-frequency points for the reader's selected channel. It returns
        /// {time/1000 rounded to 0.1, plotted value}, or {-1, -1} when no point is within
        /// PointRadius of (xMP, yMP).
        /// </summary>
        private float[] getReadFreqSpikeZahyou(int xMP, int yMP)
        {
            float[] array = new float[2];
            float width = panelFreq.Width;
            float height = panelFreq.Height;
            float yMin = freqyMin;
            float yMax = freqyMax;
            // The y mapping is pixel = yOrigin - value*yScale, so yMax lands at the top edge and
            // yMin at the bottom. For height 200 and a range of 0 to 100, yScale is 2 and a value
            // of 25 maps to 200-50 = 150.
            float yScale = (float)(height / ((double)yMax - (double)yMin));
            float yOrigin = (float)((double)yScale * (double)yMax);
            // The x-range text boxes are scaled by EpXScale into data time units. For box values 0
            // and 10 with EpXScale 1000, the range is 0 to 10000.
            double xMinText = checkText(textBoxFreqXMin.Text);
            double xMin = ((float)EpXScale) * xMinText;
            double xMaxText = checkText(textBoxFreqXMax.Text);
            double xMax = ((float)EpXScale) * xMaxText;
            // Every hover rewrites freqxMin and freqxMax with the range read from the text boxes.
            freqxMin = (float)xMin;
            freqxMax = (float)xMax;
            // The span is truncated to an integer before dividing. For width 500 and a span of
            // 10000, xScale is 0.05, so a spike at time 2000 maps to x = 100.
            float xScale = (float)(width / (double)(float)(int)(xMax - xMin));
            var reader = this.reader;
            int selectch = reader.selectch;
            // Points are scanned from the first spike, and the method returns on the first match.
            // Where points overlap, the earliest one wins.
            int spikeCount = (int)reader.spikeIndex;
            if (0 < spikeCount)
            {
                double[] spikeTime = reader.spikeTime;
                for (int index = 0; index < spikeCount; index++)
                {
                    double time = spikeTime[index];
                    // Spikes outside the visible x range are skipped before any pixel maths.
                    if (time >= xMin && time <= xMax)
                    {
                        float x = (float)((time - xMin) * xScale);
                        float y = (float)(yOrigin + 0.0 - (double)reader.SpikeData[selectch][index] * (double)yScale);
                        int radius = PointRadius;
                        // The hit area is a square of side 2*PointRadius centred on the cursor,
                        // with edges included. With PointRadius 4 and the cursor at (100,150), x
                        // must lie in 96..104 and y in 146..154.
                        if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                        {
                            // The time is divided by 1000 here, not by EpXScale, and rounded to
                            // one decimal place. A spike at 2000 is reported as 2.0.
                            array[0] = (float)Math.Round((double)(float)(spikeTime[index] / 1000.0), 1);
                            array[1] = reader.SpikeData[reader.selectch][index];
                            return array;
                        }
                    }
                }
            }

            array[0] = -1f;
            array[1] = -1f;
            return array;
        }

        /// <summary>
        /// Same lookup as the replay version, but it reads the live acquisition arrays and uses the
        /// form's selectCh as the channel.
        /// </summary>
        private float[] getRecFreqSpikeZahyou(int xMP, int yMP)
        {
            float[] array = new float[2];
            float width = panelFreq.Width;
            float height = panelFreq.Height;
            float yMin = freqyMin;
            float yMax = freqyMax;
            float yScale = (float)(height / ((double)yMax - (double)yMin));
            float yOrigin = (float)((double)yScale * (double)yMax);
            double xMinText = checkText(textBoxFreqXMin.Text);
            double xMin = ((float)EpXScale) * xMinText;
            double xMaxText = checkText(textBoxFreqXMax.Text);
            double xMax = ((float)EpXScale) * xMaxText;
            freqxMin = (float)xMin;
            freqxMax = (float)xMax;
            float xScale = (float)(width / (double)(float)(int)(xMax - xMin));
            int channel = selectCh;
            var acquisition = this.acquisition;
            // spikeIndex bounds the scan, so spikeTime entries beyond it are ignored even if the
            // array is longer.
            int spikeCount = (int)acquisition.spikeIndex;
            if (0 < spikeCount)
            {
                double[] spikeTime = acquisition.spikeTime;
                for (int index = 0; index < spikeCount; index++)
                {
                    double time = spikeTime[index];
                    if (time >= xMin && time <= xMax)
                    {
                        float x = (float)((time - xMin) * (double)xScale);
                        float y = (float)(yOrigin + 0.0 - (double)acquisition.SpikeData[channel][index] * (double)yScale);
                        int radius = PointRadius;
                        if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                        {
                            array[0] = (float)Math.Round((double)(float)(spikeTime[index] / 1000.0), 1);
                            array[1] = this.acquisition.SpikeData[selectCh][index];
                            return array;
                        }
                    }
                }
            }

            array[0] = -1f;
            array[1] = -1f;
            return array;
        }

        /// <summary>
        /// Hit-tests live ISI points. Each point sits at a spike's timestamp, and its height is the
        /// interval back to the previous spike on the same channel.
        /// </summary>
        private float[] getRecISIZahyou(int xMP, int yMP)
        {
            float[] array = new float[2];
            // Any exception during the mapping or the scan is written to the console, and the
            // method falls through to the {-1, -1} no-hit result.
            try
            {
                float width = panelFreq.Width;
                float height = panelFreq.Height;
                float yMin = isiyMin;
                float yMax = isiyMax;
                float yScale = (float)(height / ((double)yMax - (double)yMin));
                float yOrigin = (float)((double)yScale * (double)yMax);
                double xMinText = checkText(textBoxFreqXMin.Text);
                double xMin = ((float)EpXScale) * xMinText;
                double xMaxText = checkText(textBoxFreqXMax.Text);
                double xMax = ((float)EpXScale) * xMaxText;
                // The x span is truncated to an integer before it becomes the divisor. isixMin and
                // isixMax are overwritten with the range on every hover.
                int xRange = (int)(xMax - xMin);
                isixMin = (float)xMin;
                isixMax = (float)xMax;
                float xScale = (float)(width / ((float)xRange));
                int channel = selectCh;
                // The scan starts at index 1 because the first spike has no previous timestamp to
                // form an interval with. The bound is read again from spikeCount[channel] on each
                // pass.
                int index = 1;
                while (index < acquisition.spikeCount[channel])
                {
                    int[] stamps = acquisition.TimeStampData[channel];
                    int stamp = stamps[index];
                    // Timestamps are integer counts multiplied by about 0.05 to get time. A stamp
                    // of 1400 gives a time of 70.
                    double time = (float)stamp * 0.05000000074505806;
                    if (time >= xMin && time <= xMax)
                    {
                        float x = (float)((time - xMin) * (double)xScale);
                        int previous = index - 1;
                        // The interval is converted the same way. With stamps 1000 and 1400 it is
                        // 20, so y = yOrigin - 20*yScale.
                        float y = (float)((double)yOrigin - (float)(stamp - stamps[previous]) * 0.05000000074505806 * (double)yScale);
                        int radius = PointRadius;
                        if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                        {
                            // Time is divided by 1000 and rounded to one decimal place. The
                            // example time of 70 becomes 0.1.
                            array[0] = (float)Math.Round((double)(float)(time / 1000.0), 1);
                            int[] currentStamps = acquisition.TimeStampData[channel];
                            // The interval is returned multiplied by -0.05, so the example pair
                            // reports -20 while it is plotted at +20.
                            array[1] = (currentStamps[index] - currentStamps[previous]) * -0.05f;
                            return array;
                        }
                    }

                    index++;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error" + ex);
            }

            array[0] = -1f;
            array[1] = -1f;
            return array;
        }

        /// <summary>
        /// Replay twin of the live ISI lookup. It reads the reader's timestamp arrays for
        /// reader.selectch and keeps the same start at index 1, the same conversions and the same
        /// exception fallback.
        /// </summary>
        private float[] getReadISIZahyou(int xMP, int yMP)
        {
            float[] array = new float[2];
            try
            {
                float width = panelFreq.Width;
                float height = panelFreq.Height;
                float yMin = isiyMin;
                float yMax = isiyMax;
                float yScale = (float)(height / ((double)yMax - (double)yMin));
                float yOrigin = (float)((double)yScale * (double)yMax);
                double xMinText = checkText(textBoxFreqXMin.Text);
                double xMin = ((float)EpXScale) * xMinText;
                double xMaxText = checkText(textBoxFreqXMax.Text);
                double xMax = ((float)EpXScale) * xMaxText;
                int xRange = (int)(xMax - xMin);
                isixMin = (float)xMin;
                isixMax = (float)xMax;
                float xScale = (float)(width / ((float)xRange));
                var reader = this.reader;
                int selectch = reader.selectch;
                int index = 1;
                while (index < reader.spikeCount[selectch])
                {
                    int[] stamps = reader.TimeStampData[selectch];
                    int stamp = stamps[index];
                    double time = (float)stamp * 0.05000000074505806;
                    if (time >= xMin && time <= xMax)
                    {
                        float x = (float)((time - xMin) * (double)xScale);
                        int previous = index - 1;
                        float y = (float)((double)yOrigin - (float)(stamp - stamps[previous]) * 0.05000000074505806 * (double)yScale);
                        int radius = PointRadius;
                        if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                        {
                            array[0] = (float)Math.Round((double)(float)(time / 1000.0), 1);
                            int[] currentStamps = this.reader.TimeStampData[selectch];
                            array[1] = (currentStamps[index] - currentStamps[previous]) * -0.05f;
                            return array;
                        }
                    }

                    index++;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error" + ex);
            }

            array[0] = -1f;
            array[1] = -1f;
            return array;
        }

        /// <summary>
        /// Hit-tests replay EP amplitude points. Amplitude is scaled by reader.conversionFactor and
        /// EpYScale, and only records matching the step filter set by hyouziStep are considered.
        /// </summary>
        private float[] getReadEPZahyou(int xMP, int yMP)
        {
            float[] array = new float[2];
            float width = panelFreq.Width;
            float height = panelFreq.Height;
            float yMin = epyMin;
            float yMax = epyMax;
            float yScale = (float)(height / ((double)yMax - (double)yMin));
            float yOrigin = (float)((double)yScale * (double)yMax);
            double xMinText = checkText(textBoxFreqXMin.Text);
            double xMin = ((float)EpXScale) * xMinText;
            double xMaxText = checkText(textBoxFreqXMax.Text);
            int xScaleFactor = EpXScale;
            double xMax = ((float)xScaleFactor) * xMaxText;
            // The EP chart's x range is stored in epxMin and epxMax on each hover.
            epxMin = (float)xMin;
            epxMax = (float)xMax;
            float xScale = (float)(width / (double)(float)(int)(xMax - xMin));
            var reader = this.reader;
            // hyouziStep -1 keeps the records at positions 0 and 1 of each StepMax-long cycle
            // (position 0 only when StepMax is 1). With StepMax 3, indices 0,1,3,4,6,7 are tested
            // and 2,5 are skipped. With StepMax 0 every record is tested.
            if (hyouziStep == -1)
            {
                int stepMax = reader.StepMax;
                int epIndex = reader.EpIndex;
                for (int index = 0; index < epIndex; index++)
                {
                    int stepPosition = stepMax == 0 ? 0 : index % stepMax;
                    if (stepPosition == 0 || (stepMax > 1 && stepPosition == 1))
                    {
                        double time = reader.epKeikaTime[index];
                        if (time >= xMin && time <= xMax)
                        {
                            float x = (float)((time - xMin) * xScale);
                            // The same amplitude product used in the returned value is mapped with
                            // the y scale, so the hit point and the reported value agree.
                            float y = (float)(yOrigin + 0.0 - reader.EPAmpData[reader.selectch][index] * reader.conversionFactor * yScale * EpYScale);
                            int radius = PointRadius;
                            if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                            {
                                // The returned time is the record's elapsed time divided by
                                // EpXScale and rounded to two decimal places, and the returned
                                // amplitude includes both scale factors.
                                array[0] = (float)Math.Round((double)(float)(reader.epKeikaTime[index] / xScaleFactor), 2);
                                array[1] = (float)(reader.EPAmpData[reader.selectch][index] * reader.conversionFactor * EpYScale);
                                return array;
                            }
                        }
                    }
                }
            }
            else
            {
                // A requested step above StepMax is clamped to StepMax.
                int stepMax = reader.StepMax;
                int step;
                if (hyouziStep <= stepMax)
                {
                    step = hyouziStep;
                }
                else
                {
                    step = stepMax;
                }

                int epIndex = reader.EpIndex;
                for (int index = 0; index < epIndex; index++)
                {
                    // Positions here are 1-based: (index+1) % StepMax, with 0 replaced by StepMax.
                    // With StepMax 3, indices 0,1,2,3 get positions 1,2,3,1. When StepMax is 0 the
                    // position stays 0.
                    int stepPosition = stepMax;
                    if (stepMax != 0 && (index + 1) % stepMax != 0)
                    {
                        stepPosition = (index + 1) % stepMax;
                    }

                    if (step == stepPosition)
                    {
                        double time = reader.epKeikaTime[index];
                        if (time >= xMin && time <= xMax)
                        {
                            float x = (float)((time - xMin) * xScale);
                            float y = (float)(yOrigin + 0.0 - reader.EPAmpData[reader.selectch][index] * reader.conversionFactor * yScale * EpYScale);
                            int radius = PointRadius;
                            if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                            {
                                array[0] = (float)Math.Round((double)(float)(reader.epKeikaTime[index] / xScaleFactor), 2);
                                array[1] = (float)(reader.EPAmpData[reader.selectch][index] * reader.conversionFactor * EpYScale);
                                return array;
                            }
                        }
                    }
                }
            }

            array[0] = -1f;
            array[1] = -1f;
            return array;
        }


        /// <summary>
        /// Live EP lookup. It returns four values: time, amplitude (divided by shortRate and scaled
        /// by EpYScale), and the largest stimulus intensity from the S1 and S2 pulse
        /// configurations. On no hit, only the first two elements are set to -1 and the other two
        /// stay 0.
        /// </summary>
        private float[] getRecEPZahyou(int xMP, int yMP)
        {
            float[] array = new float[4];
            float width = panelFreq.Width;
            float height = panelFreq.Height;
            float yMin = epyMin;
            float yMax = epyMax;
            float yScale = (float)(height / ((double)yMax - (double)yMin));
            float yOrigin = (float)((double)yScale * (double)yMax);
            double xMinText = checkText(textBoxFreqXMin.Text);
            double xMin = ((float)EpXScale) * xMinText;
            double xMaxText = checkText(textBoxFreqXMax.Text);
            double xMax = ((float)EpXScale) * xMaxText;
            epxMin = (float)xMin;
            epxMax = (float)xMax;
            float xScale = (float)(width / (double)(float)(int)(xMax - xMin));
            var acquisition = this.acquisition;
            if (hyouziStep == -1)
            {
                // The step cycle length comes from timer.getMaxStepNum(), not from stored data.
                // The filter rules are the same as in the replay EP lookup.
                int maxStepNum = timer.getMaxStepNum();
                int epIndex = acquisition.EpIndex;
                for (int index = 0; index < epIndex; index++)
                {
                    int stepPosition = maxStepNum == 0 ? 0 : index % maxStepNum;
                    if (stepPosition == 0 || (maxStepNum > 1 && stepPosition == 1))
                    {
                        double time = acquisition.epKeikaTime[index];
                        if (time >= xMin && time <= xMax)
                        {
                            float x = (float)((time - xMin) * xScale);
                            // The plotted amplitude is divided by acquisition.shortRate and scaled
                            // by EpYScale, the same quantity returned in array[1].
                            float y = (float)(yOrigin + 0.0 - (double)acquisition.EPAmpData[selectCh][index] * (double)yScale / acquisition.shortRate * EpYScale);
                            int radius = PointRadius;
                            if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                            {
                                // The time is divided by EpXScale and rounded to 0.01.
                                array[0] = (float)Math.Round((double)(float)(acquisition.epKeikaTime[index] / EpXScale), 2);
                                array[1] = (float)(acquisition.EPAmpData[selectCh][index] / acquisition.shortRate * EpYScale);
                                // With both steps enabled, records alternate: even indices use
                                // Step1PP and odd indices use Step2PP, and the repetition number
                                // is the index halved and rounded down. Index 4 gives Step1PP
                                // repetition 2, and index 5 gives Step2PP repetition 2.
                                if (CheckStep1Enable.Checked && CheckStep2Enable.Checked)
                                {
                                    double half = (float)index * 0.5;
                                    int pairIndex = (int)half;
                                    float pairIndexValue = pairIndex;
                                    if (half == pairIndexValue)
                                    {
                                        // The f argument 0 reads the S1 pulse channels into
                                        // array[2]. The calls that pass 1 read the S2 channels
                                        // into array[3].
                                        array[2] = getMaxIntensity(Step1PP, 0, pairIndex);
                                    }
                                    else
                                    {
                                        array[2] = getMaxIntensity(Step2PP, 0, pairIndex);
                                    }

                                    if (half == pairIndexValue)
                                    {
                                        array[3] = getMaxIntensity(Step1PP, 1, pairIndex);
                                    }
                                    else
                                    {
                                        array[3] = getMaxIntensity(Step2PP, 1, pairIndex);
                                    }
                                }
                                else if (CheckStep1Enable.Checked)
                                {
                                    // With a single step enabled, every record belongs to that
                                    // step, so the record index is used directly as the repetition
                                    // number.
                                    array[2] = getMaxIntensity(Step1PP, 0, index);
                                    array[3] = getMaxIntensity(Step1PP, 1, index);
                                }
                                else if (CheckStep2Enable.Checked)
                                {
                                    array[2] = getMaxIntensity(Step2PP, 0, index);
                                    array[3] = getMaxIntensity(Step2PP, 1, index);
                                }
                                else
                                {
                                    // With neither step enabled, both intensities are reported as
                                    // 0.
                                    array[2] = 0f;
                                    array[3] = 0f;
                                }

                                return array;
                            }
                        }
                    }
                }
            }
            else
            {
                // Same step clamping and 1-based position rule as the replay lookup, with the
                // cycle length taken from the timer.
                int maxStepNum = timer.getMaxStepNum();
                int step;
                if (hyouziStep <= maxStepNum)
                {
                    step = hyouziStep;
                }
                else
                {
                    step = maxStepNum;
                }

                int epIndex = acquisition.EpIndex;
                for (int index = 0; index < epIndex; index++)
                {
                    int stepPosition = maxStepNum;
                    if (maxStepNum != 0 && (index + 1) % maxStepNum != 0)
                    {
                        stepPosition = (index + 1) % maxStepNum;
                    }

                    if (step == stepPosition)
                    {
                        double time = acquisition.epKeikaTime[index];
                        if (time >= xMin && time <= xMax)
                        {
                            float x = (float)((time - xMin) * xScale);
                            float y = (float)(yOrigin + 0.0 - (double)acquisition.EPAmpData[selectCh][index] * (double)yScale / acquisition.shortRate * EpYScale);
                            int radius = PointRadius;
                            if ((float)(xMP - radius) <= (double)x && (float)(radius + xMP) >= (double)x && (float)(yMP - radius) <= (double)y && (float)(radius + yMP) >= (double)y)
                            {
                                array[0] = (float)Math.Round((double)(float)(acquisition.epKeikaTime[index] / EpXScale), 2);
                                array[1] = (float)(acquisition.EPAmpData[selectCh][index] / acquisition.shortRate * EpYScale);
                                // The intensity selection repeats the all-steps branch: even and
                                // odd records alternate between Step1PP and Step2PP when both
                                // steps are enabled.
                                if (CheckStep1Enable.Checked && CheckStep2Enable.Checked)
                                {
                                    double half = (float)index * 0.5;
                                    int pairIndex = (int)half;
                                    float pairIndexValue = pairIndex;
                                    if (half == pairIndexValue)
                                    {
                                        array[2] = getMaxIntensity(Step1PP, 0, pairIndex);
                                    }
                                    else
                                    {
                                        array[2] = getMaxIntensity(Step2PP, 0, pairIndex);
                                    }

                                    if (half == pairIndexValue)
                                    {
                                        array[3] = getMaxIntensity(Step1PP, 1, pairIndex);
                                    }
                                    else
                                    {
                                        array[3] = getMaxIntensity(Step2PP, 1, pairIndex);
                                    }
                                }
                                else if (CheckStep1Enable.Checked)
                                {
                                    array[2] = getMaxIntensity(Step1PP, 0, index);
                                    array[3] = getMaxIntensity(Step1PP, 1, index);
                                }
                                else if (CheckStep2Enable.Checked)
                                {
                                    array[2] = getMaxIntensity(Step2PP, 0, index);
                                    array[3] = getMaxIntensity(Step2PP, 1, index);
                                }
                                else
                                {
                                    array[2] = 0f;
                                    array[3] = 0f;
                                }

                                return array;
                            }
                        }
                    }
                }
            }

            array[0] = -1f;
            array[1] = -1f;
            return array;
        }


        /// <summary>
        /// Returns the largest absolute Intensity among the first S1ChAddNum (f 0) or S2ChAddNum
        /// (any other f) pulse configurations. When auto-increment is on, it adds increment*index.
        /// The result starts at 0, so zero channels give 0.
        /// </summary>
        private float getMaxIntensity(PulseParameters step, int f, int index)
        {
            float maxIntensity = 0f;
            if (f == 0)
            {
                for (int channel = 0; channel < step.S1ChAddNum; channel++)
                {
                    // Intensity is stored as text and parsed with float.Parse under the current
                    // culture. Text that cannot be parsed throws, and nothing in this method
                    // catches it.
                    if ((double)maxIntensity < Math.Abs(float.Parse(step.PulseConfigS1[channel].Intensity)))
                    {
                        maxIntensity = Math.Abs(float.Parse(step.PulseConfigS1[channel].Intensity));
                    }
                }

                if (step.addIncrementByRepS1 != 0)
                {
                    // The increment grows linearly with the repetition index, and a negative total
                    // is clamped to 0. With a maximum of 2.0 and increment 0.5, index 3 gives 3.5.
                    // With increment -1, index 4 gives -2, which returns 0.
                    double incremented = (double)step.autoincrementS1float * (double)(float)index + maxIntensity;
                    if (incremented < 0.0)
                    {
                        return 0f;
                    }

                    return (float)incremented;
                }

                return maxIntensity;
            }

            for (int channel = 0; channel < step.S2ChAddNum; channel++)
            {
                if ((double)maxIntensity < Math.Abs(float.Parse(step.PulseConfigS2[channel].Intensity)))
                {
                    maxIntensity = Math.Abs(float.Parse(step.PulseConfigS2[channel].Intensity));
                }
            }

            // S2 path: when auto-increment is off, the plain maximum absolute intensity is
            // returned.
            if (step.addIncrementByRepS2 == 0)
            {
                return maxIntensity;
            }

            double incremented2 = (double)step.autoincrementS2float * (double)(float)index + maxIntensity;
            if (incremented2 < 0.0)
            {
                return 0f;
            }

            return (float)incremented2;
        }

        /// <summary>
        /// Maps a click on the raw-data panel to a channel cell, stores the channel, then redraws
        /// either the full chart or just the frames.
        /// </summary>
        private void panelRawData1_MouseClick(object sender, MouseEventArgs e)
        {
            var contextMenuRaw = this.contextMenuRaw;
            contextMenuRaw?.Hide();

            float mouseX = e.X;
            float mouseY = e.Y;
            // Both operands are integers, so the cell size is truncated before it becomes a float.
            // A width of 845 gives (845-45)/8 = 100. The default grid is 8 by 2, and UIType "A"
            // switches to 4 by 4.
            float cellWidth = (panelRawData1.Width - 45) / 8;
            float cellHeight = (panelRawData1.Height - 15) / 2;
            int channel = 0;
            if (UIType.Equals("A"))
            {
                cellWidth = (panelRawData1.Width - 25) / 4;
                cellHeight = (panelRawData1.Height - 25) / 4;
            }

            int index = 0;
            int offset = -35;
            // The loop tests 16 cells, index 0 to 15, while offset runs from -35 to 40 in steps of
            // 5. The offsets work out so each row starts at x = 5 and each cell is cellWidth+5 to
            // the right of the one before.
            while (offset < 45)
            {
                float left;
                float top;
                if (UIType.Equals("C"))
                {
                    // UIType "C" puts channels 0-7 on the top row and 8-15 on the second. Index 8
                    // has offset 5, so its left is again 5.
                    if (index < 8)
                    {
                        left = (float)((double)(float)index * (double)cellWidth + (float)(offset + 40));
                        top = 5f;
                    }
                    else
                    {
                        left = (float)((double)(float)(index - 8) * (double)cellWidth + (float)offset);
                        top = cellHeight + 10f;
                    }
                }
                else if (index >= 12)
                {
                    left = (float)((double)(float)(index - 12) * (double)cellWidth + (float)(offset - 20));
                    top = (float)(cellHeight * 3.0 + 20.0);
                }
                else if (index >= 8)
                {
                    left = (float)((double)(float)(index - 8) * (double)cellWidth + (float)offset);
                    top = (float)(cellHeight * 2.0 + 15.0);
                }
                else if (index >= 4)
                {
                    left = (float)((double)(float)(index - 4) * (double)cellWidth + (float)(offset + 20));
                    top = cellHeight + 10f;
                }
                else
                {
                    left = (float)((double)(float)index * (double)cellWidth + (float)(offset + 40));
                    top = 5f;
                }

                // Edges are exclusive, so a click on a gap or border matches no cell and leaves
                // channel at 0.
                if ((double)left < mouseX && (double)left + (double)cellWidth > mouseX)
                {
                    if ((double)top < mouseY && (double)top + (double)cellHeight > mouseY)
                    {
                        channel = index;
                        break;
                    }
                }

                index++;
                offset += 5;
            }

            // The channel goes into selectCh and its text form into SelectOneCh. In replay the
            // same number is parsed back from that text into reader.selectch, which the replay
            // hover lookups read.
            selectCh = channel;
            int channelNumber = channel;
            string text = channelNumber.ToString();
            SelectOneCh = text;
            if (ReplayMode != 0)
            {
                channelNumber = int.Parse(text);
                reader.selectch = channelNumber;
            }

            // Live mode with drawing active sets sizechange before DrawChart. Without drawing,
            // only the frame and selection outlines are drawn.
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
                // In replay while drawing, DrawChartLoad runs before sizechange is set, then the
                // selected-channel raw and frequency views are drawn.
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
        /// Copies panelFreqDodai's on-screen pixels into a same-sized bitmap using the window
        /// device context from Module1.GetDC and Module1.BitBlt, then places the bitmap on the
        /// clipboard.
        /// </summary>
        private void toolStripMenuItemCopyImage_Click(object sender, EventArgs e)
        {
            var handle = (long)panelFreqDodai.Handle.ToInt32();
            var hdc = Module1.GetDC((IntPtr)handle);
            var image = new Bitmap(panelFreqDodai.Width, panelFreqDodai.Height);
            var graphics = Graphics.FromImage(image);
            var hdc2 = (long)graphics.GetHdc().ToInt32();
            Module1.BitBlt((IntPtr)hdc2, 0, 0, panelFreqDodai.Width, panelFreqDodai.Height, hdc, 0, 0, 13369376u);
            // The Graphics device context is released before the Graphics is disposed, and the
            // window context is handed back through Module1.ReleaseDC, in that order.
            graphics.ReleaseHdc((IntPtr)hdc2);
            graphics.Dispose();
            Module1.ReleaseDC((IntPtr)handle, hdc);
            Clipboard.SetDataObject(image);
            // GC.KeepAlive keeps the form reachable until after the clipboard call.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same capture as the frequency-panel copy, applied to panelRawDataUpDodai with its own
        /// width and height.
        /// </summary>
        private void toolStripMenuItemCopyImageRawData_Click(object sender, EventArgs e)
        {
            var handle = (long)panelRawDataUpDodai.Handle.ToInt32();
            var hdc = Module1.GetDC((IntPtr)handle);
            var image = new Bitmap(panelRawDataUpDodai.Width, panelRawDataUpDodai.Height);
            var graphics = Graphics.FromImage(image);
            var hdc2 = (long)graphics.GetHdc().ToInt32();
            Module1.BitBlt((IntPtr)hdc2, 0, 0, panelRawDataUpDodai.Width, panelRawDataUpDodai.Height, hdc, 0, 0, 13369376u);
            graphics.ReleaseHdc((IntPtr)hdc2);
            graphics.Dispose();
            Module1.ReleaseDC((IntPtr)handle, hdc);
            Clipboard.SetDataObject(image);
            GC.KeepAlive(this);
        }
    }
}
