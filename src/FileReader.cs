/*
 * Reads a multi-channel recording file block by block and turns each block into filtered chart
 * data, spike counts, spike timestamps, EP amplitudes and optional export output. After OpenFile,
 * ReadFileHeader parses the 123-byte file header and its 64 channel flags, sizes OffsetAry and
 * scans the block headers to fill StepMax and AllBlock. For each block the caller sets KaisiPoint
 * and OwariPoint, then calls readHeader to seek to block NowBlock and read its 39-byte header,
 * then readData to consume its samples and advance NowBlock. The time helpers further down map
 * seconds onto traces using the trace start times that readHeader stores in OffsetAry and the
 * window set by setTraceTime.
 */
using System;
using System.IO;

namespace MelleVik
{
    public class FileReader
    {

        /// <summary>
        /// Opened by OpenFile and read through br. readHeader and backSpikeTopBlock set its
        /// Position directly to a block header, so every block read depends on that seek happening
        /// first.
        /// </summary>
        private FileStream fs;
        private BinaryReader br;

        /// <summary>
        /// Counts every enabled channel flag among all 64 header bytes. ReadFileHeader resets it
        /// before counting.
        /// </summary>
        private int AC;//波形数格納場所
        /// <summary>
        /// Sum of the first 16 flag bytes as read. It counts only channels 1 to 16, unlike AC,
        /// which counts flags equal to 1 across all 64.
        /// </summary>
        private int ACoutput;//波形出力数格納場所
        
        private double samplingRate;//サンプリングレート
        /// <summary>
        /// Multiplier from raw 16-bit samples to signal values in readData. Its reciprocal,
        /// shortRate, turns values back into bits for EP amplitudes and for short export.
        /// </summary>
        public double conversionFactor;//ビットから電圧値に変換する係数

        /// <summary>
        /// Set by ReadFileHeader from the file length divided by the size of one block. It is
        /// compared with NowBlock to tell when the last block has been reached.
        /// </summary>
        public int AllBlock;//ブロックの総数を取る場所
        /// <summary>
        /// Index of the next block that readHeader seeks to. readData raises it by one after each
        /// block, and backBlock moves it back.
        /// </summary>
        public int NowBlock;//現在のブロック数を取る場所
        private int progressValue;//プログレスバーへの受け渡し
        /// <summary>
        /// Byte length of one block's samples. readHeader seeks with a stride of 39 + perBlockSize
        /// per block, so every block is taken to have this length.
        /// </summary>
        private int perBlockSize;//1ブロックあたりのサイズ
        


        /**
        1ch目のアナログデータを格納する配列
        */
        public double[] Channel1Values;
        /**
        2ch目のアナログデータを格納する配列
        */
        public double[] Channel2Values;
        /**
        3ch目のアナログデータを格納する配列
        */
        public double[] Channel3Values;
        /**
        4ch目のアナログデータを格納する配列
        */
        public double[] Channel4Values;
        /**
        5ch目のアナログデータを格納する配列
        */
        public double[] Channel5Values;
        /**
        6ch目のアナログデータを格納する配列
        */
        public double[] Channel6Values;
        /**
        7ch目のアナログデータを格納する配列
        */
        public double[] Channel7Values;
        /**
        8ch目のアナログデータを格納する配列
        */
        public double[] Channel8Values;
        /**
        9ch目のアナログデータを格納する配列
        */
        public double[] Channel9Values;
        /**
        10ch目のアナログデータを格納する配列
        */
        public double[] Channel10Values;
        /**
        11ch目のアナログデータを格納する配列
        */
        public double[] Channel11Values;
        /**
        12ch目のアナログデータを格納する配列
        */
        public double[] Channel12Values;
        /**
        13ch目のアナログデータを格納する配列
        */
        public double[] Channel13Values;
        /**
        14ch目のアナログデータを格納する配列
        */
        public double[] Channel14Values;
        /**
        15ch目のアナログデータを格納する配列
        */
        public double[] Channel15Values;
        /**
        16ch目のアナログデータを格納する配列
        */
        public double[] Channel16Values;
         /**
        送信データ
        */
        public double[] aryTempch;
        /// <summary>
        /// Holds the filtered points of the last block read, 16 slots per point, laid out by
        /// chIndex. The 160000 slots fit 10000 points, so OwariPoint minus KaisiPoint must stay
        /// within 10000.
        /// </summary>
        public double[] aryData;

       
        /**
       *16chのアナログデータを格納する2次元配列
       */
       public double[][] ChannelData;
       
        /**
         *各chの閾値データを格納する配列
         */
        public float[] Pthre;
        /// <summary>
        /// Mthre and Postthre come with Pthre from setThresh, one value per channel. They are
        /// handed to DetectSpike with every filtered sample.
        /// </summary>
        public float[] Mthre;
        public float[] Postthre;
        /// <summary>
        /// Per-channel EP window edges in milliseconds from the trace start. readData multiplies
        /// them by 20 to compare them with points.
        /// </summary>
        public float[] EPline1, EPline2;

        /* スパイク描画の途中かどうかを示すフラグ
          1の時は描画中*/
        public byte DrawInProgress;
        /// <summary>
        /// Number of blocks read since the chart arrays were last cleared. A value of 0 makes
        /// readData treat the next block as the first of a trace.
        /// </summary>
        public int BlockNum;

        private BinaryWriter w;
        private StreamWriter sw1;
        /// <summary>
        /// Reciprocal of conversionFactor, recomputed in every readData.
        /// </summary>
        private float shortRate;
        /// <summary>
        /// Replaced by a fresh DetectSpike in ResetBuffers, so detection state starts over for each
        /// run.
        /// </summary>
        private DetectSpike detectspike;
        /// <summary>
        /// Bin index into SpikeData. readData adds 0.5 per block, so up to two blocks share one
        /// bin, and it rounds the index up at a trace's first block.
        /// </summary>
        public double spikeIndex;
        /// <summary>
        /// Next free slot in EPAmpData and epKeikaTime; one slot is used per trace measured.
        /// </summary>
        public int EpIndex;

        unsafe private void* taskHandleAnalog1;

        /// <summary>
        /// Opened by fileopen for CSV export and written by WriteCSV.
        /// </summary>
        public StreamWriter ExportWriter;
        /// <summary>
        /// C stream opened by fileopen for short export. readData writes to it with fwrite, and
        /// fileclose closes it.
        /// </summary>
        public unsafe _iobuf* file;

        /// <summary>
        /// Created by setFilter. readData passes every sample through it, so it must exist before
        /// the first readData.
        /// </summary>
        public Filter filter;

        /* 選択されたchのデータを保存して経過図を描画する */

        public double[][] selectChAry;
        /**
       * 選択されたchの1ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry1;
        /**
       *  選択されたchの2ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry2;
        /**
       * 選択されたchの3ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry3;
        /**
        * 選択されたchの4ch目のアナログデータを格納する配列
        */
        public double[] SelectchAry4;
        /**
       * 選択されたchの5ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry5;
        /**
       * 選択されたchの6ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry6;
        /**
       *  選択されたchの7ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry7;
        /**
       *  選択されたchの8ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry8;
        /**
       * 選択されたchの9ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry9;
        /**
       * 選択されたchの10ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry10;
        /**
       *  選択されたchの11ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry11;
        /**
       * 選択されたchの12ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry12;
        /**
       * 選択されたchの13ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry13;
        /**
       * 選択されたchの14ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry14;
        /**
       *  選択されたchの15ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry15;
        /**
       * 選択されたchの16ch目のアナログデータを格納する配列
       */
        public double[] SelectchAry16;

