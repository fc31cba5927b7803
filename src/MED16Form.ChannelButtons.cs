/*
 * Implements the channel-button grids and the stimulus timeline display of a 16-channel form, plus
 * a menu action that copies a panel's on-screen pixels to the clipboard. SetButtonGroup fills four
 * 16-slot button arrays and must run before any other method here indexes them. Replay buttons
 * toggle between BackColor1 and Gray, ChSelector and GetSelectCh convert between those colours and
 * 0/1 byte arrays, and the Step1, Step2 and manual groups behave like radio buttons whose red
 * button is mirrored into the S1Ch or S2Ch field of Step1PP, Step2PP or StepMPP. drawStimF1 and
 * drawStimF2 draw a step's amplitude arrays with OpenGL into their panels and then call drawziku,
 * which rebuilds the axis bitmap shown in pictureBoxTimeLine. autoStimF1Draw derives the S1
 * vertical limits from the data and then redraws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Security.Cryptography;

using BYTE = System.Byte;
using WORD = System.UInt16;
using WPARAM = System.UInt32;
using LONG = System.Int64;
using LRESULT = System.Int64;
using DWORD = System.UInt32;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Captures the pixels currently shown in panelRawDataDodai by blitting from the panel's
        /// window device context into a bitmap of the same size, rather than asking the panel to
        /// paint itself.
        /// </summary>
        private unsafe void toolStripMenuItemCopyImage16_Click(object sender, EventArgs e)
        {
            IntPtr handle = panelRawDataDodai.Handle;
            var hwnd = new IntPtr(handle.ToInt32());
            // The device context obtained here must be handed back to ReleaseDC with the same
            // window pointer, which happens only after the copy into the bitmap has finished.
            var hdc = Module1.GetDC((WindowHandle*)hwnd.ToPointer());
            var bmp = new Bitmap(panelRawDataDodai.Width, panelRawDataDodai.Height);
            var gg = Graphics.FromImage(bmp);
            // While the HDC is held, the Graphics object must not be used for drawing, so the blit
            // runs before ReleaseHdc and ReleaseHdc runs before Dispose.
            var hdcDest = gg.GetHdc();
            var d = (HDC__*)hdcDest.ToInt32();
            int x, y, width, height, dwRop;
            x = y = 0;
            width = panelRawDataDodai.Width;
            height = panelRawDataDodai.Height;
            // The raster-operation code is written as an int with unchecked and reinterpreted as
            // uint for the BitBlt call.
            dwRop = unchecked((int)0x00CC0020);
            // Source and destination both start at 0,0 with the panel's width and height, so the
            // bitmap holds the panel one pixel to one pixel.
            Module1.BitBlt(d, x, y, width, height, hdc, 0, 0, (uint)dwRop);
            var t = new IntPtr((void*)d);
            gg.ReleaseHdc(t);
            gg.Dispose();
            Module1.ReleaseDC((WindowHandle*)hwnd.ToPointer(), hdc);
            // The bitmap is placed on the clipboard as an object.
            Clipboard.SetDataObject(bmp);
            // Keeps the form reachable until the unmanaged calls that used its panel's handle have
            // returned.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Toggles a replay channel between BackColor1, meaning selected, and Gray, meaning
        /// deselected; a button with any other colour is left as it is.
        /// </summary>
        private void buttonChrep_Click(object sender, EventArgs e)
        {
            if (((Button)sender).BackColor == BackColor1)
            {
                ((Button)sender).BackColor = Color.Gray;
            }
            else
            {
                if (((Button)sender).BackColor == Color.Gray)
                {
                    ((Button)sender).BackColor = BackColor1;
                }
            }
        }
        /// <summary>
        /// Stores the reference to ACary1 in ACaryrep and recolours the 16 replay buttons from it,
        /// so the array needs at least 16 entries and SetButtonGroup must already have run.
        /// </summary>
        public void ChSelector(byte[] ACary1)
        {
            ACaryrep = ACary1;
            for (var ii = 0; ii < 16; ii++)
            {
                // A 0 entry always forces the channel to Gray, whatever its previous colour.
                if (ACaryrep[ii] == 0)
                {
                    buttonsrep[ii].BackColor = Color.Gray;
                }
                // A nonzero entry does not re-enable a Gray button, so a channel the user has
                // deselected stays deselected; with ACary1[5] = 1 and button 6 already Gray,
                // button 6 remains Gray.
                if (buttonsrep[ii].BackColor != Color.Gray)
                {
                    buttonsrep[ii].BackColor = BackColor1;

                }
            }
        }
        /// <summary>
        /// Writes the replay selection into ACSelectaryrep as 1 for a button coloured BackColor1
        /// and 0 for any other colour, including Gray.
        /// </summary>
        public void GetSelectCh()
        {
            int ii;
            // Clearing first ensures that a 1 left over from an earlier call cannot survive for a
            // channel that has since been deselected.
            for (ii = 0; ii < 16; ii++)
            {
                ACSelectaryrep[ii] = 0;
            }
            for (ii = 0; ii < 16; ii++)
            {
                if (buttonsrep[ii].BackColor == BackColor1)
                {
                    ACSelectaryrep[ii] = 1;
                }
            }
        }

        /// <summary>
        /// Index i of each array holds the button for channel i+1. The arrays must already be
        /// allocated with at least 16 slots. Only the three step groups are reset to the unselected
        /// colour; the replay buttons keep whatever colours they have.
        /// </summary>
        public void SetButtonGroup()
        {
            buttonsrep[0] = buttonCh1rep;
            buttonsrep[1] = buttonCh2rep;
            buttonsrep[2] = buttonCh3rep;
            buttonsrep[3] = buttonCh4rep;
            buttonsrep[4] = buttonCh5rep;
            buttonsrep[5] = buttonCh6rep;
            buttonsrep[6] = buttonCh7rep;
            buttonsrep[7] = buttonCh8rep;
            buttonsrep[8] = buttonCh9rep;
            buttonsrep[9] = buttonCh10rep;
            buttonsrep[10] = buttonCh11rep;
            buttonsrep[11] = buttonCh12rep;
            buttonsrep[12] = buttonCh13rep;
            buttonsrep[13] = buttonCh14rep;
            buttonsrep[14] = buttonCh15rep;
            buttonsrep[15] = buttonCh16rep;

            //Step1用
            buttonsstep1[0] = buttonCh1step1; buttonsstep1[1] = buttonCh2step1;
            buttonsstep1[2] = buttonCh3step1; buttonsstep1[3] = buttonCh4step1;
            buttonsstep1[4] = buttonCh5step1; buttonsstep1[5] = buttonCh6step1;
            buttonsstep1[6] = buttonCh7step1; buttonsstep1[7] = buttonCh8step1;
            buttonsstep1[8] = buttonCh9step1; buttonsstep1[9] = buttonCh10step1;
            buttonsstep1[10] = buttonCh11step1; buttonsstep1[11] = buttonCh12step1;
            buttonsstep1[12] = buttonCh13step1; buttonsstep1[13] = buttonCh14step1;
            buttonsstep1[14] = buttonCh15step1; buttonsstep1[15] = buttonCh16step1;

            //Step2用
            buttonsstep2[0] = buttonCh1step2; buttonsstep2[1] = buttonCh2step2;
            buttonsstep2[2] = buttonCh3step2; buttonsstep2[3] = buttonCh4step2;
            buttonsstep2[4] = buttonCh5step2; buttonsstep2[5] = buttonCh6step2;
            buttonsstep2[6] = buttonCh7step2; buttonsstep2[7] = buttonCh8step2;
            buttonsstep2[8] = buttonCh9step2; buttonsstep2[9] = buttonCh10step2;
            buttonsstep2[10] = buttonCh11step2; buttonsstep2[11] = buttonCh12step2;
            buttonsstep2[12] = buttonCh13step2; buttonsstep2[13] = buttonCh14step2;
            buttonsstep2[14] = buttonCh15step2; buttonsstep2[15] = buttonCh16step2;
            //MNL用
            buttonsstepMNL[0] = buttonCh1stepMNL; buttonsstepMNL[1] = buttonCh2stepMNL;
            buttonsstepMNL[2] = buttonCh3stepMNL; buttonsstepMNL[3] = buttonCh4stepMNL;
            buttonsstepMNL[4] = buttonCh5stepMNL; buttonsstepMNL[5] = buttonCh6stepMNL;
            buttonsstepMNL[6] = buttonCh7stepMNL; buttonsstepMNL[7] = buttonCh8stepMNL;
            buttonsstepMNL[8] = buttonCh9stepMNL; buttonsstepMNL[9] = buttonCh10stepMNL;
            buttonsstepMNL[10] = buttonCh11stepMNL; buttonsstepMNL[11] = buttonCh12stepMNL;
            buttonsstepMNL[12] = buttonCh13stepMNL; buttonsstepMNL[13] = buttonCh14stepMNL;
            buttonsstepMNL[14] = buttonCh15stepMNL; buttonsstepMNL[15] = buttonCh16stepMNL;

            // After this reset no step button is red, so the red marking from an earlier selection
            // disappears until a click or a colorStim call sets it again.
            for (int i = 0; i < 16; i++)
            {
                buttonsstep1[i].BackColor = BackColor1;
            }

            for (int i = 0; i < 16; i++)
            {
                buttonsstep2[i].BackColor = BackColor1;
            }

            for (int i = 0; i < 16; i++)
            {
                buttonsstepMNL[i].BackColor = BackColor1;
            }

        }

        /// <summary>
        /// Acts as a radio group: clicking the red button clears the whole group, and clicking any
        /// other button clears the group and marks the clicked one red. Independently of the
        /// colour, the channel number is toggled in Step1PP.S1Ch or S2Ch, so the two stay in step
        /// only while the red button matches the stored channel for the current combo choice.
        /// </summary>
        private void buttonChstep1_Click(object sender, EventArgs e)
        {
            int ch;

            if (((Button)sender).BackColor == Color.Red)
            {
                for (var i = 0; i < 16; i++)
                {
                    buttonsstep1[i].BackColor = BackColor1;
                }
            }
            else
            {
                for (var i = 0; i < 16; i++)
                {
                    buttonsstep1[i].BackColor = BackColor1;
                }

                ((Button)sender).BackColor = Color.Red;
            }

            // The channel comes from the button's text, not its array slot: text "5" gives channel
            // 4. Non-numeric text makes int.Parse throw, and nothing here catches it.
            ch = int.Parse(((Button)sender).Text) - 1;
            // Any combo text other than exactly "S1" updates the S2 channel.
            if (comboStep1F.Text.Equals("S1"))
            {

                // Clicking the already stored channel stores -1, meaning no channel; with S1Ch =
                // 4, clicking "5" again sets it to -1, and clicking "6" instead sets it to 5.
                if (ch == Step1PP.S1Ch)
                {
                    Step1PP.S1Ch = -1;
                }
                else
                {
                    Step1PP.S1Ch = ch;

                }
            }
            else
            {
                if (ch == Step1PP.S2Ch)
                {
                    Step1PP.S2Ch = -1;
                }
                else
                {
                    Step1PP.S2Ch = ch;
                }
            }

        }

        /// <summary>
        /// Repaints the Step1 group so that only the button whose text minus one equals ch is red;
        /// ch = -1 matches no button, which leaves all of them at BackColor1.
        /// </summary>
        private void colorStimChStep1(int ch)
        {
            for (var i = 0; i < 16; i++)
            {
                buttonsstep1[i].BackColor = BackColor1;
            }

            for (var i = 0; i < 16; i++)
            {
                if (int.Parse(buttonsstep1[i].Text) - 1 == ch)
                {
                    buttonsstep1[i].BackColor = Color.Red;

                }

            }
        }

        /// <summary>
        /// Same radio-group and toggle logic as the Step1 handler, applied to buttonsstep2,
        /// comboStep2F and Step2PP.
        /// </summary>
        private void buttonChstep2_Click(object sender, EventArgs e)
        {
            int ch;

            if (((Button)sender).BackColor == Color.Red)
            {
                for (var i = 0; i < 16; i++)
                {
                    buttonsstep2[i].BackColor = BackColor1;
                }
            }
            else
            {
                for (var i = 0; i < 16; i++)
                {
                    buttonsstep2[i].BackColor = BackColor1;
                }

                ((Button)sender).BackColor = Color.Red;
            }

            ch = int.Parse(((Button)sender).Text) - 1;
            if (comboStep2F.Text.Equals("S1"))
            {

                if (ch == Step2PP.S1Ch)
                {
                    Step2PP.S1Ch = -1;
                }
                else
                {
                    Step2PP.S1Ch = ch;

                }
            }
            else
            {
                if (ch == Step2PP.S2Ch)
                {
                    Step2PP.S2Ch = -1;
                }
                else
                {
                    Step2PP.S2Ch = ch;
                }
            }

        }

        /// <summary>
        /// Step2 counterpart of colorStimChStep1, matching buttons by their text.
        /// </summary>
        private void colorStimChStep2(int ch)
        {
            for (var i = 0; i < 16; i++)
            {
                buttonsstep2[i].BackColor = BackColor1;
            }

            for (var i = 0; i < 16; i++)
            {
                if (int.Parse(buttonsstep2[i].Text) - 1 == ch)
                {
                    buttonsstep2[i].BackColor = Color.Red;

                }

            }
        }

        /// <summary>
        /// Same radio-group and toggle logic as the Step1 handler, applied to buttonsstepMNL,
        /// comboMNL and StepMPP.
        /// </summary>
        private void buttonChstepMNL_Click(object sender, EventArgs e)
        {

            int ch;


            if (((Button)sender).BackColor == Color.Red)
            {
                for (var i = 0; i < 16; i++)
                {
                    buttonsstepMNL[i].BackColor = BackColor1;
                }
            }
            else
            {
                for (var i = 0; i < 16; i++)
                {
                    buttonsstepMNL[i].BackColor = BackColor1;
                }

                ((Button)sender).BackColor = Color.Red;
            }

            ch = int.Parse(((Button)sender).Text) - 1;
            if (comboMNL.Text.Equals("S1"))
            {

                if (ch == StepMPP.S1Ch)
                {
                    StepMPP.S1Ch = -1;
                }
                else
                {
                    StepMPP.S1Ch = ch;

                }
            }
            else
            {
                if (ch == StepMPP.S2Ch)
                {
                    StepMPP.S2Ch = -1;
                }
                else
                {
                    StepMPP.S2Ch = ch;
                }
            }
        }

        /// <summary>
        /// Manual-group counterpart of colorStimChStep1; a ch of -1 leaves every button unmarked.
        /// </summary>
        private void colorStimChMNL(int ch)
        {
            for (var i = 0; i < 16; i++)
            {
                buttonsstepMNL[i].BackColor = BackColor1;
            }

            for (var i = 0; i < 16; i++)
            {
                if (int.Parse(buttonsstepMNL[i].Text) - 1 == ch)
                {
                    buttonsstepMNL[i].BackColor = Color.Red;

                }

            }
        }

        /// <summary>
        /// When the S1/S2 choice changes, the buttons are first recoloured from the stored channel
        /// for that output, and only then is the auto-increment text refreshed.
        /// </summary>
        private void comboStepMNL_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboStepMNLChange();
            setAutoIncTextStepMNL();
        }


        /// <summary>
        /// "S1" shows StepMPP.S1Ch and its add number with index 0; any other text shows the S2
        /// values with index 1.
        /// </summary>
        private void comboStepMNLChange()
        {
            if (comboMNL.Text.Equals("S1"))
            {
                colorStimChMNL(StepMPP.S1Ch);

                MNLSetUnitNumber(StepMPP.S1ChAddNum, 0);
            }
            else
            {
                colorStimChMNL(StepMPP.S2Ch);
                MNLSetUnitNumber(StepMPP.S2ChAddNum, 1);
            }
        }
        /// <summary>
        /// The frame is redrawn only when StopTyuu is nonzero, acquisition.DrawTyuu is 0 and
        /// ReplayMode is 0. The colour update and autoscale run on every tab change regardless.
        /// </summary>
        private void tabStim_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (StopTyuu != 0)
            {
                if (acquisition.DrawTyuu == 0)
                {
                    if (ReplayMode == 0)
                    {
                        this.DrawWaku();
                    }
                }
            }
            setByRepColorStep2();
            Stimautoscale();
        }

        //トレース時間の合計を求める。 
        private float getgoukeiTraceTime()
        {

            // Returns the total in milliseconds as (s + h·3600 + m·60)·1000, where hours and
            // minutes are parsed as integers and seconds as a decimal; 1 h 2 min 3.5 s gives
            // 3723.5 s, which is 3723500. Non-numeric text makes the parse throw to the caller.
            // Above 16777216 ms, float cannot represent every whole millisecond.
            float gt, h, m, s;

            h = int.Parse(comboBoxHours.Text);
            m = int.Parse(comboBoxMin.Text);
            s = (float)double.Parse(comboBoxSec.Text);
            gt = (float)((s + (h * 60d * 60d + m * 60d)) * 1000d);

            return gt;
        }
        //トレース時間の合計を求める。 
        private float getgoukeiTraceTimeIn()
        {

            // Same formula for the In fields, except that seconds go through float.Parse: 0 h 0
            // min 1.5 s gives 1500.
            float gtin, hin, minin, sin;

            hin = int.Parse(comboBoxInHours.Text);
            minin = int.Parse(comboBoxInMin.Text);
            sin = float.Parse(comboBoxInSec.Text);
            gtin = (float)((hin * 60d * 60d + minin * 60d + sin) * 1000d);

            return gtin;
        }

        /// <summary>
        /// Rebuilds the axis image for the stimulus timeline on a white bitmap. It draws the
        /// "seconds" caption, the S1 and S2 band labels, six X ticks with values interpolated
        /// between the X min and X max boxes, and Y limit ticks labelled from the four Y text
        /// boxes. Any exception is only written to the console.
        /// </summary>
        private void drawziku()
        {
            try
            {
                const float yohaku = 5;
                const int tickLength = 6;

                int i;
                var gridNum = 5;

                var HeightPictureInt = (int)HeightPicture;
                var WidthPictureSTInt = (int)pictureBoxTimeLine.Width;

                Color col;//描画色
                Color myColor;

                float tsh;
                String strDate;
                Bitmap canvas2;

                float BifY = HeightTimeLine;

                // ww is the right end of the X range and t the left end, both read through
                // checkText.
                float ww = checkText(textBoxTimeLineXMax.Text);
                float t = checkText(textBoxTimeLineXMin.Text);

                // Returning here avoids creating a Bitmap with zero width, which would throw
                // ArgumentException.
                if (WidthPictureSTInt == 0)
                {
                    return;
                }

                canvas2 = new Bitmap(WidthPictureSTInt, HeightPictureInt);
                // The new bitmap replaces the previous one in scaleCanvasTime each call; the old
                // one is disposed once the picture box shows the new one.
                var oldCanvas = scaleCanvasTime;
                scaleCanvasTime = canvas2;

                // graphcs, blackPen, font and drawFormat are fields replaced on every call, so
                // each old instance is disposed before its replacement is created.
                this.graphcs?.Dispose();
                this.graphcs = Graphics.FromImage(canvas2);
                myColor = Color.FromArgb(255, 255, 255);
                this.graphcs.Clear(myColor);
                col = Color.FromArgb(0, 0, 0);
                blackPen?.Dispose();
                blackPen = new Pen(col);

                font?.Dispose();
                font = new Font(fonttitle, 9);

                drawFormat?.Dispose();
                drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Near;
                drawFormat.LineAlignment = StringAlignment.Center;
                // These Center settings are the ones in effect for the "seconds" caption, which is
                // centred on the point passed below.
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Center;

                float picH = HeightPictureInt;
                float picW = WidthPictureSTInt;

                // The caption sits at the horizontal middle of the plot area, which is the width
                // minus MarginLeft on both sides, shifted by ScrollX, and lies below the plot by
                // way of YohakuTStim and tateidou.
                graphcs.DrawString("seconds", font, Brushes.Black,
              (float)(ScrollX + (picW - MarginLeft * 2d) * 0.5 + MarginLeft),
              (float)(picH - YohakuTStim * 0.5 + tateidou + 10), drawFormat);

                drawFormat.Alignment = StringAlignment.Near;
                drawFormat.LineAlignment = StringAlignment.Center;
                // Each label is placed at the vertical middle of its band, with S2 one band height
                // (BifY) lower than S1. ResetTransform stops the second translation from adding to
                // the first.
                double helf = BifY * 0.5;
                graphcs.TranslateTransform(10f, (float)(YohakuTStim + helf - 5));
                graphcs.DrawString("S1", font, Brushes.Black, 0, 0, drawFormat);
                graphcs.ResetTransform();//座標変換を元に戻す
                graphcs.TranslateTransform(10f, (float)((double)YohakuTStim + BifY + helf - 5));
                graphcs.DrawString("S2", font, Brushes.Black, 0, 0, drawFormat);
                graphcs.ResetTransform();//座標変換を元に戻す

                // X0 and Y0 give the plot origin. tslx and tsly are the plot width and height
                // after MarginLeft on each side and YohakuTStim above and below, so picW = 600
                // with MarginLeft = 50 gives tslx = 500.
                float X0 = (float)((double)ScrollX + MarginLeft);
                float Y0 = (float)((double)tateidou + YohakuTStim);
                float tslx = (float)(picW - MarginLeft * 2d);
                float tsly = (float)(picH - YohakuTStim * 2d);

                font.Dispose();
                font = new Font(fontscale, 8);

                // gridNum = 5 with an inclusive bound yields 6 ticks; for tslx = 500 they fall at
                // X0, X0+100, … X0+500 and hang 6 px down from the plot bottom.
                for (i = 0; i <= gridNum; i++)
                {
                    double tickTop = (double)tsly + Y0;
                    float tickX = (float)(tslx / (double)gridNum * i + X0);
                    graphcs.DrawLine(blackPen, tickX, (float)tickTop, tickX, (float)(tickLength + tickTop));
                }

                // Each band loses 5 px at top and bottom, the same inset drawStimF1 and drawStimF2
                // use when they map Y max and Y min, so the limit ticks line up with the trace
                // limits.
                float bandHeight = (float)(BifY - yohaku * 2d);
                float tickLeft = X0 - tickLength;

                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                float top = Y0 + yohaku;
                float bottom = bandHeight + top;
                // The short Y ticks run left from X0. With Far alignment, their labels end at
                // tickLeft.
                graphcs.DrawLine(blackPen, X0, top, tickLeft, top);
                graphcs.DrawLine(blackPen, X0, bottom, tickLeft, bottom);
                graphcs.DrawString(textBoxStimF1Ymax.Text, font, Brushes.Black, tickLeft, top, drawFormat);
                graphcs.DrawString(textBoxStimF1Ymin.Text, font, Brushes.Black, tickLeft, bottom, drawFormat);

                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;
                // The S2 band's limit ticks repeat the same layout one BifY further down.
                top = Y0 + BifY + yohaku;
                bottom = bandHeight + top;
                graphcs.DrawLine(blackPen, X0, top, tickLeft, top);
                graphcs.DrawLine(blackPen, X0, bottom, tickLeft, bottom);
                graphcs.DrawString(textBoxStimF2Ymax.Text, font, Brushes.Black, tickLeft, top, drawFormat);
                graphcs.DrawString(textBoxStimF2Ymin.Text, font, Brushes.Black, tickLeft, bottom, drawFormat);

                for (i = 0; i <= gridNum; i++)
                {
                    drawFormat.Alignment = StringAlignment.Center;
                    drawFormat.LineAlignment = StringAlignment.Near;
                    // Tick i is labelled t + (ww − t)·i/5; with t = 0 and ww = 1, the labels read
                    // 0, 0.2, 0.4, 0.6, 0.8 and 1.
                    tsh = (float)(((double)ww - t) / gridNum * i + t);
                    strDate = tsh.ToString();
                    graphcs.DrawString(strDate, font, Brushes.Black,
                    (float)(tslx / (double)gridNum * i + X0), (float)((double)tsly + Y0 + tickLength + 1d), drawFormat);
                }

                pictureBoxTimeLine.Image = scaleCanvasTime;
                if (oldCanvas != null && oldCanvas != scaleCanvasTime) oldCanvas.Dispose();
            }

            catch (Exception ee)
            {
                Console.WriteLine(ee);
            }
        }

        /// <summary>
        /// Draws the S1 amplitude trace of Step into panelStimF1 through a new OpenGL adapter
        /// stored in GLAdapterStim. Drawing happens only when Tatiagari is 0. It clears, fills the
        /// panel white, fills the band inset by 5 px with BackColorStim, draws the trace when the
        /// step has S1 channels, and then rebuilds the axis bitmap before EndRender.
        /// </summary>
        private unsafe void drawStimF1(PulseParameters Step)
        {
            if (Tatiagari == 0)
            {
                try
                {
                    float yohaku = 5;
                    float w, h, t;
                    int ii;
                    float r, ar;
                    float y, x2;
                    int[] ppary;
                    int X6, X7;
                    int samprate;
                    double u;
                    float gtin, gt;
                    float d;

                    float sumMyraw;
                    float sumMyrawY;
                    float BairituY;

                    float YKijun;

                    OpenGLSimpleAdapter Glad;
                    var handle1 = panelStimF1.Handle;
                    var hwnd1 = new IntPtr(handle1.ToPointer());
                    Glad = new OpenGLSimpleAdapter(Module1.GetDC((WindowHandle*)hwnd1.ToPointer()));
                    GLAdapterStim = Glad;

                    Glad.BeginRender();

                    // Passing HeightTimeLine as bottom and 0 as top makes y grow downward as in
                    // window coordinates, with (0,0) at the top-left corner.
                    Module1.glOrtho(0, WidthTimeLine, HeightTimeLine, 0, -1, 1);
                    Module1.glClearColor(1f, 1f, 1f, 1f);
                    Module1.glClear((uint)(0x00004000 | 0x00000100));

                    Module1.glColor3f(0.0F, 0.0F, 0.0F);

                    Module1.glBegin(0x0009); // GL_POLYGON
                    Module1.glColor3d(1.0, 1.0, 1.0);
                    Module1.glVertex2d(0, HeightTimeLine);//4--3
                    Module1.glVertex2d(WidthTimeLine, HeightTimeLine);//|  |
                    Module1.glVertex2d(WidthTimeLine, 0);//1--2
                    Module1.glVertex2d(0, 0);
                    Module1.glEnd();

                    Module1.glLineWidth(1.0f);

                    Module1.glBegin(0x0009); // GL_POLYGON
                    Module1.glColor3d((double)BackColorStim.R / 255, (double)BackColorStim.G / 255, (double)BackColorStim.B / 255);
                    Module1.glVertex2d(0, 0 + yohaku);//4--3
                    u = (double)HeightTimeLine - yohaku;
                    Module1.glVertex2d(0, u);//|  |
                    w = WidthTimeLine;

                    Module1.glVertex2d(w, u);//1--2
                    Module1.glVertex2d(w, 0 + yohaku);
                    Module1.glEnd();


                    // Without S1 channels, the panel shows only the empty band, and the axes are
                    // still redrawn.
                    if (Step.S1ChAddNum > 0)
                    {
                        t = checkText(textBoxStimF1Ymin.Text);
                        h = checkText(textBoxStimF1Ymax.Text);

                        // YKijun is pixels per amplitude unit, and d is the pixel row of amplitude
                        // 0. With HeightTimeLine = 100, h = 10 and t = −10, YKijun = 90/20 = 4.5
                        // and d = 45 + 5 = 50, so amplitude 10 maps to row 5 and −10 maps to row
                        // 95.
                        YKijun = (float)((HeightTimeLine - yohaku * 2d) / ((double)h - t));

                        // The X limits in seconds are scaled by 20000 into sample indices; min 0.5
                        // and max 1.5 give X6 = 10000 and X7 = 30000, which makes samprate 20000
                        // and sumMyraw equal to w/20000 px per sample.
                        X6 = (int)(checkText(textBoxTimeLineXMin.Text) * 20000d);
                        X7 = (int)(((double)checkText(textBoxTimeLineXMax.Text) - checkText(textBoxTimeLineXMin.Text)) * 20000d + X6);


                        samprate = X7 - X6;
                        sumMyraw = (float)((float)w / (float)samprate);
                        ar = 0;
                        r = 0;
                        y = 0;
                        d = (float)((double)YKijun * h + yohaku);
                        // A parse failure in either time field is swallowed, so the trace is still
                        // drawn.
                        try
                        {
                            gtin = getgoukeiTraceTimeIn();
                            gt = getgoukeiTraceTime();
                        }
                        catch (Exception)
                        {
                        }
                        // ppary holds the highlighted sample range (ppary[0], ppary[1]]. Which tab
                        // is active picks the combo and unit box that are used. When that tab's
                        // output is not S1, the range is −1..−1, which contains no index.
                        ppary = new int[2];
                        if (tabStim.SelectedIndex == 0)
                        {
                            if (comboStep1F.Text.Equals("S1"))
                            {
                                ppary = getprepostF1(Step, int.Parse(comboBoxUnit.Text));
                            }
                            else { ppary[0] = -1; ppary[1] = -1; }
                        }
                        else if (tabStim.SelectedIndex == 1)
                        {
                            if (comboStep2F.Text.Equals("S1"))
                            {
                                ppary = getprepostF1(Step, int.Parse(comboBoxUnit2.Text));
                            }
                            else { ppary[0] = -1; ppary[1] = -1; }
                        }
                        else
                        {
                            if (comboMNL.Text.Equals("S1"))
                            {
                                ppary = getprepostF1(Step, int.Parse(comboBoxUnitM.Text));
                            }
                            else { ppary[0] = -1; ppary[1] = -1; }
                        }
                        // Each iteration draws the segment from sample ii−1 to sample ii,
                        // beginning at x = 0 for X6. Indices past the array's end are skipped
                        // without advancing r, so a window beyond the data leaves the rest of the
                        // band empty.
                        for (ii = X6 + 1; ii < X7; ii++)
                        {
                            if (Step.PulseAmplitudeAry.Length > ii)
                            {
                                // Samples inside the pre/post range are drawn in
                                // HighLightColorStim; all others use LineColorStim.
                                if (ppary[0] < ii && ii <= ppary[1])
                                {
                                    Module1.glColor3f((float)HighLightColorStim.R / 255f, (float)HighLightColorStim.G / 255, (float)HighLightColorStim.B / 255);
                                }
                                else
                                {

                                    Module1.glColor3f((float)LineColorStim.R / 255f, (float)LineColorStim.G / 255, (float)LineColorStim.B / 255);
                                }
                                ar = r;
                                var aa = Step.PulseAmplitudeAry;
                                BairituY = aa[ii - 1];

                                y = (float)(d - (double)BairituY * YKijun);
                                r += sumMyraw;
                                var bb = Step.PulseAmplitudeAry;
                                sumMyrawY = bb[ii];
                                x2 = (float)(d - (double)sumMyrawY * YKijun);

                                // A change in amplitude is drawn as a step: a horizontal line at
                                // the old level to r, then a vertical line at r to the new level.
                                // For 0 → 5 with d = 50 and YKijun = 4.5, that is a line at row 50
                                // followed by a rise to row 27.5. The band's lower and upper edges
                                // are passed with every line.
                                if (BairituY != sumMyrawY)
                                {
                                    Line2DStim(ar, y, r, y, HeightTimeLine - yohaku, yohaku);
                                    Line2DStim(r, x2, r, y, HeightTimeLine - yohaku, yohaku);
                                }
                                else
                                {
                                    Line2DStim(ar, y, r, x2, HeightTimeLine - yohaku, yohaku);
                                }
                            }
                        }
                    }
                    // The axis bitmap is rebuilt on every trace redraw, before the OpenGL frame is
                    // ended.
                    this.drawziku();

                    GLAdapterStim.EndRender();

                }

                catch (Exception ee)
                {
                    Console.WriteLine(ee);
                }
            }
            // Keeps the form reachable until the unmanaged drawing calls that used its panel's
            // handle have returned.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// S2 counterpart of drawStimF1: it draws PulseAmplitudeAryS2 into panelStimF2 through
        /// GLAdapterStim2, using the F2 Y limits, S2ChAddNum and getprepostF2.
        /// </summary>
        private unsafe void drawStimF2(PulseParameters Step)
        {
            if (Tatiagari == 0)
            {
                try
                {
                    float yohaku = 5;
                    float w, h, t;
                    int ii;
                    float r, ar;
                    float y, x2;
                    int[] ppary;
                    int X6, X7;
                    int samprate;
                    double u;
                    float gtin, gt;
                    float d;

                    float sumMyraw;
                    float sumMyrawY;
                    float BairituY;

                    float YKijun;

                    OpenGLSimpleAdapter Glad;
                    var handle1 = panelStimF2.Handle;
                    var hwnd1 = new IntPtr(handle1.ToPointer());
                    Glad = new OpenGLSimpleAdapter(Module1.GetDC((WindowHandle*)hwnd1.ToPointer()));
                    GLAdapterStim2 = Glad;

                    Glad.BeginRender();

                    Module1.glOrtho(0, WidthTimeLine, HeightTimeLine, 0, -1, 1);
                    Module1.glClearColor(1f, 1f, 1f, 1f);
                    Module1.glClear((uint)(0x00004000 | 0x00000100));

                    Module1.glColor3f(0.0F, 0.0F, 0.0F);

                    Module1.glBegin(0x0009); // GL_POLYGON
                    Module1.glColor3d(1.0, 1.0, 1.0);
                    Module1.glVertex2d(0, HeightTimeLine);//4--3
                    Module1.glVertex2d(WidthTimeLine, HeightTimeLine);//|  |
                    Module1.glVertex2d(WidthTimeLine, 0);//1--2
                    Module1.glVertex2d(0, 0);
                    Module1.glEnd();

                    Module1.glLineWidth(1.0f);

                    Module1.glBegin(0x0009); // GL_POLYGON
                    Module1.glColor3d((double)BackColorStim.R / 255, (double)BackColorStim.G / 255, (double)BackColorStim.B / 255);
                    Module1.glVertex2d(0, 0 + yohaku);//4--3
                    u = (double)HeightTimeLine - yohaku;
                    Module1.glVertex2d(0, u);//|  |
                    w = WidthTimeLine;

                    Module1.glVertex2d(w, u);//1--2
                    Module1.glVertex2d(w, 0 + yohaku);
                    Module1.glEnd();


                    // Without S2 channels, only the empty band and the axes are drawn.
                    if (Step.S2ChAddNum > 0)
                    {
                        t = checkText(textBoxStimF2Ymin.Text);
                        h = checkText(textBoxStimF2Ymax.Text);

                        YKijun = (float)((HeightTimeLine - yohaku * 2d) / ((double)h - t));

                        X6 = (int)(checkText(textBoxTimeLineXMin.Text) * 20000d);
                        X7 = (int)(((double)checkText(textBoxTimeLineXMax.Text) - checkText(textBoxTimeLineXMin.Text)) * 20000d + X6);


                        samprate = X7 - X6;
                        sumMyraw = (float)((float)w / (float)samprate);
                        ar = 0;
                        r = 0;
                        y = 0;
                        d = (float)((double)YKijun * h + yohaku);
                        try
                        {
                            gtin = getgoukeiTraceTimeIn();
                            gt = getgoukeiTraceTime();
                        }
                        catch (Exception)
                        {
                        }
                        ppary = new int[2];
                        // Highlighting applies only when the active tab's combo selects "S2"; in
                        // every other case the empty −1..−1 range is used.
                        if (tabStim.SelectedIndex == 0)
                        {
                            if (comboStep1F.Text.Equals("S2"))
                            {
                                ppary = getprepostF2(Step, int.Parse(comboBoxUnit.Text));
                            }
                            else { ppary[0] = -1; ppary[1] = -1; }
                        }
                        else if (tabStim.SelectedIndex == 1)
                        {
                            if (comboStep2F.Text.Equals("S2"))
                            {
                                ppary = getprepostF2(Step, int.Parse(comboBoxUnit2.Text));
                            }
                            else { ppary[0] = -1; ppary[1] = -1; }
                        }
                        else
                        {
                            if (comboMNL.Text.Equals("S2"))
                            {
                                ppary = getprepostF2(Step, int.Parse(comboBoxUnitM.Text));
                            }
                            else { ppary[0] = -1; ppary[1] = -1; }
                        }
                        // Uses the same stepwise segment drawing as the S1 trace, bounded by the
                        // length of the S2 array.
                        for (ii = X6 + 1; ii < X7; ii++)
                        {
                            if (Step.PulseAmplitudeAryS2.Length > ii)
                            {
                                if (ppary[0] < ii && ii <= ppary[1])
                                {
                                    Module1.glColor3f((float)HighLightColorStim.R / 255f, (float)HighLightColorStim.G / 255, (float)HighLightColorStim.B / 255);
                                }
                                else
                                {

                                    Module1.glColor3f((float)LineColorStim.R / 255f, (float)LineColorStim.G / 255, (float)LineColorStim.B / 255);
                                }
                                ar = r;
                                var aa = Step.PulseAmplitudeAryS2;
                                BairituY = aa[ii - 1];

                                y = (float)(d - (double)BairituY * YKijun);
                                r += sumMyraw;
                                var bb = Step.PulseAmplitudeAryS2;
                                sumMyrawY = bb[ii];
                                x2 = (float)(d - (double)sumMyrawY * YKijun);

                                if (BairituY != sumMyrawY)
                                {
                                    Line2DStim(ar, y, r, y, HeightTimeLine - yohaku, yohaku);
                                    Line2DStim(r, x2, r, y, HeightTimeLine - yohaku, yohaku);
                                }
                                else
                                {
                                    Line2DStim(ar, y, r, x2, HeightTimeLine - yohaku, yohaku);
                                }
                            }
                        }
                    }
                    this.drawziku();

                    GLAdapterStim2.EndRender();

                }

                catch (Exception ee)
                {
                    Console.WriteLine(ee);
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Any text that is not an integer is replaced with "0". That assignment raises TextChanged
        /// again, and since "0" parses, the handler stops after that one extra call.
        /// </summary>
        private void comboBoxTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int myNum = int.Parse(((ComboBox)sender).Text);
            }
            catch (Exception)
            {
                ((ComboBox)sender).Text = "0";

            }
        }
        /// <summary>
        /// Seconds text is not checked while it is being typed.
        /// </summary>
        private void comboBoxTimeSec_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On success, rewrites the seconds text rounded to one decimal and returns 1; unparsable
        /// text returns 0 and is left unchanged. Math.Round's default rounds midpoints to even, so
        /// "12.345" becomes 12.3 and "2.25" becomes 2.2.
        /// </summary>
        private byte CheckTimeSec()
        {
            try
            {
                var number = (double)float.Parse(comboBoxSec.Text);
                number = Math.Round(number, 1);
                var text = ((float)number).ToString();
                comboBoxSec.Text = text;
            }
            catch (Exception)
            {

                return 0;
            }



            return 1;
        }

        /// <summary>
        /// Sets the S1 vertical limits from the data and redraws. It scans samples from index 0
        /// while i is below both getTimeLineXMax and getTimeLineXMaxF1, with the second value
        /// re-evaluated on each iteration. Because max and min start at 0, the range always
        /// includes 0. The redraw uses getNowStep() rather than step.
        /// </summary>
        private void autoStimF1Draw(PulseParameters step)
        {
            try
            {
                int i;
                float asd;
                float max, min;
                int round = getTimeLineXMax(step);
                min = 0f;
                max = 0f;

                for (i = 0; i < round && i < getTimeLineXMaxF1(step); i++)
                {

                    asd = step.PulseAmplitudeAry[i];
                    if (max < asd)
                    {
                        max = asd;
                    }
                    if (min > asd)
                    {
                        min = asd;
                    }
                }

                // Widening by 1 on each side keeps the extremes inside the band: samples from 0 to
                // 3.5 give "4.50" and "-1.00". If an exception occurs earlier, it is swallowed and
                // the text boxes keep their previous limits.
                var max2 = max + 1;
                textBoxStimF1Ymax.Text = max2.ToString("0.00");
                var min2 = min - 1;
                textBoxStimF1Ymin.Text = min2.ToString("0.00");
                drawStimF1(getNowStep());
            }
            catch (Exception)
            {

            }
        }
    }
}
