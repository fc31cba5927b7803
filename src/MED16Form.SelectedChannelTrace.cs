/*
 * Renders the selected channel's raw-data trace and its scale for MED16Form in two near-identical
 * variants: one reads replayed blocks through reader, the other reads live buffers through
 * acquisition. Each variant first settles the Y range, either typed or auto-scaled. It then draws
 * background, grid, trace, axes and threshold markers with OpenGL onto panelRawDataUp between
 * BeginRender and EndRender. Next it redraws axis titles, ticks and tick labels with GDI+ onto
 * scaleCanvas and shows that in pictureBoxRawData. DrawSelectCh picks the variant from ReplayMode
 * and the reader's and acquisition's flags, and DrawFreqSelectCh does the same for the frequency,
 * EP and ISI views chosen by Mode. Both variants share the form's graphcs, blackPen and drawFormat
 * fields, disposing and replacing the previous objects on each call.
 */
using System;
using static Module1;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MelleVik {
    public partial class MED16Form {

        /// <summary>
        /// Replay variant. It reads samples from reader.selectChAry[reader.selectch] and places the
        /// time window relative to reader.blockOffsetTime.
        /// </summary>
        private unsafe void DrawSelectChLoad() {
      var reader = this.reader;
      float num3;
      float num4;
      // With RawUpauto zero the Y range comes from the text boxes. Otherwise the auto-scale limits
      // of the selected channel, multiplied by RawUpYScale, are used and written back into the
      // text boxes, so later reads of the boxes see the same range.
      if (this.RawUpauto == 0) {
        num3 = this.checkText(this.textBoxRawYMax.Text);
        num4 = this.checkText(this.textBoxRawYMin.Text);
      }
      else {
        reader = this.reader;
        var autoScaleMax = (float)this.RawUpYScale * (float)this.getAmpYAutoScaleMax(reader.selectChAry[reader.selectch]);
        reader = this.reader;
        var autoScaleMin = (float)this.RawUpYScale * (float)this.getAmpYAutoScaleMin(reader.selectChAry[reader.selectch]);
        num3 = autoScaleMax;
        num4 = autoScaleMin;
        this.textBoxRawYMax.Text = autoScaleMax.ToString("0.00000");
        this.textBoxRawYMin.Text = autoScaleMin.ToString("0.00000");
            }

      // Pixels per Y unit, read from the text boxes after any auto-scale write above. Example:
      // height 400, max 100 and min -100 give 2 pixels per unit.
      var num5 = (float)((double)this.panelRawDataUp.Height / ((double)this.checkText(this.textBoxRawYMax.Text) - (double)this.checkText(this.textBoxRawYMin.Text)));
      // A fresh adapter is built on the panel's device context for every draw, and all gl calls up
      // to EndRender below rely on it being current.
      this.GLAdapterSelectch = new OpenGLSimpleAdapter(GetDC((WindowHandle*)panelRawDataUp.Handle.ToPointer()));
      this.GLAdapterSelectch.BeginRender();
      // Maps one GL unit to one pixel with y growing downward, so y = 0 is the top edge of the
      // panel.
      glOrtho(0.0, (double)this.panelRawDataUp.Width, (double)this.panelRawDataUp.Height, 0.0, -1.0, 1.0);
      glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
      glClear(16640U);
      // Fills the whole panel with BackColor16 as one four-corner shape before the grid is drawn
      // over it.
      glBegin(9U);
      // Colours are converted from 0–255 byte components to the 0–1 intensities GL expects.
      glColor3d((double)this.BackColor16.R / byte.MaxValue, (double)this.BackColor16.G / byte.MaxValue, (double)this.BackColor16.B / byte.MaxValue);
            glVertex2d(0.0, 0.0);
      var num6 = (double)this.panelRawDataUp.Height + 0.0;
            glVertex2d(0.0, num6);
      var num7 = (double)this.panelRawDataUp.Width + 0.0;
            glVertex2d(num7, num6);
            glVertex2d(num7, 0.0);
            glEnd();
            glColor3f((float)((uint)this.GridColor16.R / (double)byte.MaxValue), (float)((uint)this.GridColor16.G / (double)byte.MaxValue), (float)((uint)this.GridColor16.B / (double)byte.MaxValue));
            this.DivLine(0.0f, 0.0f, (float)this.panelRawDataUp.Width, (float)this.panelRawDataUp.Height);
            glLineWidth(1f);
      var num8 = 0.0f;
            glColor3f((float)this.LineColor16.R / (float)byte.MaxValue, (float)this.LineColor16.G / (float)byte.MaxValue, (float)this.LineColor16.B / (float)byte.MaxValue);
      // Pixel y of value zero, since the top edge stands for Y max. A sample v is drawn at num9 -
      // v*RawUpYScale*num5. With the numbers above, num9 is 200, and v = 50 at scale 1 lands at y
      // = 100.
      var num9 = (float)((double)num5 * (double)this.checkText(this.textBoxRawYMax.Text));
            reader = this.reader;
            var offsetSeconds = (double)reader.blockOffsetTime / 1000.0;
            // Time in seconds of the first held sample: the block offset in milliseconds is
            // converted to seconds, reduced by ten and clamped to zero, then half a second is
            // added once the offset reaches ten seconds. Example: 25000 ms gives 15.5; 5000 ms
            // gives 0.
            var num10 = (float)(offsetSeconds - 10.0);
      if (0.0 > (double)num10)
        num10 = 0.0f;
      else if (offsetSeconds >= 10.0)
        num10 += 0.5f;
      // Sample indices of the left and right edges, counting 20000 samples per second of the X
      // text-box range, relative to num10. Example: X min 14.5, X max 24.5 and num10 15.5 give
      // num11 = -20000 and num12 = 180000.
      var num11 = (int)(((double)this.checkText(this.textBoxRawXMin.Text) - (double)num10) * 20000.0);
      var num12 = (int)(((double)this.checkText(this.textBoxRawXMax.Text) - (double)this.checkText(this.textBoxRawXMin.Text)) * 20000.0 + (double)num11);
      // Horizontal pixels per sample over the whole visible span.
      var num13 = (float)(1.0 / (double)(num12 - num11) * (double)num7);
      // A window that starts before the first held sample shifts the trace right by that many
      // samples' width and starts reading at index zero. In the example above the trace begins a
      // tenth of the way across.
      if (num11 <= 0) {
        num8 = (float)(0.0 - (double)num11 * (double)num13);
        num11 = 0;
      }
            glBegin(1U);
      // Each pass draws one segment from sample index-1 to index. Samples at or beyond the array
      // length or DrawSelectChMaxIndex are skipped, and num8 advances only when a segment is
      // drawn.
      for (var index = num11 + 1; index < num12; ++index) {
        reader = this.reader;
        var numArray = reader.selectChAry[reader.selectch];
        if (numArray.Length > index && reader.DrawSelectChMaxIndex > index) {
          var num14 = num8;
          num8 += num13;
                    Line2D(num14, (float)((double)num9 + 0.0 - (double)(float)numArray[index - 1] * (double)(float)this.RawUpYScale * (double)num5), num8, (float)((double)num9 + 0.0 - (double)(float)numArray[index] * (double)(float)this.RawUpYScale * (double)num5), (float)num6, 0.0f);
                }
            }

            glEnd();
            // Black left and bottom border lines, drawn after the trace so they sit on top of it.
            glLineWidth(1f);
            glColor3d(0.0, 0.0, 0.0);
            glBegin(1U);
            glVertex2f(1f, 0.0f);
      var y = (float)num6;
            glVertex2f(1f, y);
            glEnd();
            glBegin(1U);
            glVertex2f(1f, y);
            glVertex2f((float)num7, y);
            glEnd();
      // Mode 1 draws the two EP threshold markers, turning each threshold times 20 into a pixel x
      // with the same num11 and num13 used for the trace. Modes 0 and 2 draw a horizontal
      // threshold line at the yMThreshAry value, scaled like a sample. Any other mode draws no
      // threshold.
      switch (this.Mode) {
        case 1:
          glLineWidth(1f);
                    glColor4f(1f, 0.0f, 0.0f, 1f);
          this.setEp1ThreshKiteitiDraw((float)((double)((this.EPThreshAry1[this.reader.selectch] * 20f - (float)num11) * num13) + 0.0), this.reader.selectch, num10);
          this.setEp2ThreshKiteitiDraw((float)((double)((this.EPThreshAry2[this.reader.selectch] * 20f - (float)num11) * num13) + 0.0), this.reader.selectch, num10);
          break;
        case 0:
        case 2:
          glLineWidth(1f);
                    glColor4f(1f, 0.0f, 0.0f, 1f);
                    this.LineThreshold(0.0f, (float)num7, (float)((double)num9 + 0.0 - (double)this.yMThreshAry[this.reader.selectch] * (double)(float)this.RawUpYScale * (double)num5), y, 0.0f);
          break;
      }

            // Ends the OpenGL pass; everything after this draws the scale with GDI+ onto
            // scaleCanvas.
            this.GLAdapterSelectch.EndRender();
            // The previous Graphics, pen and StringFormat are disposed before their fields are
            // replaced, so only the latest set stays alive.
            if (graphcs != null) graphcs.Dispose();
            graphcs = Graphics.FromImage(this.scaleCanvas);
      graphcs.Clear(Color.White);
      var num15 = this.checkText(this.textBoxRawXMax.Text);
      var num16 = this.checkText(this.textBoxRawXMin.Text);
      // Visible time span in seconds, formatted with six decimals.
      this.RawUpXaxis = ((float)((double)num15 - (double)num16)).ToString("F6");
            if (blackPen != null) blackPen.Dispose();
            blackPen = new Pen(Color.Black);
            var font1 = new Font(this.fonttitle, 9f);
      var stringFormat1 = new StringFormat();
            if (drawFormat != null) drawFormat.Dispose();
            drawFormat = stringFormat1;
            stringFormat1.Alignment = StringAlignment.Center;
      var num21 = this.YohakuTRaw;
      // Moves the origin to the middle of the left margin, halfway down the plot area of
      // panelRawDataUpDodai, then rotates so the Y title reads bottom to top.
      this.graphcs.TranslateTransform((float)(this.YohakuYRaw * 0.5 + (float)this.yokoidouRaw), (float)((double)this.tateidouRaw + (double)num21 * 0.5 + ((double)this.panelRawDataUpDodai.Height - (double)num21 * 2.0) * 0.5));
            graphcs.RotateTransform(-90f);
      var YUnit = this.RawUpYUnit;
      // Only the μV and mV units get a Y title; any other unit leaves it blank.
      if (YUnit.Equals("μV"))
                graphcs.DrawString("Potential (uV)", font1, Brushes.Black, -20f, -40f, drawFormat); else if (YUnit.Equals("mV"))
                graphcs.DrawString("Potential (mV)", font1, Brushes.Black, -20f, -40f, drawFormat);
            graphcs.ResetTransform();
      var num22 = (float)((double)this.panelRawDataUpDodai.Width - (double)this.YohakuYRaw * 2.0);
      var num23 = this.YohakuYRaw;
            graphcs.DrawString("seconds", font1, Brushes.Black, (float)((double)this.yokoidouRaw + (double)num22 * 0.5 + (double)num23), (float)((double)this.tateidouRaw + (double)this.panelRawDataUpDodai.Height - (double)this.YohakuTRaw * 0.5), drawFormat);
      var font2 = new Font(this.fontscale, 8f);
      // Plot rectangle on the scale canvas: num25 and num27 are its left and top, and num28 and
      // num29 its width and height. It is inset by the margins and shifted by yokoidouRaw and
      // tateidouRaw.
      var num24 = this.YohakuYRaw;
      var num25 = (float)((double)this.yokoidouRaw + (double)num24);
      var num26 = this.YohakuTRaw;
      var num27 = (float)((double)this.tateidouRaw + (double)num26);
      var num28 = (float)((double)this.panelRawDataUpDodai.Width - (double)num24 * 2.0);
      var num29 = (float)((double)this.panelRawDataUpDodai.Height - (double)num26 * 2.0);
      // Six X ticks split the width into five parts and five Y ticks split the height into four,
      // each tick 6 pixels long outside the plot.
      for (var index = 0; index <= 5; ++index) {
        var num30 = (float)((float)index * ((double)num28 / 5.0) + (double)num25);
        this.graphcs.DrawLine(this.blackPen, num30, (float)((double)num29 + (double)num27), num30, (float)((double)num29 + (double)num27 + 6.0));
      }

      for (var index = 0; index <= 4; ++index) {
        var num30 = (float)((float)index * ((double)num29 * 0.25) + (double)num27);
        this.graphcs.DrawLine(this.blackPen, num25, num30, num25 - 6f, num30);
      }

      var num33 = 6f;
      // Y labels run from num3 at the top to num4 at the bottom in quarter steps; for example, 100
      // and -100 give 100, 50, 0, -50, -100.
      var num37 = ((double)num3 - (double)num4) * 0.25;
      for (var index = 0; index <= 4; ++index) {
        this.drawFormat.Alignment = StringAlignment.Far;
        this.drawFormat.LineAlignment = StringAlignment.Center;
        var num30 = (float)((float)(4 - index) * num37 + (double)num4);
                this.graphcs.DrawString(num30.ToString("0.00"), font2, Brushes.Black, (float)((double)num25 - (double)num33), (float)((double)index * ((double)num29 * 0.25) + (double)num27), this.drawFormat);
      }

      // X labels run from X min to X max in fifths, written with the default float format; for
      // example, 0 to 10 gives 0, 2, 4, 6, 8, 10.
      double num32 = (float)(((double)num15 - (double)num16) / 5.0);
      var num34 = (float)((double)num29 + (double)num27 + (double)num33 + 1.0);
      for (var index = 0; index <= 5; ++index) {
        this.drawFormat.Alignment = StringAlignment.Center;
        this.drawFormat.LineAlignment = StringAlignment.Near;
                this.graphcs.DrawString(((float)((double)index * num32 + (double)num16)).ToString(), font2, Brushes.Black, (float)((double)index * num28 / 5.0 + (double)num25), num34, this.drawFormat);
      }
      font1.Dispose();
      font2.Dispose();
      this.pictureBoxRawData.Image = scaleCanvas;
            // Keeps the form reachable until the end of the method, after its window handle was
            // used to get the device context.
            GC.KeepAlive(this);
    }

    /// <summary>
    /// Chooses which raw trace to draw. In replay with a draw in progress it draws from the reader,
    /// but skips when NowSeleIndex is past NowBlock unless sizechange is set, and returns either
    /// way. Otherwise it draws from live acquisition only when acquisition.DrawFlag is nonzero.
    /// </summary>
    private void DrawSelectCh() {
      if ((int)this.ReplayMode != 0) {
        var reader = this.reader;
        if (reader.DrawInProgress != 0) {
          var fileReader = reader;
          if (fileReader.NowSeleIndex > fileReader.NowBlock && (int)this.sizechange == 0)
            return;
                    DrawSelectChLoad();
          return;
        }
      }
      if (acquisition.DrawFlag == 0)
        return;
            DrawSelectChRec();
    }

    /// <summary>
    /// Ends rendering on both the selected-channel and frequency adapters, so both must already
    /// have been created.
    /// </summary>
    private void OpenGLEND() {
      this.GLAdapterSelectch.EndRender();
      this.GLAdapterFreqch.EndRender();
    }

    /// <summary>
    /// Live variant of DrawSelectChLoad. It reads acquisition.selectChAry[selectCh] and places the
    /// window relative to timer.getTime(), with no half-second shift.
    /// </summary>
    private unsafe void DrawSelectChRec() {
      float num3;
      float num4;
      if (this.RawUpauto == 0) {
        num3 = this.checkText(this.textBoxRawYMax.Text);
        num4 = this.checkText(this.textBoxRawYMin.Text);
      }
      else {
        var autoScaleMax = (float)this.RawUpYScale * (float)this.getAmpYAutoScaleMax(this.acquisition.selectChAry[this.selectCh]);
        var autoScaleMin = (float)this.RawUpYScale * (float)this.getAmpYAutoScaleMin(this.acquisition.selectChAry[this.selectCh]);
        num3 = autoScaleMax;
        num4 = autoScaleMin;
        this.textBoxRawYMax.Text = autoScaleMax.ToString("0.00000");
        this.textBoxRawYMin.Text = autoScaleMin.ToString("0.00000");
            }

      var num5 = (float)((double)this.panelRawDataUp.Height / ((double)this.checkText(this.textBoxRawYMax.Text) - (double)this.checkText(this.textBoxRawYMin.Text)));
      this.GLAdapterSelectch = new OpenGLSimpleAdapter(GetDC((WindowHandle*)panelRawDataUp.Handle.ToPointer()));
      this.GLAdapterSelectch.BeginRender();
      glOrtho(0.0, (double)this.panelRawDataUp.Width, (double)this.panelRawDataUp.Height, 0.0, -1.0, 1.0);
      glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
      glClear(16640U);
      glBegin(9U);
      glColor3d((double)this.BackColor16.R / byte.MaxValue, (double)this.BackColor16.G / byte.MaxValue, (double)this.BackColor16.B / byte.MaxValue);
            glVertex2d(0.0, 0.0);
      var num6 = (double)this.panelRawDataUp.Height + 0.0;
            glVertex2d(0.0, num6);
      var num7 = (double)this.panelRawDataUp.Width + 0.0;
            glVertex2d(num7, num6);
            glVertex2d(num7, 0.0);
            glEnd();
            glColor3f((float)((uint)this.GridColor16.R / (double)byte.MaxValue), (float)((uint)this.GridColor16.G / (double)byte.MaxValue), (float)((uint)this.GridColor16.B / (double)byte.MaxValue));
            this.DivLine(0.0f, 0.0f, (float)this.panelRawDataUp.Width, (float)this.panelRawDataUp.Height);
            glLineWidth(1f);
      var num8 = 0.0f;
            glColor3f((float)this.LineColor16.R / (float)byte.MaxValue, (float)this.LineColor16.G / (float)byte.MaxValue, (float)this.LineColor16.B / (float)byte.MaxValue);
      var num9 = (float)((double)num5 * (double)this.checkText(this.textBoxRawYMax.Text));
      // Elapsed seconds minus ten, clamped to zero, so the window is placed as though the buffer
      // starts ten seconds before now.
      var num10 = (float)(this.timer.getTime() - 10.0);
      if (0.0 > (double)num10)
        num10 = 0.0f;
      var num11 = (int)(((double)this.checkText(this.textBoxRawXMin.Text) - (double)num10) * 20000.0);
      var num12 = (int)(((double)this.checkText(this.textBoxRawXMax.Text) - (double)this.checkText(this.textBoxRawXMin.Text)) * 20000.0 + (double)num11);
      var num13 = (float)(1.0 / (double)(num12 - num11) * (double)num7);
      if (num11 <= 0) {
        num8 = (float)(0.0 - (double)num11 * (double)num13);
        num11 = 0;
      }
            glBegin(1U);
      for (var index1 = num11 + 1; index1 < num12; index1++) {
        var numArray = this.acquisition.selectChAry[this.selectCh];
        if (numArray.Length> index1) {
          if (this.acquisition.DrawSelectChMaxIndex > index1) {
            float num16;
            float num17;
            // When DrawSelectChMaxIndex equals 200000 the buffer is read as a ring: logical index
            // i reads physical slot i + tail, wrapped by subtracting 200000. Example: tail 150000
            // and index1 60000 read slot 209999 - 200000 = 9999 for the first point and 10000 for
            // the second.
            if (this.acquisition.DrawSelectChMaxIndex == 200000) {
              var num14 = index1 - 1 + this.acquisition.tail;
              double num15;
              if (num14 >= 200000) {
                                num15 = (double)(num9 + 0.0) - (double)(float)numArray[index1 - 1 + this.acquisition.tail - 200000] * (double)(float)this.RawUpYScale * (double)num5;
              } else {
                                num15 = (double) (num9 + 0.0) - (double) (float) numArray[index1 - 1 + this.acquisition.tail] * (double) (float) this.RawUpYScale * (double) num5;
              }

              if (this.acquisition.tail + index1 >= 200000) {
                                num17 = (float) ((double) (num9 + 0.0) - (double) (float) numArray[index1 - 200000 + this.acquisition.tail] * (double) (float) this.RawUpYScale * (double) num5);
              } else {
                                num17 = (float) ((double) (num9 + 0.0) - (double) (float) numArray[index1 + this.acquisition.tail] * (double) (float) this.RawUpYScale * (double) num5);
              }

              num16 = (float) num15;
            } else {
                            // Below that count the buffer is read straight from index zero without
                            // rotation.
                            num16 = (float) ((double) (num9 + 0.0) - (double) (float) numArray[index1 - 1] * (double) (float) this.RawUpYScale * (double) num5);
                            num17 = (float) ((double) (num9 + 0.0) - (double) (float) numArray[index1] * (double) (float) this.RawUpYScale * (double) num5);
            }

            var num18 = num8;
            num8 += num13;
                        Line2D(num18, num16, num8, num17, (float)num6, 0.0f);
          }
        }
      }

            glEnd();
            glLineWidth(1f);
            glColor3d(0.0, 0.0, 0.0);
            glBegin(1U);
            glVertex2f(1f, 0.0f);
      var y = (float)num6;
            glVertex2f(1f, y);
            glEnd();
            glBegin(1U);
            glVertex2f(1f, y);
            glVertex2f((float)num7, y);
            glEnd();
            // Flushes the queued trace and border commands before the threshold markers are drawn.
            glFlush();
      switch (this.Mode) {
        case 1:
          glLineWidth(1f);
                    glColor4f(1f, 0.0f, 0.0f, 1f);
          this.setEp1ThreshKiteitiDraw((float)((double)((this.EPThreshAry1[this.selectCh] * 20f - (float)num11) * num13) + 0.0), this.selectCh, num10);
          this.setEp2ThreshKiteitiDraw((float)((double)((this.EPThreshAry2[this.selectCh] * 20f - (float)num11) * num13) + 0.0), this.selectCh, num10);
          break;
        case 0:
        case 2:
          glLineWidth(1f);
                    glColor4f(1f, 0.0f, 0.0f, 1f);
                    this.LineThreshold(0.0f, (float)num7, (float)((double)num9 + 0.0 - (double)this.yMThreshAry[this.selectCh] * (double)(float)this.RawUpYScale * (double)num5), y, 0.0f);
          break;
      }

            this.GLAdapterSelectch.EndRender();

            if (this.graphcs != null) this.graphcs.Dispose();
            this.graphcs = Graphics.FromImage(this.scaleCanvas);
            this.graphcs.Clear(Color.White);
      var num19 = this.checkText(this.textBoxRawXMax.Text);
      var num20 = this.checkText(this.textBoxRawXMin.Text);
      this.RawUpXaxis = ((float)((double)num19 - (double)num20)).ToString("F6");
            if (this.blackPen != null) this.blackPen.Dispose();
            this.blackPen = new Pen(Color.Black);
            var font1 = new Font(this.fonttitle, 9f);
      var stringFormat1 = new StringFormat();
            if (this.drawFormat != null) this.drawFormat.Dispose();
            this.drawFormat = stringFormat1;
            stringFormat1.Alignment = StringAlignment.Center;
      var num24 = this.YohakuTRaw;
      // Unlike the replay variant, the title and plot geometry here use pictureBoxRawData's size
      // instead of panelRawDataUpDodai's.
      this.graphcs.TranslateTransform((float)((double)this.YohakuYRaw * 0.5 + (double)this.yokoidouRaw), (float)((double)this.tateidouRaw + (double)num24 * 0.5 + ((double)this.pictureBoxRawData.Height - (double)num24 * 2.0) * 0.5));
            this.graphcs.RotateTransform(-90f);
      var YUnit = this.RawUpYUnit;
      if (YUnit.Equals("μV"))
                this.graphcs.DrawString("Potential (uV)", font1, Brushes.Black, -20f, -40f, this.drawFormat); else if (YUnit.Equals("mV"))
                this.graphcs.DrawString("Potential (mV)", font1, Brushes.Black, -20f, -40f, this.drawFormat);
            this.graphcs.ResetTransform();
      var num25 = (float)((double)this.pictureBoxRawData.Width - (double)this.YohakuYRaw * 2.0);
      var num26 = this.YohakuYRaw;
            this.graphcs.DrawString("seconds", font1, Brushes.Black, (float)((double)this.yokoidouRaw + (double)num25 * 0.5 + (double)num26), (float)((double)this.tateidouRaw + (double)this.pictureBoxRawData.Height - (double)this.YohakuTRaw * 0.5), this.drawFormat);
      var font2 = new Font(this.fontscale, 8f);
      var num27 = this.YohakuYRaw;
      var num28 = (float)((double)this.yokoidouRaw + (double)num27);
      var num29 = this.YohakuTRaw;
      var num30 = (float)((double)this.tateidouRaw + (double)num29);
      var num31 = (float)((double)this.pictureBoxRawData.Width - (double)num27 * 2.0);
      var num32 = (float)((double)this.pictureBoxRawData.Height - (double)num29 * 2.0);
      for (var index = 0; index <= 5; ++index) {
        var num33 = (float)((float)index * ((double)num31 / 5.0) + (double)num28);
        this.graphcs.DrawLine(this.blackPen, num33, (float)((double)num32 + (double)num30), num33, (float)((double)num32 + (double)num30 + 6.0));
      }

      for (var index = 0; index <= 4; ++index) {
        var num33 = (float)((float)index * ((double)num32 * 0.25) + (double)num30);
        this.graphcs.DrawLine(this.blackPen, num28, num33, num28 - 6f, num33);
      }

      var num36 = 6f;
      var num40 = ((double)num3 - (double)num4) * 0.25;
      for (var index = 0; index <= 4; ++index) {
        this.drawFormat.Alignment = StringAlignment.Far;
        this.drawFormat.LineAlignment = StringAlignment.Center;
        var num33 = (float)((float)(4 - index) * num40 + (double)num4);
                this.graphcs.DrawString(num33.ToString("0.00"), font2, Brushes.Black, (float)((double)num28 - (double)num36), (float)((double)index * ((double)num32 * 0.25) + (double)num30), this.drawFormat);
      }

      double num35 = (float)(((double)num19 - (double)num20) / 5.0);
      var num37 = (float)((double)num32 + (double)num30 + (double)num36 + 1.0);
      for (var index = 0; index <= 5; ++index) {
        this.drawFormat.Alignment = StringAlignment.Center;
        this.drawFormat.LineAlignment = StringAlignment.Near;
                this.graphcs.DrawString(((float)((double)index * num35 + (double)num20)).ToString(), font2, Brushes.Black, (float)((double)index * num31 / 5.0 + (double)num28), num37, this.drawFormat);
      }
      font1.Dispose();
      font2.Dispose();
      this.pictureBoxRawData.Image = this.scaleCanvas;
            GC.KeepAlive(this);
    }

    /// <summary>
    /// Draws the frequency, EP or ISI view for the selected channel, chosen by Mode 0, 1 or any
    /// other value. In replay with a draw in progress it draws from the reader; otherwise it draws
    /// from acquisition, and only when DrawFlag is set. Unlike DrawSelectCh there is no
    /// NowSeleIndex check. Any exception is written to the console and that draw is dropped.
    /// </summary>
    private void DrawFreqSelectCh() {
            try {
        if ((int)this.ReplayMode != 0 && this.reader.DrawInProgress != 0) {
          var num = this.Mode;
          switch (num) {
            case 0:
                            DrawFreqSelectChLoad();
              break;
            case 1:
                            DrawEPSelectChLoad();
              break;
            default:
                            DrawISISelectChLoad();
              break;
          }
        }
        else {
          if (this.acquisition.DrawFlag == 0)
            return;
          var num = this.Mode;
          switch (num) {
            case 0:
                            DrawFreqSelectChRec();
              break;
            case 1:
                            DrawEPSelectChRec();
              break;
            default:
                            DrawISISelectChRec();
              break;
          }
        }
      }
      catch (Exception ex) {
        Console.WriteLine((object)ex);
      }
    }
  }
}
