/*
 * Loads saved stim step tables from comma-separated files into the Step2 and MNL panels, and
 * handles the Play, Rec, Stop and Pause toolbar buttons for both live acquisition and file replay.
 * Replay is read in blocks of 500 time units, and a block is read only when it falls inside the
 * chosen trace and time range. Live acquisition computes per-channel DC offsets and an initial
 * noise-based threshold pair for 16 channels. OpenGL helpers draw trace segments, markers, grid
 * lines and threshold lines, each clipped to a vertical band between baseYPos and ly. The handlers
 * share the PlayTyuu, PauseTyuu and rectf flags with the reader and acquisition objects, so the
 * order in which those flags are set matters.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Fills the S1 slot of the Step2 panel from a comma-separated file. Lines from the third
        /// on that have exactly five fields become steps through setStepF. Other lines are only
        /// checked for the "by rep" and "repeat all the time" flags. Reading stops at end of file,
        /// when setStepF returns 0, or on any exception.
        /// </summary>
        private void setStimLastOneMemoryStep2F1(string filename)
        {
            // Switches the panel to S1 through its change handler before any step is loaded. The
            // final call reruns the handler after the read, whether the read ended normally or
            // through the catch.
            this.comboStep2F.Text = "S1";
            this.comboStep2FChange();
            try
            {
                using (StreamReader streamReader = new StreamReader(filename))
                {
                    // num is the 1-based number of the line just read. It goes up before the line
                    // is tested, so the first line counts as 1.
                    int num = 0;
                    int num2;
                    for (;;)
                    {
                        string text = streamReader.ReadLine();
                        if (text == null)
                        {
                            break;
                        }
                        num2 = num + 1;
                        num = num2;
                        string[] array = text.Split(new char[]
                        {
                            ','
                        });
                        if (num >= 3 && array.Length == 5)
                        {
                            num2 = num - 3;
                            int num3 = num2;
                            // Field 0 goes in as the second-to-last string argument and fields 1
                            // to 4 go in order, followed by the index, the Step2 unit combo, "1"
                            // and 0. The 0 passed right after Step2PP is what differs from the S2
                            // loader. A return of 0 from setStepF ends the whole file read, not
                            // just this line.
                            if (this.setStepF(this.Step2PP, 0, array[1], array[2], array[3], array[4], array[0], num3.ToString(), this.comboBoxUnit2, "1", 0) == 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            // The same two checks run once per field. Repeating them gives the
                            // same result as a single pass, because each only sets a flag to 1. A
                            // non-step line with too few fields throws an index exception here,
                            // and the catch turns that into the end of the read. Flags are only
                            // ever set, never cleared, so a value of 1 left from earlier stays.
                            for (int i = 0; i < array.Length; i++)
                            {
                                if (array[0].Equals("by rep") && array[1].Equals("True"))
                                {
                                    this.Step2PP.addIncrementByRepS1 = 1;
                                }
                                if (array[2].Equals("repeat all the time") && array[3].Equals("True"))
                                {
                                    this.Step2PP.repeatAll = 1;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether opening the file, a bad line or a setStepF exception, is
                // written to the console only. Steps loaded before the failure stay in place.
                Console.WriteLine("Stim Last One Error" + ex);
            }
            this.comboStep2FChange();
        }

        /// <summary>
        /// Same as the S1 loader, but it selects S2, passes 1 as the slot argument to setStepF, and
        /// sets addIncrementByRepS2 instead of addIncrementByRepS1. repeatAll is shared between
        /// both slots.
        /// </summary>
        private void setStimLastOneMemoryStep2F2(string filename)
        {
            this.comboStep2F.Text = "S2";
            this.comboStep2FChange();
            try
            {
                using (StreamReader streamReader = new StreamReader(filename))
                {
                    int num = 0;
                    int num2;
                    for (;;)
                    {
                        string text = streamReader.ReadLine();
                        if (text == null)
                        {
                            break;
                        }
                        num2 = num + 1;
                        num = num2;
                        string[] array = text.Split(new char[]
                        {
                            ','
                        });
                        if (num >= 3 && array.Length == 5)
                        {
                            num2 = num - 3;
                            int num3 = num2;
                            // The 1 after Step2PP is the S2 slot. The other arguments follow the
                            // same field mapping as the S1 loader.
                            if (this.setStepF(this.Step2PP, 1, array[1], array[2], array[3], array[4], array[0], num3.ToString(), this.comboBoxUnit2, "1", 0) == 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            int i = 0;
                            while (i < array.Length)
                            {
                                if (array[0].Equals("by rep") && array[1].Equals("True"))
                                {
                                    this.Step2PP.addIncrementByRepS2 = 1;
                                }
                                if (array[2].Equals("repeat all the time") && array[3].Equals("True"))
                                {
                                    this.Step2PP.repeatAll = 1;
                                }
                                i++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Stim Last One Error" + ex);
            }
            this.comboStep2FChange();
        }

        private void setStimLastOneMemoryMNLF1(string filename)
        {
            this.comboMNL.Text = "S1";
            this.comboStepMNLChange();
            try
            {
                using (StreamReader streamReader = new StreamReader(filename))
                {
                    int num = 0;
                    int num2;
                    for (;;)
                    {
                        string text = streamReader.ReadLine();
                        if (text == null)
                        {
                            break;
                        }
                        num2 = num + 1;
                        num = num2;
                        string[] array = text.Split(new char[]
                        {
                            ','
                        });
                        if (num >= 2 && array.Length == 5)
                        {
                            num2 = num - 2;
                            int num3 = num2;
                            // This call passes the MNL unit combo and 1 as the final argument,
                            // where the Step2 loaders pass 0. As before, a return of 0 stops the
                            // read.
                            if (this.setStepF(this.StepMPP, 0, array[1], array[2], array[3], array[4], array[0], num3.ToString(), this.comboBoxUnitM, "1", 1) == 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Stim Last One Error" + ex);
            }
            this.comboStepMNLChange();
        }

        /// <summary>
        /// Same as the MNL S1 loader but for slot S2, so the second setStepF argument is 1.
        /// </summary>
        private void setStimLastOneMemoryMNLF2(string filename)
        {
            this.comboMNL.Text = "S2";
            this.comboStepMNLChange();
            try
            {
                using (StreamReader streamReader = new StreamReader(filename))
                {
                    int num = 0;
                    int num2;
                    for (;;)
                    {
                        string text = streamReader.ReadLine();
                        if (text == null)
                        {
                            break;
                        }
                        num2 = num + 1;
                        num = num2;
                        string[] array = text.Split(new char[]
                        {
                            ','
                        });
                        if (num >= 2 && array.Length == 5)
                        {
                            num2 = num - 2;
                            int num3 = num2;
                            if (this.setStepF(this.StepMPP, 1, array[1], array[2], array[3], array[4], array[0], num3.ToString(), this.comboBoxUnitM, "1", 1) == 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Stim Last One Error" + ex);
            }
            this.comboStepMNLChange();
        }

        /// <summary>
        /// Returns 0.0 for any text that double.Parse rejects, which lets a blank or malformed box
        /// read as zero. Parsing uses the current culture's number format.
        /// </summary>
        private double getDoubleParse(string st)
        {
            double result;
            try
            {
                result = double.Parse(st);
            }
            catch (Exception)
            {
                result = 0.0;
            }
            return result;
        }

        /// <summary>
        /// Rewinds the replay position only when a file reader is active, then puts the toolbars
        /// into the stopped state.
        /// </summary>
        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            if (this.readerActive != 0)
            {
                // Resetting NowBlock and NowSeleIndex makes the next replay start again from the
                // first block instead of where it stopped.
                this.reader.NowBlock = 0;
                this.reader.NowSeleIndex = 0;
            }
            this.StopTyuuDisable();
        }

        /// <summary>
        /// The Pause button of either panel. The acquisition loop waits while PauseTyuu is set; a
        /// recording paused in its interval offers manual stimulation, and Play or Rec goes on.
        /// </summary>
        private void toolStripButtonPause_Click(object sender, EventArgs e)
        {
            this.PauseTyuuDisable();
        }

        /// <summary>
        /// Resumes stimulation after a pause. When the timer reports a current trace other than 0,
        /// the toolbar is disabled again, the stim pattern array is rebuilt and the channel
        /// selection task is reapplied. Then the first tick runs with acquisition.first set.
        /// </summary>
        private void TimerStart()
        {
            bool flag = this.timer.getnowtrace() != 0.0;
            if (flag)
            {
                this.PlayTyuuDisable();
                this.getStimPatternArray();
                this.poTaskStimChSelect();
            }
            // first is set to 1 before StimTimer_Tick_First so the acquisition treats the coming
            // tick as a restart.
            this.acquisition.first = 1;
            this.StimTimer_Tick_First();
        }

        /// <summary>
        /// In replay mode, Play reads the opened file again without recording. In live mode it
        /// either resumes a paused run or starts a new acquisition. Any exception is written to the
        /// console and the button state is left as it was at that point.
        /// </summary>
        private void toolStripButtonPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so a plain Play never writes the Entry-format export that Rec may
                // have switched on earlier.
                this.acquisition.endatExportOn = 0;
                bool flag = this.ReplayMode != 0;
                if (flag)
                {
                    bool flag2 = this.readerActive != 0;
                    if (flag2)
                    {
                        // rectf is cleared on both the form and the reader so the replay is only
                        // displayed, not exported.
                        this.rectf = 0;
                        this.reader.rectf = 0;
                        this.LoadData();
                    }
                }
                else
                {
                    this.rectf = 0;
                    // While paused, Play continues only when the MNL button reads "Start Stim".
                    // Otherwise the click does nothing.
                    bool flag3 = this.PauseTyuu != 0;
                    if (flag3)
                    {
                        bool flag4 = this.buttonMNL.Text.Equals("Start Stim");
                        if (flag4)
                        {
                            // The button is disabled and its text kept at "Start Stim". PlayTyuu
                            // is set and PauseTyuu cleared before TimerStart runs.
                            this.setButtonEnable(this.buttonMNL, 0);
                            this.buttonMNL.Text = "Start Stim";
                            this.PlayTyuu = 1;
                            this.PauseTyuu = 0;
                            this.PlayTyuuDisable();
                            this.TimerStart();
                        }
                    }
                    else
                    {
                        // For a fresh start, the flags are set before AcquisitionSetUp so the
                        // acquisition loop sees a running, unpaused state.
                        this.PlayTyuu = 1;
                        this.PauseTyuu = 0;
                        this.PlayTyuuDisable();
                        this.AcquisitionSetUp();
                    }
                }
            }
            catch (Exception e2)
            {
                Console.WriteLine(e2);
            }
        }

        /// <summary>
        /// Zero-pads a trace number to four digits, so 7 gives "0007", 42 gives "0042" and 315
        /// gives "0315". Values of 1000 and up keep all their digits, so 12345 stays "12345".
        /// </summary>
        public string traceHyouzi(int trace)
        {
            bool flag = trace >= 1000;
            string result;
            if (flag)
            {
                result = string.Concat(trace);
            }
            else
            {
                bool flag2 = trace >= 100;
                if (flag2)
                {
                    result = "0" + trace;
                }
                else
                {
                    bool flag3 = trace >= 10;
                    if (flag3)
                    {
                        result = "00" + trace;
                    }
                    else
                    {
                        result = "000" + trace;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the current trace as a 1-based, four-digit number, and the elapsed replay as
        /// hh:mm:ss.
        /// </summary>
        public void progressMessage()
        {
            this.labelRemainingTraceRep.Text = this.traceHyouzi(this.reader.traceNumberIndex + 1);
            // Each block counts as half a unit of getReplayRemaining's seconds. For example, block
            // index 7199 gives 7200 × 0.5 = 3600, which shows as "01:00:00".
            this.labelRemainingRep.Text = this.getReplayRemaining((double)(this.reader.traceBlockNumberIndex + 1) * 0.5);
        }

        /// <summary>
        /// Reads the next block of replay data that falls inside the trace and time range from the
        /// four range boxes. Any box that is not an integer throws from int.Parse, because there is
        /// no catch here.
        /// </summary>
        public void readData()
        {
            int msto = int.Parse(this.textBoxTimeTo.Text);
            int msfrom = int.Parse(this.textBoxTimeFrom.Text);
            int traceto = int.Parse(this.textBoxTraceTo.Text);
            int tracefrom = int.Parse(this.textBoxTraceFrom.Text);
            FileReader fileReader = this.reader;
            // The range is copied into the reader before setLastReplayBlock so the reader can work
            // out where replay must end.
            fileReader.tracefrom1 = tracefrom;
            fileReader.traceto1 = traceto;
            fileReader.msfrom1 = msfrom;
            fileReader.msto1 = msto;
            // Nothing is read once the reader reports the last replay block has been reached.
            this.reader.setLastReplayBlock();
            bool flag = this.reader.isLastBlockReplay() == 0;
            if (flag)
            {
                bool inRange = false;
                // Scans forward one header at a time until a block lies inside the range. The scan
                // stops early if Play is cleared, for example by Stop, and it polls GLFW events
                // between blocks so the window stays responsive during a long skip.
                do
                {
                    bool flag2 = this.PlayTyuu == 0;
                    if (flag2)
                    {
                        break;
                    }
                    this.reader.readHeader();
                    bool flag3 = this.inTraceTime(this.reader.NowBlock) != 0;
                    if (flag3)
                    {
                        inRange = true;
                        break;
                    }
                    this.reader.NowBlock++;
                    Module1.glfwPollEvents();
                }
                while (this.reader.isLastBlockReplay() == 0);
                if (inRange)
                {
                    // The start point inside the block is 20 points per time unit of the offset
                    // from the block's start time. With a From of 1250 and a block offset of 1000,
                    // KaisiPoint = 250 × 20 = 5000. An offset at or before the block start, or 500
                    // or more past it, starts at point 0.
                    double timeFrom = int.Parse(this.textBoxTimeFrom.Text);
                    double fromOffset = timeFrom - this.reader.blockOffsetTime;
                    if (fromOffset <= 0.0)
                    {
                        this.reader.KaisiPoint = 0;
                    }
                    else if (fromOffset < 500.0)
                    {
                        this.reader.KaisiPoint = (int)(fromOffset * 20.0);
                    }
                    else
                    {
                        this.reader.KaisiPoint = 0;
                    }
                    double timeTo = int.Parse(this.textBoxTimeTo.Text);
                    double toOffset = timeTo - this.reader.blockOffsetTime;
                    if (toOffset <= 0.0)
                    {
                        // The end point works the same way. An offset of 0 or less, or 500 or
                        // more, uses 10000, which is the whole block (500 × 20).
                        this.reader.OwariPoint = 10000;
                    }
                    else if (toOffset < 500.0)
                    {
                        this.reader.OwariPoint = (int)(toOffset * 20.0);
                    }
                    else
                    {
                        this.reader.OwariPoint = 10000;
                    }
                    this.reader.readData();
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns 1 when block blocknum lies inside the time window of some trace between
        /// TraceFrom and TraceTo. Each trace spans a whole number of 500-unit blocks, and within a
        /// trace the window covers blocks from TimeFrom/500 up to, but not including, TimeTo/500
        /// rounded up.
        /// </summary>
        public byte inTraceTime(int blocknum)
        {
            int num = int.Parse(this.textBoxTraceFrom.Text);
            int num2 = int.Parse(this.textBoxTraceTo.Text);
            int num3 = int.Parse(this.textBoxTimeFrom.Text);
            int num4 = int.Parse(this.textBoxTimeTo.Text);
            // num5 is the first block of the window within a trace, rounded down. num7 is the
            // block after the window's end, rounded up, so 1100 gives 3 and 1000 gives 2.
            int num5 = num3 / 500;
            int num6 = num4 / 500;
            int num7;
            bool flag = num6 < (double)num4 / 500.0;
            if (flag)
            {
                num7 = num6 + 1;
            }
            else
            {
                num7 = num6;
            }
            // num10 is the number of blocks per trace, DurationMax/500 rounded up. When the
            // division leaves a remainder, the negated division truncates toward zero, so 1 minus
            // it adds one block. For example, 1200 gives 1 + 2 = 3.
            double durationMax = this.reader.DurationMax;
            double num8 = durationMax / 500.0;
            int num9 = (int)num8;
            int num10;
            bool flag2 = (double)num9 < num8;
            if (flag2)
            {
                num10 = 1 - (int)(durationMax / -500.0);
            }
            else
            {
                num10 = num9;
            }
            int num11 = num;
            bool flag3 = num <= num2;
            if (flag3)
            {
                // num12 is the exclusive end block of the current trace's window, and num12 +
                // num13 is its start block. With 3 blocks per trace, From 600 and To 1100, trace 1
                // covers blocks 1 to 2 and trace 2 covers blocks 4 to 5.
                int num12 = (num - 1) * num10 + num7;
                int num13 = num5 - num7;
                // While blocknum lies before the window start or at or after its end, the check
                // moves on to the next trace. Tracing blocknum 4 with the numbers above: trace 1
                // fails because 4 >= 3, then trace 2 has start 4 and end 6, so the method returns
                // 1. Running past TraceTo returns 0, and an empty trace range (From > To) returns
                // 0 at once.
                while (num13 + num12 > blocknum || num12 <= blocknum)
                {
                    num11++;
                    num12 += num10;
                    bool flag4 = num11 > num2;
                    if (flag4)
                    {
                        return 0;
                    }
                }
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// With a repeat count that truncates to 1, the interval is the total time goukeiZikann,
        /// raised to 0.5 when it is below 1. For example, 0.2 gives 0.5 and 3 gives 3. Any other
        /// count uses intervalAll as it is.
        /// </summary>
        private float getIntervalAll(double repeat)
        {
            bool flag = (int)repeat == 1;
            float result;
            if (flag)
            {
                float num = this.goukeiZikann;
                result = ((num < 1f) ? 0.5f : num);
            }
            else
            {
                result = this.intervalAll;
            }
            return result;
        }

        /// <summary>
        /// Formats a count of seconds as hh:mm:ss, padding each part to two digits and dropping the
        /// fraction. For example, 3725.5 gives 1 hour, 125.5 left, 2 minutes and 5 seconds, so
        /// "01:02:05". Hours of 100 or more keep all their digits.
        /// </summary>
        private string getReplayRemaining(double time)
        {
            double num = Math.Floor(time / 3600.0);
            double num2 = time - num * 3600.0;
            double num3 = Math.Floor(num2 / 60.0);
            double num4 = Math.Floor(num2 - num3 * 60.0);
            string text = num.ToString();
            string text2 = num3.ToString();
            string text3 = num4.ToString();
            bool flag = text.Length == 1;
            if (flag)
            {
                text = "0" + text;
            }
            bool flag2 = text2.Length == 1;
            if (flag2)
            {
                text2 = "0" + text2;
            }
            bool flag3 = text3.Length == 1;
            if (flag3)
            {
                text3 = "0" + text3;
            }
            return string.Concat(new string[]
            {
                text,
                ":",
                text2,
                ":",
                text3
            });
        }

        /// <summary>
        /// Formats IntervalTime the same way as getReplayRemaining, so 59.9 gives "00:00:59".
        /// </summary>
        private string getIntervalRemaining()
        {
            double num = this.IntervalTime;
            double num2 = Math.Floor(num / 3600.0);
            num -= num2 * 3600.0;
            double num3 = Math.Floor(num / 60.0);
            double num4 = Math.Floor(num - num3 * 60.0);
            string text = num2.ToString();
            string text2 = num3.ToString();
            string text3 = num4.ToString();
            bool flag = text.Length == 1;
            if (flag)
            {
                text = "0" + text;
            }
            bool flag2 = text2.Length == 1;
            if (flag2)
            {
                text2 = "0" + text2;
            }
            bool flag3 = text3.Length == 1;
            if (flag3)
            {
                text3 = "0" + text3;
            }
            return string.Concat(new string[]
            {
                text,
                ":",
                text2,
                ":",
                text3
            });
        }

        /// <summary>
        /// Measures the DC offset of every channel. The channel arrays are reset, DCData runs 11
        /// times with only the last call flagged as the measuring pass, and the mean of the first
        /// 10000 samples of each of the 16 channels is then stored as dcOffsetValue. It always
        /// returns 0.
        /// </summary>
        private int DCOffsetKeisann()
        {
            this.acquisition.InitializeChannelArrays();
            int num = 0;
            // GLFW events are polled between passes so the window keeps responding while the
            // passes run.
            for (uint num2 = 11U; num2 > 0U; num2 -= 1U)
            {
                num++;
                byte sokuteiFlag = (byte)((num == 11) ? 1 : 0);
                this.acquisition.DCData(sokuteiFlag);
                Module1.glfwPollEvents();
            }
            // Averaging adds each sample divided by 10000 instead of dividing a sum. The result is
            // the same mean, computed from samples first narrowed to float. ChannelData must hold
            // at least 16 channels of 10000 samples each.
            double[] array3 = new double[16];
            int i = 0;
            do
            {
                array3[i] = 0.0;
                int j = 0;
                do
                {
                    array3[i] += (float)this.acquisition.ChannelData[i][j] / 10000.0;
                    j++;
                }
                while (j < 10000);
                i++;
            }
            while (i < 16);
            this.acquisition.dcOffsetValue = array3;
            GC.KeepAlive(this);
            return 0;
        }

        /// <summary>
        /// Splits the first 40000 samples of each channel into 20 windows of 2000 samples and keeps
        /// the window with the lowest RMS as the noise reference. The thresholds are that window's
        /// mean plus or minus 5.5 times its RMS. For example, a mean of 2 and an RMS of 10 give 2 -
        /// 55 = -53 and 2 + 55 = 57. The estimate runs only once, until isSetThresholdSyoki is set;
        /// later calls pass the current threshold arrays on, so thresholds the user sets are kept.
        /// </summary>
        private void thresholdKeisann()
        {
            // When the thresholds are already set, the form's three arrays are handed over as they
            // are, so changes made in the text boxes survive a restart.
            if (this.isSetThresholdSyoki)
            {
                this.acquisition.Pthre = this.yPThreshAry;
                this.acquisition.Mthre = this.yMThreshAry;
                this.acquisition.Postthre = this.PostAry;
                return;
            }
            float[] array = new float[16];
            float[] array2 = new float[16];
            int i = 0;
            do
            {
                float num = float.MaxValue;
                int j = 0;
                do
                {
                    float num2 = 0f;
                    float num3 = 0f;
                    int num4 = j;
                    // j < j + 2000 holds for every window start used here, so each window is
                    // always scanned.
                    bool flag = j < j + 2000;
                    if (flag)
                    {
                        double[] array3 = this.acquisition.ChannelData[i];
                        do
                        {
                            // The window mean builds up as the sum of sample/2000, with the total
                            // kept in single precision.
                            num2 = (float)((float)array3[num4] / 2000.0 + (double)num2);
                            num4++;
                        }
                        while (num4 < j + 2000);
                    }
                    int num5 = j;
                    bool flag2 = j < j + 2000;
                    if (flag2)
                    {
                        do
                        {
                            // Squared deviations from that mean are summed, so the square root
                            // after division by 2000 is the population RMS around the mean.
                            num3 = (float)((double)(float)Math.Pow((double)(float)this.acquisition.ChannelData[i][num5] - (double)num2, 2.0) + (double)num3);
                            num5++;
                        }
                        while (num5 < j + 2000);
                    }
                    num3 = (float)Math.Sqrt(num3 / 2000.0);
                    // Only a strictly quieter window replaces the thresholds, so on a tie the
                    // earlier window wins.
                    bool flag3 = num > num3;
                    if (flag3)
                    {
                        num = num3;
                        double num6 = (double)num3 * 550.0 / 100.0;
                        array[i] = (float)((double)num2 - num6);
                        array2[i] = (float)((double)num2 + num6);
                    }
                    j += 2000;
                }
                while (j < 40000);
                i++;
            }
            while (i < 16);
            int k = 0;
            // The threshold arrays are filled in place and every post value is set to 0.5. Any
            // code holding these same arrays sees the new values.
            float[] postAry = this.PostAry;
            float[] yPThreshAry = this.yPThreshAry;
            float[] yMThreshAry = this.yMThreshAry;
            do
            {
                yMThreshAry[k] = array[k];
                yPThreshAry[k] = array2[k];
                postAry[k] = 0.5f;
                k++;
            }
            while (k < 16);
            // Only the minus threshold of the selected channel is shown. The two EP boxes show
            // their current arrays, which this method does not change.
            this.textBoxThreshold.Text = this.yMThreshAry[this.selectCh].ToString("F3");
            this.textBoxEp1.Text = this.EPThreshAry1[this.selectCh].ToString("F3");
            this.textBoxEp2.Text = this.EPThreshAry2[this.selectCh].ToString("F3");
            float[] array4 = postAry;
            float[] array5 = yMThreshAry;
            AcquisitionNI acquisitionNI = this.acquisition;
            acquisitionNI.Pthre = yPThreshAry;
            acquisitionNI.Mthre = array5;
            acquisitionNI.Postthre = array4;
            // Setting this flag makes every later call take the pass-through path.
            this.isSetThresholdSyoki = true;
        }

        /// <summary>
        /// Starts a recording. In replay mode it re-reads the file and exports it as short or CSV.
        /// In live mode it resumes a paused run or starts acquisition with export on. A missing
        /// output folder or file name shows an alert and calls StopTyuuDisable instead of starting.
        /// </summary>
        private void toolStripButtonRec_Click(object sender, EventArgs e)
        {
            bool flag = this.ReplayMode != 0;
            if (flag)
            {
                bool flag2 = this.readerActive != 0;
                if (flag2)
                {
                    this.rectf = 1;
                    this.reader.rectf = 1;
                    // Any replay format other than "Short (16 bit)" selects CSV export, so exactly
                    // one of the two export flags is 1.
                    bool flag3 = this.comboBoxDataFormatReplay.Text.Equals("Short (16 bit)");
                    if (flag3)
                    {
                        this.reader.csvExportOn = 0;
                        this.reader.shortExportOn = 1;
                    }
                    else
                    {
                        this.reader.csvExportOn = 1;
                        this.reader.shortExportOn = 0;
                    }
                    // Without a folder, rectf is cleared again before the alert. When only the
                    // file name is missing, rectf stays 1.
                    bool flag4 = this.textBoxExportDireReplay.Text.Equals("");
                    if (flag4)
                    {
                        this.rectf = 0;
                        this.StopTyuuDisable();
                        new ShowAlertForm("Please specify an output folder.").ShowDialog();
                    }
                    else
                    {
                        bool flag5 = this.textBoxExportfilenameReplay.Text.Equals("");
                        if (flag5)
                        {
                            this.StopTyuuDisable();
                            new ShowAlertForm("Please specify an output file name.").ShowDialog();
                        }
                        else
                        {
                            this.LoadData();
                        }
                    }
                }
            }
            else
            {
                this.rectf = 1;
                bool flag6 = this.PauseTyuu != 0;
                if (flag6)
                {
                    // As with Play, a paused run continues only when the MNL button reads "Start
                    // Stim". On this path no folder check is made.
                    bool flag7 = this.buttonMNL.Text.Equals("Start Stim");
                    if (flag7)
                    {
                        this.setButtonEnable(this.buttonMNL, 0);
                        this.buttonMNL.Text = "Start Stim";
                        this.PlayTyuu = 1;
                        this.PauseTyuu = 0;
                        this.PlayTyuuDisable();
                        this.TimerStart();
                    }
                }
                else
                {
                    this.PlayTyuu = 1;
                    this.PauseTyuu = 0;
                    // Entry-format export is only switched on here. Other formats leave
                    // endatExportOn at the value Play last set.
                    bool flag8 = this.comboBoxDataFormat.Text.Equals("Entry (16 bit)");
                    if (flag8)
                    {
                        this.acquisition.endatExportOn = 1;
                    }
                    // PlayTyuu is already 1 at this check. The folder test decides between showing
                    // the alert and calling AcquisitionSetUp.
                    bool flag9 = this.textBoxExportDire.Text.Equals("");
                    if (flag9)
                    {
                        this.rectf = 0;
                        this.StopTyuuDisable();
                        new ShowAlertForm("Please specify an output folder.").ShowDialog();
                    }
                    else
                    {
                        this.PlayTyuuDisable();
                        this.AcquisitionSetUp();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the x at which the straight line through (x1, y1) and (x2, y2) reaches height y.
        /// For example, (0, 0) and (10, 20) give slope 2 and intercept 0, so y = 5 returns 2.5.
        /// </summary>
        public float calcXValStim(float x1, float y1, float x2, float y2, float y)
        {
            double num = (double)x2 - (double)x1;
            // A vertical segment has no slope, so its shared x is returned for any y.
            bool flag = num == 0.0;
            float result;
            if (flag)
            {
                result = x1;
            }
            else
            {
                float num2 = (float)(((double)y2 - (double)y1) / num);
                result = (float)(((double)y - ((double)y1 - (double)num2 * (double)x1)) / (double)num2);
            }
            return result;
        }

        /// <summary>
        /// Draws one segment as a GL_LINES pair (mode 1), clipped to the band from baseYPos up to
        /// ly. A segment wholly above ly or wholly below baseYPos draws nothing, and an end that
        /// crosses a band edge is moved to the crossing point found by calcXValStim.
        /// </summary>
        public void Line2DStim(float lastX, float lastY, float x, float y, float ly, float baseYPos)
        {
            Module1.glBegin(1U);
            // Both ends above ly, or both below baseYPos, skip every vertex. glBegin and glEnd
            // still pair up.
            bool flag = (double)ly < (double)y && (double)ly < (double)lastY;
            if (!flag)
            {
                bool flag2 = (double)baseYPos > (double)y && (double)baseYPos > (double)lastY;
                if (!flag2)
                {
                    // This case covers a segment crossing the whole band upward. With the band
                    // from 0 to 100, lastY = -10 at x 0 and y = 110 at x 12, the slope is 10, so
                    // the line runs from x 1 at height 0 to x 11 at height 100.
                    bool flag3 = (double)lastY < (double)baseYPos && (double)ly < (double)y;
                    if (flag3)
                    {
                        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
                        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
                    }
                    else
                    {
                        bool flag4 = (double)y < (double)baseYPos && (double)ly < (double)lastY;
                        if (flag4)
                        {
                            Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
                            Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
                        }
                        else
                        {
                            // Here only one end leaves the band, so the inside end is kept and the
                            // other end is moved onto the crossed edge.
                            bool flag5 = (double)lastY < (double)baseYPos && (double)baseYPos < (double)y;
                            if (flag5)
                            {
                                Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
                                Module1.glVertex2f(x, y);
                            }
                            else
                            {
                                bool flag6 = (double)y < (double)baseYPos && (double)baseYPos < (double)lastY;
                                if (flag6)
                                {
                                    Module1.glVertex2f(lastX, lastY);
                                    Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
                                }
                                else
                                {
                                    bool flag7 = (double)lastY < (double)ly && (double)ly < (double)y;
                                    if (flag7)
                                    {
                                        Module1.glVertex2f(lastX, lastY);
                                        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
                                    }
                                    else
                                    {
                                        bool flag8 = (double)y < (double)ly && (double)ly < (double)lastY;
                                        if (flag8)
                                        {
                                            Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
                                            Module1.glVertex2f(x, y);
                                        }
                                        else
                                        {
                                            // Both ends lie within the band, counting its edges,
                                            // so the segment is drawn unchanged.
                                            Module1.glVertex2f(lastX, lastY);
                                            Module1.glVertex2f(x, y);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Module1.glEnd();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same line inversion as calcXValStim, but without the vertical-segment case, so callers
        /// pass segments whose two x values differ.
        /// </summary>
        public float calcXVal(float x1, float y1, float x2, float y2, float y)
        {
            float num = (float)(((double)y2 - (double)y1) / ((double)x2 - (double)x1));
            return (float)(((double)y - ((double)y1 - (double)num * (double)x1)) / (double)num);
        }

        /// <summary>
        /// Draws a filled 6 × 6 square (GL_POLYGON, mode 9) centred on (x, y), but only when y lies
        /// within the band from baseYPos to ly, inclusive.
        /// </summary>
        public void RectPolygon(float x, float y, float ly, float baseYPos)
        {
            Module1.glBegin(9U);
            bool flag = (double)ly >= (double)y && (double)baseYPos <= (double)y;
            if (flag)
            {
                float num = x - 3f;
                float num2 = y - 3f;
                Module1.glVertex2f(num, num2);
                float num3 = y + 3f;
                Module1.glVertex2f(num, num3);
                float num4 = x + 3f;
                Module1.glVertex2f(num4, num3);
                Module1.glVertex2f(num4, num2);
            }
            Module1.glEnd();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws a triangle with its base 3 units past y and its apex 3 units before y, using the
        /// same in-band test as RectPolygon.
        /// </summary>
        public void TriPolygon(float x, float y, float ly, float baseYPos)
        {
            Module1.glBegin(9U);
            bool flag = (double)ly >= (double)y && (double)baseYPos <= (double)y;
            if (flag)
            {
                float num = y + 3f;
                Module1.glVertex2f(x - 3f, num);
                Module1.glVertex2f(x + 3f, num);
                Module1.glVertex2f(x, y - 3f);
            }
            Module1.glEnd();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same clipping as Line2DStim using calcXVal, but it emits only the vertices. The caller
        /// must have opened a glBegin line batch and must close it, so many segments can share one
        /// batch.
        /// </summary>
        public void Line2D(float lastX, float lastY, float x, float y, float ly, float baseYPos)
        {
            bool flag = (double)ly < (double)y && (double)ly < (double)lastY;
            if (!flag)
            {
                bool flag2 = (double)baseYPos > (double)y && (double)baseYPos > (double)lastY;
                if (!flag2)
                {
                    bool flag3 = (double)lastY < (double)baseYPos && (double)ly < (double)y;
                    if (flag3)
                    {
                        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                    }
                    else
                    {
                        bool flag4 = (double)y < (double)baseYPos && (double)ly < (double)lastY;
                        if (flag4)
                        {
                            Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                            Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                        }
                        else
                        {
                            bool flag5 = (double)lastY < (double)baseYPos && (double)baseYPos < (double)y;
                            if (flag5)
                            {
                                Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                                Module1.glVertex2f(x, y);
                            }
                            else
                            {
                                bool flag6 = (double)y < (double)baseYPos && (double)baseYPos < (double)lastY;
                                if (flag6)
                                {
                                    Module1.glVertex2f(lastX, lastY);
                                    Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                                }
                                else
                                {
                                    bool flag7 = (double)lastY < (double)ly && (double)ly < (double)y;
                                    if (flag7)
                                    {
                                        Module1.glVertex2f(lastX, lastY);
                                        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                                    }
                                    else
                                    {
                                        bool flag8 = (double)y < (double)ly && (double)ly < (double)lastY;
                                        if (flag8)
                                        {
                                            Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                                            Module1.glVertex2f(x, y);
                                        }
                                        else
                                        {
                                            Module1.glVertex2f(lastX, lastY);
                                            Module1.glVertex2f(x, y);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same as Line2D, but it opens and closes its own GL_LINES batch for the one segment.
        /// </summary>
        public void Line2DUnit(float lastX, float lastY, float x, float y, float ly, float baseYPos)
        {
            Module1.glBegin(1U);
            bool flag = (double)ly < (double)y && (double)ly < (double)lastY;
            if (!flag)
            {
                bool flag2 = (double)baseYPos > (double)y && (double)baseYPos > (double)lastY;
                if (!flag2)
                {
                    bool flag3 = (double)lastY < (double)baseYPos && (double)ly < (double)y;
                    if (flag3)
                    {
                        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                    }
                    else
                    {
                        bool flag4 = (double)y < (double)baseYPos && (double)ly < (double)lastY;
                        if (flag4)
                        {
                            Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                            Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                        }
                        else
                        {
                            bool flag5 = (double)lastY < (double)baseYPos && (double)baseYPos < (double)y;
                            if (flag5)
                            {
                                Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                                Module1.glVertex2f(x, y);
                            }
                            else
                            {
                                bool flag6 = (double)y < (double)baseYPos && (double)baseYPos < (double)lastY;
                                if (flag6)
                                {
                                    Module1.glVertex2f(lastX, lastY);
                                    Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
                                }
                                else
                                {
                                    bool flag7 = (double)lastY < (double)ly && (double)ly < (double)y;
                                    if (flag7)
                                    {
                                        Module1.glVertex2f(lastX, lastY);
                                        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                                    }
                                    else
                                    {
                                        bool flag8 = (double)y < (double)ly && (double)ly < (double)lastY;
                                        if (flag8)
                                        {
                                            Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
                                            Module1.glVertex2f(x, y);
                                        }
                                        else
                                        {
                                            Module1.glVertex2f(lastX, lastY);
                                            Module1.glVertex2f(x, y);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Module1.glEnd();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws a dashed grid inside the rectangle starting at (sitennx, sitenny) with size width1
        /// × height1. Dashes are 3 units long with a step of 6.
        /// </summary>
        public void DivLine(float sitennx, float sitenny, float width1, float height1)
        {
            Module1.glLineWidth(1f);
            // Four vertical lines at 1/5 to 4/5 of the width. With width 500 and origin 0 they
            // fall at x 100, 200, 300 and 400.
            for (int i = 1; i < 5; i++)
            {
                float num = sitenny;
                int num2 = 0;
                do
                {
                    double num3 = (double)(num + 3f);
                    // A dash that would end past the rectangle's edge is not drawn. Each line is
                    // also capped at 1000 dashes.
                    bool flag = num3 > (double)sitenny + (double)height1;
                    if (flag)
                    {
                        break;
                    }
                    Module1.glBegin(1U);
                    float num4 = (float)((double)width1 / 5.0 * (float)i + (double)sitennx);
                    Module1.glVertex2f(num4, num);
                    Module1.glVertex2f(num4, (float)num3);
                    Module1.glEnd();
                    num += 6f;
                    num2++;
                }
                while (num2 < 1000);
            }
            // Three horizontal lines at 1/4, 1/2 and 3/4 of the height, dashed in the same way
            // along the width.
            for (int j = 0; j < 3; j++)
            {
                float num5 = sitennx;
                int num6 = 0;
                do
                {
                    double num7 = (double)(num5 + 3f);
                    bool flag2 = num7 > (double)sitennx + (double)width1;
                    if (flag2)
                    {
                        break;
                    }
                    Module1.glBegin(1U);
                    float num8 = (float)((float)(j + 1) * ((double)height1 * 0.25) + (double)sitenny);
                    Module1.glVertex2f(num5, num8);
                    Module1.glVertex2f((float)num7, num8);
                    Module1.glEnd();
                    num5 += 6f;
                    num6++;
                }
                while (num6 < 1000);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws a horizontal line across widthd at height yThresh when it lies within the band,
        /// edges included.
        /// </summary>
        public void LineThreshold(float sitennx, float widthd, float yThresh, float ly, float baseYPos)
        {
            bool flag = (double)ly >= (double)yThresh && (double)baseYPos <= (double)yThresh;
            if (flag)
            {
                // A threshold exactly on an edge is moved 1 unit inward so the line is not hidden
                // by the band's border.
                bool flag2 = (double)yThresh <= (double)baseYPos;
                if (flag2)
                {
                    yThresh = baseYPos + 1f;
                }
                else
                {
                    bool flag3 = (double)yThresh >= (double)ly;
                    if (flag3)
                    {
                        yThresh = ly - 1f;
                    }
                }
                Module1.glBegin(1U);
                Module1.glVertex2f(sitennx, yThresh);
                Module1.glVertex2f((float)((double)sitennx + (double)widthd), yThresh);
                Module1.glEnd();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws a vertical line from height 0 to heightd at xzahyou when sitennx &lt;= xzahyou
        /// &lt;= widthd. Positions 0 and widthd are moved 1 unit inward.
        /// </summary>
        public void LineEP(float sitennx, float heightd, float xzahyou, float widthd)
        {
            bool flag = (double)widthd >= (double)xzahyou && (double)sitennx <= (double)xzahyou;
            if (flag)
            {
                bool flag2 = xzahyou == 0f;
                if (flag2)
                {
                    xzahyou += 1f;
                }
                bool flag3 = (double)xzahyou == (double)widthd;
                if (flag3)
                {
                    xzahyou -= 1f;
                }
                Module1.glBegin(1U);
                Module1.glVertex2f(xzahyou, 0f);
                Module1.glVertex2f(xzahyou, heightd);
                Module1.glEnd();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws the frame for the current mode, using the replay layout when ReplayMode is not 0
        /// and the recording layout otherwise.
        /// </summary>
        private void DrawWaku()
        {
            bool flag = this.ReplayMode != 0;
            if (flag)
            {
                this.DrawWakuReplay();
            }
            else
            {
                this.DrawWakuRec();
            }
        }

        /// <summary>
        /// Enables or disables all twelve colour, grid and default menu items of the three graphs
        /// together, with 0 disabling and any other value enabling.
        /// </summary>
        private void setPrefEnabled(byte tf)
        {
            bool enabled = tf != 0;
            this.MenuItemRawUpPrefLine.Enabled = enabled;
            this.MenuItemRawUpPrefBack.Enabled = enabled;
            this.MenuItemRawUpPrefGrid.Enabled = enabled;
            this.MenuItemRawUpPrefDefault.Enabled = enabled;
            this.MenuItemFreqPrefLine.Enabled = enabled;
            this.MenuItemFreqPrefBack.Enabled = enabled;
            this.MenuItemFreqPrefGrid.Enabled = enabled;
            this.MenuItemPrefDefault.Enabled = enabled;
            this.MenuItemRawPrefLine.Enabled = enabled;
            this.MenuItemRawPrefBack.Enabled = enabled;
            this.MenuItemRawPrefGrid.Enabled = enabled;
            this.MenuItemRawPrefDefalt.Enabled = enabled;
        }

        /// <summary>
        /// Puts both toolbars into the replay-running state. Only Stop, Pause and the mode button
        /// stay usable, the file and range inputs and the 16 channel buttons are locked, and only
        /// the delay combo stays editable.
        /// </summary>
        private void ReplayTyuuDisable()
        {
            this.setButtonEnablePlayButton(this.toolStripButtonPlay, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonNext, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonNext2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause2, 1);
            this.buttonFileOpen.Enabled = false;
            // The run flags are set to playing, not stopped and not paused, matching what readData
            // checks through PlayTyuu.
            this.PlayTyuu = 1;
            this.StopTyuu = 0;
            this.PauseTyuu = 0;
            this.textBoxFileName.Enabled = false;
            this.textBoxTraceFrom.Enabled = false;
            this.textBoxTimeFrom.Enabled = false;
            this.textBoxTraceTo.Enabled = false;
            this.textBoxTimeTo.Enabled = false;
            // buttonsrep must hold at least 16 buttons.
            for (int i = 0; i < 16; i++)
            {
                this.buttonsrep[i].Enabled = false;
            }
            this.comboBoxDelay.Enabled = true;
            this.comboBoxLPFReplay.Enabled = false;
            this.comboBoxHPFReplay.Enabled = false;
            this.setButtonEnablePlayButton(this.toolStripButtonMode, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch2, 0);
        }
    }
}