        public int selectch;
        public int selectChdataIndex;

        /* 各チャンネルのスパイクデータを格納するインデックス */
        public short[][] SpikeData;
        /**
         * 1チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike1ch;
        /**
         * 2チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike2ch;
        /**
         * 3チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike3ch;
        /**
         * 4チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike4ch;
        /**
         * 5チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike5ch;	// 5ch目のスパイクデータが保存されている配列
        /**
         * 6チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike6ch;
        /**
         * 7チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike7ch;
        /**
         * 8チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike8ch;
        /**
         * 9チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike9ch;
        /**
         * 10チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike10ch;
        /**
         * 11チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike11ch;
        /**
         * 12チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike12ch;
        /**
         * 13チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike13ch;
        /**
         * ch14ch目のスパイクデータが保存されている配列
         */
        public short[] spike14ch;
        /**
         * 15チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike15ch;
        /**
         * 16チャンネル目のスパイクデータが保存されている配列
         */
        public short[] spike16ch;

        /**
         * スパイクが含まれるインデックスから開始時刻からの経過時刻を計算した配列
         */
        public double[] spikeTime;

        // EPの振幅データを格納するための宣言文
        /**
         * 全てのチャンネルのEPの振幅を格納する配列
         */
        public short[][] EPAmpData;
        /**
         * 1チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel1;
        /**
         * 2チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel2;
        /**
         * 3チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel3;

        /**
         *4チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel4;
        /**
         *5チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel5;
        /**
         *6チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel6;
        /**
         * 7チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel7;
        /**
         * 8チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel8;
        /**
         * 9チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel9;
        /**
         * 10チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel10;
        /**
         * 11チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel11;
        /**
         * 12チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel12;
        /**
         * 13チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel13;
        /**
         * 14チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel14;
        /**
         * 15チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel15;
        /**
         * 16チャンネル目のEPの振幅データを格納する配列
         */
        public short[] EpAmpChannel16;

        /**
         * EPが含まれるインデックスから開始時刻からの経過時刻を計算した配列
         */
        public double[] epKeikaTime;

        /**
         * 16チャンネル分のスパイクの発火時のタイムスタンプを格納する配列
         */
        public int[][] TimeStampData;

        /**
         * 1チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp1ch;
        /**
         *  2チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp2ch;

        /**
         *  3チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp3ch;

        /**
         *  4チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp4ch;
        /**
         *  5チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp5ch;
        /**
         *  6チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp6ch;
        /**
         *  7チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp7ch;
        /**
         *  8チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp8ch;
        /**
         *  9チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp9ch;
        /**
         *  10チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp10ch;
        /**
         *  11チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp11ch;
        /**
         *  12チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp12ch;
        /**
         *  13チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp13ch;
        /**
         *  14チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp14ch;
        /**
         *  15チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp15ch;
        /**
         *  16チャンネル目のタイムスタンプ値が保存されている配列
         */
        public int[] timestamp16ch;

        // 1分間のスパイク数をカウントしてFreqFormで表示するための配列
        /**
        全てのチャンネルのスパイク数をカウントする
        */
        public int[] spikeCount;

        /**
     * 刺激を与える前の時間を格納する変数
     */
        public byte StimStop;

        /**
         * 経過図を描画するインデックスの最大値を格納する変数
         */
        public int DrawChartMaxIndex;

        /**
         * 選択されたchのデータを保持する配列の描画する最大インデックスを格納する変数
         */
        public int DrawSelectChMaxIndex;

        /**
         * trace開始時刻を持つブロックの値を格納する変数
         */
        public int traceBlockNumberIndex;

        /**
         * trace番号を格納する変数
         */
        public int traceNumberIndex;

        /**
         * trace開始からの時刻を格納する変数
         */
        public double traceOffsetTime;

        /**
         * trace開始ブロックからの時刻を格納する変数
         */
        public double blockOffsetTime;

        /**
         * 経過図を書く射するときの最初のタイミングで書かないための変数
         */
        public byte FreqDrawTiming;


        /// <summary>
        /// The constructor sets this to 1, but ResetBuffers sets it to 0.
        /// </summary>
        public byte EPDrawTiming;

        /**
         * trace長を格納する変数
         */
        public int TraceMax;

        /**
         * trace1秒分の長さを格納する変数(ブロック数)
         */
        public double DurationMax;

        /**
         * 波形が格納されているかどうかのチェック(0:格納されていない,1:格納されているch)
         */
        public byte[] ACary;
        /// <summary>
        /// Per-channel export selection. Only channels with 1 here and a chIndex other than 255 go
        /// to CSV or short export.
        /// </summary>
        public byte[] ACSelectary;

        /**
         * 各tranceの開始時刻を格納する配列
         */
        public double[] OffsetAry;

        /**
        * 最初に読み出した時かどうかを示したフラグ
        */
        public byte firstRead;
        /**
         * 開始時刻を格納した変数
         */
        public double KaisiTime;

        /** 処理中かどうかを示すフラグ(0:処理なし,1:処理中)*/
        public byte BackTyuu;

        /** 開始からサンプル数を格納する変数 */
        private int point;

        /** 有効なチャンネルの番号を格納する配列*/
        public byte[] chIndex;
        /** アナログの1秒分のベースラインを持つブロック配列の番号を格納する変数 */
        public int NowSeleIndex;

        /// <summary>
        /// The points of a block readData takes, from KaisiPoint up to OwariPoint; the form sets
        /// them before each readData.
        /// </summary>
        public int KaisiPoint, OwariPoint;

        /**ファイルセットが行われているかどうかを示すフラグ(0:セットされてない,1セットされている)*/
        public byte FileSetOn;

        /** 選択されたchのデータの配列の長さを格納する変数*/
        public int selectChSize;

        /** traceの開始タイミングと終了タイミングを保持する変数 */
        public int tracefrom1, traceto1, msfrom1, msto1;

        /* 最後のブロック数を格納　*/
        private int lastblock;

        // データ数
        public int StepMax;

        /// <summary>
        /// Blocks per trace as read from the file header. ReadFileHeader's scan reads at most this
        /// many blocks per trace.
        /// </summary>
        public int MaxBlock;

        /// <summary>
        /// A nonzero value turns on export in readData. csvExportOn and shortExportOn pick the
        /// form, and short export takes precedence when both are set.
        /// </summary>
        public byte rectf;
        public byte csvExportOn;
        public byte shortExportOn;


        /// <summary>
        /// Byte taken from the block header by readHeader and returned by getStep.
        /// </summary>
        public byte nowStep;

