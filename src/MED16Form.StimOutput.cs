/*
 * Builds two-channel analog output buffers for the first step, the second step and manual
 * stimulation, and hands them to the acquisition object. Each step has a set routine and an ao
 * routine. The set routine picks the S1 and S2 amplitude arrays, switching to per-repetition
 * increment arrays from trace 1 onward, and scales every sample by 0.04 rounded to two decimals.
 * It then interleaves the two channels into PulseAmplitudeAryS1S2 and configures either a repeated
 * or a single output task. The matching ao routine either rebuilds the buffer and starts the
 * repeated output, or waits for the single run to play out and then calls teisiOnlyAO. The set
 * routine must run first, because the ao routine reads the buffer and repeat count it stores on
 * the step's parameter object.
 */
using System;
using System.Linq;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Switches step 1 between its S1 and S2 channel according to comboStep1F. The chosen
        /// channel is passed to colorStimChStep1, and its add-number value goes to
        /// Step1SetUnitNumber with index 0 for S1 or 1 for S2.
        /// </summary>
        private void comboStep1FChange()
        {
            string spro = "S1";

            // String.Equals is ordinal and case-sensitive, so only the exact text "S1" takes this
            // branch. "s1", an empty box or any other entry falls through to the S2 branch.
            if (comboStep1F.Text.Equals(spro))
            {
                colorStimChStep1(Step1PP.S1Ch);
                Step1SetUnitNumber(Step1PP.S1ChAddNum, 0);
            }
            else
            {
                colorStimChStep1(Step1PP.S2Ch);
                Step1SetUnitNumber(Step1PP.S2ChAddNum, 1);
            }
        }
        /// <summary>
        /// Every selection change runs the channel switch first, then setByRepColorStep1 and
        /// setAutoIncTextStep1, so both helpers run after Step1SetUnitNumber has been called for
        /// the new choice.
        /// </summary>
        private void comboStep1F_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            comboStep1FChange();
            setByRepColorStep1();
            setAutoIncTextStep1();
        }

       
        /// <summary>
        /// Step 2 counterpart of comboStep1FChange, read from comboStep2F and written through
        /// colorStimChStep2 and Step2SetUnitNumber. It uses the same rules: exact "S1" selects
        /// index 0, and anything else selects index 1.
        /// </summary>
        private void comboStep2FChange()
        {
            string spro = "S1";

            if (comboStep2F.Text.Equals(spro))
            {
                colorStimChStep2(Step2PP.S1Ch);
                Step2SetUnitNumber(Step2PP.S1ChAddNum, 0);
            }
            else
            {
                colorStimChStep2(Step2PP.S2Ch);
                Step2SetUnitNumber(Step2PP.S2ChAddNum, 1);
            }
        }
        /// <summary>
        /// Same call order as the step 1 handler, using the step 2 helpers.
        /// </summary>
        private void comboStep2F_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            comboStep2FChange();
            setByRepColorStep2();
            setAutoIncTextStep2();
        }



        /// <summary>
        /// Returns the x at which the straight line through (x1, y1) and (x2, y2) reaches the given
        /// y, which inverts linear interpolation.
        /// </summary>
        public float calcXValF(float x1, float y1, float x2, float y2, float y)
        {
            float m;

            // The differences are taken in double and the slope is narrowed to float. If x1 equals
            // x2, the division by zero gives an infinity or NaN instead of throwing.
            m = (float)(((double)y2 - y1) / ((double)x2 - x1));
            // Solves y = m*x + b for x, with b = y1 - m*x1. Example: points (0, 0) and (10, 20)
            // give m = 2 and b = 0, so y = 10 returns 5. If y1 equals y2 the slope is 0, and this
            // division yields an infinity or NaN rather than an exception.
            return (float)((y - (y1 - ((double)m * x1))) / m);
        }

        /// <summary>
        /// PO切り替え用変数取得
        /// </summary>
        private int getPOch(int ch)
        {
            // The switch is on ch + 1, so channel index 0 reaches case 1 and returns 16, and index
            // 7 returns 23. Index 8 returns 8 and index 15 returns 15. ch = -1 hits case 0, and
            // any index outside -1 to 15 hits default. Both of these return 24, the value the
            // single-channel routines also store for the channel they do not drive.
            switch (ch + 1)
            {
                case 0: return 24;
                case 1: return 16;
                case 2: return 17;
                case 3: return 18;
                case 4: return 19;

                case 5: return 20;
                case 6: return 21;
                case 7: return 22;
                case 8: return 23;
                // From index 8 the returned values restart at 8, so indices 0 to 7 map to 16 to 23
                // and indices 8 to 15 map to 8 to 15.
                case 9: return 8;

                case 10: return 9;
                case 11: return 10;
                case 12: return 11;
                case 13: return 12;
                case 14: return 13;

                case 15: return 14;
                case 16: return 15;
                default: return 24;
            }
        }

        /// <summary>
        /// PO切り替え
        /// </summary>
        private void poTaskStimChSelect()
        {
            // In the code shown, only setaoTaskMNL calls this wrapper, and it does so after
            // storing ChannelStart1 and ChannelStart2. The step routines only assign those two fields.
            acquisition.POTask();
        }

        //**************************************************************
        //AOタスクは繰り返し有り無しで分ける
        //--------------------------------------------------------------
        //2Tone Step1
        #region
        private void setTaskStep1()
        {
            // Prepares step 1 with both channels driven. It resolves both port lines, chooses base
            // or per-repetition arrays, interleaves them, and configures the output task. It
            // leaves the buffer, and in repeat mode the repeat count, on Step1PP for aoTaskStep1.
            int i, j;
            float[] s1Array, s2Array;   //S1S2の増加配列保存用
            float s1, s2;

            // Both channel indices go through getPOch, so an index outside its table is written as
            // 24.
            int s2ch = getPOch(Step1PP.S2Ch);
            int s1ch = getPOch(Step1PP.S1Ch);
            acquisition.ChannelStart1 = s1ch;
            acquisition.ChannelStart2 = s2ch;

            // From trace 1 onward, each channel may switch to its per-repetition array
            // independently of the other. At trace 0 the base arrays are always used, so the first
            // trace plays the unincremented amplitudes.
            if (timer.getnowtrace() >= 1)
            {
                //1trace以上の繰り返しなら
                if (Step1PP.addIncrementByRepS1 != 0)
                {
                    //ＳＴＩＭじゃない電気刺激の増加配列
                    int index = timer.getLoop() - 1;
                    // getLoop is shifted down by one before use, so a loop value of 1 passes index
                    // 0. The second argument selects the channel: 0 for S1 and 1 for S2.
                    s1Array = getPulseAllUnitsIncrementRep(Step1PP, 0, index);
                }
                else
                {
                    // Without an increment the base array itself is assigned, not a copy. It is
                    // only read from below.
                    s1Array = Step1PP.PulseAmplitudeAry;
                }

                if (Step1PP.addIncrementByRepS2 != 0)
                {
                    int index = timer.getLoop() - 1;
                    s2Array = getPulseAllUnitsIncrementRep(Step1PP, 1, index);
                }
                else
                {
                    s2Array = Step1PP.PulseAmplitudeAryS2;
                }
            }
            else
            {
                s1Array = Step1PP.PulseAmplitudeAry;
                s2Array = Step1PP.PulseAmplitudeAryS2;
            }

            //-----------------------------

            //-- 刺激配列の大きい方で刺激
            if (s1Array.Length >= s2Array.Length)
            {
                //S1増幅回路とS2増幅回路にデータを送る配列作成

                //２倍のサイズ
                int maxCount = s1Array.Length;
                // Here S1 is at least as long as S2, so S1 sets the sample count and S2 is the
                // shorter side. A tie takes this branch.
                int minCount = s2Array.Length;
                int count = maxCount * 2;

                // The buffer is twice the longer channel length. Even slots carry S1, odd slots
                // carry S2, and slots 2k and 2k+1 belong to the same sample k.
                Step1PP.PulseAmplitudeAryS1S2 = new float[count];

                // i advances by two, so each pass fills exactly one S1/S2 pair, and the loop ends
                // after maxCount pairs.
                for (i = 0; i < count; i = i + 2)
                {
                    j = i >> 1; //２で割る

                    // Each amplitude is multiplied by 0.04 and rounded to two decimals. For
                    // example, 125 becomes 5.0 and 37 becomes 1.48.
                    s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                    Step1PP.PulseAmplitudeAryS1S2[i] = s1;

                    // Once j reaches the S2 length, the S2 slot is padded with 0. Example: S1 [25,
                    // 50, 75] and S2 [100, 125] give [1, 4, 2, 5, 3, 0].
                    if (minCount <= j)
                    {
                        Step1PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                    }
                    else
                    {
                        s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                        Step1PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                    }
                }

                // In repeat mode the repeat count is derived from tracetimems and saved on
                // Step1PP. aoTaskStep1 reads that saved value instead of computing it again.
                if (Step1PP.repeatAll != 0)
                {
                    // The quotient is rounded to one decimal and the int cast then truncates.
                    // Example: tracetimems 1000 with 2000 samples per channel gives 1000 / 100 =
                    // 10. A quotient of 7.96 rounds to 8.0 and gives 8, while 7.94 rounds to 7.9
                    // and gives 7.
                    int rep = (int)Math.Round(tracetimems / (maxCount * 0.05f), 1);
                    Step1PP.repeat = rep;
                    // maxCount is the per-channel sample count, half the length of the interleaved
                    // buffer passed with it.
                    acquisition.TaskAORepeatSet(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat);
                }
                else
                {
                    // Single-run mode passes the same per-channel count and buffer, with no repeat
                    // count, and leaves Step1PP.repeat unchanged.
                    acquisition.TaskAOSet(maxCount, Step1PP.PulseAmplitudeAryS1S2);
                }
            }
            else
            {
                //S1増幅回路とS2増幅回路にデータを送る配列作成

                //２倍のサイズ
                int maxCount = s2Array.Length;
                // Mirror case where S2 is strictly longer. The S2 slot is always filled, and the
                // S1 slot is padded with 0 once j passes the S1 length. Example: S1 [25] and S2
                // [100, 125] give [1, 4, 0, 5].
                int minCount = s1Array.Length;
                int count = maxCount * 2;

                Step1PP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {
                    j = i >> 1; //２で割る

                    if (minCount <= j)
                    {
                        Step1PP.PulseAmplitudeAryS1S2[i] = 0;
                    }
                    else
                    {
                        s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                        Step1PP.PulseAmplitudeAryS1S2[i] = s1;
                    }

                    s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                    Step1PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                }

                if (Step1PP.repeatAll != 0)
                {
                    // Same repeat-count rule as the S1-led branch, with maxCount now the S2
                    // length.
                    int rep = (int)Math.Round(tracetimems / (maxCount * 0.05f), 1);
                    Step1PP.repeat = rep;
                    acquisition.TaskAORepeatSet(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat);
                }
                else
                {
                    acquisition.TaskAOSet(maxCount, Step1PP.PulseAmplitudeAryS1S2);
                }
            }
        }

        /// <summary>
        /// Runs step 1 output after setTaskStep1. In repeat mode it redoes the channel and array
        /// selection from the current trace and loop values, rebuilds PulseAmplitudeAryS1S2, and
        /// starts AORepeatTask. Otherwise it waits for the single buffer built earlier to play out
        /// and then calls teisiOnlyAO.
        /// </summary>
        private void aoTaskStep1()
        {
            if (Step1PP.repeatAll != 0)
            {

                int s2ch = getPOch(Step1PP.S2Ch);
                int s1ch = getPOch(Step1PP.S1Ch);
                acquisition.ChannelStart1 = s1ch;
                acquisition.ChannelStart2 = s2ch;

                float[] s1Array, s2Array;   //S1S2の増加配列保存用
                float s1, s2;

                // The array choice is made again here rather than reused from setTaskStep1. If the
                // trace or loop counters changed between the two calls, the rebuilt buffer
                // reflects the newer values.
                if (timer.getnowtrace() >= 1)
                {
                    //1trace以上の繰り返しなら
                    if (Step1PP.addIncrementByRepS1 != 0)
                    {
                        //ＳＴＩＭじゃない電気刺激の増加配列
                        int index = timer.getLoop() - 1;
                        s1Array = getPulseAllUnitsIncrementRep(Step1PP, 0, index);
                    }
                    else
                    {
                        s1Array = Step1PP.PulseAmplitudeAry;
                    }

                    if (Step1PP.addIncrementByRepS2 != 0)
                    {
                        int index = timer.getLoop() - 1;
                        s2Array = getPulseAllUnitsIncrementRep(Step1PP, 1, index);
                    }
                    else
                    {
                        s2Array = Step1PP.PulseAmplitudeAryS2;
                    }
                }
                else
                {
                    s1Array = Step1PP.PulseAmplitudeAry;
                    s2Array = Step1PP.PulseAmplitudeAryS2;
                }

                //-----------------------------

                //-- 刺激配列の大きい方で刺激
                if (s1Array.Length >= s2Array.Length)
                {
                    //S1増幅回路とS2増幅回路にデータを送る配列作成

                    //２倍のサイズ
                    int maxCount = s1Array.Length;
                    // The interleave below repeats setTaskStep1 slot for slot: S1 in even slots,
                    // S2 in odd slots, and the shorter side padded with 0.
                    int minCount = s2Array.Length;
                    int count = maxCount * 2;

                    Step1PP.PulseAmplitudeAryS1S2 = new float[count];

                    for (int i = 0; i < count; i = i + 2)
                    {
                        int j = i >> 1; //２で割る

                        s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                        Step1PP.PulseAmplitudeAryS1S2[i] = s1;

                        if (minCount <= j)
                        {
                            Step1PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                        }
                        else
                        {
                            s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                            Step1PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                        }
                    }

                    // Step1PP.repeat is not recomputed here. It keeps the value stored by the last
                    // repeat-mode setTaskStep1, even if the sample count has changed since then.
                    acquisition.AORepeatTask(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat); 
                }
                else
                {
                    //S1増幅回路とS2増幅回路にデータを送る配列作成

                    //２倍のサイズ
                    int maxCount = s2Array.Length;
                    int minCount = s1Array.Length;
                    int count = maxCount * 2;

                    Step1PP.PulseAmplitudeAryS1S2 = new float[count];

                    for (int i = 0; i < count; i = i + 2)
                    {
                        int j = i >> 1; //２で割る

                        if (minCount <= j)
                        {
                            Step1PP.PulseAmplitudeAryS1S2[i] = 0;
                        }
                        else
                        {
                            s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                            Step1PP.PulseAmplitudeAryS1S2[i] = s1;
                        }

                        s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                        Step1PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                    }

                    // Same repeat start for the S2-led buffer, again with the stored repeat count
                    // and the S2 length as the per-channel count.
                    acquisition.AORepeatTask(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat); 
                }
            } 
            else
            {
                // This path reads the buffer built by setTaskStep1, so that method must have run
                // first. Length / 2 is integer division giving the per-channel count, which is
                // multiplied by 0.05 and truncated to whole milliseconds. For example, 2000
                // samples per channel sleep 100 ms, while fewer than 20 samples sleep 0 ms.
                System.Threading.Thread.Sleep((int)((Step1PP.PulseAmplitudeAryS1S2.Length / 2) * 0.05f));
                // teisiOnlyAO runs only after the sleep returns, so the whole single-run buffer
                // has had its computed time to play before the call.
                acquisition.teisiOnlyAO();
            }
        }
        #endregion



        //--2Tone Step1  STIM単独--      ---------
        #region
        private void setTaskStep1S1()
        {
            // Step 1 with only S1 driven. ChannelStart2 is fixed at 24, every odd slot of the buffer is 0,
            // and S2 arrays and increments are never read.
            int i, j = 0;
            float[] s1Array;
            float s1;

            int s1ch = getPOch(Step1PP.S1Ch);
            acquisition.ChannelStart1 = s1ch;
            acquisition.ChannelStart2 = 24;

            if (timer.getnowtrace() >= 1)
            {

                if (Step1PP.addIncrementByRepS1 != 0)
                {
                    int index = timer.getLoop() - 1;
                    s1Array = getPulseAllUnitsIncrementRep(Step1PP, 0, index);
                }
                else
                {
                    s1Array = Step1PP.PulseAmplitudeAry;
                }
            }
            else
            {
                s1Array = Step1PP.PulseAmplitudeAry;
            }

            //S1増幅回路とS2増幅回路にデータを送る配列作成
            int maxCount = s1Array.Length;
            int count = maxCount * 2;

            Step1PP.PulseAmplitudeAryS1S2 = new float[count];

            for (i = 0; i < count; i = i + 2)
            {
                // j walks the S1 array one sample per pair and always equals i / 2. Example: S1
                // [25, 50] becomes [1, 0, 2, 0].
                s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                Step1PP.PulseAmplitudeAryS1S2[i] = s1;
                j++;

                Step1PP.PulseAmplitudeAryS1S2[i + 1] = 0;
            }

            if(Step1PP.repeatAll != 0)
            {
                // Same repeat-count rule as setTaskStep1, with the S1 length as the per-channel
                // count.
                int rep = (int)Math.Round(tracetimems / (maxCount*0.05f), 1);
                Step1PP.repeat = rep;
                acquisition.TaskAORepeatSet(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat);
            }
            else
            {
                acquisition.TaskAOSet(maxCount, Step1PP.PulseAmplitudeAryS1S2);
            }
        }

        /// <summary>
        /// Runs the S1-only step 1 output. The repeat path repeats the selection and interleave of
        /// setTaskStep1S1 with the current counters. The single path waits for the stored buffer
        /// and then calls teisiOnlyAO.
        /// </summary>
        private void aoTaskStep1S1()
        {
            if (Step1PP.repeatAll != 0)
            {
                int s1ch = getPOch(Step1PP.S1Ch);
                acquisition.ChannelStart1 = s1ch;
                acquisition.ChannelStart2 = 24;

                int i, j = 0;
                float[] s1Array;
                float s1;

                if (timer.getnowtrace() >= 1)
                {

                    if (Step1PP.addIncrementByRepS1 != 0)
                    {
                        int index = timer.getLoop() - 1;
                        s1Array = getPulseAllUnitsIncrementRep(Step1PP, 0, index);
                    }
                    else
                    {
                        s1Array = Step1PP.PulseAmplitudeAry;
                    }
                }
                else
                {
                    s1Array = Step1PP.PulseAmplitudeAry;
                }

                //S1増幅回路とS2増幅回路にデータを送る配列作成
                int maxCount = s1Array.Length;
                int count = maxCount * 2;

                Step1PP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {
                    s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                    Step1PP.PulseAmplitudeAryS1S2[i] = s1;
                    j++;

                    Step1PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                }
                // Starts the repeated output with the repeat count stored by setTaskStep1S1.
                acquisition.AORepeatTask(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat);

            }
            else
            {
                // Same wait rule as aoTaskStep1: the per-channel count times 0.05, truncated to
                // milliseconds, then teisiOnlyAO.
                System.Threading.Thread.Sleep((int)((Step1PP.PulseAmplitudeAryS1S2.Length / 2)*0.05f));
                acquisition.teisiOnlyAO();
            }
        }
        #endregion


        //---2Tone Step1 PROBE単独---- ---------------
        #region
        private void setTaskStep1S2()
        {
            // Step 1 with only S2 driven. ChannelStart1 is 24, S2 samples go to the odd slots, and every
            // even slot is 0. Example: S2 [100, 125] gives [0, 4, 0, 5].
            int i, j = 0;
            float[] s2Array;
            float s2;

            int s2ch = getPOch(Step1PP.S2Ch);
            acquisition.ChannelStart1 = 24;
            acquisition.ChannelStart2 = s2ch;

            if (timer.getnowtrace() >= 1)
            {
                if (Step1PP.addIncrementByRepS2 != 0)
                {
                    int index = timer.getLoop() - 1;
                    s2Array = getPulseAllUnitsIncrementRep(Step1PP, 1, index);
                }
                else
                {
                    s2Array = Step1PP.PulseAmplitudeAryS2;
                }
            }
            else
            {
                s2Array = Step1PP.PulseAmplitudeAryS2;
            }

            //S1増幅回路とS2増幅回路にデータを送る配列作成
            int maxCount = s2Array.Length;
            int count = maxCount * 2;

            Step1PP.PulseAmplitudeAryS1S2 = new float[count];

            for (i = 0; i < count; i = i + 2)
            {
                // The odd slot is written before the even slot is zeroed. Both slots of the pair
                // are set in every pass, so the order inside the loop does not affect the result.
                s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                Step1PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                j++;

                Step1PP.PulseAmplitudeAryS1S2[i] = 0;
            }

            if (Step1PP.repeatAll != 0)
            {
                // Same repeat-count rule, using the S2 length.
                int rep = (int)Math.Round(tracetimems / (maxCount * 0.05f), 1);
                Step1PP.repeat = rep;

                acquisition.TaskAORepeatSet(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat);
            }
            else
            {
                acquisition.TaskAOSet(maxCount, Step1PP.PulseAmplitudeAryS1S2);
            }
        }

        /// <summary>
        /// Runs the S2-only step 1 output, mirroring aoTaskStep1S1 with the channel roles swapped.
        /// The stored Step1PP.repeat drives the repeated task.
        /// </summary>
        private void aoTaskStep1S2()
        {
            if (Step1PP.repeatAll != 0)
            {
                int s2ch = getPOch(Step1PP.S2Ch);
                acquisition.ChannelStart1 = 24;
                acquisition.ChannelStart2 = s2ch;

                int i, j = 0;
                float[] s2Array;
                float s2;

                if (timer.getnowtrace() >= 1)
                {
                    if (Step1PP.addIncrementByRepS2 != 0)
                    {
                        int index = timer.getLoop() - 1;
                        s2Array = getPulseAllUnitsIncrementRep(Step1PP, 1, index);
                    }
                    else
                    {
                        s2Array = Step1PP.PulseAmplitudeAryS2;
                    }
                }
                else
                {
                    s2Array = Step1PP.PulseAmplitudeAryS2;
                }


                //S1増幅回路とS2増幅回路にデータを送る配列作成
                int maxCount = s2Array.Length;
                int count = maxCount * 2;

                Step1PP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {
                    s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                    Step1PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                    j++;

                    Step1PP.PulseAmplitudeAryS1S2[i] = 0;
                }

                acquisition.AORepeatTask(maxCount, Step1PP.PulseAmplitudeAryS1S2, Step1PP.repeat);
            }
            else
            {
                // Single-run wait and teisiOnlyAO, using the buffer left by setTaskStep1S2.
                System.Threading.Thread.Sleep((int)((Step1PP.PulseAmplitudeAryS1S2.Length / 2)*0.05f));
                acquisition.teisiOnlyAO();
            }
        }
        #endregion
        //End 2Tone Step1
     
        //***************************************************************************
        //->Step2
        #region
        private void setTaskStep2()
        {
            // Step 2 counterpart of setTaskStep1. It applies the same selection, scaling,
            // interleave and repeat-count rules, but reads and writes Step2PP, so the two steps
            // keep separate buffers and repeat counts.
            int i, j;
            float[] s1Array, s2Array;   //S1S2の増加配列保存用
            float s1, s2;

            int s2ch = getPOch(Step2PP.S2Ch);
            int s1ch = getPOch(Step2PP.S1Ch);
            acquisition.ChannelStart1 = s1ch;
            acquisition.ChannelStart2 = s2ch;

            // The trace and loop counters are shared with step 1, and only the Step2PP increment
            // flags decide whether a channel switches to its per-repetition array.
            if (timer.getnowtrace() >= 1)
            {
                //1trace以上の繰り返しなら
                if (Step2PP.addIncrementByRepS1 != 0)
                {
                    //ＳＴＩＭじゃない電気刺激の増加配列
                    int index = timer.getLoop() - 1;
                    s1Array = getPulseAllUnitsIncrementRep(Step2PP, 0, index);
                }
                else
                {
                    s1Array = Step2PP.PulseAmplitudeAry;
                }

                if (Step2PP.addIncrementByRepS2 != 0)
                {
                    int index = timer.getLoop() - 1;
                    s2Array = getPulseAllUnitsIncrementRep(Step2PP, 1, index);
                }
                else
                {
                    s2Array = Step2PP.PulseAmplitudeAryS2;
                }
            }
            else
            {
                s1Array = Step2PP.PulseAmplitudeAry;
                s2Array = Step2PP.PulseAmplitudeAryS2;
            }

            //-----------------------------

            //-- 刺激配列の大きい方で刺激
            if (s1Array.Length >= s2Array.Length)
            {
                //S1増幅回路とS2増幅回路にデータを送る配列作成

                //２倍のサイズ
                int maxCount = s1Array.Length;
                int minCount = s2Array.Length;
                int count = maxCount * 2;

                // Sized from the longer S1 array. Odd slots are padded with 0 once S2 runs out.
                Step2PP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {
                    j = i >> 1; //２で割る

                    s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                    Step2PP.PulseAmplitudeAryS1S2[i] = s1;

                    if (minCount <= j)
                    {
                        Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                    }
                    else
                    {
                        s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                        Step2PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                    }
                }

                if (Step2PP.repeatAll != 0)
                {
                    // Stores the repeat count on Step2PP for aoTaskStep2. Example: tracetimems 500
                    // with 1000 samples per channel gives 500 / 50 = 10.
                    int rep = (int)Math.Round(tracetimems / (maxCount*0.05f), 1);
                    Step2PP.repeat = rep;
                    acquisition.TaskAORepeatSet(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
                }
                else
                {
                    acquisition.TaskAOSet(maxCount, Step2PP.PulseAmplitudeAryS1S2);
                }
            }
            else
            {
                //S1増幅回路とS2増幅回路にデータを送る配列作成

                //２倍のサイズ
                int maxCount = s2Array.Length;
                int minCount = s1Array.Length;
                int count = maxCount * 2;

                // S2-led buffer. Even slots are padded with 0 after the last S1 sample.
                Step2PP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {
                    j = i >> 1; //２で割る

                    if (minCount <= j)
                    {
                        Step2PP.PulseAmplitudeAryS1S2[i] = 0;
                    }
                    else
                    {
                        s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                        Step2PP.PulseAmplitudeAryS1S2[i] = s1;
                    }

                    s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                    Step2PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                }

                if (Step2PP.repeatAll != 0)
                {
                    int rep = (int)Math.Round(tracetimems / (maxCount * 0.05f), 1);
                    Step2PP.repeat = rep;
                    acquisition.TaskAORepeatSet(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
                }
                else
                {
                    acquisition.TaskAOSet(maxCount, Step2PP.PulseAmplitudeAryS1S2);
                }
            }
        }

        /// <summary>
        /// Runs step 2 output after setTaskStep2. In repeat mode it rebuilds the buffer from the
        /// current counters and starts AORepeatTask with Step2PP.repeat. Otherwise it waits for the
        /// buffer's time and calls teisiOnlyAO.
        /// </summary>
        private void aoTaskStep2()
        {
            if (Step2PP.repeatAll != 0)
            {

                int s2ch = getPOch(Step2PP.S2Ch);
                int s1ch = getPOch(Step2PP.S1Ch);
                acquisition.ChannelStart1 = s1ch;
                acquisition.ChannelStart2 = s2ch;

                float[] s1Array, s2Array;   //S1S2の増加配列保存用
                float s1, s2;

                if (timer.getnowtrace() >= 1)
                {
                    //1trace以上の繰り返しなら
                    if (Step2PP.addIncrementByRepS1 != 0)
                    {
                        //ＳＴＩＭじゃない電気刺激の増加配列
                        int index = timer.getLoop() - 1;
                        s1Array = getPulseAllUnitsIncrementRep(Step2PP, 0, index);
                    }
                    else
                    {
                        s1Array = Step2PP.PulseAmplitudeAry;
                    }

                    if (Step2PP.addIncrementByRepS2 != 0)
                    {
                        int index = timer.getLoop() - 1;
                        s2Array = getPulseAllUnitsIncrementRep(Step2PP, 1, index);
                    }
                    else
                    {
                        s2Array = Step2PP.PulseAmplitudeAryS2;
                    }
                }
                else
                {
                    s1Array = Step2PP.PulseAmplitudeAry;
                    s2Array = Step2PP.PulseAmplitudeAryS2;
                }

                //-----------------------------

                //-- 刺激配列の大きい方で刺激
                if (s1Array.Length >= s2Array.Length)
                {
                    //S1増幅回路とS2増幅回路にデータを送る配列作成

                    //２倍のサイズ
                    int maxCount = s1Array.Length;
                    int minCount = s2Array.Length;
                    int count = maxCount*2;

                    Step2PP.PulseAmplitudeAryS1S2 = new float[count];

                    for (int i = 0; i < count; i = i + 2)
                    {
                        int j = i >> 1; //２で割る

                        s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                        Step2PP.PulseAmplitudeAryS1S2[i] = s1;

                        if (minCount <= j)
                        {
                            Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                        }
                        else
                        {
                            s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                            Step2PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                        }
                    }

                    // Step2PP.repeat comes from the last repeat-mode setTaskStep2 and is not
                    // recomputed.
                    acquisition.AORepeatTask(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat); 
                }
                else
                {
                    //S1増幅回路とS2増幅回路にデータを送る配列作成

                    //２倍のサイズ
                    int maxCount = s2Array.Length;
                    int minCount = s1Array.Length;
                    int count = maxCount*2;

                    Step2PP.PulseAmplitudeAryS1S2 = new float[count];

                    for (int i = 0; i < count; i = i + 2)
                    {
                        int j = i >> 1; //２で割る

                        if (minCount <= j)
                        {
                            Step2PP.PulseAmplitudeAryS1S2[i] = 0;
                        }
                        else
                        {
                            s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                            Step2PP.PulseAmplitudeAryS1S2[i] = s1;
                        }

                        s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                        Step2PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                    }

                    acquisition.AORepeatTask(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat); 
                }
            } 
            else
            {
               // Single-run wait: per-channel count times 0.05, truncated to milliseconds, then
               // teisiOnlyAO.
               System.Threading.Thread.Sleep((int)((Step2PP.PulseAmplitudeAryS1S2.Length / 2)*0.05f));
               acquisition.teisiOnlyAO();
            }

        }
        #endregion

       /// <summary>
       /// S1-only output for step 2. ChannelStart2 is 24 and the odd slots are 0, following setTaskStep1S1
       /// with Step2PP.
       /// </summary>
       private void setTaskStep2S1()
        {
            int i, j = 0;
            float[] s1Array;
            float s1;

            int s1ch = getPOch(Step2PP.S1Ch);
            acquisition.ChannelStart1 = s1ch;
            acquisition.ChannelStart2 = 24;

            if (timer.getnowtrace() >= 1)
            {

                if (Step2PP.addIncrementByRepS1 != 0)
                {
                    int index = timer.getLoop() - 1;
                    s1Array = getPulseAllUnitsIncrementRep(Step2PP, 0, index);
                }
                else
                {
                    s1Array = Step2PP.PulseAmplitudeAry;
                }
            }
            else
            {
                s1Array = Step2PP.PulseAmplitudeAry;
            }


            //S1増幅回路とS2増幅回路にデータを送る配列作成
            int maxCount = s1Array.Length;
            int count = maxCount * 2;

            Step2PP.PulseAmplitudeAryS1S2 = new float[count];

            for (i = 0; i < count; i = i + 2)
            {
                // One S1 sample per pair, scaled by 0.04 and rounded to two decimals. For example,
                // 50 becomes 2.
                s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                Step2PP.PulseAmplitudeAryS1S2[i] = s1;
                j++;

                Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;
            }

            if (Step2PP.repeatAll != 0)
            {
                // Repeat count from tracetimems and the S1 length, stored on Step2PP.
                int rep = (int)Math.Round(tracetimems / (maxCount * 0.05f), 1);
                Step2PP.repeat = rep;
                acquisition.TaskAORepeatSet(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
            }
            else
            {
                acquisition.TaskAOSet(maxCount, Step2PP.PulseAmplitudeAryS1S2);
            }
        }

        /// <summary>
        /// Runs the S1-only step 2 output. The repeat path rebuilds the buffer and uses the stored
        /// Step2PP.repeat; the single path waits and then calls teisiOnlyAO.
        /// </summary>
        private void aoTaskStep2S1()
        {
            if (Step2PP.repeatAll != 0)
            {
                int s1ch = getPOch(Step2PP.S1Ch);
                acquisition.ChannelStart1 = s1ch;
                acquisition.ChannelStart2 = 24;

                int i, j = 0;
                float[] s1Array;
                float s1;

                if (timer.getnowtrace() >= 1)
                {

                    if (Step2PP.addIncrementByRepS1 != 0)
                    {
                        int index = timer.getLoop() - 1;
                        s1Array = getPulseAllUnitsIncrementRep(Step2PP, 0, index);
                    }
                    else
                    {
                        s1Array = Step2PP.PulseAmplitudeAry;
                    }
                }
                else
                {
                    s1Array = Step2PP.PulseAmplitudeAry;
                }


                //S1増幅回路とS2増幅回路にデータを送る配列作成
                int maxCount = s1Array.Length;
                int count = maxCount * 2;

                Step2PP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {
                    s1 = (float)Math.Round(s1Array[j] * 0.04, 2);
                    Step2PP.PulseAmplitudeAryS1S2[i] = s1;
                    j++;

                    Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                }
                acquisition.AORepeatTask(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);

            }
            else
            {
                // Reads the buffer built by setTaskStep2S1, so that method must run first.
                System.Threading.Thread.Sleep((int)((Step2PP.PulseAmplitudeAryS1S2.Length / 2) *0.05f));
                acquisition.teisiOnlyAO();
            }
        }

        /// <summary>
        /// S2-only output for step 2. ChannelStart1 is 24, S2 goes to the odd slots, and the even slots are
        /// 0.
        /// </summary>
        private void setTaskStep2S2()
        {
            int i, j = 0;
            float[] s2Array;
            float s2;

            int s2ch = getPOch(Step2PP.S2Ch);
            acquisition.ChannelStart1 = 24;
            acquisition.ChannelStart2 = s2ch;

            if (timer.getnowtrace() >= 1)
            {
                if (Step2PP.addIncrementByRepS2 != 0)
                {
                    int index = timer.getLoop() - 1;
                    s2Array = getPulseAllUnitsIncrementRep(Step2PP, 1, index);
                }
                else
                {
                    s2Array = Step2PP.PulseAmplitudeAryS2;
                }
            }
            else
            {
                s2Array = Step2PP.PulseAmplitudeAryS2;
            }

            //S1増幅回路とS2増幅回路にデータを送る配列作成
            int maxCount = s2Array.Length;
            int count = maxCount * 2;

            Step2PP.PulseAmplitudeAryS1S2 = new float[count];

            for (i = 0; i < count; i = i + 2)
            {
                s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                Step2PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                j++;

                Step2PP.PulseAmplitudeAryS1S2[i] = 0;
            }

            if (Step2PP.repeatAll != 0)
            {
                // Repeat count from tracetimems and the S2 length.
                int rep = (int)Math.Round(tracetimems / (maxCount * 0.05f), 1);
                Step2PP.repeat = rep;


                acquisition.TaskAORepeatSet(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
            }
            else
            {
                acquisition.TaskAOSet(maxCount, Step2PP.PulseAmplitudeAryS1S2);
            }
        }

        /// <summary>
        /// Runs the S2-only step 2 output, the mirror of aoTaskStep2S1 with the channel roles
        /// swapped.
        /// </summary>
        private void aoTaskStep2S2()
        {
            if (Step2PP.repeatAll != 0)
            {
                int s2ch = getPOch(Step2PP.S2Ch);
                acquisition.ChannelStart1 = 24;
                acquisition.ChannelStart2 = s2ch;

                int i, j = 0;
                float[] s2Array;
                float s2;

                if (timer.getnowtrace() >= 1)
                {
                    if (Step2PP.addIncrementByRepS2 != 0)
                    {
                        int index = timer.getLoop() - 1;
                        s2Array = getPulseAllUnitsIncrementRep(Step2PP, 1, index);
                    }
                    else
                    {
                        s2Array = Step2PP.PulseAmplitudeAryS2;
                    }
                }
                else
                {
                    s2Array = Step2PP.PulseAmplitudeAryS2;
                }


                //S1増幅回路とS2増幅回路にデータを送る配列作成
                int maxCount = s2Array.Length;
                int count = maxCount * 2;

                Step2PP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {
                    s2 = (float)Math.Round(s2Array[j] * 0.04, 2);
                    Step2PP.PulseAmplitudeAryS1S2[i + 1] = s2;
                    j++;

                    Step2PP.PulseAmplitudeAryS1S2[i] = 0;
                }

                // Repeated start with the count stored by setTaskStep2S2.
                acquisition.AORepeatTask(maxCount, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
            }
            else
            {
                // Single-run wait and stop, using the buffer from setTaskStep2S2.
                System.Threading.Thread.Sleep((int)((Step2PP.PulseAmplitudeAryS1S2.Length / 2)*0.05f));
                acquisition.teisiOnlyAO();
            }
        }
        //End Step2
        //-> Mannual Stim Step
        #region
        private void setaoTaskMNL()
        {
            // Builds the manual-stimulation buffer from StepMPP. Unlike the step routines, it
            // ignores the trace and loop counters and increment arrays, and always configures a
            // single-run task.
            int i, j;

            int s2ch = getPOch(StepMPP.S2Ch);
            int s1ch = getPOch(StepMPP.S1Ch);

            acquisition.ChannelStart1 = s1ch;
            acquisition.ChannelStart2 = s2ch;

            // Called only after ChannelStart1 and ChannelStart2 have been stored for the manual channels.
            poTaskStimChSelect();
            //PulseAmplitudeAryのデータ増幅器S1S2出力用に修正
            //S1増幅回路とS2増幅回路にデータを送る配列作成

            int maxCount = StepMPP.PulseAmplitudeAryS2.Length;
            // Here maxCount holds the S2 length and minCount the S1 length, whichever is longer.
            // The test below therefore compares S1 against S2, and a tie goes to the S1-led
            // branch.
            int minCount = StepMPP.PulseAmplitudeAry.Length;
            //２倍のサイズ
            #region reset
            if (minCount >= maxCount)
            {
                // S1 is at least as long, so the buffer is sized from S1. S2 slots are padded with
                // 0 once j reaches the S2 length.
                int count = minCount * 2;

                StepMPP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {

                    j = i >> 1; //２で割る
                    // Same 0.04 scale with two-decimal rounding as the step routines.
                    float s1 = (float)Math.Round(StepMPP.PulseAmplitudeAry[j] * 0.04, 2);
                    StepMPP.PulseAmplitudeAryS1S2[i] = s1;

                    if (maxCount <= j)
                    {
                        StepMPP.PulseAmplitudeAryS1S2[i + 1] = 0;
                    }
                    else
                    {
                        float s2 = (float)Math.Round(StepMPP.PulseAmplitudeAryS2[j] * 0.04, 2);
                        StepMPP.PulseAmplitudeAryS1S2[i + 1] = s2;
                    }
                }
            }
            else
            {
                // S2 is longer, so the buffer is sized from S2. S1 slots are padded with 0 once j
                // reaches the S1 length.
                int count = maxCount * 2;

                StepMPP.PulseAmplitudeAryS1S2 = new float[count];

                for (i = 0; i < count; i = i + 2)
                {

                    j = i >> 1; //２で割る

                    if (minCount <= j)
                    {
                        StepMPP.PulseAmplitudeAryS1S2[i] = 0;
                    }
                    else
                    {
                        float s1 = (float)Math.Round(StepMPP.PulseAmplitudeAry[j] * 0.04, 2);
                        StepMPP.PulseAmplitudeAryS1S2[i] = s1;
                    }

                    float s2 = (float)Math.Round(StepMPP.PulseAmplitudeAryS2[j] * 0.04, 2);
                    StepMPP.PulseAmplitudeAryS1S2[i + 1] = s2;
                }

            }
            #endregion

            // Math.Max passes the longer per-channel length, matching the branch that sized the
            // buffer. Example: S1 length 3 and S2 length 5 pass 5 with a 10-slot buffer.
            acquisition.TaskAOSet(Math.Max(minCount, maxCount), StepMPP.PulseAmplitudeAryS1S2);
        }

        /// <summary>
        /// Waits for the manual buffer from setaoTaskMNL to play out, using the per-channel count
        /// times 0.05 in milliseconds, then calls teisiOnlyAO.
        /// </summary>
        private void aoTaskMNL()
        {
            //刺激開始まで待機
            System.Threading.Thread.Sleep((int)((StepMPP.PulseAmplitudeAryS1S2.Length / 2) * 0.05f));
            acquisition.teisiOnlyAO();

            // stimStop is set only after teisiOnlyAO returns, so it changes last in this sequence.
            stimStop = (byte)1;
        }
        #endregion
    }
}
