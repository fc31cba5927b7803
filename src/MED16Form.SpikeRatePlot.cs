/*
 * Draws the selected channel's spike-rate plot in two layers: OpenGL paints the data area inside
 * panelFreq, and GDI+ paints axis titles, ticks and numeric labels on a bitmap shown by the
 * picture box around it. The axis limits come from text boxes that are parsed through checkText,
 * or from the auto-scale helpers that scan the data and write their result back into those boxes.
 * Clicking near an axis end on a picture box shows that limit's text box; pressing Return redraws
 * with the typed limit, and double-clicking the panel switches back to auto mode and resets the x
 * window. Frame-only drawers paint the empty OpenGL frame once on the first paint. The step-enable
 * pair turns a whole group of stimulation step controls on or off together.
 */
using System;
using static Module1;

namespace MelleVik
{
    public partial class MED16Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Redraws the spike-rate plot for reader.selectch over the x window taken from the X text
        /// boxes. Each GL pass opens with BeginRender and closes with EndRender on a fresh adapter,
        /// and the GDI+ scale canvas is drawn only after EndRender. It sets freqxMin/freqxMax and
        /// freqyMin/freqyMax as side effects.
        /// </summary>
        private void DrawFreqSelectChLoad()
        {
            unsafe
            {
                float wid = panelFreq.Width;
                float high = panelFreq.Height;
                // The typed X limits are multiplied by EpXScale, so the spike times are compared
                // in scaled units. The tick labels further down print the unscaled text values.
                double xMinText = checkText(textBoxFreqXMin.Text);
                double p = (float)EpXScale * xMinText;
                double xMaxText = checkText(textBoxFreqXMax.Text);
                double fs = (float)EpXScale * xMaxText;
                float yMax;
                float yMin;
                // When Freqauto is zero the Y limits are read from the text boxes. Otherwise they
                // are computed from the data, and the text boxes are overwritten so they show the
                // limits in use.
                if (Freqauto == 0)
                {
                    yMax = checkText(textBoxFreqYMax.Text);
                    yMin = checkText(textBoxFreqYMin.Text);
                }
                else
                {
                    FileReader fileReader = reader;
                    // Returns the largest SpikeData value whose time lies inside [p, fs], plus 1.
                    // For example, in-range values 3, 7 and 5 give 8. With no point in range the
                    // result is 0, because the search starts at -1.
                    yMax = getFreqYAutoScaleMax(fileReader.SpikeData[fileReader.selectch], p, fs, fileReader.spikeTime, (int)fileReader.spikeIndex);
                    yMin = 0f;
                    textBoxFreqYMax.Text = yMax.ToString("0.0");
                    textBoxFreqYMin.Text = "0";
                }
                freqyMax = yMax;
                freqyMin = yMin;
                // The limits are parsed again from the text boxes, so in auto mode the plot uses
                // the value rounded by the "0.0" format. For example, a computed 7.96 becomes
                // "8.0", giving a scaleYMax of 8.
                float scaleYMin = checkText(textBoxFreqYMin.Text);
                float scaleYMax = checkText(textBoxFreqYMax.Text);
                // Sets the number of pixels per unit of rate. For example, a panel 200 high with
                // limits 0..10 gives yRate = 20. Equal limits make this a division by zero in
                // float.
                float yRate = (float)(high / ((double)scaleYMax - (double)scaleYMin));
                float prevX = 0f;
                float prevY = 0f;
                IntPtr handle = panelFreq.Handle;
                // Each call builds a new adapter on the panel's device context and replaces the
                // one held in GLAdapterFreqch.
                GLAdapterFreqch = new OpenGLSimpleAdapter(GetDC((HWND__*)handle.ToPointer()));
                GLAdapterFreqch.BeginRender();
                double panelHeight = panelFreq.Height;
                // A top of 0 and a bottom of the panel height make y grow downward, so the GL
                // vertices are plain panel pixels, as in Windows coordinates.
                glOrtho(0.0, panelFreq.Width, panelHeight, 0.0, -1.0, 1.0);
                glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
                glClear(16640U);
                // Fills the whole panel with BackColor16 by drawing a four-corner primitive before
                // the grid is laid over it.
                glBegin(9U);
                glColor3d(BackColor16.R / 255.0, BackColor16.G / 255.0, BackColor16.B / 255.0);
                glVertex2d(0.0, 0.0);
                double y2 = high + 0.0;
                glVertex2d(0.0, y2);
                double x2 = wid + 0.0;
                glVertex2d(x2, y2);
                glVertex2d(x2, 0.0);
                glEnd();
                glColor3d(GridColor16.R / 255.0, GridColor16.G / 255.0, GridColor16.B / 255.0);
                DivLine(0f, 0f, wid, high);
                glLineWidth(1f);
                glColor3f((float)(LineColor16.R / 255.0), (float)(LineColor16.G / 255.0), (float)(LineColor16.B / 255.0));
                // Maps a rate v to y = topY - v*yRate, so scaleYMax lands at 0 (top) and scaleYMin
                // at the bottom. With yRate 20, topY 200 and v = 5, y0 = 100, the middle of a
                // 200-pixel panel.
                float topY = (float)((double)yRate * (double)scaleYMax);
                freqxMin = (float)p;
                freqxMax = (float)fs;
                // Sets the number of pixels per unit of time. For example, width 500 and window
                // 0..10 gives 50 px per unit, and a span of 10.7 gives about 46.7 px per unit.
                float xRate = (float)((double)wid / (fs - p));
                int channel = reader.selectch;
                bool firstPoint = true;
                int count = 0;
                // The guard is needed because the do-while would otherwise read spikeTime[0] even
                // when spikeIndex is zero.
                if (0 < (int)reader.spikeIndex)
                {
                    do
                    {
                        double time = reader.spikeTime[count];
                        // Points outside the window are skipped without resetting firstPoint. Each
                        // segment therefore joins two consecutive in-range points, and any
                        // out-of-range points between them are passed over.
                        if (time >= p && time <= fs)
                        {
                            float x0 = (float)((time - p) * xRate);
                            float y0 = (float)(topY - (double)reader.SpikeData[channel][count] * (double)yRate);
                            if (!firstPoint)
                            {
                                Line2DUnit(prevX, prevY, x0, y0, (float)y2, 0f);
                            }
                            // A marker is drawn at every in-range point. The first point gets only
                            // its marker, since there is no previous point to join.
                            RectPolygon(x0, y0, (float)y2, 0f);
                            prevX = x0;
                            prevY = y0;
                            firstPoint = false;
                        }
                        count++;
                    } while (count < (int)reader.spikeIndex);
                }
                glLineWidth(1f);
                glColor3d(0.0, 0.0, 0.0);
                // Draws the left axis at x = 1 and the bottom axis at y2 - 1, one pixel inside the
                // panel, so both stay within the viewport.
                glBegin(1U);
                glVertex2f(1f, 0f);
                glVertex2f(1f, (float)y2);
                glEnd();
                glBegin(1U);
                var NumberFooter = (float)(y2 - 1.0);
                glVertex2f(1f, NumberFooter);
                glVertex2f((float)x2, NumberFooter);
                glEnd();
                GLAdapterFreqch.EndRender();
                int height = pictureBoxFreq.Height;
                int width = pictureBoxFreq.Width;
                // Switches to GDI+ on scaleCanvasFreq: it is cleared to white, then the titles,
                // ticks and labels are drawn. It is handed to pictureBoxFreq only at the end.
                graphcs = System.Drawing.Graphics.FromImage(scaleCanvasFreq);
                var white2 = System.Drawing.Color.White;
                graphcs.Clear(white2);
                float scaleXMax = checkText(textBoxFreqXMax.Text);
                float scaleXMin = checkText(textBoxFreqXMin.Text);
                var black2 = System.Drawing.Color.Black;
                blackPen = new System.Drawing.Pen(black2);
                font = new System.Drawing.Font(fonttitle, 9f);
                drawFormat = new System.Drawing.StringFormat();
                drawFormat.Alignment = System.Drawing.StringAlignment.Center;
                float marginTop = YohakuTRaw;
                float canvasHeight = height;
                // Moves the origin to the middle of the left strip, offset by yokoidouRaw and
                // tateidouRaw. The -90° rotation makes the title read bottom to top.
                // ResetTransform then keeps the later text upright.
                graphcs.TranslateTransform((float)(YohakuYRaw * 0.5 + yokoidouRaw), (float)(tateidouRaw + marginTop * 0.5 + (canvasHeight - marginTop * 2.0) * 0.5));
                graphcs.RotateTransform(-90f);
                graphcs.DrawString("Spikes Per Second", font, System.Drawing.Brushes.Black, -20f, -40f, drawFormat);
                graphcs.ResetTransform();
                float marginLeft;
                // An x-axis title is drawn only when EpXUnit is "sec" or "min". Any other unit
                // leaves the title out, and marginLeft is set again after this block anyway.
                if (EpXUnit.Equals("sec"))
                {
                    var labelY = (float)(canvasHeight - YohakuTRaw * 0.5 + tateidouRaw);
                    marginLeft = YohakuYRaw;
                    var labelX = (float)(yokoidouRaw + ((float)width - marginLeft * 2.0) * 0.5 + marginLeft);
                    graphcs.DrawString("seconds", font, System.Drawing.Brushes.Black, labelX, labelY, drawFormat);
                }
                else if (EpXUnit.Equals("min"))
                {
                    var labelY = (float)(canvasHeight - YohakuTRaw * 0.5 + tateidouRaw);
                    marginLeft = YohakuYRaw;
                    var labelX = (float)(yokoidouRaw + ((float)width - marginLeft * 2.0) * 0.5 + marginLeft);
                    graphcs.DrawString("min", font, System.Drawing.Brushes.Black, labelX, labelY, drawFormat);
                }
                font.Dispose();
                font = new System.Drawing.Font(fontscale, 8f);
                marginLeft = YohakuYRaw;
                // The plot rectangle starts at YohakuYRaw/YohakuTRaw plus the
                // yokoidouRaw/tateidouRaw offsets. Its width and height are the canvas size less
                // twice those Yohaku values.
                float left = (float)((double)yokoidouRaw + (double)marginLeft);
                marginTop = YohakuTRaw;
                float top = (float)((double)tateidouRaw + (double)marginTop);
                float plotWidth = (float)((float)width - marginLeft * 2.0);
                float plotHeight = (float)(canvasHeight - marginTop * 2.0);
                double axisBottom = (double)plotHeight + (double)top;
                double tickBottom = axisBottom + 6.0;
                float tickEnd = (float)tickBottom;
                float tickStart = (float)axisBottom;
                // Draws six x ticks (indices 0 to 5) at fifths of the plot width, each hanging 6
                // px below the bottom edge.
                double xStep = plotWidth / 5.0;
                int xTick = 0;
                do
                {
                    float tickX = (float)(xTick * xStep + left);
                    graphcs.DrawLine(blackPen, tickX, tickStart, tickX, tickEnd);
                    xTick++;
                } while (xTick <= 5);
                float tickLeft = left - 6f;
                // Draws five y ticks (0 to 4) at quarters of the plot height, each reaching 6 px
                // left of the plot.
                double yStep = plotHeight * 0.25;
                int yTick = 0;
                do
                {
                    float tickY = (float)(yTick * yStep + top);
                    graphcs.DrawLine(blackPen, left, tickY, tickLeft, tickY);
                    yTick++;
                } while (yTick <= 4);
                int row = 0;
                // The y labels use the yMax/yMin locals, not the rounded text values. Row 0 at the
                // top gets labelIndex 4, which is yMax. For example, limits 0..8 give 8.00, 6.00,
                // 4.00, 2.00 and 0.00 from top to bottom.
                double yLabelStep = ((double)yMax - (double)yMin) * 0.25;
                int labelIndex = 4;
                do
                {
                    // The alignment is set again on every pass because the same drawFormat is
                    // changed later for the x labels.
                    drawFormat.Alignment = System.Drawing.StringAlignment.Far;
                    drawFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                    float labelValue = (float)(labelIndex * yLabelStep + yMin);
                    graphcs.DrawString(labelValue.ToString("0.00"), font, System.Drawing.Brushes.Black, tickLeft, (float)(row * yStep + top), drawFormat);
                    row++;
                    labelIndex--;
                } while (labelIndex >= 0);
                int column = 0;
                // The x labels run from the text X min to X max in fifths. For example, 0..10
                // gives 0.000, 2.000, …, 10.000 under the six ticks.
                double xLabelStep = ((double)scaleXMax - (double)scaleXMin) / 5.0;
                float xLabelY = (float)(tickBottom + 1.0);
                do
                {
                    drawFormat.Alignment = System.Drawing.StringAlignment.Center;
                    drawFormat.LineAlignment = System.Drawing.StringAlignment.Near;
                    float columnPos = column;
                    float labelValue = (float)(columnPos * xLabelStep + scaleXMin);
                    graphcs.DrawString(labelValue.ToString("0.000"), font, System.Drawing.Brushes.Black, (float)(columnPos * xStep + left), xLabelY, drawFormat);
                    column++;
                } while (column <= 5);
                pictureBoxFreq.Image = scaleCanvasFreq;
                graphcs.Dispose();
                blackPen.Dispose();
                font.Dispose();
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Parses a float with float.Parse, which follows the current culture. Any parse failure,
        /// including an empty or null string, gives 0, so a bad limit silently becomes zero.
        /// </summary>
        private float checkText(string st)
        {
            float CheckedText = 0f;
            try
            {
                CheckedText = float.Parse(st);
            }
            catch (Exception)
            {
                CheckedText = 0f;
            }
            GC.KeepAlive(this);
            return CheckedText;
        }
        /// <summary>
        /// Returns the largest value plus 1. For example, {-3, 9, 4} gives 10. An empty array
        /// returns float.MinValue + 1, which stays float.MinValue in float precision.
        /// </summary>
        private float getEPYAutoScaleMax(short[] freq)
        {
            var Value = float.MinValue;
            var length = freq.Length;
            int count = 0;
            short item;
            if (0 < length)
            {
                do
                {
                    item = freq[count];
                    if ((double)Value < (double)item)
                    {
                        Value = item;
                    }
                    count++;
                } while (count < length);
            }
            return Value + 1f;
        }
        /// <summary>
        /// Returns the smallest value minus 1. For example, {-3, 9, 4} gives -4. An empty array
        /// returns float.MaxValue - 1, which stays float.MaxValue in float precision.
        /// </summary>
        private float getEPYAutoScaleMin(short[] freq)
        {
            var Value = float.MaxValue;
            var length = freq.Length;
            int count = 0;
            short item;
            if (0 < length)
            {
                do
                {
                    item = freq[count];
                    if ((double)Value > (double)item)
                    {
                        Value = item;
                    }
                    count++;
                } while (count < length);
            }
            return Value - 1f;
        }
        /// <summary>
        /// Scans the first index entries of time and freq in parallel and keeps the largest freq
        /// whose time lies in [kaisi, owari], inclusive at both ends. It returns that maximum plus
        /// 1, or 0 when nothing is in range. Both arrays must hold at least index entries.
        /// </summary>
        private float getFreqYAutoScaleMax(short[] freq, double kaisi, double owari, double[] time, int index)
        {
            float Value = -1f;
            int count = 0;
            double spikeTime;
            short item;
            if (0 < index)
            {
                do
                {
                    spikeTime = time[count];
                    if (spikeTime >= kaisi && spikeTime <= owari)
                    {
                        item = freq[count];
                        if ((double)Value < (double)item)
                        {
                            Value = item;
                        }
                    }
                    count++;
                } while (count < index);
            }
            return Value + 1f;
        }
        /// <summary>
        /// Takes the first count entries of spike, each time scaled by 0.05. For every entry after
        /// the first whose scaled time lies in [kaisi, owari], it takes the scaled gap to the
        /// previous entry and returns the largest gap plus 1. For example, spike {100, 140, 200}
        /// gives times 5, 7 and 10 and gaps 2 and 3, so the result is 4. The result is 0 when count
        /// ≤ 1 or no entry is in range.
        /// </summary>
        private float getISIYAutoScaleMax(int[] spike, double kaisi, double owari, int count)
        {
            float Value = -1f;
            if (count <= 1)
            {
                return 0f;
            }
            int index = 1;
            if (1 < count)
            {
                do
                {
                    int sample = spike[index];
                    double spikeTime = (float)sample * 0.05000000074505806;
                    if (spikeTime >= kaisi && spikeTime <= owari)
                    {
                        float interval = (sample - spike[index - 1]) * 0.05f;
                        if ((double)Value < (double)interval)
                        {
                            Value = interval;
                        }
                    }
                    index++;
                } while (index < count);
            }
            return Value + 1f;
        }
        /// <summary>
        /// Returns the largest amplitude plus 0.0001 as a float. The comparisons are done in
        /// double, but the kept value is rounded to float. An empty array gives float.MinValue.
        /// </summary>
        private float getAmpYAutoScaleMax(double[] Amp)
        {
            var density3 = float.MinValue;
            var amp = Amp.Length;
            int count = 0;
            double item;
            if (0 < amp)
            {
                do
                {
                    item = Amp[count];
                    if (density3 < item)
                    {
                        density3 = (float)item;
                    }
                    count++;
                } while (count < amp);
            }
            return density3 + 0.0001f;
        }
        /// <summary>
        /// Returns the smallest amplitude minus 0.0001 as a float. An empty array gives
        /// float.MaxValue.
        /// </summary>
        private float getAmpYAutoScaleMin(double[] Amp)
        {
            var density3 = float.MaxValue;
            var amp = Amp.Length;
            int count = 0;
            double item;
            if (0 < amp)
            {
                do
                {
                    item = Amp[count];
                    if (density3 > item)
                    {
                        density3 = (float)item;
                    }
                    count++;
                } while (count < amp);
            }
            return density3 - 0.0001f;
        }
        /// <summary>
        /// Paints the empty raw-data frame: the scale canvas is cleared to white, then the GL
        /// background, grid and two axis lines are drawn, with no data. It uses scaleCanvas and
        /// replaces the adapter held in GLAdapterSelectch.
        /// </summary>
        private void DrawSelectChWaku()
        {
            unsafe
            {
                graphcs = System.Drawing.Graphics.FromImage(scaleCanvas);
                var white2 = System.Drawing.Color.White;
                graphcs.Clear(white2);
                pictureBoxRawData.Image = scaleCanvas;
                if (ReplayMode != 0)
                {
                    // In replay mode the selected channel is taken from SelectOneCh. int.Parse
                    // throws if that string is not an integer.
                    int channel = int.Parse(SelectOneCh);
                    reader.selectch = channel;
                }
                float wid = panelRawDataUp.Width;
                float high = panelRawDataUp.Height;
                IntPtr handle = panelRawDataUp.Handle;
                GLAdapterSelectch = new OpenGLSimpleAdapter(GetDC((HWND__*)handle.ToPointer()));
                GLAdapterSelectch.BeginRender();
                double panelHeight = panelRawDataUp.Height;
                glOrtho(0.0, panelRawDataUp.Width, panelHeight, 0.0, -1.0, 1.0);
                glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
                glClear(16640U);
                glBegin(9U);
                glColor3d(BackColor16.R / 255.0, BackColor16.G / 255.0, BackColor16.B / 255.0);
                glVertex2d(0.0, 0.0);
                double y2 = high + 0.0;
                glVertex2d(0.0, y2);
                double x2 = wid + 0.0;
                glVertex2d(x2, y2);
                glVertex2d(x2, 0.0);
                glEnd();
                glColor3d(GridColor16.R / 255.0, GridColor16.G / 255.0, GridColor16.B / 255.0);
                DivLine(0f, 0f, wid, high);
                glLineWidth(1f);
                glColor4f(0f, 1f, 0f, 1f);
                glLineWidth(1f);
                glColor4f(1f, 0f, 0f, 1f);
                glLineWidth(1f);
                // The final black colour is the one used for the two axis lines that follow.
                glColor3d(0.0, 0.0, 0.0);
                glBegin(1U);
                glVertex2f(1f, 0f);
                glVertex2f(1f, (float)y2);
                glEnd();
                glBegin(1U);
                var NumberFooter = (float)(y2 - 1.0);
                glVertex2f(1f, NumberFooter);
                glVertex2f((float)x2, NumberFooter);
                glEnd();
                GLAdapterSelectch.EndRender();
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Does the same as DrawSelectChWaku for the rate panel. It uses panelFreq and
        /// GLAdapterFreqch, and clears scaleCanvasFreq and shows it in pictureBoxFreq.
        /// </summary>
        private void DrawSelectFreqChWaku()
        {
            unsafe
            {
                graphcs = System.Drawing.Graphics.FromImage(scaleCanvasFreq);
                var white2 = System.Drawing.Color.White;
                graphcs.Clear(white2);
                pictureBoxFreq.Image = scaleCanvasFreq;
                if (ReplayMode != 0)
                {
                    int channel = int.Parse(SelectOneCh);
                    reader.selectch = channel;
                }
                float wid = panelFreq.Width;
                float high = panelFreq.Height;
                IntPtr handle = panelFreq.Handle;
                GLAdapterFreqch = new OpenGLSimpleAdapter(GetDC((HWND__*)handle.ToPointer()));
                GLAdapterFreqch.BeginRender();
                double panelHeight = panelFreq.Height;
                glOrtho(0.0, panelFreq.Width, panelHeight, 0.0, -1.0, 1.0);
                glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
                glClear(16640U);
                glBegin(9U);
                glColor3d(BackColor16.R / 255.0, BackColor16.G / 255.0, BackColor16.B / 255.0);
                glVertex2d(0.0, 0.0);
                double y2 = high + 0.0;
                glVertex2d(0.0, y2);
                double x2 = wid + 0.0;
                glVertex2d(x2, y2);
                glVertex2d(x2, 0.0);
                glEnd();
                glColor3d(GridColor16.R / 255.0, GridColor16.G / 255.0, GridColor16.B / 255.0);
                DivLine(0f, 0f, wid, high);
                glLineWidth(1f);
                glColor4f(0f, 1f, 0f, 1f);
                glLineWidth(1f);
                glColor4f(1f, 0f, 0f, 1f);
                glLineWidth(1f);
                glColor3d(0.0, 0.0, 0.0);
                glBegin(1U);
                glVertex2f(1f, 0f);
                glVertex2f(1f, (float)y2);
                glEnd();
                glBegin(1U);
                var NumberFooter = (float)(y2 - 1.0);
                glVertex2f(1f, NumberFooter);
                glVertex2f((float)x2, NumberFooter);
                glEnd();
                GLAdapterFreqch.EndRender();
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Draws the empty frame only on the first paint after PaintTatiagari is set. Clearing
        /// PaintSelectChFirst stops later paints from wiping the plot with a blank frame.
        /// </summary>
        private void panelRawDataUp_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (PaintTatiagari != 0)
            {
                if (PaintSelectChFirst != 0)
                {
                    DrawSelectChWaku();
                    PaintSelectChFirst = 0;
                }
            }
        }
        /// <summary>
        /// Return applies the typed Y max only while Tatiagari is zero. It passes 0 to
        /// setRawUpAuto, unlike the panel double-click which passes 1, hides the box and redraws.
        /// </summary>
        private void textBoxRawYMax_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setRawUpAuto(0);
                    textBoxRawYMax.Visible = false;
                    DrawSelectCh();
                }
            }
        }
        private void textBoxRawYMin_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setRawUpAuto(0);
                    textBoxRawYMin.Visible = false;
                    DrawSelectCh();
                }
            }
        }
        /// <summary>
        /// Hides the context menu and all four limit boxes first. It then shows only the box whose
        /// hit area holds the click, so at most one is open after each click.
        /// </summary>
        private void pictureBoxRawData_Click(object sender, System.EventArgs e)
        {
            var rawDataUp = contextMenuRawUp;
            if (rawDataUp != null)
            {
                rawDataUp.Hide();
            }
            // The cast means the event must carry MouseEventArgs, which gives the click position
            // in picture-box pixels.
            var mouse = (System.Windows.Forms.MouseEventArgs)e;
            int num = mouse.X;
            int y = mouse.Y;
            textBoxRawYMax.Visible = false;
            textBoxRawYMin.Visible = false;
            textBoxRawXMax.Visible = false;
            textBoxRawXMin.Visible = false;
            float x = num;
            // The Y max hit area is 50 px wide, ending 5 px left of the plot, and 21 px tall,
            // starting 10 px above the plot top. For example, YohakuYRaw 60 and yokoidouRaw 0 give
            // x strictly between 5 and 55.
            double left = YohakuYRaw - 50.0 - 5.0 + (double)yokoidouRaw;
            if (x > left && x < left + 50.0)
            {
                double top = YohakuTRaw - 10.0 + (double)tateidouRaw;
                if (y > (int)top && y < (int)(top + 21.0))
                {
                    textBoxRawYMax.Visible = true;
                }
            }
            // The Y min area has the same x range, set at the plot bottom, which is YohakuTRaw
            // plus the panel height, from 10 px above it to 11 px below.
            left = YohakuYRaw - 50.0 - 5.0 + (double)yokoidouRaw;
            if (x > left && x < left + 50.0)
            {
                double panelHeight = panelRawDataUp.Height;
                if (y > (int)(YohakuTRaw + panelHeight - 10.0 + (double)tateidouRaw))
                {
                    panelHeight = panelRawDataUp.Height;
                    if (y < (int)(YohakuTRaw + panelHeight - 10.0 + (double)tateidouRaw + 21.0))
                    {
                        textBoxRawYMin.Visible = true;
                    }
                }
            }
            // The X min area is 50 px wide, starting 30 px left of the plot's left edge, and lies
            // 5 to 26 px below the plot bottom.
            double xMinLeft = YohakuYRaw - 25.0 - 5.0 + (double)yokoidouRaw;
            if (x > xMinLeft && x < xMinLeft + 50.0)
            {
                double panelHeight = panelRawDataUp.Height;
                if (y > (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 5.0))
                {
                    panelHeight = panelRawDataUp.Height;
                    if (y < (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 21.0 + 5.0))
                    {
                        textBoxRawXMin.Visible = true;
                    }
                }
            }
            // The X max area starts 40 px left of the plot's right edge (YohakuYRaw + panel width)
            // and reaches 10 px past it, in the same band below the plot.
            double panelWidth = panelRawDataUp.Width;
            if (x > YohakuYRaw + panelWidth - 50.0 + 10.0 + (double)yokoidouRaw)
            {
                panelWidth = panelRawDataUp.Width;
                if (x < YohakuYRaw + panelWidth - 50.0 + 10.0 + (double)yokoidouRaw + 50.0)
                {
                    double panelHeight = panelRawDataUp.Height;
                    if (y > (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 5.0))
                    {
                        panelHeight = panelRawDataUp.Height;
                        if (y < (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 21.0 + 5.0))
                        {
                            textBoxRawXMax.Visible = true;
                        }
                    }
                }
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// A double-click hides the box without applying its text, so the plot is not redrawn.
        /// </summary>
        private void textBoxRawYMin_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxRawYMin.Visible == true)
            {
                textBoxRawYMin.Visible = false;
            }
            GC.KeepAlive(this);
        }
        private void textBoxRawYMax_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxRawYMax.Visible == true)
            {
                textBoxRawYMax.Visible = false;
            }
            GC.KeepAlive(this);
        }
        private void textBoxRawXMin_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setRawUpAuto(0);
                    textBoxRawXMin.Visible = false;
                    DrawSelectCh();
                }
            }
        }
        private void textBoxRawXMax_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setRawUpAuto(0);
                    textBoxRawXMax.Visible = false;
                    DrawSelectCh();
                }
            }
        }
        private void textBoxRawXMax_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxRawXMax.Visible == true)
            {
                textBoxRawXMax.Visible = false;
            }
            GC.KeepAlive(this);
        }
        private void textBoxRawXMin_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxRawXMin.Visible == true)
            {
                textBoxRawXMin.Visible = false;
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Passes 1 to setRawUpAuto and, while the reader or the acquisition is drawing, sets the X
        /// window to RawUpXaxis wide ending at the present time. If neither is drawing, only the
        /// auto flag changes.
        /// </summary>
        private void panelRawDataUp_DoubleClick(object sender, System.EventArgs e)
        {
            setRawUpAuto(1);
            var reader2 = reader;
            if (reader2.DrawInProgress != 0 || acquisition.DrawFlag != 0)
            {
                float startTime;
                if (ReplayMode != 0)
                {
                    // In replay mode the window starts at reader2.blockOffsetTime divided by 1000.
                    startTime = (float)(reader2.blockOffsetTime / 1000.0);
                }
                else
                {
                    // In live mode the window ends at timer.getTime(). For example, a time of 12.5
                    // with RawUpXaxis "10" gives a window of 2.5 to 12.5. double.Parse throws if
                    // RawUpXaxis is not a number.
                    double time = timer.getTime();
                    startTime = (float)(time - double.Parse(RawUpXaxis));
                }
                // Clamps the start at zero. For example, a time of 4 would give -6, so the window
                // becomes 0 to 10 and keeps its full width.
                if (startTime < 0f)
                {
                    startTime = 0f;
                }
                textBoxRawXMin.Text = startTime.ToString();
                double endTime = double.Parse(RawUpXaxis) + startTime;
                textBoxRawXMax.Text = endTime.ToString();
                DrawSelectCh();
            }
        }
        /// <summary>
        /// As for the raw panel, draws the empty rate frame once, on the first paint after
        /// PaintTatiagari is set.
        /// </summary>
        private void panelFreq_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (PaintTatiagari != 0)
            {
                if (PaintSelectFreqChFirst != 0)
                {
                    DrawSelectFreqChWaku();
                    PaintSelectFreqChFirst = 0;
                }
            }
        }
        /// <summary>
        /// Return applies the typed limit only while Tatiagari is zero. It passes 0 to setFreqAuto,
        /// unlike PanelFreq_DoubleClick which passes 1, then hides the box and redraws the rate
        /// plot.
        /// </summary>
        private void textBoxFreqYMax_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setFreqAuto(0);
                    textBoxFreqYMax.Visible = false;
                    DrawFreqSelectCh();
                }
            }
        }
        private void textBoxFreqYMax_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxFreqYMax.Visible == true)
            {
                textBoxFreqYMax.Visible = false;
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Uses the same four hit areas as pictureBoxRawData_Click, built from the same YohakuYRaw,
        /// YohakuTRaw, yokoidouRaw and tateidouRaw values but with panelFreq's size. Unlike that
        /// handler it hides no context menu.
        /// </summary>
        private void pictureBoxFreq_Click(object sender, System.EventArgs e)
        {
            var mouse = (System.Windows.Forms.MouseEventArgs)e;
            int x = mouse.X;
            int y = mouse.Y;
            textBoxFreqYMax.Visible = false;
            textBoxFreqYMin.Visible = false;
            textBoxFreqXMax.Visible = false;
            textBoxFreqXMin.Visible = false;
            float x3 = x;
            double left = YohakuYRaw - 50.0 - 5.0 + (double)yokoidouRaw;
            if (x3 > left && x3 < left + 50.0)
            {
                double top = YohakuTRaw - 10.0 + (double)tateidouRaw;
                if (y > (int)top && y < (int)(top + 21.0))
                {
                    textBoxFreqYMax.Visible = true;
                }
            }
            left = YohakuYRaw - 50.0 - 5.0 + (double)yokoidouRaw;
            if (x3 > left && x3 < left + 50.0)
            {
                double panelHeight = panelFreq.Height;
                if (y > (int)(YohakuTRaw + panelHeight - 10.0 + (double)tateidouRaw))
                {
                    panelHeight = panelFreq.Height;
                    if (y < (int)(YohakuTRaw + panelHeight - 10.0 + (double)tateidouRaw + 21.0))
                    {
                        textBoxFreqYMin.Visible = true;
                    }
                }
            }
            double xMinLeft = YohakuYRaw - 25.0 - 5.0 + (double)yokoidouRaw;
            if (x3 > xMinLeft && x3 < xMinLeft + 50.0)
            {
                double panelHeight = panelFreq.Height;
                if (y > (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 5.0))
                {
                    panelHeight = panelFreq.Height;
                    if (y < (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 21.0 + 5.0))
                    {
                        textBoxFreqXMin.Visible = true;
                    }
                }
            }
            double panelWidth = panelFreq.Width;
            if (x3 > YohakuYRaw + panelWidth - 50.0 + 10.0 + (double)yokoidouRaw)
            {
                panelWidth = panelFreq.Width;
                if (x3 < YohakuYRaw + panelWidth - 50.0 + 10.0 + (double)yokoidouRaw + 50.0)
                {
                    double panelHeight = panelFreq.Height;
                    if (y > (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 5.0))
                    {
                        panelHeight = panelFreq.Height;
                        if (y < (int)(YohakuTRaw + panelHeight + (double)tateidouRaw + 21.0 + 5.0))
                        {
                            textBoxFreqXMax.Visible = true;
                        }
                    }
                }
            }
            GC.KeepAlive(this);
        }
        private void textBoxFreqYMin_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setFreqAuto(0);
                    textBoxFreqYMin.Visible = false;
                    DrawFreqSelectCh();
                }
            }
        }
        private void textBoxFreqXMin_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setFreqAuto(0);
                    textBoxFreqXMin.Visible = false;
                    DrawFreqSelectCh();
                }
            }
        }
        private void textBoxFreqXMax_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    setFreqAuto(0);
                    textBoxFreqXMax.Visible = false;
                    DrawFreqSelectCh();
                }
            }
        }
        private void textBoxFreqYMin_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxFreqYMin.Visible == true)
            {
                textBoxFreqYMin.Visible = false;
            }
            GC.KeepAlive(this);
        }
        private void textBoxFreqXMin_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxFreqXMin.Visible == true)
            {
                textBoxFreqXMin.Visible = false;
            }
            GC.KeepAlive(this);
        }
        private void textBoxFreqXMax_DoubleClick(object sender, System.EventArgs e)
        {
            if (textBoxFreqXMax.Visible == true)
            {
                textBoxFreqXMax.Visible = false;
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Passes 1 to setFreqAuto and, while either source is drawing, widens the X window to run
        /// from 0 to the elapsed time.
        /// </summary>
        private void PanelFreq_DoubleClick(object sender, System.EventArgs e)
        {
            setFreqAuto(1);
            if (acquisition.DrawFlag != 0 || reader.DrawInProgress != 0)
            {
                textBoxFreqXMin.Text = "0";
                if (ReplayMode != 0)
                {
                    // In replay mode the elapsed whole seconds plus 1 become X max. For example,
                    // 41 gives "42", so the last partial second stays inside the window.
                    int time = reader.getKeikaTimeSec() + 1;
                    textBoxFreqXMax.Text = time.ToString();
                }
                else
                {
                    double keikaTime = timer.getKeikaTime();
                    textBoxFreqXMax.Text = keikaTime.ToString();
                }
                DrawFreqSelectCh();
            }
        }
        /// <summary>
        /// Enables or disables every Step 1 control to match CheckStep1Enable. The same set of
        /// controls is changed in both branches, so the group never ends up half enabled.
        /// </summary>
        private void EnableChangeStep1()
        {
            if (CheckStep1Enable.Checked == true)
            {
                tableLayoutPanelTrainStep1.Enabled = true;
                setButtonEnable(buttonAddStep1, 1);
                setButtonEnable(buttonDeleteStep1, 1);
                comboStep1F.Enabled = true;
                // Exactly the first 16 entries of buttonsstep1 are changed, so the array must hold
                // at least 16 buttons.
                int index = 0;
                do
                {
                    buttonsstep1[index].Enabled = true;
                    index++;
                } while (index < 16);
                setButtonEnable(buttonInAllUnits, 1);
                setButtonEnable(buttonbyrep, 1);
                setButtonEnable(buttonRepeatAll, 1);
                textBoxAutoIncrement.Enabled = true;
                tabStep1.Text = "Step 1";
            }
            else
            {
                tableLayoutPanelTrainStep1.Enabled = false;
                setButtonEnable(buttonAddStep1, 0);
                setButtonEnable(buttonDeleteStep1, 0);
                comboStep1F.Enabled = false;
                int index = 0;
                do
                {
                    buttonsstep1[index].Enabled = false;
                    index++;
                } while (index < 16);
                setButtonEnable(buttonInAllUnits, 0);
                setButtonEnable(buttonbyrep, 0);
                setButtonEnable(buttonRepeatAll, 0);
                textBoxAutoIncrement.Enabled = false;
                // The disabled state is marked on the tab by wrapping its title in '#'.
                tabStep1.Text = "#Step 1#";
            }
            GC.KeepAlive(this);
        }
        private void CheckStep1Enable_CheckedChanged(object sender, System.EventArgs e)
        {
            EnableChangeStep1();
        }
        /// <summary>
        /// Mirrors EnableChangeStep1 for the Step 2 controls, the first 16 buttonsstep2 entries and
        /// tabStep2's title.
        /// </summary>
        private void EnableChangeStep2()
        {
            if (CheckStep2Enable.Checked == true)
            {
                tableLayoutPanelTrainStep2.Enabled = true;
                setButtonEnable(buttonAddStep2, 1);
                setButtonEnable(buttonDeleteStep2, 1);
                comboStep2F.Enabled = true;
                int index = 0;
                do
                {
                    buttonsstep2[index].Enabled = true;
                    index++;
                } while (index < 16);
                setButtonEnable(buttonInAllUnits2, 1);
                setButtonEnable(buttonbyrep2, 1);
                setButtonEnable(buttonRepeatAll2, 1);
                textBoxAutoIncrement2.Enabled = true;
                tabStep2.Text = "Step 2";
            }
            else
            {
                tableLayoutPanelTrainStep2.Enabled = false;
                setButtonEnable(buttonAddStep2, 0);
                setButtonEnable(buttonDeleteStep2, 0);
                comboStep2F.Enabled = false;
                int index = 0;
                do
                {
                    buttonsstep2[index].Enabled = false;
                    index++;
                } while (index < 16);
                setButtonEnable(buttonInAllUnits2, 0);
                setButtonEnable(buttonbyrep2, 0);
                setButtonEnable(buttonRepeatAll2, 0);
                textBoxAutoIncrement2.Enabled = false;
                tabStep2.Text = "#Step 2#";
            }
            GC.KeepAlive(this);
        }
        private void CheckStep2Enable_CheckedChanged(object sender, System.EventArgs e)
        {
            EnableChangeStep2();
        }
    }
}
