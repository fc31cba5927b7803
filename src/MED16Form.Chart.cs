using System;
using static Module1;

namespace MelleVik
{
    public partial class MED16Form
    {
        /// <summary>
        /// Draws the live charts: the 16 channels of the latest block in panelRawData1, then the
        /// selected channel and the spike-rate, EP or ISI chart below it.
        /// </summary>
        private void DrawChart()
        {
            followPresent(timer.getTime(), timer.getKeikaTime(), 0.0);
            Draw16ch(acquisition.ChannelData, null);
            DrawSelectCh();
            DrawFreqSelectCh();
            sizechange = 0;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The replay counterpart of DrawChart: the reader's latest block, with the channels that
        /// the file does not hold left empty.
        /// </summary>
        private void DrawChartLoad()
        {
            double now = reader.blockOffsetTime / 1000;
            followPresent(now, reader.getKeikaTimeSec() + 1, now >= double.Parse(RawUpXaxis) ? 0.5 : 0.0);
            Draw16ch(reader.ChannelData, reader.ACary);
            DrawSelectCh();
            DrawFreqSelectCh();
            sizechange = 0;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// While the selected-channel chart is on auto scale (double-click), its time window is
        /// RawUpXaxis seconds ending at the present, as comboBoxDurationSelectCh sets it (shifted
        /// by shift in replay); while the lower chart is, it runs from 0 to the elapsed time, as
        /// PanelFreq_DoubleClick sets it.
        /// </summary>
        private void followPresent(double now, double elapsed, double shift)
        {
            if (RawUpauto != 0)
            {
                double start = Math.Max(0.0, now - double.Parse(RawUpXaxis)) + shift;
                textBoxRawXMin.Text = start.ToString();
                textBoxRawXMax.Text = (start + double.Parse(RawUpXaxis)).ToString();
            }
            if (Freqauto != 0)
            {
                textBoxFreqXMin.Text = "0";
                textBoxFreqXMax.Text = elapsed.ToString();
            }
        }

        /// <summary>
        /// The empty frame of the 16 channel cells while recording.
        /// </summary>
        private void DrawWakuRec()
        {
            Draw16ch(null, null);
        }

        /// <summary>
        /// The empty frame of the 16 channel cells while replaying; a channel the open file does
        /// not hold gets no background.
        /// </summary>
        private void DrawWakuReplay()
        {
            Draw16ch(null, readerActive != 0 ? reader.ACary : null);
        }

        /// <summary>
        /// Draws the 16 channel cells of panelRawData1 with OpenGL, in the layout that
        /// panelRawData1_MouseClick hit-tests (UIType "C": two rows of 8, otherwise four rows of
        /// 4): background, grid and frame for each channel present, and, when data is given, its
        /// first RawXaxis milliseconds (20 points a millisecond) over +-RawYaxis uV, or over its
        /// own range when Rawauto is set. The selected channel's frame is red.
        /// </summary>
        private unsafe void Draw16ch(double[][] data, byte[] present)
        {
            float cellWidth = (panelRawData1.Width - 45) / 8;
            float cellHeight = (panelRawData1.Height - 15) / 2;
            if (!UIType.Equals("C"))
            {
                cellWidth = (panelRawData1.Width - 25) / 4;
                cellHeight = (panelRawData1.Height - 25) / 4;
            }
            OpenGLSimpleAdapter GLAdapter = new OpenGLSimpleAdapter(GetDC((HWND__*)panelRawData1.Handle.ToPointer()));
            GLAdapter.BeginRender();
            glOrtho(0.0, panelRawData1.Width, panelRawData1.Height, 0.0, -1.0, 1.0);
            glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
            glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
            int points = (int)(checkText(RawXaxis) * 20f);
            for (int ch = 0, offset = -35; ch < 16; ch++, offset += 5)
            {
                float left;
                float top;
                if (UIType.Equals("C"))
                {
                    left = ch < 8 ? ch * cellWidth + offset + 40 : (ch - 8) * cellWidth + offset;
                    top = ch < 8 ? 5f : cellHeight + 10f;
                }
                else
                {
                    int row = ch / 4;
                    left = (ch % 4) * cellWidth + offset + 40 - row * 20;
                    top = row * cellHeight + 5f + row * 5f;
                }
                if (present != null && present[ch] == 0)
                {
                    continue;
                }
                glBegin(GL_POLYGON);
                glColor3d(BackColor16.R / 255.0, BackColor16.G / 255.0, BackColor16.B / 255.0);
                glVertex2f(left, top);
                glVertex2f(left, top + cellHeight);
                glVertex2f(left + cellWidth, top + cellHeight);
                glVertex2f(left + cellWidth, top);
                glEnd();
                glColor3d(GridColor16.R / 255.0, GridColor16.G / 255.0, GridColor16.B / 255.0);
                DivLine(left, top, cellWidth, cellHeight);
                if (data != null && points > 1)
                {
                    double[] channel = data[ch];
                    int count = Math.Min(points, channel.Length);
                    float yMax = checkText(RawYaxis) / 1000f;
                    float yMin = -yMax;
                    if (Rawauto != 0)
                    {
                        double[] shown = new double[count];
                        Array.Copy(channel, shown, count);
                        yMax = getAmpYAutoScaleMax(shown);
                        yMin = getAmpYAutoScaleMin(shown);
                    }
                    float scale = cellHeight / (yMax - yMin);
                    float step = cellWidth / (count - 1);
                    glLineWidth(1f);
                    glColor3d(LineColor16.R / 255.0, LineColor16.G / 255.0, LineColor16.B / 255.0);
                    glBegin(GL_LINES);
                    for (int i = 1; i < count; i++)
                    {
                        Line2D(left + (i - 1) * step, top + (yMax - (float)channel[i - 1]) * scale,
                            left + i * step, top + (yMax - (float)channel[i]) * scale, top + cellHeight, top);
                    }
                    glEnd();
                }
                if (ch == selectCh)
                {
                    glColor3d(1.0, 0.0, 0.0);
                }
                else
                {
                    glColor3d(ChColor16.R / 255.0, ChColor16.G / 255.0, ChColor16.B / 255.0);
                }
                glLineWidth(1f);
                glBegin(GL_LINES);
                glVertex2f(left, top);
                glVertex2f(left + cellWidth, top);
                glVertex2f(left + cellWidth, top);
                glVertex2f(left + cellWidth, top + cellHeight);
                glVertex2f(left + cellWidth, top + cellHeight);
                glVertex2f(left, top + cellHeight);
                glVertex2f(left, top + cellHeight);
                glVertex2f(left, top);
                glEnd();
            }
            GLAdapter.EndRender();
            GC.KeepAlive(this);
        }
    }
}
