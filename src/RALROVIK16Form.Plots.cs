/*
 * Draws plots for the selected channel in two layers. The first layer is the data, rendered
 * through an OpenGL adapter onto panelFreq. The second is a bitmap for picture box pictureBoxFreq
 * that holds axis titles, tick marks and tick labels. Each method reads its axis limits from the
 * Freq text boxes. In auto mode it first computes the Y limits and writes them into those boxes,
 * then reads the boxes back, so the pixel scale follows the displayed text. Values map to pixels
 * with the origin at the top left and Y growing downward. The methods share the Graphics, pen,
 * font and format fields, each disposing the previous instance before making a new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class RALROVIK16Form : Form
    {
        /// <summary>
        /// Plots amplitudes from reader.EPAmpData for reader.selectch against epKeikaTime. Which
        /// sample indices are drawn depends on hyouziStep and reader.StepMax. It then redraws the
        /// scale bitmap with labels taken from the local Y limits and the raw X text.
        /// </summary>
        private unsafe void DrawEPSelectChLoad()
        {
            // The panel width is stored here and used as the horizontal pixel extent for the
            // background, the grid and Xmul.
            float QPixelHeight = this.panelFreq.Width;
            float PixelHeight = this.panelFreq.Height;

            float YMax;
            float YMin;

            // Freqauto equal to 0 means manual limits typed into the boxes; any other value
            // computes them from the channel's data.
            if (Freqauto == 0)
            {
                YMax = checkText(this.textBoxFreqYMax.Text);
                YMin = checkText(this.textBoxFreqYMin.Text);

            }
            else
            {
                // The scaled extreme gets a margin of EpYScale * 0.01 on each side. With
                // conversionFactor 2, a raw max of 0.5 and EpYScale 1, YMax becomes 1.01.
                YMax = (float)(reader.conversionFactor * getEPYAutoScaleMax(reader.EPAmpData[reader.selectch]) * EpYScale + EpYScale * 0.01f);
                YMin = (float)(reader.conversionFactor * getEPYAutoScaleMin(reader.EPAmpData[reader.selectch]) * EpYScale - EpYScale * 0.01f);
                // Writing with three decimals matters, because fYMin and fYMax below are parsed
                // back from this text. The plot scale therefore uses the rounded value.
                this.textBoxFreqYMax.Text = YMax.ToString("0.000");
                this.textBoxFreqYMin.Text = YMin.ToString("0.000");
            }
            // The unrounded limits are kept in fields; the Y tick labels of this method use the
            // local YMin and YMax.
            epyMin = YMin;
            epyMax = YMax;

            // These reads use checkText, like the earlier reads.
            // When fYMax equals fYMin, yScale becomes infinite.
            float fYMin = (float)checkText(this.textBoxFreqYMin.Text);
            float fYMax = (float)checkText(this.textBoxFreqYMax.Text);

            //Y方向の表示倍率を取得
            double yScale = PixelHeight / (fYMax - fYMin);

            // prex and prey hold the previous in-range point's pixel position so consecutive
            // points can be joined.
            float prex = 0;
            float prey = 0;

            IntPtr handle = this.panelFreq.Handle;

            OpenGLSimpleAdapter GLAdapter;
            // The device context is fetched from the panel's native handle on every call, and a
            // fresh adapter is built on it.
            IntPtr dC = Module1.GetDC((WindowHandle*)handle.ToPointer());

            GLAdapter = new OpenGLSimpleAdapter(dC);
            // The field keeps the adapter; EndRender near the end is called through this field on
            // the same instance.
            GLAdapterEPch = GLAdapter;

            //**** 初期設定
            //初期化など（毎回呼ばないと駄目)

            //描画を開始
            GLAdapter.BeginRender();

            //視体積を設定(視点)
            Module1.glOrtho(0, this.panelFreq.Width, this.panelFreq.Height, 0, -1, 1);

            // Clear The Screen And The Depth Buffer
            Module1.glClearColor(211f / 255f, 211f / 255f, 211f / 255f, 1f);
            // The gray clear is then covered by the BackColor16 quad below, which fills the whole
            // panel.
            Module1.glClear((uint)(0x00004000 | 0x00000100));

            //４点の座標値をZ=0.0、XYは直接指定して描画
            Module1.glBegin(9);

            //ここからが実際に描画される
            Module1.glColor3d(BackColor16.R / 255.0, BackColor16.G / 255.0, BackColor16.B / 255.0);
            // The four corners span 0..width by 0..height in the top-left-origin projection set by
            // glOrtho.
            Module1.glVertex2d(0, 0);
            Module1.glVertex2d(0, PixelHeight + 0);
            Module1.glVertex2d(QPixelHeight + 0, PixelHeight + 0);
            Module1.glVertex2d(QPixelHeight + 0, 0);

            //描画完了
            Module1.glEnd();

            Module1.glColor3f((float)(GridColor16.R / 255.0), (float)(GridColor16.G / 255.0), (float)(GridColor16.B / 255.0));

            // Grid lines are drawn over the background and before the data, so the data appears on
            // top.
            DivLine(0, 0, (float)(QPixelHeight), PixelHeight);

            Module1.glLineWidth(1);

            float YMaxScale;

            // YMaxScale is the pixel offset that puts fYMax at y = 0. For a height of 300 and
            // limits -1..2, yScale is 100 and YMaxScale is 200. A value of 0.5 lands at y = 150, 2
            // at 0 and -1 at 300.
            YMaxScale = (float)(yScale * fYMax);

            int Xstart;
            int Xend;
            float Xmul;

            double d1 = checkText(this.textBoxFreqXMin.Text);
            // The cast truncates toward zero, so 12.7 seconds with EpXScale 1 becomes 12. Xstart
            // and Xend are whole units.
            Xstart = (int)(EpXScale * d1);

            double d2 = checkText(this.textBoxFreqXMax.Text);
            Xend = (int)(EpXScale * d2);

            epxMin = Xstart;
            epxMax = Xend;

            // Xstart and Xend are ints here, so the span is integer. For a width of 600 and a
            // range of 0..60, Xmul is 10 and time 15 lands at x = 150.
            Xmul = (float)(QPixelHeight / (float)(Xend - Xstart));

            // hyouziStep equal to -1 selects the two-pass display below; any other value selects a
            // single index phase.
            int searchavgNum = this.hyouziStep;

            Module1.glColor3f((float)(LineColor16.R / 255.0), (float)(LineColor16.G / 255.0), (float)(LineColor16.B / 255.0));

            if (searchavgNum == -1)
            {
                //描画開始の合図用
                byte bfirst = 1;

                FileReader tmpreader;


                //指定Chの波形振幅を最大波形点数に調整して表示する
                tmpreader = reader;
                // StepMax is read once and reused by both passes. A value of 0 disables index
                // filtering.
                int tmpStepMax = tmpreader.StepMax;

                int i;

                for (i = 0; i < tmpreader.EpIndex; i++)
                {
                    tmpreader = reader;

                    // The first pass keeps only indices divisible by StepMax. With StepMax 3 these
                    // are 0, 3, 6, and so on; StepMax 0 keeps every index.
                    if (tmpStepMax != 0 && i % tmpStepMax != 0)
                    {
                        continue;
                    }

                    // Samples outside Xstart..Xend are skipped without resetting bfirst. The next
                    // in-range sample is therefore still joined to the last one drawn.
                    if (tmpreader.epKeikaTime[i] >= Xstart && tmpreader.epKeikaTime[i] <= Xend)
                    {
                        float siyokix = (float)((tmpreader.epKeikaTime[i] - Xstart) * Xmul);

                        // The raw amplitude is converted with conversionFactor and EpYScale before
                        // the pixel scale is applied. This matches the auto-scale formula, so auto
                        // limits frame the points.
                        float siyokiy = (float)(YMaxScale + 0 - tmpreader.EPAmpData[tmpreader.selectch][i] * tmpreader.conversionFactor * yScale * EpYScale);

                        // No segment is drawn for the first in-range point, because prex and prey
                        // do not yet hold a real position.
                        if (bfirst == 0)
                        {
                            Line2DUnit(prex, prey, siyokix, siyokiy, PixelHeight, 0);
                        }

                        // Points of this pass are marked with RectPolygon, and points of the
                        // second pass with TriPolygon, so the two phases can be told apart.
                        RectPolygon(siyokix, siyokiy, PixelHeight, 0);

                        prey = siyokiy;
                        prex = siyokix;

                        bfirst = 0;
                    }
                }

                // The second pass runs only when StepMax is at least 2. With StepMax 3 it takes
                // indices 1, 4, 7, and so on; indices 2, 5, 8 are drawn by neither pass.
                if (tmpStepMax > 1)
                {
                    // bfirst is reset so the second series starts its own polyline and is not
                    // joined to the last point of the first series.
                    bfirst = 1;
                    for (i = 0; i < reader.EpIndex; i++)
                    {
                        if (tmpStepMax != 0 && i % tmpStepMax != 1)
                        {
                            continue;
                        }

                        tmpreader = reader;
                        if (tmpreader.epKeikaTime[i] >= Xstart && tmpreader.epKeikaTime[i] <= Xend)
                        {
                            float siyokix = (float)((tmpreader.epKeikaTime[i] - Xstart) * Xmul);

                            float siyokiy = (float)(YMaxScale + 0 - tmpreader.EPAmpData[tmpreader.selectch][i] * tmpreader.conversionFactor * yScale * EpYScale);

                            if (bfirst == 0)
                            {

                                Line2DUnit(prex, prey, siyokix, siyokiy, PixelHeight, 0);
                            }

                            TriPolygon(siyokix, siyokiy, PixelHeight, 0);

                            prey = siyokiy;
                            prex = siyokix;

                            bfirst = 0;
                        }
                    }
                }
            }
            else
            {
                //描画開始の合図用
                byte bfirst = 1;

                FileReader tmpreader;

                //指定Chの波形振幅を最大波形点数に調整して表示する
                tmpreader = reader;
                int tmpStepMax = tmpreader.StepMax;

                int searchavgNum2;

                // The chosen phase is capped at StepMax. For example, hyouziStep 5 with StepMax 3
                // behaves like 3.
                if (searchavgNum <= tmpStepMax)
                {
                    searchavgNum2 = searchavgNum;
                }
                else searchavgNum2 = tmpStepMax;

                int i;

                for (i = 0; i < tmpreader.EpIndex; i++)
                {
                    tmpreader = reader;

                    // tmpv is the 1-based position of index i within its StepMax group, with a
                    // full group mapping to StepMax. With StepMax 3, indices 0, 1, 2 give 1, 2, 3.
                    int tmpv = tmpStepMax;

                    // When StepMax is 0 the modulo is skipped and tmpv stays 0. Every index is
                    // then drawn only if the phase is 0.
                    if (tmpStepMax != 0 && (i + 1) % tmpStepMax != 0)
                    {
                        tmpv = (i + 1) % tmpStepMax;
                    }

                    // Only samples whose position equals the requested phase are drawn. With
                    // StepMax 3 and phase 2, these are indices 1, 4, 7.
                    if (searchavgNum2 != tmpv)
                    {
                        continue;
                    }

                    if (tmpreader.epKeikaTime[i] >= Xstart && tmpreader.epKeikaTime[i] <= Xend)
                    {
                        float siyokix = (float)((tmpreader.epKeikaTime[i] - Xstart) * Xmul);

                        float siyokiy = (float)(YMaxScale + 0 - tmpreader.EPAmpData[tmpreader.selectch][i] * tmpreader.conversionFactor * yScale * EpYScale);

                        if (bfirst == 0)
                        {
                            Line2DUnit(prex, prey, siyokix, siyokiy, PixelHeight, 0);
                        }

                        RectPolygon(siyokix, siyokiy, PixelHeight, 0);

                        prey = siyokiy;
                        prex = siyokix;

                        bfirst = 0;
                    }
                }
            }

            //******************************
            // 現在のX軸線の表示
            //******************************
            Module1.glLineWidth(1);
            // After the data, a black left edge at x = 1 and a bottom edge at y = PixelHeight are
            // drawn so that they lie over the points.
            Module1.glColor3d(0, 0, 0);
            Module1.glBegin(1);
            Module1.glVertex2f(1, 0);
            Module1.glVertex2f(1, PixelHeight);

            Module1.glEnd();

            Module1.glBegin(1);
            Module1.glVertex2f(1, PixelHeight);
            Module1.glVertex2f(QPixelHeight, PixelHeight);
            Module1.glEnd();


            // EndRender finishes this frame; nothing more is drawn through OpenGL after this line.
            GLAdapterEPch.EndRender();

            ////** 軸の描画
            // 接続されている画面領域を有効とし、描画対象とする
            int graphCanvasHeight = this.pictureBoxFreq.Height;
            int graphCanvasWidth = this.pictureBoxFreq.Width;

            // The scale bitmap is shared, so the previous Graphics on it is disposed before a new
            // one is opened.
            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);

            Color opaque = Color.White;
            graphcs.Clear(opaque);

            // X labels use the text values as typed, without EpXScale, although the plot range
            // above used EpXScale times these values.
            float scaleXMax = checkText(this.textBoxFreqXMax.Text);
            float scaleXMin = checkText(this.textBoxFreqXMin.Text);

            Color c = Color.Black;
            // The pen, font and format are fields shared by all three methods; each call replaces
            // them, disposing the old ones first.
            if (blackPen != null) blackPen.Dispose();
            if (font != null) font.Dispose();
            if (drawFormat != null) drawFormat.Dispose();
            blackPen = new Pen(c);
            font = new Font(fonttitle, 9);
            drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;


            float waku_sita_y = YohakuTRaw;
            float y_sagaku = (float)graphCanvasHeight;
            // The origin moves to the left margin, halfway down the plot area between the
            // YohakuTRaw margins. The -90 rotation then lets the Y title read bottom to top.
            graphcs.TranslateTransform((float)(MarginYRaw * 0.5 + yokoidouRaw), (float)(tateidouRaw + waku_sita_y * 0.5 + (y_sagaku - waku_sita_y * 2) * 0.5));
            graphcs.RotateTransform(-90);
            // Only the units μV and mV produce a Y title; any other EpYUnit leaves the vertical
            // title blank.
            if (EpYUnit.Equals("μV"))
            {
                graphcs.DrawString("Potential (uV)", font, Brushes.Black, -20, -40, drawFormat);

            }
            else if (EpYUnit.Equals("mV"))
            {
                graphcs.DrawString("Potential (mV)", font, Brushes.Black, -20, -40, drawFormat);
            }
            // The transform is reset so the X title and all later drawing use plain bitmap
            // coordinates.
            graphcs.ResetTransform();
            // The X title is centred horizontally in the plot area and placed half a margin above
            // the bitmap's bottom edge. Units other than sec and min draw no title.
            if (EpXUnit.Equals("sec"))
            {
                graphcs.DrawString("seconds", font, Brushes.Black, (float)(yokoidouRaw + (graphCanvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw),
                    (float)((float)y_sagaku - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);

            }
            else if (EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black, (float)(yokoidouRaw + (graphCanvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw),
                    (float)((float)y_sagaku - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
            }


            //******************************
            // 目盛線
            //******************************

            font.Dispose();
            // Tick labels use the smaller fontscale font; the title font is disposed first.
            font = new Font(fontscale, 8);

            float keiSH = MarginYRaw;
            float keiSHJ = (float)(yokoidouRaw + keiSH);

            float keiSH2 = YohakuTRaw;
            float keiSHJ2 = (float)(tateidouRaw + keiSH2);

            // xs and wait4 are the plot area's width and height inside the margins. For a width of
            // 500 and MarginYRaw 50, xs is 400 and the six X ticks fall at 50, 130, 210, 290, 370
            // and 450 (when yokoidouRaw is 0).
            float xs = (float)(graphCanvasWidth - keiSH * 2);
            float wait4 = (float)(y_sagaku - keiSH2 * 2);

            int keiSHH;
            for (keiSHH = 0; keiSHH <= 5; keiSHH++)
            {
                float bai3 = (float)(keiSHH * xs / 5 + keiSHJ);
                // Each X tick is a 6-pixel mark hanging below the plot area's bottom edge.
                graphcs.DrawLine(blackPen, bai3, (float)(wait4 + keiSHJ2), bai3,
                    (float)(wait4 + keiSHJ2 + 6));
            }

            int keiSHHS2;

            float keiSHJ3 = (float)(keiSHJ - 6);
            // The height is split into four, giving five Y ticks, each a 6-pixel mark left of the
            // plot edge.
            float wait5 = (float)(wait4 / 4.0);

            for (keiSHHS2 = 0; keiSHHS2 <= 4; keiSHHS2++)
            {
                float bai4 = (float)(keiSHHS2 * wait5 + keiSHJ2);
                graphcs.DrawLine(blackPen, keiSHJ, bai4, keiSHJ3, bai4);
            }

            int r0 = 0;
            // The label step uses the unrounded YMin and YMax from the top of the method.
            float haba2 = (YMax - YMin) / 4;
            int z0;

            // The value index counts down while r0 counts up, so the top tick shows YMax. For
            // limits -1..2 the labels from the top are 2.000, 1.250, 0.500, -0.250 and -1.000.
            for (z0 = 4; z0 >= 0; z0--)
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                // Labels are right-aligned and vertically centred at x = keiSHJ3, so they end at
                // the tick's left tip.
                float wariC = (float)(z0 * haba2 + YMin);

                String wC = wariC.ToString("0.000");
                graphcs.DrawString(wC, font, Brushes.Black,
                    keiSHJ3, (float)(r0 * wait5 + keiSHJ2), drawFormat);
                r0++;
            }


            int keiSHHS4;
            // Six X labels divide the typed range into fifths. A range of 0..10 gives 0.000,
            // 2.000, 4.000, 6.000, 8.000 and 10.000.
            float hirosaA = (float)((scaleXMax - scaleXMin) / 5.0);

            // X labels sit one pixel below the end of the 6-pixel tick marks, top-aligned.
            float Amae = (float)(wait4 + keiSHJ2 + 6 + 1);

            for (keiSHHS4 = 0; keiSHHS4 <= 5; keiSHHS4++)
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;

                float hr4 = keiSHHS4;
                float wariE = (float)(hr4 * hirosaA + scaleXMin);

                String A4 = wariE.ToString("0.000");
                graphcs.DrawString(A4, font, Brushes.Black, hr4 * xs / 5 + keiSHJ,
                Amae, drawFormat);
            }
            //**** 指定領域に描画
            pictureBoxFreq.Image = scaleCanvasFreq;
            // The form, whose window handle was passed as a raw pointer, is kept reachable until
            // the method has finished using it.
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Plots acquisition.SpikeData for selectCh against acquisition.spikeTime over the first
        /// spikeIndex entries, with the Y axis titled in spikes per second.
        /// </summary>
        private unsafe void DrawFreqSelectChRec()
        {
            float PixelWidth = this.panelFreq.Width;
            float PixelHeight = this.panelFreq.Height;

            //**** 軸目盛りを描画

            float yMax;
            float yMin;
            float xMax;
            float xMin;

            double x = checkText(this.textBoxFreqXMin.Text);

            // Unlike the EP method, the X limits stay float, so fractional times are kept.
            xMin = (float)(EpXScale * x);

            double xx = checkText(this.textBoxFreqXMax.Text);
            xMax = (float)(EpXScale * xx);

            if (Freqauto == 0)
            {
                yMax = checkText(this.textBoxFreqYMax.Text);
                yMin = checkText(this.textBoxFreqYMin.Text);

            }
            else
            {
                // The auto maximum is computed only from spikes whose time falls within
                // xMin..xMax. The auto minimum is always 0.
                yMax = getFreqYAutoScaleMax(
                    acquisition.SpikeData[this.selectCh],
                    xMin,
                    xMax,
                       acquisition.spikeTime,
                       (int)acquisition.spikeIndex);

                yMin = 0;
                // The maximum is written with two decimals and parsed back below. For example,
                // 12.3456 becomes a scale maximum of 12.35, while freqyMax keeps 12.3456 for the
                // labels.
                this.textBoxFreqYMax.Text = yMax.ToString("0.00");
                this.textBoxFreqYMin.Text = "0";
            }
            freqyMin = yMin;
            freqyMax = yMax;

            float fYMin = checkText(this.textBoxFreqYMin.Text);
            float fYMax = checkText(this.textBoxFreqYMax.Text);

            //Y方向の表示倍率を取得
            double yScale = PixelHeight / (fYMax - fYMin);

            // keiSH holds the previous point's X pixel here, paired with prey.
            float keiSH = 0;
            float prey = 0;

            IntPtr handle = this.panelFreq.Handle;

            OpenGLSimpleAdapter GLAdapter;
            IntPtr dC = Module1.GetDC((WindowHandle*)handle.ToPointer());

            GLAdapter = new OpenGLSimpleAdapter(dC);
            GLAdapterFreqch = GLAdapter;

            //**** 初期設定
            //初期化など（毎回呼ばないと駄目)

            //描画を開始
            GLAdapter.BeginRender();

            //視体積を設定(視点)
            Module1.glOrtho(0, this.panelFreq.Width, this.panelFreq.Height, 0, -1, 1);

            // Clear The Screen And The Depth Buffer
            Module1.glClearColor(211f / 255f, 211f / 255f, 211f / 255f, 1f);
            Module1.glClear((uint)(0x00004000 | 0x00000100));

            //４点の座標値をZ=0.0、XYは直接指定して描画
            Module1.glBegin(9);

            //ここからが実際に描画される
            Module1.glColor3d(BackColor16.R / 255.0, BackColor16.G / 255.0, BackColor16.B / 255.0);
            Module1.glVertex2d(0, 0);
            Module1.glVertex2d(0, PixelHeight + 0);
            Module1.glVertex2d(PixelWidth + 0, PixelHeight + 0);
            Module1.glVertex2d(PixelWidth + 0, 0);

            //描画完了
            Module1.glEnd();

            Module1.glColor3f((float)(GridColor16.R / 255.0), (float)(GridColor16.G / 255.0), (float)(GridColor16.B / 255.0));

            DivLine(0, 0, PixelWidth, PixelHeight);

            Module1.glLineWidth(1);

            Module1.glColor3f((float)(LineColor16.R / 255.0), (float)(LineColor16.G / 255.0), (float)(LineColor16.B / 255.0));

            float yMaxScale;
            float Xmul;
            int encgnum;
            int i;

            // As in the EP plot, fYMax maps to y = 0, and fYMin maps to PixelHeight.
            yMaxScale = (float)(yScale * fYMax);
            freqxMin = xMin;
            freqxMax = xMax;
            // The X span is used as is, so fractional spans scale exactly. Equal limits give an
            // infinite Xmul.
            Xmul = (float)(PixelWidth / (float)(xMax - xMin));

            // The channel index is captured once, so every point in the loop reads the same
            // SpikeData row.
            encgnum = this.selectCh;

            //描画開始の合図用
            byte bfirst = 1;
            // Only entries below spikeIndex are read; a spikeIndex of 0 draws no points, only the
            // background, grid and axes.
            for (i = 0; i < acquisition.spikeIndex; ++i)
            {
                float siyokix;
                float siyokiy;

                // Times are compared directly with the scaled limits. SpikeData values are used
                // without any conversion factor.
                if (acquisition.spikeTime[i] >= xMin && acquisition.spikeTime[i] <= xMax)
                {
                    //開始地点
                    siyokix = (float)((acquisition.spikeTime[i] - xMin) * Xmul);

                    //スパイク発火ごとの点の位置
                    siyokiy = (float)(yMaxScale + 0 - acquisition.SpikeData[encgnum][i] * yScale);

                    // Out-of-range spikes do not break the line; the next in-range point is joined
                    // to the last one drawn.
                    if (bfirst == 0)
                    {
                        Line2DUnit(keiSH, prey, siyokix, siyokiy, PixelHeight, 0);
                    }

                    RectPolygon(siyokix, siyokiy, PixelHeight, 0);

                    prey = siyokiy;
                    keiSH = siyokix;

                    bfirst = 0;
                }
            }

            //******************************
            // シグナルレベルの線
            //******************************
            Module1.glLineWidth(1);
            Module1.glColor3d(0, 0, 0);
            Module1.glBegin(1);
            Module1.glVertex2f(1, 0);
            float keiSHH = (float)(PixelHeight + 0);
            Module1.glVertex2f(1, keiSHH);
            Module1.glEnd();

            Module1.glBegin(1);
            Module1.glVertex2f(1, keiSHH);
            Module1.glVertex2f(PixelWidth + 0, keiSHH);
            Module1.glEnd();

            // The adapter is ended through GLAdapterFreqch, the same instance stored above.
            GLAdapterFreqch.EndRender();

            ////** 軸の描画
            // 接続されている画面領域を有効とし、描画対象とする
            int graphCanvasHeight = this.pictureBoxFreq.Height;
            int graphCanvasWidth = this.pictureBoxFreq.Width;

            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);

            Color opaque = Color.White;
            graphcs.Clear(opaque);

            // X label values come from the raw text, while the plotted range used EpXScale times
            // these values.
            float isiyMax = checkText(this.textBoxFreqXMax.Text);
            float isiyMin = checkText(this.textBoxFreqXMin.Text);

            Color c = Color.Black;
            if (blackPen != null) blackPen.Dispose();
            if (font != null) font.Dispose();
            if (drawFormat != null) drawFormat.Dispose();
            blackPen = new Pen(c);
            font = new Font(fonttitle, 9);
            drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;


            float waku_sita_y = YohakuTRaw;
            float y_sagaku = (float)graphCanvasHeight;
            graphcs.TranslateTransform((float)(MarginYRaw * 0.5 + yokoidouRaw), (float)(tateidouRaw + waku_sita_y * 0.5 + (y_sagaku - waku_sita_y * 2) * 0.5));
            graphcs.RotateTransform(-90);

            // The Y title is fixed and does not depend on a unit field.
            graphcs.DrawString("Spikes Per Second", font, Brushes.Black, -20, -40, drawFormat);


            graphcs.ResetTransform();
            if (EpXUnit.Equals("sec"))
            {
                graphcs.DrawString("seconds", font, Brushes.Black, (float)(yokoidouRaw + (graphCanvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw),
                    (float)((float)y_sagaku - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);

            }
            else if (EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black, (float)(yokoidouRaw + (graphCanvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw),
                    (float)((float)y_sagaku - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
            }


            //******************************
            // 目盛線
            //******************************

            font.Dispose();
            font = new Font(fontscale, 8);

            float keiSH1 = MarginYRaw;
            float keiSH2 = (float)(yokoidouRaw + keiSH1);

            float keiSH3 = YohakuTRaw;
            float keiSH4 = (float)(tateidouRaw + keiSH3);

            float waitx1 = (float)(graphCanvasWidth - keiSH1 * 2);
            float waitx3 = (float)(y_sagaku - keiSH3 * 2);

            int keiSHHH0;

            for (keiSHHH0 = 0; keiSHHH0 <= 5; keiSHHH0++)
            {
                // The six X tick marks follow the same layout as the EP plot.
                graphcs.DrawLine(blackPen, (float)(keiSHHH0 * waitx1 / 5 + keiSH2), (float)(waitx3 + keiSH4), (float)(keiSHHH0 * waitx1 / 5 + keiSH2),
                   (float)(waitx3 + keiSH4 + 6));
            }

            float keiSHJ5 = (float)(keiSH2 - 6);
            // wai8 is the spacing of the five Y ticks, one quarter of the plot height.
            float wai8 = (float)(waitx3 * 0.25);

            int keiSHHS5;

            for (keiSHHS5 = 0; keiSHHS5 <= 4; keiSHHS5++)
            {
                float wariD = (float)(keiSHHS5 * wai8 + keiSH4);
                graphcs.DrawLine(blackPen, keiSH2, wariD, keiSHJ5, wariD);
            }

            int z1 = 0;
            // Labels use freqyMin and freqyMax, the unrounded limits, while the pixel scale came
            // from the rounded text.
            float wai1 = (float)((freqyMax - freqyMin) * 0.25);
            int keiSHHS3;


            // Counting down from 4 puts the maximum at the top tick and 0 at the bottom when in
            // auto mode.
            for (keiSHHS3 = 4; keiSHHS3 >= 0; keiSHHS3--)
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;

                float hr0 = keiSHHS3;
                float wiC = (float)(hr0 * wai1 + freqyMin);
                String C = wiC.ToString("0.00");
                graphcs.DrawString(C, font, Brushes.Black,
                    keiSHJ5, (float)(z1 * wai8 + keiSH4), drawFormat);
                z1++;
            }


            // Six X labels split the typed range into fifths with three decimals.
            float haba1 = (float)((isiyMax - isiyMin) / 5.0);
            float Amae = (float)(waitx3 + keiSH4 + 6 + 1);

            int z5;
            for (z5 = 0; z5 <= 5; z5++)
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                float wariE = (float)(z5 * haba1 + isiyMin);
                String A = wariE.ToString("0.000");
                graphcs.DrawString(A, font, Brushes.Black, (float)(z5 * waitx1 / 5 + keiSH2),
                Amae, drawFormat);
            }
            //**** 指定領域に描画
            pictureBoxFreq.Image = scaleCanvasFreq;
            // Keeps the form reachable until the method has finished with its handle.
            System.GC.KeepAlive(this);

        }

        /// <summary>
        /// Plots, for selectCh, the gap between each timestamp and the one before it. Both the gap
        /// and the timestamp are scaled by 0.05, and the Y axis is titled in milliseconds.
        /// </summary>
        private unsafe void DrawISISelectChRec()
        {
            float PixelWidth = this.panelFreq.Width;
            float PixelHeight = this.panelFreq.Height;

            //**** 軸目盛りを描画

            double xmin;
            double zmax;
            double yMax;
            double yMin;
            double xMin;
            double xMax;

            double x = checkText(this.textBoxFreqXMin.Text);

            // The limits are computed in double and then stored through float, so they carry float
            // precision.
            xmin = EpXScale * x;
            xMin = (float)xmin;

            double xx = (double)checkText(this.textBoxFreqXMax.Text);
            zmax = EpXScale * xx;
            xMax = (float)zmax;

            if (Freqauto == 0)
            {
                yMax = checkText(this.textBoxFreqYMax.Text);
                yMin = checkText(this.textBoxFreqYMin.Text);
            }
            else
            {
                // The auto maximum is taken over the first spikeCount entries of that channel's
                // timestamps, within xMin..xMax.
                int selch = this.selectCh;

                yMax = getISIYAutoScaleMax(
                    acquisition.TimeStampData[selch],
                    xMin,
                     xMax,
                       acquisition.spikeCount[selch]
                       );

                // The auto minimum is fixed at 0 and written back as "0", so the parsed fYMin is
                // also 0.
                yMin = 0;
                this.textBoxFreqYMax.Text = yMax.ToString("0.00");
                this.textBoxFreqYMin.Text = "0";
            }


            // Label values are kept unrounded in isiyMin and isiyMax; the pixel scale uses the
            // text read back below.
            isiyMin = (float)yMin;
            isiyMax = (float)yMax;

            float fYMin = (float)checkText(this.textBoxFreqYMin.Text);
            float fYMax = (float)checkText(this.textBoxFreqYMax.Text);

            //Y方向の表示倍率を取得
            double yScale = PixelHeight / (fYMax - fYMin);

            // keiSH and prey carry the previous drawn point so that consecutive intervals are
            // joined.
            float keiSH = 0;
            float prey = 0;

            IntPtr handle = this.panelFreq.Handle;

            OpenGLSimpleAdapter GLAdapter;

            IntPtr dC = Module1.GetDC((WindowHandle*)handle.ToPointer());
            GLAdapter = new OpenGLSimpleAdapter(dC);
            GLAdapterISIch = GLAdapter;

            //**** 初期設定
            //初期化など（毎回呼ばないと駄目)

            //描画を開始
            GLAdapter.BeginRender();

            //視体積を設定(視点)
            Module1.glOrtho(0, PixelWidth, PixelHeight, 0, -1, 1);

            // Clear The Screen And The Depth Buffer
            Module1.glClearColor(211f / 255f, 211f / 255f, 211f / 255f, 1f);
            Module1.glClear((uint)(0x00004000 | 0x00000100));

            //４点の座標値をZ=0.0、XYは直接指定して描画
            Module1.glBegin(9);

            //ここからが実際に描画される
            Module1.glColor3d(BackColor16.R / 255.0, BackColor16.G / 255.0, BackColor16.B / 255.0);
            Module1.glVertex2d(0, 0);
            Module1.glVertex2d(0, PixelHeight + 0);
            Module1.glVertex2d(PixelWidth + 0, PixelHeight + 0);
            Module1.glVertex2d(PixelWidth + 0, 0);

            //描画完了
            Module1.glEnd();

            // The grid colour is computed in float directly; the resulting shade is the same as in
            // the other two methods.
            Module1.glColor3f((GridColor16.R / 255f), (GridColor16.G / 255f), (GridColor16.B / 255f));

            DivLine(0, 0, PixelWidth, PixelHeight);

            Module1.glLineWidth(1);


            Module1.glColor3f((float)(LineColor16.R / 255.0), (float)(LineColor16.G / 255.0), (float)(LineColor16.B / 255.0));


            float yMaxScale;
            float Xmul;
            int i;

            yMaxScale = (float)(yScale * fYMax);
            isixMin = (float)xMin;
            isixMax = (float)xMax;
            // For a width of 600 and a range of 0..30, Xmul is 20.
            Xmul = (float)(PixelWidth / (float)(xMax - xMin));

            //描画開始の合図用
            byte bfirst = 1;
            // The loop count comes from spikeCount for the channel rather than from spikeIndex.
            for (i = 0; i < acquisition.spikeCount[selectCh]; ++i)
            {
                float siyokix;
                float siyokiy;

                int zati = acquisition.TimeStampData[selectCh][i];
                // A timestamp is placed on the X axis at 0.05 times its raw value. For example,
                // raw 200 is placed at 10.
                double kounyu = zati * 0.05f;

                int zati2 = (int)zati;

                // Index 0 is skipped because it has no previous timestamp to measure a gap from.
                // The range test uses only the current timestamp.
                if (kounyu >= xMin && kounyu <= xMax && i != 0)
                {
                    //開始地点
                    siyokix = (float)((kounyu - xMin) * Xmul);

                    // The gap is the current raw timestamp minus the previous one, then scaled by
                    // 0.05. Raw values 200 and 180 give 1.0.
                    double buf1 = zati2 - acquisition.TimeStampData[selectCh][i - 1];
                    double buf2 = buf1 * 0.05;
                    float floatBufYvalue = (float)buf2;
                    double igaP = floatBufYvalue * yScale;

                    // The interval value maps through the same top-left scale, so fYMax sits at y
                    // = 0.
                    siyokiy = (float)(yMaxScale + 0 - igaP);

                    if (bfirst == 0)
                    {
                        Line2DUnit(keiSH, prey, siyokix, siyokiy, PixelHeight, 0);
                    }

                    RectPolygon(siyokix, siyokiy, PixelHeight, 0);

                    prey = siyokiy;
                    keiSH = siyokix;

                    bfirst = 0;
                }
            }

            //******************************
            // シグナルレベルの線
            //******************************
            Module1.glLineWidth(1);
            Module1.glColor3d(0, 0, 0);
            Module1.glBegin(1);
            Module1.glVertex2f(1, 0);
            float keiSHH = (float)(PixelHeight + 0);
            Module1.glVertex2f(1, keiSHH);
            Module1.glEnd();

            Module1.glBegin(1);
            Module1.glVertex2f(1, keiSHH);
            Module1.glVertex2f(PixelWidth + 0, keiSHH);
            Module1.glEnd();

            // The frame is closed through GLAdapterISIch, the same adapter stored after creation.
            GLAdapterISIch.EndRender();

            ////** 軸の描画
            // 接続されている画面領域を有効とし、描画対象とする
            int graphCanvasHeight = this.pictureBoxFreq.Height;
            int graphCanvasWidth = this.pictureBoxFreq.Width;

            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(scaleCanvasFreq);

            Color opaque = Color.White;
            graphcs.Clear(opaque);

            float scaleXMax = (float)checkText(this.textBoxFreqXMax.Text);
            float scaleXMin = (float)checkText(this.textBoxFreqXMin.Text);

            Color c = Color.Black;
            if (blackPen != null) blackPen.Dispose();
            if (font != null) font.Dispose();
            if (drawFormat != null) drawFormat.Dispose();
            blackPen = new Pen(c);
            font = new Font(fonttitle, 9);
            drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;


            float waku_sita_y = YohakuTRaw;
            float y_sagaku = (float)graphCanvasHeight;
            graphcs.TranslateTransform((float)(MarginYRaw * 0.5 + yokoidouRaw), (float)(tateidouRaw + waku_sita_y * 0.5 + (y_sagaku - waku_sita_y * 2) * 0.5));
            graphcs.RotateTransform(-90);
            // The Y title is fixed to milliseconds, regardless of EpYUnit.
            graphcs.DrawString("ISI (ms)", font, Brushes.Black, -20, -40, drawFormat);

            graphcs.ResetTransform();

            if (EpXUnit.Equals("sec"))
            {
                graphcs.DrawString("seconds", font, Brushes.Black, (float)(yokoidouRaw + (graphCanvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw),
                    (float)((float)y_sagaku - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);

            }
            else if (EpXUnit.Equals("min"))
            {
                graphcs.DrawString("min", font, Brushes.Black, (float)(yokoidouRaw + (graphCanvasWidth - MarginYRaw * 2) * 0.5 + MarginYRaw),
                    (float)((float)y_sagaku - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
            }


            //******************************
            // 目盛線
            //******************************

            font.Dispose();
            font = new Font(fontscale, 8);

            float keiSH1 = MarginYRaw;
            float keiSH2 = (float)(yokoidouRaw + keiSH1);

            float keiSH3 = YohakuTRaw;
            float keiSH4 = (float)(tateidouRaw + keiSH3);

            float waitx1 = (float)(graphCanvasWidth - keiSH1 * 2);
            float waitx3 = (float)(y_sagaku - keiSH3 * 2);

            int keiSHHH0;

            for (keiSHHH0 = 0; keiSHHH0 <= 5; keiSHHH0++)
            {
                float siyokix = (float)(keiSHHH0 * waitx1 / 5 + keiSH2);
                graphcs.DrawLine(blackPen, siyokix, (float)(waitx3 + keiSH4), siyokix,
                   (float)(waitx3 + keiSH4 + 6));
            }

            float keiSHJ5 = (float)(keiSH2 - 6);
            float wai8 = (float)(waitx3 * 0.25);

            int keiSHHS5;

            for (keiSHHS5 = 0; keiSHHS5 <= 4; keiSHHS5++)
            {
                float wariD = (float)(keiSHHS5 * wai8 + keiSH4);
                graphcs.DrawLine(blackPen, keiSH2, wariD, keiSHJ5, wariD);
            }

            int z1 = 0;
            // Y labels split the unrounded limits into quarters, with the top label equal to
            // isiyMax.
            float wai1 = (float)((isiyMax - isiyMin) * 0.25);
            int keiSHHS3;


            for (keiSHHS3 = 4; keiSHHS3 >= 0; keiSHHS3--)
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;

                float hr0 = keiSHHS3;
                float wiC = (float)(hr0 * wai1 + isiyMin);
                String C = wiC.ToString("0.00");
                graphcs.DrawString(C, font, Brushes.Black,
                    keiSHJ5, (float)(z1 * wai8 + keiSH4), drawFormat);
                z1++;
            }


            // X labels use the typed range in fifths, without EpXScale.
            float haba1 = (float)((scaleXMax - scaleXMin) / 5.0);
            float Amae = (float)(waitx3 + keiSH4 + 6 + 1);

            int zafg;
            for (zafg = 0; zafg <= 5; zafg++)
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                float wariE = (float)(zafg * haba1 + scaleXMin);
                String A = wariE.ToString("0.000");
                graphcs.DrawString(A, font, Brushes.Black, (float)(zafg * waitx1 / 5 + keiSH2),
                Amae, drawFormat);
            }
            //**** 指定領域に描画
            pictureBoxFreq.Image = scaleCanvasFreq;
            // Keeps the form reachable through the end of drawing, like the other two methods.
            System.GC.KeepAlive(this);

        }


    }
}
