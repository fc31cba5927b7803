/*
 * Lets the user drag threshold lines on the raw-data panel. While a drag is active and a trace is
 * being drawn, each mouse move redraws the selected channel's trace with OpenGL and moves either
 * the spike threshold or one of two EP thresholds to the cursor. The replay branch reads samples
 * from reader and also repaints the axis labels into scaleCanvas; the live branch reads
 * acquisition's ring buffer and leaves the labels as they are. Screen positions and stored values
 * are converted both ways using the Y and X text box limits, 20000 sample indices per axis second
 * and a time offset held in touch. The set...KiteitiDraw helpers clamp the position, write the
 * value into all 16 entries of their threshold array and draw the line; all OpenGL calls must sit
 * between BeginRender and EndRender on the adapter made for the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// OpenGL enum and bit values from the OpenGL standard, passed to the gl wrappers in
        /// Module1.
        /// </summary>
        private const uint GL_LINES = 1;
        private const uint GL_POLYGON = 9;
        private const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        private const uint GL_COLOR_BUFFER_BIT = 0x00004000;

        #region Event
        /// <summary>
        /// Redraws the selected channel's trace and moves the active threshold to the cursor; it
        /// does nothing unless a draw is in progress and DragOK is nonzero.
        /// </summary>
        private unsafe void panelRawDataUp_MouseMove(object sender, MouseEventArgs e)
        {
            int mousePosX = e.X, mousePosY = e.Y;
            // Either the replay reader or live acquisition must be drawing; otherwise there is no
            // trace to place a threshold against.
            if (reader.DrawInProgress != 0 || acquisition.DrawFlag != 0)
            {
                int i, k;
                double offsettime;
                int minXDataNo, maxXDataNo;
                // DragOK is cleared by MouseLeave, so moves after the pointer leaves the panel
                // change nothing until it is set nonzero again.
                if (DragOK != 0)
                {
                    // Replay reads samples from reader and also redraws the scale picture; the
                    // live branch below reads acquisition's ring buffer.
                    if (ReplayMode != 0)
                    {
                        int temHeight = panelRawDataUp.Height, temWidth = panelRawDataUp.Width;
                        double rawYmaxvalue, rawYminvalue, co_yRAW, co_alt, offstTime;
                        float timeScale, touch;
                        rawYminvalue = (float)checkText(textBoxRawYMin.Text);
                        rawYmaxvalue = (float)checkText(textBoxRawYMax.Text);
                        // Pixels per unit of potential, e.g. a 400 px panel with limits -100..100
                        // gives co_yRAW = 2.
                        co_yRAW = (float)(temHeight / (rawYmaxvalue - rawYminvalue));
                        IntPtr handle = panelRawDataUp.Handle;
                        // A new adapter is built on each move from the panel's device context; the
                        // IntPtr handle is cast to a WindowHandle pointer, which is why the method
                        // is unsafe.
                        GLAdapterSelectch = new OpenGLSimpleAdapter(Module1.GetDC((WindowHandle*)handle.ToPointer()));
                        GLAdapterSelectch.BeginRender();
                        // set viewport etc.; this part must be here
                        Module1.glOrtho(0, panelRawDataUp.Width, panelRawDataUp.Height,
                                    0, -1.0f, 1.0f);
                        // The clear is immediately painted over by the BackColor16 polygon below,
                        // which covers the whole panel.
                        Module1.glClearColor(0.827451f, 0.827451f, 0.827451f, 1.0f);
                        Module1.glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
                        // fill in background color
                        Module1.glColor3d(BackColor16.R / (double)0xff, BackColor16.G / (double)0xff,
                                    BackColor16.B / (double)0xff);
                        // Vertices run in panel pixels because glOrtho above maps y = 0 to the top
                        // and y = Height to the bottom, matching mouse coordinates.
                        Module1.glBegin(GL_POLYGON);
                        Module1.glVertex2d(0, 0);
                        Module1.glVertex2d(0, temHeight);
                        Module1.glVertex2d(temWidth, temHeight);
                        Module1.glVertex2d(temWidth, 0);
                        Module1.glEnd();

                        // set grid color
                        Module1.glColor3f(GridColor16.R / (float)0xff, GridColor16.G / (float)0xff, GridColor16.B / (float)0xff);
                        DivLine(0f, 0f, temWidth, temHeight);
                        Module1.glLineWidth(1.0f);

                        // line color
                        Module1.glColor3f(LineColor16.R / (float)0xff, LineColor16.G / (float)0xff, LineColor16.B / (float)0xff);

                        // Screen y of value 0: a value v is drawn at co_alt - v * co_yRAW, so ymax
                        // lands at 0 and ymin at the panel height (200 for value 0 in the 400 px,
                        // -100..100 example).
                        co_alt = (float)(co_yRAW * rawYmaxvalue);
                        // blockOffsetTime is divided by 1000 and a 10-unit window is kept behind
                        // it; touch is the axis time that sample index 0 corresponds to.
                        offstTime = reader.blockOffsetTime / 1000.0;
                        touch = (float)(offstTime - 10.0);
                        if (0.0 > touch) touch = 0.0f;
                        else if (10.0 <= offstTime) touch += (float)0.5;
                        // Axis seconds become sample indices at 20000 per second, shifted by
                        // touch; e.g. X min 0, X max 10, touch 0 gives indices 0..200000.
                        minXDataNo = (int)((checkText(textBoxRawXMin.Text) - touch) * 20000);
                        maxXDataNo = (int)((checkText(textBoxRawXMax.Text) - checkText(textBoxRawXMin.Text))
                                                  * 20000 + minXDataNo);
                        // Pixels per sample; an 800 px panel over 200000 samples gives 0.004.
                        timeScale = (float)temWidth / (float)(maxXDataNo - minXDataNo);
                        float drawStart = 0;
                        // When the X minimum lies before touch, the trace starts that many pixels
                        // in from the left (e.g. min -20000 gives drawStart = 20000 * timeScale)
                        // and reading starts at index 0; maxXDataNo keeps its unclamped value.
                        if (0 >= minXDataNo)
                        {
                            drawStart = -(minXDataNo * timeScale);
                            minXDataNo = 0;
                        }
                        Module1.glBegin(GL_LINES);
                        // Each step draws one segment from sample k-1 to k; the loop stops at the
                        // window end, the array length or DrawSelectChMaxIndex, whichever comes
                        // first.
                        for (k = minXDataNo + 1; k < maxXDataNo &&
                            reader.selectChAry[reader.selectch].Length > k &&
                            reader.DrawSelectChMaxIndex > k; k++)
                        {
                            // Arguments are evaluated left to right, so the first x is the old
                            // drawStart and the third is the advanced one, making consecutive
                            // segments join.
                            Line2D(drawStart, (float)(co_alt + -reader.selectChAry[reader.selectch][k - 1] * RawUpYScale * co_yRAW),
                                drawStart += timeScale,
                                (float)(co_alt + -reader.selectChAry[reader.selectch][k] * RawUpYScale * co_yRAW), temHeight, 0);
                        }
                        Module1.glEnd();

                        // draw black line in left and bottom
                        Module1.glLineWidth(1.0f);
                        Module1.glColor3d(0.0f, 0.0f, 0.0f);
                        Module1.glBegin(GL_LINES);
                        Module1.glVertex2f(1, 0);
                        // offsettime is reused here to hold the bottom y of the panel for the two
                        // axis lines.
                        offsettime = (float)temHeight;
                        Module1.glVertex2f(1, (float)offsettime);
                        Module1.glEnd();

                        Module1.glBegin(GL_LINES);
                        Module1.glVertex2f(1, (float)offsettime);
                        Module1.glVertex2f(temWidth, (float)offsettime);
                        Module1.glEnd();

                        // draw red line
                        Module1.glLineWidth(1.0f);
                        Module1.glColor4f(1.0f, 0, 0, 1.0f);
                        // Mode picks which threshold follows the mouse: 0 and 2 the horizontal
                        // spike threshold, 1 the two vertical EP thresholds.
                        switch (Mode)
                        { // ep : extracellular potential
                            case 0: // 閾値のみ
                            case 2: // 刺激
                                // Inverts the value-to-pixel mapping: with co_alt 200 and co_yRAW
                                // 2, mouse y 100 gives value 50, set for all 16 channels.
                                offsettime = (co_alt - mousePosY) / co_yRAW;
                                for (i = 0; i < 16; i++)
                                {
                                    yMThreshAry[i] = (float)offsettime;
                                }
                                // Converts back to a pixel y (about the mouse y), which
                                // setSpikeThreshKiteitiDraw clamps and rescales before storing
                                // again.
                                setSpikeThreshKiteitiDraw((float)(co_alt - yMThreshAry[0] * co_yRAW));
                                break;
                            case 1: // EP閾値
                                // co_alt is reused to hold a time: the mouse's sample index
                                // divided by 20, i.e. milliseconds when 20000 indices span one
                                // axis second.
                                offsettime = minXDataNo * timeScale;
                                co_alt = (float)((offsettime + mousePosX) / (timeScale * 20.0));
                                // Whichever EP threshold is nearer the cursor moves; on a tie the
                                // second one moves.
                                if (Math.Abs(co_alt - EPThreshAry1[reader.selectch])
                                    < Math.Abs(co_alt - EPThreshAry2[reader.selectch]))
                                {
                                    for (i = 0; i < 16; i++)
                                    {
                                        EPThreshAry1[i] = (float)co_alt;
                                    }
                                }
                                else
                                {
                                    for (i = 0; i < 16; i++)
                                    {
                                        EPThreshAry2[i] = (float)co_alt;
                                    }
                                }
                                // Both EP lines are redrawn from their stored times turned back
                                // into pixels, (time * 20 - minXDataNo) * timeScale, with touch
                                // passed so the helpers can rebuild the same window.
                                setEp1ThreshKiteitiDraw(
                                    (float)(((EPThreshAry1[reader.selectch] * 20) - minXDataNo) * timeScale + 0),
                                    reader.selectch, touch);
                                setEp2ThreshKiteitiDraw(
                                    (float)(((EPThreshAry2[reader.selectch] * 20) - minXDataNo) * timeScale + 0),
                                    reader.selectch, touch);
                                break; // end of case 1
                            default:
                                break;
                        }

                        // Ends the OpenGL pass; the scale labels below are drawn with GDI+ on a
                        // bitmap instead.
                        GLAdapterSelectch.EndRender();
                        int pcbRawDataHeight = pictureBoxRawData.Height;
                        int pcbRawDataWidth = pictureBoxRawData.Width;
                        // Graphics object of PictureBox
                        graphcs = Graphics.FromImage(scaleCanvas);
                        Color myBackColor = Color.White;
                        graphcs.Clear(myBackColor);

                        float height = pcbRawDataHeight;
                        float width = pcbRawDataWidth;
                        float XUpLimit = (float)double.Parse(textBoxRawXMax.Text);
                        float XDownLimit = (float)double.Parse(textBoxRawXMin.Text);
                        Color c = Color.Black;
                        blackPen = new Pen(c);
                        Font font = new Font(fonttitle, 9.0f);
                        drawFormat = new StringFormat();
                        drawFormat.Alignment = StringAlignment.Center;
                        // Label positions come from the margins MarginYRaw and YohakuTRaw plus the
                        // offsets yokoidouRaw and tateidouRaw.
                        float tmpMyYTick = height - YohakuTRaw * 2;
                        float tmpMyXTick = width - MarginYRaw * 2;
                        graphcs.TranslateTransform(
                                        (float)(MarginYRaw * 0.5 + yokoidouRaw),
                                        (float)(tateidouRaw + YohakuTRaw * 0.5 + tmpMyYTick * 0.5));
                        // Rotating by -90 degrees makes the potential label read bottom to top
                        // along the left side; ResetTransform restores normal drawing for the
                        // rest.
                        graphcs.RotateTransform(-90.0f);
                        graphcs.DrawString("Potential (uV)", font, Brushes.Black,
                                                    -20, -40, drawFormat);
                        graphcs.ResetTransform();
                        graphcs.DrawString("seconds", font, Brushes.Black,
                                                (float)(yokoidouRaw + tmpMyXTick * 0.5 + MarginYRaw),
                                                (float)(height - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
                        Font font2 = new Font(fontscale, 8.0f);
                        float myXStart = yokoidouRaw + MarginYRaw;
                        float myYMin = tateidouRaw + YohakuTRaw;
                        float myYTick1 = height - YohakuTRaw * 2;
                        float myXTick1 = width - MarginYRaw * 2;
                        // Six ticks split the X axis into five equal parts, and five ticks split
                        // the Y axis into four.
                        for (int n = 0; n <= 5; n++)
                        {
                            float temp = n * (myXTick1 / 5) + myXStart;
                            graphcs.DrawLine(blackPen, temp, myYMin + myYTick1,
                                                temp, myYMin + myYTick1 + 6);
                        }
                        for (int n = 0; n <= 4; n++)
                        {
                            float temp = n * myYTick1 / 4 + myYMin;
                            graphcs.DrawLine(blackPen, myXStart, temp,
                                                    myXStart - 6, temp);
                        }
                        // Y labels step by a quarter of the range from the top down; limits
                        // -100..100 give 100, 50, 0, -50, -100.
                        double jPOf = (rawYmaxvalue - rawYminvalue) * 0.25;
                        // descriptions for potential
                        for (int j = 4; j >= 0; j--)
                        {
                            drawFormat.Alignment = StringAlignment.Far;
                            drawFormat.LineAlignment = StringAlignment.Center;
                            graphcs.DrawString(((float)(j * jPOf + rawYminvalue)).ToString("0.00"), font2, Brushes.Black,
                                                    myXStart - 6,
                                                    (float)((4 - j) * myYTick1 / 4 + myYMin), drawFormat);
                        }
                        // Time labels step by a fifth of the X range starting at the X minimum,
                        // printed unrounded.
                        float iPOf = (float)((XUpLimit - XDownLimit) / 5);
                        // descriptions for time
                        for (int n = 0; n <= 5; n++)
                        {
                            drawFormat.Alignment = StringAlignment.Center;
                            drawFormat.LineAlignment = StringAlignment.Near;
                            graphcs.DrawString((n * iPOf + XDownLimit).ToString() + "", font2, Brushes.Black,
                                                    (float)(n * (myXTick1 / 5) + myXStart),
                                                    myYMin + myYTick1 + 7, drawFormat);
                        }
                        font.Dispose();
                        font2.Dispose();
                        drawFormat.Dispose();
                        blackPen.Dispose();
                        graphcs.Dispose();
                        // The resources created above are disposed first, then the finished canvas
                        // is handed to the picture box.
                        pictureBoxRawData.Image = scaleCanvas;
                    }
                    else
                    {
                        // The live branch draws the same trace and thresholds from acquisition,
                        // with touch taken from the timer, and does not redraw the scale picture.
                        int temHeight = panelRawDataUp.Height, temWidth = panelRawDataUp.Width;
                        double rawYmaxvalue, rawYminvalue, co_yRAW, co_alt;
                        float timeScale, touch;
                        rawYminvalue = (float)double.Parse(textBoxRawYMin.Text);
                        rawYmaxvalue = (float)double.Parse(textBoxRawYMax.Text);
                        co_yRAW = (float)(temHeight / (rawYmaxvalue - rawYminvalue));
                        IntPtr handle = panelRawDataUp.Handle;
                        GLAdapterSelectch = new OpenGLSimpleAdapter(Module1.GetDC((WindowHandle*)handle.ToPointer()));
                        GLAdapterSelectch.BeginRender();
                        // set viewport etc.; this part must be here
                        //初期化して視界を決定
                        Module1.glOrtho(0, panelRawDataUp.Width, panelRawDataUp.Height,
                                    0, -1.0f, 1.0f);
                        Module1.glClearColor(0.827451f, 0.827451f, 0.827451f, 1.0f);
                        Module1.glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
                        // fill in background color
                        Module1.glColor3d(BackColor16.R / (double)0xff, BackColor16.G / (double)0xff,
                                    BackColor16.B / (double)0xff);
                        Module1.glBegin(GL_POLYGON);
                        Module1.glVertex2d(0, 0);
                        Module1.glVertex2d(0, temHeight);
                        Module1.glVertex2d(temWidth, temHeight);
                        Module1.glVertex2d(temWidth, 0);
                        Module1.glEnd();

                        // set grid color
                        Module1.glColor3f(GridColor16.R / (float)0xff, GridColor16.G / (float)0xff, GridColor16.B / (float)0xff);
                        DivLine(0f, 0f, temWidth, temHeight);
                        Module1.glLineWidth(1.0f);

                        // line color
                        Module1.glColor3f(LineColor16.R / (float)0xff, LineColor16.G / (float)0xff, LineColor16.B / (float)0xff);

                        co_alt = (float)(co_yRAW * rawYmaxvalue);
                        // The live window also keeps 10 units behind timer.getTime(), but without
                        // the extra 0.5 step used in replay.
                        touch = (float)(timer.getTime() - 10.0);
                        if (0.0 > touch) touch = 0.0f;
                        minXDataNo = (int)((checkText(textBoxRawXMin.Text) - touch) * 20000);
                        maxXDataNo = (int)((checkText(textBoxRawXMax.Text) - checkText(textBoxRawXMin.Text))
                                                  * 20000 + minXDataNo);
                        timeScale = (float)temWidth / (float)(maxXDataNo - minXDataNo);
                        float drawStart = 0;
                        if (0 >= minXDataNo)
                        {
                            drawStart = -(minXDataNo * timeScale);
                            minXDataNo = 0;
                        }
                        // draw raw data
                        Module1.glBegin(GL_LINES);
                        // i always trails k by one, so each segment runs from sample i to sample
                        // k.
                        for (k = minXDataNo + 1, i = k - 1;
                                   k < maxXDataNo &&
                        // acquisitionデータ配列で、acquisition内の要素数とDrawSelectChMaxIndexの少ない方を配列として取る
                        acquisition.selectChAry[selectCh].Length > k && acquisition.DrawSelectChMaxIndex > k; k++, i++)
                        {
                            double[] data = acquisition.selectChAry[selectCh];
                            double fromValue, toValue;
                            // リングバッファが一杯の時は tail の位置から読み出す
                            if (acquisition.DrawSelectChMaxIndex == 200000)
                            {
                                // Once DrawSelectChMaxIndex reaches 200000, tail marks the oldest
                                // sample, so logical index n is read at (n + tail) wrapped modulo
                                // 200000.
                                int tail = acquisition.tail;

                                // Example: tail 150000 and i 60000 give 210000, read at index
                                // 10000.
                                if (i + tail >= 200000)
                                {
                                    fromValue = data[i + tail - 200000];
                                }
                                else
                                {
                                    fromValue = data[i + tail];
                                }
                                if (k + tail >= 200000)
                                {
                                    toValue = data[k + tail - 200000];
                                }
                                else
                                {
                                    toValue = data[k + tail];
                                }
                            }
                            else
                            {
                                // Before the buffer is full, logical and physical indices are the
                                // same.
                                fromValue = data[i];
                                toValue = data[k];
                            }
                            Line2D(drawStart, (float)(co_alt + -fromValue * RawUpYScale * co_yRAW),
                                drawStart += timeScale,
                                (float)(co_alt + -toValue * RawUpYScale * co_yRAW),
                                temHeight, 0);
                        }
                        Module1.glEnd();

                        // draw black line in left and bottom
                        Module1.glLineWidth(1.0f);
                        Module1.glColor3d(0.0f, 0.0f, 0.0f);
                        Module1.glBegin(GL_LINES);
                        Module1.glVertex2f(1, 0);
                        offsettime = (float)temHeight;
                        Module1.glVertex2f(1, (float)offsettime);
                        Module1.glEnd();

                        Module1.glBegin(GL_LINES);
                        Module1.glVertex2f(1, (float)offsettime);
                        Module1.glVertex2f(temWidth, (float)offsettime);
                        Module1.glEnd();

                        // draw red line
                        Module1.glLineWidth(1.0f);
                        Module1.glColor4f(1.0f, 0, 0, 1.0f);
                        switch (Mode)
                        { // ep : extracellular potential
                            case 0: // 閾値のみ
                            case 2: // 刺激
                                offsettime = (co_alt - mousePosY) / co_yRAW;
                                for (i = 0; i < 16; i++)
                                {
                                    yMThreshAry[i] = (float)offsettime;
                                }
                                setSpikeThreshKiteitiDraw((float)(co_alt - yMThreshAry[0] * co_yRAW));
                                break;
                            case 1: // EP閾値
                                offsettime = minXDataNo * timeScale;
                                // Same nearest-threshold logic as the replay case, but it uses the
                                // form's selectCh instead of reader.selectch.
                                co_alt = (float)((offsettime + mousePosX) / (timeScale * 20.0));
                                if (Math.Abs(co_alt - EPThreshAry1[selectCh])
                                    < Math.Abs(co_alt - EPThreshAry2[selectCh]))
                                {
                                    for (i = 0; i < 16; i++)
                                    {
                                        EPThreshAry1[i] = (float)co_alt;
                                    }
                                }
                                else
                                {
                                    for (i = 0; i < 16; i++)
                                    {
                                        EPThreshAry2[i] = (float)co_alt;
                                    }
                                }
                                setEp1ThreshKiteitiDraw(
                                    (float)(((EPThreshAry1[selectCh] * 20) - minXDataNo) * timeScale + 0),
                                    selectCh, touch);
                                setEp2ThreshKiteitiDraw(
                                    (float)(((EPThreshAry2[selectCh] * 20) - minXDataNo) * timeScale + 0),
                                    selectCh, touch);
                                break; // end of case 1
                            default:
                                break;
                        }

                        // No scale redraw follows in live mode; pictureBoxRawData keeps its last
                        // image.
                        GLAdapterSelectch.EndRender();
                    }
                }
                // Keeps the form reachable at least until here during the unsafe pointer use
                // above.
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Recomputes the first EP threshold from pixel X and draws it. It rebuilds the sample
        /// window from the X text boxes and offsettime without the negative-start clamp, clamps X
        /// to the panel width, stores the time (sample index / 20) in all 16 entries, and draws the
        /// line at selectCh's value.
        /// </summary>
        private void setEp1ThreshKiteitiDraw(float X, int ch, float offsettime)
        {
            float pSPRaw_y;
            float pSPRaw_x = panelRawDataUp.Width;
            pSPRaw_y = panelRawDataUp.Height;

            checkText(textBoxRawYMin.Text);
            checkText(textBoxRawYMax.Text);

            double XDownLimit = checkText(textBoxRawXMin.Text);
            double XUpLimit = checkText(textBoxRawXMax.Text);
            int minXDataNo = (int)((XDownLimit - offsettime) * 20000);
            int maxXDataNo = (int)((XUpLimit - XDownLimit) * 20000 + minXDataNo);
            int maxXDataNoMinXDataNo = (int)(maxXDataNo - minXDataNo);
            int i;
            float timeScale;
            // A zero-width window would divide by zero, so the threshold is reset to 0 and
            // timeScale to 0, which puts the line at x = 0.
            if (maxXDataNoMinXDataNo == 0)
            {
                for (i = 0; i < 16; i++)
                {
                    EPThreshAry1[i] = (float)0.0;
                }
                timeScale = 0;
            }
            else
            {
                timeScale = (float)pSPRaw_x / (float)maxXDataNoMinXDataNo;
                // Keeps the line inside the panel: X below 0 becomes 0 and X above the width
                // becomes the width.
                if (X < 0)
                {
                    X = 0;
                }
                else if (X > pSPRaw_x)
                {
                    X = pSPRaw_x;
                }
                // Pixel X back to time: (minXDataNo * timeScale + X) / (timeScale * 20); with min
                // 0, timeScale 0.004 and X 400 this gives 100000 / 20 = 5000.
                float touch = (float)((minXDataNo * timeScale + X - 0)
                                                  / (timeScale * 20.0));
                for (i = 0; i < 16; i++)
                {
                    EPThreshAry1[i] = touch;
                }
            }
            // The drawn x is recomputed from the stored value, so it matches the clamped X.
            LineEP(0.0f, pSPRaw_y, (float)(((EPThreshAry1[selectCh] * 20) - minXDataNo) * timeScale + 0), pSPRaw_x);
        }

        /// <summary>
        /// Same steps as setEp1ThreshKiteitiDraw, applied to EPThreshAry2.
        /// </summary>
        private void setEp2ThreshKiteitiDraw(float X, int ch, float offsettime)
        {
            float pSPRaw_y;
            float pSPRaw_x = panelRawDataUp.Width;
            pSPRaw_y = panelRawDataUp.Height;

            checkText(textBoxRawYMin.Text);
            checkText(textBoxRawYMax.Text);

            double XDownLimit = checkText(textBoxRawXMin.Text);
            double XUpLimit = checkText(textBoxRawXMax.Text);
            int minXDataNo = (int)((XDownLimit - offsettime) * 20000);
            int maxXDataNo = (int)((XUpLimit - XDownLimit) * 20000 + minXDataNo);
            int maxXDataNoMinXDataNo = (int)(maxXDataNo - minXDataNo);
            int i;
            float timeScale;
            if (maxXDataNoMinXDataNo == 0)
            {
                for (i = 0; i < 16; i++)
                {
                    EPThreshAry2[i] = (float)0.0;
                }
                timeScale = 0;
            }
            else
            {
                timeScale = (float)pSPRaw_x / (float)maxXDataNoMinXDataNo;
                if (X < 0)
                {
                    X = 0;
                }
                else if (X > pSPRaw_x)
                {
                    X = pSPRaw_x;
                }
                float touch = (float)((minXDataNo * timeScale + X - 0)
                                                  / (timeScale * 20.0));
                for (i = 0; i < 16; i++)
                {
                    EPThreshAry2[i] = touch;
                }
            }
            LineEP(0.0f, pSPRaw_y, (float)(((EPThreshAry2[selectCh] * 20) - minXDataNo) * timeScale + 0), pSPRaw_x);
        }

        /// <summary>
        /// Turns a pixel Y into a spike threshold value, stores it divided by RawUpYScale in all 16
        /// entries of yMThreshAry, and draws the horizontal line at the clamped Y.
        /// </summary>
        private void setSpikeThreshKiteitiDraw(float Y)
        {
            float offsettime;
            float pSPRaw_x = panelRawDataUp.Width;
            float pSPRaw_y = panelRawDataUp.Height;

            double yMaxAndMin = checkText(textBoxRawYMin.Text);
            float yUpLimit = (float)checkText(textBoxRawYMax.Text);

            // Pixels per unit of potential, from the Y limits; yPower is the screen y of value 0.
            float xyScale = (float)(pSPRaw_y / (yUpLimit - yMaxAndMin));
            float yPower = xyScale * yUpLimit;
            int i;
            // Clamping to the panel keeps the stored threshold between the Y axis limits.
            if (Y < 0)
            {
                Y = 0;
            }
            else if (Y > pSPRaw_y)
            {
                Y = pSPRaw_y;
            }

            // With height 400 and limits -100..100 (xyScale 2, yPower 200), Y 100 gives 50, stored
            // as 50 / RawUpYScale.
            offsettime = (float)((yPower - Y) / xyScale);
            for (i = 0; i < 16; i++)
            {
                yMThreshAry[i] = (float)(offsettime / RawUpYScale);
            }
            // Converts the value back to a pixel, which comes out at the clamped Y, and then
            // clamps it again.
            float a = (float)(yPower - offsettime * xyScale);
            if (a < 0)
            {
                a = 0;
            }
            if (a > pSPRaw_y)
            {
                a = pSPRaw_y;
            }
            LineThreshold(0.0f, pSPRaw_x, a, pSPRaw_y, 0);
        }

        /// <summary>
        /// Ends any drag when the pointer leaves the panel, so MouseMove stops moving thresholds.
        /// </summary>
        private void panelRawDataUp_MouseLeave(object sender, EventArgs e)
        {
            DragOK = 0;
        }

        /// <summary>
        /// Starts manual acquisition unless PulsePost0Check reports a nonzero result, in which case
        /// a modal alert is shown and nothing starts.
        /// </summary>
        private void buttonMNL_Click(object sender, EventArgs e)
        {
            if (PulsePost0Check() != 0)
            {
                new ShowAlertForm("\"Post\" value of the last pulse must be over 0 ms").ShowDialog();
            }
            else
            {
                setManualAcquisition();
            }
        }
        #endregion
    }
}
