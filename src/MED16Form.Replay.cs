using System;

namespace MelleVik
{
    public partial class MED16Form
    {
        /// <summary>
        /// Replays the open file from the Play or Rec button: with the channels chosen on the
        /// replay buttons, the replay filters, the thresholds and the EP cursors, each block in the chosen traces and times is read,
        /// analysed and drawn, until the range ends or Stop or Pause is pressed. A paused replay
        /// keeps its place, and Play goes on from there. Rec exports the blocks to name + ".csv",
        /// or name + ".short" in the short form, in the replay export folder.
        /// </summary>
        private void LoadData()
        {
            byte paused = PauseTyuu;
            ReplayTyuuDisable();
            if (paused == 0)
            {
                GetSelectCh();
                readerSettei();
            }
            reader.selectch = int.Parse(SelectOneCh);
            if (rectf != 0)
            {
                reader.fileopen(textBoxExportDireReplay.Text + "\\" + textBoxExportfilenameReplay.Text + (reader.shortExportOn != 0 ? ".short" : ".csv"));
            }
            do
            {
                readData();
                progressMessage();
                DrawChartLoad();
                DelaySleep();
                Module1.glfwPollEvents();
            }
            while (PlayTyuu != 0 && reader.isLastBlockReplay() == 0);
            if (rectf != 0)
            {
                reader.fileclose();
                rectf = 0;
                reader.rectf = 0;
                // A paused export ends, as a stopped one does.
                PauseTyuu = 0;
            }
            if (PauseTyuu == 0)
            {
                StopTyuuDisable();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// >> of either panel, in a paused or stopped replay: reads, analyses and draws the next
        /// block of the chosen traces and times, with its trace and time. At the end of the range
        /// it stays there. A stopped replay starts at the first block.
        /// </summary>
        private void toolStripButtonNext_Click(object sender, EventArgs e)
        {
            StepReplay(false);
        }

        /// <summary>
        /// << of either panel: goes back one block. The analysis of a replay adds up block by
        /// block, so the range is read again from its first block up to the block before the one
        /// shown (NowSeleIndex - 1). At the first block it stays there.
        /// </summary>
        private void toolStripButtonBack_Click(object sender, EventArgs e)
        {
            StepReplay(true);
        }

        /// <summary>
        /// One step of a replay: the stepping layout (NextTyuuDisable), the block drawn and its
        /// labels shown, and the layout at the end of a replay (EndTyuuDisable) once the range is
        /// done. The replay counts as paused, so Play goes on from the block shown.
        /// </summary>
        private void StepReplay(bool back)
        {
            if (readerActive == 0)
            {
                return;
            }
            int shown = reader.NowSeleIndex - 1;
            if (back || PauseTyuu == 0)
            {
                readerSettei();
                PauseTyuu = 1;
            }
            NextTyuuDisable();
            do
            {
                readData();
            }
            while (back && PlayTyuu != 0 && reader.NowSeleIndex < shown);
            progressMessage();
            DrawChartLoad();
            if (reader.isLastBlockReplay() != 0)
            {
                EndTyuuDisable();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Gives the reader the replay filters, the thresholds and the EP cursors, and rewinds it
        /// to its first block.
        /// </summary>
        private void readerSettei()
        {
            LPF = isFilterComboBoxNoneLPF(comboBoxLPFReplay) != 0 ? 0 : 1;
            HPF = isFilterComboBoxNoneHPF(comboBoxHPFReplay) != 0 ? 0 : 1;
            reader.setFilter(getFilterComboBoxValueLPF(comboBoxLPFReplay), getFilterComboBoxValueHPF(comboBoxHPFReplay), LPF, HPF);
            reader.setThresh(yPThreshAry, yMThreshAry, PostAry);
            reader.setEP(EPThreshAry1, EPThreshAry2);
            reader.ResetBuffers();
        }

        /// <summary>
        /// Estimates the spike thresholds of an opened file, as thresholdKeisann does for a
        /// recording: its first blocks (up to 40000 points a channel) are read with the replay
        /// filters, the quietest 2000-point window of each channel gives mean -+ 5.5 RMS, and the
        /// reader gets the thresholds. Returns 1 when the file holds no whole window, else 0. The
        /// caller rewinds the reader with ResetBuffers.
        /// </summary>
        private int thresholdKeisannLoad()
        {
            readerSettei();
            reader.KaisiPoint = 0;
            reader.OwariPoint = 10000;
            while (reader.NowBlock < 4 && reader.NowBlock < reader.AllBlock)
            {
                reader.readHeader();
                reader.readData();
            }
            int windows = Math.Min(40000, reader.DrawChartMaxIndex) / 2000;
            if (windows == 0)
            {
                return 1;
            }
            for (int ch = 0; ch < 16; ch++)
            {
                float minRms = float.MaxValue;
                for (int w = 0; w < windows; w++)
                {
                    double[] data = reader.ChannelData[ch];
                    float mean = 0f;
                    for (int i = w * 2000; i < w * 2000 + 2000; i++)
                    {
                        mean += (float)data[i] / 2000f;
                    }
                    float rms = 0f;
                    for (int i = w * 2000; i < w * 2000 + 2000; i++)
                    {
                        rms += (float)Math.Pow(data[i] - mean, 2.0);
                    }
                    rms = (float)Math.Sqrt(rms / 2000.0);
                    if (minRms > rms)
                    {
                        minRms = rms;
                        yMThreshAry[ch] = (float)(mean - rms * 550.0 / 100.0);
                        yPThreshAry[ch] = (float)(mean + rms * 550.0 / 100.0);
                    }
                }
                PostAry[ch] = 0.5f;
            }
            int selectch = int.Parse(SelectOneCh);
            textBoxThreshold.Text = yMThreshAry[selectch].ToString("F3");
            textBoxEp1.Text = EPThreshAry1[selectch].ToString("F3");
            textBoxEp2.Text = EPThreshAry2[selectch].ToString("F3");
            reader.setThresh(yPThreshAry, yMThreshAry, PostAry);
            GC.KeepAlive(this);
            return 0;
        }
    }
}
