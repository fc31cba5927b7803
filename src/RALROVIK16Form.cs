/*
 * Switches the window's controls among run states by setting Enabled on each control and calling
 * helper setters for the transport buttons on both toolbars. Each state method writes the whole
 * group of controls it owns, so whichever method was called last decides what the user can touch.
 * Each method also writes the PlayTyuu, StopTyuu and PauseTyuu flags, which other code can read to
 * learn the current state. rectf and ReplayMode are only read here, to choose between variants of
 * a state, so they must hold their values before a state method is called. The step tabs and graph
 * menus are toggled through byte flags, where any nonzero value enables.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MelleVik
{
    public partial class RALROVIK16Form : Form
    {
        /// <summary>
        /// Turns the twelve graph preference menu items on or off together. The test is tf != 0, so
        /// 1 and 255 both enable and only 0 disables. StopTyuuDisable calls it with 1.
        /// PlayTyuuDisable calls it with 0, but only when ReplayMode is 0.
        /// </summary>
        private void setPrefEnabled(byte tf)
        {
            MenuItemRawUpPrefLine.Enabled = (tf != 0);
            MenuItemRawUpPrefBack.Enabled = (tf != 0);
            MenuItemRawUpPrefGrid.Enabled = (tf != 0);
            MenuItemRawUpPrefDefault.Enabled = (tf != 0);
            MenuItemFreqPrefLine.Enabled = (tf != 0);
            MenuItemFreqPrefBack.Enabled = (tf != 0);
            MenuItemFreqPrefGrid.Enabled = (tf != 0);
            MenuItemPrefDefault.Enabled = (tf != 0);
            MenuItemRawPrefLine.Enabled = (tf != 0);
            MenuItemRawPrefBack.Enabled = (tf != 0);
            MenuItemRawPrefGrid.Enabled = (tf != 0);
            MenuItemRawPrefDefalt.Enabled = (tf != 0);
            // GC.KeepAlive only keeps the form reachable up to this call; it has no effect on the
            // Enabled values set above.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// 再生処理中状態。
        /// </summary>
        private void ReplayTyuuDisable()
        {
            // Both toolbars get the same settings: only Stop and Pause stay usable. A running
            // replay can be ended or held, but Play, Rec, Back and Next cannot start another run
            // or step.
            setButtonEnablePlayButton(toolStripButtonPlay, 0);
            setButtonEnableRecordButton(toolStripButtonRec, 0);
            setButtonEnablePlayButton(toolStripButtonBack, 0);
            setButtonEnablePlayButton(toolStripButtonNext, 0);
            setButtonEnablePlayButton(toolStripButtonStop, 1);
            setButtonEnablePlayButton(toolStripButtonPause, 1);
            setButtonEnablePlayButton(toolStripButtonPlay2, 0);
            setButtonEnableRecordButton(toolStripButtonRec2, 0);
            setButtonEnablePlayButton(toolStripButtonBack2, 0);
            setButtonEnablePlayButton(toolStripButtonNext2, 0);
            setButtonEnablePlayButton(toolStripButtonStop2, 1);
            setButtonEnablePlayButton(toolStripButtonPause2, 1);
            buttonFileOpen.Enabled = false;
            // Replay sets the same PlayTyuu flag that output uses and clears the stop and pause
            // flags.
            PlayTyuu = 1;
            StopTyuu = 0;
            PauseTyuu = 0;

            //ファイル名の表示窓
            textBoxFileName.Enabled = false;

            //データの一覧窓
            textBoxTraceFrom.Enabled = false;
            textBoxTimeFrom.Enabled = false;
            textBoxTraceTo.Enabled = false;
            textBoxTimeTo.Enabled = false;

            //圧縮率に応じた再生ボタン
            for (int i = 0; i < 16; i++)
            {
                // The loop bound is fixed at 16, so buttonsrep must hold at least 16 entries or
                // the loop throws IndexOutOfRangeException; the same holds for buttonsstep1 and
                // buttonsstep2 further down.
                this.buttonsrep[i].Enabled = false;
            }

            //スピードのリスト
            comboBoxDelay.Enabled = true;

            //ローパス・ハイパスフィルタのリスト
            comboBoxLPFReplay.Enabled = false;
            // The replay filter lists are locked as a pair, while comboBoxDelay above stays
            // enabled, so only the speed can change during replay.
            comboBoxHPFReplay.Enabled = false;

            //リプレイトレインモード操作ボタン
            setButtonEnablePlayButton(toolStripButtonMode, 1);

            //リプレイ切り替えボタン
            setButtonEnablePlayButton(toolStripButtonSwitch, 0);
            // Both switch buttons are disabled while the mode button above stays usable; the
            // paused state uses this same pattern.
            setButtonEnablePlayButton(toolStripButtonSwitch2, 0);
        }

        /// <summary>
        /// 出力処理中状態。
        /// </summary>
        private void PlayTyuuDisable()
        {
            // In output, both toolbars disable Play, Rec, Back and Next and keep Stop. Pause
            // depends on rectf below.
            setButtonEnablePlayButton(toolStripButtonPlay, 0);
            setButtonEnableRecordButton(toolStripButtonRec, 0);
            setButtonEnablePlayButton(toolStripButtonBack, 0);
            setButtonEnablePlayButton(toolStripButtonNext, 0);
            setButtonEnablePlayButton(toolStripButtonStop, 1);
            setButtonEnablePlayButton(toolStripButtonPlay2, 0);
            setButtonEnableRecordButton(toolStripButtonRec2, 0);
            setButtonEnablePlayButton(toolStripButtonBack2, 0);
            setButtonEnablePlayButton(toolStripButtonNext2, 0);
            setButtonEnablePlayButton(toolStripButtonStop2, 1);
            
            // Pause is offered only when rectf is 0. For example, rectf 1 disables both Pause
            // buttons and rectf 0 enables both.
            if (rectf != 0)
            {
                setButtonEnablePlayButton(toolStripButtonPause, 0);
                setButtonEnablePlayButton(toolStripButtonPause2, 0);
            }
            else
            {
                setButtonEnablePlayButton(toolStripButtonPause, 1);
                setButtonEnablePlayButton(toolStripButtonPause2, 1);
            }

            buttonFileOpen.Enabled = false;
            // Sets the playing flag and clears the stop flag, the pair that StopTyuuDisable
            // reverses.
            PlayTyuu = 1;
            StopTyuu = 0;
            PauseTyuu = 0;

            //刺激時間直接指定
            comboBoxInHours.Enabled = false;
            comboBoxInMin.Enabled = false;
            comboBoxInSec.Enabled = false;

            //トレース時間指定
            comboBoxTrace.Enabled = false;

            //積算値
            comboBoxHours.Enabled = false;
            comboBoxMin.Enabled = false;
            comboBoxSec.Enabled = false;

            //入力レンジ指定
            comboInputRange.Enabled = false;

            //ローパス・ハイパスフィルタ
            comboBoxLPF.Enabled = false;
            comboBoxHPF.Enabled = false;

            //ファイル変換
            buttonExport.Enabled = false;
            textBoxExportDire.Enabled = false;
            textBoxExportfilename.Enabled = false;

            //step1表示項目
            tabStep1Enabled(0);
            //step2表示項目
            tabStep2Enabled(0);

            // Unlike replay, pause and stepping, output also locks the speed list.
            comboBoxDelay.Enabled = false;

            //EasySettings
            comboBoxEasySettings.Enabled = false;



            // Every step button in both arrays is disabled, on top of the step tab fields turned
            // off by tabStep1Enabled(0) and tabStep2Enabled(0).
            for (int i = 0; i < 16; i++)
            {
                this.buttonsstep1[i].Enabled = false;
            }
            for (int i = 0; i < 16; i++)
            {
                this.buttonsstep2[i].Enabled = false;
            }

            //オプション画面のグラフ表示
            if (ReplayMode == 0)
            {
                // Graph preference menus are disabled only when ReplayMode is 0. With a nonzero
                // ReplayMode this method leaves them as they were.
                setPrefEnabled(0);
            }
        }

        /// <summary>
        /// 停止状態。
        /// </summary>
        private void StopTyuuDisable()
        {
            // The idle layout turns Play and Rec on and Stop and Pause off on both toolbars.
            setButtonEnablePlayButton(toolStripButtonPlay, 1);
            setButtonEnableRecordButton(toolStripButtonRec, 1);
            setButtonEnablePlayButton(toolStripButtonStop, 0);
            setButtonEnablePlayButton(toolStripButtonPause, 0);
            // Back and Next follow ReplayMode: a nonzero value enables both and 0 disables both.
            // The second toolbar repeats the same test at its own pair.
            if (ReplayMode != 0)
            {
                setButtonEnablePlayButton(toolStripButtonBack, 1);
                setButtonEnablePlayButton(toolStripButtonNext, 1);
            }
            else
            {
                setButtonEnablePlayButton(toolStripButtonBack, 0);
                setButtonEnablePlayButton(toolStripButtonNext, 0);
            }
            setButtonEnablePlayButton(toolStripButtonPlay2, 1);
            setButtonEnableRecordButton(toolStripButtonRec2, 1);
            setButtonEnablePlayButton(toolStripButtonStop2, 0);
            setButtonEnablePlayButton(toolStripButtonPause2, 0);
            if (ReplayMode != 0)
            {
                setButtonEnablePlayButton(toolStripButtonBack2, 1);
                setButtonEnablePlayButton(toolStripButtonNext2, 1);
            }
            else
            {
                setButtonEnablePlayButton(toolStripButtonBack2, 0);
                setButtonEnablePlayButton(toolStripButtonNext2, 0);
            }
            // Sets StopTyuu and clears PlayTyuu and PauseTyuu, the flag pattern for an idle
            // window.
            buttonFileOpen.Enabled = true;
            PlayTyuu = 0;
            StopTyuu = 1;
            PauseTyuu = 0;

            //刺激時間直接指定
            comboBoxInHours.Enabled = true;
            comboBoxInMin.Enabled = true;
            comboBoxInSec.Enabled = true;

            //トレース時間指定
            comboBoxTrace.Enabled = true;

            //積算値
            comboBoxHours.Enabled = true;
            comboBoxMin.Enabled = true;
            comboBoxSec.Enabled = true;

            //入力レンジ指定
            comboInputRange.Enabled = true;

            //ローパス・ハイパスフィルタ
            comboBoxLPF.Enabled = true;
            comboBoxHPF.Enabled = true;

            //ファイル変換
            buttonExport.Enabled = true;
            textBoxExportDire.Enabled = true;
            textBoxExportfilename.Enabled = true;

            //step1表示項目
            tabStep1Enabled(1);

            //step2表示項目
            tabStep2Enabled(1);

            //ファイル名の表示窓
            textBoxFileName.Enabled = true;

            //データの一覧窓
            textBoxTraceFrom.Enabled = true;
            textBoxTimeFrom.Enabled = true;
            textBoxTraceTo.Enabled = true;
            textBoxTimeTo.Enabled = true;

            //圧縮率に応じた再生ボタン
            for (int i = 0; i < 16; i++)
            {
                // All 16 replay buttons are re-enabled, reversing the lock applied by the replay,
                // stepping and pause states.
                this.buttonsrep[i].Enabled = true;
            }

            //スピードのリスト
            comboBoxDelay.Enabled = true;

            //ローパス・ハイパスフィルタのリスト
            comboBoxLPFReplay.Enabled = true;
            comboBoxHPFReplay.Enabled = true;

            //リプレイ切り替えボタン
            setButtonEnablePlayButton(toolStripButtonSwitch, 1);

            //リプレイトレインモード操作ボタン

            setButtonEnablePlayButton(toolStripButtonMode, 1);

            // The second switch button is enabled like the first, which keeps both toolbars
            // matching.
            setButtonEnablePlayButton(toolStripButtonSwitch2, 1);


            // buttonMNL goes through setButtonEnable, not the play or record setters, with 0. The
            // stopped state is the only method here that touches it.
            setButtonEnable(buttonMNL, 0);

            comboBoxEasySettings.Enabled = true;


            // Both step button arrays are re-enabled. setPrefEnabled(1) then enables the graph
            // menus whatever ReplayMode holds, unlike PlayTyuuDisable, which disables them only
            // when ReplayMode is 0.
            for (int i = 0; i < 16; i++)
            {
                this.buttonsstep1[i].Enabled = true;
            }
            for (int i = 0; i < 16; i++)
            {
                this.buttonsstep2[i].Enabled = true;
            }
            //オプション画面のグラフ表示
            setPrefEnabled(1);
        }

        /// <summary>
        /// In the end-of-data layout, Play and Rec are off, while Stop, Pause, Back and Next stay
        /// on for both toolbars. The file, range, replay button and replay filter controls are
        /// re-enabled. It sets StopTyuu and clears PlayTyuu, and it leaves the stimulus, export and
        /// step tab controls as the previous state set them.
        /// </summary>
        private void EndTyuuDisable()
        {
            setButtonEnablePlayButton(toolStripButtonPlay, 0);
            setButtonEnableRecordButton(toolStripButtonRec, 0);
            setButtonEnablePlayButton(toolStripButtonStop, 1);
            setButtonEnablePlayButton(toolStripButtonPause, 1);
            setButtonEnablePlayButton(toolStripButtonBack, 1);
            setButtonEnablePlayButton(toolStripButtonNext, 1);
            setButtonEnablePlayButton(toolStripButtonPlay2, 0);
            setButtonEnableRecordButton(toolStripButtonRec2, 0);
            setButtonEnablePlayButton(toolStripButtonStop2, 1);
            setButtonEnablePlayButton(toolStripButtonPause2, 1);
            setButtonEnablePlayButton(toolStripButtonBack2, 1);
            setButtonEnablePlayButton(toolStripButtonNext2, 1);

            // The file button is enabled here even though Stop and Pause remain on. In the stopped
            // state, Stop and Pause are off.
            buttonFileOpen.Enabled = true;
            PlayTyuu = 0;
            StopTyuu = 1;

            //ファイル名の表示窓
            textBoxFileName.Enabled = true;

            //データの一覧窓
            textBoxTraceFrom.Enabled = true;
            textBoxTimeFrom.Enabled = true;
            textBoxTraceTo.Enabled = true;
            textBoxTimeTo.Enabled = true;
            for (int i = 0; i < 16; i++)
            {
                this.buttonsrep[i].Enabled = true;
            }

            //スピードのリスト
            comboBoxDelay.Enabled = true;

            //ローパス・ハイパスフィルタのリスト
            comboBoxLPFReplay.Enabled = true;
            comboBoxHPFReplay.Enabled = true;

            //リプレイ切り替えボタン
            setButtonEnablePlayButton(toolStripButtonSwitch, 1);

            //リプレイトレインモード操作ボタン
            setButtonEnablePlayButton(toolStripButtonMode, 1);

            setButtonEnablePlayButton(toolStripButtonSwitch2, 1);


            //EasySettings
            comboBoxEasySettings.Enabled = true;

            GC.KeepAlive(this);
        }

        /// <summary>
        /// In the stepping layout, Play, Stop, Back and Next are enabled and Rec and Pause are
        /// disabled on both toolbars. PlayTyuu is set and StopTyuu cleared, as during output.
        /// </summary>
        private void NextTyuuDisable()
        {

            setButtonEnablePlayButton(toolStripButtonPlay, 1);
            setButtonEnableRecordButton(toolStripButtonRec, 0);
            setButtonEnablePlayButton(toolStripButtonStop, 1);
            setButtonEnablePlayButton(toolStripButtonPause, 0);
            setButtonEnablePlayButton(toolStripButtonBack, 1);
            setButtonEnablePlayButton(toolStripButtonNext, 1);
            setButtonEnablePlayButton(toolStripButtonPlay2, 1);
            setButtonEnableRecordButton(toolStripButtonRec2, 0);
            setButtonEnablePlayButton(toolStripButtonStop2, 1);
            setButtonEnablePlayButton(toolStripButtonPause2, 0);
            setButtonEnablePlayButton(toolStripButtonBack2, 1);
            setButtonEnablePlayButton(toolStripButtonNext2, 1);

            // Every setting, export, file and range input is locked as in output. Only
            // comboBoxDelay stays enabled, so speed can still change between steps.
            buttonFileOpen.Enabled = false;
            PlayTyuu = 1;
            StopTyuu = 0;

            //刺激時間直接指定
            comboBoxInHours.Enabled = false;
            comboBoxInMin.Enabled = false;
            comboBoxInSec.Enabled = false;

            //トレース時間指定
            comboBoxTrace.Enabled = false;

            //積算値
            comboBoxHours.Enabled = false;
            comboBoxMin.Enabled = false;
            comboBoxSec.Enabled = false;

            //入力レンジ指定
            comboInputRange.Enabled = false;

            //ローパス・ハイパスフィルタ
            comboBoxLPF.Enabled = false;
            comboBoxHPF.Enabled = false;

            //ファイル変換
            buttonExport.Enabled = false;
            textBoxExportDire.Enabled = false;
            textBoxExportfilename.Enabled = false;

            //ファイル名の表示窓
            textBoxFileName.Enabled = false;

            //データの一覧窓
            textBoxTraceFrom.Enabled = false;
            textBoxTimeFrom.Enabled = false;
            textBoxTraceTo.Enabled = false;
            textBoxTimeTo.Enabled = false;
            for (int i = 0; i < 16; i++)
            {
                this.buttonsrep[i].Enabled = false;
            }

            //スピードのリスト
            comboBoxDelay.Enabled = true;

            //ローパス・ハイパスフィルタのリスト
            comboBoxLPFReplay.Enabled = false;
            comboBoxHPFReplay.Enabled = false;

            //リプレイ切り替えボタン
            setButtonEnablePlayButton(toolStripButtonSwitch, 0);

            //リプレイトレインモード操作ボタン
            setButtonEnablePlayButton(toolStripButtonMode, 0);

            // Unlike replay and pause, stepping also disables the mode button, so switch and mode
            // are all off.
            setButtonEnablePlayButton(toolStripButtonSwitch2, 0);

        }

        /// <summary>
        /// The processing layout disables every transport button on both toolbars, so nothing can
        /// be started, stopped, paused or stepped from the toolbar while it holds.
        /// </summary>
        private void SyoriTyuuDisable()
        {
            setButtonEnablePlayButton(toolStripButtonPlay, 0);
            setButtonEnableRecordButton(toolStripButtonRec, 0);
            setButtonEnablePlayButton(toolStripButtonStop, 0);
            setButtonEnablePlayButton(toolStripButtonPause, 0);
            setButtonEnablePlayButton(toolStripButtonBack, 0);
            setButtonEnablePlayButton(toolStripButtonNext, 0);
            setButtonEnablePlayButton(toolStripButtonPlay2, 0);
            setButtonEnableRecordButton(toolStripButtonRec2, 0);
            setButtonEnablePlayButton(toolStripButtonStop2, 0);
            setButtonEnablePlayButton(toolStripButtonPause2, 0);
            setButtonEnablePlayButton(toolStripButtonBack2, 0);
            setButtonEnablePlayButton(toolStripButtonNext2, 0);

            // Clears both PlayTyuu and StopTyuu, so code that reads them sees neither playing nor
            // stopped. The replay lists, file name box, range boxes and button arrays are not
            // written here and keep the values from the previous state.
            buttonFileOpen.Enabled = false;
            PlayTyuu = 0;
            StopTyuu = 0;

            //刺激時間直接指定
            comboBoxInHours.Enabled = false;
            comboBoxInMin.Enabled = false;
            comboBoxInSec.Enabled = false;

            //トレース時間指定
            comboBoxTrace.Enabled = false;

            //積算値
            comboBoxHours.Enabled = false;
            comboBoxMin.Enabled = false;
            comboBoxSec.Enabled = false;

            //入力レンジ指定
            comboInputRange.Enabled = false;

            //ローパス・ハイパスフィルタ
            comboBoxLPF.Enabled = false;
            comboBoxHPF.Enabled = false;

            //ファイル変換
            buttonExport.Enabled = false;
            textBoxExportDire.Enabled = false;
            textBoxExportfilename.Enabled = false;

            //step1表示項目
            tabStep1Enabled(0);

            //step2表示項目
            tabStep2Enabled(0);

            //EasySettings
            comboBoxEasySettings.Enabled = false;


            GC.KeepAlive(this);
        }

        /// <summary>
        /// 一時中断状態。
        /// </summary>
        private void PauseTyuuDisable()
        {
            // rectf picks which start button can resume. A nonzero rectf gives Rec on and Play
            // off; rectf 0 gives Play on and Rec off. In both cases Stop stays on and Pause turns
            // off.
            if (rectf != 0)
            {
                setButtonEnablePlayButton(toolStripButtonPlay, 0);
                setButtonEnableRecordButton(toolStripButtonRec, 1);
            }
            else
            {
                setButtonEnablePlayButton(toolStripButtonPlay, 1);
                setButtonEnableRecordButton(toolStripButtonRec, 0);
            }
            setButtonEnablePlayButton(toolStripButtonStop, 1);
            setButtonEnablePlayButton(toolStripButtonPause, 0);
            // Back and Next follow ReplayMode exactly as in the stopped state: nonzero enables and
            // 0 disables.
            if (ReplayMode != 0)
            {
                setButtonEnablePlayButton(toolStripButtonBack, 1);
                setButtonEnablePlayButton(toolStripButtonNext, 1);
            }
            else
            {
                setButtonEnablePlayButton(toolStripButtonBack, 0);
                setButtonEnablePlayButton(toolStripButtonNext, 0);
            }
            // The second toolbar mirrors the same rectf choice so that both toolbars offer the
            // same resume button.
            if (rectf != 0)
            {
                toolStripButtonPlay2.Enabled = false;
                toolStripButtonRec2.Enabled = true;
                setButtonEnablePlayButton(toolStripButtonPlay2, 0);
                setButtonEnableRecordButton(toolStripButtonRec2, 1);
            }
            else
            {
                setButtonEnablePlayButton(toolStripButtonPlay2, 1);
                setButtonEnableRecordButton(toolStripButtonRec2, 0);
            }
            setButtonEnablePlayButton(toolStripButtonStop2, 1);
            setButtonEnablePlayButton(toolStripButtonPause2, 0);
            if (ReplayMode != 0)
            {
                setButtonEnablePlayButton(toolStripButtonBack2, 1);
                setButtonEnablePlayButton(toolStripButtonNext2, 1);
            }
            else
            {
                setButtonEnablePlayButton(toolStripButtonBack2, 0);
                setButtonEnablePlayButton(toolStripButtonNext2, 0);
            }
            buttonFileOpen.Enabled = false;
            // This is the only state method that sets PauseTyuu to 1, and it clears PlayTyuu and
            // StopTyuu at the same time.
            PauseTyuu = 1;
            PlayTyuu = 0;
            StopTyuu = 0;

            //刺激時間直接指定
            comboBoxInHours.Enabled = false;
            comboBoxInMin.Enabled = false;
            comboBoxInSec.Enabled = false;

            //トレース時間指定
            comboBoxTrace.Enabled = false;

            //積算値
            comboBoxHours.Enabled = false;
            comboBoxMin.Enabled = false;
            comboBoxSec.Enabled = false;

            //入力レンジ指定
            comboInputRange.Enabled = false;

            //ローパス・ハイパスフィルタ
            comboBoxLPF.Enabled = false;
            comboBoxHPF.Enabled = false;

            //ファイル変換
            buttonExport.Enabled = false;
            textBoxExportDire.Enabled = false;
            textBoxExportfilename.Enabled = false;


            //ファイル名の表示窓
            textBoxFileName.Enabled = false;

            //データの一覧窓
            textBoxTraceFrom.Enabled = false;
            textBoxTimeFrom.Enabled = false;
            textBoxTraceTo.Enabled = false;
            textBoxTimeTo.Enabled = false;
            // Replay buttons, file name and range boxes are locked as during replay, so the data
            // position cannot change while paused.
            for (int i = 0; i < 16; i++)
            {
                this.buttonsrep[i].Enabled = false;
            }

            //スピードのリスト
            comboBoxDelay.Enabled = true;

            //ローパス・ハイパスフィルタのリスト
            comboBoxLPFReplay.Enabled = false;
            comboBoxHPFReplay.Enabled = false;

            //リプレイトレインモード操作ボタン
            setButtonEnablePlayButton(toolStripButtonMode, 1);

            //リプレイ切り替えボタン
            setButtonEnablePlayButton(toolStripButtonSwitch, 0);

            setButtonEnablePlayButton(toolStripButtonSwitch2, 0);


            // The pause variants re-enable step fields only for a step whose checkbox is checked.
            // With CheckStep1Enable checked and CheckStep2Enable unchecked, only step1 fields come
            // back. The checkboxes themselves stay as the previous state left them.
            tabStep1EnabledPause(1);
            tabStep2EnabledPause(1);
        }
        /// <summary>
        /// Sets all fourteen step1 controls, including CheckStep1Enable, to one Enabled value,
        /// using tf != 0. Output and processing pass 0, and the stopped state passes 1.
        /// </summary>
        private void tabStep1Enabled(byte tf)
        {
            CheckStep1Enable.Enabled = (tf != 0);
            comboBoxUnit.Enabled = (tf != 0);
            comboBoxPulse.Enabled = (tf != 0);
            textBoxDurationTrain.Enabled = (tf != 0);
            textBoxIntensity.Enabled = (tf != 0);
            textBoxPre.Enabled = (tf != 0);
            textBoxPost.Enabled = (tf != 0);
            buttonAddStep1.Enabled = (tf != 0);
            textBoxUnits.Enabled = (tf != 0);
            buttonDeleteStep1.Enabled = (tf != 0);
            textBoxAutoIncrement.Enabled = (tf != 0);
            buttonInAllUnits.Enabled = (tf != 0);
            buttonbyrep.Enabled = (tf != 0);
            buttonRepeatAll.Enabled = (tf != 0);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// This is the step2 counterpart of tabStep1Enabled over the same kinds of controls, so the
        /// two tabs stay in step when called together.
        /// </summary>
        private void tabStep2Enabled(byte tf)
        {
            CheckStep2Enable.Enabled = (tf != 0);
            comboBoxUnit2.Enabled = (tf != 0);
            comboBoxPulse2.Enabled = (tf != 0);
            textBoxDurationTrain2.Enabled = (tf != 0);
            textBoxIntensity2.Enabled = (tf != 0);
            textBoxPre2.Enabled = (tf != 0);
            textBoxPost2.Enabled = (tf != 0);
            buttonAddStep2.Enabled = (tf != 0);
            textBoxUnits2.Enabled = (tf != 0);
            buttonDeleteStep2.Enabled = (tf != 0);
            textBoxAutoIncrement2.Enabled = (tf != 0);
            buttonInAllUnits2.Enabled = (tf != 0);
            buttonbyrep2.Enabled = (tf != 0);
            buttonRepeatAll2.Enabled = (tf != 0);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Covers the same fields as tabStep1Enabled except CheckStep1Enable, and only when that
        /// box is checked. With it unchecked nothing is written, so even tf 0 leaves an unchecked
        /// step's fields unchanged.
        /// </summary>
        private void tabStep1EnabledPause(byte tf)
        {
            if (CheckStep1Enable.Checked == true)
            {
                comboBoxUnit.Enabled = (tf != 0);
                comboBoxPulse.Enabled = (tf != 0);
                textBoxDurationTrain.Enabled = (tf != 0);
                textBoxIntensity.Enabled = (tf != 0);
                textBoxPre.Enabled = (tf != 0);
                textBoxPost.Enabled = (tf != 0);
                buttonAddStep1.Enabled = (tf != 0);
                textBoxUnits.Enabled = (tf != 0);
                buttonDeleteStep1.Enabled = (tf != 0);
                textBoxAutoIncrement.Enabled = (tf != 0);
                buttonInAllUnits.Enabled = (tf != 0);
                buttonbyrep.Enabled = (tf != 0);
                buttonRepeatAll.Enabled = (tf != 0);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// This is the step2 counterpart, gated on CheckStep2Enable.Checked in the same way.
        /// </summary>
        private void tabStep2EnabledPause(byte tf)
        {
            if (CheckStep2Enable.Checked == true)
            {
                comboBoxUnit2.Enabled = (tf != 0);
                comboBoxPulse2.Enabled = (tf != 0);
                textBoxDurationTrain2.Enabled = (tf != 0);
                textBoxIntensity2.Enabled = (tf != 0);
                textBoxPre2.Enabled = (tf != 0);
                textBoxPost2.Enabled = (tf != 0);
                buttonAddStep2.Enabled = (tf != 0);
                textBoxUnits2.Enabled = (tf != 0);
                buttonDeleteStep2.Enabled = (tf != 0);
                textBoxAutoIncrement2.Enabled = (tf != 0);
                buttonInAllUnits2.Enabled = (tf != 0);
                buttonbyrep2.Enabled = (tf != 0);
                buttonRepeatAll2.Enabled = (tf != 0);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Every SizeChanged event on the form is passed to drawSizeChange with no extra checks, so
        /// it runs on each resize step.
        /// </summary>
        private void RALROVIK16Form_SizeChanged(object sender, EventArgs e)
        {
            drawSizeChange();
        }
    }
}