        /**
         * ファイル読み込みの処理
         */
        public void ReadFileHeader()    // 基本の ファイルの読み込み
        {

            // Parses the file header and then scans the block headers. It expects OpenFile to have
            // run. It fills OffsetAry, ACary, chIndex, AC, point and perBlockSize, which
            // readHeader and readData rely on.
            int ch, _Num, step, i;
            byte goantyuu;
            byte hitsujyounum;
            byte endMark;
            int blockType;
            int hoge;
    
            TraceMax = br.ReadInt32();
            // A negative count would make the OffsetAry allocation fail, so it is rejected here. A
            // count of 0 leaves OffsetAry empty, and every later block then fails ReadTraceNumber.
            if (TraceMax < 0)
            {
                throw new InvalidDataException("Invalid trace count in file header.");
            }
            // OffsetAry配列の長さをTraceMax分持たせる
            OffsetAry = new double[TraceMax];

            // ブロックの最大値を格納する
            MaxBlock = br.ReadInt32();

            hitsujyounum = br.ReadByte();

            // ファイルからサンプリングレートを読み込み
            samplingRate = br.ReadDouble();

            // ファイルからブロックサイズを読み込み
            DurationMax = br.ReadDouble();

            // A double between DurationMax and conversionFactor is read and discarded.
            br.ReadDouble();
  
            conversionFactor = br.ReadDouble();
            ACoutput = 0;
            AC = 0;

            //ファイルから出力するアナログチャンネルを読み込み
            ch = 0;
            // Reads the 64 channel flags at offsets 41 to 104. Each flag equal to 1 gets the next
            // slot number in chIndex, which is its position inside one interleaved sample frame;
            // any other flag gets 255. For flags 1,0,1,1,0 and the rest 0, chIndex becomes
            // 0,255,1,2,255 and AC ends at 3.
            while (ch < 64)
            { // ch = 64
                hoge = br.ReadByte();
                if (ch < 16)
                {

                    ACary[ch] = (byte)hoge;

                    ACoutput += hoge;
                }
                else
                {
                    // Only the first 16 flags are kept in ACary; the rest are stored as 0,
                    // although a 1 among them still counts toward AC.
                    ACary[ch] = 0;
                }

                chIndex[ch] = 255;
                if (hoge == 1)
                { // hoge	=	[1,0,0,1,1,0,,,,,0]
                    chIndex[ch] = (byte)(AC);
                    AC++;
                }
                ch++;
            }


            // These six reads skip the last 18 bytes of the file header, which ends at offset 123.
            br.ReadInt16();
            br.ReadByte();
            br.ReadByte();
            br.ReadInt32();
            br.ReadInt16();
            br.ReadInt64();
            // From here the reads fall inside the first block's 39-byte header at offset 123: two
            // Int32s, two doubles, point, two bytes, an Int32, a byte and perBlockSize. So point
            // and perBlockSize describe the first block.
            br.ReadInt32();
            br.ReadInt32();
            br.ReadDouble();
            br.ReadDouble();
            point = br.ReadInt32();
            //読み飛ばし分
            br.ReadByte();
            // トリガー読み飛ばし
            br.ReadByte();
            // プレポスト出力方向読み飛ばし
            br.ReadInt32();
            br.ReadByte();
            perBlockSize = br.ReadInt32();

            long fileLen;
            // Counts the bytes after the 123-byte file header, all taken to be blocks. Each block
            // is 39 header bytes plus point samples of AC channels at 2 bytes each. With point
            // 10000 and AC 4 a block is 80039 bytes, so 800390 bytes give AllBlock 10.
            fileLen = (long)fs.Length - 123;

            // 総ブロック数を計算 -　総ブロック数
            AllBlock = (int)(fileLen / (point * AC * 2 + 39));

            FileSetOn = 1;

            goantyuu = 0;
            StepMax = 0;


            // ブロックが終わるまでの処理を繰り返す
            _Num = 0;
            // Rewinds to the first block, so the scan rereads its header from the start.
            fs.Position = 123;
			try {
	            // Scans up to TraceMax traces of up to MaxBlock blocks each. Setting goantyuu ends
	            // both loops.
	            while (_Num < TraceMax && goantyuu == 0)
	            {
	                step = 0;
	                while (step < MaxBlock)
	                {
	                    br.ReadInt32();
	
	                    br.ReadInt32();
	
	                    br.ReadDouble();
	
	                    br.ReadDouble();
  
	                    point = br.ReadInt32();
    
	                    br.ReadByte();
	
	                    br.ReadByte();
	
	                    // A block type of 2 or 0 ends the scan before the block is counted.
	                    blockType = br.ReadInt32();
	                    if (blockType == 2 || blockType == 0)
	                    {
	                        goantyuu = 1;
	                        break;
	                    }

	                    // StepMax counts the traces whose first block passed the type check.
	                    if (step == 0)
	                    {
	                        StepMax++;
	                    }

	                    endMark = br.ReadByte();
	                    // An end mark of 0xFF, or a file with a single trace, ends the scan after
	                    // this header without reading the samples.
	                    if (endMark == 0xFF || TraceMax == 1)
	            	    {	                     
	                        goantyuu = 1;
	                        break;
	                    }
	              
	                    //アナログチャンネルごとのアナログデータを読み飛ばす
	                    perBlockSize = br.ReadInt32();
	                    // Skips the samples as perBlockSize / 2 shorts, which leaves the stream at
	                    // the next block header.
	                    i = 0;
	                    while (i < (int)(perBlockSize / 2))
	                    {
	                        br.ReadInt16();
	                        i += 1;
	                    }
	
	
	                    step++;
	                }
	                _Num++;
	
	            }
        	} catch (System.IO.EndOfStreamException) {
        		// Running past the end of the file ends the scan. StepMax keeps the traces counted
        		// so far.
        		Console.WriteLine("End");
        	}



        }
		
        // フィルタを設定する
        public void setFilter(float syuuhasuu1, float syuuhasuuH1,
                        int LPF, int HPF)
        {
            // Builds a new Filter from two float frequencies and two int settings. readData calls
            // its filterSyori for every sample, so this must run before the first readData.
            filter = new Filter(syuuhasuu1, syuuhasuuH1, LPF, HPF);
        }




