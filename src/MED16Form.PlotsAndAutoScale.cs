/*
 * Renders the selected channel as one of three scatter-and-line plots: inter-spike interval over
 * time, evoked-potential amplitude over elapsed time, or firing rate over time. The plot area is
 * drawn with OpenGL into panelFreq, and the axis ticks and labels are drawn with GDI+ onto
 * scaleCanvasFreq, which pictureBoxFreq then shows. Each draw method reads its X range from the
 * Freq X text boxes and multiplies it by EpXScale. When Freqauto is nonzero, it takes its Y range
 * from one of the auto-scale helpers at the end of the file and writes that range back into the Y
 * text boxes. The three methods share the graphcs, font, blackPen and drawFormat fields, and each
 * call replaces them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        // 波形表示（ISI - time）実際の描画処理を行う
        private unsafe void DrawISISelectChLoad()
        {
            // Plots one point per spike of reader.selectch at the spike's time, with the gap to
            // the previous spike as its height. All values come from reader.TimeStampData, where
            // ticks are multiplied by 0.05.
            int index;
            int n;
            int i;
            string text;
            float x;
            float y;
            float px;
            float x0;

            float ch_w = panelFreq.Width;
            float ch_h = panelFreq.Height;

            // X軸の範囲
            double pTime = (float)this.EpXScale * (double)this.checkText(textBoxFreqXMin.Text);
            // Both ends of the X window are the text-box values times EpXScale. Spike times are
            // compared against these scaled values, not the raw text.
            double endTime = (float)this.EpXScale * (double)this.checkText(textBoxFreqXMax.Text);

            // Y軸の最大値の計算、自動の場合は自動で決める
            float y_max;
            // In manual mode the Y range is the typed text. In auto mode the minimum is fixed at 0
            // and the maximum is the largest interval among spikes inside the X window.
            float y_min;
            if (Freqauto == 0)
            {
                y_max = this.checkText(textBoxFreqYMax.Text);
                y_min = this.checkText(textBoxFreqYMin.Text);
            }
            else
            {
                // The auto-scale call takes the channel, timestamps and spike count from a single
                // read of the reader field.
                var currentReader = reader;
                int ch = currentReader.selectch;
                y_max = getISIYAutoScaleMax(currentReader.TimeStampData[ch], pTime, endTime, currentReader.spikeCount[ch]);
                y_min = 0;
                // Writing the result back makes the auto range visible to the user, rounded to two
                // decimals.
                textBoxFreqYMax.Text = y_max.ToString("0.00");
                textBoxFreqYMin.Text = "0";
            }
            // Stores the Y range that was actually chosen in the form's isiy fields.
            isiyMin = y_min;
            isiyMax = y_max;

            // The text boxes are read again here, so in auto mode the plot scale uses the rounded
            // text. For example, 12.346 becomes "12.35".
            float isi_y_min = this.checkText(textBoxFreqYMin.Text);
            float isi_y_max = this.checkText(textBoxFreqYMax.Text);
            // Pixels per ms of interval. With a 200 px tall panel and a range of 0–50, zoom_y is
            // 4.
            float zoom_y = (float)(ch_h / (isi_y_max - isi_y_min));
            float windows = 0;
            float windows_pre = 0;

            // A new adapter is created on the device context of panelFreq's window handle on every
            // call. All GL calls up to EndRender draw into that panel.
            GLAdapterISIch = new OpenGLSimpleAdapter(GL.GetDC((WindowHandle*)panelFreq.Handle.ToPointer()));
            GLAdapterISIch.BeginRender();
            // Puts the origin at the top-left and makes Y grow downward, matching the panel's
            // pixel layout.
            GL.glOrtho(0, panelFreq.Width, panelFreq.Height, 0, -1, 1);
            GL.glClearColor(211 / 255f, 211 / 255f, 211 / 255f, 1f);
            GL.glClear(GL.GL_COLOR_BUFFER_BIT | GL.GL_DEPTH_BUFFER_BIT);

            //背景を書く
            GL.glBegin(GL.GL_POLYGON);
            // Fills the whole panel with BackColor16 before the grid and points are drawn over it.
            GL.glColor3d((float)(1.0 * BackColor16.R / 255.0), (float)(1.0 * BackColor16.G / 255.0), (float)(1.0 * BackColor16.B / 255.0));
            GL.glVertex2d(0.0, 0.0);
            GL.glVertex2d(0.0, ch_h);
            GL.glVertex2d(ch_w, ch_h);
            GL.glVertex2d(ch_w, 0.0);
            GL.glEnd();

            //グリッドを書く
            GL.glColor3f((float)(1.0 * GridColor16.R / 255.0), (float)(GridColor16.G / 255.0), (float)(GridColor16.B / 255.0));
            // The grid is drawn over the full panel in GridColor16. The colour set here applies to
            // DivLine's drawing.
            this.DivLine(0, 0, ch_w, ch_h);

            GL.glLineWidth(1.0f);
            GL.glColor3f((float)(1.0 * LineColor16.R / 255.0), (float)(1.0 * LineColor16.G / 255.0), (float)(1.0 * LineColor16.B / 255.0));

            // 波形
            float ch_center_y = zoom_y * isi_y_max;

            // Value v is drawn at row ch_center_y − v·zoom_y = (max − v)·zoom_y, so the maximum
            // lands at the top and the minimum at ch_h. With max 50 and zoom 4, an interval of 10
            // lands at row 160.
            isixMin = (float)pTime;
            isixMax = (float)endTime;
            // The X span is cut to a whole number before dividing, so a span of 10.7 scales as 10.
            int countWidth = (int)(endTime - pTime);
            float zoomx = (float)(ch_w / countWidth);

            // While first is 1, no connecting line is drawn, so the first visible point stands
            // alone.
            int first = 1;
            n = 0;
            // The do-while would run once even for zero spikes, so it is guarded by the spike
            // count.
            if (0 < reader.spikeCount[reader.selectch])
            {
                do
                {
                    int[] tyushiIndex = reader.TimeStampData[reader.selectch];
                    int tyushi_kanmagetu = tyushiIndex[n];
                    double tyushiTime = (float)tyushi_kanmagetu * (double)0.05f;
                    // Spike 0 has no predecessor and is skipped. A later spike inside the window
                    // still measures its gap to the previous spike even when that spike lies
                    // outside the window.
                    if (tyushiTime >= pTime && tyushiTime <= endTime && n != 0)
                    {
                        float normalizeIstime = (float)((tyushiTime - pTime) * zoomx);
                        // For timestamps 1000 and 1200 ticks, the gap is 200 × 0.05 = 10, so the
                        // point sits 10·zoom_y pixels above the zero row.
                        float aaaY = (float)(ch_center_y + 0.0 - (float)(tyushi_kanmagetu - tyushiIndex[n - 1]) * (double)0.05f * zoom_y);

                        // 1周期前のデータから、連結線を描く
                        if (first == 0)
                        {
                            // windows_pre holds the previous point's x and windows holds its y.
                            // The segment runs from there to the current point.
                            this.Line2DUnit(windows_pre, windows, normalizeIstime, aaaY, ch_h, 0.0f);
                        }
                        // A rectangle marker is drawn at every visible point, including the first.
                        this.RectPolygon(normalizeIstime, aaaY, ch_h, 0.0f);
                        windows_pre = normalizeIstime;
                        windows = aaaY;
                        first = 0;
                    }
                    n += 1;
                }
                while (n < reader.spikeCount[reader.selectch]);
            }

            // 横軸線
            GL.glLineWidth(1f);
            // Draws the left axis at x = 1 and then the bottom axis along y = ch_h, in black on
            // top of the data.
            GL.glColor3d(0.0, 0.0, 0.0);
            GL.glBegin(GL.GL_LINES);
            GL.glVertex2f(1f, 0f);
            GL.glVertex2f(1f, ch_h);
            GL.glEnd();

            GL.glBegin(GL.GL_LINES);
            GL.glVertex2f(1f, ch_h);
            GL.glVertex2f(ch_w, ch_h);
            GL.glEnd();

            // Ends the GL frame. Everything after this is GDI+ drawing on the label canvas.
            this.GLAdapterISIch.EndRender();

            // 軸を書く
            int canvasHeight = pictureBoxFreq.Height;
            // graphcs is shared by the three draw methods. The previous instance is disposed
            // before a new one is made on scaleCanvasFreq.
            int canvasWidth = pictureBoxFreq.Width;
            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);
            graphcs.Clear(Color.White);
            float ep_x_max = this.checkText(textBoxFreqXMax.Text);
            float ep_x_min = this.checkText(textBoxFreqXMin.Text);

            blackPen = new Pen(Color.Black);
            font = new Font(fonttitle, 9f);

            drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;

            double canvasYMin = YohakuTRaw;
            double canvasYMax = canvasHeight;

            // Moves the origin to the middle of the left margin at canvas height × 0.5 −
            // YohakuTRaw × 0.5. For a height of 300 and a margin of 40, that is row 130 plus
            // tateidouRaw. The −90° rotation then makes the title read bottom to top.
            graphcs.TranslateTransform((float)(0.5 * MarginYRaw + yokoidouRaw), (float)(tateidouRaw + 0.5 * canvasYMin + 0.5 * (canvasYMax - 2 * canvasYMin)));
            graphcs.RotateTransform((float)-90);
            graphcs.DrawString("ISI (ms)", font, Brushes.Black, -20, -40, drawFormat);   // Y軸タイトル
            graphcs.ResetTransform();

            //X軸で単位が時間表示の場合
            if (this.EpXUnit.Equals("sec"))
            {
                // An X title is drawn only for the units "sec" and "min". Any other EpXUnit leaves
                // the axis untitled.
                graphcs.DrawString("seconds", font, Brushes.Black, (float)(this.yokoidouRaw + (canvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw), (float)(canvasYMax - YohakuTRaw * 0.5 + this.tateidouRaw), drawFormat);     //X軸タイトル
            }
            else if (this.EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black, (float)(yokoidouRaw + (canvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw), (float)(canvasYMax - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);        //X軸タイトル
            }

            font = new Font(fontscale, 8f);

            // The plot box is inset by MarginYRaw on the left and right and by YohakuTRaw at the
            // top and bottom, then shifted by yokoidouRaw and tateidouRaw.
            double x_start = MarginYRaw + yokoidouRaw;
            double y_start = YohakuTRaw + tateidouRaw;
            double x_mmsize = canvasWidth - MarginYRaw * 2;
            double y_mmsize = canvasHeight - YohakuTRaw * 2;

            // 横軸罫線
            const int x_split_num = 5;
            // Six 6 px ticks mark five equal divisions below the box. For a 500 px canvas with a
            // 50 px margin, the ticks are 80 px apart, from 50 to 450.
            const double x_split_size = 5.0;
            double x_width = x_mmsize / x_split_size;
            for (i = 0; i <= x_split_num; i++)
            {
                x = (float)(i * x_width) + (float)x_start;
                graphcs.DrawLine(blackPen, (float)x, (float)(y_start + y_mmsize), (float)x, (float)(y_start + y_mmsize + 6));
            }

            // 縦軸罫線
            const int y_split_num = 4;
            // Five ticks mark four equal divisions and stick 6 px out to the left of the box.
            double y_width = y_mmsize * 0.25;
            for (i = 0; i <= y_split_num; i++)
            {
                y = (float)(i * y_width) + (float)y_start;
                graphcs.DrawLine(blackPen, (float)x_start, (float)y, (float)(x_start - 6), (float)y);
            }

            // 縦軸表示 YMIN-YMAX範囲
            double y_scale_A = ((double)y_max - y_min) * 0.25;
            // Index 0 is the top row, so the labels count down. A range of 0–40 gives 40, 30, 20,
            // 10, 0. The values come from y_max and y_min as chosen above, not from the re-read
            // text.
            for (index = 0; index <= y_split_num; index++)
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                float d1 = (float)((y_split_num - index) * y_scale_A + y_min);
                text = d1.ToString("0.00");
                graphcs.DrawString(text, font, Brushes.Black, (float)(x_start - 6), (float)(index * y_width + y_start), drawFormat);
            }

            // 横軸表示
            int m = 0;
            // X labels are in text-box units, before EpXScale is applied. A range of 0–10 gives
            // 0.000, 2.000 … 10.000 under the six ticks.
            double stime = ((double)ep_x_max - ep_x_min) / x_split_size;
            float label_y = (float)(y_start + y_mmsize + 6 + 1);
            for (i = 0; i <= 5; i++)
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                x0 = m;
                px = (float)(x0 * stime + ep_x_min);
                text = px.ToString("0.000");
                graphcs.DrawString(text, font, Brushes.Black, (float)(x0 * x_width + x_start), label_y, drawFormat);
                m = m + 1;
            }

            // 描画
            pictureBoxFreq.Image = scaleCanvasFreq;
            // Keeps the form reachable until the end of the method, after its raw window handle
            // was passed to native GL code.
            GC.KeepAlive(this);
        }


        // ------------------------------------
        // 波形表示（EPtimestamp）実際の描画処理を行う
        private unsafe void DrawEPSelectChRec()
        {
            // Plots the EP amplitude of acquisition channel selectCh against
            // acquisition.epKeikaTime for samples below EpIndex. Which stimulation steps are drawn
            // depends on hyouziStep.
            float ep_y_max;
            float ep_y_min;
            float zoom_y;
            float line_y_pre;
            float line_x_pre;
            float ep_x_max;
            float ep_x_min;
            double zoom_x;
            int chw;
            double startTime;
            double endTime;
            int step_num;
            int wave_num;
            int ep_num;
            int w;
            int wave_num2;
            int drawNum;
            int indexdd;
            float counter;
            float line_y2;
            int n;
            double d;
            string text;
            int canvasHeight;
            int canvasWidth;
            float x;
            float y;
            float px;
            int j;
            int m;
            double d1;
            float x0;

            float ch_w = panelFreq.Width;
            float ch_h = panelFreq.Height;

            // Y軸の最大値の計算、自動の場合は自動で決める
            float y_max;
            float y_min;
            if (Freqauto == 0)
            {
                y_max = this.checkText(textBoxFreqYMax.Text);
                y_min = this.checkText(textBoxFreqYMin.Text);
            }
            else
            {
                // Auto range scans every element of the channel's amplitude array, divides by
                // shortRate and multiplies by EpYScale, then pads by 1 % of EpYScale. For a raw
                // maximum of 999, shortRate 100 and EpYScale 1: (999 + 1) / 100 + 0.01 = 10.01.
                y_max = (float)(getEPYAutoScaleMax(acquisition.EPAmpData[this.selectCh]) / this.acquisition.shortRate * EpYScale + EpYScale * 0.01);
                y_min = (float)(getEPYAutoScaleMin(this.acquisition.EPAmpData[this.selectCh]) / this.acquisition.shortRate * EpYScale - EpYScale * 0.01);
                this.textBoxFreqYMax.Text = y_max.ToString("0.000");
                this.textBoxFreqYMin.Text = y_min.ToString("0.000");
            }
            epyMax = y_max;
            epyMin = y_min;

            // As in the ISI plot, the scale is taken from the text just written, so the rounded
            // "0.000" values are used.
            ep_y_min = this.checkText(textBoxFreqYMin.Text);
            ep_y_max = this.checkText(textBoxFreqYMax.Text);
            zoom_y = (float)(ch_h / (ep_y_max - ep_y_min));

            // 前回の点を記憶しておく
            line_y_pre = 0;
            line_x_pre = 0;

            GLAdapterEPch = new OpenGLSimpleAdapter(GL.GetDC((WindowHandle*)panelFreq.Handle.ToPointer()));
            GLAdapterEPch.BeginRender();
            GL.glOrtho(0, panelFreq.Width, panelFreq.Height, 0, -1, 1);
            GL.glClearColor(211 / 255f, 211 / 255f, 211 / 255f, 1f);
            GL.glClear(GL.GL_COLOR_BUFFER_BIT | GL.GL_DEPTH_BUFFER_BIT);

            //背景を書く
            GL.glBegin(GL.GL_POLYGON);
            GL.glColor3d((float)(1.0 * BackColor16.R / 255.0), (float)(1.0 * BackColor16.G / 255.0), (float)(1.0 * BackColor16.B / 255.0));
            GL.glVertex2d(0.0, 0.0);
            GL.glVertex2d(0.0, ch_h);
            GL.glVertex2d(ch_w, ch_h);
            GL.glVertex2d(ch_w, 0.0);
            GL.glEnd();

            //グリッドを書く
            GL.glColor3d((float)(1.0 * GridColor16.R / 255.0), (float)(GridColor16.G / 255.0), (float)(GridColor16.B / 255.0));
            this.DivLine(0, 0, ch_w, ch_h);

            GL.glLineWidth(1.0f);

            GL.glColor3f((float)(1.0 * LineColor16.R / 255.0), (float)(1.0 * LineColor16.G / 255.0), (float)(1.0 * LineColor16.B / 255.0));

            // Row of amplitude zero. A value v maps to (ep_y_max − v)·zoom_y, with the maximum at
            // the top.
            float ch_center_Y = zoom_y * ep_y_max;

            // X軸の最大値の計算、
            ep_x_min = this.checkText(textBoxFreqXMin.Text);
            // The scaled range is both the sample filter and the stored epx range.
            startTime = (float)this.EpXScale * (double)ep_x_min;
            ep_x_max = this.checkText(textBoxFreqXMax.Text);
            endTime = (float)this.EpXScale * (double)ep_x_max;
            this.epxMin = (float)startTime;
            this.epxMax = (float)endTime;

            // 横幅をチャンネルサイズに合わせる縮小率
            chw = (int)(endTime - startTime);
            // Pixels per time unit over a span cut to a whole number.
            zoom_x = (float)ch_w / chw;


            // A hyouziStep of −1 selects the mode that draws the first two steps of every cycle.
            // Any other value selects a single step.
            wave_num2 = this.hyouziStep;

            GL.glColor3f((float)LineColor16.R / 255.0f, (float)LineColor16.G / 255.0f, (float)LineColor16.B / 255.0f);
            if (wave_num2 == -1)
            {
                w = 1;

                // step_num is the number of steps in one cycle. A value of 0 means every sample is
                // drawn as one series.
                step_num = this.timer.getMaxStepNum();

                for (wave_num = 0; wave_num < this.acquisition.EpIndex; wave_num++)
                {
                    // Keeps only samples whose index is a multiple of step_num, which is the first
                    // step of each cycle. With 3 steps, indices 0, 3 and 6 are drawn.
                    if (step_num != 0 && wave_num % step_num != 0) continue;

                    d = this.acquisition.epKeikaTime[wave_num];
                    if (d >= startTime && d <= endTime)
                    {
                        counter = (float)((d - startTime) * zoom_x);
                        // Raw amplitude is converted with the same / shortRate × EpYScale factor
                        // used for the auto range, then scaled to pixels.
                        line_y2 = (float)(ch_center_Y + 0.0 - (double)this.acquisition.EPAmpData[this.selectCh][wave_num] * zoom_y / this.acquisition.shortRate * this.EpYScale);
                        if (w == 0)
                        {
                            this.Line2DUnit(line_x_pre, line_y_pre, counter, line_y2, ch_h, 0.0f);
                        }
                        this.RectPolygon(counter, line_y2, ch_h, 0.0f);
                        line_y_pre = line_y2;
                        line_x_pre = counter;
                        w = 0;
                    }
                }
                // A second series is drawn with triangles for indices where n % step_num is 1, the
                // second step of each cycle. With 3 steps, that is indices 1, 4 and 7.
                if (step_num > 1)
                {
                    // Resetting the flag keeps the triangle series from joining onto the last
                    // rectangle point.
                    indexdd = 1;
                    for (n = 0; n < this.acquisition.EpIndex; n++)
                    {
                        drawNum = n % step_num;
                        if (drawNum == 1)
                        {
                            d1 = this.acquisition.epKeikaTime[n];
                            if (d1 >= startTime && d1 <= endTime)
                            {
                                counter = (float)((d1 - startTime) * zoom_x);
                                line_y2 = (float)(ch_center_Y + 0.0 - (double)this.acquisition.EPAmpData[this.selectCh][n] * zoom_y / this.acquisition.shortRate * this.EpYScale);
                                if (indexdd == 0)
                                {
                                    this.Line2DUnit(line_x_pre, line_y_pre, counter, line_y2, ch_h, 0.0f);
                                }
                                this.TriPolygon(counter, line_y2, ch_h, 0.0f);
                                line_y_pre = line_y2;
                                line_x_pre = counter;
                                indexdd = 0;
                            }
                        }
                    }
                }
            }
            else
            {
                // 指定ステップ間だけ
                w = 1;
                // The requested step is capped at the number of steps in a cycle.
                step_num = this.timer.getMaxStepNum();

                // ステップ数の範囲が大きすぎたら、最大数に制限
                if (wave_num2 > step_num) wave_num = step_num; else wave_num = wave_num2;

                for (m = 0; m < this.acquisition.EpIndex; m++)
                {
                    // ep_num is the 1-based step of sample m. With 3 steps, m = 0, 1, 2, 3 give 1,
                    // 2, 3, 1, because a remainder of 0 is mapped back to step_num.
                    ep_num = (step_num != 0) ? (m + 1) % step_num : 0;
                    if (ep_num == 0)
                    {
                        ep_num = step_num;
                    }

                    // Only samples of the chosen step are plotted and joined, in index order.
                    if (wave_num == ep_num)
                    {
                        d = this.acquisition.epKeikaTime[m];
                        if (d >= startTime && d <= endTime)
                        {
                            // 計測値の描画
                            counter = (float)((d - startTime) * zoom_x);
                            // Same amplitude-to-pixel mapping as the all-steps branch.
                            line_y2 = (float)(ch_center_Y + 0.0 - (double)this.acquisition.EPAmpData[this.selectCh][m] * zoom_y / this.acquisition.shortRate * this.EpYScale);
                            if (w == 0)
                            {
                                this.Line2DUnit(line_x_pre, line_y_pre, counter, line_y2, ch_h, 0.0f);
                            }
                            this.RectPolygon(counter, line_y2, ch_h, 0.0f);
                            line_y_pre = line_y2;
                            line_x_pre = counter;
                            w = 0;
                        }
                    }
                }
            }


            // 横軸線
            GL.glLineWidth(1f);
            GL.glColor3d(0.0, 0.0, 0.0);
            GL.glBegin(GL.GL_LINES);
            GL.glVertex2f(1f, 0f);
            GL.glVertex2f(1f, ch_h);
            GL.glEnd();

            GL.glBegin(GL.GL_LINES);
            GL.glVertex2f(1f, ch_h);
            GL.glVertex2f(ch_w, ch_h);
            GL.glEnd();

            this.GLAdapterEPch.EndRender();


            //-----------------------------------------------------------------------


            // 軸を書く
            canvasHeight = pictureBoxFreq.Height;
            canvasWidth = pictureBoxFreq.Width;
            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);
            graphcs.Clear(Color.White);
            ep_x_max = this.checkText(textBoxFreqXMax.Text);
            ep_x_min = this.checkText(textBoxFreqXMin.Text);

            blackPen = new Pen(Color.Black);
            font = new Font(fonttitle, 9f);

            drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;

            double canvasYMin = YohakuTRaw;
            double canvasYMax = canvasHeight;

            graphcs.TranslateTransform((float)(0.5 * MarginYRaw + yokoidouRaw), (float)(tateidouRaw + 0.5 * canvasYMin + 0.5 * (canvasYMax - 2 * canvasYMin)));
            graphcs.RotateTransform((float)-90);
            // The Y title names the unit only for "μV" and "mV". Other units draw no Y title.
            if (EpYUnit.Equals("μV"))
            {
                graphcs.DrawString("Potential (uV)", font, Brushes.Black, -20, -40, drawFormat);   // Y軸タイトル
            }
            else if (EpYUnit.Equals("mV"))
            {
                graphcs.DrawString("Potential (mV)", font, Brushes.Black, -20, -40, drawFormat);   // Y軸タイトル
            }
            graphcs.ResetTransform();

            //X軸で単位が時間表示の場合
            if (this.EpXUnit.Equals("sec"))
            {
                graphcs.DrawString("seconds", font, Brushes.Black, (float)(this.yokoidouRaw + (canvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw), (float)(canvasYMax - YohakuTRaw * 0.5 + this.tateidouRaw), drawFormat);     //X軸タイトル
            }
            else if (this.EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black, (float)(yokoidouRaw + (canvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw), (float)(canvasYMax - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);        //X軸タイトル
            }

            font = new Font(fontscale, 8f);

            double x_start = MarginYRaw + yokoidouRaw;
            double y_start = YohakuTRaw + tateidouRaw;
            double x_mmsize = canvasWidth - MarginYRaw * 2;
            double y_mmsize = canvasHeight - YohakuTRaw * 2;

            // 横軸罫線
            const int x_split_num = 5;
            const double x_split_size = 5.0;
            double x_width = x_mmsize / x_split_size;
            for (j = 0; j <= x_split_num; j++)
            {
                x = (float)(j * x_width) + (float)x_start;
                graphcs.DrawLine(blackPen, (float)x, (float)(y_start + y_mmsize), (float)x, (float)(y_start + y_mmsize + 6));
            }

            // 縦軸罫線
            const int y_split_num = 4;
            double y_width = y_mmsize * 0.25;
            for (j = 0; j <= y_split_num; j++)
            {
                y = (float)(j * y_width) + (float)y_start;
                graphcs.DrawLine(blackPen, (float)x_start, (float)y, (float)(x_start - 6), (float)y);
            }
            // 縦軸表示 YMIN-YMAX範囲
            double y_scale_A = ((double)y_max - y_min) * 0.25;
            for (w = 0; w <= y_split_num; w++)
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                // Labels use three decimals here, matching the auto range written to the text
                // boxes.
                float label = (float)((y_split_num - w) * y_scale_A + y_min);
                text = label.ToString("0.000");
                graphcs.DrawString(text, font, Brushes.Black, (float)(x_start - 6), (float)(w * y_width + y_start), drawFormat);
            }

            // 横軸表示
            m = 0;
            double stime = ((double)ep_x_max - ep_x_min) / x_split_size;
            float label_y = (float)(y_start + y_mmsize + 6 + 1);
            for (j = 0; j <= 5; j++)
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                x0 = m;
                px = (float)(x0 * stime + ep_x_min);
                text = px.ToString("0.000");
                graphcs.DrawString(text, font, Brushes.Black, (float)(x0 * x_width + x_start), label_y, drawFormat);
                m = m + 1;
            }
            // 描画
            pictureBoxFreq.Image = scaleCanvasFreq;
            GC.KeepAlive(this);

        }

        // 波形表示（Firing Rate- time）実際の描画処理を行う
        private unsafe void DrawFreqSelectChLoad()
        {
            // Plots the firing-rate values of reader.selectch against reader.spikeTime, which is
            // indexed in step with SpikeData, for the first spikeIndex entries.
            float fire_rate_y_max;
            float fire_rate_y_min;
            float zoom_y;
            float line_y_pre;
            float line_x_pre;
            double reader_spikeTime;
            int canvasHeight;
            int canvasWidth;
            int j;
            int n;
            string text;
            float y;
            float px;
            int m;
            int t;
            float x0;

            float ch_w = panelFreq.Width;
            float ch_h = panelFreq.Height;

            // X軸の範囲
            double reader_Xmin = (float)this.EpXScale * (double)this.checkText(textBoxFreqXMin.Text);
            // X window in scaled units, compared directly with spikeTime.
            double reader_Xmax = (float)this.EpXScale * (double)this.checkText(textBoxFreqXMax.Text);

            // Auto mode fixes the minimum at 0. The maximum is the largest rate in the window plus
            // 1, written back with one decimal.
            if (Freqauto == 0)
            {
                fire_rate_y_max = this.checkText(textBoxFreqYMax.Text);
                fire_rate_y_min = this.checkText(textBoxFreqYMin.Text);
            }
            else
            {
                //Maximal Firing Rateを求める
                var currentReader = reader;
                // spikeIndex bounds the scan, and the same index is used for the time and data
                // arrays.
                fire_rate_y_max = getFreqYAutoScaleMax(currentReader.SpikeData[currentReader.selectch], reader_Xmin, reader_Xmax, currentReader.spikeTime, (int)currentReader.spikeIndex);
                fire_rate_y_min = 0;

                textBoxFreqYMax.Text = fire_rate_y_max.ToString("0.0");
                textBoxFreqYMin.Text = "0";
            }
            freqyMax = fire_rate_y_max;
            freqyMin = fire_rate_y_min;

            float freq_y_min = this.checkText(textBoxFreqYMin.Text);
            float freq_y_max = this.checkText(textBoxFreqYMax.Text);
            zoom_y = (float)(ch_h / (freq_y_max - freq_y_min));

            // 前回の点を記憶しておく
            line_y_pre = 0;
            line_x_pre = 0;

            GLAdapterFreqch = new OpenGLSimpleAdapter(GL.GetDC((WindowHandle*)panelFreq.Handle.ToPointer()));
            GLAdapterFreqch.BeginRender();
            GL.glOrtho(0, panelFreq.Width, panelFreq.Height, 0, -1, 1);
            GL.glClearColor(211 / 255f, 211 / 255f, 211 / 255f, 1f);
            GL.glClear(GL.GL_COLOR_BUFFER_BIT | GL.GL_DEPTH_BUFFER_BIT);

            //背景を書く
            GL.glBegin(GL.GL_POLYGON);
            GL.glColor3d((float)(1.0 * BackColor16.R / 255.0), (float)(1.0 * BackColor16.G / 255.0), (float)(1.0 * BackColor16.B / 255.0));
            GL.glVertex2d(0.0, 0.0);
            GL.glVertex2d(0.0, ch_h);
            GL.glVertex2d(ch_w, ch_h);
            GL.glVertex2d(ch_w, 0.0);
            GL.glEnd();

            //グリッドを書く
            GL.glColor3d((float)(1.0 * GridColor16.R / 255.0), (float)(GridColor16.G / 255.0), (float)(GridColor16.B / 255.0));
            this.DivLine(0, 0, ch_w, ch_h);

            GL.glLineWidth(1.0f);
            GL.glColor3f((float)(1.0 * LineColor16.R / 255.0), (float)(1.0 * LineColor16.G / 255.0), (float)(1.0 * LineColor16.B / 255.0));

            // Row of rate zero. The maximum maps to the top and the minimum to ch_h.
            float ch_center_y = zoom_y * freq_y_max;

            this.freqxMin = (float)reader_Xmin;
            this.freqxMax = (float)reader_Xmax;

            // 横幅をチャンネルサイズに合わせる縮小率
            double filter = ch_w / (float)((int)(reader_Xmax - reader_Xmin));
            // filter is pixels per time unit across the window, with the span cut to a whole
            // number.
            int selectch = reader.selectch;

            // すべてのスパイクを探して、表示する。
            int tableIndex = 1;
            // Every entry is scanned and only those inside the window are drawn. tableIndex
            // suppresses the joining line before the first visible point.
            for (int indexh = 0; indexh < (int)reader.spikeIndex; indexh++)
            {
                reader_spikeTime = reader.spikeTime[indexh];
                if (reader_spikeTime >= reader_Xmin && reader_spikeTime <= reader_Xmax)
                {
                    float indexMousu_x = (float)((reader_spikeTime - reader_Xmin) * filter);
                    // A rate of 20 with zoom_y 5 is drawn 100 px above the zero row.
                    float indexMousu_y = (float)(ch_center_y + 0.0 - (double)reader.SpikeData[selectch][indexh] * zoom_y);

                    // 1周期前のデータから、連結線を描く
                    if (tableIndex == 0)
                    {
                        this.Line2DUnit(line_x_pre, line_y_pre, indexMousu_x, indexMousu_y, ch_h, 0.0f);
                    }
                    this.RectPolygon(indexMousu_x, indexMousu_y, ch_h, 0.0f);
                    line_y_pre = indexMousu_y;
                    line_x_pre = indexMousu_x;
                    tableIndex = 0;
                }
            }

            // 横軸線
            GL.glLineWidth(1f);
            GL.glColor3d(0.0, 0.0, 0.0);
            GL.glBegin(GL.GL_LINES);
            GL.glVertex2f(1f, 0f);
            GL.glVertex2f(1f, ch_h);
            GL.glEnd();

            GL.glBegin(GL.GL_LINES);
            GL.glVertex2f(1f, ch_h);
            GL.glVertex2f(ch_w, ch_h);
            GL.glEnd();

            this.GLAdapterFreqch.EndRender();


            // 軸を書く
            canvasHeight = pictureBoxFreq.Height;
            canvasWidth = pictureBoxFreq.Width;
            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);
            graphcs.Clear(Color.White);
            float ep_x_max = this.checkText(textBoxFreqXMax.Text);
            float ep_x_min = this.checkText(textBoxFreqXMin.Text);

            blackPen = new Pen(Color.Black);
            font = new Font(fonttitle, 9f);

            drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;

            double canvasYMin = YohakuTRaw;
            double canvasYMax = canvasHeight;

            graphcs.TranslateTransform((float)(0.5 * MarginYRaw + yokoidouRaw), (float)(tateidouRaw + 0.5 * canvasYMin + 0.5 * (canvasYMax - 2 * canvasYMin)));
            graphcs.RotateTransform((float)-90);

            graphcs.DrawString("Spikes Per Second", font, Brushes.Black, -20, -40, drawFormat);   // Y軸タイトル
            graphcs.ResetTransform();

            //X軸で単位が時間表示の場合
            if (this.EpXUnit.Equals("sec"))
            {
                graphcs.DrawString("seconds", font, Brushes.Black, (float)(this.yokoidouRaw + (canvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw), (float)(canvasYMax - YohakuTRaw * 0.5 + this.tateidouRaw), drawFormat);     //X軸タイトル
            }
            else if (this.EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black, (float)(yokoidouRaw + (canvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw), (float)(canvasYMax - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);        //X軸タイトル
            }

            font = new Font(fontscale, 8f);

            double x_start = MarginYRaw + yokoidouRaw;
            double y_start = YohakuTRaw + tateidouRaw;
            double x_mmsize = canvasWidth - MarginYRaw * 2;
            double y_mmsize = canvasHeight - YohakuTRaw * 2;

            // 横軸罫線
            const int x_split_num = 5;
            const double x_split_size = 5.0;
            double x_width = x_mmsize / x_split_size;
            for (j = 0; j <= x_split_num; j++)
            {
                x0 = (float)(j * x_width) + (float)x_start;
                graphcs.DrawLine(blackPen, (float)x0, (float)(y_start + y_mmsize), (float)x0, (float)(y_start + y_mmsize + 6));
            }

            // 縦軸罫線
            const int y_split_num = 4;
            double y_width = y_mmsize * 0.25;
            for (j = 0; j <= y_split_num; j++)
            {
                y = (float)(j * y_width) + (float)y_start;
                graphcs.DrawLine(blackPen, (float)x_start, (float)y, (float)(x_start - 6), (float)y);
            }
            // 縦軸表示 YMIN-YMAX範囲
            double y_scale_A = ((double)fire_rate_y_max - fire_rate_y_min) * 0.25;
            for (n = 0; n <= y_split_num; n++)
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                float d = (float)((y_split_num - n) * y_scale_A + fire_rate_y_min);
                text = d.ToString("0.00");
                graphcs.DrawString(text, font, Brushes.Black, (float)(x_start - 6), (float)(n * y_width + y_start), drawFormat);
            }

            // 横軸表示
            m = 0;
            double vscale = ((double)ep_x_max - ep_x_min) / x_split_size;
            float label_y = (float)(y_start + y_mmsize + 6 + 1);
            for (t = 0; t <= 5; t++)
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                x0 = m;
                px = (float)(x0 * vscale + ep_x_min);
                text = px.ToString("0.000");
                graphcs.DrawString(text, font, Brushes.Black, (float)(x0 * x_width + x_start), label_y, drawFormat);
                m = m + 1;
            }

            // 描画
            pictureBoxFreq.Image = scaleCanvasFreq;
            GC.KeepAlive(this);
        }

        // 文字列を実数に変換 エラーは0を返す
        private float checkText(string st)
        {
            // Parses text with float.Parse. Any failure, such as non-numeric text or null, makes
            // every caller treat the field as 0.
            float a;
            try
            {
                a = float.Parse(st);
            }
            catch
            {
                a = 0;
            }
            return a;
        }

        // 自動でY軸をスケールを合わせる
        private float getEPYAutoScaleMax(Int16[] freq)
        {
            // Largest value in the array plus 1. For [−5, 12, 3] the result is 13. An empty array
            // returns float.MinValue + 1, which float rounding leaves at float.MinValue.
            int a;
            float f;
            float k;
            int count;

            f = float.MinValue;
            a = 0;
            count = freq.Length;
            if (0 < count)
            {
                do
                {
                    k = freq[a];
                    if (f < k)
                    {
                        f = k;
                    }
                    a = a + 1;
                }
                while (a < count);
            }
            // The +1 keeps the top sample just below the top edge once scaled.
            return f + 1;
        }

        // 自動でY軸をスケールを合わせる
        private float getEPYAutoScaleMin(Int16[] freq)
        {
            // Smallest value in the array minus 1. For [−5, 12, 3] the result is −6. An empty
            // array returns float.MaxValue − 1, which rounds to float.MaxValue.
            int a;
            float f;
            float k;
            int count;

            f = float.MaxValue;
            a = 0;
            count = freq.Length;
            if (0 < count)
            {
                do
                {
                    k = freq[a];
                    if (f > k)
                    {
                        f = k;
                    }
                    a = a + 1;
                }
                while (a < count);
            }
            return f - 1;
        }

        // 自動でY軸をスケールを合わせる
        private float getFreqYAutoScaleMax(short[] data, double kaisi, double owari, double[] time, int index)
        {
            // Largest data value whose time lies in [kaisi, owari], plus 1. For data [3, 7, 5],
            // times [0.5, 1.5, 2.5] and window [1, 3], the result is 8.
            int a;
            float f;
            // Starting at −1 means that a window with no spikes, or only values below −1, returns
            // 0.
            f = -1;
            a = 0;
            if (0 < index)
            {
                do
                {
                    short k;
                    double timedata;
                    timedata = time[a];
                    if (timedata >= kaisi && timedata <= owari)
                    {
                        k = data[a];
                        if (f < k)
                        {
                            f = k;
                        }
                    }
                    a = a + 1;
                }
                while (a < index);
            }
            return f + 1;
        }

        // 自動でY軸をスケールを合わせる
        private float getISIYAutoScaleMax(Int32[] spike, double kaisi, double owari, int count)
        {
            // Largest gap between consecutive timestamps whose later spike falls in the window, in
            // timestamp ticks × 0.05, plus 1.
            int a;
            float f;
            float k;
            int hoge;
            double timedata;

            f = -1;
            // With zero or one spike there is no gap, so 0 is returned.
            if (count <= 1)
            {
                return 0;
            }
            // Starts at the second spike, because each gap needs spike[a − 1].
            a = 1;
            if (1 < count)
            {
                do
                {
                    hoge = spike[a];
                    // A spike at tick 260 is at time 13, which is compared with the window.
                    timedata = (float)hoge * (double)0.05f; //timeunit
                    if (timedata >= kaisi && timedata <= owari)
                    {
                        // For spikes [0, 200, 260] and window [0, 20], the gaps are 10 and 3, so
                        // the result is 11.
                        k = (hoge - spike[a - 1]) * 0.05f; //timeunit
                        if (f < k)
                        {
                            f = k;
                        }
                    }
                    a = a + 1;
                }
                while (a < count);
            }
            // If no spike falls in the window, f is still −1 and the result is 0.
            return f + 1;

        }

        // 自動でY軸をスケールを合わせる
        private float getAmpYAutoScaleMax(Double[] Amp)
        {
            // Largest element cast to float, plus 0.0001. For [0.2, 0.5] the result is 0.5001. An
            // empty array stays at float.MinValue.
            int a;
            float f;
            double k;
            int count;

            f = float.MinValue;
            a = 0;
            count = Amp.Length;
            if (0 < count)
            {
                do
                {
                    k = Amp[a];
                    if (f < k)
                    {
                        f = (float)k;
                    }
                    a = a + 1;
                }
                while (a < count);
            }
            return f + 0.0001f;
        }

        // 自動でY軸をスケールを合わせる
        private float getAmpYAutoScaleMin(Double[] Amp)
        {
            // Smallest element cast to float, minus 0.0001. For [0.2, 0.5] the result is 0.1999.
            // An empty array stays at float.MaxValue.
            int a;
            float f;
            double k;
            int count;

            f = float.MaxValue;
            a = 0;
            count = Amp.Length;
            if (0 < count)
            {
                do
                {
                    k = Amp[a];
                    if (f > k)
                    {
                        f = (float)k;
                    }
                    a = a + 1;
                }
                while (a < count);
            }
            return f - 0.0001f;
        }
    }
}
