/*
 * Draws the plot frames of the raw-data and frequency panels with OpenGL, lets the user open and
 * commit the axis-range text boxes around those panels, switches the Step 1 and Step 2 controls on
 * and off, and builds the analog-output amplitude buffers for Step 1. A click on a picture box
 * shows the range box under the cursor. Enter in that box passes 0 to the auto setter and redraws.
 * A double-click on a panel passes 1 and refills the X range from the current time. The setTask
 * methods pick the S1 and S2 amplitude arrays, scale and interleave them into
 * Step1PP.PulseAmplitudeAryS1S2, and hand that buffer to the acquisition object. The matching
 * aoTask methods reuse that buffer and the Step1PP.repeat value, so a setTask call has to run
 * before them.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        //*File Section*/
        private unsafe void DrawSelectChWaku()
        {
            // Paints the raw-data frame. The bitmap behind pictureBoxRawData is cleared to white.
            // An OpenGL context on panelRawDataUp's device context then fills the panel with
            // BackColor16, draws the DivLine grid in GridColor16, and adds a black left and bottom
            // axis.
            OpenGLSimpleAdapter aDapter;
            float Height, Width;
            graphcs = System.Drawing.Graphics.FromImage(scaleCanvas);
            graphcs.Clear(Color.White);
            this.pictureBoxRawData.Image = scaleCanvas;
            if(ReplayMode!=0)
            {
                // int.Parse throws FormatException when SelectOneCh is not an integer, and it does
                // so before any OpenGL setup, so nothing is drawn in that case. The reader's
                // selected channel is updated only in replay mode.
                int ch = int.Parse(SelectOneCh);
                this.reader.selectch = ch;
            }
            
            Width = this.panelRawDataUp.Width;
            Height = this.panelRawDataUp.Height;
            aDapter = new OpenGLSimpleAdapter(GetDC((WindowHandle*)panelRawDataUp.Handle.ToPointer()));
            // Each call replaces the adapter in GLAdapterSelectch, and EndRender at the end is
            // called through that field.
            GLAdapterSelectch = aDapter;
            aDapter.BeginRender();
            // Top is 0 and bottom is the panel height, so y grows downward as in WinForms. A
            // vertex at (0, Height) is the panel's bottom-left corner.
            glOrtho(0, panelRawDataUp.Width, panelRawDataUp.Height, 0, -1, 1);
            // The clear colour is a light grey of 211/255, about 0.827 in each channel. The
            // polygon below then covers it across the full panel.
            glClearColor(211 / (float)255, 211 / (float)255, 211 / (float)255, 1);
            glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
            glBegin(GL_POLYGON);
            // Colour bytes of 0..255 are divided by 255 to give OpenGL's 0..1 range; for example
            // R=128 becomes about 0.502.
            glColor3d(BackColor16.R / ((double)255), BackColor16.G / ((double)255), BackColor16.B / ((double)255));
            glVertex2d(0, 0);
            double height = ((double)Height), width = ((double)Width);
            glVertex2d(0, height);
            glVertex2d(width, height);
            glVertex2d(width, 0);
            glEnd();
            glColor3d(GridColor16.R / ((double)255), GridColor16.G / ((double)255), GridColor16.B / ((double)255));
            // DivLine receives the whole panel rectangle from (0,0) and draws in the grid colour
            // set on the line above, so that colour must be set before the call.
            DivLine(0, 0, Width, Height);
            glLineWidth(1);
            glColor4f(0, 1, 0, 1);
            glLineWidth(1);
            glColor4f(1, 0, 0, 1);
            glLineWidth(1);
            glColor3d(0,0,0);
            // The vertical axis is drawn at x=1, one pixel in from the left edge. The horizontal
            // axis runs along y=height, which is the bottom edge under the top-left origin.
            glBegin(GL_LINES);
            //縦線
            glVertex2f(1, 0);
            float height1 = ((float)height);
            glVertex2f(1, height1);
            glEnd();
            //横線
            glBegin(GL_LINES);
            glVertex2f(1, height1);
            glVertex2f((float)width, height1);
            glEnd();
            GLAdapterSelectch.EndRender();
            // Keeps the form reachable up to this point, so it cannot be collected while the
            // native calls that used its panel handle are still running.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Follows the same sequence as DrawSelectChWaku, but for pictureBoxFreq and panelFreq, and
        /// stores its adapter in GLAdapterFreqch. Both methods clear and assign the same
        /// scaleCanvas bitmap, so the two picture boxes end up showing one shared bitmap object.
        /// </summary>
        private unsafe void DrawSelectFreqChWaku()
        {
            OpenGLSimpleAdapter aDapter;
            float Height, Width;
            graphcs = System.Drawing.Graphics.FromImage(scaleCanvas);
            graphcs.Clear(Color.White);
            this.pictureBoxFreq.Image = scaleCanvas;
            if (ReplayMode != 0)
            {
                int ch = int.Parse(SelectOneCh);
                this.reader.selectch = ch;
            }
            Width = this.panelFreq.Width;
            Height = this.panelFreq.Height;
            aDapter = new OpenGLSimpleAdapter(GetDC((WindowHandle*)panelFreq.Handle.ToPointer()));
            GLAdapterFreqch = aDapter;
            aDapter.BeginRender();
            glOrtho(0, panelFreq.Width, panelFreq.Height, 0, -1, 1);
            glClearColor(211 / (float)255, 211 / (float)255, 211 / (float)255, 1);
            glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
            glBegin(GL_POLYGON);
            glColor3d(BackColor16.R / ((double)255), BackColor16.G / ((double)255), BackColor16.B / ((double)255));
            glVertex2d(0, 0);
            double height = ((double)Height), width = ((double)Width);
            glVertex2d(0, height);
            glVertex2d(width, height);
            glVertex2d(width, 0);
            glEnd();
            glColor3d(GridColor16.R / ((double)255), GridColor16.G / ((double)255), GridColor16.B / ((double)255));
            DivLine(0, 0, Width, Height);
            glLineWidth(1);
            glColor4f(0, 1, 0, 1);
            glLineWidth(1);
            glColor4f(1, 0, 0, 1);
            glLineWidth(1);
            glColor3d(0, 0, 0);
            glBegin(GL_LINES);
            //縦線
            glVertex2f(1, 0);
            float height1 = ((float)height);
            glVertex2f(1, height1);
            glEnd();
            //横線
            glBegin(GL_LINES);
            glVertex2f(1, height1);
            glVertex2f((float)width, height1);
            glEnd();
            GLAdapterFreqch.EndRender();
            GC.KeepAlive(this);
        }

        //*Event managemennt section*/
        private void panelRawDataUp_Paint(object sender, PaintEventArgs e)
        {
            // The frame is drawn only while PaintTatiagari is nonzero and the first-paint flag is
            // set. Clearing PaintSelectChFirst makes later Paint events skip the OpenGL redraw
            // until that flag becomes nonzero again.
            if(PaintTatiagari !=0 && PaintSelectChFirst !=0)
            {
                DrawSelectChWaku();
                PaintSelectChFirst= 0;
            }
        }

        private void textBoxRawYMax_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed range only while Tatiagari is 0; otherwise the key is
            // ignored and the box stays open. The 0 passed to setRawUpAuto is the counterpart of
            // the 1 passed on a panel double-click.
            if (e.KeyCode == Keys.Return && Tatiagari == 0)
            {
                setRawUpAuto(0);
                this.textBoxRawYMax.Visible = false;
                DrawSelectCh();
            }
        }

        private void textBoxRawYMin_KeyDown(object sender, KeyEventArgs e)
        {
            // Same commit rule as the YMax box: setRawUpAuto(0), hide the box, then redraw.
            if (e.KeyCode == Keys.Return && Tatiagari == 0)
            {
                setRawUpAuto(0);
                this.textBoxRawYMin.Visible = false;
                DrawSelectCh();
            }
        }

        //パネル上のクリック等は一発目クリックがパネル選択に取られるようになっている。
        //ダブル!クリックすればこれを回避できる。
        private void pictureBoxRawData_Click(object sender, EventArgs e)
        {
            // Hit-tests the click against four small rectangles placed around the plot and shifted
            // by MarginYRaw, YohakuTRaw, yokoidouRaw and tateidouRaw. All four boxes are hidden
            // first, so a click outside every rectangle simply closes any open box.
            int x, y;
            contextMenuRawUp?.Hide();
            // The cast assumes the event came from a mouse; any other EventArgs would throw
            // InvalidCastException.
            x = ((MouseEventArgs)e).X;
            y = ((MouseEventArgs)e).Y;
            textBoxRawYMax.Visible = false;
            textBoxRawYMin.Visible = false;
            textBoxRawXMax.Visible = false;
            textBoxRawXMin.Visible = false;
            //***************Y***************
            float cx = ((float)x);
            float cy = ((float)y);
            // The YMax rectangle is 50 wide starting at MarginYRaw-55+yokoidouRaw, and 21 high
            // starting at YohakuTRaw-10+tateidouRaw. With MarginYRaw 80, YohakuTRaw 20 and both
            // offsets 0, a click with 25<x<75 and 10<y<31 opens it. The bounds are strict, so
            // clicks on the edges do not count.
            if (cx > (MarginYRaw - 50 - 5 + yokoidouRaw) && cx < (MarginYRaw - 50 - 5 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw - 10 + tateidouRaw) && cy < (int)(YohakuTRaw - 10 + tateidouRaw + 21))
                    this.textBoxRawYMax.Visible = true;
            }
            // YMin uses the same x band, with its y band moved down by the panel height so it sits
            // at the bottom of the plot.
            if (cx > (MarginYRaw - 50 - 5 + yokoidouRaw) && cx < (MarginYRaw - 50 - 5 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw + (float)panelRawDataUp.Height - 10 + tateidouRaw) && cy < (int)(YohakuTRaw + (float)panelRawDataUp.Height - 10 + tateidouRaw + 21))
                    this.textBoxRawYMin.Visible = true;
            }
            // The XMin band starts 25 pixels further right than the Y bands, at MarginYRaw-30, and
            // lies 5 to 26 pixels below the plot's bottom edge.
            if (cx > (MarginYRaw - 25 - 5 + yokoidouRaw) && cx < (MarginYRaw - 25 - 5 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw + (float)panelRawDataUp.Height + tateidouRaw + 5) && cy < (int)(YohakuTRaw + (float)panelRawDataUp.Height + tateidouRaw + 21 + 5))
                    this.textBoxRawXMin.Visible = true;
            }

            // The XMax band sits near the right end, starting at MarginYRaw+Width-40 and 50 wide,
            // and shares the XMin y band.
            if (cx > (MarginYRaw + (float)panelRawDataUp.Width - 50 + 10 + yokoidouRaw) && cx < (MarginYRaw + (float)panelRawDataUp.Width - 50 + 10 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw + (float)panelRawDataUp.Height + tateidouRaw + 5) && cy < (int)(YohakuTRaw + (float)panelRawDataUp.Height + tateidouRaw + 21 + 5))
                    this.textBoxRawXMax.Visible = true;
            }
        }


        private void textBoxRawYMin_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxRawYMin.Visible == true)
                this.textBoxRawYMin.Visible = false;
        }

        private void textBoxRawYMax_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxRawYMax.Visible == true)
                this.textBoxRawYMax.Visible = false;
        }

        private void textBoxRawXMin_KeyDown(object sender, KeyEventArgs e)
        {
            // Same commit rule as the Y boxes; the redraw uses the X range just typed.
            if (e.KeyCode == Keys.Return && Tatiagari ==0)
            {
                setRawUpAuto(0);
                this.textBoxRawXMin.Visible = false;
                DrawSelectCh();
            }
        }

        private void textBoxRawXMax_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && Tatiagari ==0)
            {
                setRawUpAuto(0);
                this.textBoxRawXMax.Visible = false;
                DrawSelectCh();
            }
        }

        private void textBoxRawXMax_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxRawXMax.Visible == true)
                this.textBoxRawXMax.Visible = false;
        }

        private void textBoxRawXMin_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxRawXMin.Visible == true)
                this.textBoxRawXMin.Visible = false;
        }

        private void panelRawDataUp_DoubleClick(object sender, EventArgs e)
        {
            // Passes 1 to setRawUpAuto. Then, only while the reader or the acquisition is drawing,
            // it refills the X range with a window of width RawUpXaxis. Otherwise the text boxes
            // are left as they were.
            setRawUpAuto(1);
            if (this.reader.DrawInProgress != 0 || this.acquisition.DrawFlag != 0)
            {
                float tmp;
                if (this.ReplayMode != 0)
                {
                    // In replay the window starts at blockOffsetTime divided by 1000; for example
                    // 2500 gives 2.5.
                    tmp = (float)(this.reader.blockOffsetTime / ((double)1000));
                }
                else
                {
                    // In live mode the window ends at the current timer value, so it starts
                    // RawUpXaxis before it.
                    tmp = (float)(timer.getTime() - double.Parse(RawUpXaxis));
                }

                // Clamping keeps the window from starting below 0. For example, live time 3 with
                // RawUpXaxis "10" gives min 0 and max 10, while time 12.5 gives min 2.5 and max
                // 12.5.
                if (tmp < 0)
                    tmp = 0;
                textBoxRawXMin.Text = tmp.ToString();
                // double.Parse follows the current culture and throws on text that is not a
                // number.
                double xmax = double.Parse(RawUpXaxis) + tmp;
                textBoxRawXMax.Text = xmax.ToString();
                DrawSelectCh();
            }
        }

        private void panelFreq_Paint(object sender, PaintEventArgs e)
        {
            // Same first-paint-only rule as the raw panel, using PaintSelectFreqChFirst.
            if (PaintTatiagari != 0 && PaintSelectFreqChFirst != 0)
            {
                DrawSelectFreqChWaku();
                PaintSelectFreqChFirst = 0;
            }
        }

        private void textBoxFreqYMax_KeyDown(object sender, KeyEventArgs e)
        {
            // Same commit rule as the raw boxes, but it passes 0 to setFreqAuto and redraws with
            // DrawFreqSelectCh.
            if (e.KeyCode == Keys.Return && Tatiagari == 0)
            {
                setFreqAuto(0);
                this.textBoxFreqYMax.Visible = false;
                DrawFreqSelectCh();
            }
        }

        private void textBoxFreqYMax_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxFreqYMax.Visible == true)
                this.textBoxFreqYMax.Visible = false;
        }

        private void pictureBoxFreq_Click(object sender, EventArgs e)
        {
            // Uses the same hit-test as pictureBoxRawData_Click: the raw-panel margins and
            // offsets, but the frequency panel's height and width. Unlike that handler, it does
            // not hide a context menu first.
            int x, y;
            x = ((MouseEventArgs)e).X;
            y = ((MouseEventArgs)e).Y;
            textBoxFreqYMax.Visible = false;
            textBoxFreqYMin.Visible = false;
            textBoxFreqXMax.Visible = false;
            textBoxFreqXMin.Visible = false;
            //***************Y***************
            float cx = ((float)x);
            float cy = ((float)y);
            if (cx > (MarginYRaw - 50 - 5 + yokoidouRaw) && cx < (MarginYRaw - 50 - 5 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw - 10 + tateidouRaw) && cy < (int)(YohakuTRaw - 10 + tateidouRaw + 21))
                    this.textBoxFreqYMax.Visible = true;
            }
            if (cx > (MarginYRaw - 50 - 5 + yokoidouRaw) && cx < (MarginYRaw - 50 - 5 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw + (float)panelFreq.Height - 10 + tateidouRaw) && cy < (int)(YohakuTRaw + (float)panelFreq.Height - 10 + tateidouRaw + 21))
                    this.textBoxFreqYMin.Visible = true;
            }
            if (cx > (MarginYRaw - 25 - 5 + yokoidouRaw) && cx < (MarginYRaw - 25 - 5 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw + (float)panelFreq.Height + tateidouRaw + 5) && cy < (int)(YohakuTRaw + (float)panelFreq.Height + tateidouRaw + 21 + 5))
                    this.textBoxFreqXMin.Visible = true;
            }

            if (cx > (MarginYRaw + (float)panelFreq.Width - 50 + 10 + yokoidouRaw) && cx < (MarginYRaw + (float)panelFreq.Width - 50 + 10 + yokoidouRaw + 50))
            {
                if (cy > (int)(YohakuTRaw + (float)panelFreq.Height + tateidouRaw + 5) && cy < (int)(YohakuTRaw + (float)panelFreq.Height + tateidouRaw + 21 + 5))
                    this.textBoxFreqXMax.Visible = true;
            }
        }

        private void textBoxFreqYMin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && Tatiagari == 0)
            {
                setFreqAuto(0);
                this.textBoxFreqYMin.Visible = false;
                DrawFreqSelectCh();
            }
        }

        private void textBoxFreqXMin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && Tatiagari == 0)
            {
                setFreqAuto(0);
                this.textBoxFreqXMin.Visible = false;
                DrawFreqSelectCh();
            }
        }

        private void textBoxFreqXMax_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && Tatiagari == 0 )
            {
                setFreqAuto(0);
                this.textBoxFreqXMax.Visible = false;
                DrawFreqSelectCh();
            }
        }

        private void textBoxFreqYMin_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxFreqYMin.Visible == true)
                this.textBoxFreqYMin.Visible = false;
        }

        private void textBoxFreqXMin_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxFreqXMin.Visible == true)
                this.textBoxFreqXMin.Visible = false;
        }

        private void textBoxFreqXMax_DoubleClick(object sender, EventArgs e)
        {
            if (this.textBoxFreqXMax.Visible == true)
                this.textBoxFreqXMax.Visible = false;
        }

        private void PanelFreq_DoubleClick(object sender, EventArgs e)
        {
            // Passes 1 to setFreqAuto. While drawing is active, it sets the X range to run from 0
            // to the elapsed value.
            setFreqAuto(1);
            if (this.acquisition.DrawFlag != 0 || this.reader.DrawInProgress != 0)
            {
                textBoxFreqXMin.Text = "0";
                if (this.ReplayMode != 0)
                {
                    // In replay the end is the reader's integer value plus 1, so 40 gives 41. In
                    // live mode the timer's elapsed value is used as it is, without rounding.
                    int maxtime = (reader.getKeikaTimeSec() + 1);
                    textBoxFreqXMax.Text = maxtime.ToString();
                }
                else
                {
                    double max = timer.getKeikaTime();
                    textBoxFreqXMax.Text = max.ToString();
                }
                DrawFreqSelectCh();
            }
        }

        /// <summary>
        /// Enables or disables every Step 1 control according to CheckStep1Enable, and wraps the
        /// tab title in # characters while the step is disabled. buttonsstep1 must hold at least 16
        /// buttons, or the loop throws IndexOutOfRangeException.
        /// </summary>
        private void EnableChangeStep1()
        {
            bool tmp = true;
            if (this.CheckStep1Enable.Checked == tmp)
            {
                tableLayoutPanelTrainStep1.Enabled = tmp;
                setButtonEnable(buttonAddStep1, 1);
                setButtonEnable(buttonDeleteStep1, 1);
                this.comboStep1F.Enabled = tmp;
                for (int i = 0; i < 16; i++)
                {
                    buttonsstep1[i].Enabled = tmp;
                }
                setButtonEnable(buttonInAllUnits, 1);
                setButtonEnable(buttonbyrep, 1);
                setButtonEnable(buttonRepeatAll, 1);
                this.textBoxAutoIncrement.Enabled = tmp;
                tabStep1.Text = "Step 1";
            }
            else
            {
                tmp = false;
                this.tableLayoutPanelTrainStep1.Enabled = tmp;
                setButtonEnable(buttonAddStep1, 0);
                setButtonEnable(buttonDeleteStep1, 0);
                this.comboStep1F.Enabled = tmp;
                for (int i = 0; i < 16; i++)
                {
                    buttonsstep1[i].Enabled = tmp;
                }
                setButtonEnable(buttonInAllUnits, 0);
                setButtonEnable(buttonbyrep, 0);
                setButtonEnable(buttonRepeatAll, 0);
                this.textBoxAutoIncrement.Enabled = tmp;
                tabStep1.Text = "#Step 1#";
            }

        }

        private void CheckStep1Enable_CheckedChanged(object sender, EventArgs e)
        {
            EnableChangeStep1();
        }

        /// <summary>
        /// Mirror of EnableChangeStep1 for the Step 2 controls, driven by CheckStep2Enable.
        /// </summary>
        private void EnableChangeStep2()
        {
            bool tmp;

            tmp = true;
            if (this.CheckStep2Enable.Checked == tmp)
            {
                tableLayoutPanelTrainStep2.Enabled = tmp;
                setButtonEnable(buttonAddStep2, 1);
                setButtonEnable(buttonDeleteStep2, 1);
                this.comboStep2F.Enabled = tmp;
                for (int i = 0; i < 16; i++)
                {
                    buttonsstep2[i].Enabled = tmp;
                }
                setButtonEnable(buttonInAllUnits2, 1);
                setButtonEnable(buttonbyrep2, 1);
                setButtonEnable(buttonRepeatAll2, 1);
                this.textBoxAutoIncrement2.Enabled = tmp;
                tabStep2.Text = "Step 2";
            }
            else
            {
                tmp = false;
                tableLayoutPanelTrainStep2.Enabled = tmp;
                setButtonEnable(buttonAddStep2, 0);
                setButtonEnable(buttonDeleteStep2, 0);
                this.comboStep2F.Enabled = tmp;
                for (int i = 0; i < 16; i++)
                {
                    buttonsstep2[i].Enabled = tmp;
                }
                setButtonEnable(buttonInAllUnits2, 0);
                setButtonEnable(buttonbyrep2, 0);
                setButtonEnable(buttonRepeatAll2, 0);
                this.textBoxAutoIncrement2.Enabled = tmp;
                tabStep2.Text = "#Step 2#";
            }
        }

        private void CheckStep2Enable_CheckedChanged(object sender, EventArgs e)
        {
            EnableChangeStep2();
        }

        /// <summary>
        /// Only the exact, case-sensitive text "S1" selects S1. Any other text, including an empty
        /// box, falls through to S2. The second argument is 0 for S1 and 1 for S2, the same source
        /// index the setTask methods pass to getPulseAllUnitsIncrementRep.
        /// </summary>
        private void comboStep1FChange()
        {
            if (this.comboStep1F.Text.Equals("S1"))
            {
                colorStimChStep1(Step1PP.S1Ch);
                Step1SetUnitNumber(Step1PP.S1ChAddNum, 0);
            }

            else
            {
                colorStimChStep1(Step1PP.S2Ch);
                Step1SetUnitNumber(Step1PP.S2ChAddNum, 1);
            }
        }

        private void comboStep1F_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The channel colouring and unit number are set for the new source first; the by-rep
            // colours and the auto-increment text are refreshed after that.
            comboStep1FChange();
            setByRepColorStep1();
            setAutoIncTextStep1();
        }

        /// <summary>
        /// Mirror of comboStep1FChange using Step2PP.
        /// </summary>
        private void comboStep2FChange()
        {
            if (this.comboStep2F.Text.Equals("S1"))
            {
                colorStimChStep2(Step2PP.S1Ch);
                Step2SetUnitNumber(Step2PP.S1ChAddNum, 0);
            }

            else
            {
                colorStimChStep2(Step2PP.S2Ch);
                Step2SetUnitNumber(Step2PP.S2ChAddNum, 1);
            }
        }

        private void comboStep2F_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboStep2FChange();
            setByRepColorStep2();
            setAutoIncTextStep2();
        }

        /*******制御関係*******/
        public float calcXValF( float x1, float y1, float x2, float y2, float y)
        {
            // Solves the line through (x1,y1) and (x2,y2) for the x at which it reaches y. It
            // computes slope m=(y2-y1)/(x2-x1), intercept b=y1-m*x1, then x=(y-b)/m, in double,
            // and casts the result to float. For example, (0,0), (2,4) and y=2 give m=2, b=0, x=1.
            // Equal y values or equal x values give an infinite or NaN result rather than an
            // exception.
            float fenmo = (float)(((double)y2 - y1) / ((double)x2 - x1));
            float result = (float)((y - (y1 - (double)fenmo * x1)) / fenmo);
            return result;
        }

        /// <summary>
        /// Maps a channel index to an output line number by switching on ch+1. An input of -1 gives
        /// 24, 0..7 give 16..23, 8..15 give 8..15, and anything else also gives 24. For example, ch
        /// 3 matches case 4 and returns 19.
        /// </summary>
        private int getPOch(int ch)
        {
            switch (ch + 1)
            {
                case 0:
                    return 24;
                case 1:
                    return 16;
                case 2:
                    return 17;
                case 3:
                    return 18;
                case 4:
                    return 19;
                case 5:
                    return 20;
                case 6:
                    return 21;
                case 7:
                    return 22;
                case 8:
                    return 23;
                case 9:
                    return 8;
                case 10:
                    return 9;
                case 11:
                    return 10;
                case 12:
                    return 11;
                case 13:
                    return 12;
                case 14:
                    return 13;
                case 15:
                    return 14;
                case 16:
                    return 15;
                default:
                    return 24;
            }
        }

        private void poTaskStimChSelect()
        {
            acquisition.POTask();
        }

        //Step1
        private void setTaskStep1()
        {
            // Builds the two-channel amplitude buffer for Step 1 and configures the output task.
            // After the first four lines, ChannelStart1 holds getPOch(S1Ch) and ChannelStart2
            // holds getPOch(S2Ch). The local names are crossed, so go by the assignments.
            int i, j, ch_len;
            PulseParameters tmp;
            float[] vol_ary, vol_ary2;
            int S1ch = getPOch(Step1PP.S2Ch);
            int S2ch = getPOch(Step1PP.S1Ch);
            acquisition.ChannelStart1 = S2ch;
            acquisition.ChannelStart2 = S1ch;
            // From the first trace on, each source whose by-rep flag is set gets an array
            // incremented for loop getLoop()-1, with source index 0 for S1 and 1 for S2. Before
            // that, and for sources without the flag, the stored base arrays are used unchanged.
            if (timer.getnowtrace() >= 1)
            {
                tmp = Step1PP;
                if (tmp.addIncrementByRepS1 != 0)
                {
                    vol_ary = getPulseAllUnitsIncrementRep(Step1PP, 0, timer.getLoop()-1);
                }
                else
                {
                    vol_ary = tmp.PulseAmplitudeAry;
                }
                tmp = Step1PP;
                if (tmp.addIncrementByRepS2 != 0)
                {
                    vol_ary2 = getPulseAllUnitsIncrementRep(Step1PP, 1, timer.getLoop() - 1);
                }
                else
                {
                    vol_ary2 = tmp.PulseAmplitudeAryS2;
                }
            }
            else
            {
                tmp = Step1PP;
                vol_ary = tmp.PulseAmplitudeAry;
                vol_ary2 = tmp.PulseAmplitudeAryS2;
            }
            int ary2len = vol_ary2.Length;
            int arylen = vol_ary.Length;
            // ch_len is the length of the longer array, so neither source is cut short; the
            // shorter one is padded with zeros in the loop below.
            if (arylen < ary2len)
            {
                ch_len = ary2len;
            }
            else
            {
                ch_len = arylen;
            }
            int AOch_len = ch_len * 2;
            Step1PP.PulseAmplitudeAryS1S2 = new float[AOch_len];

            //pulse arrayを2ch分に合成
            for (i = 0; i < AOch_len; i = i + 2)
            {
                // Even slots take S1 and odd slots take S2 for sample j=i/2. For example, S1
                // [a0,a1,a2] and S2 [b0,b1] give ch_len 3 and the buffer [a0,b0,a1,b1,a2,0].
                j = i >> 1;
                float amp;
                if (arylen <= j)
                {
                    Step1PP.PulseAmplitudeAryS1S2[i] = 0;
                }
                else
                {
                    // Each amplitude is multiplied by 0.04 and rounded to two decimals, so 125
                    // becomes 5 and 37 becomes 1.48.
                    amp = (float)Math.Round(vol_ary[j] * 0.04, 2);
                    Step1PP.PulseAmplitudeAryS1S2[i] = amp;
                }
                if (ary2len <= j)
                {
                    Step1PP.PulseAmplitudeAryS1S2[i+1] = 0;
                }
                else
                {
                    amp = (float)Math.Round(vol_ary2[j]* 0.04, 2);
                    Step1PP.PulseAmplitudeAryS1S2[i+1] = amp;
                }
            }
            tmp = Step1PP;
            if (tmp.repeatAll != 0) 
            {
                // The repeat count is tracetimems divided by ch_len*0.05, rounded to one decimal
                // and then truncated by the int cast. For example, tracetimems 1000 and ch_len 200
                // give 1000/10 = 100. It is stored in Step1PP.repeat, where aoTaskStep1 reads it
                // later.
                int repeatTime = (int)Math.Round((tracetimems / ((float)ch_len * (double)0.05f)),1);
                Step1PP.repeat = repeatTime;
                tmp = Step1PP;
                acquisition.TaskAORepeatSet(ch_len,tmp.PulseAmplitudeAryS1S2,tmp.repeat);
            }
            else
            {
                // Without repeatAll the buffer is set once with no repeat count, and
                // Step1PP.repeat keeps whatever value it already had.
                acquisition.TaskAOSet(ch_len, tmp.PulseAmplitudeAryS1S2);
            }
        }

        private void aoTaskStep1()
        {
            int i, j, ch_len;
            PulseParameters tmp;

            float[] vol_ary, vol_ary2;
            // With repeatAll set, this rebuilds the interleaved buffer the same way setTaskStep1
            // does, so any by-rep increments follow the current loop. It then starts the buffer
            // with AORepeatTask, using the repeat count setTaskStep1 stored rather than computing
            // a new one.
            if (Step1PP.repeatAll != 0)
            {
                int S1ch = getPOch(Step1PP.S2Ch);
                int S2ch = getPOch(Step1PP.S1Ch);
                acquisition.ChannelStart1 = S2ch;
                acquisition.ChannelStart2 = S1ch;
                if (timer.getnowtrace() >= 1)
                {
                    tmp = Step1PP;
                    if (tmp.addIncrementByRepS1 != 0)
                    {
                        vol_ary = getPulseAllUnitsIncrementRep(Step1PP, 0, timer.getLoop() - 1);
                    }
                    else
                    {
                        vol_ary = tmp.PulseAmplitudeAry;
                    }
                    tmp = Step1PP;
                    if (tmp.addIncrementByRepS2 != 0)
                    {
                        vol_ary2 = getPulseAllUnitsIncrementRep(Step1PP, 1, timer.getLoop() - 1);
                    }
                    else
                    {
                        vol_ary2 = tmp.PulseAmplitudeAryS2;
                    }
                }
                else
                {
                    tmp = Step1PP;
                    vol_ary = tmp.PulseAmplitudeAry;
                    vol_ary2 = tmp.PulseAmplitudeAryS2;
                }
                int ary2len = vol_ary2.Length;
                int arylen = vol_ary.Length;
                if (arylen < ary2len)
                {
                    ch_len = ary2len;
                }
                else
                {
                    ch_len = arylen;
                }
                int AOch_len = ch_len * 2;
                Step1PP.PulseAmplitudeAryS1S2 = new float[AOch_len];

                //pulse arrayを2ch分に合成
                for (i = 0; i < AOch_len; i = i + 2)
                {
                    j = i >> 1;
                    float amp;
                    if (arylen <= j)
                    {
                        Step1PP.PulseAmplitudeAryS1S2[i] = 0;
                    }
                    else
                    {
                        amp = (float)Math.Round(vol_ary[j] * 0.04, 2);
                        Step1PP.PulseAmplitudeAryS1S2[i] = amp;
                    }
                    if (ary2len <= j)
                    {
                        Step1PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                    }
                    else
                    {
                        amp = (float)Math.Round(vol_ary2[j] * 0.04, 2);
                        Step1PP.PulseAmplitudeAryS1S2[i + 1] = amp;
                    }
                }
                tmp = Step1PP;
                acquisition.AORepeatTask(ch_len, tmp.PulseAmplitudeAryS1S2, tmp.repeat);
            }
            else
            {
                // Without repeatAll, it sleeps for half the current buffer length times 0.05 ms
                // and then calls teisiOnlyAO. For example, 400 entries give 200*0.05 = 10 ms. The
                // integer halving happens before the multiply.
                Thread.Sleep((int)((float)(Step1PP.PulseAmplitudeAryS1S2.Length / 2) * (double)0.05f));
                acquisition.teisiOnlyAO();
                return;
            }

        }
        private void setTaskStep1S1()
        {
            int i, ch_len;
            PulseParameters tmp;

            // S1-only version of setTaskStep1. ChannelStart2 is set directly to 24, the value
            // getPOch returns outside its table. ch_len is just the S1 array length.
            int S1ch = getPOch(Step1PP.S1Ch);
            acquisition.ChannelStart1 = S1ch;
            acquisition.ChannelStart2 = 24;
            
            float[] vol_ary;
            if (timer.getnowtrace() >= 1)
            {
                tmp = Step1PP;
                if (tmp.addIncrementByRepS1 != 0)
                {
                    vol_ary = getPulseAllUnitsIncrementRep(Step1PP, 0, timer.getLoop() - 1);
                }
                else
                {
                    vol_ary = tmp.PulseAmplitudeAry;
                }
            }
            else
            {
                vol_ary = Step1PP.PulseAmplitudeAry;
            }
            int arylen2 = vol_ary.Length;
            ch_len = arylen2;
            int AOch_len2 = ch_len * 2;
            Step1PP.PulseAmplitudeAryS1S2 = new float[AOch_len2];
            // S1 amplitudes go in even slots and zeros in odd slots, so S1 [125, 50] gives [5, 0,
            // 2, 0].
            for (i = 0; i < AOch_len2; i = i + 2)
            {
                int k = i >> 1;
                float amp = (float)Math.Round(vol_ary[k] * 0.04, 2);

                Step1PP.PulseAmplitudeAryS1S2[i] = amp;
                Step1PP.PulseAmplitudeAryS1S2[i + 1] = 0;
            }
            tmp = Step1PP;
            if (tmp.repeatAll != 0)
            {
                // Same repeat formula as setTaskStep1, with ch_len taken from S1 alone.
                int repeatTime = (int)Math.Round((tracetimems / ((float)ch_len * (double)0.05f)), 1);
                Step1PP.repeat = repeatTime;
                tmp = Step1PP;
                acquisition.TaskAORepeatSet(ch_len, tmp.PulseAmplitudeAryS1S2, tmp.repeat);
            }
            else
            {
                acquisition.TaskAOSet(ch_len, tmp.PulseAmplitudeAryS1S2);
            }
        }

        private void aoTaskStep1S1()
        {
            int i;
            float[] vol_ary ;
            int ch_len;

            // S1-only counterpart of aoTaskStep1. With repeatAll set, it rebuilds the S1-and-zero
            // buffer for the current loop and starts it with the stored repeat count. Otherwise it
            // sleeps in proportion to the buffer length and then calls teisiOnlyAO.
            if (Step1PP.repeatAll != 0)
            {
                PulseParameters tpp = Step1PP;
                int S1ch = getPOch(tpp.S1Ch);
                acquisition.ChannelStart1 = S1ch;
                acquisition.ChannelStart2 = 24;
                //pulse arrayを2ch分に合成

                if (timer.getnowtrace() >= 1)
                {
                    tpp = Step1PP;
                    if (tpp.addIncrementByRepS1 != 0)
                    {
                        vol_ary = getPulseAllUnitsIncrementRep(Step1PP, 0, timer.getLoop() - 1);
                    }
                    else
                    {
                        vol_ary = tpp.PulseAmplitudeAry;
                    }
                }
                else
                {
                    vol_ary = Step1PP.PulseAmplitudeAry;
                }
                int arylen2 = vol_ary.Length;
                ch_len = arylen2;
                int AOch_len2 = ch_len * 2;
                Step1PP.PulseAmplitudeAryS1S2 = new float[AOch_len2];
                for (i = 0; i < AOch_len2; i = i + 2)
                {
                    int k = i >> 1;
                    float amp = (float)Math.Round(vol_ary[k] * 0.04, 2);

                    Step1PP.PulseAmplitudeAryS1S2[i] = amp;
                    Step1PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                }
                tpp = Step1PP;
                acquisition.AORepeatTask(ch_len, tpp.PulseAmplitudeAryS1S2, tpp.repeat);
            }
            else
            {
                Thread.Sleep((int)((float)(Step1PP.PulseAmplitudeAryS1S2.Length / 2) * (double)0.05f));
                acquisition.teisiOnlyAO();
                return;
            }
        }

        private void setTaskStep1S2()
        {
            int i, ch_len;
            PulseParameters tmp;
            // S2-only version of setTaskStep1. ChannelStart1 is set directly to 24, and the by-rep
            // array uses source index 1 with the addIncrementByRepS2 flag.
            int S2ch = getPOch(Step1PP.S2Ch);
            acquisition.ChannelStart1 = 24;

            acquisition.ChannelStart2 = S2ch;

            float[] vol_ary;
            if (timer.getnowtrace() >= 1)
            {
                tmp = Step1PP;
                if (tmp.addIncrementByRepS2 != 0)
                {
                    vol_ary = getPulseAllUnitsIncrementRep(Step1PP, 1, timer.getLoop() - 1);
                }
                else
                {
                    vol_ary = tmp.PulseAmplitudeAryS2;
                }
            }
            else
            {
                vol_ary = Step1PP.PulseAmplitudeAryS2;
            }
            int arylen2 = vol_ary.Length;
            ch_len = arylen2;
            int AOch_len2 = ch_len * 2;
            Step1PP.PulseAmplitudeAryS1S2 = new float[AOch_len2];
            // Amplitudes land in odd slots with zeros in even slots, so S2 [125] gives [0, 5].
            for (i = 0; i < AOch_len2; i = i + 2)
            {
                int k = i >> 1;
                float amp = (float)Math.Round(vol_ary[k] * 0.04, 2);

                Step1PP.PulseAmplitudeAryS1S2[i] = 0;
                Step1PP.PulseAmplitudeAryS1S2[i + 1] = amp;

            }
            tmp = Step1PP;
            if (tmp.repeatAll != 0)
            {
                // Same repeat formula as setTaskStep1, with ch_len taken from S2 alone.
                int repeatTime = (int)Math.Round((tracetimems / ((float)ch_len * (double)0.05f)), 1);
                Step1PP.repeat = repeatTime;
                tmp = Step1PP;
                acquisition.TaskAORepeatSet(ch_len, tmp.PulseAmplitudeAryS1S2, tmp.repeat);
            }
            else
            {
                acquisition.TaskAOSet(ch_len, tmp.PulseAmplitudeAryS1S2);
            }
        }

    }


}
