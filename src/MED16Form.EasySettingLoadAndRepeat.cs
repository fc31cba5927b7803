/*
 * Drives the stimulate-and-record session of this form and moves saved "easy settings" into the
 * three pulse-parameter sets (Step1PP, Step2PP, StepMPP) and their controls. AcquisitionLoop runs
 * on the calling thread in half-second blocks: it records while KyuusiTyuu is 0 and counts down
 * IntervalTime while it is 1. When a trace ends, getStimPatternArray builds a not-yet-started
 * stimulus thread for the next step. When the interval expires, StimOutPut starts that thread
 * through StimSleepStart. Buttons keep their on/off and dimmed state in their ForeColor, which the
 * toggle handlers and the setButtonEnable family read back as state.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

using MED16Base;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        //EasySettingLoad用
        private void setPulseEasySettingLoad(SaveEasySettings saveeasysettings)
        {
            // The Step1 and Step2 sets receive both S1 and S2 configurations, while the manual set
            // StepMPP goes through the separate "M" setters.
            setPulseEasySettingS1(saveeasysettings.PulseConfigS1Step1, Step1PP);
            setPulseEasySettingS1(saveeasysettings.PulseConfigS1Step2, Step2PP);
            setPulseEasySettingMS1(saveeasysettings.PulseConfigS1Manual, StepMPP);

            setPulseEasySettingS2(saveeasysettings.PulseConfigS2Step1, Step1PP);
            setPulseEasySettingS2(saveeasysettings.PulseConfigS2Step2, Step2PP);
            setPulseEasySettingMS2(saveeasysettings.PulseConfigS2Manual, StepMPP);

            // Step 1 and Step 2 keep separate by-repetition increments and auto-increment strings,
            // but the two text boxes below show only the Step 1 values.
            Step1PP.addIncrementByRepS1 = saveeasysettings.byrepf1;
            Step1PP.addIncrementByRepS2 = saveeasysettings.byrepf2;

            Step2PP.addIncrementByRepS1 = saveeasysettings.byrepf1Step2;
            Step2PP.addIncrementByRepS2 = saveeasysettings.byrepf2Step2;

            textBoxAutoIncrement.Text = saveeasysettings.increaseS1;
            textBoxAutoIncrement2.Text = saveeasysettings.increaseS2;
            Step1PP.autoincrementS1 = saveeasysettings.increaseS1;
            Step1PP.autoincrementS2 = saveeasysettings.increaseS2;
            Step2PP.autoincrementS1 = saveeasysettings.increaseS1Step2;
            Step2PP.autoincrementS2 = saveeasysettings.increaseS2Step2;

            // The by-repetition button is highlighted from Step 1's S1 increment alone; any
            // nonzero value selects it.
            if (Step1PP.addIncrementByRepS1 != 0)
            {
                buttonbyrep.ForeColor = ButtonForeColorSele;
                buttonbyrep.BackColor = ButtonBackColorSele;
            }
            else
            {
                buttonbyrep.ForeColor = ButtonForeColor;
                buttonbyrep.BackColor = ButtonBackColor;
            }

            // Each unit combo is rebuilt from S1ChAddNum as it stands after the setter calls
            // above. For example, 3 gives the items "1","2","3" with "3" shown. When the count is
            // 0, the combo keeps whatever items it already had.
            comboStep2F.Text = "S1";
            if (Step2PP.S1ChAddNum != 0)
            {
                string[] strS = new string[Step2PP.S1ChAddNum];
                for (int i = 1; i <= Step2PP.S1ChAddNum; i++) strS[i - 1] = i.ToString();
                comboBoxUnit2.Items.Clear();
                comboBoxUnit2.Items.AddRange(strS);
                comboBoxUnit2.Text = strS[(strS.Length) - 1];
            }
            comboMNL.Text = "S1";
            if (StepMPP.S1ChAddNum != 0)
            {
                string[] strS = new string[StepMPP.S1ChAddNum];
                for (int i = 1; i <= StepMPP.S1ChAddNum; i++) strS[i - 1] = i.ToString();
                comboBoxUnitM.Items.Clear();
                comboBoxUnitM.Items.AddRange(strS);
                comboBoxUnitM.Text = strS[(strS.Length) - 1];
            }
            // Switches to the first stimulus tab and the Step 1 S1 view before the time-line range
            // and unit list are computed from Step1PP.
            tabStim.SelectedIndex = 0;
            comboStep1F.Text = "S1";
            double dtemp = 0;
            // The time-line maximum is the amplitude array length times 5e-05; 2000 elements, for
            // example, show as "0.10000".
            dtemp = Step1PP.PulseAmplitudeAry.Length * 5e-05;
            textBoxTimeLineXMax.Text = dtemp.ToString("0.00000");
            textBoxTimeLineXMin.Text = "0";
            if (Step1PP.S1ChAddNum != 0)
            {
                string[] strS = new string[Step1PP.S1ChAddNum];
                for (int i = 1; i <= Step1PP.S1ChAddNum; i++) strS[i - 1] = i.ToString();
                comboBoxUnit.Items.Clear();
                comboBoxUnit.Items.AddRange(strS);
                comboBoxUnit.Text = strS[(strS.Length) - 1];
            }

            // Both waveform previews are redrawn for the step that getNowStep currently reports.
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());

            CheckStep2Enable.Checked = false;
            // Every one of the 16 channel buttons goes back to BackColor1 first, so
            // colorStimChStep1 highlights only the loaded S1 channel and nothing is left over from
            // an earlier load.
            for (int i = 0; i < 16; ++i)
            {
                buttonsstep1[i].BackColor = BackColor1;
            }
            for (int i = 0; i < 16; ++i) buttonsstep1[i].BackColor = BackColor1;
            Step1PP.S1Ch = saveeasysettings.stimChS1;
            Step1PP.S2Ch = saveeasysettings.stimChS2;
            colorStimChStep1(Step1PP.S1Ch);
            for (int i = 0; i < 16; ++i)
            {
                buttonsstep2[i].BackColor = BackColor1;
            }
            for (int i = 0; i < 16; ++i) buttonsstep2[i].BackColor = BackColor1;
            Step2PP.S1Ch = saveeasysettings.stimChS1Step2;
            Step2PP.S2Ch = saveeasysettings.stimChS2Step2;
            colorStimChStep2(Step2PP.S1Ch);

            for (int i = 0; i < 16; ++i)
            {
                buttonsstepMNL[i].BackColor = BackColor1;
            }
            for (int i = 0; i < 16; ++i)
            {
                buttonsstepMNL[i].BackColor = BackColor1;
            }
            StepMPP.S1Ch = saveeasysettings.stimChS1Manual;
            StepMPP.S2Ch = saveeasysettings.stimChS2Manual;
            colorStimChMNL(StepMPP.S1Ch);
        }

        //EasySettingの画面に戻すやつ
        private void EasySettingSyokika()
        {
            // Replaces all three parameter sets with fresh PulseParameters objects, so every value
            // not set below comes from that class's own defaults.
            Step1PP = null;
            Step2PP = null;
            StepMPP = null;

            Step1PP = new PulseParameters();
            Step2PP = new PulseParameters();
            StepMPP = new PulseParameters();

            /* Step 1 Stimulus Setup - Upper Panel */
            for (int i = 0; i < 16; ++i) buttonsstep1[i].BackColor = BackColor1;
            for (int i = 0; i < 16; ++i) buttonsstep1[i].BackColor = BackColor1;

            // After a reset, only Step 1 S1 has a channel (0). Every other S1/S2 channel is set to
            // -1, and only Step 1's channel is highlighted.
            Step1PP.S1Ch = 0;

            colorStimChStep1(Step1PP.S1Ch);

            Step1PP.S2Ch = -1;
            for (int i = 0; i < 16; ++i) buttonsstep2[i].BackColor = BackColor1;

            for (int i = 0; i < 16; ++i) buttonsstep2[i].BackColor = BackColor1;
            Step2PP.S1Ch = -1;
            Step2PP.S2Ch = -1;
            for (int i = 0; i < 16; ++i) buttonsstepMNL[i].BackColor = BackColor1;
            for (int i = 0; i < 16; ++i) buttonsstepMNL[i].BackColor = BackColor1;
            StepMPP.S1Ch = -1;
            StepMPP.S2Ch = -1;

            // Each unit combo is left with a single "0" item. The pulse fields of all three panels
            // get the same defaults: Biphasic, 0.1 train duration, intensity -10, pre 0 and post
            // 99.9.
            string[] tempStr = new string[] { "0" };
            comboBoxUnit.Items.Clear();
            comboBoxUnit.Items.AddRange(tempStr);
            comboBoxUnit.Text = "0";
            comboBoxPulse.Text = "Biphasic";
            textBoxDurationTrain.Text = "0.1";
            textBoxIntensity.Text = "-10";
            textBoxPre.Text = "0";
            textBoxPost.Text = "99.9";

            comboBoxUnit2.Items.Clear();
            comboBoxUnit2.Items.AddRange(tempStr);
            comboBoxUnit2.Text = "0";
            comboBoxPulse2.Text = "Biphasic";
            textBoxDurationTrain2.Text = "0.1";
            textBoxIntensity2.Text = "-10";
            textBoxPre2.Text = "0";
            textBoxPost2.Text = "99.9";

            comboBoxUnitM.Items.Clear();
            comboBoxUnitM.Items.AddRange(tempStr);
            comboBoxUnitM.Text = "0";
            comboBoxPulseM.Text = "Biphasic";
            textBoxDurationTrainM.Text = "0.1";
            textBoxIntensityM.Text = "-10";
            textBoxPreM.Text = "0";
            textBoxPostM.Text = "99.9";
        }

        //Repeat Allボタンを押したときの処理
        private void buttonRepeatAll_Click(object sender, EventArgs e)
        {
            // The button's ForeColor is its only on/off state. Any colour other than
            // ButtonForeColor, such as a dimmed variant, takes the else branch and switches repeat
            // off.
            if (buttonRepeatAll.ForeColor == ButtonForeColor)
            {
                Step1PP.repeatAll = 1;

                buttonRepeatAll.ForeColor = ButtonForeColorSele;
                buttonRepeatAll.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step1PP.repeatAll = 0;

                buttonRepeatAll.ForeColor = ButtonForeColor;
                buttonRepeatAll.BackColor = ButtonBackColor;
            }
        }

        //Repeat Allボタンを押したときの処理
        private void buttonRepeatAll2_Click(object sender, EventArgs e)
        {
            // Same toggle as buttonRepeatAll_Click, applied to Step2PP and its own button.
            if (buttonRepeatAll2.ForeColor == ButtonForeColor)
            {
                Step2PP.repeatAll = 1;

                buttonRepeatAll2.ForeColor = ButtonForeColorSele;
                buttonRepeatAll2.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step2PP.repeatAll = 0;

                buttonRepeatAll2.ForeColor = ButtonForeColor;
                buttonRepeatAll2.BackColor = ButtonBackColor;
            }
        }

        //ChartPanel左クリックでFreqの右クリックメニューを消す
        private void panelFreq_MouseClick(object sender, MouseEventArgs e)
        {
            // The null-conditional call lets a left click on the chart work even before the
            // context menu has been created.
            contextMenuFreq?.Hide();
        }

        //ChartPanel左クリックでRawupの右クリックメニューを消す
        private void panelRawDataUp_MouseClick(object sender, MouseEventArgs e)
        {
            contextMenuRawUp?.Hide();
        }

        //右クリックメニュー filter1 set the lowpass and highpass value of S1
        private void MenuItemStepFilter1_Click(object sender, EventArgs e)
        {
            // The filter menu items are exclusive: all of them are cleared before the chosen one
            // is checked.
            StepFilterCheckOff();
            StepFilterCheck(1);
            // hyouziStep selects the step whose filtered channels the frequency chart shows: 1, 2,
            // or -1 for all.
            hyouziStep = 1;
            // The chart is redrawn only while Tatiagari is 0; otherwise only the selection and
            // hyouziStep change.
            if (Tatiagari == 0)
            {
                DrawFreqSelectCh();
            }
        }

        //右クリックメニュー filter2 set the lowpass and highpass value of S2
        private void MenuItemStepFilter2_Click(object sender, EventArgs e)
        {
            StepFilterCheckOff();
            StepFilterCheck(2);
            hyouziStep = 2;
            if (Tatiagari == 0)
            {
                DrawFreqSelectCh();
            }
        }

        //右クリックメニュー filter all apply to the selected channel
        //only display the channel which is set to S1 or S2(OR)
        private void MenuItemStepFilterAll_Click(object sender, EventArgs e)
        {
            // The value -1 selects every channel that is set to either S1 or S2.
            StepFilterCheckOff();
            StepFilterCheck(-1);
            hyouziStep = -1;
            if (Tatiagari == 0)
            {
                DrawFreqSelectCh();
            }
        }

        /* Setting button state */
        private void setButtonEnable(object sender, byte tf)
        {
            ((Button)sender).Enabled = (tf != 0);
            // ForeColor encodes four looks: normal, selected, and a dimmed ("Alpha") variant of
            // each. Enabling maps dimmed back to full and disabling maps full to dimmed, so
            // repeated calls do nothing further. Any other colour is left unchanged. sender must
            // be a Button or the cast throws.
            if (tf != 0)
            {
                if (((Button)sender).ForeColor == ButtonForeColorAlpha)
                {
                    ((Button)sender).ForeColor = ButtonForeColor;
                    ((Button)sender).BackColor = ButtonBackColor;
                }
                else if (((Button)sender).ForeColor == ButtonForeColorSeleAlpha)
                {

                    ((Button)sender).ForeColor = ButtonForeColorSele;
                    ((Button)sender).BackColor = ButtonBackColorSele;
                }
            }
            else
            {
                if (((Button)sender).ForeColor == ButtonForeColor)
                {
                    ((Button)sender).ForeColor = ButtonForeColorAlpha;
                    ((Button)sender).BackColor = ButtonBackColorAlpha;
                }
                else if (((Button)sender).ForeColor == ButtonForeColorSele)
                {
                    ((Button)sender).ForeColor = ButtonForeColorSeleAlpha;
                    ((Button)sender).BackColor = ButtonBackColorSeleAlpha;
                }
            }
        }

        /* Setting button state */
        private void setButtonEnableColor(object sender, byte tf)
        {
            // Applies the same colour mapping as setButtonEnable but leaves Enabled untouched, so
            // callers use it to bring the colour in line with an Enabled state that is already
            // set.
            if (tf != 0)
            {
                if (((Button)sender).ForeColor == ButtonForeColorAlpha)
                {
                    ((Button)sender).ForeColor = ButtonForeColor;
                    ((Button)sender).BackColor = ButtonBackColor;
                }
                else if (((Button)sender).ForeColor == ButtonForeColorSeleAlpha)
                {

                    ((Button)sender).ForeColor = ButtonForeColorSele;
                    ((Button)sender).BackColor = ButtonBackColorSele;
                }
            }
            else
            {
                if (((Button)sender).ForeColor == ButtonForeColor)
                {
                    ((Button)sender).ForeColor = ButtonForeColorAlpha;
                    ((Button)sender).BackColor = ButtonBackColorAlpha;
                }
                else if (((Button)sender).ForeColor == ButtonForeColorSele)
                {
                    ((Button)sender).ForeColor = ButtonForeColorSeleAlpha;
                    ((Button)sender).BackColor = ButtonBackColorSeleAlpha;
                }
            }
        }

        /// <summary>
        /// The play buttons have a single colour pair (ButtonForeColorP and its dimmed variant), so
        /// only that one pair is swapped. A button in any other colour keeps it while Enabled still
        /// follows tf.
        /// </summary>
        private void setButtonEnablePlayButton(object sender, byte tf)
        {
            ((Button)sender).Enabled = (tf != 0);
            if (tf != 0)
            {
                if (((Button)sender).ForeColor == ButtonForeColorAlphaP)
                {
                    ((Button)sender).ForeColor = ButtonForeColorP;
                    ((Button)sender).BackColor = ButtonBackColorP;
                }
            }
            else
            {
                if (((Button)sender).ForeColor == ButtonForeColorP)
                {
                    ((Button)sender).ForeColor = ButtonForeColorAlphaP;
                    ((Button)sender).BackColor = ButtonBackColorAlphaP;
                }
            }
        }

        /// <summary>
        /// Record-button counterpart of setButtonEnablePlayButton, using the "R" colour pair.
        /// </summary>
        private void setButtonEnableRecordButton(object sender, byte tf)
        {
            ((Button)sender).Enabled = (tf != 0);
            if (tf != 0)
            {
                if (((Button)sender).ForeColor == ButtonForeColorAlphaR)
                {
                    ((Button)sender).ForeColor = ButtonForeColorR;
                    ((Button)sender).BackColor = ButtonBackColorR;
                }
            }
            else
            {
                if (((Button)sender).ForeColor == ButtonForeColorR)
                {
                    ((Button)sender).ForeColor = ButtonForeColorAlphaR;
                    ((Button)sender).BackColor = ButtonBackColorAlphaR;
                }
            }
        }

        /* 実験終了時の処理 */
        private void finishMethod()
        {
            // The stimulus flags are cleared before drawing and GLFW are shut down. Analog output
            // and acquisition are then stopped in that order, and the record file is closed only
            // while rectf is set.
            StimOnOff = 0;
            stimStop = 1;
            OpenGLEND();
            acquisition.StimStop = 1;
            MED16Base.Module1.glfwTerminate();

            acquisition.TeisiAO();
            acquisition.Teisi();

            if (rectf != 0)
            {
                acquisition.fileclose();
            }
            StopTyuuDisable();
            // GC.KeepAlive keeps the form reachable until this point, so it cannot be collected
            // while the shutdown calls above are still using it.
            GC.KeepAlive(this);
        }

        /* OpenGLの描画と信号の記録、信号の刺激 */
        private void AcquisitionLoop()
        {
            //メインループ 500ms単位で取得（記録）とスレッドのインターバルを回す
            while (true)
            {
                //STOPボタンが押されていたら内部からループを抜ける
                if (StopTyuu != 0)
                {
                    // A stop request ends the session through finishMethod and leaves the loop;
                    // each exit path below also ends with finishMethod.
                    finishMethod();
                    break;
                }

                //PAUSEボタンが押されている場合
                if (PauseTyuu != 0)
                {
                    // Pausing stops acquisition and analog output, then spins here polling GLFW
                    // events until PauseTyuu is cleared. Leaving the pause always exits the loop,
                    // and it also finishes the session only if a stop was requested meanwhile.
                    acquisition.TeisiStoponly();
                    acquisition.teisiOnlyAO();
                    if (KyuusiTyuu != 0)
                    {
                        // A pause that arrives during an interval re-enables the manual button and
                        // reloads IntervalTime for the traces still left.
                        setButtonEnable(buttonMNL, 1);
                        IntervalTime = getIntervalAll(timer.getTraceMax() - timer.getnowtrace());
                    }
                    while (PauseTyuu != 0)
                    {
                        //ずっと回して待ち
                        MED16Base.Module1.glfwPollEvents();
                        if (stimStop == 1)
                        {
                            buttonMNL.Text = "Start Stim";
                        }
                    }
                    if (StopTyuu != 0) finishMethod();
                    break;
                }
                //Intervalが終わっていたらAcquisitionを開始する
                if (IntervalTime <= 0)
                {
                    // Once the interval has run out, acquisition resumes and the countdown is
                    // reloaded. Stimulation starts only if getStimPatternArray left StimOnOff set.
                    KyuusiTyuu = 0;
                    IntervalTime = getIntervalAll(timer.getTraceMax() - timer.getnowtrace());
                    //Stim開始
                    if (StimOnOff != 0) StimOutPut();
                }
                //Intervalが終わっていなかったらAcquisitionを無視

                if (KyuusiTyuu == 0)
                {
                    /* 1ブロック0.5秒記録 */
                    if (timer.getTime() == 0 && timer.getnowtrace() != 0) timer.setTraceOffsetMsec(timer.getKeikaTime());
                    // Records one block, bounded by the time left in the trace. A return of 1
                    // means a sampling error: the session is finished before the alert is shown
                    // modally, and the loop ends.
                    int RetCode = acquisition.Kiroku(timer.getRemainingTime());
                    if (RetCode == 1)
                    {
                        ShowAlertForm form1 = new ShowAlertForm("The acquisition has stopped due to a sampling error.");
                        finishMethod();
                        form1.ShowDialog();
                        break;
                    }
                    timer.Plus500ms();
                    timer.Plusblock();
                    // Thresholds are estimated after the fourth half-second block of the first
                    // trace; later traces pass on the thresholds in use.
                    if (timer.getnowblock() == 4) thresholdKeisann();
                    this.labelRemainingTrace.Text = traceHyouzi((int)((timer.getnowtrace()) + 1));

                    this.labelRemaining.Text = timer.getTimeRemaining();
                    //Intervalの値から引く
                    float f = IntervalTime;
                    // Each block subtracts 0.5 s, and the result is rounded to one decimal so
                    // float error cannot build up across blocks. For example, 2.3 gives 1.8 after
                    // one pass. Without the rounding, the <= 0 test could land one block late.
                    f -= 0.5f;
                    IntervalTime = f;
                    IntervalTime = (float)(Math.Round(IntervalTime, 1));
                    this.labelRemainigInterval.Text = getIntervalRemaining();
                }
                else
                {
                    //Intervalの値から引く
                    float f = IntervalTime;
                    f -= 0.5f;
                    IntervalTime = f;
                    IntervalTime = (float)(Math.Round(IntervalTime, 1));
                    this.labelRemainigInterval.Text = getIntervalRemaining();
                    // During an interval no block is recorded, but readonly(10) is still called. A
                    // return of 1 is handled as a sampling error, the same way as a failed
                    // recording block.
                    if (acquisition.@readonly(10) == 1)
                    {
                        ShowAlertForm form2 = new ShowAlertForm("The acquisition has stopped due to a sampling error.");
                        finishMethod();
                        form2.ShowDialog();
                        break;
                    }
                }

                // The chart is redrawn only while actively recording, not during a pause or an
                // interval.
                if (PauseTyuu == 0 && KyuusiTyuu == 0)
                {
                    /* チャート1描画 */
                    DrawChart();
                }

                // When a trace's time is used up, the trace and step counters advance. If no
                // traces remain, the session ends with the interval label at zero.
                if (timer.getRemainingTime() <= 0)
                {
                    /* Traceの終わりで配列を加算する */
                    timer.PlusTrace();
                    timer.PlusStep();
                    if (timer.getRemainingTrace() <= 0)
                    {
                        labelRemainigInterval.Text = "00:00:00";
                        finishMethod();
                        break;
                    }
                    // Otherwise the timer is reset and the loop rests (KyuusiTyuu = 1) until the
                    // interval expires. The stimulus thread for the coming step is built now, so
                    // it is ready to start as soon as the interval ends.
                    acquisition.StimStop = 1;
                    timer.ResetTimer();
                    acquisition.first = 1;

                    KyuusiTyuu = 1;
                    if (StimOnOff != 0)
                    {
                        getStimPatternArray();
                        poTaskStimChSelect();
                    }
                    setButtonEnablePlayButton(toolStripButtonPause, 1);
                    setButtonEnablePlayButton(toolStripButtonPause2, 1);

                }
                // Elapsed time advances and GLFW events are polled once per pass, whichever branch
                // ran.
                timer.PlusKeikaTime();
                MED16Base.Module1.glfwPollEvents();
            }
        }

        /* If there is a stimulus, get it ready */
        private void getStimPatternArray()
        {
            // When a stop has been requested, only analog output is halted and no thread is
            // prepared.
            if (StopTyuu != 0)
            {
                acquisition.TeisiAO();
            }
            else
            {
                // Only steps 0 and 1 can stimulate, and only when that step's enable box is
                // checked. getStimOnOrOff with index 0 or 1 picks the combined S1+S2 task, S1 only
                // or S2 only.
                if (timer.getStep() == 0)
                {
                    if (CheckStep1Enable.Checked)
                    {
                        if (getStimOnOrOff(Step1PP, 0) != 0 && getStimOnOrOff(Step1PP, 1) != 0)
                        {
                            //F1F2
                            setTaskStep1();
                            // A new Thread is created each time, because a Thread can be started
                            // only once. It is not started here: StimSleepStart repeats this same
                            // selection to decide which thread to start, so both methods must keep
                            // the same branch conditions.
                            threadF1F2 = new Thread(new ThreadStart(aoTaskStep1));
                            StimOnOff = 1;
                        }
                        else if (getStimOnOrOff(Step1PP, 0) != 0 && getStimOnOrOff(Step1PP, 1) == 0)
                        {
                            //F1
                            setTaskStep1S1();
                            threadF1 = new Thread(new ThreadStart(aoTaskStep1S1));
                            StimOnOff = 1;
                        }
                        else if (getStimOnOrOff(Step1PP, 0) == 0 && getStimOnOrOff(Step1PP, 1) != 0)
                        {
                            //F2
                            setTaskStep1S2();
                            threadF2 = new Thread(new ThreadStart(aoTaskStep1S2));
                            StimOnOff = 1;
                        }
                        else
                        {
                            // With no output selected, both channel starts are set to 24 and
                            // StimOnOff is cleared, so AcquisitionLoop skips StimOutPut for this
                            // step.
                            acquisition.ChannelStart1 = 24;
                            acquisition.ChannelStart2 = 24;
                            StimOnOff = 0;
                        }
                    }
                    else
                    {
                        // The same no-stimulus settings apply when Step 1 is disabled.
                        acquisition.ChannelStart1 = 24;
                        acquisition.ChannelStart2 = 24;
                        StimOnOff = 0;
                    }
                }
                else if (timer.getStep() == 1)
                {
                    // Step 2 repeats the Step 1 selection with Step2PP, its own setup methods and
                    // its own thread fields.
                    if (CheckStep2Enable.Checked)
                    {
                        if (getStimOnOrOff(Step2PP, 0) != 0 && getStimOnOrOff(Step2PP, 1) != 0)
                        {
                            //F1F2
                            setTaskStep2();
                            threadS2F1F2 = new Thread(new ThreadStart(aoTaskStep2));
                            StimOnOff = 1;
                        }
                        else if (getStimOnOrOff(Step2PP, 0) != 0 && getStimOnOrOff(Step2PP, 1) == 0)
                        {
                            //F1
                            setTaskStep2S1();
                            threadS2F1 = new Thread(new ThreadStart(aoTaskStep2S1));
                            StimOnOff = 1;
                        }
                        else if (getStimOnOrOff(Step2PP, 0) == 0 && getStimOnOrOff(Step2PP, 1) != 0)
                        {
                            //F2
                            setTaskStep2S2();
                            threadS2F2 = new Thread(new ThreadStart(aoTaskStep2S2));
                            StimOnOff = 1;
                        }
                        else
                        {
                            acquisition.ChannelStart1 = 24;
                            acquisition.ChannelStart2 = 24;
                            StimOnOff = 0;
                        }
                    }
                    else
                    {
                        acquisition.ChannelStart1 = 24;
                        acquisition.ChannelStart2 = 24;
                        StimOnOff = 0;
                    }
                }
                else
                {
                    // Any step beyond 1 never stimulates.
                    acquisition.ChannelStart1 = 24;
                    acquisition.ChannelStart2 = 24;
                    StimOnOff = 0;
                }
            }
        }

        /* Start Stimulus Operation */
        private void StimSleepStart()
        {
            // Starts the thread prepared by getStimPatternArray for the current step. When neither
            // output is on, or the step is not 0 or 1, nothing is started.
            if (StopTyuu != 0)
            {
                acquisition.TeisiAO();
            }
            else
            {
                if (timer.getStep() == 0)
                {
                    if (CheckStep1Enable.Checked)
                    {
                        if (getStimOnOrOff(Step1PP, 0) != 0 && getStimOnOrOff(Step1PP, 1) != 0)
                        {
                            //F1F2
                            threadF1F2.Start();
                        }
                        else if (getStimOnOrOff(Step1PP, 0) != 0 && getStimOnOrOff(Step1PP, 1) == 0)
                        {
                            //F1
                            threadF1.Start();
                        }
                        else if (getStimOnOrOff(Step1PP, 0) == 0 && getStimOnOrOff(Step1PP, 1) != 0)
                        {
                            //F2
                            threadF2.Start();
                        }
                    }
                }
                else if (timer.getStep() == 1)
                {
                    if (CheckStep2Enable.Checked)
                    {
                        if (getStimOnOrOff(Step2PP, 0) != 0 && getStimOnOrOff(Step2PP, 1) != 0)
                        {
                            //F1F2
                            threadS2F1F2.Start();
                        }
                        else if (getStimOnOrOff(Step2PP, 0) != 0 && getStimOnOrOff(Step2PP, 1) == 0)
                        {
                            threadS2F1.Start();
                        }
                        else if (getStimOnOrOff(Step2PP, 0) == 0 && getStimOnOrOff(Step2PP, 1) != 0)
                        {
                            threadS2F2.Start();
                        }
                    }
                }
            }
        }

        /* Start Stimulus Operation */
        private void StimOutPut()
        {
            // The analog-output task is set up before the thread that drives it is started.
            acquisition.AOTask();
            StimSleepStart();
        }

        /* Select the export folder for replay */
        private void buttonExportReplay_Click(object sender, EventArgs e)
        {
            // On cancel the export path text stays as it was.
            System.Windows.Forms.FolderBrowserDialog form = new System.Windows.Forms.FolderBrowserDialog();
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string temp = form.SelectedPath;
                textBoxExportDireReplay.Text = temp;
            }
        }

        //EasySettingLoad用
        private void setEasySettingScale(EasySettings easysettings)
        {
            // The mode is applied first, because the axis and scale settings below are applied
            // after initializeModeApply.
            Mode = (byte)easysettings.Mode;

            initializeModeApply();

            RawXaxis = easysettings.oscilloX;
            RawYaxis = easysettings.oscilloY;

            RawXCheckOff();
            RawYCheckOff();

            RawXCheck(RawXaxis);
            RawYCheck(RawYaxis);

            // This variant always turns raw and raw-up auto-scale off and frequency auto-scale on,
            // whatever was saved.
            setRawAuto(0);

            RawUpXaxis = easysettings.SelectedX;

            RawUpCheckOff();

            RawUpCheck(RawUpXaxis);
            textBoxRawXMin.Text = "0";
            textBoxRawXMax.Text = RawUpXaxis;

            setRawUpAuto(0);

            textBoxRawYMax.Text = easysettings.SelectedYp;
            textBoxRawYMin.Text = easysettings.SelectedYm;

            setFreqAuto(1);

            // A single repeatAll flag drives both Step 1 and Step 2, unlike
            // setEasySettingScaleLoad, which reads a flag for each step.
            if (easysettings.repeatAll != 0)
            {
                Step1PP.repeatAll = 1;
                buttonRepeatAll.ForeColor = ButtonForeColorSele;
                buttonRepeatAll.BackColor = ButtonBackColorSele;

                Step2PP.repeatAll = 1;
                buttonRepeatAll2.ForeColor = ButtonForeColorSele;
                buttonRepeatAll2.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step1PP.repeatAll = 0;
                buttonRepeatAll.ForeColor = ButtonForeColor;
                buttonRepeatAll.BackColor = ButtonBackColor;

                Step2PP.repeatAll = 0;
                buttonRepeatAll2.ForeColor = ButtonForeColor;
                buttonRepeatAll2.BackColor = ButtonBackColor;
            }

            if (easysettings.enableStep1 != 0)
            {
                CheckStep1Enable.Checked = true;
            }
            else
            {
                CheckStep1Enable.Checked = false;
            }

            if (easysettings.enableStep2 != 0)
            {
                CheckStep2Enable.Checked = true;
            }
            else
            {
                CheckStep2Enable.Checked = false;
            }

            // The colours set above are always full ones. This call dims buttonRepeatAll2 if it is
            // currently disabled, so its look matches its Enabled state.
            setButtonEnableColor(buttonRepeatAll2, (byte)(buttonRepeatAll2.Enabled ? 1 : 0));
            // The saved display step sets hyouziStep and the checked filter menu item, the same
            // pair that the filter menu handlers set.
            hyouziStep = easysettings.hyouziStep;
            StepFilterCheckOff();
            StepFilterCheck(easysettings.hyouziStep);
        }

        //EasySettingLoad用
        private void setEasySettingScaleLoad(SaveEasySettings saveeasysettings)
        {
            Mode = (byte)saveeasysettings.Mode;

            initializeModeApply();

            RawXaxis = saveeasysettings.oscilloX;
            RawYaxis = saveeasysettings.oscilloY;

            RawXCheckOff();
            RawYCheckOff();

            RawXCheck(RawXaxis);
            // A fixed Y range is selected only when raw auto-scale is off; with auto on, RawYCheck
            // is skipped.
            Rawauto = saveeasysettings.oscilloautoscale;
            if (Rawauto != 0)
            {
                setRawAuto(1);
            }
            else
            {
                RawYCheck(RawYaxis);
            }

            RawUpXaxis = saveeasysettings.SelectedX;

            RawUpCheckOff();

            RawUpCheck(RawUpXaxis);
            textBoxRawXMin.Text = "0";
            textBoxRawXMax.Text = RawUpXaxis;

            // Unlike setEasySettingScale, the raw-up and frequency auto-scale states come from the
            // saved file.
            setRawUpAuto(saveeasysettings.RawUpautoscale);

            textBoxRawYMax.Text = saveeasysettings.SelectedYp;
            textBoxRawYMin.Text = saveeasysettings.SelectedYm;

            setFreqAuto(saveeasysettings.Freqpautoscale);

            // Here Step 1 and Step 2 each restore their own repeat flag and button look.
            if (saveeasysettings.repeatAllStep1 != 0)
            {
                Step1PP.repeatAll = 1;
                buttonRepeatAll.ForeColor = ButtonForeColorSele;
                buttonRepeatAll.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step1PP.repeatAll = 0;
                buttonRepeatAll.ForeColor = ButtonForeColor;
                buttonRepeatAll.BackColor = ButtonBackColor;
            }
            if (saveeasysettings.repeatAllStep2 != 0)
            {
                Step2PP.repeatAll = 1;
                buttonRepeatAll2.ForeColor = ButtonForeColorSele;
                buttonRepeatAll2.BackColor = ButtonBackColorSele;
            }
            else
            {
                Step2PP.repeatAll = 0;
                buttonRepeatAll2.ForeColor = ButtonForeColor;
                buttonRepeatAll2.BackColor = ButtonBackColor;
            }

            if (saveeasysettings.enableStep1 != 0)
            {
                CheckStep1Enable.Checked = true;
            }
            else
            {
                CheckStep1Enable.Checked = false;
            }

            if (saveeasysettings.enableStep2 != 0)
            {
                CheckStep2Enable.Checked = true;
            }
            else
            {
                CheckStep2Enable.Checked = false;
            }

            setButtonEnableColor(buttonRepeatAll2, (byte)(buttonRepeatAll2.Enabled ? 1 : 0));
            hyouziStep = saveeasysettings.hyouziStep;
            StepFilterCheckOff();
            StepFilterCheck(saveeasysettings.hyouziStep);
        }

        /// <summary>
        /// Returns 1 when the box says "None" or its text does not parse as a float. Unparsable
        /// text is also rewritten to "None", so an empty box becomes "None". Returns 0 for any
        /// number, with no range check.
        /// </summary>
        public byte isFilterComboBoxNoneLPF(ComboBox value)
        {
            if (value.Text.Equals("None"))
            {
                return 1;
            }
            else
            {
                try
                {
                    double f = float.Parse(value.Text);
                }
                catch (Exception)
                {
                    value.Text = "None";
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Same test as isFilterComboBoxNoneLPF, for the high-pass box.
        /// </summary>
        public byte isFilterComboBoxNoneHPF(ComboBox value)
        {
            if (value.Text.Equals("None"))
            {
                return 1;
            }
            else
            {
                try
                {
                    double f = float.Parse(value.Text);
                }
                catch (Exception)
                {
                    value.Text = "None";
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Parses the low-pass cutoff and caps it at 10000. Values above the cap are clamped and
        /// written back, so "12000" becomes 10000. Text that fails to parse returns 10000 but stays
        /// in the box. There is no lower bound.
        /// </summary>
        public float getFilterComboBoxValueLPF(ComboBox value)
        {
            float tempf = 10000;
            try
            {
                tempf = float.Parse(value.Text);
                if (tempf > 10000f)
                {
                    tempf = 10000;
                    value.Text = "10000";
                }
            }
            catch (Exception)
            {
                tempf = 10000;
            }
            return tempf;
        }

        /// <summary>
        /// Parses the high-pass cutoff with a floor of 0.1, so "0.05" becomes 0.1 and is written
        /// back. Text that fails to parse returns 1.0 but stays in the box.
        /// </summary>
        public float getFilterComboBoxValueHPF(ComboBox value)
        {
            float tempf = 1.0f;
            try
            {
                tempf = float.Parse(value.Text);
                if (tempf < 0.1)
                {
                    tempf = 0.1f;
                    value.Text = "0.1";
                }
            }
            catch (Exception)
            {
                tempf = 1.0f;
            }
            return tempf;
        }

        /// <summary>
        /// Clamps the intensity to [-100, 100] and rewrites the box when clamped. Unparsable text
        /// is replaced by 10. The result is formatted with two decimals, so "-10" gives "-10.00"
        /// and "150" gives "100.00".
        /// </summary>
        public string getIntensityValue(TextBox value)
        {
            double tempf = 10d;
            try
            {
                tempf = double.Parse(value.Text);
                if (tempf > 100f)
                {
                    tempf = 100;
                    value.Text = "100";
                }
                else if (tempf < -100f)
                {
                    tempf = -100;
                    value.Text = "-100";
                }
            }
            catch (Exception e)
            {
                value.Text = "10";
                tempf = 10;
                Console.WriteLine(e);
            }

            return tempf.ToString("0.00");
        }

        /* RawupAutoScaleOffとRawupAutoScaleOnどちらを選択するかを設定 */
        public void setRawUpAuto(byte tf)
        {
            // A nonzero tf is stored as given, not as 1. The On and Off menu items are kept
            // mutually exclusive.
            if (tf != 0)
            {
                RawUpauto = tf;
                MenuItemRawUpYAutoOn.Checked = true;
                MenuItemRawUpYAutoOff.Checked = false;
            }
            else
            {
                RawUpauto = 0;
                MenuItemRawUpYAutoOn.Checked = false;
                MenuItemRawUpYAutoOff.Checked = true;
            }
        }

        /* Rawのオートスケールを設定 */
        public void setRawAuto(byte tf)
        {
            // Only one menu item shows raw auto-scale, checked when on. As with setRawUpAuto, a
            // nonzero tf is stored as given.
            if (tf != 0)
            {
                Rawauto = tf;
                MenuItemRawYAuto.Checked = true;
            }
            else
            {
                Rawauto = 0;
                MenuItemRawYAuto.Checked = false;
            }
        }
    }
}
