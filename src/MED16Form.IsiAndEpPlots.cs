/*
 * Renders one channel's chart in two modes: the inter-spike intervals of the selected channel from
 * the loaded file, or the evoked-potential amplitudes of the selected channel during acquisition.
 * Each method first settles the vertical range, either from the Y text boxes or from an automatic
 * maximum that is written back into those boxes, and records the ranges in form fields. It then
 * draws background, grid, data and axes into panelFreq through OpenGL. Afterwards it rebuilds
 * scaleCanvasFreq with GDI+ ticks, numeric labels and unit titles, and shows it in pictureBoxFreq.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Plots each spike whose time falls in the X window against the interval to its
        /// immediately preceding spike, joining successive visible points with lines and marking
        /// each one with a rectangle.
        /// </summary>
        private unsafe void DrawISISelectChLoad()
        {
            FileReader fileReader = reader;
            float num = panelFreq.Width;
            float num2 = panelFreq.Height;
            float num3;
            // X limits are typed values multiplied by EpXScale before being compared with spike
            // times, while the scale labels further down show the unmultiplied typed values.
            double num5 = checkText(textBoxFreqXMin.Text);
            double num6 = EpXScale * num5;
            double num7 = checkText(textBoxFreqXMax.Text);
            double num8 = EpXScale * num7;
            float num9;
            if (Freqauto == 0)
            {
                num9 = checkText(textBoxFreqYMax.Text);
                num3 = checkText(textBoxFreqYMin.Text);
            }
            else
            {
                // Automatic mode fixes the minimum at zero, takes the maximum over the same X
                // window, and writes both back so the boxes show the range in use.
                var selectch = fileReader.selectch;
                num9 = getISIYAutoScaleMax(fileReader.TimeStampData[selectch], num6, num8, fileReader.spikeCount[selectch]);
                num3 = 0f;
                float num10 = num9;
                textBoxFreqYMax.Text = num10.ToString("0.00");
                textBoxFreqYMin.Text = "0";
            }

            isiyMin = num3;
            isiyMax = num9;
            // The pixel scale comes from the re-parsed text, so in automatic mode it uses the
            // maximum rounded to two decimals, while the labels below use the unrounded num9.
            // Example: panel height 200 and range 0 to 10 give 20 pixels per unit.
            float num11 = checkText(textBoxFreqYMin.Text);
            float num12 = checkText(textBoxFreqYMax.Text);
            float num13 = (float) (num2 / ((double) num12 - num11));
            float num14 = 0f;
            float num15 = 0f;
            // A new adapter is created on the panel's device context on every call, and all GL
            // calls up to EndRender draw into the panel.
            GLAdapterISIch = new OpenGLSimpleAdapter(Module1.GetDC((HWND__*) panelFreq.Handle.ToPointer()));
            GLAdapterISIch.BeginRender();
            double height = panelFreq.Height;
            // The projection puts the origin at the top left with y growing downward, matching
            // panel pixels, so larger values must map to smaller y.
            Module1.glOrtho(0.0, panelFreq.Width, height, 0.0, -1.0, 1.0);
            Module1.glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
            Module1.glClear(16640u);
            // Fills the whole panel with BackColor16 as one polygon before the grid is drawn on
            // top of it.
            Module1.glBegin(9u);
            double num16 = BackColor16.B / 255.0;
            double num17 = BackColor16.G / 255.0;
            Module1.glColor3d(BackColor16.R / 255.0, num17, num16);
            Module1.glVertex2d(0.0, 0.0);
            var num18 = (double) num2 + 0.0;
            Module1.glVertex2d(0.0, num18);
            var num19 = (double) num + 0.0;
            Module1.glVertex2d(num19, num18);
            Module1.glVertex2d(num19, 0.0);
            Module1.glEnd();
            float num20 = GridColor16.B / 255f;
            float num21 = GridColor16.G / 255f;
            Module1.glColor3f(GridColor16.R / 255f, num21, num20);
            DivLine(0f, 0f, num, num2);
            Module1.glLineWidth(1f);
            float num22 = LineColor16.B / 255f;
            float num23 = LineColor16.G / 255f;
            Module1.glColor3f(LineColor16.R / 255f, num23, num22);
            // num24 is the pixel offset of the maximum, so a value v maps to y = num24 - v*num13 =
            // height*(max - v)/(max - min). Example: height 200, range 0 to 10 and v of 5 give 200
            // - 100 = 100, the middle of the panel.
            float num24 = (float) ((double) num13 * num12);
            isixMin = (float) num6;
            isixMax = (float) num8;
            // Horizontal pixels per time unit. The range is used without rounding, so a range of
            // 10.7 uses 10.7. Example: width 500 and range 0 to 10 give 50, so a spike
            // at time 2 lands at x 100.
            float num25 = (float) ((double) num / (num8 - num6));
            // num26 stays 1 until the first visible point, so that point gets a marker but no line
            // from the zero-initialised previous position.
            var num26 = (byte) 1;
            int num27 = 0;
            fileReader = reader;
            // The loop is skipped entirely when the channel has no spikes. The reader and selectch
            // are read again on each pass rather than cached.
            if (0 < fileReader.spikeCount[fileReader.selectch])
            {
                do
                {
                    fileReader = reader;
                    var a = fileReader.TimeStampData[fileReader.selectch];
                    var num28 = a[num27];
                    // Raw timestamps are multiplied by the fixed factor 0.05 before they are
                    // compared with the X window, and the interval is converted by the same
                    // factor.
                    var num29 = (float) num28 * 0.05000000074505806;
                    // Index 0 is excluded because it has no earlier spike to form an interval. The
                    // interval always uses the preceding spike, even when that spike lies outside
                    // the window.
                    if (num29 >= num6 && num29 <= num8 && num27 != 0)
                    {
                        float num30 = (float) ((num29 - num6) * num25);
                        float num31 = (float) (num24 + 0.0 - (num28 - a[num27 - 1]) * 0.05000000074505806 * num13);
                        if (num26 == 0)
                        {
                            Line2DUnit(num14, num15, num30, num31, (float) num18, 0f);
                        }

                        RectPolygon(num30, num31, (float) num18, 0f);
                        num14 = num30;
                        num15 = num31;
                        num26 = 0;
                    }

                    num27++;
                    fileReader = reader;
                } while (num27 < fileReader.spikeCount[fileReader.selectch]);
            }

            // Draws the left axis at x 1 and the bottom axis one pixel above the panel's lower
            // edge, in black and over the data.
            Module1.glLineWidth(1f);
            Module1.glColor3d(0.0, 0.0, 0.0);
            Module1.glBegin(1u);
            Module1.glVertex2f(1f, 0f);
            Module1.glVertex2f(1f, (float) num18);
            Module1.glEnd();
            Module1.glBegin(1u);
            float num32 = (float) (num18 - 1.0);
            Module1.glVertex2f(1f, num32);
            Module1.glVertex2f((float) num19, num32);
            Module1.glEnd();
            GLAdapterISIch.EndRender();
            int num33 = pictureBoxFreq.Height;
            int num34 = pictureBoxFreq.Width;
            // The scale picture is redrawn from scratch. Inside it, the plot area is inset by
            // YohakuYRaw horizontally and YohakuTRaw vertically on each side, and shifted by
            // yokoidouRaw and tateidouRaw.
            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);
            graphcs.Clear(Color.White);
            float num35 = checkText(textBoxFreqXMax.Text);
            float num36 = checkText(textBoxFreqXMin.Text);
            if (blackPen != null) blackPen.Dispose();
            blackPen = new Pen(Color.Black);
            if (font != null) font.Dispose();
            font = new Font(fonttitle, 9f);
            if (drawFormat != null) drawFormat.Dispose();
            StringFormat stringFormat = new StringFormat();
            drawFormat = stringFormat;
            stringFormat.Alignment = StringAlignment.Center;
            float yohakuTRaw = YohakuTRaw;
            var num37 = (float) num33;
            // Moves the origin to the middle of the left margin at the plot's vertical centre,
            // then rotates so that the Y title reads from bottom to top.
            graphcs.TranslateTransform(YohakuYRaw * 0.5f + yokoidouRaw,
                tateidouRaw + yohakuTRaw * 0.5f + (num37 - yohakuTRaw * 2f) * 0.5f);
            graphcs.RotateTransform(-90f);
            graphcs.DrawString("ISI (ms)", font, Brushes.Black, -20f, -40f, drawFormat);
            graphcs.ResetTransform();
            // Only the units "sec" and "min" produce an X title; any other unit leaves it blank.
            if (EpXUnit.Equals("sec"))
            {
                graphcs.DrawString("seconds", font, Brushes.Black,
                    yokoidouRaw + ((float) num34 - YohakuYRaw * 2f) * 0.5f + YohakuYRaw, (float) num37 - YohakuTRaw * 0.5f + tateidouRaw,
                    drawFormat);
            }
            else if (EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black,
                    yokoidouRaw + ((float) num34 - YohakuYRaw * 2f) * 0.5f + YohakuYRaw, (float) num37 - YohakuTRaw * 0.5f + tateidouRaw,
                    drawFormat);
            }

            font.Dispose();
            font = new Font(fontscale, 8f);
            float num38 = (float) (yokoidouRaw + (double) YohakuYRaw);
            float num39 = (float) (tateidouRaw + (double) YohakuTRaw);
            float num40 = (float) ((float) num34 - YohakuYRaw * 2.0);
            var num41 = (float) (num37 - YohakuTRaw * 2.0);
            // Six X ticks, placed at fifths of the plot width, hang 6 pixels below the plot's
            // bottom edge.
            int num42 = 0;
            double num43 = num41 + (double) num39;
            float num44 = (float) (num43 + 6.0);
            float num45 = (float) num43;
            double num46 = num40 / 5.0;
            do
            {
                var num47 = (float) (num42 * num46 + num38);
                graphcs.DrawLine(blackPen, num47, num45, num47, num44);
                num42++;
            } while (num42 <= 5);

            // Five Y ticks, placed at quarters of the plot height, extend 6 pixels to the left of
            // the plot's left edge.
            int num48 = 0;
            float num49 = num38 - 6f;
            double num50 = num41 * 0.25;
            do
            {
                var num51 = (float) (num48 * num50 + num39);
                graphcs.DrawLine(blackPen, num38, num51, num49, num51);
                num48++;
            } while (num48 <= 4);

            // Labels run from top to bottom while num54 counts down from 4, so the top row shows
            // the maximum. Example: range 0 to 10 gives the labels 10.00, 7.50, 5.00, 2.50 and
            // 0.00, right-aligned at the tick ends.
            int num52 = 0;
            double num53 = ((double) num9 - num3) * 0.25;
            int num54 = 4;
            do
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                var num55 = (float) (num54 * num53 + num3);
                var num56 = num55;
                graphcs.DrawString(num56.ToString("0.00"), font, Brushes.Black, num49,
                    (float) (num52 * num50 + num39), drawFormat);
                num52++;
                num54--;
            } while (num54 >= 0);

            // X labels divide the typed limits into five equal steps and sit 1 pixel below the
            // tick ends, centred on each tick.
            int num57 = 0;
            double num58 = ((double) num35 - num36) / 5.0;
            float num59 = (float) (num44 + 1.0);
            do
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                float num60 = num57;
                var num61 = (float) (num60 * num58 + num36);
                var num62 = num61;
                graphcs.DrawString(num62.ToString("0.000"), font, Brushes.Black, (float) (num60 * num46 + num38),
                    num59, drawFormat);
                num57++;
            } while (num57 <= 5);

            pictureBoxFreq.Image = scaleCanvasFreq;
            // Keeps the form reachable until this point, because its handle was passed to GetDC as
            // a raw pointer.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Plots the evoked-potential amplitudes of selectCh against epKeikaTime for acquired
        /// indices below EpIndex. Which indices are drawn is filtered by step number, using
        /// hyouziStep and timer.getMaxStepNum().
        /// </summary>
        private unsafe void DrawEPSelectChRec()
        {
            AcquisitionNI acquisition = this.acquisition;
            float num = panelFreq.Width;
            float num2 = panelFreq.Height;
            float num3;
            float num4;
            if (Freqauto == 0)
            {
                num3 = checkText(textBoxFreqYMax.Text);
                num4 = checkText(textBoxFreqYMin.Text);
            }
            else
            {
                // Automatic limits convert the extreme raw amplitudes by dividing by shortRate and
                // multiplying by EpYScale, then widen each side by 0.01 times EpYScale. Example: a
                // maximum of 500, shortRate 100 and EpYScale 1 give 5.01.
                double epyAutoScaleMax = getEPYAutoScaleMax(this.acquisition.EPAmpData[this.selectCh]);
                acquisition = this.acquisition;
                var value = EpYScale;
                num3 = (float) (epyAutoScaleMax / acquisition.shortRate * value +
                           (float) value * 0.009999999776482582);
                double epyAutoScaleMin = getEPYAutoScaleMin(acquisition.EPAmpData[this.selectCh]);
                value = EpYScale;
                num4 = (float) (epyAutoScaleMin / this.acquisition.shortRate * value -
                          (float) value * 0.009999999776482582);
                float num7 = num3;
                // The limits are written with three decimals, and the pixel scale below re-reads
                // them at that precision.
                textBoxFreqYMax.Text = num7.ToString("0.000");
                float num8 = num4;
                textBoxFreqYMin.Text = num8.ToString("0.000");
            }

            epyMax = num3;
            epyMin = num4;
            float num9 = checkText(textBoxFreqYMin.Text);
            float num10 = checkText(textBoxFreqYMax.Text);
            float num11 = (float) (num2 / ((double) num10 - num9));
            float num12 = 0f;
            float num13 = 0f;
            GLAdapterEPch = new OpenGLSimpleAdapter(Module1.GetDC((HWND__*) panelFreq.Handle.ToPointer()));
            GLAdapterEPch.BeginRender();
            double height = panelFreq.Height;
            Module1.glOrtho(0.0, (double) panelFreq.Width, height, 0.0, -1.0, 1.0);
            Module1.glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
            Module1.glClear(16640u);
            Module1.glBegin(9u);
            double num14 = BackColor16.B / 255.0;
            double num15 = BackColor16.G / 255.0;
            Module1.glColor3d(BackColor16.R / 255.0, num15, num14);
            Module1.glVertex2d(0.0, 0.0);
            var num16 = (double) num2 + 0.0;
            Module1.glVertex2d(0.0, num16);
            var num17 = (double) num + 0.0;
            Module1.glVertex2d(num17, num16);
            Module1.glVertex2d(num17, 0.0);
            Module1.glEnd();

            double num18 = GridColor16.B / 255.0;
            double num19 = GridColor16.G / 255.0;
            Module1.glColor3d(GridColor16.R / 255.0, num19, num18);
            DivLine(0f, 0f, num, num2);
            Module1.glLineWidth(1f);
            float num20 = LineColor16.B / 255f;
            float num21 = LineColor16.G / 255f;
            Module1.glColor3f(LineColor16.R / 255f, num21, num20);
            // Uses the same top-down mapping as the interval chart, applied to
            // amp/shortRate*EpYScale: y = height*(max - v)/(max - min).
            float num22 = (float) ((double) num11 * num10);
            // The X window is read only now, after the background and grid are drawn, and it is
            // recorded in epxMin and epxMax.
            double num23 = checkText(textBoxFreqXMin.Text);
            double num24 = EpXScale * num23;
            double num25 = checkText(textBoxFreqXMax.Text);
            double num26 = EpXScale * num25;
            epxMin = (float) num24;
            epxMax = (float) num26;
            float num27 = (float) ((double) num / (num26 - num24));
            var num28 = hyouziStep;
            Module1.glColor3f(LineColor16.R / 255f, LineColor16.G / 255f, LineColor16.B / 255f);
            float num29;
            float num30;
            // A hyouziStep of -1 draws two series: indices with i % maxStepNum == 0 as rectangles,
            // then, when there is more than one step, indices with remainder 1 as triangles.
            // Example: with 3 steps, indices 0, 3, 6 and 1, 4, 7 are drawn, and 2, 5, 8 are not
            // drawn in this mode.
            if (num28 == -1)
            {
                var flag = (byte) 1;
                var maxStepNum = timer.getMaxStepNum();
                for (int i = 0; i < acquisition.EpIndex; i++)
                {
                    int num31;
                    // With a step count of 0 the filter is skipped, and every index is drawn in
                    // the first series.
                    if (maxStepNum != 0)
                    {
                        num31 = i % maxStepNum;
                        if (num31 != 0)
                        {
                            continue;
                        }
                    }

                    double num32 = acquisition.epKeikaTime[i];
                    if (num32 >= num24 && num32 <= num26)
                    {
                        float num33 = (float) ((num32 - num24) * num27);
                        float num34 = (float) (num22 + 0.0 -
                                               (double) acquisition.EPAmpData[selectCh][i] * num11 /
                                               acquisition.shortRate * EpYScale);
                        if (flag == 0)
                        {
                            Line2DUnit(num12, num13, num33, num34, (float) num16, 0f);
                        }

                        RectPolygon(num33, num34, (float) num16, 0f);
                        num13 = num34;
                        num12 = num33;
                        flag = 0;
                    }
                }

                if (maxStepNum > 1)
                {
                    // flag2 restarts at 1 so the second series does not connect back to the first
                    // series' last point, which num12 and num13 still hold.
                    var flag2 = (byte) 1;
                    for (int j = 0; j < acquisition.EpIndex; j++)
                    {
                        if (maxStepNum != 0)
                        {
                            int num31 = j % maxStepNum;
                            if (num31 != 1)
                            {
                                continue;
                            }
                        }

                        double num35 = acquisition.epKeikaTime[j];
                        if (num35 >= num24)
                        {
                            if (num35 <= num26)
                            {
                                num29 = (float) ((num35 - num24) * num27);
                                num30 = (float) (num22 + 0.0 -
                                                 (double) acquisition.EPAmpData[selectCh][j] * num11 /
                                                 acquisition.shortRate * EpYScale);
                                if (flag2 == 0)
                                {
                                    Line2DUnit(num12, num13, num29, num30, (float) num16, 0f);
                                }

                                TriPolygon(num29, num30, (float) num16, 0f);
                                num13 = num30;
                                num12 = num29;
                                flag2 = 0;
                            }
                        }
                    }
                }
            }
            else
            {
                // Any other hyouziStep draws a single series, with hyouziStep capped at the step
                // count. Step numbers run from 1 to maxStepNum2 starting at index 0, so with 3
                // steps, indices 0, 1, 2, 3 are steps 1, 2, 3, 1.
                byte b = 1;
                int maxStepNum2 = timer.getMaxStepNum();
                var val = (hyouziStep > maxStepNum2) ? maxStepNum2 : hyouziStep;
                for (int k = 0; k < acquisition.EpIndex; k++)
                {
                    // With a step count of 0, every index gets number 0 and the cap turns any
                    // positive hyouziStep into 0. So every index is drawn when hyouziStep is 0 or
                    // more.
                    int num36 = maxStepNum2 != 0 ? (k + 1) % maxStepNum2 : 0;
                    if (num36 == 0)
                    {
                        num36 = maxStepNum2;
                    }

                    if (val == num36)
                    {
                        double num70 = acquisition.epKeikaTime[k];
                        if (num70 >= num24 && num70 <= num26)
                        {
                            float num37 = (float) ((num70 - num24) * num27);
                            float num38 = (float) (num22 + 0.0 - (double) acquisition.EPAmpData[selectCh][k] * num11 /
                                acquisition.shortRate * EpYScale);
                            if (b == 0)
                            {
                                Line2DUnit(num12, num13, num37, num38, (float) num16, 0f);
                            }

                            RectPolygon(num37, num38, (float) num16, 0f);
                            num13 = num38;
                            num12 = num37;
                            b = 0;
                        }
                    }
                }
            }

            Module1.glLineWidth(1f);
            Module1.glColor3d(0.0, 0.0, 0.0);
            Module1.glBegin(1u);
            Module1.glVertex2f(1f, 0f);
            Module1.glVertex2f(1f, (float) num16);
            Module1.glEnd();
            Module1.glBegin(1u);
            float num39 = (float) (num16 - 1.0);
            Module1.glVertex2f(1f, num39);
            Module1.glVertex2f((float) num17, num39);
            Module1.glEnd();
            GLAdapterEPch.EndRender();
            int num40 = pictureBoxFreq.Height;
            int num41 = pictureBoxFreq.Width;
            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);
            graphcs.Clear(Color.White);
            float num42 = checkText(textBoxFreqXMax.Text);
            float num43 = checkText(textBoxFreqXMin.Text);
            if (blackPen != null) blackPen.Dispose();
            blackPen = new Pen(Color.Black);
            if (font != null) font.Dispose();
            font = new Font(fonttitle, 9f);
            if (drawFormat != null) drawFormat.Dispose();
            StringFormat stringFormat = new StringFormat();
            drawFormat = stringFormat;
            stringFormat.Alignment = StringAlignment.Center;
            float yohakuTRaw = YohakuTRaw;
            var num44 = (float) num40;
            graphcs.TranslateTransform(YohakuYRaw * 0.5f + yokoidouRaw,
                tateidouRaw + yohakuTRaw * 0.5f + (num44 - yohakuTRaw * 2f) * 0.5f);
            graphcs.RotateTransform(-90f);
            // Only "μV" and "mV" produce a Y title, and the drawn text spells the micro unit as
            // uV.
            if (EpYUnit.Equals("μV"))
            {
                graphcs.DrawString("Potential (uV)", font, Brushes.Black, -20f, -40f, drawFormat);
            }
            else if (EpYUnit.Equals("mV"))
            {
                graphcs.DrawString("Potential (mV)", font, Brushes.Black, -20f, -40f, drawFormat);
            }

            graphcs.ResetTransform();
            if (EpXUnit.Equals("sec"))
            {
                graphcs.DrawString("seconds", font, Brushes.Black,
                    yokoidouRaw + ((float) num41 - YohakuYRaw * 2f) * 0.5f + YohakuYRaw, (float) num44 - YohakuTRaw * 0.5f + tateidouRaw,
                    drawFormat);
            }
            else if (EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black,
                    yokoidouRaw + ((float) num41 - YohakuYRaw * 2f) * 0.5f + YohakuYRaw, (float) num44 - YohakuTRaw * 0.5f + tateidouRaw,
                    drawFormat);
            }

            // The tick layout repeats the interval chart: six X ticks at fifths of the plot width
            // and five Y ticks at quarters of its height, each 6 pixels long.
            font.Dispose();
            font = new Font(fontscale, 8f);
            float num45 = (float) (yokoidouRaw + (double) YohakuYRaw);
            float yohakuYRaw = YohakuYRaw;
            float num46 = (float) (tateidouRaw + (double) YohakuTRaw);
            var yohakuTRaw2 = YohakuTRaw;
            float num47 = (float) ((float) num41 - yohakuYRaw * 2.0);
            var num48 = (float) (num44 - yohakuTRaw2 * 2.0);
            int num49 = 0;
            double num50 = num48 + (double) num46;
            float num51 = (float) (num50 + 6.0);
            float num52 = (float) num50;
            double num53 = num47 / 5.0;
            do
            {
                var num54 = (float) (num49 * num53 + num45);
                graphcs.DrawLine(blackPen, num54, num52, num54, num51);
                num49++;
            } while (num49 <= 5);

            int num55 = 0;
            float num56 = num45 - 6f;
            double num57 = num48 * 0.25;
            do
            {
                var num58 = (float) (num55 * num57 + num46);
                graphcs.DrawLine(blackPen, num45, num58, num56, num58);
                num55++;
            } while (num55 <= 4);

            // Y labels use the unrounded num3 and num4 with three decimals, and the top row shows
            // the maximum.
            int num59 = 0;
            double num60 = ((double) num3 - num4) * 0.25;
            int num61 = 4;
            do
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                var num62 = (float) (num61 * num60 + num4);
                var num63 = num62;
                graphcs.DrawString(num63.ToString("0.000"), font, Brushes.Black, num56,
                    (float) (num59 * num57 + num46), drawFormat);
                num59++;
                num61--;
            } while (num61 >= 0);

            // X labels show the typed limits without EpXScale, in five equal steps.
            int num64 = 0;
            double num65 = ((double) num42 - num43) / 5.0;
            float num66 = (float) (num51 + 1.0);
            do
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                float num67 = num64;
                var num68 = (float) (num67 * num65 + num43);
                var num69 = num68;
                graphcs.DrawString(num69.ToString("0.000"), font, Brushes.Black, (float) (num67 * num53 + num45),
                    num66, drawFormat);
                num64++;
            } while (num64 <= 5);

            pictureBoxFreq.Image = scaleCanvasFreq;
            // Keeps the form reachable until here, because its handle was passed to GetDC as a raw
            // pointer.
            GC.KeepAlive(this);
        }
    }
}
