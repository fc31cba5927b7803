/*
 * Builds stimulation output sequences, updates chart axis ranges, switches between live
 * acquisition and replay, opens recorded files, and lets the user drag a spike threshold or two EP
 * cursors on the raw waveform panel. The drag path shares state with the rest of the form. Mode
 * picks the threshold kind. ReplayMode and the DrawInProgress/DrawFlag flags pick the data source: reader in
 * replay, acquisition when live. The X/Y range text boxes fix the visible window. Values the user
 * sets are written into yMThreshAry and EPThreshAry1/2, indexed by channel, and then shown again
 * in the text boxes.
 */
using System;
using static Module1;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;//スレッド設定
using Microsoft.Win32;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Builds the output sequence for the first stimulus output. The result is an interleaved
        /// array of (scaled S1 amplitude, 0) pairs, and nCount is the number of pairs.
        /// </summary>
        private void setaoTaskMNL1()
        {
            //S1S2モードからS1で持ってきた
            uint dwTotalPointCount;
            uint dwPointCount;
            int S1Num;
            int nCount;
            float S2PulseAmplitude;
            
            //抽出するチャンネルは15か16 
            var chSrect = getPOch(StepMPP.S1Ch);

            // ChannelStart1 takes the channel chosen for S1, and ChannelStart2 is set to 24; setaoTaskMNL2 uses the
            // same pair the other way round.
            acquisition.ChannelStart1 = chSrect;
            acquisition.ChannelStart2 = 24;


            // Runs only after both channel fields are assigned, so it works on the pair just
            // chosen.
            poTaskStimChSelect(); //特定のCHを抜き取る

            //タスク
            //S1
            S1Num = StepMPP.PulseAmplitudeAry.Length;   //S1の数が決まる

            // Two slots per pulse: the even index holds this output's amplitude and the odd index
            // holds the other output's value, here always 0.
            dwTotalPointCount = (uint)(S1Num * 2);


            StepMPP.PulseAmplitudeAryS1S2 = new float[dwTotalPointCount];

            for (dwPointCount = 0; dwPointCount < dwTotalPointCount; dwPointCount += 2)  //波を積層
                {
                // Each amplitude is multiplied by 0.04 and rounded to two decimals before the
                // float cast; for example, 250 gives 10.00 and 33 gives 1.32.
                S2PulseAmplitude = (float)(Math.Round(StepMPP.PulseAmplitudeAry[dwPointCount / 2] * 0.04, 2));
                StepMPP.PulseAmplitudeAryS1S2[dwPointCount] = S2PulseAmplitude;
                StepMPP.PulseAmplitudeAryS1S2[dwPointCount + 1] = 0;
            }
            // nCount is the pulse count, not the array length; TaskAOSet gets 3 for a 6-element
            // array.
            nCount = S1Num;


            acquisition.TaskAOSet(nCount, StepMPP.PulseAmplitudeAryS1S2); //MNL方式パルス波生成
            GC.KeepAlive(this);
            //MNLはS1とS2の抽出チャンネルを設定する
        }

        /// <summary>
        /// Mirror of setaoTaskMNL1 for S2: the channel goes to ChannelStart2, ChannelStart1 is set to 24, and each
        /// pair is (0, scaled S2 amplitude), with the amplitudes taken from PulseAmplitudeAryS2.
        /// </summary>
        private void setaoTaskMNL2()
        {
            uint dwTotalPointCount;
            uint dwPointCount;
            int S2Num;
            int nCount;
            float S2PulseAmplitude;


            var chSrect = getPOch(StepMPP.S2Ch);
            acquisition.ChannelStart1 = 24;
            acquisition.ChannelStart2 = chSrect;


            poTaskStimChSelect();

            //タスク
            //S2
            S2Num = StepMPP.PulseAmplitudeAryS2.Length;  
            dwTotalPointCount = (uint)(S2Num * 2);


            StepMPP.PulseAmplitudeAryS1S2 = new float[dwTotalPointCount];

            for (dwPointCount = 0; dwPointCount < dwTotalPointCount; dwPointCount += 2)
            {
                StepMPP.PulseAmplitudeAryS1S2[dwPointCount] = 0;
                // Uses the same ×0.04 scaling and two-decimal rounding as S1, so equal amplitudes
                // in both arrays give equal output values.
                S2PulseAmplitude = (float)(Math.Round(StepMPP.PulseAmplitudeAryS2[dwPointCount / 2] * 0.04, 2));

                StepMPP.PulseAmplitudeAryS1S2[dwPointCount + 1] = S2PulseAmplitude;
            }
            nCount = S2Num;

            acquisition.TaskAOSet(nCount, StepMPP.PulseAmplitudeAryS1S2);
            GC.KeepAlive(this);
            //MNLはS1とS2の抽出チャンネルを設定する
        }



        /// <summary>
        /// Handler for the raw X-range menu items. It unchecks the group, stores the clicked item's
        /// text in RawXaxis, checks that item, and then redraws. The sender must be a
        /// ToolStripMenuItem, or the cast to check it throws.
        /// </summary>
        private void comboduration_SelectedIndexChanged(Object sender, EventArgs e)
        {

            ToolStripItem tsb = (ToolStripItem)sender;
            RawXCheckOff();
            RawXaxis = tsb.Text;
            ((ToolStripMenuItem)sender).Checked = true;

            //これ注意です。停止中だったら、もしかしたら波形が正しくない可能性があることをBtnStopDisableでreaderで描画していることを教えたことになる
            //だからリプレイしたものを時間軸変換しているときは、リドロー（始分）しないようにしないといけない。
            if (Tatiagari == 0)
            {
                // A redraw happens only when Tatiagari is 0 and a source is already drawing.
                // ReplayMode then picks DrawChartLoad for file data or DrawChart for live data.
                if (acquisition.DrawFlag != 0 || reader.DrawInProgress != 0) //スタートが押されていたらロード文に飛ばす
                {
                    if (ReplayMode != 0)
                    {
                        DrawChartLoad();
                    }
                    else
                    {
                        //再描画　時間	
                        DrawChart();
                    }
                }

            }

        }

        /// <summary>
        /// Handler for the raw Y-range menu items. It follows the same pattern as the X handler,
        /// but the "Autoscale" item is handled on its own.
        /// </summary>
        private void combovoltage_SelectedIndexChanged(Object sender, EventArgs e)
        {
            ToolStripItem tsb = (ToolStripItem)sender;
            string comboname = "Autoscale";
            RawYCheckOff();
            // Choosing "Autoscale" only calls setRawAuto(1). RawYaxis keeps its old value, and
            // this method does not check the clicked item.
            if (tsb.Text.Equals(comboname))
            {
                setRawAuto(1);
            }
            else
            {
                setRawAuto(0);
                RawYaxis = tsb.Text;
                ((ToolStripMenuItem)sender).Checked = true;

            }

            //これ注意です。停止中だったら、もしかしたら波形が正しくない可能性があることをBtnStopDisableでreaderで描画していることを教えたことになる
            //だからリプレイしたものを時間軸変換しているときは、リプレイスピードのリドローをじゃまする？
            if (Tatiagari == 0)
            {

                //再描画　時間	
                if (acquisition.DrawFlag != 0 || reader.DrawInProgress != 0) //スタートが押されていたらロード文に飛ばす
                {
                    if (ReplayMode != 0)
                    {
                        DrawChartLoad();
                    }
                    else
                    {
                        //再描画　時間	
                        DrawChart();
                    }
                }
            }

        }



        //チャンネル表示
        private void comboBoxDurationSelectCh_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Handler for the selected-channel time-span items. It stores the clicked text in
            // RawUpXaxis and rebuilds the XMin/XMax boxes so the window ends near the current
            // time. RawUpXaxis is parsed with double.Parse, so every item text must be numeric.
            RawUpCheckOff();

            ToolStripItem tsb = (ToolStripItem)sender;
            RawUpXaxis = tsb.Text;
            ((ToolStripMenuItem)sender).Checked = true;

            //これ注意です。停止中だったら、もしかしたら波形が正しくない可能性があることをBtnStopDisableでreaderで描画していることを教えたことになる
            //だからリプレイしたものを時間軸変換しているときは、リプレイスピードのリドローをじゃまする？
            if (Tatiagari == 0)
            {
                // The replay branch takes the current time from reader.blockOffsetTime divided by
                // 1000. The live branch takes it from timer.getTime(). In both, the window start
                // is the current time minus the span, clamped at 0.
                float syunoVal;
                float poVal;
                
                //リプレイしているとき
                if (reader.DrawInProgress != 0 && readerActive != 0 )
                {
                    //停止時に再描画　// もし余白のオフセットが実行毎にリプレイする前に４ｍ、２ｍ。。。になっているなら再設定しないといけない、とりあえずリプレイでは余白は０にしている。
                    
                    //停止時のタイムを取得
                    var nowtime = reader.blockOffsetTime / 1000;

                    //一秒前の時間
                    syunoVal = (float)(nowtime - double.Parse(RawUpXaxis));
                    // Clamping keeps the window start at 0 when less than one span has elapsed, so
                    // the window is [0, span] early in a file.
                    if (syunoVal < 0)
                    {
                        syunoVal = 0;
                    }
                    //余白０だと波形が途中で止まるので、止まった時刻によってはかなりの実データの人よりも千ｍ三カラを描画
                    double ykyoka = 0;
                    var tiruto = reader.blockOffsetTime / 1000;

                    // The 0.5 shift applies only once the current time is at least one span, that
                    // is, when the start was not clamped.
                    if (tiruto >= double.Parse(RawUpXaxis))
                    {
                        ykyoka = 0.5;
                    }

                    var xminVal = syunoVal + ykyoka;
                    textBoxRawXMin.Text = xminVal.ToString();

                    // Worked example: blockOffsetTime 5000 and span "1" give a current time of 5.
                    // The start is 4, shifted to 4.5, so XMin is 4.5 and XMax is 5.5.
                    double xmaxVal = double.Parse(RawUpXaxis) + syunoVal + ykyoka ;
                    textBoxRawXMax.Text = xmaxVal.ToString();
                    
                    DrawSelectCh();
                }
                else if (acquisition.DrawFlag != 0)
                {

                    //現在のタイムを取得
                    var nowtime = timer.getTime();
                    // The live window has no 0.5 shift. For example, time 3.2 with span 1 gives
                    // XMin 2.2 and XMax 3.2.
                    syunoVal = (float)(nowtime - double.Parse(RawUpXaxis));
                    if (syunoVal < 0)
                    {
                        syunoVal = 0;
                    }

                    poVal = syunoVal;
                    textBoxRawXMin.Text = poVal.ToString();

                    double poVal2 = double.Parse(RawUpXaxis) + syunoVal;
                    textBoxRawXMax.Text = poVal2.ToString();
                    DrawSelectCh();
                }
            }
        }


        //オートで表示する
        private void checkBoxRawAuto_CheckedChanged(Object sender, EventArgs e)
        {

            // Turns auto display for the selected-channel panel on only for the "On" item; any
            // other text turns it off. It redraws at once, without the Tatiagari check that the
            // frequency handler uses.
            ToolStripItem tsb = (ToolStripItem)sender;

            string comboname = "On";
            if (tsb.Text.Equals(comboname))
            {
                setRawUpAuto(1);
            }
            else
            {
                setRawUpAuto(0);
            }
            DrawSelectCh();
        }

        /// <summary>
        /// Same "On"/other rule for the frequency chart. It takes effect and redraws only while
        /// Tatiagari is 0.
        /// </summary>
        private void checkBoxFreqAuto_CheckedChanged(Object sender, EventArgs e)
        {
            if (Tatiagari == 0)
            {
                ToolStripItem tsb = (ToolStripItem)sender;
                string comboname = "On";
                if (tsb.Text.Equals(comboname))
                {
                    setFreqAuto(1);
                }
                else
                {
                    setFreqAuto(0);
                }

                DrawFreqSelectCh();
            }

        }



        //オープン時に呼び出す処理
        private void initializeSwitchApply()
        {
            // Brings the panels in line with ReplayMode when a file is opened. panelReplayFront is
            // set to mirror ReplayMode, so that toolStripButtonSwitch_Click toggles from the right
            // state.
            if (ReplayMode != 0)
            {
                panelReplay.BringToFront();
                panelReplayFront = 1;
                panelreplaychart.Visible = true;
                panelreplaychart.BringToFront();
            }
            else
            {
                panelAcquisitionNew.BringToFront();
                panelReplayFront = 0;
                panelreplaychart.Visible = false;
            }

            GC.KeepAlive(this);
        }




        private void toolStripButtonSwitch_Click(object sender, EventArgs e)
        {

            // Stops any running draw first, so neither source keeps drawing into the panels being
            // swapped.
            StopTyuuDisable(); //ストップにして中断する
                               //すでに描画しているかどうかはわからない。

            if (panelReplayFront != 0)
            {

                // The toggle reads panelReplayFront, not ReplayMode, and then writes both so they
                // stay equal.
                panelAcquisitionNew.BringToFront();
                panelReplayFront = 0;
                ReplayMode = 0;
                panelreplaychart.Visible = false;
            }
            else
            {
                panelReplay.BringToFront();
                panelReplayFront = 1;
                ReplayMode = 1;
                panelreplaychart.Visible = true;
                panelreplaychart.BringToFront();
            }

            if (ReplayMode != 0)
            {
                // On entering replay, SelectOneCh is parsed and handed to the reader as its
                // channel index; a non-numeric value throws here.
                var selectch = int.Parse(SelectOneCh);
                reader.selectch = selectch;//選択したCHをリードクラスに送る
            }

            // Resizing runs after the swap, so it applies to the panel that is now in front.
            drawSizeChange();
        }




        //ファイルオープン
        private void buttonFileOpen_Click(object sender, EventArgs e)
        {

            // Opens a recorded file. It replaces reader with a new FileReader, opens and reads the
            // file, fills the file-name, trace-range and time-range boxes, hands the channel
            // selection and EP cursor arrays to the reader, and finally stops drawing.
            FileReader readerkari;
            FileReader readerkari2;
            int diag1Val;
            float[] EPThreshAry2KariList;

            //読み込みファイル選択ダイアログ
            openFileDialog1.Filter = "endat (*.endat)|*.endat";
            // A cancelled dialog leaves the current file as it is; otherwise whether to load is decided from FileName.
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            //あたらしいファイル選択
            string newfile = openFileDialog1.FileName;

            // Splitting on the folder separators (backslashes, or slashes under Mono) puts the bare
            // file name in the last element. Split always returns at least one element, so the
            // length check below passes for any path.
            string[] newfilelenz = newfile.Split('\\', '/');//ファイル名チェック

            //新たにファイルを開くとき
            if (readerActive != 0)
            {
                // The previous reader is closed before the file name is checked. A cancelled
                // dialog returns before this point.
                reader.Close();
            }

            // A FileName equal to the literal "openFileDialog1" is treated as no selection.
            if (!newfile.Equals("openFileDialog1")) //上書き更新用
            {

                readerkari = new FileReader();

                // The new FileReader replaces the shared reader field before open, so every later
                // use of reader in the form sees the new file.
                reader = readerkari;

                reader.OpenFile(newfile);//ファイルオープンとクリア　
                // ReadFileHeader runs right after OpenFile, so TraceMax, DurationMax and ACary are available to
                // the steps below.
                reader.ReadFileHeader();// read non-synonimous

                        //一度でもオープンすると、リプレイ及びファイル関連の処理を開始
                        readerActive = 1;


                //■波形ファイル名描画
                diag1Val = newfilelenz.Length;
                // The trace range always starts at 1 and the time range at 0. The upper ends come
                // from the reader's TraceMax and DurationMax.
                if (diag1Val >= 1)
                {

                    textBoxFileName.Text = newfilelenz[diag1Val - 1];
                   
                    //TraceFromは常に１
                    textBoxTraceFrom.Text = "1";


                    //記録上限
                    var tiruntomax = reader.TraceMax;
                    textBoxTraceTo.Text = tiruntomax.ToString();

                    //開始時刻は常に０
                    textBoxTimeFrom.Text = "0";

                    //記録上限
                    var tiruntomax2 = reader.DurationMax;
                    textBoxTimeTo.Text = tiruntomax2.ToString();



                    //■波形描画
                    //バイナルデータの配列を取得し、チャンネル取り出し
                    ChSelector(reader.ACary);

                    //リードクラスのチャンネル選択配列変数に格納してクリアー
                    reader.ACSelectary = ACSelectaryrep;

                    //取り出しに成功したら、選び取ったチャンネルの配列をリードクラスにおくる
                    GetSelectCh(); //波形クローン化
                    
                    //■波形計算
                    //また、取り出すことのできたチャンネルに対して、閘閾値の情報を保持しておくための０で初期化した配列を持っております。
                    //読み込み後はそこのチャンネルにリプレイ時、追加で再設定しようとするとサンプリング方式でエラーで止まる



                    if (thresholdKeisannLoad() == 0)
                    {
                        //リードファイルの場合はthresholdkeisan２につぎはふすとをセットする
                        EPThreshAry2KariList = EPThreshAry2;
                        // readerkari2 is the same object as reader. EPline1 and EPline2 now refer
                        // to the form's EP cursor arrays themselves, not copies, so later cursor
                        // drags change what the reader sees.
                        readerkari2 = reader;
                        //波形表示と同じタイミングでその波形の始点と終点のＸ座標を送る。こうすることで一度調べた波の候補から、描画時に再探索しない。
                        readerkari2.EPline1 = EPThreshAry1;
                        readerkari2.EPline2 = EPThreshAry2KariList;

                        //何もしなくても描画が動くように初期化
                        reader.ResetBuffers();
                        
                        //ヒストグラムリストの描画
                        var selectchint =int.Parse(SelectOneCh);
                        // Passes the selected channel on only after ResetBuffers, and stopping comes
                        // last. The loaded file is shown without a running draw.
                        reader.selectch = selectchint;

                        StopTyuuDisable(); //ストップにして中断する
                                           //すでに描画しているかどうかはわからない。
                    }
                }

            }
            else //上書き更新無しボタン
            {
                // With no file chosen, replay and file handling stay off until a later open
                // succeeds.
                readerActive = 0;

            }

        }


        /// <summary>
        /// Sets the mode button text from Mode: 0 is "Spike", 2 is "ISI", and any other value,
        /// including 1, is "EP". The order of the switch labels does not matter in C#.
        /// </summary>
        private void initializeModeApply()
        {
            switch (Mode)
            {
                case 0: toolStripButtonMode.Text = "Spike";
                    break;

                default: toolStripButtonMode.Text = "EP";
                    break;

                case 2: toolStripButtonMode.Text = "ISI";
                    break;
            }


            //閘値の入力可能状態の切換
            setVisibleTextOfModeType();
        }

        // Mode切り替え　閾値コントローラーの表示を切り替える
        private void setVisibleTextOfModeType()
        {
            // Spike and ISI both show the single threshold label and box. Every other Mode value
            // shows the two EP cursor labels and boxes instead.
            switch (Mode)
            {
                case 0: //spike
                    labelThreshold.Visible = true;
                    labelCursor1.Visible = false;
                    labelCursor2.Visible = false;
                    textBoxThreshold.Visible = true;
                    textBoxEp1.Visible = false;
                    textBoxEp2.Visible = false;

                    break;
                default: //ep
                    labelThreshold.Visible = false;
                    labelCursor1.Visible = true;
                    labelCursor2.Visible = true;
                    textBoxThreshold.Visible = false;
                    textBoxEp1.Visible = true;
                    textBoxEp2.Visible = true;

                    break;

                case 2: //ISI
                    labelThreshold.Visible = true;
                    labelCursor1.Visible = false;
                    labelCursor2.Visible = false;
                    textBoxThreshold.Visible = true;
                    textBoxEp1.Visible = false;
                    textBoxEp2.Visible = false;

                    break;
            }

            GC.KeepAlive(this);
        }


        //ルーチン　SPIKEーEPモード切り替えツール
        private void toolStripButtonMode_Click(object sender, EventArgs e)
        {

            // Each click cycles Mode: Spike (0) to EP (1), EP to ISI (2), and ISI back to Spike.
            // Any value that is neither 0 nor 2 counts as EP and moves to ISI.
            switch (Mode)
            {
                case 0://Spike

                    toolStripButtonMode.Text = "EP";
                    Mode = 1;
                    break;
                case 2: //ISI

                    toolStripButtonMode.Text = "Spike";
                    Mode = 0;
                    break;
                default://EP

                    toolStripButtonMode.Text = "ISI";
                    Mode = 2;
                    break;
            }

            //一応アップデートさせる
            DrawFreqSelectCh();
            // Both charts redraw after the change, so the threshold or cursors for the new mode
            // show without further input.
            DrawSelectCh();

            // Visibility is switched last, after Mode already holds the new value.
            setVisibleTextOfModeType();
        }



        private void panelRawDataUp_MouseDown(object sender, MouseEventArgs e)
        {
            // DragOK is 1 only between mouse-down and mouse-up on the panel; MouseMove acts only
            // while it is set.
            DragOK = 1;
        }


        private void panelRawDataUp_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the flag ends the drag, so moving the mouse afterwards does not change
            // thresholds.
            DragOK = 0;
        }

        /// <summary>
        /// While the mouse is dragged over the raw panel and a source is drawing, redraws the
        /// selected channel's trace with OpenGL. It moves the spike/ISI threshold or the nearer EP
        /// cursor to the mouse, then writes the values to the text boxes. Replay reads
        /// reader.selectChAry[reader.selectch], and live reads acquisition.selectChAry[selectCh]
        /// through a ring buffer.
        /// </summary>
        private unsafe void panelRawDataUp_MouseMove(object sender, MouseEventArgs e)
        {
            int X = e.X;
            int Y = e.Y;
            FileReader reader1;
            AcquisitionNI acquisition1;

            //ドラグしたらかつ描画中だけ
            //SPIKEーEP Mode切り替えツールの名称が「SPIKE」の時（ボタン表示を認識する）かつ　DragOK＝１がドラグ検知値
            //以下のメソッドはリプレイ時は（リードクラスの）波形配列座標にアプローチし、描画中はアクイジションクラスを引用している。
            //以下のメソッドはリプレイ時は-描写中-ではないときであっても、ドラッグすると反応するので（プログラムの仕様上の）意図しない場所も検知してしまう。
            //drawtyuuにより判定する。
            if (reader.DrawInProgress != 0 || acquisition.DrawFlag != 0)
            {
                // Both conditions must hold: a source is drawing and the button is down. Hovering
                // alone changes nothing.
                if (DragOK != 0)
                {
                    // The replay branch also redraws the tick and label picture in
                    // pictureBoxRawData; the live branch below does not.
                    if (ReplayMode != 0) //リプレイ時の処理
                    {
                        //現在の横（ｘ座標）の値を取る
                        var poxh = panelRawDataUp.Width;
                        //現在の口（ｙ座標）の値を取る
                        var poyh = panelRawDataUp.Height;

                        // pnl is the Y range from the text boxes. Yscl = panel height / pnl is the
                        // number of pixels per unit of value. For example, a height of 200 with a
                        // range of -100 to 100 gives Yscl 1.
                        var pnl = 0.0;

                        //次の作業をやる前に、反転しているかどうかを確認するために、パネル横をPXと見立て、波形の最大・最小のうち大きい方をUVに見立てて比率を割り出す
                        //最小値。初期値はテキストボックスに（起動時数値が代入される）
                        var ymin = (float)checkText(textBoxRawYMin.Text);
                        //最大値
                        var ymax = (float)checkText(textBoxRawYMax.Text);

                        //最大値－最小値
                        pnl = (double)ymax - ymin;
                        //縦／（最大値－最小値）
                        var Yscl = (float)(poyh / pnl);

                        // A new OpenGLSimpleAdapter is built on the panel's device context on every
                        // move. All GL calls up to EndRender draw into it; the DC is then released.
                        IntPtr handle1 = panelRawDataUp.Handle;
                        IntPtr dc1 = GetDC(handle1.ToPointer());
                        GLAdapterSelectch = new OpenGLSimpleAdapter(dc1);

                        //描画開始
                        GLAdapterSelectch.BeginRender();


                        //背景色描画
                        glOrtho(0, panelRawDataUp.Width, panelRawDataUp.Height, 0, -1, 1);
                        // The glOrtho above puts the origin at the top-left with y growing down,
                        // the same frame as MouseEventArgs, so e.X and e.Y are used as pixels
                        // directly.
                        glClearColor(0.827451f, 0.827451f, 0.827451f, 1);
                        glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);


                        glBegin(GL_POLYGON);

                        //背景色
                        glColor3d((double)BackColor16.R / 255, (double)BackColor16.G / 255, (double)BackColor16.B / 255);

                        glVertex2d(0, 0);
                        glVertex2d(0, 0 + poyh);
                        glVertex2d(0 + poxh, 0 + poyh);
                        glVertex2d(0 + poxh, 0);
                        glEnd();


                        //目盛線
                        glColor3f((float)((float)GridColor16.R / 255), (float)((float)GridColor16.G / 255), (float)((float)GridColor16.B / 255));

                        //縦線　横線（X初期X終点、Ｙ１,Ｙ2)
                        DivLine(0, 0, poxh, poyh);


                        //波形ラインの色
                        glLineWidth(1f);
                        // polinekX is the running screen x of the trace; it starts at 0 unless the
                        // window begins before the data.
                        float polinekX = 0.0f;

                        // A value v is drawn at y = positivewidth − v·RawUpYScale·Yscl, where
                        // positivewidth = Yscl·ymax is the pixel row of value 0. Example: Yscl 1,
                        // ymax 100 and v 50 give y 50.
                        glColor3f((float)((float)LineColor16.R / 255), (float)((float)LineColor16.G / 255), (float)((float)LineColor16.B / 255));



                        //横軸の最大値から最小値を引いた値の２０分の１秒がpointになるようにスケールアップしてから、描画をそのX座標に合わせる
                        //間の距離を求める
                        float positivewidth = (float)(Yscl * ymax);


                        int lineMainPosplus;
                        int lengthLimit;
                        int i;
                        float psnpsn;


                        //とりだしスタートタイムはブロックオフセットタイムを使い、変数にとる
                        //オフセットのピクセルを上の変数から引くことで、始点が完了する
                        var currentTime = reader.blockOffsetTime / 1000;
                        // offsetTime is the time origin of the data: the current time minus 10, clamped
                        // at 0, plus 0.5 once the current time reaches 10. It is subtracted from
                        // XMin so that seconds become array indices.
                        var offsetTime = (float)(currentTime - 10);
                        if (0 > offsetTime)
                        {
                            offsetTime = 0;
                        }
                        else if (currentTime >= 10)
                        {
                            offsetTime += (float)0.5;
                        }



                        //クリックした場所の
                        lineMainPosplus = (int)((checkText(textBoxRawXMin.Text) - offsetTime ) * 20000);//クリックした場所 = 現在のオフセットマイナス最小値

                        // The window spans (XMin − offsetTime)·20000 up to that plus (XMax − XMin)·20000.
                        // Example: time 15 gives offsetTime 5.5, and XMin 14.5 with XMax 15.5 gives
                        // indices 180000 to 200000. Xscl is then the panel width divided by 20000.
                        double rawXMax = checkText(textBoxRawXMax.Text);

                        //クリックした場所の－最小値
                        float windowStart = lineMainPosplus;

                        lengthLimit = (int)((rawXMax - checkText(textBoxRawXMin.Text)) * 20000 + windowStart);//幅１０ｍｓ＋とりだしスタート時刻
                                                                                                                          //ａ１は余白分座標計算

                        //横÷（最大値－最小値）秒間に何pixselならぶか
                        var Xscl = (float)(poxh / (float)(lengthLimit - lineMainPosplus));

                        // When the start index is at or below 0, drawing begins at x = −start·Xscl
                        // and the index is reset to 0. For example, start −2000 with Xscl 0.05
                        // leaves 100 px empty on the left.
                        if ((int)windowStart <= 0)//もし左側が 起動時横座標－最小値より小さいなら
                        {//-windowStart*（比率）

                            polinekX = (float)((0 - ((float)windowStart) * Xscl) + (0));

                            lineMainPosplus = 0;

                        }

                        // Each step draws one segment from sample i−1 to sample i and moves x on
                        // by Xscl.
                        glBegin(GL_LINES);

                        //ラインを描画
                        for (i = lineMainPosplus + 1; i < lengthLimit; i++)
                        {
                            //座標本体（スクリーンの方向から最初の座標を認識）
                            double[] p;
                            reader1 = reader;
                            p = reader1.selectChAry[reader1.selectch];
                            // Stops at the end of the array or at DrawSelectChMaxIndex, whichever
                            // comes first, so a window reaching past the loaded data ends the
                            // trace early.
                            if (p.Length <= i || reader1.DrawSelectChMaxIndex <= i)
                            {
                                break;
                            }

                            psnpsn = polinekX;
                            polinekX += (float)Xscl; 

                            Line2D(
                                psnpsn,
                                (float)(positivewidth - (float)p[i - 1] * RawUpYScale * Yscl), //TATEに最小値を足す
                                polinekX,
                                (float)(positivewidth - (float)p[i] * RawUpYScale * Yscl), //TATEに最小値を足す
                                (float)poyh,
                                0f);
                        }
                        glEnd();


                        //縦線
                        glLineWidth(1);
                        // Black frame lines are drawn one pixel in from the left and bottom edges,
                        // over the grid and the trace.
                        glColor3d((double)Color.Black.R / 255, (double)Color.Black.G / 255, (double)Color.Black.B / 255);

                        glBegin(GL_LINES);
                        glVertex2f((float)1, (float)(0));
                        glVertex2f((float)(1), (float)(poyh));
                        glEnd();

                        //横線         
                        glBegin(GL_LINES);

                        glVertex2f((float)1, (float)(poyh - 1));
                        glVertex2f((float)(poxh), (float)(poyh - 1));


                        glEnd();

                        //閘値ライン

                        glLineWidth(1);
                        // Threshold and cursor lines are red; the mode decides which is drawn.
                        glColor4f(1.0f, 0.0f, 0.0f, 1.0f);

                        //閘値の入力可能状態の切換  モードの文字列と切り替え
                        switch (Mode)
                        {
                            // Inverts the trace mapping at the mouse row: threshold =
                            // (positivewidth − Y) / Yscl. With Yscl 1 and positivewidth 100, Y 30
                            // gives 70. RawUpYScale is not part of this inverse.
                            case 0: //spike
                            case 2: //ISI

                                //切りが良いところへ
                                yMThreshAry[reader.selectch] = (float)((positivewidth - (double)Y) / Yscl);
                                setSpikeThreshKiteitiDraw(
                                    (float)(positivewidth - (double)yMThreshAry[reader.selectch] * Yscl)
                                    , reader.selectch);
                                break;

                            // phgan = (start + X/Xscl) / 20, that is, the sample index under the
                            // mouse divided by 20. Example: start 180000, Xscl 0.05 and X 100 give
                            // 9100.
                            case 1: //ep

                                //２０分の１秒が1パスになる　pixsel/pass
                                //追加　　指定したオフセット
                                var phgan = (float)(((double)windowStart * Xscl + (X - 0.0)) / (Xscl * 20.0));

                                // Only the cursor nearer to the mouse moves. On a tie, cursor 2
                                // moves.
                                if ((Math.Abs(
                                ((float)phgan) - EPThreshAry1[reader.selectch]) < Math.Abs(
                                ((float)phgan) - EPThreshAry2[reader.selectch]))
                               )
                                {
                                    EPThreshAry1[reader.selectch] = (float)(phgan);

                                }
                                else
                                {

                                    EPThreshAry2[reader.selectch] = (float)(phgan);
                                }
                                //入れ替え　EPesuleシュレッシュカリ二　
                                if (EPThreshAry1[reader.selectch] > EPThreshAry2[reader.selectch])
                                {
                                    // Cursor 1 may not pass cursor 2. If it does, cursor 2 is set
                                    // to cursor 1, leaving both at the same spot.
                                    EPThreshAry2[reader.selectch] = EPThreshAry1[reader.selectch];
                                }
                                // Each stored value is turned back into a pixel as (value·20 −
                                // start)·Xscl. The set methods then recompute and re-store it,
                                // clamped to the panel width.
                                setEp1ThreshKiteitiDraw((float)(((((EPThreshAry1[reader.selectch]*20) - windowStart) * Xscl) + (0))), reader.selectch, offsetTime);
                                setEp2ThreshKiteitiDraw((float)(((((EPThreshAry2[reader.selectch]*20) - windowStart) * Xscl) + (0))), reader.selectch, offsetTime);

                                break;
                        }
                        // All GL drawing for this move must come before EndRender.
                        GLAdapterSelectch.EndRender();
                        ReleaseDC(handle1, dc1);

                        //表示
                        textBoxThreshold.Text = ((float)yMThreshAry[reader.selectch]).ToString("F3");
                        // Values are shown with three decimals. The boxes show the stored numbers
                        // for the replay channel, whichever mode is active.
                        textBoxEp1.Text = ((float)EPThreshAry1[reader.selectch]).ToString("F3");
                        textBoxEp2.Text = ((float)EPThreshAry2[reader.selectch]).ToString("F3");

                        //目盛とラベルの描画
                        int scaleHeight = pictureBoxRawData.Height;
                        // The tick picture is drawn with GDI+ on scaleCanvas, separate from the GL
                        // panel, and then assigned to pictureBoxRawData.
                        int scaleWidth = pictureBoxRawData.Width;
                        graphcs = Graphics.FromImage(scaleCanvas);
                        graphcs.Clear(Color.White);
                        var xmax = (float)double.Parse(textBoxRawXMax.Text);
                        var xmin = (float)double.Parse(textBoxRawXMin.Text);
                        blackPen = new Pen(Color.Black);
                        var titleFont = new Font(fonttitle, 9f);
                        drawFormat = new StringFormat();
                        drawFormat.Alignment = StringAlignment.Center;

                        //縦軸タイトル
                        graphcs.TranslateTransform(
                            (float)(YohakuYRaw * 0.5 + yokoidouRaw),
                            (float)(tateidouRaw + YohakuTRaw * 0.5 + (scaleHeight - YohakuTRaw * 2.0) * 0.5));
                        graphcs.RotateTransform(-90f);
                        graphcs.DrawString("Potential (uV)", titleFont, Brushes.Black, -20f, -40f, drawFormat);
                        graphcs.ResetTransform();

                        //横軸タイトル
                        graphcs.DrawString("seconds", titleFont, Brushes.Black,
                            (float)(yokoidouRaw + (scaleWidth - YohakuYRaw * 2.0) * 0.5 + YohakuYRaw),
                            (float)(scaleHeight - YohakuTRaw * 0.5 + tateidouRaw),
                            drawFormat);

                        var scaleFont = new Font(fontscale, 8f);
                        float graphLeft = (float)((double)yokoidouRaw + YohakuYRaw);
                        float graphTop = (float)((double)tateidouRaw + YohakuTRaw);
                        float graphWidth = (float)(scaleWidth - YohakuYRaw * 2.0);
                        float graphHeight = (float)(scaleHeight - YohakuTRaw * 2.0);
                        double graphBottom = (double)graphHeight + graphTop;
                        double tickBottom = graphBottom + 6;
                        // The plot area is the picture size minus the YohakuYRaw/YohakuTRaw
                        // margins on each side, shifted by yokoidouRaw/tateidouRaw. The X axis
                        // gets 5 intervals (6 ticks) and the Y axis 4 intervals (5 ticks), each 6
                        // px long.
                        double xStep = graphWidth / 5.0;

                        //横軸目盛
                        for (int n = 0; n <= 5; n++)
                        {
                            float tickX = (float)(n * xStep + graphLeft);
                            graphcs.DrawLine(blackPen, tickX, (float)graphBottom, tickX, (float)tickBottom);
                        }

                        //縦軸目盛
                        float tickLeft = graphLeft - 6f;
                        double yStep = graphHeight * 0.25;
                        for (int n = 0; n <= 4; n++)
                        {
                            float tickY = (float)(n * yStep + graphTop);
                            graphcs.DrawLine(blackPen, graphLeft, tickY, tickLeft, tickY);
                        }

                        //縦軸ラベル
                        double yLabelStep = pnl * 0.25;
                        // Y labels run from ymax at the top row to ymin at the bottom. For -100 to
                        // 100 they read 100.00, 50.00, 0.00, -50.00 and -100.00.
                        for (int n = 0, k = 4; k >= 0; n++, k--)
                        {
                            drawFormat.Alignment = StringAlignment.Far;
                            drawFormat.LineAlignment = StringAlignment.Center;
                            float yLabel = (float)(k * yLabelStep + ymin);
                            graphcs.DrawString(yLabel.ToString("0.00"), scaleFont, Brushes.Black, tickLeft, (float)(n * yStep + graphTop), drawFormat);
                        }

                        //横軸ラベル
                        double xLabelStep = ((double)xmax - xmin) / 5.0;
                        // X labels are xmin + n·(xmax − xmin)/5 for n = 0..5; for example, 4.5 to
                        // 5.5 gives 4.5, 4.7, 4.9 and so on.
                        float xLabelTop = (float)(tickBottom + 1);
                        for (int n = 0; n <= 5; n++)
                        {
                            drawFormat.Alignment = StringAlignment.Center;
                            drawFormat.LineAlignment = StringAlignment.Near;
                            float xLabel = (float)(n * xLabelStep + xmin);
                            graphcs.DrawString(xLabel.ToString(), scaleFont, Brushes.Black, (float)(n * xStep + graphLeft), xLabelTop, drawFormat);
                        }

                        // The same scaleCanvas is redrawn and assigned again on every move.
                        pictureBoxRawData.Image = scaleCanvas;
                        titleFont.Dispose();
                        scaleFont.Dispose();
                        drawFormat.Dispose();
                        blackPen.Dispose();
                        graphcs.Dispose();

                    }
                    else//リアルタイム描画時
                    {
                        //現在の横（ｘ座標）の値を取る
                        var poxh = panelRawDataUp.Width;
                        //現在の口（ｙ座標）の値を取る
                        var poyh = panelRawDataUp.Height;

                        // Live branch: the Y mapping, window arithmetic, cursor rules and text
                        // output match the replay branch. It differs in the time origin, the data
                        // source and ring-buffer indexing.
                        var pnl = 0.0;

                        //次の作業をやる前に、反転しているかどうかを確認するために、パネル横をPXと見立て、波形の最大・最小のうち大きい方をUVに見立てて比率を割り出す
                        //最小値。初期値はテキストボックスに（起動時数値が代入される）
                        var ymin = (float)checkText(textBoxRawYMin.Text);
                        //最大値
                        var ymax = (float)checkText(textBoxRawYMax.Text);

                        //最大値－最小値
                        pnl = (double)ymax - ymin;
                        //縦／（最大値－最小値）
                        var Yscl = (float)(poyh / pnl);

                        IntPtr handle = panelRawDataUp.Handle;
                        IntPtr dc = GetDC(handle.ToPointer());
                        GLAdapterSelectch = new OpenGLSimpleAdapter(dc);

                        //描画開始
                        GLAdapterSelectch.BeginRender();


                        //背景色描画
                        glOrtho(0, panelRawDataUp.Width, panelRawDataUp.Height, 0, -1, 1);
                        glClearColor(0.827451f, 0.827451f, 0.827451f, 1);
                        glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);


                        glBegin(GL_POLYGON);

                        //背景色
                        glColor3d((double)BackColor16.R / 255, (double)BackColor16.G / 255, (double)BackColor16.B / 255);

                        glVertex2d(0, 0);
                        glVertex2d(0, 0 + poyh);
                        glVertex2d(0 + poxh, 0 + poyh);
                        glVertex2d(0 + poxh, 0);
                        glEnd();


                        //目盛線
                        glColor3f((float)((float)GridColor16.R / 255), (float)((float)GridColor16.G / 255), (float)((float)GridColor16.B / 255));

                        //縦線　横線（X初期X終点、Ｙ１,Ｙ2)
                        DivLine(0, 0, poxh, poyh);


                        //波形ラインの色
                        glLineWidth(1f);
                        float polinekX = 0.0f;

                        glColor3f((float)((float)LineColor16.R / 255), (float)((float)LineColor16.G / 255), (float)((float)LineColor16.B / 255));



                        //横軸の最大値から最小値を引いた値の２０分の１秒がpointになるようにスケールアップしてから、描画をそのX座標に合わせる
                        //間の距離を求める
                        float positivewidth = (float)(Yscl * ymax);


                        int lineMainPosplus;
                        int lengthLimit;
                        int i;
                        float psnpsn;
                        float lineY1;
                        float lineY2;


                        //現在のオフセットタイム
                        var offsetTime = (float)(timer.getTime() - 10);
                        // The live origin is timer.getTime() − 10, clamped at 0, with no 0.5
                        // shift.
                        if (0 > offsetTime)
                        {
                            offsetTime = 0;
                        }


                        //クリックした場所の
                        lineMainPosplus = (int)((checkText(textBoxRawXMin.Text) - offsetTime) * 20000);//クリックした場所 = 現在のオフセットマイナス最小値

                        double rawXMax = checkText(textBoxRawXMax.Text);

                        //クリックした場所の－最小値
                        float windowStart = lineMainPosplus;

                        lengthLimit = (int)((rawXMax - checkText(textBoxRawXMin.Text)) * 20000 + windowStart);//幅１０ｍｓ＋とりだしスタート時刻
                                                                                                                          //ａ１は余白分座標計算

                        //横÷（最大値－最小値）秒間に何pixselならぶか
                        var Xscl = (float)(poxh / (float)(lengthLimit - lineMainPosplus));

                        if ((int)windowStart <= 0)//もし左側が 起動時横座標－最小値より小さいなら
                        {//-windowStart*（比率）

                            polinekX = (float)((0 - ((float)windowStart) * Xscl) + (0));

                            lineMainPosplus = 0;

                        }

                        glBegin(GL_LINES);

                        //ラインを描画
                        for (i = lineMainPosplus + 1; i < lengthLimit; i++)
                        {

                            //座標本体（スクリーンの方向から最初の座標を認識）
                            double[] p;
                            // The live trace reads acquisition.selectChAry for the form's selectCh
                            // field, not reader.selectch.
                            acquisition1 = acquisition;
                            p = acquisition1.selectChAry[selectCh];


                            if (p.Length <= i || acquisition1.DrawSelectChMaxIndex <= i)
                            {

                                break;
                            }

                            psnpsn = polinekX;
                            polinekX += (float)Xscl;


                            //もし波形配列の最大値０から全体配列の最大値２００００のうちに、正しい時刻をしめているならＯＫ
                            if (acquisition1.DrawSelectChMaxIndex == 200000)
                            {
                                //０tailは出力段階で最新の値。
                                var iikb = acquisition1.tail;

                                // When DrawSelectChMaxIndex is exactly 200000, the array is read
                                // as a ring starting at acquisition.tail. Index tail + i wraps by
                                // one subtraction of 200000. Example: tail 150000 and i 60000 read
                                // element 10000. One subtraction covers sums below 400000.
                                if (iikb + i - 1 >= 200000)
                                {
                                    lineY1 = (float)(positivewidth - (float)p[iikb + i - 1 - 200000] * RawUpYScale * Yscl); //TATEに最小値を足す

                                }
                                else
                                {
                                    lineY1 = (float)(positivewidth - (float)p[iikb + i - 1] * RawUpYScale * Yscl); //TATEに最小値を足す

                                }



                                if (i + iikb >= 200000)
                                {
                                    lineY2 = (float)(positivewidth - (float)p[iikb + i - 200000] * RawUpYScale * Yscl); //TATEに最小値を足す

                                }
                                else
                                {
                                    lineY2 = (float)(positivewidth - (float)p[iikb + i] * RawUpYScale * Yscl); //TATEに最小値を足す

                                }
                                 
                            }

                            else
                            {

                                //最初と最後を結ぶ
                                lineY1 = (float)(positivewidth - (float)p[i - 1] * RawUpYScale * Yscl); //TATEに最小値を足す
                                // Below that size, samples are read straight from index i with no
                                // offset.
                                lineY2 = (float)(positivewidth - (float)p[i] * RawUpYScale * Yscl); //TATEに最小値を足す
                            }

                            Line2D(psnpsn, lineY1, polinekX, lineY2, (float)poyh, 0f);

                        }
                        glEnd();


                        //縦線
                        glLineWidth(1);
                        glColor3d((double)Color.Black.R / 255, (double)Color.Black.G / 255, (double)Color.Black.B / 255);

                        glBegin(GL_LINES);
                        glVertex2f((float)1, (float)(0));
                        glVertex2f((float)(1), (float)(poyh));
                        glEnd();

                        //横線         
                        glBegin(GL_LINES);

                        glVertex2f((float)1, (float)(poyh - 1));
                        glVertex2f((float)(poxh), (float)(poyh - 1));


                        glEnd();

                        //閘値ライン
                        glLineWidth(1);
                        glColor4f(1.0f, 0.0f, 0.0f, 1.0f);

                        //閘値の入力可能状態の切換  モードの文字列と切り替え
                        switch (Mode)
                        {
                            // The same threshold inverse as in replay, stored under selectCh.
                            case 0: //spike
                            case 2: //ISI

                                //切りが良いところへ
                                yMThreshAry[selectCh] = (float)((positivewidth - (double)Y) / Yscl);
                                setSpikeThreshKiteitiDraw(
                                    (float)(positivewidth - (double)yMThreshAry[selectCh] * Yscl)
                                    , selectCh);
                                break;

                            case 1: //ep

                                //２０分の１秒が1パスになる　pixsel/pass
                                var phgan = (float)(((double)windowStart * Xscl + (X - 0.0)) / (Xscl * 20.0));

                                if ((Math.Abs(
                                ((float)phgan) - EPThreshAry1[selectCh]) < Math.Abs(
                                ((float)phgan) - EPThreshAry2[selectCh]))
                               )
                                {
                                    EPThreshAry1[selectCh] = (float)(phgan);

                                }
                                else
                                {

                                    EPThreshAry2[selectCh] = (float)(phgan);
                                }
                                //入れ替え　EPesuleシュレッシュカリ二　
                                if (EPThreshAry1[selectCh] > EPThreshAry2[selectCh])
                                {
                                    EPThreshAry2[selectCh] = EPThreshAry1[selectCh];
                                }
                                setEp1ThreshKiteitiDraw((float)(((((EPThreshAry1[selectCh] * 20) - windowStart) * Xscl) + (0))), selectCh, offsetTime);
                                setEp2ThreshKiteitiDraw((float)(((((EPThreshAry2[selectCh] * 20) - windowStart) * Xscl) + (0))), selectCh, offsetTime);


                                break;
                        }
                        // Unlike the replay branch, the live branch ends here without redrawing
                        // the tick and label picture.
                        GLAdapterSelectch.EndRender();
                        ReleaseDC(handle, dc);

                        //表示
                        textBoxThreshold.Text = ((float)yMThreshAry[selectCh]).ToString("F3");
                        textBoxEp1.Text = ((float)EPThreshAry1[selectCh]).ToString("F3");
                        textBoxEp2.Text = ((float)EPThreshAry2[selectCh]).ToString("F3");


                    }

                }

                // Keeps the form reachable until the end of the handler, after the GL adapter work
                // above.
                GC.KeepAlive(this);
            }

        }

        //描画　EP方式の閘値キイテイライン
        private void setEp1ThreshKiteitiDraw(float X, int ch, float offsettime)
        {

            // Draws EP cursor 1 at pixel X and re-stores its value. It rebuilds the window from
            // the XMin/XMax boxes and offsettime in the same way as the mouse handler, clamps X to
            // [0, panel width], and converts it back to a stored value. Round trip: start 180000,
            // Xscl 0.05 and X 100 store 9100, which maps back to 100.
            float positivewidth = panelRawDataUp.Width;

            //ループ先頭値基本値		
            int Xmin ;

            int lengthLimit;

            float Xscl = 0;

            float vertical_current_lineMainPosplus;
            checkText(textBoxRawYMin.Text);
            checkText(textBoxRawYMax.Text);
            var vlineMainPosplus = checkText(textBoxRawXMin.Text);
            var vRawXMax = checkText(textBoxRawXMax.Text);

            //ｘと最小値と最大値の関係で、ｘ座標に存在する開始地点の数分だけｘは右に寄っていく
            vertical_current_lineMainPosplus = (int)((vlineMainPosplus - offsettime) * 20000.0);//クリックした場所 = 現在のオフセットマイナス最小値

            // Xmin keeps the unclamped window start, even when the caller has reset its own start
            // to 0.
            Xmin = (int)vertical_current_lineMainPosplus;


            var vWindowStart = vertical_current_lineMainPosplus;
            lengthLimit = (int)((vRawXMax - checkText(textBoxRawXMin.Text)) * 20000.0 + vWindowStart);//幅１０ｍｓ＋とりだしスタート時刻


            // A zero-width window stores 0. Xscl then stays 0, so the line is drawn at x 0.
            if (lengthLimit - Xmin == 0)
            {
                EPThreshAry1[ch] = 0;
            }
            else
            {
                Xscl = (float)((float)positivewidth / (float)(lengthLimit - Xmin));//横÷（最大値－最小値）秒間に何pixselならぶか

                //停止時にマイナス叩くのを回避   alway hosei ><
                if ((float)X < 0)
                {
                    // Clamping pins the cursor inside the panel, so dragging past an edge stores
                    // the value at that edge.
                    X = 0;

                }
                else if (X > panelRawDataUp.Width)
                {
                    X = panelRawDataUp.Width;
                }

                // This is the same conversion as phgan in the mouse handler: (Xmin + X/Xscl) / 20.
                EPThreshAry1[ch] = (float)(((double)Xmin * Xscl + (X - 0.0)) / (Xscl * 20.0));

            }


            float positivewidth2 = panelRawDataUp.Height;
            // LineEP gets 0, the panel height, the cursor's pixel x and the panel width; the line
            // is drawn from the re-stored value, not directly from X.
            LineEP(
                (float)0,
                (float)positivewidth2,

                (float)(((((EPThreshAry1[ch]*20) - Xmin) * Xscl) + (0))),


                (float)positivewidth
                                      );

        }

        //描画　EP方式の閘値キイテイライン
        private void setEp2ThreshKiteitiDraw(float X, int ch, float offsettime)
        {

            // Same steps as setEp1ThreshKiteitiDraw, but for cursor 2 and EPThreshAry2. It does
            // not check the order of the two cursors.
            float positivewidth = panelRawDataUp.Width;

            //ループ先頭値基本値		
            int Xmin;

            int lengthLimit;

            float Xscl = 0;

            float vertical_current_lineMainPosplus;
            checkText(textBoxRawYMin.Text);
            checkText(textBoxRawYMax.Text);
            var vlineMainPosplus = checkText(textBoxRawXMin.Text);
            var vRawXMax = checkText(textBoxRawXMax.Text);

            vertical_current_lineMainPosplus = (int)((vlineMainPosplus - offsettime) * 20000.0);//クリックした場所 = 現在のオフセットマイナス最小値

            Xmin = (int)vertical_current_lineMainPosplus;


            var vWindowStart = vertical_current_lineMainPosplus;
            lengthLimit = (int)((vRawXMax - checkText(textBoxRawXMin.Text)) * 20000.0 + vWindowStart);//幅１０ｍｓ＋とりだしスタート時刻


            // A zero-width window sets cursor 2 to 0, and the line is drawn at x 0.
            if (lengthLimit - Xmin == 0)
            {
                EPThreshAry2[ch] = 0;
            }
            else
            {
                Xscl = (float)((float)positivewidth / (float)(lengthLimit - Xmin));//横÷（最大値－最小値）秒間に何pixselならぶか

                //停止時にマイナス叩くのを回避   alway hosei ><
                if ((float)X < 0)
                {
                    X = 0;

                }
                else if (X > panelRawDataUp.Width)
                {
                    X = panelRawDataUp.Width;
                }

                // Example: Xmin 180000, Xscl 0.05 and a clamped X of 400 store (9000 + 400) / 1 =
                // 9400.
                EPThreshAry2[ch] = (float)(
   (((double)Xmin * Xscl + (X - 0.0)) / (Xscl * 20.0))
   );

            }

            float positivewidth2 = panelRawDataUp.Height;
            LineEP(
                (float)0,
                (float)positivewidth2,

                (float)(((((EPThreshAry2[ch]*20) - Xmin) * Xscl) + (0))),


                (float)positivewidth
                                      );

        }

    }
}
