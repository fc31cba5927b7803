using System;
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
        /// is not reset to null, so a second call passes a handle that has already been cleared.
        /// </summary>
        unsafe public int TeisiAO()
        {
            if (taskHandleAnalog1 != null)
            {
                NativeMethods.DAQmxStopTask(taskHandleAnalog1);
                NativeMethods.DAQmxClearTask(taskHandleAnalog1);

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
    }

    internal static class NativeMethods
    {
        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxStopTask(void* taskHandle);

        [DllImport("nicaiu.dll")]
        public static extern unsafe int DAQmxClearTask(void* taskHandle);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern unsafe int fclose(_iobuf* stream);
    }
}
