/*
 * Builds and edits the sampled amplitude arrays for two stimulation streams, S1 and S2. Each
 * stream is a list of units whose Duration, Pre and Post strings are converted at 20 samples per
 * unit and whose Intensity string sets the pulse height. setPulseAllUnitsIncrement adds the
 * stream's increment to every Biphasic unit, writes the new intensity back into the unit and
 * rebuilds the stream's stored array. getPulseAllUnitsIncrementRep builds a fresh array for a
 * given repetition count and leaves the configuration untouched. Clicks on the two timeline panels
 * are mapped from pixels to sample indices and then to a 1-based unit number, which is written
 * into the unit combo of the active tab. The remaining handlers keep increment texts,
 * by-repetition flags and button colors matched to each tab's S1/S2 combo, and pass unit edits,
 * additions and deletions to Step1PP, Step2PP and StepMPP.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;


namespace MelleVik
{
    /// <summary>
    /// MelleVik 
    /// </summary>
    public partial class MED16Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// オートインクリメントUnit系印加波形パラメータ生成
        /// </summary>
        /// <param name="step">Unit印加パラメータ構造体</param>
        /// <param name="f">0:S1 それ以外:S2</param>
        private void setPulseAllUnitsIncrement(PulseParameters step, int f)
        {
            // i is the write position in the array. It carries over from unit to unit, so each
            // unit's samples start where the previous unit's post gap ended. Both branches start
            // it at 0.
            int i = 0;
            float increment;
            String pulsetype = null;
            float intensitys;
            float incrementf;
            int pre, post;

            try
            {
                // f == 0 selects S1, and any other value selects S2. The branches differ only in
                // the configuration list, unit count, increment text and array they use, and in
                // which panels they redraw.
                if (f == 0)
                {
                    //1列の場合
                    increment = float.Parse(step.autoincrementS1);
                    // The increment text is parsed before anything is written. A non-numeric
                    // increment therefore throws into the empty catch and leaves both the
                    // configuration and the array unchanged. With no units, nothing is rebuilt or
                    // redrawn.
                    if (step.S1ChAddNum != 0)
                    {
                        int _count = 0;

                        //予め波形の部分のポジションを算出する
                        for (int gg = 0; gg < step.S1ChAddNum; gg++)
                        {
                            float timeleft = float.Parse(step.PulseConfigS1[gg].Duration);
                            pre = (int)((float.Parse(step.PulseConfigS1[gg].Pre)) * 20.0);
                            post = (int)((float.Parse(step.PulseConfigS1[gg].Post)) * 20.0);
                            // Each unit contributes pre + duration samples + post. Subtracting
                            // (int)(timeleft * -20.0) is the same as adding (int)(timeleft * 20.0)
                            // because the cast truncates toward zero, so this total matches the
                            // samples written later. For example, Duration 1.5, Pre 0.5 and Post 1
                            // give 10 + 30 + 20 = 60 samples.
                            _count = _count + (post - (int)(timeleft * -20.0) + pre);
                        }

                        //全体波形長で配列を初期化。
                        step.PulseAmplitudeAry = new float[_count];
                        // A new float array already holds zeros. This loop repeats that, so every
                        // gap sample is zero whether or not the pre and post loops below run.
                        for (int gg = 0; gg < _count; gg++)
                        {
                            step.PulseAmplitudeAry[gg] = 0;
                        }

                        for (int kk = 0; kk < step.S1ChAddNum; kk++)
                        {
                            // The per-unit values are parsed again in the same order as the sizing
                            // pass, so the offsets reached here add up exactly to _count.
                            float timeleft = float.Parse(step.PulseConfigS1[kk].Duration);
                            float waveform = float.Parse(step.PulseConfigS1[kk].Intensity);
                            pre = (int)((float.Parse(step.PulseConfigS1[kk].Pre)) * 20.0);
                            post = (int)((float.Parse(step.PulseConfigS1[kk].Post)) * 20.0);
                            pulsetype = step.PulseConfigS1[kk].Pulsetype;

                            // Only Biphasic units are incremented, and other pulse types keep
                            // their stored intensity. The increment moves the value away from zero
                            // on its own side, with zero counted as positive. With increment 0.5,
                            // an intensity of 3 becomes 3.5, -2 becomes -2.5 and 0 becomes 0.5.
                            if (pulsetype.Equals("Biphasic"))
                            {
                                //Biphasicの場合      
                                if (waveform < 0)
                                {
                                    waveform = (float)(waveform - (double)increment);
                                }
                                else
                                {
                                    waveform = (float)(increment + (double)waveform);
                                }
                            }
                            // The new intensity is written back into the unit, so every call adds
                            // one more increment on top of the previous result. string.Format and
                            // float.Parse both use the current culture, so the text round-trips.
                            intensitys = waveform;
                            step.PulseConfigS1[kk].Intensity = string.Format("{0}", intensitys);

                            // Pre-gap samples. i_pre + i stays below _count because i only
                            // advances by amounts already counted in the sizing pass.
                            for (int i_pre = 0; i_pre < pre; i_pre++)
                            {
                                step.PulseAmplitudeAry[i_pre + i] = 0;
                            }
                            i = i + pre;

                            // The on-phase spans (int)(timeleft * 20) samples. A Biphasic pulse
                            // puts +waveform in the first (int)(timeleft * 10) samples and
                            // -waveform in the rest. With Duration 1.55 that is 31 samples: 15
                            // positive and 16 negative.
                            for (int j_dur = 0; j_dur < (int)(timeleft * 20.0); j_dur++)
                            {
                                if (pulsetype.Equals("Biphasic"))
                                {
                                    if (j_dur < (int)(timeleft * 10.0))
                                    {
                                        step.PulseAmplitudeAry[j_dur + i] = waveform;
                                    }
                                    else
                                    {
                                        step.PulseAmplitudeAry[j_dur + i] = -waveform;
                                    }
                                }
                                else
                                {
                                    step.PulseAmplitudeAry[j_dur + i] = waveform;
                                }
                            }

                            // i advances by the same truncated on-phase count used by the loop
                            // above. Odd-length Biphasic pulses therefore stay aligned with the
                            // sizing pass.
                            i = i + (int)(timeleft * 20.0);


                            for (int j_pos = 0; j_pos < post; j_pos++)
                            {
                                step.PulseAmplitudeAry[j_pos + i] = 0;
                            }

                            // After the last unit, i equals _count and the whole array has been
                            // written.
                            i = i + post;

                        }
                        // Only the S1 panel is redrawn here. The redraw is given getNowStep(), not
                        // the step argument.
                        autoStimF1Draw(getNowStep());
                    }
                }
                else
                {
                    //2列の場合
                    increment = float.Parse(step.autoincrementS2);
                    // The S2 branch mirrors S1 using PulseConfigS2, S2ChAddNum, autoincrementS2
                    // and PulseAmplitudeAryS2. A bad increment text is handled the same way, with
                    // no change at all.
                    if (step.S2ChAddNum != 0)
                    {
                        int _count = 0;

                        //予め波形の部分のポジションを算出する
                        for (int gg = 0; gg < step.S2ChAddNum; gg++)
                        {
                            float timeleft = float.Parse(step.PulseConfigS2[gg].Duration);
                            pre = (int)((float.Parse(step.PulseConfigS2[gg].Pre)) * 20.0);
                            post = (int)((float.Parse(step.PulseConfigS2[gg].Post)) * 20.0);
                            // Same length rule as S1: pre + (int)(duration * 20) + post per unit.
                            _count = _count + (post - (int)(timeleft * -20.0) + pre);
                        }
                        //全体波形長で配列を初期化。
                        step.PulseAmplitudeAryS2 = new float[_count];
                        for (int gg = 0; gg < _count; gg++)
                        {
                            step.PulseAmplitudeAryS2[gg] = 0;
                        }
                        for (int kk = 0; kk < step.S2ChAddNum; kk++)
                        {
                            float timeleft = float.Parse(step.PulseConfigS2[kk].Duration);
                            float waveform = float.Parse(step.PulseConfigS2[kk].Intensity);
                            pre = (int)((float.Parse(step.PulseConfigS2[kk].Pre)) * 20.0);
                            post = (int)((float.Parse(step.PulseConfigS2[kk].Post)) * 20.0);
                            pulsetype = step.PulseConfigS2[kk].Pulsetype;

                            // Same Biphasic-only rule as S1: negative intensities become more
                            // negative and the rest grow.
                            if (pulsetype.Equals("Biphasic"))
                            {
                                //Biphasicの場合      
                                if (waveform < 0)
                                {
                                    waveform = (float)(waveform - (double)increment);
                                }
                                else
                                {
                                    waveform = (float)(increment + (double)waveform);
                                }
                            }
                            // Written back to the S2 unit, so repeated calls accumulate as in S1.
                            incrementf = waveform;
                            step.PulseConfigS2[kk].Intensity = string.Format("{0}", incrementf);

                            for (int i_pre = 0; i_pre < pre; i_pre++)
                            {
                                step.PulseAmplitudeAryS2[i_pre + i] = 0;
                            }
                            i = i + pre;
                            for (int j_dur = 0; j_dur < (int)(timeleft * 20.0); j_dur++)
                            {
                                if (pulsetype.Equals("Biphasic"))
                                {
                                    if (j_dur < (int)(timeleft * 10.0))
                                    {
                                        step.PulseAmplitudeAryS2[j_dur + i] = waveform;
                                    }
                                    else
                                    {
                                        step.PulseAmplitudeAryS2[j_dur + i] = -waveform;
                                    }
                                }
                                else
                                {
                                    step.PulseAmplitudeAryS2[j_dur + i] = waveform;
                                }
                            }

                            i = i + (int)(timeleft * 20.0);

                            for (int j_pos = 0; j_pos < post; j_pos++)
                            {
                                step.PulseAmplitudeAryS2[j_pos + i] = 0;
                            }
                            i = i + post;
                        }
                        // Both panels are redrawn, S2 first, after the S2 array has been replaced.
                        autoStimF2Draw(getNowStep());
                        autoStimF1Draw(getNowStep());
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// UnitIncrement波形作成　繰り返し回数で作成
        /// </summary>
        /// <param name="step">Step1/Step2の情報を持つ</param>
        /// <param name="f">0:S1 それ以外:S2</param>
        /// <param name="roop">ループの回数</param>
        /// <returns>波形情報</returns>
        private float[] getPulseAllUnitsIncrementRep(PulseParameters step, int f, int roop)
        {
            // m is the write offset for S1 and k for S2. Both start at 0 on each call, so every
            // call builds the whole array from the beginning.
            int k = 0, m = 0;
            int rep_times = 0;
            float[] returnwave;
            int pre, post;

            // f == 0 builds S1; any other value builds S2. There is no catch in this method, so a
            // null stored array or an unparsable unit field propagates to the caller.
            if (f == 0)
            {
                // The first allocation matches the stored S1 array's length. When the stream has
                // no units, the result is an all-zero array of that length; otherwise it is
                // replaced by a correctly sized one below.
                returnwave = new float[step.PulseAmplitudeAry.Length];
                // The increment comes from autoincrementS1float, not from the autoincrementS1 text
                // that setPulseAllUnitsIncrement parses.
                float increment = step.autoincrementS1float;
                rep_times = step.S1ChAddNum;
                if (rep_times != 0)
                {

                    //全体波形長で配列を初期化。
                    int _count = 0;
                    for (int gg = 0; gg < step.S1ChAddNum; gg++)
                    {
                        float timeleft = float.Parse(step.PulseConfigS1[gg].Duration);
                        pre = (int)((float.Parse(step.PulseConfigS1[gg].Pre)) * 20.0);
                        post = (int)((float.Parse(step.PulseConfigS1[gg].Post)) * 20.0);
                        // Same length rule as the array builder, so the result has the same size
                        // as a freshly built S1 array.
                        _count = _count + (post - (int)(timeleft * -20.0) + pre);
                    }
                    returnwave = new float[_count];
                    for (int gg = 0; gg < _count; gg++)
                    {
                        returnwave[gg] = 0;
                    }

                    //増分を加減算したものを波形にはめ込んでいく
                    for (int kk = 0; kk < step.S1ChAddNum; kk++)
                    {
                        float timeleft = float.Parse(step.PulseConfigS1[kk].Duration);
                        float waveform = float.Parse(step.PulseConfigS1[kk].Intensity);
                        pre = (int)((float.Parse(step.PulseConfigS1[kk].Pre)) * 20.0);
                        post = (int)((float.Parse(step.PulseConfigS1[kk].Post)) * 20.0);
                        String pulsetype = step.PulseConfigS1[kk].Pulsetype;

                        // The intensity is offset by roop times the increment from the stored
                        // value, which is only read. roop 0 gives the stored intensity unchanged.
                        // If the offset carries the value across zero, it is clamped to 0. For
                        // example, intensity 1 with increment -0.4 and roop 3 gives 1 - 1.2 =
                        // -0.2, stored as 0; intensity -1 with the same values gives 0.2, also
                        // stored as 0.
                        if (pulsetype.Equals("Biphasic"))
                        {
                            //Biphasicの場合      
                            if (waveform < 0)
                            {
                                waveform = (float)(waveform - ((double)roop * increment));
                                if (waveform > 0)
                                {
                                    waveform = 0;
                                }
                            }
                            else
                            {
                                waveform = (float)((double)roop * (double)increment + (double)waveform);
                                if (waveform < 0)
                                {
                                    waveform = 0;
                                }
                            }
                        }

                        // Pre-gap samples stay zero, and m then moves past them.
                        for (int i_pre = 0; i_pre < pre; i_pre++)
                        {
                            returnwave[i_pre + m] = 0;
                        }
                        m = m + pre;

                        // Biphasic pulses split at (int)(timeleft * 10): positive first, then the
                        // negated value for the remaining samples.
                        for (int j_dur = 0; j_dur < (int)(timeleft * 20.0); j_dur++)
                        {
                            if (pulsetype.Equals("Biphasic"))
                            {
                                if (j_dur < (int)(timeleft * 10.0))
                                {
                                    returnwave[j_dur + m] = waveform;
                                }
                                else
                                {
                                    returnwave[j_dur + m] = -waveform;
                                }
                            }
                            else
                            {
                                returnwave[j_dur + m] = waveform;
                            }
                        }
                        m = m + (int)(timeleft * 20.0);

                        for (int j_pos = 0; j_pos < post; j_pos++)
                        {
                            returnwave[j_pos + m] = 0;
                        }
                        // After the last unit, m equals the array length.
                        m = m + post;
                    }
                }
                // GC.KeepAlive(this) only keeps the form reachable up to this point and has no
                // effect on the returned array.
                System.GC.KeepAlive(this);
                return returnwave;
            }
            else
            {
                //2列の場合
                returnwave = new float[step.PulseAmplitudeAryS2.Length];
                // The S2 branch reads autoincrementS2float and the S2 unit list, and starts from
                // the stored S2 array's length.
                float increment = step.autoincrementS2float;
                rep_times = step.S2ChAddNum;
                if (rep_times != 0)
                {
                    //全体波形長で配列を初期化。
                    int _count = 0;
                    for (int gg = 0; gg < step.S2ChAddNum; gg++)
                    {
                        float timeleft = float.Parse(step.PulseConfigS2[gg].Duration);
                        pre = (int)((float.Parse(step.PulseConfigS2[gg].Pre)) * 20.0);
                        post = (int)((float.Parse(step.PulseConfigS2[gg].Post)) * 20.0);
                        _count = _count + (post - (int)(timeleft * -20.0) + pre);
                    }
                    // Replaced by an array sized from the S2 units.
                    returnwave = new float[_count];
                    for (int gg = 0; gg < _count; gg++)
                    {
                        returnwave[gg] = 0;
                    }

                    for (int kk = 0; kk < step.S2ChAddNum; kk++)
                    {
                        float timeleft = float.Parse(step.PulseConfigS2[kk].Duration);
                        float waveform = float.Parse(step.PulseConfigS2[kk].Intensity);
                        pre = (int)((float.Parse(step.PulseConfigS2[kk].Pre)) * 20.0);
                        post = (int)((float.Parse(step.PulseConfigS2[kk].Post)) * 20.0);
                        String pulsetype = step.PulseConfigS2[kk].Pulsetype;

                        // Same clamped, roop-scaled offset as the S1 branch.
                        if (pulsetype.Equals("Biphasic"))
                        {
                            //Biphasicの場合      
                            if (waveform < 0)
                            {
                                waveform = (float)(waveform - ((double)roop * increment));
                                if (waveform > 0)
                                {
                                    waveform = 0;
                                }
                            }
                            else
                            {
                                waveform = (float)((double)roop * increment + (double)waveform);
                                if (waveform < 0)
                                {
                                    waveform = 0;
                                }
                            }
                        }

                        for (int i_pre = 0; i_pre < pre; i_pre++)
                        {
                            returnwave[i_pre + k] = 0;
                        }
                        // k moves past the pre gap. Those positions in returnwave already hold
                        // zero from initialisation.
                        k = k + pre;

                        // The on-phase samples of returnwave follow the same Biphasic split as S1,
                        // at offset k.
                        for (int j_dur = 0; j_dur < (int)(timeleft * 20.0); j_dur++)
                        {
                            if (pulsetype.Equals("Biphasic"))
                            {
                                if (j_dur < (int)(timeleft * 10.0))
                                {
                                    returnwave[j_dur + k] = waveform;
                                }
                                else
                                {
                                    returnwave[j_dur + k] = -waveform;
                                }
                            }
                            else
                            {
                                returnwave[j_dur + k] = waveform;
                            }
                        }

                        k = k + (int)(timeleft * 20.0);

                        for (int j_pos = 0; j_pos < post; j_pos++)
                        {
                            returnwave[j_pos + k] = 0;
                        }
                        // After the last unit, k equals the length of returnwave.
                        k = k + post;
                    }
                }

                System.GC.KeepAlive(this);
                return returnwave;
            }
        }

        /// <summary>
        /// getprepostF1: Ｆ１のプリポスト上限下限取得
        /// </summary>
        /// <param name="step">ステップパラメータ</param>
        /// <param name="unit">ユニット番地</param>
        private int[] getprepostF1(PulseParameters step, int unit)
        {

            int i = 0;
            int[] selected = new int[2];
            int xmin = 0;
            int xmax = 0;

            i = 0;
            xmax = 0;
            // Sums unit lengths for units 0 to unit - 1. After the loop, xmin is the start sample
            // and xmax the end sample of unit number unit (1-based). Unit lengths 60 and 40 with
            // unit 2 give [60, 100]. Unit 0 skips the loop and gives [0, 0]. PulseConfigS1 is
            // indexed up to unit - 1, and there is no catch.
            while (i < unit)
            {
                float timeleft = float.Parse(step.PulseConfigS1[i].Duration);
                float wave = float.Parse(step.PulseConfigS1[i].Intensity);
                int pre = (int)((float.Parse(step.PulseConfigS1[i].Pre)) * 20.0);
                int post = (int)((float.Parse(step.PulseConfigS1[i].Post)) * 20.0);

                xmin = xmax;
                // The same pre + (int)(duration * 20) + post length as the array builder, so the
                // bounds line up with PulseAmplitudeAry indices.
                xmax = xmax + (post - (int)(timeleft * -20.0) + pre);
                i = i + 1;
            }

            // Index 0 holds the unit's start sample and index 1 the sample where the next unit
            // begins.
            selected[0] = xmin;
            selected[1] = xmax;

            System.GC.KeepAlive(this);
            return selected;
        }
        /// <summary>
        /// パネルがクリックされた場合、左下のテキストボックスにずれの番地を表示する
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">付加引数</param>
        private void panelStimF1_Click(object sender, System.EventArgs e)
        {
            string numberf1;

            // WinForms passes a MouseEventArgs to Click for mouse clicks, which this cast needs. X
            // is in panel pixels.
            int i = ((MouseEventArgs)e).X;

            //描画領域をクリックしたら
            numberf1 = this.getF1UnitNumber(getNowStep(), i);

            // Tab 0 updates the Step1 controls, tab 1 the Step2 controls and any other tab the M
            // controls. Each gets S1 as its stream and the unit number. The number is written even
            // when it is "0" because the click hit no unit.
            if (tabStim.SelectedIndex == 0)
            {
                this.comboStep1F.Text = "S1";
                this.comboBoxUnit.Text = numberf1;
            }
            else if (tabStim.SelectedIndex == 1)
            {
                this.comboStep2F.Text = "S1";
                this.comboBoxUnit2.Text = numberf1;
            }
            else
            {
                this.comboMNL.Text = "S1";
                this.comboBoxUnitM.Text = numberf1;
            }

            //選択画面の描画
            drawStimF1(getNowStep());
            // Both panels are redrawn after the selection changes, F1 first.
            drawStimF2(getNowStep());
        }
        /// <summary>
        /// クリック位置から番地を取得
        /// </summary>
        /// <param name="step">ステップ項目構造</param>
        /// <param name="X">クリック値</param>
        /// <returns></returns>
        private string getF1UnitNumber(PulseParameters step, int X)
        {
            try
            {
                int i;
                // The visible window is converted to sample indices at 20000 per unit of the XMin
                // and XMax boxes. xmin is the index at the left edge, and xmax = xmin + (XMax -
                // XMin) * 20000.
                int xmin = (int)((checkText(textBoxTimeLineXMin.Text)) * 20000.0), xmax;
                int x = X;
                int f;
                int k = 0;
                double tkm = checkText(textBoxTimeLineXMax.Text);
                xmax = (int)((tkm - (double)checkText(textBoxTimeLineXMin.Text)) * 20000 + xmin);
                float x1;
                float x2;
                int l;
                float w;
                f = step.PulseAmplitudeAry.Length;
                int _count;
                x1 = 0;
                k = 0;

                x2 = WidthTimeLine;
                l = xmax - xmin;
                // w is pixels per sample. For example, a 100-sample window on a 500-pixel timeline
                // gives w = 5.
                w = (float)x2 / (float)l;
                // x1 grows by w per sample from xmin + 1, so x1 = (i - xmin) * w. k ends as the
                // last sample whose position is at or left of the click: with w = 5 and X = 52, k
                // = xmin + 10, since 50 ≤ 52 < 55. The loop also stops at the S1 array length f,
                // so clicks past the waveform land on its last sample. A click left of the first
                // step leaves k at 0, the first sample of the waveform.
                for (i = xmin + 1; (((i < xmax) && f > i)); i++)
                {
                    //１pixelあたりの時間を加算する
                    x1 = (float)(x1 + w);
                    //クリック位置までの番地を保持する
                    if (((float)x1) <= x)
                    {
                        k = i;
                    }
                }

                float intensity;
                int pre;
                int post;

                int w2 = 0;
                _count = 0;
                float timeleft;
                // Units are walked using the same per-unit length as the array builder. w2 is the
                // unit's start and _count its end.
                for (int h = 0; h < step.S1ChAddNum; ++h)
                {
                    timeleft = float.Parse(step.PulseConfigS1[h].Duration);
                    intensity = float.Parse(step.PulseConfigS1[h].Intensity);

                    //pre
                    pre = (int)((float.Parse(step.PulseConfigS1[h].Pre)) * 20.0);
                    //post
                    post = (int)((float.Parse(step.PulseConfigS1[h].Post)) * 20.0);

                    w2 = _count;
                    //pre
                    _count = _count + pre;
                    //ONの時間
                    _count = _count + (int)(timeleft * 20.0);
                    //post
                    _count = _count + post;

                    // Both bounds are inclusive, so a sample on a shared boundary belongs to the
                    // earlier unit. If unit 1 covers 0 to 60, then k = 10 and k = 60 both give
                    // "1", and k = 61 falls to unit 2.
                    if (w2 <= k && k <= _count)
                    {
                        int c = h + 1;
                        String str = c.ToString();
                        System.GC.KeepAlive(this);
                        return str;
                    }
                }
                // "0" means k lies beyond every unit or the stream has no units.
                return "0";
            }
            catch (System.Exception)
            {
                // A parse failure in the window boxes or unit fields also gives "0", the same
                // value as no match.
                return "0";
            }
        }

        /// <summary>
        /// getprepostF2: Ｆ２のプリポスト上限下限
        /// </summary>
        /// <param name="step">ステップパラメータ</param>
        /// <param name="unit">ユニット番地</param>
        /// <returns></returns>
        private int[] getprepostF2(PulseParameters step, int unit)
        {

            int i = 0;
            int[] selected = new int[2];
            int xmin = 0;
            int xmax = 0;

            i = 0;
            xmax = 0;
            // Same walk as getprepostF1, over the S2 units: the result is the start and end sample
            // of unit number unit, and unit 0 gives [0, 0].
            while (i < unit)
            {
                float timeleft = float.Parse(step.PulseConfigS2[i].Duration);
                float wave = float.Parse(step.PulseConfigS2[i].Intensity);
                int pre = (int)((float.Parse(step.PulseConfigS2[i].Pre)) * 20.0);
                int post = (int)((float.Parse(step.PulseConfigS2[i].Post)) * 20.0);

                xmin = xmax;
                xmax = xmax + (post - (int)(timeleft * -20.0) + pre);

                i = i + 1;
            }
            // Index 0 is the start sample and index 1 is where the next S2 unit begins.
            selected[0] = xmin;
            selected[1] = xmax;

            System.GC.KeepAlive(this);
            return selected;
        }
        /// <summary>
        /// Ｆ２をクリックしたときの挙動
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">クリック値</param>
        private void panelStimF2_Click(object sender, System.EventArgs e)
        {
            int i = ((MouseEventArgs)e).X;
            // getF2UnitNumber is evaluated again for each assignment, so the number is computed up
            // to twice per click. Unlike the F1 handler, the combos change only when a unit was
            // hit.
            if (!getF2UnitNumber(getNowStep(), i).Equals("0"))
            {
                //描画領域をクリックしたら
                if (tabStim.SelectedIndex == 0)
                {
                    this.comboStep1F.Text = "S2";
                    this.comboBoxUnit.Text = getF2UnitNumber(getNowStep(), i);
                }
                else if (tabStim.SelectedIndex == 1)
                {
                    this.comboStep2F.Text = "S2";
                    this.comboBoxUnit2.Text = getF2UnitNumber(getNowStep(), i);
                }
                else
                {
                    this.comboMNL.Text = "S2";
                    this.comboBoxUnitM.Text = getF2UnitNumber(getNowStep(), i);
                }
            }
            //選択画面の描画
            drawStimF2(getNowStep());
            // Both panels are redrawn whether or not a unit was found, F2 first.
            drawStimF1(getNowStep());
        }
        /// <summary>
        /// クリック位置から番地を取得
        /// </summary>
        /// <param name="step">ステップ項目構造</param>
        /// <param name="X">クリック値</param>
        /// <returns></returns>
        private string getF2UnitNumber(PulseParameters step, int X)
        {
            try
            {
                int i;
                int xmin = (int)((checkText(textBoxTimeLineXMin.Text)) * 20000.0), xmax;
                int x = X;
                int f;

                double tkm = checkText(textBoxTimeLineXMax.Text);
                xmax = (int)((tkm - (double)checkText(textBoxTimeLineXMin.Text)) * 20000 + xmin);
                float x1;
                float x2;
                int l;
                float w;
                // Same pixel-to-sample mapping as getF1UnitNumber, bounded by the S2 array length
                // and resolved against the S2 units.
                f = step.PulseAmplitudeAryS2.Length;
                int _count;
                int k = 0;
                x1 = 0;
                k = 0;

                x2 = WidthTimeLine;
                l = xmax - xmin;
                w = (float)x2 / (float)l;
                for (i = xmin + 1; (((i < xmax) && f > i)); i++)
                {
                    //１pixelあたりの時間を加算する
                    x1 = (float)(x1 + w);
                    //クリック位置までの番地を保持する
                    if (((float)x1) <= x)
                    {
                        k = i;
                    }
                }

                float timeleft;
                float intensity;
                int pre;
                int post;

                int w2 = 0;
                _count = 0;
                for (int h = 0; h < step.S2ChAddNum; ++h)
                {
                    timeleft = float.Parse(step.PulseConfigS2[h].Duration);
                    intensity = float.Parse(step.PulseConfigS2[h].Intensity);

                    //pre
                    pre = (int)((float.Parse(step.PulseConfigS2[h].Pre)) * 20.0);
                    //post
                    post = (int)((float.Parse(step.PulseConfigS2[h].Post)) * 20.0);

                    w2 = _count;
                    //pre
                    _count = _count + pre;

                    //ONの時間
                    _count = _count + (int)(timeleft * 20.0);

                    //post
                    _count = _count + post;

                    // Inclusive bounds, so a boundary sample goes to the earlier S2 unit. The
                    // result is the 1-based unit number as text.
                    if (w2 <= k && k <= _count)
                    {
                        int c = h + 1;
                        String str = c.ToString();
                        System.GC.KeepAlive(this);
                        return str;
                    }
                }
                return "0";
            }
            catch (System.Exception)
            {
                return "0";
            }
        }
        /// <summary>
        /// バイリピートボタンの色設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonbyrep_Click(object sender, System.EventArgs e)
        {
            string step1_name = "S1";
            // comboStep1F decides whether Step1PP's S1 or S2 flag is toggled. The current state is
            // taken from the button's ForeColor, not from the flag. The color therefore has to
            // match the selected stream's flag, which setByRepColorStep1 sets from that flag.
            if (comboStep1F.Text.Equals(step1_name))
            {
                if (buttonbyrep.ForeColor == ButtonForeColor)
                {
                    Step1PP.addIncrementByRepS1 = 1;
                    buttonbyrep.ForeColor = ButtonForeColorSele;
                    buttonbyrep.BackColor = ButtonBackColorSele;
                }
                else
                {
                    Step1PP.addIncrementByRepS1 = 0;
                    buttonbyrep.ForeColor = ButtonForeColor;
                    buttonbyrep.BackColor = ButtonBackColor;
                }
            }
            else
            {
                if (buttonbyrep.ForeColor == ButtonForeColor)
                {
                    Step1PP.addIncrementByRepS2 = 1;
                    buttonbyrep.ForeColor = ButtonForeColorSele;
                    buttonbyrep.BackColor = ButtonBackColorSele;
                }
                else
                {
                    Step1PP.addIncrementByRepS2 = 0;
                    buttonbyrep.ForeColor = ButtonForeColor;
                    buttonbyrep.BackColor = ButtonBackColor;
                }
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// オートインクリメントテキストの更新(シナリオ定義画面用)
        /// </summary>
        private void setAutoIncTextStepMNL()
        {
            string step1_name = "S1";
            // Shows the stored increment text of the stream selected in comboMNL at call time. The
            // text is shown as stored, without parsing.
            if (comboMNL.Text.Equals(step1_name))
            {
                textBoxAutoIncrementM.Text = StepMPP.autoincrementS1;
            }
            else
            {
                textBoxAutoIncrementM.Text = StepMPP.autoincrementS2;
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// bi-repボタンの色指定
        /// </summary>
        private void setByRepColorStep1()
        {
            string step1_name = "S1";
            // Sets the button colors from Step1PP's flag for the selected stream. Any nonzero
            // value counts as on.
            if (comboStep1F.Text.Equals(step1_name))
            {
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
            }
            else
            {
                if (Step1PP.addIncrementByRepS2 != 0)
                {
                    buttonbyrep.ForeColor = ButtonForeColorSele;
                    buttonbyrep.BackColor = ButtonBackColorSele;
                }
                else
                {
                    buttonbyrep.ForeColor = ButtonForeColor;
                    buttonbyrep.BackColor = ButtonBackColor;
                }
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// オートインクリメントテキストの更新(シナリオ定義画面用)
        /// </summary>
        private void setAutoIncTextStep1()
        {
            string step1_name = "S1";
            // Copies Step1PP's increment text for the stream chosen in comboStep1F into the text
            // box.
            if (comboStep1F.Text.Equals(step1_name))
            {
                textBoxAutoIncrement.Text = Step1PP.autoincrementS1;
            }
            else
            {
                textBoxAutoIncrement.Text = Step1PP.autoincrementS2;
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// 描画位置指定Step2 
        /// </summary>
        private void setByRepColorStep2()
        {
            Button buttonbyrep2_button;
            string step1_name = "S1";
            // Sets buttonbyrep2's colors from Step2PP's flag for the stream in comboStep2F, with
            // nonzero meaning on.
            if (comboStep2F.Text.Equals(step1_name))
            {
                if (Step2PP.addIncrementByRepS1 != 0)
                {
                    buttonbyrep2.ForeColor = ButtonForeColorSele;
                    buttonbyrep2.BackColor = ButtonBackColorSele;
                }
                else
                {
                    buttonbyrep2.ForeColor = ButtonForeColor;
                    buttonbyrep2.BackColor = ButtonBackColor;
                }
            }
            else
            {
                if (Step2PP.addIncrementByRepS2 != 0)
                {
                    buttonbyrep2.ForeColor = ButtonForeColorSele;
                    buttonbyrep2.BackColor = ButtonBackColorSele;
                }
                else
                {
                    buttonbyrep2.ForeColor = ButtonForeColor;
                    buttonbyrep2.BackColor = ButtonBackColor;
                }
            }
            buttonbyrep2_button = buttonbyrep2;
            // setButtonEnableColor is called last, with 1 when the button is enabled and 0
            // otherwise, after the flag-based colors have been set.
            setButtonEnableColor(buttonbyrep2_button, (byte)(buttonbyrep2.Enabled ? (byte)1 : (byte)0));
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// オートインクリメントテキストの更新(シナリオ定義画面用)
        /// </summary>
        private void setAutoIncTextStep2()
        {
            string step1_name = "S1";
            // Copies Step2PP's increment text for the stream chosen in comboStep2F into the text
            // box.
            if (comboStep2F.Text.Equals(step1_name))
            {
                textBoxAutoIncrement2.Text = Step2PP.autoincrementS1;
            }
            else
            {
                textBoxAutoIncrement2.Text = Step2PP.autoincrementS2;
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// autoincrementを取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAutoIncrement_TextChanged(object sender, System.EventArgs e)
        {
            string step1_name = "S1";
            // Every change stores the raw text for the selected stream without parsing.
            // setPulseAllUnitsIncrement parses it later, and text that fails float.Parse makes
            // that call change nothing.
            if (comboStep1F.Text.Equals(step1_name))
            {
                Step1PP.autoincrementS1 = textBoxAutoIncrement.Text;
            }
            else
            {
                Step1PP.autoincrementS2 = textBoxAutoIncrement.Text;
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// autoincrementを取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAutoIncrement2_TextChanged(object sender, System.EventArgs e)
        {
            string step1_name = "S1";
            // Same as the Step1 handler, but stores into Step2PP for the stream chosen in
            // comboStep2F.
            if (comboStep2F.Text.Equals(step1_name))
            {
                Step2PP.autoincrementS1 = textBoxAutoIncrement2.Text;
            }
            else
            {
                Step2PP.autoincrementS2 = textBoxAutoIncrement2.Text;
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// ボタンの色切り替え
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonbyrep2_Click(object sender, System.EventArgs e)
        {
            string step1_name = "S1";
            // Toggles Step2PP's S1 or S2 flag. As with buttonbyrep, the button's current ForeColor
            // decides which way it flips.
            if (comboStep2F.Text.Equals(step1_name))
            {
                if (buttonbyrep2.ForeColor == ButtonForeColor)
                {
                    Step2PP.addIncrementByRepS1 = 1;
                    buttonbyrep2.ForeColor = ButtonForeColorSele;
                    buttonbyrep2.BackColor = ButtonBackColorSele;
                }
                else
                {
                    Step2PP.addIncrementByRepS1 = 0;
                    buttonbyrep2.ForeColor = ButtonForeColor;
                    buttonbyrep2.BackColor = ButtonBackColor;
                }
            }
            else
            {
                if (buttonbyrep2.ForeColor == ButtonForeColor)
                {
                    Step2PP.addIncrementByRepS2 = 1;
                    buttonbyrep2.ForeColor = ButtonForeColorSele;
                    buttonbyrep2.BackColor = ButtonBackColorSele;
                }
                else
                {
                    Step2PP.addIncrementByRepS2 = 0;
                    buttonbyrep2.ForeColor = ButtonForeColor;
                    buttonbyrep2.BackColor = ButtonBackColor;
                }
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// テキストボックスでEnterが押されたとき：印加情報入力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxTrain2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //何の値もかかれていない、或いは半角数値以外がかかれた場合には入力されない。
            if (e.KeyCode == Keys.Return)
            {
                ((TextBox)sender).BackColor = StimTextEnterBackColor;
                // Only Return has any effect. The sender box gets the entered color first, even if
                // Step2Check1 then returns 0. In that case a modal alert is shown and nothing is
                // stored.
                if (Step2Check1() != 0)
                {
                    String str = "S1";
                    if (comboStep2F.Text.Equals(str))
                    {
                        // comboStep2F chooses stream 0 or 1. comboBoxUnit2.Text names the unit
                        // that setPulseModify changes, using the Step2 field texts.
                        setPulseModify(Step2PP, 0, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text,
                            textBoxPost2.Text, comboBoxPulse2.Text, comboBoxUnit2.Text);
                    }
                    else
                    {
                        setPulseModify(Step2PP, 1, textBoxDurationTrain2.Text, textBoxIntensity2.Text, textBoxPre2.Text,
                            textBoxPost2.Text, comboBoxPulse2.Text, comboBoxUnit2.Text);
                    }
                }
                else
                {
                    new ShowAlertForm("Please input a numerical value.").ShowDialog();
                }
            }
            System.GC.KeepAlive(this);
        }


        /// <summary>
        /// オートインクリメント反映(シナリオ定義画面用)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void buttonInAllUnitsM_Click(object sender, System.EventArgs e)
        {
            // comboMNL chooses the stream. The increment is applied to StepMPP first, and
            // setPulseConfig is called afterwards with the M controls, once the stored intensities
            // have been rewritten.
            String str = "S1";
            //定義パラメータのＳ１、Ｓ２判定
            if (comboMNL.Text.Equals(str))
            {
                //オートインクリメント反映
                setPulseAllUnitsIncrement(StepMPP, 0);
                //定義パラメータを設定値へ修正
                setPulseConfig(StepMPP, 0, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }
            else
            {
                //オートインクリメント反映
                setPulseAllUnitsIncrement(StepMPP, 1);
                //定義パラメータを設定値へ修正
                setPulseConfig(StepMPP, 1, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }
        }
        /// <summary>
        /// ステップ削除ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteStepM_Click(object sender, System.EventArgs e)
        {
            String str = "S1";
            // Deletes the unit named in comboBoxUnitM from the chosen stream of StepMPP, then
            // calls setPulseConfig with the M controls.
            if (comboMNL.Text.Equals(str))
            {
                deleteSyori(StepMPP, 0, comboBoxUnitM);
                setPulseConfig(StepMPP, 0, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }
            else
            {
                deleteSyori(StepMPP, 1, comboBoxUnitM);
                setPulseConfig(StepMPP, 1, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
            }

        }
        /// <summary>
        /// オートインクリメント入力欄値更新(シナリオ定義画面用)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAutoIncrementM_TextChanged(object sender, System.EventArgs e)
        {
            String str = "S1";
            // Stores the raw increment text in StepMPP for the stream selected in comboMNL; it is
            // not parsed here.
            if (comboMNL.Text.Equals(str))
            {
                StepMPP.autoincrementS1 = textBoxAutoIncrementM.Text;
            }
            else
            {
                StepMPP.autoincrementS2 = textBoxAutoIncrementM.Text;
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// ステップ追加ボタン(シナリオ定義画面用)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddStepM_Click(object sender, System.EventArgs e)
        {
            // StepMCheck1 must return nonzero before anything is added. Otherwise a modal alert is
            // shown. setStepF receives the field texts, the unit combo itself, textBoxUnitsM.Text
            // and 1 as the final argument.
            if (StepMCheck1() != 0)
            {
                String str = "S1";
                //ボタンによる配列ももった構造体への追加
                if (comboMNL.Text.Equals(str))
                {
                    setStepF(StepMPP, 0, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text, textBoxPostM.Text, comboBoxPulseM.Text, comboBoxUnitM.Text, comboBoxUnitM, textBoxUnitsM.Text, 1);
                }
                else
                {
                    setStepF(StepMPP, 1, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text, textBoxPostM.Text, comboBoxPulseM.Text, comboBoxUnitM.Text, comboBoxUnitM, textBoxUnitsM.Text, 1);
                }

            }
            else
            {
                new ShowAlertForm("Please input a numerical value.").ShowDialog();
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// テキストボックスでEnterが押されたとき：印加情報入力(シナリオ定義画面用)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxTrainM_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //何の値もかかれていない、或いは半角数値以外がかかれた場合には入力されない。
            if (e.KeyCode == Keys.Return)
            {
                ((TextBox)sender).BackColor = StimTextEnterBackColor;
                // Same Return handling as the Step2 boxes, applied to StepMPP. The box color
                // changes first, and setPulseModify is called only when StepMCheck1 returns
                // nonzero.
                if (StepMCheck1() != 0)
                {
                    String str = "S1";
                    if (comboMNL.Text.Equals(str))
                    {
                        setPulseModify(StepMPP, 0, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text,
                            textBoxPostM.Text, comboBoxPulseM.Text, comboBoxUnitM.Text);
                    }
                    else
                    {
                        setPulseModify(StepMPP, 1, textBoxDurationTrainM.Text, textBoxIntensityM.Text, textBoxPreM.Text,
                            textBoxPostM.Text, comboBoxPulseM.Text, comboBoxUnitM.Text);
                    }
                }
                else
                {
                    new ShowAlertForm("Please input a numerical value.").ShowDialog();
                }
            }
            System.GC.KeepAlive(this);
        }

    }
}
