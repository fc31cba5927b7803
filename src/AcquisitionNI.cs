using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelleVik
{
    /// <summary>
    /// Holds the acquisition buffers for 16 channels and the native DAQmx task and C file handles.
    /// The jagged arrays built in the constructor alias the per-channel fields, so writing through
    /// either one changes the same data.
    /// </summary>
    public class AcquisitionNI
    {
        unsafe private void* taskHandle1 = null;
        unsafe private void* taskHandleAnalog1 = null;
        public double[] Channel1Data = new double[50000];
        public double[] Channel2Data = new double[50000];
        public double[] Channel3Data = new double[50000];
        public double[] Channel4Data = new double[50000];
        public double[] Channel5Data = new double[50000];
        public double[] Channel6Data = new double[50000];
        public double[] Channel7Data = new double[50000];
        public double[] Channel8Data = new double[50000];
        public double[] Channel9Data = new double[50000];
        public double[] Channel10Data = new double[50000];
        public double[] Channel11Data = new double[50000];
        public double[] Channel12Data = new double[50000];
        public double[] Channel13Data = new double[50000];
        public double[] Channel14Data = new double[50000];
        public double[] Channel15Data = new double[50000];
        public double[] Channel16Data = new double[50000];
        /// <summary>
        /// Sized for 16 channels times 10000 samples.
        /// </summary>
        public double[] aryData = new double[160000];
        private int error = 0;
        private double INPUTRANGE = 5;
        private double INPUTRANGE2 = 5;
        /// <summary>
        /// Integer division: 1600 / 16 is 100 before it is converted to double.
        /// </summary>
        private double INPUTRANGEBairitu = 1600 / 16;
        public double[][] ChannelData = new double[16][];
        public double shortRate;
        
        public float[] Pthre = new float[16];
        public float[] Mthre = new float[16];
        public float[] Postthre = new float[16];
        public float[] EPline1 = new float[16];
        public float[] EPline2 = new float[16];

        int BlockNum = 0;

        public byte DrawFlag = 0;

        public byte endatExportOn = 0;
        /// <summary>
        /// Native C FILE pointers. They are closed through msvcrt fclose, so they must have been
        /// opened by the same C runtime.
        /// </summary>
        unsafe public _iobuf* file;
        unsafe public _iobuf* fileM;


        public Timer timer;
        public Filter filter;
        /// <summary>
        /// Static, so it is shared by every AcquisitionNI instance.
        /// </summary>
        public static Filter filterPre;
        private DetectSpike detectspike = new DetectSpike();
        public double spikeIndex = 0;
        public double[][] selectChAry = new double[16][];
        public double[] SelectchAry1 = new double[200000];
        public double[] SelectchAry2 = new double[200000];
        public double[] SelectchAry3 = new double[200000];
        public double[] SelectchAry4 = new double[200000];
        public double[] SelectchAry5 = new double[200000];
        public double[] SelectchAry6 = new double[200000];
        public double[] SelectchAry7 = new double[200000];
        public double[] SelectchAry8 = new double[200000];
        public double[] SelectchAry9 = new double[200000];
        public double[] SelectchAry10 = new double[200000];
        public double[] SelectchAry11 = new double[200000];
        public double[] SelectchAry12 = new double[200000];
        public double[] SelectchAry13 = new double[200000];
        public double[] SelectchAry14 = new double[200000];
        public double[] SelectchAry15 = new double[200000];
        public double[] SelectchAry16 = new double[200000];

        /// <summary>
        /// Spike解析
        /// </summary>
        public short[][] SpikeData = new short[16][];

        public short[] spike1ch = new short[172800];
        public short[] spike2ch = new short[172800];
        public short[] spike3ch = new short[172800];
        public short[] spike4ch = new short[172800];
        public short[] spike5ch = new short[172800];
        public short[] spike6ch = new short[172800];
        public short[] spike7ch = new short[172800];
        public short[] spike8ch = new short[172800];
        public short[] spike9ch = new short[172800];
        public short[] spike10ch = new short[172800];
        public short[] spike11ch = new short[172800];
        public short[] spike12ch = new short[172800];
        public short[] spike13ch = new short[172800];
        public short[] spike14ch = new short[172800];
        public short[] spike15ch = new short[172800];
        public short[] spike16ch = new short[172800];


        /// <summary>
        /// EP解析
        /// </summary>
        public short[][] EPAmpData = new short[16][];

        public short[] EpAmpChannel1 = new short[172800];
        public short[] EpAmpChannel2 = new short[172800];
        public short[] EpAmpChannel3 = new short[172800];
        public short[] EpAmpChannel4 = new short[172800];
        public short[] EpAmpChannel5 = new short[172800];
        public short[] EpAmpChannel6 = new short[172800];
        public short[] EpAmpChannel7 = new short[172800];
        public short[] EpAmpChannel8 = new short[172800];
        public short[] EpAmpChannel9 = new short[172800];
        public short[] EpAmpChannel10 = new short[172800];
        public short[] EpAmpChannel11 = new short[172800];
        public short[] EpAmpChannel12 = new short[172800];
        public short[] EpAmpChannel13 = new short[172800];
        public short[] EpAmpChannel14 = new short[172800];
        public short[] EpAmpChannel15 = new short[172800];
        public short[] EpAmpChannel16 = new short[172800];
        public double[] epKeikaTime = new double[172800];
        public int EpIndex = 0;

        /// <summary>
        /// タイム
        /// </summary>
        public int[][] TimeStampData = new int[16][];

        public int[] timestamp1ch = new int[1000000];
        public int[] timestamp2ch = new int[1000000];
        public int[] timestamp3ch = new int[1000000];
        public int[] timestamp4ch = new int[1000000];
        public int[] timestamp5ch = new int[1000000];
        public int[] timestamp6ch = new int[1000000];
        public int[] timestamp7ch = new int[1000000];
        public int[] timestamp8ch = new int[1000000];
        public int[] timestamp9ch = new int[1000000];
        public int[] timestamp10ch = new int[1000000];
        public int[] timestamp11ch = new int[1000000];
        public int[] timestamp12ch = new int[1000000];
        public int[] timestamp13ch = new int[1000000];
        public int[] timestamp14ch = new int[1000000];
        public int[] timestamp15ch = new int[1000000];
        public int[] timestamp16ch = new int[1000000];

        public int[] spikeCount = new int[16];
        public byte StimStop = 0;
        public int DrawChartMaxIndex = 0;
        public int DrawSelectChMaxIndex = 0;
        public byte FreqDrawTiming = 1;
        public byte EPDrawTiming = 1;
        public byte first = 0;
        public double[] spikeTime = new double[172800];
        public int ChannelStart1 = 24, ChannelStart2 = 24;
        public double[] dcOffsetValue = new double[16];
        public byte starttaskTF = 0;
        public int StimRepeat = 0;
        public int tail = 0, tailA = 0;

        /// <summary>
        /// Binds each jagged row to its named per-channel array. Initialize clears through these
        /// rows, so replacing a named array afterwards leaves the row pointing at the old one.
        /// </summary>
        public AcquisitionNI()//コンストラクタ
        {
            ChannelData[0] = Channel1Data;
            ChannelData[1] = Channel2Data;
            ChannelData[2] = Channel3Data;
            ChannelData[3] = Channel4Data;
            ChannelData[4] = Channel5Data;
            ChannelData[5] = Channel6Data;
            ChannelData[6] = Channel7Data;
            ChannelData[7] = Channel8Data;
            ChannelData[8] = Channel9Data;
            ChannelData[9] = Channel10Data;
            ChannelData[10] = Channel11Data;
            ChannelData[11] = Channel12Data;
            ChannelData[12] = Channel13Data;
            ChannelData[13] = Channel14Data;
            ChannelData[14] = Channel15Data;
            ChannelData[15] = Channel16Data;

            SpikeData[0] = spike1ch;
            SpikeData[1] = spike2ch;
            SpikeData[2] = spike3ch;
            SpikeData[3] = spike4ch;
            SpikeData[4] = spike5ch;
            SpikeData[5] = spike6ch;
            SpikeData[6] = spike7ch;
            SpikeData[7] = spike8ch;
            SpikeData[8] = spike9ch;
            SpikeData[9] = spike10ch;
            SpikeData[10] = spike11ch;
            SpikeData[11] = spike12ch;
            SpikeData[12] = spike13ch;
            SpikeData[13] = spike14ch;
            SpikeData[14] = spike15ch;
            SpikeData[15] = spike16ch;

            EPAmpData[0] = EpAmpChannel1;
            EPAmpData[1] = EpAmpChannel2;
            EPAmpData[2] = EpAmpChannel3;
            EPAmpData[3] = EpAmpChannel4;
            EPAmpData[4] = EpAmpChannel5;
            EPAmpData[5] = EpAmpChannel6;
            EPAmpData[6] = EpAmpChannel7;
            EPAmpData[7] = EpAmpChannel8;
            EPAmpData[8] = EpAmpChannel9;
            EPAmpData[9] = EpAmpChannel10;
            EPAmpData[10] = EpAmpChannel11;
            EPAmpData[11] = EpAmpChannel12;
            EPAmpData[12] = EpAmpChannel13;
            EPAmpData[13] = EpAmpChannel14;
            EPAmpData[14] = EpAmpChannel15;
            EPAmpData[15] = EpAmpChannel16;

            TimeStampData[0] = timestamp1ch;
            TimeStampData[1] = timestamp2ch;
            TimeStampData[2] = timestamp3ch;
            TimeStampData[3] = timestamp4ch;
            TimeStampData[4] = timestamp5ch;
            TimeStampData[5] = timestamp6ch;
            TimeStampData[6] = timestamp7ch;
            TimeStampData[7] = timestamp8ch;
            TimeStampData[8] = timestamp9ch;
            TimeStampData[9] = timestamp10ch;
            TimeStampData[10] = timestamp11ch;
            TimeStampData[11] = timestamp12ch;
            TimeStampData[12] = timestamp13ch;
            TimeStampData[13] = timestamp14ch;
            TimeStampData[14] = timestamp15ch;
            TimeStampData[15] = timestamp16ch;

            selectChAry[0] = SelectchAry1;
            selectChAry[1] = SelectchAry2;
            selectChAry[2] = SelectchAry3;
            selectChAry[3] = SelectchAry4;
            selectChAry[4] = SelectchAry5;
            selectChAry[5] = SelectchAry6;
            selectChAry[6] = SelectchAry7;
            selectChAry[7] = SelectchAry8;
            selectChAry[8] = SelectchAry9;
            selectChAry[9] = SelectchAry10;
            selectChAry[10] = SelectchAry11;
            selectChAry[11] = SelectchAry12;
            selectChAry[12] = SelectchAry13;
            selectChAry[13] = SelectchAry14;
            selectChAry[14] = SelectchAry15;
            selectChAry[15] = SelectchAry16;
        }


        public void setInputRange(double inputrange)
        {
            INPUTRANGE = inputrange;          
        }
        /// <summary>
        /// Replaces the filter with a new instance, which discards every channel's filter history.
        /// </summary>
        public void setFilter(float syuuhasuu1, float syuuhasuuH1, int LPF, int HPF)
        {
            filter = new Filter(syuuhasuu1, syuuhasuuH1, LPF, HPF);

        }
        /// <summary>
        /// Stores the caller's arrays by reference, so later edits by the caller change the
        /// thresholds in use. Each array should hold at least 16 entries.
        /// </summary>
        public void setThresh(float[] p, float[] m, float[] post)
        {
            Pthre = p;
            Mthre = m;
            Postthre = post;
        }
        public void setdcOffsetValue(double[] value)
        {
            dcOffsetValue = value;
        }
        public void setEP(float[] line1, float[] line2)
        {
            EPline1 = line1;
            EPline2 = line2;
        }

        /// <summary>
        /// Clears every buffer and counter for a new recording. This touches about 16 x 1.4 million
        /// elements, which is costly on the UI thread.
        /// </summary>
        public void Initialize()
        {
            BlockNum = 0;

            /// <summary>
            /// 生波形
            /// </summary>
            for (int i = 0; i < 16; i++)////16ch生波形
            {
                for (int j = 0; j < 50000; j++)
                {
                    ChannelData[i][j] = 0;
                }
            }

            /// <summary>
            /// 波形抜粋
            /// </summary>
            for (int k = 0; k < 16; k++)////16ch抜粋波形
            {
                for (int i = 0; i < 200000; i++)
                {
                    selectChAry[k][i] = 0;
                }
            }

            /// <summary>
            /// Spikeデータ
            /// </summary>
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 172800; j++)
                {
                    SpikeData[i][j] = 0;
                }
            }
            /// <summary>
            /// EPデータ
            /// </summary>
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 172800; j++)
                {
                    EPAmpData[i][j] = 0;
                }
            }


            /// <summary>
            /// timestamp
            /// </summary>
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 1000000; j++)
                {
                    TimeStampData[i][j] = 0;
                }
            }
            for (int i = 0; i < 172800; i++)
            {
                spikeTime[i] = 0.0;
            }
            for (int i = 0; i < 172800; i++)
            {
                epKeikaTime[i] = 0.0;
            }
            for (int i = 0; i < 16; i++)
            {
                spikeCount[i] = 0;
            }

            
            //配列
            spikeIndex = 0;
            DrawChartMaxIndex = 0;
            DrawSelectChMaxIndex = 0;
            //実ﾃﾞｰﾀ収得用ﾌﾗｸﾞ
            FreqDrawTiming = 1;
            // Here EPDrawTiming is set to 0, while its field starts at 1.
            EPDrawTiming = 0;
            // Marks the next block as the first of a recording.
            first = 1;

            EpIndex = 0;
        }
        /// <summary>
        /// Clears only the raw and excerpt waveforms and their draw indexes. Spike,
        /// evoked-potential and timestamp data are kept.
        /// </summary>
        public void InitializeChannelArrays()
        {
            BlockNum = 0;

            /// <summary>
            /// 生波形
            /// </summary>
            for (int i = 0; i < 16; i++)////16ch生波形
            {
                for (int j = 0; j < 50000; j++)
                {
                    ChannelData[i][j] = 0;
                }
            }
            /// <summary>
            /// 波形抜粋
            /// </summary>
            for (int k = 0; k < 16; k++)////16ch抜粋波形
            {
                for (int i = 0; i < 200000; i++)
                {
                    selectChAry[k][i] = 0;
                }
            }

            //配列
            DrawChartMaxIndex = 0;
            DrawSelectChMaxIndex = 0;
            tailA = 0;
            tail = 0;

        }
        /// <summary>
        /// Stops and clears the analog task. Returns 0 if a handle existed and 1 if not. The handle
        /// is reset to null, so a second call does nothing.
        /// </summary>
        unsafe public int TeisiAO()
        {
            if (taskHandleAnalog1 != null)
            {
                NativeMethods.DAQmxStopTask(taskHandleAnalog1);
                NativeMethods.DAQmxClearTask(taskHandleAnalog1);
                taskHandleAnalog1 = null;

                // Keeps this object alive until the native call has returned.
                GC.KeepAlive(this);

                return 0;
            }
            else
            {
                GC.KeepAlive(this);
                return 1;
            }
        }
        /// <summary>
        /// Stops the analog task but keeps it, so it can be started again. Use TeisiAO to release
        /// it.
        /// </summary>
        unsafe public int teisiOnlyAO()
        {
            if (taskHandleAnalog1 != null)
            {
                NativeMethods.DAQmxStopTask(taskHandleAnalog1);

                GC.KeepAlive(this);

                return 0;
            }
            else
            {
                GC.KeepAlive(this);
                return 1;
            }
        }
        /// <summary>
        /// Stops the acquisition task without clearing it, so it can be restarted. Teisi releases
        /// it.
        /// </summary>
        unsafe public int TeisiStoponly()
        {
            if (taskHandle1 != null)
            {
                NativeMethods.DAQmxStopTask(taskHandle1);


                GC.KeepAlive(this);

                return 0;
            }
            else
            {
                GC.KeepAlive(this);
                return 1;
            }
        }
        /// <summary>
        /// Stops and then clears the acquisition task. The stop has to come before the clear.
        /// Returns 0 when a handle was present.
        /// </summary>
        unsafe public int Teisi()
        {
            
            if (taskHandle1 != null)
            {
                NativeMethods.DAQmxStopTask(taskHandle1);

                NativeMethods.DAQmxClearTask(taskHandle1);
                taskHandle1 = null;

                GC.KeepAlive(this);

                return 0;
            }
            else
            {
                GC.KeepAlive(this);
                return 1;
            }
        }


        unsafe public void filecloseManual()
        {
            // fclose
            if (fileM != null)
            {
                NativeMethods.fclose(fileM);
                fileM = null;
            }
            GC.KeepAlive(this);

        }
        public byte getFreqDrawTiming()
        {
            return FreqDrawTiming;
        }

        unsafe public void fileclose()
        {

            // fclose
            if (file != null)
            {
                NativeMethods.fclose(file);
                // finishMethod runs again for the same recording when the window closes, or when
                // a loop paused and resumed ends, so the file must not be closed again.
                file = null;
            }

            GC.KeepAlive(this);

        }
        /// <summary>
        /// Sets the two channel start indexes, which both default to 24.
        /// </summary>
        public void setPOch(int S1, int S2)
        {
            ChannelStart1 = S1;
            ChannelStart2 = S2;
        }

        private short[] shortData = new short[160000];
        private byte[] fileHeader = new byte[123];
        private byte[] blockHeader = new byte[39];
        private double[] epMax = new double[16];
        private double[] epMin = new double[16];
        private byte epDone = 0;

        /// <summary>
        /// Creates and starts the acquisition task: 16 channels at 20 kHz, continuous, over the
        /// input range set by setInputRange (the form's comboInputRange, in microvolts at the
        /// electrode, times the amplifier gain INPUTRANGEBairitu at the board). shortRate becomes
        /// the bits per millivolt of the 16-bit recording over that range. Returns 1 on an error.
        /// </summary>
        unsafe public int AITask()
        {
            void* task = null;
            double range = INPUTRANGE * INPUTRANGEBairitu / 1000000.0;

            error = NativeMethods.DAQmxCreateTask("", &task);
            taskHandle1 = task;
            if (error >= 0) error = NativeMethods.DAQmxCreateAIVoltageChan(taskHandle1, "Dev1/ai0:15", "", NativeMethods.DAQmx_Val_Cfg_Default, -range, range, NativeMethods.DAQmx_Val_Volts, null);
            if (error >= 0) error = NativeMethods.DAQmxCfgSampClkTiming(taskHandle1, "", 20000.0, NativeMethods.DAQmx_Val_Rising, NativeMethods.DAQmx_Val_ContSamps, 200000);
            shortRate = 32767.0 / (INPUTRANGE / 1000.0);
            if (error >= 0) error = NativeMethods.DAQmxStartTask(taskHandle1);

            GC.KeepAlive(this);
            return error < 0 ? 1 : 0;
        }

        /// <summary>
        /// Starts the acquisition task again after TeisiStoponly, without setting it up anew.
        /// </summary>
        unsafe public void startTaskOnly()
        {
            NativeMethods.DAQmxStartTask(taskHandle1);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads point samples of all 16 channels into aryData, scan by scan. Returns 1 when the
        /// read fails or comes back short.
        /// </summary>
        unsafe private int readBlock(int point, double timeout)
        {
            int read = 0;
            fixed (double* p = aryData)
            {
                error = NativeMethods.DAQmxReadAnalogF64(taskHandle1, point, timeout, NativeMethods.DAQmx_Val_GroupByScanNumber, p, (uint)aryData.Length, &read, null);
            }
            return (error < 0 || read != point) ? 1 : 0;
        }

        /// <summary>
        /// Sample k of channel ch in aryData as millivolts at the electrode.
        /// </summary>
        private double getMilliVolt(int k, int ch)
        {
            return aryData[k * 16 + ch] * 1000.0 / INPUTRANGEBairitu;
        }

        private static short toShort(double value)
        {
            value = Math.Round(value);
            if (value > short.MaxValue) return short.MaxValue;
            if (value < short.MinValue) return short.MinValue;
            return (short)value;
        }

        /// <summary>
        /// One of the eleven reads of DCOffsetKeisann. Only the flagged read keeps its 10000
        /// samples per channel, unfiltered and with no offset taken off, in ChannelData.
        /// </summary>
        unsafe public void DCData(byte sokuteiFlag)
        {
            if (readBlock(10000, 10.0) == 0 && sokuteiFlag == 1)
            {
                for (int k = 0; k < 10000; k++)
                {
                    for (int ch = 0; ch < 16; ch++)
                    {
                        ChannelData[ch][k] = getMilliVolt(k, ch);
                    }
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads one 500 ms block during the interval between traces, so the device keeps its
        /// pace, and passes it through the filter so its state follows the signal; nothing is
        /// recorded or drawn. timeout is the read's timeout in seconds. Returns 1 on a sampling
        /// error.
        /// </summary>
        unsafe public int @readonly(int timeout)
        {
            if (readBlock(10000, timeout) != 0)
            {
                GC.KeepAlive(this);
                return 1;
            }
            for (int k = 0; k < 10000; k++)
            {
                for (int ch = 0; ch < 16; ch++)
                {
                    filter.filterSyori(ch, getMilliVolt(k, ch) - dcOffsetValue[ch]);
                }
            }
            GC.KeepAlive(this);
            return 0;
        }

        /// <summary>
        /// Records one block of the protocol: point samples per channel at 20 kHz, 10000 (500 ms)
        /// or, when remainingTime (seconds left in the trace) is under 0.5, the rest of the trace.
        /// Each sample is turned into millivolts at the electrode, dcOffsetValue is taken off and
        /// the result filtered. The filtered signal goes to ChannelData (a ring of 50000 per
        /// channel: DrawChartMaxIndex filled, tailA oldest once full) and selectChAry (a ring of
        /// 200000: DrawSelectChMaxIndex, tail), both restarting with each trace; spikes found by
        /// DetectSpike against Pthre/Mthre/Postthre add to SpikeData[ch][(int)spikeIndex] (spikes
        /// in each second of a trace, spikeTime its start in ms on the recording clock; spikeIndex
        /// grows by 0.5 a block) and to TimeStampData[ch] (samples at 20 kHz since the recording
        /// started, spikeCount[ch] of them); the EP amplitude of a trace, the largest minus the
        /// smallest filtered value between the cursors EPline1 and EPline2 (ms from the trace
        /// start), goes to EPAmpData[ch][EpIndex] in bits (shortRate per mV) with epKeikaTime the
        /// trace start in ms, once the block reaching the later cursor (or the trace's last block)
        /// is in. first set means this block starts a trace. timer tells the block's place; the
        /// caller advances it afterwards. While endatExportOn is set the block is written to the
        /// recording file. Returns 1 on a sampling error, 0 otherwise.
        /// </summary>
        unsafe public int Kiroku(double remainingTime)
        {
            int point = 10000;
            if (remainingTime < 0.5)
            {
                point = (int)Math.Round(remainingTime * 20000);
            }
            if (readBlock(point, 10.0) != 0)
            {
                GC.KeepAlive(this);
                return 1;
            }

            byte clear = 0;
            if (first == 1)
            {
                // A new trace: drawing starts again, the spike rate starts a new second and the
                // trace's EP is still to be measured.
                first = 0;
                clear = 1;
                DrawChartMaxIndex = 0;
                tailA = 0;
                DrawSelectChMaxIndex = 0;
                tail = 0;
                spikeIndex = Math.Ceiling(spikeIndex);
                epStart();
            }

            int traceSample = (int)Math.Round(timer.getTime() * 20000);
            int keikaSample = (int)Math.Round(timer.getKeikaTime() * 20000);
            int bin = (int)spikeIndex;
            if (spikeIndex == bin)
            {
                spikeTime[bin] = timer.getKeikaTime() * 1000.0;
            }
            int posA = DrawChartMaxIndex < 50000 ? DrawChartMaxIndex : tailA;
            int posS = DrawSelectChMaxIndex < 200000 ? DrawSelectChMaxIndex : tail;

            for (int k = 0; k < point; k++)
            {
                for (int ch = 0; ch < 16; ch++)
                {
                    double filtered = syoriSample(k, ch, posA, posS);
                    if (detectspike.detectSyori(ch, filtered, Pthre[ch], Mthre[ch], Postthre[ch]) == 1)
                    {
                        SpikeData[ch][bin]++;
                        TimeStampData[ch][spikeCount[ch]] = keikaSample + k;
                        spikeCount[ch]++;
                    }
                    epSyori(ch, traceSample + k, filtered);
                }
            }
            ringAdvance(point);
            spikeIndex += 0.5;

            if (epDone == 0 && (traceSample + point >= getEpEnd() || remainingTime <= 0.5))
            {
                for (int ch = 0; ch < 16; ch++)
                {
                    EPAmpData[ch][EpIndex] = (epMax[ch] >= epMin[ch]) ? toShort((epMax[ch] - epMin[ch]) * shortRate) : (short)0;
                }
                epKeikaTime[EpIndex] = timer.getTraceOffsetMsec();
                EpIndex++;
                epDone = 1;
            }

            if (endatExportOn != 0 && file != null)
            {
                writeBlock(file, (int)timer.getnowtrace(), timer.getnowblock(), timer.getTraceOffsetMsec(), timer.getTime() * 1000.0, point, clear, (byte)timer.getStep());
            }
            DrawFlag = 1;

            // Kiroku runs on the UI thread; the form's queue gets its turn once a block.
            Application.DoEvents();
            GC.KeepAlive(this);
            return 0;
        }

        /// <summary>
        /// Records one 500 ms block while manual stimulation runs: the same millivolt, offset and
        /// filter steps as Kiroku into ChannelData and selectChAry for drawing, without spike or
        /// EP analysis, and, while endatExportOn is set, the block into the file of
        /// fileopenManual (one trace; BlockNum counts its blocks from InitializeChannelArrays).
        /// Returns 1 on a sampling error, 0 otherwise.
        /// </summary>
        unsafe public int manualKiroku()
        {
            if (readBlock(10000, 10.0) != 0)
            {
                GC.KeepAlive(this);
                return 1;
            }
            int posA = DrawChartMaxIndex < 50000 ? DrawChartMaxIndex : tailA;
            int posS = DrawSelectChMaxIndex < 200000 ? DrawSelectChMaxIndex : tail;
            for (int k = 0; k < 10000; k++)
            {
                for (int ch = 0; ch < 16; ch++)
                {
                    syoriSample(k, ch, posA, posS);
                }
            }
            ringAdvance(10000);

            if (endatExportOn != 0 && fileM != null)
            {
                writeBlock(fileM, 0, BlockNum, 0.0, BlockNum * 500.0, 10000, (byte)(BlockNum == 0 ? 1 : 0), 0);
            }
            BlockNum++;
            DrawFlag = 1;

            // ManualLoop calls this in a tight loop on the UI thread.
            Application.DoEvents();
            GC.KeepAlive(this);
            return 0;
        }

        /// <summary>
        /// Takes sample k of channel ch of the block read: millivolts less the DC offset, kept as
        /// 16 bits for the file, then filtered into the rings of ChannelData and selectChAry from
        /// posA and posS. Returns the filtered value.
        /// </summary>
        private double syoriSample(int k, int ch, int posA, int posS)
        {
            double value = getMilliVolt(k, ch) - dcOffsetValue[ch];
            shortData[k * 16 + ch] = toShort(value * shortRate);
            double filtered = filter.filterSyori(ch, value);
            ChannelData[ch][(posA + k) % 50000] = filtered;
            selectChAry[ch][(posS + k) % 200000] = filtered;
            return filtered;
        }

        /// <summary>
        /// Moves the fill counts and ring starts of ChannelData and selectChAry past point new
        /// samples.
        /// </summary>
        private void ringAdvance(int point)
        {
            if (DrawChartMaxIndex < 50000)
            {
                DrawChartMaxIndex += point;
                if (DrawChartMaxIndex >= 50000)
                {
                    tailA = DrawChartMaxIndex - 50000;
                    DrawChartMaxIndex = 50000;
                }
            }
            else
            {
                tailA = (tailA + point) % 50000;
            }
            if (DrawSelectChMaxIndex < 200000)
            {
                DrawSelectChMaxIndex += point;
                if (DrawSelectChMaxIndex >= 200000)
                {
                    tail = DrawSelectChMaxIndex - 200000;
                    DrawSelectChMaxIndex = 200000;
                }
            }
            else
            {
                tail = (tail + point) % 200000;
            }
        }

        private void epStart()
        {
            epDone = 0;
            for (int ch = 0; ch < 16; ch++)
            {
                epMax[ch] = double.MinValue;
                epMin[ch] = double.MaxValue;
            }
        }

        /// <summary>
        /// Takes a filtered sample at traceSample (20 kHz from the trace start) into the EP
        /// extremes when it lies between the channel's cursors, which are in ms.
        /// </summary>
        private void epSyori(int ch, int traceSample, double filtered)
        {
            if (traceSample >= EPline1[ch] * 20 && traceSample <= EPline2[ch] * 20)
            {
                if (filtered > epMax[ch]) epMax[ch] = filtered;
                if (filtered < epMin[ch]) epMin[ch] = filtered;
            }
        }

        /// <summary>
        /// The sample, from the trace start, of the latest second cursor over all channels.
        /// </summary>
        private double getEpEnd()
        {
            double end = 0;
            for (int ch = 0; ch < 16; ch++)
            {
                if (EPline2[ch] * 20 > end) end = EPline2[ch] * 20;
            }
            return end;
        }

        /// <summary>
        /// Opens the protocol's recording file and writes its header: traces from timer, MaxBlock
        /// blocks of 500 ms a trace, DurationMax (ms) a trace, and timer's date. Mirrors
        /// fileopenManual; Kiroku then adds a block at a time while endatExportOn is set, and
        /// fileclose ends it.
        /// </summary>
        unsafe public void fileopen(string name, int MaxBlock, int DurationMax, Timer timer)
        {
            file = NativeMethods.fopen(name.Replace('\\', Path.DirectorySeparatorChar), "wb");
            if (file != null)
            {
                writeFileHeader(file, (int)timer.getTraceMax(), MaxBlock, DurationMax, timer);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Opens a manual stimulation's recording file: one trace of MaxBlock blocks and
        /// DurationMax ms, stamped with timer's date. manualKiroku adds the blocks and
        /// filecloseManual ends it.
        /// </summary>
        unsafe public void fileopenManual(string name, int MaxBlock, int DurationMax, Timer timer)
        {
            fileM = NativeMethods.fopen(name.Replace('\\', Path.DirectorySeparatorChar), "wb");
            if (fileM != null)
            {
                writeFileHeader(fileM, 1, MaxBlock, DurationMax, timer);
            }
            GC.KeepAlive(this);
        }

        private static int getDateValue(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Recording file format (.endat), as FileReader reads it; every number little-endian.
        /// A 123-byte file header: int32 traces, int32 blocks per trace, byte 0, double sampling
        /// rate (20000), double trace length in ms, double 0, double conversion factor (mV per
        /// bit), 64 channel flags (1 for channels 1 to 16), int16 year, byte month, byte day,
        /// int32 hour*10000+minute*100+second, int16 milliseconds, int64 0 (the date from the
        /// Timer's date strings). Then one block per 500 ms: a 39-byte block header (int32 trace
        /// number from 0, int32 block number within the trace, double trace start in ms on the
        /// recording clock, double block start in ms within the trace, int32 valid points per
        /// channel, byte 1 on a trace's first block else 0, byte user input 0, int32 block type
        /// 1, byte step, int32 data size 320000), then 10000 scans of 16 int16 samples, channel
        /// 1 first, in bits of conversionFactor mV; a shorter last block of a trace is padded
        /// with zeros.
        /// </summary>
        unsafe private void writeFileHeader(_iobuf* fp, int TraceMax, int MaxBlock, double DurationMax, Timer timer)
        {
            using (BinaryWriter bw = new BinaryWriter(new MemoryStream(fileHeader)))
            {
                bw.Write(TraceMax);
                bw.Write(MaxBlock);
                bw.Write((byte)0);
                bw.Write(20000.0);
                bw.Write(DurationMax);
                bw.Write(0.0);
                bw.Write(1.0 / shortRate);
                for (int ch = 0; ch < 64; ch++)
                {
                    bw.Write((byte)(ch < 16 ? 1 : 0));
                }
                bw.Write((short)getDateValue(timer.getYear()));
                bw.Write((byte)getDateValue(timer.getMonth()));
                bw.Write((byte)getDateValue(timer.getDay()));
                bw.Write(getDateValue(timer.getHour()) * 10000 + getDateValue(timer.getMinute()) * 100 + getDateValue(timer.getSecond()));
                bw.Write((short)getDateValue(timer.getMsec()));
                bw.Write((long)0);
            }
            fixed (byte* p = fileHeader)
            {
                NativeMethods.fwrite(p, (UIntPtr)1, (UIntPtr)fileHeader.Length, fp);
            }
        }

        /// <summary>
        /// Writes a block header and the block's samples from shortData, zeros after point scans.
        /// </summary>
        unsafe private void writeBlock(_iobuf* fp, int trace, int block, double traceOffset, double blockOffset, int point, byte clear, byte step)
        {
            using (BinaryWriter bw = new BinaryWriter(new MemoryStream(blockHeader)))
            {
                bw.Write(trace);
                bw.Write(block);
                bw.Write(traceOffset);
                bw.Write(blockOffset);
                bw.Write(point);
                bw.Write(clear);
                bw.Write((byte)0);
                bw.Write(1);
                bw.Write(step);
                bw.Write(shortData.Length * 2);
            }
            for (int i = point * 16; i < shortData.Length; i++)
            {
                shortData[i] = 0;
            }
            fixed (byte* h = blockHeader)
            {
                NativeMethods.fwrite(h, (UIntPtr)1, (UIntPtr)blockHeader.Length, fp);
            }
            fixed (short* d = shortData)
            {
                NativeMethods.fwrite(d, (UIntPtr)2, (UIntPtr)shortData.Length, fp);
            }
        }

        /// <summary>
        /// Selects the stimulated electrodes: one port-output task over the 24 lines of ports 0
        /// to 2 sets line ChannelStart1 (S1) and line ChannelStart2 (S2) and clears the others; 24
        /// selects none. The lines keep their level after the task is cleared.
        /// </summary>
        unsafe public void POTask()
        {
            void* task = null;
            uint lines = 0;
            int written = 0;
            if (ChannelStart1 < 24) lines |= 1u << ChannelStart1;
            if (ChannelStart2 < 24) lines |= 1u << ChannelStart2;

            error = NativeMethods.DAQmxCreateTask("", &task);
            if (error >= 0) error = NativeMethods.DAQmxCreateDOChan(task, "Dev1/port0:2", "", NativeMethods.DAQmx_Val_ChanForAllLines);
            if (error >= 0) error = NativeMethods.DAQmxWriteDigitalU32(task, 1, 1, 10.0, NativeMethods.DAQmx_Val_GroupByChannel, &lines, &written, null);
            NativeMethods.DAQmxStopTask(task);
            NativeMethods.DAQmxClearTask(task);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sets up the stimulus output task (S1 on ao0, S2 on ao1, within ±INPUTRANGE2 volts) for
        /// one run of count samples per channel at 20 kHz and writes data, count pairs of S1 and
        /// S2 volts. Any earlier output task is cleared first. AOTask or AOTaskMNL starts it.
        /// </summary>
        unsafe public void TaskAOSet(int count, float[] data)
        {
            void* task = null;
            if (taskHandleAnalog1 != null)
            {
                NativeMethods.DAQmxClearTask(taskHandleAnalog1);
            }
            error = NativeMethods.DAQmxCreateTask("", &task);
            taskHandleAnalog1 = task;
            if (error >= 0) error = NativeMethods.DAQmxCreateAOVoltageChan(taskHandleAnalog1, "Dev1/ao0:1", "", -INPUTRANGE2, INPUTRANGE2, NativeMethods.DAQmx_Val_Volts, null);
            if (error >= 0) error = NativeMethods.DAQmxCfgSampClkTiming(taskHandleAnalog1, "", 20000.0, NativeMethods.DAQmx_Val_Rising, NativeMethods.DAQmx_Val_FiniteSamps, (ulong)count);
            if (error >= 0) error = writeAO(taskHandleAnalog1, count, data);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// TaskAOSet for a pattern to be given repeat times in the trace: AOTask starts the first
        /// run and AORepeatTask the others.
        /// </summary>
        public void TaskAORepeatSet(int count, float[] data, int repeat)
        {
            StimRepeat = repeat;
            TaskAOSet(count, data);
        }

        unsafe private int writeAO(void* task, int count, float[] data)
        {
            double[] volts = new double[count * 2];
            int written = 0;
            for (int i = 0; i < volts.Length && i < data.Length; i++)
            {
                volts[i] = data[i];
            }
            fixed (double* p = volts)
            {
                return NativeMethods.DAQmxWriteAnalogF64(task, count, 0, 10.0, NativeMethods.DAQmx_Val_GroupByScanNumber, p, &written, null);
            }
        }

        /// <summary>
        /// Starts the stimulus set up by TaskAOSet or TaskAORepeatSet at the start of a trace, and
        /// lets it run until StimStop is set again.
        /// </summary>
        unsafe public void AOTask()
        {
            StimStop = 0;
            NativeMethods.DAQmxStartTask(taskHandleAnalog1);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Starts the manual stimulus set up by TaskAOSet.
        /// </summary>
        unsafe public void AOTaskMNL()
        {
            NativeMethods.DAQmxStartTask(taskHandleAnalog1);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs on the stimulus thread after AOTask: waits for each run of the pattern to end
        /// and gives it again, data (count pairs of S1 and S2 volts), until it has run repeat
        /// times or StimStop is set (the end of the trace, or the end of the recording).
        /// </summary>
        unsafe public void AORepeatTask(int count, float[] data, int repeat)
        {
            void* task = taskHandleAnalog1;
            for (int i = 0; i < repeat && StimStop == 0; i++)
            {
                if (i != 0)
                {
                    if (writeAO(task, count, data) < 0 || NativeMethods.DAQmxStartTask(task) < 0)
                    {
                        break;
                    }
                }
                if (NativeMethods.DAQmxWaitUntilTaskDone(task, count / 20000.0 + 1.0) < 0)
                {
                    break;
                }
                NativeMethods.DAQmxStopTask(task);
            }
            GC.KeepAlive(this);
        }
    }

    internal static class NativeMethods
    {
        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxStopTask(void* taskHandle);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxClearTask(void* taskHandle);

        public const int DAQmx_Val_Cfg_Default = -1;
        public const int DAQmx_Val_Volts = 10348;
        public const int DAQmx_Val_Rising = 10280;
        public const int DAQmx_Val_FiniteSamps = 10178;
        public const int DAQmx_Val_ContSamps = 10123;
        public const uint DAQmx_Val_GroupByChannel = 0;
        public const uint DAQmx_Val_GroupByScanNumber = 1;
        public const int DAQmx_Val_ChanForAllLines = 1;

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxCreateTask(string taskName, void** taskHandle);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxCreateAIVoltageChan(void* taskHandle, string physicalChannel, string nameToAssignToChannel, int terminalConfig, double minVal, double maxVal, int units, string customScaleName);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxCreateAOVoltageChan(void* taskHandle, string physicalChannel, string nameToAssignToChannel, double minVal, double maxVal, int units, string customScaleName);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxCreateDOChan(void* taskHandle, string lines, string nameToAssignToLines, int lineGrouping);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxCfgSampClkTiming(void* taskHandle, string source, double rate, int activeEdge, int sampleMode, ulong sampsPerChan);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxStartTask(void* taskHandle);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxReadAnalogF64(void* taskHandle, int numSampsPerChan, double timeout, uint fillMode, double* readArray, uint arraySizeInSamps, int* sampsPerChanRead, uint* reserved);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxWriteAnalogF64(void* taskHandle, int numSampsPerChan, uint autoStart, double timeout, uint dataLayout, double* writeArray, int* sampsPerChanWritten, uint* reserved);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxWriteDigitalU32(void* taskHandle, int numSampsPerChan, uint autoStart, double timeout, uint dataLayout, uint* writeArray, int* sampsPerChanWritten, uint* reserved);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxWaitUntilTaskDone(void* taskHandle, double timeToWait);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern unsafe int fclose(_iobuf* stream);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern unsafe _iobuf* fopen(string filename, string mode);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern unsafe UIntPtr fwrite(void* buffer, UIntPtr size, UIntPtr count, _iobuf* stream);
    }
}