        /**
         * コンストラクターメソッド
         */
        public FileReader()
        {
            // Allocates every buffer at a fixed size: 50000 points per chart channel and 200000
            // per selected-channel channel. Spike bins, EP amplitudes and their times get 172800
            // entries, and each channel gets 1000000 timestamps. readData and ResetBuffers rely on
            // these sizes.
            AC = 0;
            ACoutput = 0;
            AllBlock = 0;
            NowBlock = 0;
            progressValue = 0;
            perBlockSize = 0;

            Channel1Values = new double[50000];
            Channel2Values = new double[50000];
            Channel3Values = new double[50000];
            Channel4Values = new double[50000];
            Channel5Values = new double[50000];
            Channel6Values = new double[50000];
            Channel7Values = new double[50000];
            Channel8Values = new double[50000];
            Channel9Values = new double[50000];
            Channel10Values = new double[50000];
            Channel11Values = new double[50000];
            Channel12Values = new double[50000];
            Channel13Values = new double[50000];
            Channel14Values = new double[50000];
            Channel15Values = new double[50000];
            Channel16Values = new double[50000];
            aryTempch = new double[50000];
            // The 160000 slots hold one block of 10000 points at 16 slots each.
            aryData = new double[160000];

            // The jagged arrays filled at the end share their rows with the named per-channel
            // arrays, so writing ChannelData[0] changes Channel1Values.
            ChannelData = new double[16][];

            // ----------加工データ-----------

            Pthre = new float[16];
            Mthre = new float[16];
            Postthre = new float[16];
            EPline1 = new float[16];
            EPline2 = new float[16];

            DrawInProgress = 0;
            BlockNum = 0;
            detectspike = new DetectSpike();
            spikeIndex = 0.0;
            EpIndex = 0;
            selectChAry = new double[16][];
            SelectchAry1 = new double[200000];
            SelectchAry2 = new double[200000];
            SelectchAry3 = new double[200000];
            SelectchAry4 = new double[200000];
            SelectchAry5 = new double[200000];
            SelectchAry6 = new double[200000];
            SelectchAry7 = new double[200000];
            SelectchAry8 = new double[200000];
            SelectchAry9 = new double[200000];
            SelectchAry10 = new double[200000];
            SelectchAry11 = new double[200000];
            SelectchAry12 = new double[200000];
            SelectchAry13 = new double[200000];
            SelectchAry14 = new double[200000];
            SelectchAry15 = new double[200000];
            SelectchAry16 = new double[200000];

            selectch = 0;
            selectChdataIndex = 0;


            SpikeData = new short[16][];

            // 初期化・処理前
            spike1ch = new short[172800];
            spike2ch = new short[172800];
            spike3ch = new short[172800];
            spike4ch = new short[172800];
            spike5ch = new short[172800];
            spike6ch = new short[172800];
            spike7ch = new short[172800];
            spike8ch = new short[172800];
            spike9ch = new short[172800];
            spike10ch = new short[172800];
            spike11ch = new short[172800];
            spike12ch = new short[172800];
            spike13ch = new short[172800];
            spike14ch = new short[172800];
            spike15ch = new short[172800];
            spike16ch = new short[172800];

            spikeTime = new double[172800];

            // 振幅データ格納
            EPAmpData = new short[16][];

            EpAmpChannel1 = new short[172800];
            EpAmpChannel2 = new short[172800];
            EpAmpChannel3 = new short[172800];
            EpAmpChannel4 = new short[172800];
            EpAmpChannel5 = new short[172800];
            EpAmpChannel6 = new short[172800];
            EpAmpChannel7 = new short[172800];
            EpAmpChannel8 = new short[172800];
            EpAmpChannel9 = new short[172800];
            EpAmpChannel10 = new short[172800];
            EpAmpChannel11 = new short[172800];
            EpAmpChannel12 = new short[172800];
            EpAmpChannel13 = new short[172800];
            EpAmpChannel14 = new short[172800];
            EpAmpChannel15 = new short[172800];
            EpAmpChannel16 = new short[172800];

            epKeikaTime = new double[172800];

            // タイムスタンプの配列
            TimeStampData = new int[16][];

            // Sixteen channels of 1000000 ints take 64 MB for timestamps alone.
            timestamp1ch = new int[1000000];
            timestamp2ch = new int[1000000];
            timestamp3ch = new int[1000000];
            timestamp4ch = new int[1000000];
            timestamp5ch = new int[1000000];
            timestamp6ch = new int[1000000];
            timestamp7ch = new int[1000000];
            timestamp8ch = new int[1000000];
            timestamp9ch = new int[1000000];
            timestamp10ch = new int[1000000];
            timestamp11ch = new int[1000000];
            timestamp12ch = new int[1000000];
            timestamp13ch = new int[1000000];
            timestamp14ch = new int[1000000];
            timestamp15ch = new int[1000000];
            timestamp16ch = new int[1000000];

            spikeCount = new int[16];

            // 刺激を与える前の時間
            StimStop = 0;

            // 描画用インデックス
            DrawChartMaxIndex = 0;
            DrawSelectChMaxIndex = 0;

            traceBlockNumberIndex = 0;
            traceNumberIndex = 0;

            traceOffsetTime = 0.0;
            blockOffsetTime = 0.0;

            FreqDrawTiming = 1;    // 頻度経過描くよのフラグ
            EPDrawTiming = 1;

            // ACary, ACSelectary and chIndex have 64 entries, matching the 64 flag bytes in the
            // file header.
            ACary = new byte[64];
            ACSelectary = new byte[64];

            firstRead = 1;
            KaisiTime = 0.0;

            BackTyuu = 0;
            point = 0;

            chIndex = new byte[64];

            NowSeleIndex = 0;    //アナログ1秒間のベースラインの配列が記録されているか

            KaisiPoint = 0;
            OwariPoint = 0;

            FileSetOn = 0;

            selectChSize = 0;

            tracefrom1 = 0;
            traceto1 = 0;
            msfrom1 = 0;
            msto1 = 0;

            lastblock = 0;

            rectf = 0;

            StepMax = 0;
            MaxBlock = 0;
            nowStep = 0;
            csvExportOn = 0;
            shortExportOn = 0;

            ChannelData[0] = Channel1Values;
            ChannelData[1] = Channel2Values;
            ChannelData[2] = Channel3Values;
            ChannelData[3] = Channel4Values;
            ChannelData[4] = Channel5Values;
            ChannelData[5] = Channel6Values;
            ChannelData[6] = Channel7Values;
            ChannelData[7] = Channel8Values;
            ChannelData[8] = Channel9Values;
            ChannelData[9] = Channel10Values;
            ChannelData[10] = Channel11Values;
            ChannelData[11] = Channel12Values;
            ChannelData[12] = Channel13Values;
            ChannelData[13] = Channel14Values;
            ChannelData[14] = Channel15Values;
            ChannelData[15] = Channel16Values;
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

        /**
         * 閾値を設定するメソッド
         * 
         * @param list	閾値の配列
         */
        public void setThresh(float[] p, float[] m, float[] post)
        {
            // Stores the caller's arrays themselves, not copies, so later changes to them reach
            // spike detection. Each needs at least 16 entries, because readData indexes them by
            // channel.
            Pthre = p;
            Mthre = m;
            Postthre = post;
        }

        /**
         * EPの振幅の閾値の配列に代入する
         * @param list
         */
        public void setEP(float[] line1, float[] line2)
        {
            // Keeps the caller's arrays as they are. readData reads both for all 16 channels in
            // every block, including when it finds the latest window end.
            EPline1 = line1;
            EPline2 = line2;
        }

        /** 処理を行う前の配列の初期化処理 */
        public void ResetBuffers()
        {
            // Zeroes all analysis buffers, and the spike detector's state, before a run. The loop
            // bounds are hard-coded, so they must match the sizes used in the constructor.
            BlockNum = 0;
            NowBlock = 0;
            detectspike = new DetectSpike();

            int _i, _j;

            // アナログの配列の初期化

            for (_j = 0; _j < 16; _j++)
            {
                for (_i = 0; _i < 50000; _i++)
                {
                    ChannelData[_j][_i] = 0.0;
                }
            }

            // 選択されたchの配列
            for (_j = 0; _j < 16; _j++)
            {
                for (_i = 0; _i < 200000; _i++)
                {
                    selectChAry[_j][_i] = 0.0;
                }
            }

            // スパイクの配列

            for (_j = 0; _j < 16; _j++)
            {
                for (_i = 0; _i < 172800; _i++)
                {
                    SpikeData[_j][_i] = 0;
                }
            }

            // EPの振幅配列　初期化

            for (_j = 0; _j < 16; _j++)
            {
                for (_i = 0; _i < 172800; _i++)
                {
                    EPAmpData[_j][_i] = 0;
                }
            }

            // 各traceの開始時間の配列の初期化

            for (_i = 0; _i < TraceMax; _i++)
            {
                // OffsetAry is cleared up to TraceMax, whose value comes from ReadFileHeader.
                // Before a header is read, TraceMax is 0 and this loop does nothing.
                OffsetAry[_i] = 0.0;
            }

            // 時間の配列

            for (_i = 0; _i < 172800; _i++)
            {
                spikeTime[_i] = 0.0;
            }

            for (_i = 0; _i < 172800; _i++)
            {
                epKeikaTime[_i] = 0.0;
            }

            // タイムスタンプの配列

            for (_j = 0; _j < 16; _j++)
            {
                for (_i = 0; _i < 1000000; _i++)
                {
                    TimeStampData[_j][_i] = 0;
                }
            }

            // スパイクのカウント配列を0にする
            for (_i = 0; _i < 16; _i++)
            {
                spikeCount[_i] = 0;
            }

            // selectChdataArrayに格納された分を保持しているインデックスを初期化
            selectChdataIndex = 0;

            // 閾値が超えた時にカウントするカウント数
            spikeIndex = 0;
            EpIndex = 0;

            DrawChartMaxIndex = 0;

            DrawSelectChMaxIndex = 0;

            FreqDrawTiming = 1;
            // EPDrawTiming becomes 0 here, unlike the constructor's 1.
            EPDrawTiming = 0;

            // firstRead 1 makes the next readData take KaisiTime from its block.
            firstRead = 1;

            KaisiTime = 0.0;

            NowSeleIndex = 0;


        }

       

        public void ResetChannelArrays()
        {
            // Clears only the chart arrays, the selected-channel arrays and their indexes; spike,
            // EP and timestamp data stay. readHeader calls this at a block flagged as a trace
            // start. BlockNum 0 then makes readData reset its array offsets and EP extremes.
            BlockNum = 0;
            int a, b, c;

            for (a = 0; a < 16; a++)
            {
                for (b = 0; b < 50000; b++)
                {
                    ChannelData[a][b] = 0.0;
                }
            }

            for (a = 0; a < 16; a++)
            {
                for (b = 0; b < 200000; b++)
                {
                    selectChAry[a][b] = 0.0;
                }
            }
            selectChdataIndex = 0;
            DrawChartMaxIndex = 0;
            DrawSelectChMaxIndex = 0;
        }

        /// <summary>
        /// FileSetOn is set only after a header has been parsed. Any opened file is closed here,
        /// whether or not it was parsed.
        /// </summary>
        public void Close()
        {
            if (br != null)
            {
                br.Close();
                fs.Close();
            }
        }

        public void OpenFile(String name)
        {
            // FileMode.Open needs the file to exist. The stream starts at offset 0, where
            // ReadFileHeader begins reading.
            fs = new FileStream(name, FileMode.Open);
            br = new BinaryReader(fs);
        }

        /**
         * プログレスバーの値を返す
         * @return
         */
        public int getProgressValue()
        {
            return 0;
        }

        /**
         * 最後のブロックかどうかを調べる 
         */
        public byte isLastBlock()
        {
            // Returns 1 once NowBlock has reached AllBlock, meaning no whole block is left to
            // read.
            if (AllBlock > NowBlock)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        public int getKeikaTime()
        {
            // Trace start plus block offset in milliseconds, truncated to an int.
            return (int)(blockOffsetTime + traceOffsetTime);
        }

        public int getKeikaTimeSec()
        {
            // While BackTyuu is set, BlockNum blocks of 500 ms are added. Offsets of 60000 and
            // 1500 ms with BlockNum 3 give (61500 + 1500) / 1000 = 63 seconds, truncated.
            if (BackTyuu != 0)
            {
                return (int)((blockOffsetTime + traceOffsetTime + BlockNum * 500) / 1000.0);
            }

            return (int)((blockOffsetTime + traceOffsetTime) / 1000.0);
        }

        public double getKeikaTimeSec1Trace()
        {
            // Seconds from the start of the current trace to the current block.
            return blockOffsetTime / 1000.0;
        }

        public int getTraceBlockNumber()
        {
            return traceBlockNumberIndex;
        }

        public int getTraceNumber()
        {
            return traceNumberIndex;
        }


        public int backBlock()
        {
            // When not in progress, steps back BlockNum + 1 blocks: NowBlock 5 with BlockNum 3
            // gives 1. If that would go below 0, NowBlock is restored and 0 is returned; a return
            // of 1 means it moved.
            if (BackTyuu == 0)    // 処理中でない場合
            {
                NowBlock = NowBlock - (BlockNum) - 1;
                if (NowBlock < 0)
                {
                    NowBlock = NowBlock + (BlockNum) + 1;
                    return 0;
                }
            }
            else
            {

                // While in progress it steps back a single block, with the same check at 0.
                NowBlock--;
                if (NowBlock < 0)
                { // 今のブロック数
                    NowBlock = NowBlock + 1;
                    return 0;
                }
            }
            return 1;
        }

        public void backSpikeTopBlock()
        {
            // Seeks to block NowBlock - 1 + BlockNum and reads only the first four fields of its
            // header, updating the trace number, trace block number and both offsets. NowBlock 4
            // with BlockNum 2 gives block 5. A negative index returns with nothing changed. The
            // stream is left inside that header; readHeader seeks again on its own.
            double offsettime;
           
            int block = NowBlock-1+BlockNum;
            if(block <0)
            {
                return;
            }

            fs.Position = (39 + perBlockSize) * (block) + 123;

            traceNumberIndex = ReadTraceNumber();    // ここでrace番号と先頭ブロックがわかる
            traceBlockNumberIndex = br.ReadInt32();
            offsettime = br.ReadDouble();
            traceOffsetTime = offsettime;
            OffsetAry[traceNumberIndex] = offsettime;
            blockOffsetTime = br.ReadDouble();
        }

        public byte getSeleDrawTiming()
        {
            // Returns 1 once NowBlock has reached NowSeleIndex. readData sets the two equal, so
            // this is 1 after every readData.
            if (NowSeleIndex > NowBlock)
            { // 現在のind数
                return 0;
            }
            else
            {
                return 1;
            }
        }

        public void readHeader()
        {
            
            // Seeks to block NowBlock and reads its 39-byte header, leaving the stream at that
            // block's samples for readData.
            int sum;
            // The 39L makes the product a long. With perBlockSize 80000 and NowBlock 30000 it is
            // about 2.4 billion, which is beyond an int.
            fs.Position = (39L + perBlockSize) * (NowBlock) + 123;

            // The trace's start time is stored in OffsetAry under its trace number, for the time
            // helpers below.
            traceNumberIndex = ReadTraceNumber();    // ここでrace番号と先頭ブロックがわかる
            traceBlockNumberIndex = br.ReadInt32();
            double offsettime = br.ReadDouble();
            traceOffsetTime = offsettime;
            OffsetAry[traceNumberIndex] = offsettime;

            blockOffsetTime = br.ReadDouble();

            sum = br.ReadInt32();
            // Valid points per channel in this block; a trace's last block can hold fewer than
            // 10000, and readData stops there.
            point = sum;

            // A flag of 1 clears the chart arrays and BlockNum, so readData treats this block as
            // the start of a new trace.
            if (br.ReadByte() == 1)
            {
                ResetChannelArrays();
            }

            br.ReadByte();	//user Input読み込み

            br.ReadInt32();	//エポックカウント読み飛ばし

            nowStep = br.ReadByte();

            br.ReadInt32();	//データ数
        }

        public byte getStep()
        {
            return nowStep;
        }

        /// <summary>
        /// Kept between calls and reallocated only when perBlockSize changes.
        /// </summary>
        private short[] blockData;
        /// <summary>
        /// Running extremes of each channel inside its EP window for the current trace.
        /// </summary>
        private double[] epMax = new double[16];
        private double[] epMin = new double[16];
        /// <summary>
        /// Set to 1 once the current trace's EP amplitudes have been stored, so each trace gets one
        /// entry.
        /// </summary>
        private byte epDone;
        /// <summary>
        /// How far the select and chart arrays have moved toward index 0 in the current trace. A
        /// point's array index is its point from the trace start minus this offset.
        /// </summary>
        private int selectOffset, chartOffset;

        /// <summary>
        /// Reads the samples of the block readHeader has just read and moves on to the next block
        /// (NowBlock and BlockNum up by one). Points KaisiPoint up to OwariPoint (at most the
        /// block's valid points) of each channel in the file are turned into millivolts with
        /// conversionFactor and filtered, and the filtered signal goes to ChannelData and
        /// selectChAry at the block's place in its trace (index = point from the trace start, the
        /// arrays moved on once a trace passes 50000 and 200000 points, so they end at the end of
        /// the block; DrawChartMaxIndex and DrawSelectChMaxIndex end the data). Spikes found by
        /// DetectSpike against Pthre/Mthre/Postthre add to SpikeData[ch][(int)spikeIndex] (each
        /// second of a trace, spikeTime its start in ms on the recording clock, spikeIndex up 0.5
        /// a block) and TimeStampData[ch] (points at 20 kHz on the recording clock, spikeCount[ch]
        /// of them). The EP amplitude of a trace, the largest minus the smallest filtered value
        /// between EPline1 and EPline2 (ms from the trace start), goes to EPAmpData[ch][EpIndex]
        /// in bits of conversionFactor, epKeikaTime the trace start in ms, once the block reaching
        /// the later cursor (or the trace's last block) is in. While rectf is set the points are
        /// exported: CSV through WriteCSV when csvExportOn, or 16-bit shorts (the selected
        /// channels the file holds, of each point, in bits of conversionFactor) to file when
        /// shortExportOn, to what fileopen opened. setFilter, setThresh and setEP must have been
        /// called.
        /// </summary>
        public unsafe void readData()
        {
            if (blockData == null || blockData.Length != perBlockSize / 2)
            {
                blockData = new short[perBlockSize / 2];
            }
            byte[] bytes = br.ReadBytes(perBlockSize);
            // Copies the raw bytes into shorts in the machine's byte order. bytes.Length bounds
            // the copy, so a block cut short by the end of the file copies only what was read.
            Buffer.BlockCopy(bytes, 0, blockData, 0, bytes.Length);

            int kaisi = KaisiPoint;
            // owari never passes the block's valid points: with OwariPoint 10000 and point 6000,
            // the loop stops at point 6000.
            int owari = Math.Min(OwariPoint, point);
            // KaisiTime is captured only from the first block read after construction or
            // ResetBuffers.
            if (firstRead == 1)
            {
                KaisiTime = traceOffsetTime + blockOffsetTime;
                firstRead = 0;
            }
            // Gives the block start as a point from the trace start, at 20 points per millisecond:
            // blockOffsetTime 1500 gives 30000. keikaSample adds the trace start in the same way,
            // so timestamps are on the recording clock.
            int traceSample = (int)Math.Round(blockOffsetTime * 20);
            int keikaSample = (int)Math.Round((traceOffsetTime + blockOffsetTime) * 20);
            // Computes how far the arrays must have moved for this block's end, at most 10000
            // points past traceSample, to fit. traceSample 195000 gives offS 5000 for the
            // 200000-point select arrays. traceSample 45000 gives offA 5000 for the 50000-point
            // chart arrays. Early in a trace both stay 0.
            int offS = Math.Max(0, traceSample + 10000 - 200000);
            int offA = Math.Max(0, traceSample + 10000 - 50000);
            if (BlockNum == 0)
            {
                // The first block read in a trace: the channel arrays were cleared by readHeader,
                // the spike rate starts a new second and the trace's EP is still to be measured.
                selectOffset = offS;
                chartOffset = offA;
                // Rounds a half bin up so that a new trace starts a bin of its own: spikeIndex 3.5
                // becomes 4, while 4 stays 4.
                spikeIndex = Math.Ceiling(spikeIndex);
                epDone = 0;
                // These sentinels are replaced by any filtered value, so a channel with no point
                // in its EP window can be told apart later.
                for (int ch = 0; ch < 16; ch++)
                {
                    epMax[ch] = double.MinValue;
                    epMin[ch] = double.MaxValue;
                }
            }
            // Shifts both array sets by only the growth since the previous block, so data already
            // placed stays at its point minus the current offset. On a trace's first block both
            // shifts are 0.
            moveBack(selectChAry, offS - selectOffset, 200000);
            selectOffset = offS;
            moveBack(ChannelData, offA - chartOffset, 50000);
            chartOffset = offA;

            // bin is the SpikeData slot this block counts into. spikeTime records a bin's start
            // only on the block where spikeIndex is a whole number, the first of its blocks.
            int bin = (int)spikeIndex;
            if (spikeIndex == bin)
            {
                spikeTime[bin] = traceOffsetTime + blockOffsetTime;
            }
            shortRate = (float)(1.0 / conversionFactor);

            // Samples are interleaved by point: point k of the channel in slot chIndex[ch] sits at
            // k * AC + chIndex[ch]. Channels are visited in order within each point, so the filter
            // and detector see each channel's points in time order.
            for (int k = kaisi; k < owari; k++)
            {
                for (int ch = 0; ch < 16; ch++)
                {
                    if (chIndex[ch] == 255)
                    {
                        continue;
                    }
                    double filtered = filter.filterSyori(ch, blockData[k * AC + chIndex[ch]] * conversionFactor);
                    // aryData keeps the file's slot order rather than channel numbers, with 16
                    // slots per point even when AC is smaller. WriteCSV and the short export read
                    // it back through chIndex.
                    aryData[(k - kaisi) * 16 + chIndex[ch]] = filtered;
                    // traceSample + k is the point from the trace start, and subtracting the
                    // array's offset gives its current position. That position stays within 50000
                    // and 200000 while a block holds at most 10000 points, as the offsets assume.
                    ChannelData[ch][traceSample + k - offA] = filtered;
                    selectChAry[ch][traceSample + k - offS] = filtered;
                    // A result of 1 from detectSyori marks a spike at this point. It adds one to
                    // the current bin and records the point, on the recording clock, in the
                    // channel's next free timestamp slot.
                    if (detectspike.detectSyori(ch, filtered, Pthre[ch], Mthre[ch], Postthre[ch]) == 1)
                    {
                        SpikeData[ch][bin]++;
                        TimeStampData[ch][spikeCount[ch]] = keikaSample + k;
                        spikeCount[ch]++;
                    }
                    // EP window in points: EPline1 5 and EPline2 20 ms select points 100 to 400 of
                    // the trace, both ends included.
                    if (traceSample + k >= EPline1[ch] * 20 && traceSample + k <= EPline2[ch] * 20)
                    {
                        if (filtered > epMax[ch]) epMax[ch] = filtered;
                        if (filtered < epMin[ch]) epMin[ch] = filtered;
                    }
                }
            }
            // Both end indexes point one past the last point written, at the arrays' current
            // positions.
            DrawChartMaxIndex = traceSample + owari - offA;
            DrawSelectChMaxIndex = traceSample + owari - offS;
            spikeIndex += 0.5;

            // epEnd is the latest EP window end over all 16 channels, in points, so every
            // channel's amplitude is stored together once the widest window has been read.
            double epEnd = 0;
            for (int ch = 0; ch < 16; ch++)
            {
                if (EPline2[ch] * 20 > epEnd) epEnd = EPline2[ch] * 20;
            }
            // blockOffsetTime + 500 >= DurationMax catches the trace's last 500 ms block when a
            // window ends past the trace. With DurationMax 3000, the block at 2500 ms ends the
            // measurement.
            if (epDone == 0 && (traceSample + owari >= epEnd || blockOffsetTime + 500 >= DurationMax))
            {
                for (int ch = 0; ch < 16; ch++)
                {
                    // A channel whose window held no point keeps epMax below epMin and stores 0.
                    // Otherwise the peak-to-peak value is stored in bits, clamped to the short
                    // range by toShort.
                    EPAmpData[ch][EpIndex] = (epMax[ch] >= epMin[ch]) ? toShort((epMax[ch] - epMin[ch]) * shortRate) : (short)0;
                }
                epKeikaTime[EpIndex] = traceOffsetTime;
                EpIndex++;
                epDone = 1;
            }

            // Export runs only when the block gave at least one point.
            if (rectf != 0 && owari > kaisi)
            {
                if (shortExportOn != 0)
                {
                    // The buffer has room for all 16 slots per point, but n counts only the values
                    // written, and only n shorts go to fwrite.
                    short[] shortAry = new short[(owari - kaisi) * 16];
                    int n = 0;
                    // j steps through aryData one point of 16 slots at a time, writing the
                    // selected channels of each point in channel order.
                    for (int j = 0; j < (owari - kaisi) * 16; j += 16)
                    {
                        for (int ch = 0; ch < 16; ch++)
                        {
                            if (ACSelectary[ch] == 1 && chIndex[ch] != 255)
                            {
                                shortAry[n++] = toShort(aryData[(int)chIndex[ch] + j] * shortRate);
                            }
                        }
                    }
                    fixed (short* p = shortAry)
                    {
                        // Writes n items of 2 bytes each to the C stream opened by fileopen.
                        NativeMethods.fwrite(p, (UIntPtr)2, (UIntPtr)n, file);
                    }
                }
                else if (csvExportOn != 0)
                {
                    WriteCSV(owari - kaisi);
                }
            }

            // NowBlock moves on to the next block for readHeader. BlockNum counts blocks in the
            // current trace, so the next call skips the first-block setup.
            NowBlock++;
            BlockNum++;
            NowSeleIndex = NowBlock;
            DrawInProgress = 1;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Moves every channel's data shift places towards index 0, clearing the freed end.
        /// </summary>
        private void moveBack(double[][] ary, int shift, int size)
        {
            // A shift of 0 or less leaves the arrays alone. With size 200000 and shift 5000,
            // entries 5000 to 199999 move to 0 to 194999 and the last 5000 are zeroed. A shift of
            // size or more zeroes everything.
            if (shift <= 0)
            {
                return;
            }
            for (int ch = 0; ch < 16; ch++)
            {
                if (shift < size)
                {
                    Array.Copy(ary[ch], shift, ary[ch], 0, size - shift);
                    Array.Clear(ary[ch], size - shift, shift);
                }
                else
                {
                    Array.Clear(ary[ch], 0, size);
                }
            }
        }

        private static short toShort(double value)
        {
            // Math.Round rounds halves to even, so 2.5 becomes 2 and -12.5 becomes -12. Values
            // past the short range saturate, so 40000.4 gives 32767.
            value = Math.Round(value);
            if (value > short.MaxValue) return short.MaxValue;
            if (value < short.MinValue) return short.MinValue;
            return (short)value;
        }

        private int ReadTraceNumber()
        {
            // Rejects trace numbers outside OffsetAry, because readHeader and backSpikeTopBlock
            // index it with this value. With TraceMax 0 every block is rejected.
            int traceNumber = br.ReadInt32();
            if (traceNumber < 0 || traceNumber >= OffsetAry.Length)
            {
                throw new InvalidDataException("Invalid trace number in block header.");
            }
            return traceNumber;
        }
        public int getSelectChSize()
        {
            selectChSize = 0;

            int _i;
            int tmp;

            for (tmp = 0, _i = 64; _i > 0; tmp++, _i--)
            {
                selectChSize = tmp + 1;
            }
            return tmp;
        }


        /**
         * csvファイルにデータを書き込みをします。時間、1-16chの値が格納されています。
         * 上は時刻(ミリ秒)、その下にそれぞれ先頭のチャンネルに対応した値が格納されています
         * @param datapoints 
         */
        public void WriteCSV(int datapoints)
        {
            // Writes one line per sample, holding each selected channel among the first 16 that the
            // file holds, with 10 decimal places.
            try
            {

                // _j steps one point, 16 slots of aryData, at a time. Every value ends with a
                // comma, including the last one on a line.
                for (int _j = 0; _j < (datapoints * 16); _j += 16)
                {

                    for (int _i = 0; _i < 16; _i++)
                    {
                        if (ACSelectary[_i] == 1 && chIndex[_i] != 255)
                        {
                            string dataString = aryData[(int)chIndex[_i] + _j].ToString("0.0000000000") + ",";
                            ExportWriter.Write(dataString);
                        }

                    }
                    ExportWriter.WriteLine("");
                }
            }
            catch (Exception e)
            {
                // Any exception closes ExportWriter and is not rethrown.
                ExportWriter.Close();
            }

        }

        /// <summary>
        /// Opens the export file that readData writes while rectf is set: the C file for the
        /// short form when shortExportOn, else ExportWriter for CSV when csvExportOn. The path may
        /// use backslashes, as the form builds it. fileclose closes it.
        /// </summary>
        public unsafe void fileopen(String name)
        {
            name = name.Replace('\\', Path.DirectorySeparatorChar);
            if (shortExportOn != 0)
            {
                file = NativeMethods.fopen(name, "wb");
            }
            else if (csvExportOn != 0)
            {
                ExportWriter = new StreamWriter(name);
            }
            GC.KeepAlive(this);
        }

        /**
        * ファイルをクローズします
        */
        public unsafe void fileclose()
        {
            // Picks what to close with the same flags fileopen used, so shortExportOn and
            // csvExportOn must not change between the two calls.
            if (shortExportOn != 0)
            {
                Module1.fclose(file);
            }
            else if (csvExportOn != 0)
            {
                ExportWriter.Close();
 
            }

            GC.KeepAlive(this);
        }

      
        public void setSelectCh(int selech)
        {
            selectch = selech;
        }

        /**
         * 経過図描画タイミング時刻を取得する
         * @return
         */
        public byte getFreqDrawTiming()
        {
            return FreqDrawTiming;
        }

   
        /**
         * @param timeSec 開始時時刻
         * @return trace or non-trace
         */
        public byte isInterval(int timeSec)
        {
            // Returns 1 when timeSec falls in a gap between traces: at or after trace i's start
            // plus DurationMax, in seconds, and before trace i+1's start, for i from 0 to
            // traceNumberIndex - 1. With starts of 0 and 10000 ms and DurationMax 3000, seconds 3
            // to 9 return 1. With traceNumberIndex 0 it returns 0.
            int _i = 0;
            int traceLen = traceNumberIndex;    //traceLen
            if (0 < traceLen)
            {
                double time;
                double dTime = (double)timeSec;
                double widthTime = DurationMax;
                double[] OffsetAryLocal;
                OffsetAryLocal = OffsetAry;
                do
                {
                    if (dTime >= ((OffsetAryLocal[_i] + widthTime) / 1000) && timeSec < (int)((OffsetAryLocal[_i + 1]) / 1000))
                    {
                        return 1;
                    }
                    _i++;
                } while (_i < traceLen);
            }
            return 0;
        }

        /**
         * 開始時刻を返す
         * @return
         */
        public double getKaisiTimeSec()
        {
            // KaisiTime in seconds. It is 0 until the first readData after construction or a
            // reset.
            return KaisiTime / 1000.0;
        }

        /***
         * 
         * traceを取得する
         */
        public int getEpIndex(int timeSec)
        {
            // Searches traces tracefrom1 (counted from 1) up to traceNumberIndex + 1 for the first
            // whose start, truncated to whole seconds, equals timeSec, and returns its index
            // counted from 0. A start of 61200 ms matches second 61. A result of -1 means no trace
            // matched.
            int traceLocal = traceNumberIndex + 1;
            double time;
            int traceIndex;
            traceIndex = tracefrom1;
            if (traceIndex <= traceLocal)
            {
                double[] OffsetAryLocal = OffsetAry;
                int accessIndex = traceIndex - 1;
                do
                {
                    time = OffsetAryLocal[accessIndex] / 1000.0;
                    if ((int)(time + 0) <= timeSec && (int)(time + 1) > timeSec)
                    {
                        return traceIndex - 1;
                    }
                    traceIndex++;
                    accessIndex++;
                } while (traceIndex <= traceLocal);
            }
            return -1;
        }

        /**
         * spikeを取得(trace以外)
         * @param time	描画時間
         * @return
         */
        public int getSpikeIndex(int time)
        {
            // Counts the seconds from the start second (KaisiTime truncated) through time that lie
            // outside the gaps between traces and inside the inTraceTime window. It returns that
            // count minus 1, so -1 when none qualify.
            int _i;
            int j = -1;
            _i = (int)(KaisiTime / 1000.0);
            if (_i <= time)
            {

                do
                {
                    if (isInterval(_i) == 0 && inTraceTime(_i) != 0)
                    {
                        j++;
                    }
                    _i++;

                } while (_i <= time);

            }
            return j;
        }

        /**
         * 引数の時間がtraceありかどうかを判定する
         * @param timeSec	描画開始時間
         * @return
         */
        public byte inTraceTime(int timeSec)
        {
            // Rounds msfrom1 and msto1 up to whole seconds, so 1500 and 2500 give 2 and 3. It
            // returns 1 if timeSec lies from (int)(start + 2) up to, but not including,
            // (int)(start + 3) for any trace from tracefrom1 to traceto1, counted from 1. A trace
            // starting at 10 s therefore matches second 12 only.
            int jihou, msz1, tmpmin, tmpmax;

            int from = tracefrom1;

            double time, limit;

            int to = traceto1;
            int msf = msfrom1;
            int mst = msto1;

            tmpmax = mst / 1000;

            if (tmpmax < (double)(mst / 1000.0))
            {
                tmpmax++;
            }

            tmpmin = msf / 1000;
            if (tmpmin < (double)(msf / 1000.0))
            {
                msz1 = tmpmin + 1;
            }
            else
            {
                msz1 = tmpmin;
            }
            jihou = tmpmax;

            if (from <= to)
            {
                double[] OffsetAryLocal = OffsetAry;
                int accessIndex = from - 1;

                do
                {
                    time = OffsetAryLocal[accessIndex] / 1000.0;
                    limit = (double)(time + msz1);
                    if ((int)limit <= timeSec && (int)(jihou + time) > timeSec)
                    {
                        return 1;
                    }
                    accessIndex++;

                } while (++from <= to);
            }
            return 0;
        }

        public void setLastReplayBlock()
        {
            // Computes the last block to replay at 500 ms per block. PosTo is msto1 / 500 rounded
            // up, and keyposition is DurationMax / 500 rounded up, the blocks per trace. With
            // traceto1 3, DurationMax 3000 and msto1 1200, lastblock = 2 * 6 + 3 = 15.
            int toindex = traceto1;
            int mst = msto1;
            int qotient = (int)(mst / 500);

            int keyposition;

            int PosTo = qotient;

            if (qotient < (double)(mst / 500.0))
            {
                PosTo += 1;
            }


            double quotient = DurationMax / 500.0;
            int quotient1 = (int)quotient;
            if (quotient1 < quotient)
            {
                // For positive values, 1 - (int)(DurationMax / -500) is the ceiling: 1200 gives 1
                // - (-2) = 3.
                keyposition = 1 - (int)(DurationMax / -500.0);
            }
            else
            {
                keyposition = quotient1;
            }

            lastblock = (toindex - 1) * keyposition + PosTo;
        }

        public byte isLastBlockReplay()
        {
            // Returns 1 once NowBlock has reached the lastblock from setLastReplayBlock, or the
            // end of the file.
            int NowBlockIndex = NowBlock;
            if (lastblock <= NowBlockIndex)
            {
                return 1;
            }
            else
            {
                if (AllBlock > NowBlockIndex)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }


        }

        public void setTraceTime(int tf, int tt, int mf, int mt)
        {
            // Stores the trace range and millisecond window used by inTraceTime, getEpIndex and
            // setLastReplayBlock. setLastReplayBlock must be called again after a change.
            tracefrom1 = tf;
            traceto1 = tt;
            msfrom1 = mf;
            msto1 = mt;
        }
    }

}
