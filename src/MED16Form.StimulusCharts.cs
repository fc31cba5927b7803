/*
 * Renders the two stimulus channels of a pulse protocol: each channel's amplitude array is drawn
 * through an OpenGL adapter on its own panel, and a GDI+ bitmap with the shared time axis, the
 * S1/S2 labels and the amplitude limit labels is placed in pictureBoxTimeLine. Limits are read
 * from text boxes through checkText; both channels share the time limits, and each channel has its
 * own amplitude limits. The auto-draw methods scan an amplitude array, write padded limits into
 * those boxes and then redraw. The unit-number setters refill a unit combo box and then run both
 * auto-draws. Clicking near an axis label shows the matching limit box, and pressing Return in a
 * time box hides it and redraws both channels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Builds a new bitmap from the picture box width and HeightPicture, draws the captions,
        /// ticks and limit labels, and only then assigns it to pictureBoxTimeLine. Both drawStimF1
        /// and drawStimF2 call it as their last drawing step. A zero width returns early because a
        /// Bitmap cannot be created with zero width.
        /// </summary>
        private void drawziku()
        {
            try
            {
                string stime;
                float x, y, x1, y1, x2, y2;
                float YohakuT = 5;
                int pictureHeight = (int)(HeightPicture);
                int Width1 = pictureBoxTimeLine.Width;
                // time1 is the upper and time2 the lower time limit; they are used only for the
                // tick labels at the end.
                float time1 = checkText(textBoxTimeLineXMax.Text);
                float time2 = checkText(textBoxTimeLineXMin.Text);
                if (Width1 == 0)
                    return;

                //画面を作成する
                Bitmap myCanvas = new Bitmap(Width1, pictureHeight);
                // The canvas and its Graphics are kept in the form fields scaleCanvasTime and
                // graphcs, so each call replaces them.
                if (scaleCanvasTime != null && scaleCanvasTime != pictureBoxTimeLine.Image)
                    scaleCanvasTime.Dispose();
                scaleCanvasTime = myCanvas;
                if (graphcs != null)
                    graphcs.Dispose();
                graphcs = Graphics.FromImage(myCanvas);

                //背景を白色にする
                Color backColor = Color.White;
                graphcs.Clear(backColor);

                //ペン作成
                Color blackpen = Color.Black;
                if (blackPen != null)
                    blackPen.Dispose();
                blackPen = new Pen(blackpen);

                //フォント作成
                if (font != null)
                    font.Dispose();
                font = new Font(fonttitle, 9);
                //文字列を描くときの書式を指定
                drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Near;
                drawFormat.LineAlignment = StringAlignment.Center;
                // These assignments override the two above, so the caption is centred both
                // horizontally and vertically on its point.
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Center;
                y = (float)(pictureHeight - YohakuTStim * 0.5 + tateidou + 10);
                // Centres the caption over the plotting width, which is Width1 minus a YohakuY
                // margin on each side, shifted by yokoidou; it sits below the bands, shifted by
                // tateidou.
                x = (float)(yokoidou + (Width1 - YohakuY * 2) * 0.5 + YohakuY);
                graphcs.DrawString("seconds", font, Brushes.Black,
                x, y, drawFormat);

                drawFormat.Alignment = StringAlignment.Near;
                drawFormat.LineAlignment = StringAlignment.Center;
                // YAVE is half a band height, so each channel label sits level with the middle of
                // its band; S2 is placed one HeightTimeLine lower than S1.
                double YAVE = HeightTimeLine * 0.5;
                graphcs.TranslateTransform(10, (float)(YohakuTStim + YAVE - 5));
                graphcs.DrawString("S1", font, Brushes.Black,
                0, 0, drawFormat);
                // The transform is reset after each label so that the next translation starts from
                // the origin instead of adding to the previous one.
                graphcs.ResetTransform();
                graphcs.TranslateTransform(10, (float)(YohakuTStim + HeightTimeLine + YAVE - 5));
                graphcs.DrawString("S2", font, Brushes.Black,
                0, 0, drawFormat);
                graphcs.ResetTransform();

                //横の線を描く
                int hEnd = 5;
                float dy = 0;

                x = YohakuY + yokoidou;
                y = YohakuTStim + tateidou;
                // x1 is the plotting width between the side margins and y1 the height between the
                // top and bottom margins; the ticks hang from y1 + y, the bottom of the plot.
                x1 = Width1 - YohakuY * 2;
                y1 = pictureHeight - YohakuTStim * 2;
                //横線作成
                font.Dispose();
                font = new Font(fontscale, 8);
                int hTurn = 6; //横幅
                hEnd = 5;
                // i1 runs from 0 to 5 inclusive, giving six ticks and five equal intervals; with
                // Width1 600 and YohakuY 50, x1 is 500 and the ticks fall every 100 px from x.
                for (int i1 = 0; i1 <= hEnd; i1++)
                {
                    graphcs.DrawLine(blackPen, x1 / 5 * i1 + x, y1 + y, x1 / 5 * i1 + x,
                        hTurn + y1 + y);//高くしない
                }

                //縦線+数字
                y = y + YohakuT; //数字の横線
                // y1 is the distance between the upper and lower amplitude ticks of one band,
                // which is the band height minus YohakuT at the top and at the bottom.
                y1 = HeightTimeLine - YohakuT * 2; //縦線の縦幅 
                y2 = y1;

                stime = null;
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                dy = hTurn;
                // Each amplitude tick runs hTurn px left of the axis to x2, and its label is
                // right-aligned (Far) at x2, so the text ends where the tick begins.
                x2 = x - dy; //数値の横の線の開始位置を決めるための用途
                graphcs.DrawLine(blackPen, x, y, x2, y);
                y2 = y2 + y;
                graphcs.DrawLine(blackPen, x, y2, x2, y2);
                // The label shows the box text exactly as typed, not the value that checkText
                // parses from it.
                stime = textBoxStimF1Ymax.Text;
                graphcs.DrawString(stime, font, Brushes.Black,
                x2, y, drawFormat);
                stime = textBoxStimF1Ymin.Text;
                graphcs.DrawString(stime, font, Brushes.Black,
                x2, y2, drawFormat);
                // Moves down one band to draw the S2 ticks and labels with the same spacing as S1.
                y = y + HeightTimeLine;
                y2 = y1;
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                graphcs.DrawLine(blackPen, x, y, x2, y);
                y2 = y2 + y;
                graphcs.DrawLine(blackPen, x, y2, x2, y2);
                stime = textBoxStimF2Ymax.Text;
                graphcs.DrawString(stime, font, Brushes.Black,
                x2, y, drawFormat);
                stime = textBoxStimF2Ymin.Text;
                graphcs.DrawString(stime, font, Brushes.Black,
                x2, y2, drawFormat);

                hEnd = 5;
                for (int i1 = 0; i1 <= hEnd; i1++)
                {
                    drawFormat.Alignment = StringAlignment.Center;
                    drawFormat.LineAlignment = StringAlignment.Near;
                    // Places the time labels dy (hTurn) px below the bottom margin, which is just
                    // under the tick marks; Near line alignment makes the text hang downward from
                    // that point.
                    y = pictureHeight - YohakuTStim + tateidou + dy + 1;
                    // Interpolates linearly between the limits; with a minimum of 0 and a maximum
                    // of 1 the labels read 0, 0.2, 0.4, 0.6, 0.8 and 1.
                    float time3 = (float)((time1 - time2) / 5 * i1 + time2);
                    stime = time3.ToString();
                    graphcs.DrawString(stime, font, Brushes.Black,
                    (x1 / 5) * i1 + x, y, drawFormat);
                }
                // The new bitmap becomes visible only here, so an exception earlier in the method
                // leaves the previous image on screen.
                Image oldImage = pictureBoxTimeLine.Image;
                pictureBoxTimeLine.Image = scaleCanvasTime;
                if (oldImage != null && oldImage != scaleCanvasTime)
                    oldImage.Dispose();
            }
            catch (Exception ex)
            {
                // Exceptions are written to the console and swallowed, so a drawing error never
                // reaches the caller.
                Console.WriteLine(ex);
            }
            // Keeps the form reachable until this point; the same call ends most handlers here.
            System.GC.KeepAlive(this);
        }

        //************************************
        //S1描写
        //************************************
        private unsafe void drawStimF1(PulseParameters Step)
        {
            // Draws channel S1 of Step on panelStimF1 and then redraws the axes; nothing at all is
            // drawn while Tatiagari is nonzero.
            if (Tatiagari == 0)
            {
                try
                {
                    float X = 5;
                    float Tw = WidthTimeLine;
                    IntPtr InvalidateRect = panelStimF1.Handle;
                    // Wraps the panel's device context in an adapter and stores it in
                    // GLAdapterStim. BeginRender must come before any gl call, and EndRender
                    // closes the frame after drawziku has run.
                    OpenGLSimpleAdapter GLAdapter = new OpenGLSimpleAdapter(Module1.GetDC((HWND__*)InvalidateRect.ToPointer()));
                    GLAdapterStim = GLAdapter;
                    GLAdapterStim.BeginRender();
                    // Maps x from 0 to WidthTimeLine and puts y 0 at the top and HeightTimeLine at
                    // the bottom, so vertical coordinates grow downward like the GDI+ axes.
                    Module1.glOrtho(0.0f, WidthTimeLine, HeightTimeLine, 0.0f, -1.0f, 1.0f);
                    Module1.glClearColor(1, 1, 1, 1);
                    Module1.glClear((uint)(16640u));
                    Module1.glColor3f(0, 0, 0);
                    Module1.glBegin((uint)9);
                    Module1.glColor3d(1, 1, 1);//色
                    // These four corners cover the whole view in white. The next primitive covers
                    // it with BackColorStim, leaving a 5 px strip at the top and at the bottom.
                    Module1.glVertex2d(0.0f, HeightTimeLine);//始点
                    Module1.glVertex2d(WidthTimeLine, HeightTimeLine);//終点
                    Module1.glVertex2d(WidthTimeLine, 0.0f);//始点
                    Module1.glVertex2d(0.0f, 0.0f);//始点
                    Module1.glEnd();
                    Module1.glLineWidth(1);
                    ///////////////
                    //背景開始
                    Module1.glBegin((uint)9);
                    // The Color bytes are divided by 255 to get the 0 to 1 range that the GL
                    // colour calls take.
                    Module1.glColor3d(((uint)BackColorStim.R / 255.0f), ((uint)BackColorStim.G / 255.0f), ((uint)BackColorStim.B / 255.0f));//色
                    Module1.glVertex2d(0.0f, 5.0f);//始点
                    double yoko1 = HeightTimeLine - 5.0f;
                    Module1.glVertex2d(0.0f, yoko1);//終点
                    double yoko = WidthTimeLine;
                    Module1.glVertex2d(yoko, yoko1);//始点
                    Module1.glVertex2d(yoko, 5.0f);//始点
                    Module1.glEnd();
                    // When S1ChAddNum is not positive, only the background is drawn, but the axes
                    // are still refreshed below.
                    if (Step.S1ChAddNum > 0)
                    {
                        float things = checkText(textBoxStimF1Ymin.Text);
                        float thingb = checkText(textBoxStimF1Ymax.Text);
                        float opre2;
                        opre2 = 0;
                        // kyori is the number of pixels per amplitude unit over the band minus its
                        // two 5 px margins; with HeightTimeLine 110 and limits -2 to 3, it is 100
                        // / 5 = 20. Equal limits make the float divisor zero, which gives infinity
                        // rather than an exception.
                        float kyori = (float)((HeightTimeLine - 10.0f) / (thingb - things));
                        // Multiplying the seconds in the time box by 20000 gives an index into
                        // PulseAmplitudeAry; a minimum of 0.1 gives index 2000.
                        int Leftchannel = (int)(checkText(textBoxTimeLineXMin.Text) * 20000.0f);
                        // The right index is the time span times 20000 plus the left index; limits
                        // of 0.1 and 0.6 give 10000 + 2000 = 12000.
                        int Rightchannel = (int)((checkText(textBoxTimeLineXMax.Text) - checkText(textBoxTimeLineXMin.Text)) * 20000.0f + (float)Leftchannel);
                        int ME = Rightchannel - Leftchannel;
                        // kyori2 is the pixel width of one sample; a width of 500 over ME 10000
                        // samples gives 0.05 px.
                        float kyori2 = (float)(Tw / (float)ME);
                        float oy = 0;
                        float oy2 = 0;
                        float oyy = 0;
                        // oy1 is the y position of amplitude zero, so y = oy1 - amplitude * kyori.
                        // With thingb 3, kyori 20 and X 5, oy1 is 65: amplitude 3 maps to 5, the
                        // top margin, and -2 maps to 105, which is 110 minus the bottom margin.
                        float oy1 = ((kyori * (thingb)) + X);
                        oy = 0;

                        int[] prepost;
                        prepost = new int[2];
                        // prepost is the sample range of the selected unit. The selected tab
                        // decides which step and unit combo pair is used. If the step combo does
                        // not read "S1", the range is -1..-1, so nothing is highlighted. Unit text
                        // that is not a number makes int.Parse throw, and the catch below logs it
                        // and skips the rest of the drawing.
                        if (tabStim.SelectedIndex == 0)
                        {
                            if ((comboStep1F.Text).Equals("S1"))
                            {
                                prepost = (getprepostF1(Step, int.Parse(comboBoxUnit.Text)));
                            }
                            else
                            {
                                prepost[0] = -1;
                                prepost[1] = -1;
                            }
                        }
                        else if (tabStim.SelectedIndex == 1)
                        {
                            if ((comboStep2F.Text).Equals("S1"))
                            {
                                prepost = (getprepostF1(Step, int.Parse(comboBoxUnit2.Text)));
                            }
                            else
                            {
                                prepost[0] = -1;
                                prepost[1] = -1;
                            }
                        }
                        else
                        {
                            if ((comboMNL.Text).Equals("S1"))
                            {
                                prepost = (getprepostF1(Step, int.Parse(comboBoxUnitM.Text)));
                            }
                            else
                            {
                                prepost[0] = -1;
                                prepost[1] = -1;
                            }
                        }
                        // Starting one past Leftchannel keeps i - 1 valid. The loop stops at
                        // Rightchannel or at the end of the array, whichever comes first. Each
                        // pass draws the piece from sample i - 1 to sample i.
                        for (int i = (int)Leftchannel + 1; i < (int)Rightchannel && Step.PulseAmplitudeAry.Length > i; i++)
                        {
                            // Uses the highlight colour for samples in the half-open range pre < i
                            // <= post, and the line colour elsewhere.
                            if (prepost[0] < i && i <= prepost[1])
                            {
                                Module1.glColor3f(((uint)HighLightColorStim.R / 255.0f), ((uint)HighLightColorStim.G / 255.0f), ((uint)HighLightColorStim.B / 255.0f));
                            }
                            else
                            {
                                Module1.glColor3f(((uint)LineColorStim.R / 255.0f), ((uint)LineColorStim.G / 255.0f), ((uint)LineColorStim.B / 255.0f));
                            }
                            // x positions count from the start of the loop, so sample Leftchannel
                            // sits at x 0 and each pass moves kyori2 px to the right.
                            opre2 = oy;
                            float[] S1 = Step.PulseAmplitudeAry;
                            float stim1 = S1[i - 1];
                            oyy = (float)(oy1 - stim1 * kyori);//始点
                            oy = oy + kyori2; //終点
                            float stim2 = S1[i];
                            oy2 = (float)(oy1 - stim2 * kyori);
                            // When the amplitude changes, the old level is drawn across the step
                            // and a vertical joins it to the new level at the new x, which gives
                            // square pulse edges. Otherwise a single segment is drawn. The band's
                            // margins, HeightTimeLine - X and X, are passed along to Line2DStim.
                            if (stim1 != stim2)
                            {
                                float dy2_;
                                dy2_ = HeightTimeLine - X;
                                Line2DStim(opre2, (float)oyy, oy, (float)oyy, dy2_, X);
                                Line2DStim(oy, (float)oy2, oy, (float)oyy, dy2_, X);
                            }
                            else
                            {
                                Line2DStim(opre2, (float)oyy, oy, (float)oy2, HeightTimeLine - X, X);
                            }
                        }
                    }
                    // The GDI+ axes are redrawn before the GL frame is closed, so both parts
                    // reflect the current limits.
                    drawziku();
                    GLAdapterStim.EndRender();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            System.GC.KeepAlive(this);
        }
        //************************************
        //S2描写
        //************************************
        private unsafe void drawStimF2(PulseParameters Step)
        {
            // Does the same as drawStimF1 for channel S2. It draws on panelStimF2 through
            // GLAdapterStim2, uses the S2 limit boxes, gates on S2ChAddNum, reads
            // PulseAmplitudeAryS2 and highlights through getprepostF2 when the step combo reads
            // "S2".
            if (Tatiagari == 0)
            {
                try
                {
                    float X = 5;
                    float Tw = WidthTimeLine;
                    IntPtr InvalidateRect = panelStimF2.Handle;
                    OpenGLSimpleAdapter GLAdapter = new OpenGLSimpleAdapter(Module1.GetDC((HWND__*)InvalidateRect.ToPointer()));
                    GLAdapterStim2 = GLAdapter;
                    GLAdapterStim2.BeginRender();
                    Module1.glOrtho(0.0f, WidthTimeLine, HeightTimeLine, 0.0f, -1.0f, 1.0f);//描写初期化
                    Module1.glClearColor(1, 1, 1, 1);//クリアの色を白に
                    Module1.glClear((uint)(16640u));//消去
                    Module1.glColor3f(0, 0, 0);//色を黒に
                    Module1.glBegin((uint)9);
                    Module1.glColor3d(1, 1, 1);//色
                    Module1.glVertex2d(0.0f, HeightTimeLine);//始点
                    Module1.glVertex2d(WidthTimeLine, HeightTimeLine);//終点
                    Module1.glVertex2d(WidthTimeLine, 0.0f);//始点
                    Module1.glVertex2d(0.0f, 0.0f);//始点
                    Module1.glEnd();
                    Module1.glLineWidth(1);
                    ///////////////
                    //背景開始
                    Module1.glBegin((uint)9);
                    Module1.glColor3d(((uint)BackColorStim.R / 255.0f), ((uint)BackColorStim.G / 255.0f), ((uint)BackColorStim.B / 255.0f));//色
                    Module1.glVertex2d(0.0f, 5.0f);//始点
                    double yoko1 = HeightTimeLine - 5.0f;
                    Module1.glVertex2d(0.0f, yoko1);//終点
                    double yoko = WidthTimeLine;
                    Module1.glVertex2d(yoko, yoko1);//始点
                    Module1.glVertex2d(yoko, 5.0f);//始点
                    Module1.glEnd();
                    //背景終了
                    ///////////////

                    if (Step.S2ChAddNum > 0)
                    {
                        float things = checkText(textBoxStimF2Ymin.Text);
                        float thingb = checkText(textBoxStimF2Ymax.Text);
                        float opre2;
                        opre2 = 0;
                        float kyori = (float)((HeightTimeLine - 10.0f) / (thingb - things));//kyoriはgy軸

                        int Leftchannel = (int)(checkText(textBoxTimeLineXMin.Text) * 20000.0f);
                        int Rightchannel = (int)((checkText(textBoxTimeLineXMax.Text) - checkText(textBoxTimeLineXMin.Text)) * 20000.0f + (float)Leftchannel);
                        int ME = Rightchannel - Leftchannel;
                        float kyori2 = (float)(Tw / (float)ME);
                        float oy = 0;
                        float oy2 = 0;
                        float oyy = 0;
                        float oy1 = ((kyori * (thingb)) + X);
                        oy = 0;

                        int[] prepost;
                        prepost = new int[2];
                        if (tabStim.SelectedIndex == 0)
                        {
                            if ((comboStep1F.Text).Equals("S2"))
                            {
                                prepost = (getprepostF2(Step, int.Parse(comboBoxUnit.Text)));
                            }
                            else
                            {
                                prepost[0] = -1;
                                prepost[1] = -1;
                            }
                        }
                        else if (tabStim.SelectedIndex == 1)
                        {
                            if ((comboStep2F.Text).Equals("S2"))
                            {
                                prepost = (getprepostF2(Step, int.Parse(comboBoxUnit2.Text)));
                            }
                            else
                            {
                                prepost[0] = -1;
                                prepost[1] = -1;
                            }
                        }
                        else
                        {
                            if ((comboMNL.Text).Equals("S2"))
                            {
                                prepost = (getprepostF2(Step, int.Parse(comboBoxUnitM.Text)));
                            }
                            else
                            {
                                prepost[0] = -1;
                                prepost[1] = -1;
                            }
                        }
                        // The bound is the S2 array length, so S2 can be shorter or longer than S1
                        // without the two loops affecting each other.
                        for (int i = (int)Leftchannel + 1; i < (int)Rightchannel && Step.PulseAmplitudeAryS2.Length > i; i++)
                        {
                            if (prepost[0] < i && i <= prepost[1])
                            {
                                Module1.glColor3f(((uint)HighLightColorStim.R / 255.0f), ((uint)HighLightColorStim.G / 255.0f), ((uint)HighLightColorStim.B / 255.0f));
                            }
                            else
                            {
                                Module1.glColor3f(((uint)LineColorStim.R / 255.0f), ((uint)LineColorStim.G / 255.0f), ((uint)LineColorStim.B / 255.0f));
                            }
                            opre2 = oy;
                            // The local is named S1 but holds the S2 amplitudes.
                            float[] S1 = Step.PulseAmplitudeAryS2;
                            float stim1 = S1[i - 1];
                            oyy = (float)(oy1 - stim1 * kyori);//始点
                            oy = oy + kyori2; //終点
                            float stim2 = S1[i];
                            oy2 = (float)(oy1 - stim2 * kyori);
                            if (stim1 != stim2)
                            {
                                float dy2_;
                                dy2_ = HeightTimeLine - X;
                                Line2DStim(opre2, (float)oyy, oy, (float)oyy, dy2_, X);
                                Line2DStim(oy, (float)oy2, oy, (float)oyy, dy2_, X);
                            }
                            else
                            {
                                Line2DStim(opre2, (float)oyy, oy, (float)oy2, HeightTimeLine - X, X);
                            }
                        }
                    }
                    drawziku();
                    GLAdapterStim2.EndRender();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            System.GC.KeepAlive(this);
        }
        private void comboBoxTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Any text that Int32.Parse rejects, including empty text, is replaced by "0"; the
                // parsed value is not kept. Writing Text raises this handler again, but "0"
                // parses, so there is only one extra call.
                int i = Int32.Parse(((ComboBox)sender).Text);
            }
            catch (Exception)
            {
                ((ComboBox)sender).Text = "0";
            }
            System.GC.KeepAlive(this);
        }
        private void comboBoxTimeSec_TextChanged(object sender, EventArgs e)
        {
        }
        //成功したら、１を失敗したら０を返す
        private byte CheckTimeSec()
        {
            //数値のみに制御
            try
            {
                //小数点を１ケタに強制変更
                float tempsec = (float)Math.Round(float.Parse(comboBoxSec.Text), 1);
                // Rounds the box value to one decimal and writes it back, so 2.36 becomes "2.4".
                // Empty or non-numeric text makes float.Parse throw, and the method returns 0 with
                // the box unchanged; otherwise it returns 1.
                float temp = tempsec;
                comboBoxSec.Text = temp.ToString();
            }
            catch (Exception)
            {
                return 0;
            }
            System.GC.KeepAlive(this);
            return 1;
        }
        /// <summary>
        /// Scans the S1 amplitudes from index 0 up to the smaller of getTimeLineXMax and
        /// getTimeLineXMaxF1. It writes the extremes, padded by 1, into the S1 limit boxes and then
        /// draws getNowStep() rather than the step it scanned. Any exception is swallowed silently.
        /// </summary>
        private void autoStimF1Draw(PulseParameters step)
        {
            try
            {
                float num, amax, amin;
                int i_end = getTimeLineXMax(step);
                // Both extremes start at 0, so the computed range always includes zero; an
                // all-positive pulse still gets a minimum of -1.00.
                amax = 0;
                amin = 0;
                for (int k1 = 0; (k1 < i_end) && (k1 < getTimeLineXMaxF1(step)); k1++)
                {

                    num = step.PulseAmplitudeAry[k1];
                    if (num > amax)
                        amax = num;
                    if (num < amin)
                        amin = num;
                }


                // Pads the range by one unit on each side; values from 0 to 2.5 give limits "3.50"
                // and "-1.00".
                float amaxz = (float)(amax + 1);
                textBoxStimF1Ymax.Text = (amaxz).ToString("0.00");
                float aminz = (float)(amin - 1);
                textBoxStimF1Ymin.Text = (aminz).ToString("0.00");

                //グラフ描写開始。
                PulseParameters step_ = getNowStep();
                // drawStimF1 reads the limit boxes just written through checkText, so the new
                // limits take effect in this draw.
                drawStimF1(step_);

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Does the same as autoStimF1Draw for S2, scanning PulseAmplitudeAryS2 up to the smaller
        /// of getTimeLineXMax and getTimeLineXMaxF2 and filling the S2 limit boxes.
        /// </summary>
        private void autoStimF2Draw(PulseParameters step)
        {
            try
            {
                float num, amax, amin;
                int i_end = getTimeLineXMax(step);
                amax = 0;
                amin = 0;
                for (int k1 = 0; (k1 < i_end) && (k1 < getTimeLineXMaxF2(step)); k1++)
                {

                    num = step.PulseAmplitudeAryS2[k1];
                    if (num > amax)
                        amax = num;
                    if (num < amin)
                        amin = num;
                }


                float amaxz = (float)(amax + 1);
                textBoxStimF2Ymax.Text = (amaxz).ToString("0.00");
                float aminz = (float)(amin - 1);
                textBoxStimF2Ymin.Text = (aminz).ToString("0.00");

                //グラフ描写開始。
                PulseParameters step_ = getNowStep();
                drawStimF2(step_);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Treats e as MouseEventArgs and first hides both time boxes. It then shows each limit box
        /// whose hit zone contains the click; zones are about 50 px wide and 21 px tall next to the
        /// labels drawn by drawziku. This handler never hides the amplitude boxes.
        /// </summary>
        private void pictureBoxTimeLine_Click(object sender, EventArgs e)
        {
            int clickX = ((MouseEventArgs)e).X;
            float x7, x8;
            int clickY = ((MouseEventArgs)e).Y;
            textBoxTimeLineXMax.Visible = false;
            textBoxTimeLineXMin.Visible = false;
            x7 = clickX;
            // The minimum-time zone spans from 30 px left to 20 px right of the first tick at
            // YohakuY + yokoidou, where that label is centred.
            double a1 = YohakuY - 25.0f - 5.0f + yokoidou;
            double a7 = a1 + 50.0f;
            double tmpDouble1;
            double tmpDouble3;
            double tmpDouble5;
            double tmpDouble6;
            if (x7 > a1 && x7 < a7)
            {
                // Both bands are taken as twice the S1 panel height, so the time-label zone runs
                // from 5 to 26 px below the bottom of the second band.
                tmpDouble1 = (float)(panelStimF1.Height * 2);
                tmpDouble6 = (((YohakuTStim + tmpDouble1) + tateidou) + 5.0f);
                if (clickY > (int)tmpDouble6 && clickY < (int)(YohakuTStim + tmpDouble1 + tateidou + 21.0f + 5.0f))
                    textBoxTimeLineXMin.Visible = true;
            }
            x8 = panelStimF1.Width;
            // The maximum-time zone starts 40 px left of YohakuY plus the panel width and is 50 px
            // wide; with YohakuY 50, a width of 500 and yokoidou 0 it spans 510 to 560.
            if (x7 > (YohakuY + x8 - 50.0f + 10.0f + yokoidou))
            {
                if (x7 < (YohakuY + x8 - 50.0f + 10.0f + yokoidou + 50.0f))
                {
                    tmpDouble1 = (float)(panelStimF1.Height * 2);
                    tmpDouble6 = (((YohakuTStim + tmpDouble1) + tateidou) + 5.0f);
                    if (clickY > (int)tmpDouble6 && clickY < (int)(YohakuTStim + tmpDouble1 + tateidou + 21.0f + 5.0f))
                        textBoxTimeLineXMax.Visible = true;
                }
            }
            x8 = panelStimF1.Width;
            if (x7 > (YohakuY + x8 - 50.0f + 10.0f) + yokoidou)
            {
                if (x7 < (YohakuY + x8 - 50f + 10.0f + yokoidou + 50.0f))
                {
                    tmpDouble1 = (float)(panelStimF1.Height * 2);
                    tmpDouble6 = (((YohakuTStim + tmpDouble1) + tateidou) + 5.0f);
                    if (clickY > (int)tmpDouble6 && clickY < (int)(((YohakuTStim + tmpDouble1) + tateidou) + 21.0f + 5.0f))
                        textBoxTimeLineXMax.Visible = true;
                }
            }
            x8 = YohakuY;
            // The amplitude label column runs from 55 to 5 px left of the axis at YohakuY +
            // yokoidou, where the right-aligned labels end.
            if (x7 > x8 - 50.0f - 5.0f + yokoidou && x7 < x8 - 5.0f + yokoidou)
            {
                tmpDouble5 = tateidou;
                tmpDouble3 = YohakuTStim;
                // The S1 maximum zone is the first 21 px below the top of the S1 band.
                tmpDouble6 = tmpDouble5 + tmpDouble3;
                double tmpDouble2 = tmpDouble5 + tmpDouble3 + 21.0f;
                if (clickY > (int)tmpDouble6 && clickY < (int)tmpDouble2)
                    textBoxStimF1Ymax.Visible = true;
            }
            x8 = YohakuY;
            if (x7 > x8 - 50.0f - 5.0f + yokoidou && x7 < x8 - 5.0f + yokoidou)
            {
                // The S1 minimum zone is the last 21 px above the bottom of the S1 band.
                tmpDouble3 = (YohakuTStim + panelStimF1.Height) + tateidou - 21.0f;
                tmpDouble5 = (YohakuTStim + panelStimF1.Height) + tateidou;
                if (clickY > (int)tmpDouble3 && clickY < (int)tmpDouble5)
                    textBoxStimF1Ymin.Visible = true;
            }
            x8 = YohakuY;
            if (x7 > x8 - 50.0f - 5.0f + yokoidou && x7 < x8 - 5.0f + yokoidou)
            {
                // The S2 maximum zone is the first 21 px below the same boundary, which is the top
                // of the S2 band.
                tmpDouble5 = (YohakuTStim + panelStimF1.Height) + tateidou;
                tmpDouble3 = (YohakuTStim + panelStimF1.Height) + tateidou + 21.0f;
                if (clickY > (int)tmpDouble5 && clickY < (int)tmpDouble3)
                    textBoxStimF2Ymax.Visible = true;
            }
            x8 = YohakuY;
            if (x7 > x8 - 50.0f - 5.0f + yokoidou && x7 < x8 - 5.0f + yokoidou)
            {
                // The S2 minimum zone is the last 21 px above the bottom of the second band.
                tmpDouble3 = (YohakuTStim + panelStimF1.Height * 2) + tateidou - 21.0f;
                tmpDouble5 = (float)(panelStimF1.Height * 2);
                if (clickY > (int)tmpDouble3 && clickY < (int)((YohakuTStim + tmpDouble5) + tateidou))
                    textBoxStimF2Ymin.Visible = true;
            }
            System.GC.KeepAlive(this);
        }
        private void textBoxTimeLineXMin_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Return is handled: the box is hidden and both channels are redrawn, and they
            // re-read the time limits from the box text. While Tatiagari is nonzero the box stays
            // visible and nothing is redrawn.
            if ((e).KeyCode == Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    textBoxTimeLineXMin.Visible = false;
                    drawStimF1(getNowStep());
                    drawStimF2(getNowStep());
                }
            }
        }
        private void textBoxTimeLineXMax_DoubleClick(object sender, EventArgs e)
        {
            bool yes1 = true;
            // Hides the box without redrawing, so any edited text takes effect only at the next
            // draw.
            if (textBoxTimeLineXMax.Visible == yes1)
            {
                textBoxTimeLineXMax.Visible = false;
            }
            System.GC.KeepAlive(this);
        }
        private void textBoxTimeLineXMax_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Applies the maximum time the same way as the minimum: Return hides the box and
            // redraws both channels.
            if ((e).KeyCode == Keys.Return)
            {
                if (Tatiagari == 0)
                {
                    textBoxTimeLineXMax.Visible = false;
                    drawStimF1(getNowStep());
                    drawStimF2(getNowStep());
                }
            }
        }
        private void textBoxTimeLineXMin_DoubleClick(object sender, EventArgs e)
        {
            bool yes2 = true;
            // Hides the box without redrawing, just as the maximum box does.
            if (textBoxTimeLineXMin.Visible == yes2)
            {
                textBoxTimeLineXMin.Visible = false;
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Fills comboBoxUnit2 with "1" to NoiseStepCnt and selects the last entry; a count of 3
        /// gives items 1, 2, 3 with "3" selected. A count of 0 gives a single "0". A negative count
        /// makes the array allocation throw before the combo is touched. Both auto-draws then run,
        /// and they use this unit when the tab at index 1 is selected.
        /// </summary>
        private void Step2SetUnitNumber(int NoiseStepCnt, int Rengokai)
        {
            int i;
            string[] NoiseStepNum = new string[NoiseStepCnt];
            for (i = 1; i <= NoiseStepCnt; i++)
            {
                int f1 = i;
                NoiseStepNum[i - 1] = (f1).ToString();
            }
            if (NoiseStepCnt > 0)
            {
                comboBoxUnit2.Items.Clear();
                comboBoxUnit2.Items.AddRange(NoiseStepNum);
                comboBoxUnit2.Text = NoiseStepNum[NoiseStepNum.Length - 1];
            }
            else
            {
                string[] ns = new string[1];
                ns[0] = "0";
                comboBoxUnit2.Items.Clear();
                comboBoxUnit2.Items.AddRange(ns);
                comboBoxUnit2.Text = "0";
            }
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());
        }

        /// <summary>
        /// Fills comboBoxUnit in the same way; it is the unit source when the tab at index 0 is
        /// selected.
        /// </summary>
        private void Step1SetUnitNumber(int NoiseStepCnt, int Rengokai)
        {
            int i;
            string[] NoiseStepNum = new string[NoiseStepCnt];
            for (i = 1; i <= NoiseStepCnt; i++)
            {
                int f1 = i;
                NoiseStepNum[i - 1] = (f1).ToString();
            }
            if (NoiseStepCnt > 0)
            {
                comboBoxUnit.Items.Clear();
                comboBoxUnit.Items.AddRange(NoiseStepNum);
                comboBoxUnit.Text = NoiseStepNum[NoiseStepNum.Length - 1];
            }
            else
            {
                string[] ns = new string[1];
                ns[0] = "0";
                comboBoxUnit.Items.Clear();
                comboBoxUnit.Items.AddRange(ns);
                comboBoxUnit.Text = "0";
            }
            // Both channels are refreshed because the selected unit can be highlighted on either
            // one, depending on comboStep1F.
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());
        }

        /// <summary>
        /// Fills comboBoxUnitM in the same way; it is the unit source when any tab other than
        /// indexes 0 and 1 is selected, with comboMNL choosing the channel.
        /// </summary>
        private void MNLSetUnitNumber(int NoiseStepCnt, int Rengokai)
        {
            int i;
            string[] NoiseStepNum = new string[NoiseStepCnt];
            for (i = 1; i <= NoiseStepCnt; i++)
            {
                int f1 = i;
                NoiseStepNum[i - 1] = (f1).ToString();
            }
            if (NoiseStepCnt > 0)
            {
                comboBoxUnitM.Items.Clear();
                comboBoxUnitM.Items.AddRange(NoiseStepNum);
                comboBoxUnitM.Text = NoiseStepNum[NoiseStepNum.Length - 1];
            }
            else
            {
                string[] ns = new string[1];
                ns[0] = "0";
                comboBoxUnitM.Items.Clear();
                comboBoxUnitM.Items.AddRange(ns);
                comboBoxUnitM.Text = "0";
            }
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());
        }
    }
}
