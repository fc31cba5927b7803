/*
 * Builds the interleaved two-channel analog output buffers for step 1, step 2 and the manual step,
 * and handles the form's chart, replay, file and mode controls. Each buffer holds an S1 sample at
 * every even index and an S2 sample at the next odd index, each amplitude multiplied by 0.04 and
 * rounded to two decimals; a side with no data is written as zeros and its channel start is set to
 * 24. The setTask and setaoTask methods build a buffer and pass it to acquisition.TaskAOSet or
 * TaskAORepeatSet. The matching aoTask methods either rebuild it and call AORepeatTask, or wait
 * for its length to play out and call teisiOnlyAO. From the second trace on,
 * getPulseAllUnitsIncrementRep may replace the stored amplitude arrays, and most of the display
 * handlers redraw only when Tatiagari is 0.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Rebuilds the S2-only buffer for step 1 and starts a repeating output when repeatAll is
        /// set. Otherwise it waits for the buffer built earlier to play out and then calls
        /// teisiOnlyAO. The repeat count is read from Step1PP.repeat as it stands.
        /// </summary>
        private void aoTaskStep1S2()
        {
            PulseParameters Step = Step1PP;
            
            if (Step.repeatAll != 0)
            {

                // The S1 channel start is set to 24 while S2 uses the channel that getPOch maps,
                // matching the zeros written to the even (S1) slots below.
                int S2chNum = getPOch(Step.S2Ch);
                acquisition.ChannelStart1 = 24;
                acquisition.ChannelStart2 = S2chNum;

                float[] PulseAmplitudeAry;
                // On the first trace (getnowtrace below 1) the stored S2 array is used unchanged.
                // Later traces call getPulseAllUnitsIncrementRep with side 1 and getLoop() minus
                // one, but only when addIncrementByRepS2 is set.
                if (timer.getnowtrace() >= 1)
                {
                    if (Step.addIncrementByRepS2 != 0)
                    {
                        PulseAmplitudeAry = getPulseAllUnitsIncrementRep(Step1PP, 1, timer.getLoop() - 1);
                    }
                    else
                    {
                        PulseAmplitudeAry = Step.PulseAmplitudeAryS2;
                    }
                    
                }
                else
                {
                    PulseAmplitudeAry = Step1PP.PulseAmplitudeAryS2;
                }

                // Each amplitude becomes one sample pair, so the buffer is twice the amplitude
                // count; an empty amplitude array yields an empty buffer and a point count of 0.
                int PulseStimPointMax = PulseAmplitudeAry.Length;
                int Stimlength = PulseStimPointMax * 2;
                // The buffer is stored on Step1PP so that the wait branch of a later call can size
                // its sleep from it.
                Step1PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                // i advances by two per pass (once in the header, once at the end), so it is
                // always even and i + 1 stays inside the even-length buffer; i >> 1 maps the pair
                // back to its amplitude index.
                for (int i = 0; i < Stimlength; i++)
                {
                    Step1PP.PulseAmplitudeAryS1S2[i] = 0;
                    // Example: an amplitude of 37 gives 37 * 0.04 = 1.48, and 12.5 gives 0.5 after
                    // rounding to two decimals.
                    float p = (float)(Math.Round((double)(PulseAmplitudeAry[i >> 1] * 0.04), 2));
                    Step1PP.PulseAmplitudeAryS1S2[i + 1] = p;
                    i++;
                }

                PulseParameters pp = Step1PP;
                // AORepeatTask receives the pair count, not the buffer length.
                acquisition.AORepeatTask(PulseStimPointMax, pp.PulseAmplitudeAryS1S2, pp.repeat);
            }
            else
            {
                // Length / 2 is integer division giving the pair count, and each pair counts as
                // 0.05 ms, so 2000 pairs sleep 100 ms. The int cast truncates, so fewer than 20
                // pairs sleep 0 ms.
                System.Threading.Thread.Sleep((int)((double)(Step.PulseAmplitudeAryS1S2.Length / 2) * 0.05f));
                acquisition.teisiOnlyAO();
            }
        }

        /// <summary>
        /// Builds the two-sided step 2 buffer and configures the output task once. The repeat count
        /// it stores in Step2PP.repeat is the one aoTaskStep2 later passes to AORepeatTask.
        /// </summary>
        private void setTaskStep2()
        {

            int S2chNum = getPOch(Step2PP.S2Ch);
            int chNum = getPOch(Step2PP.S1Ch);
            acquisition.ChannelStart1 = chNum;
            acquisition.ChannelStart2 = S2chNum;

            float[] PulseAmplitudeAry;
            float[] PulseAmplitudeAryS2;

            // This is the same selection rule as step 1, applied to each side separately: side 0
            // with addIncrementByRepS1 for S1 and side 1 with addIncrementByRepS2 for S2, and only
            // from the second trace on.
            if (timer.getnowtrace() >= 1)
            {
                if (Step2PP.addIncrementByRepS1 != 0)
                {
                    PulseAmplitudeAry = getPulseAllUnitsIncrementRep(Step2PP, 0, timer.getLoop() - 1);
                }
                else
                {
                    PulseAmplitudeAry = Step2PP.PulseAmplitudeAry;
                }

                if (Step2PP.addIncrementByRepS2 != 0)
                {
                    PulseAmplitudeAryS2 = getPulseAllUnitsIncrementRep(Step2PP, 1, timer.getLoop() - 1);
                }
                else
                {
                    PulseAmplitudeAryS2 = Step2PP.PulseAmplitudeAryS2;
                }

            }
            else
            {
                PulseAmplitudeAry = Step2PP.PulseAmplitudeAry;
                PulseAmplitudeAryS2 = Step2PP.PulseAmplitudeAryS2;
            }

            // Both arrays are chosen before their lengths are compared, so an incremented array of
            // a different length can change which side gets padded.
            int s2len = PulseAmplitudeAryS2.Length;
            int s1len = PulseAmplitudeAry.Length;

            int NormalStimPointMax;
            int lessStimPointMax;

            // The longer array sets the pair count and the shorter side is padded with zeros. For
            // s1len 5 and s2len 3 the buffer has 10 entries, and pairs 3 and 4 carry S2 = 0; equal
            // lengths take this branch with no padding.
            if (s1len >= s2len)
            {
                //Normal
                NormalStimPointMax = s1len;
                lessStimPointMax = s2len;

                int Stimlength = NormalStimPointMax * 2;
                Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                for (int i = 0; i < Stimlength; i++)
                {
                    uint nowtrace = (uint)(i >> 1);

                    float p = (float)(Math.Round((double)(PulseAmplitudeAry[nowtrace] * 0.04), 2));
                    Step2PP.PulseAmplitudeAryS1S2[i] = p;

                    // nowtrace here is the pair index, not a trace number; once it reaches the
                    // shorter length there is no S2 amplitude left to read.
                    if (lessStimPointMax <= nowtrace)
                    {
                        Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                    }
                    else
                    {
                        float p2 = (float)(Math.Round((double)(PulseAmplitudeAryS2[nowtrace] * 0.04), 2));
                        Step2PP.PulseAmplitudeAryS1S2[i + 1] = p2;
                    }

                    i++;
                }
            }
            else
            {
                // Mirrors the branch above with S2 as the longer side, so it is the S1 slot that
                // gets zero-padded.
                NormalStimPointMax = s2len;
                lessStimPointMax = s1len;

                int Stimlength = NormalStimPointMax * 2;
                Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                for (int i = 0; i < Stimlength; i++)
                {
                    uint nowtrace = (uint)(i >> 1);
                    if (lessStimPointMax <= nowtrace)
                    {
                        Step2PP.PulseAmplitudeAryS1S2[i] = 0;
                    }
                    else
                    {
                        float p = (float)(Math.Round((double)(PulseAmplitudeAry[nowtrace] * 0.04), 2));
                        Step2PP.PulseAmplitudeAryS1S2[i] = p;
                    }

                    float p2 = (float)(Math.Round((double)(PulseAmplitudeAryS2[nowtrace] * 0.04), 2));
                    Step2PP.PulseAmplitudeAryS1S2[i + 1] = p2;

                    i++;
                }
            }

            if (Step2PP.repeatAll != 0)
            {
                // The repeat count fills tracetimems with whole buffers at 0.05 per point, rounded
                // half away from zero. tracetimems 1000 with 400 points gives 1000 / 20 = 50
                // repeats, and 1000 with 300 points gives 66.67, which rounds to 67.
                int loopnum = (int)Math.Round(tracetimems / ((double)NormalStimPointMax * 0.05f), MidpointRounding.AwayFromZero);
                Step2PP.repeat = loopnum;
                acquisition.TaskAORepeatSet(NormalStimPointMax, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
            }
            else
            {
                // Without repeatAll the buffer is set once with no repeat count, and
                // Step2PP.repeat is left as it was.
                acquisition.TaskAOSet(NormalStimPointMax, Step2PP.PulseAmplitudeAryS1S2);
            }
        }

        /// <summary>
        /// Called for each trace of step 2. With repeatAll it rebuilds the buffer the same way as
        /// setTaskStep2, so that the current loop's increments are picked up, and starts a
        /// repeating output. Without it, the method waits for the earlier buffer to play out and
        /// calls teisiOnlyAO.
        /// </summary>
        private void aoTaskStep2()
        {
            PulseParameters Step = Step2PP;
            if (Step.repeatAll != 0)
            {
                int S2chNum = getPOch(Step.S2Ch);
                int chNum = getPOch(Step2PP.S1Ch);
                acquisition.ChannelStart1 = chNum;
                acquisition.ChannelStart2 = S2chNum;

                float[] PulseAmplitudeAry;
                float[] PulseAmplitudeAryS2;

                // Traces after the first may use per-loop incremented amplitudes; the first trace
                // always uses the stored arrays.
                if (timer.getnowtrace() >= 1)
                {
                    //ステップ２追加フラグの判定
                    if (Step2PP.addIncrementByRepS1 != 0)
                    {
                        PulseAmplitudeAry = getPulseAllUnitsIncrementRep(Step2PP, 0, timer.getLoop() - 1);
                    }
                    else
                    {
                        PulseAmplitudeAry = Step.PulseAmplitudeAry;
                    }

                    if (Step2PP.addIncrementByRepS2 != 0)
                    {
                        PulseAmplitudeAryS2 = getPulseAllUnitsIncrementRep(Step2PP, 1, timer.getLoop() - 1);
                    }
                    else
                    {
                        PulseAmplitudeAryS2 = Step.PulseAmplitudeAryS2;
                    }

                }
                else
                {
                    PulseAmplitudeAry = Step2PP.PulseAmplitudeAry;
                    PulseAmplitudeAryS2 = Step2PP.PulseAmplitudeAryS2;
                }


                int s2len = PulseAmplitudeAryS2.Length;
                int s1len = PulseAmplitudeAry.Length;

                int NormalStimPointMax;
                int lessStimPointMax;

                // This layout duplicates setTaskStep2, so the two must be kept in step for the set
                // run and the repeat runs to output the same pattern.
                if (s1len >= s2len)
                {
                    NormalStimPointMax = s1len;
                    lessStimPointMax = s2len;

                    int Stimlength = NormalStimPointMax * 2;
                    Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                    for (int i = 0; i < Stimlength; i++)
                    {
                        uint nowtrace = (uint)(i >> 1);
                        float p = (float)(Math.Round((double)(PulseAmplitudeAry[nowtrace] * 0.04), 2));
                        Step2PP.PulseAmplitudeAryS1S2[i] = p;

                        if (lessStimPointMax <= nowtrace)
                        {
                            Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;
                        }
                        else
                        {
                            float p2 = (float)(Math.Round((double)(PulseAmplitudeAryS2[nowtrace] * 0.04), 2));
                            Step2PP.PulseAmplitudeAryS1S2[i + 1] = p2;
                        }

                        i++;
                    }
                }
                else
                {
                    NormalStimPointMax = s2len;
                    lessStimPointMax = s1len;

                    int Stimlength = NormalStimPointMax * 2;
                    Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                    for (int i = 0; i < Stimlength; i++)
                    {
                        uint nowtrace = (uint)(i >> 1);
                        if (lessStimPointMax <= nowtrace)
                        {
                            Step2PP.PulseAmplitudeAryS1S2[i] = 0;
                        }
                        else
                        {
                            float p = (float)(Math.Round((double)(PulseAmplitudeAry[nowtrace] * 0.04), 2));
                            Step2PP.PulseAmplitudeAryS1S2[i] = p;
                        }

                        float p2 = (float)(Math.Round((double)(PulseAmplitudeAryS2[nowtrace] * 0.04), 2));
                        Step2PP.PulseAmplitudeAryS1S2[i + 1] = p2;
                        i++;
                    }
                }

                PulseParameters pp = Step2PP;
                // Step2PP.repeat is the value last written by setTaskStep2; this method does not
                // recompute it.
                acquisition.AORepeatTask(NormalStimPointMax, pp.PulseAmplitudeAryS1S2, pp.repeat);
            }
            else
            {
                // Uses the same wait as step 1: pair count times 0.05 ms, truncated to whole
                // milliseconds.
                System.Threading.Thread.Sleep((int)((double)(Step.PulseAmplitudeAryS1S2.Length / 2) * 0.05f));
                acquisition.teisiOnlyAO();
            }
        }

        /// <summary>
        /// S1-only form of setTaskStep2. The S2 channel start is 24, every odd slot is 0, and the
        /// pair count equals the S1 amplitude count.
        /// </summary>
        private void setTaskStep2S1()
        {
            int chNum = getPOch(Step2PP.S1Ch);
            acquisition.ChannelStart1 = chNum;
            acquisition.ChannelStart2 = 24;

            float[] PulseAmplitudeAry;
            if (timer.getnowtrace() >= 1)
            {
                if (Step2PP.addIncrementByRepS1 != 0)
                {
                    PulseAmplitudeAry = getPulseAllUnitsIncrementRep(Step2PP, 0, timer.getLoop() - 1);
                }
                else
                {
                    PulseAmplitudeAry = Step2PP.PulseAmplitudeAry;
                }

            }
            else
            {
                PulseAmplitudeAry = Step2PP.PulseAmplitudeAry;
            }
            int PulseStimPointMax = PulseAmplitudeAry.Length;
            int Stimlength = PulseStimPointMax * 2;
            Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

            // Each pass writes the scaled S1 amplitude at the even index and 0 at the odd index,
            // then moves past both.
            for (int i = 0; i < Stimlength; i++)
            {
                float p = (float)(Math.Round((double)(PulseAmplitudeAry[i >> 1] * 0.04), 2));

                Step2PP.PulseAmplitudeAryS1S2[i] = p;
                Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;

                i++;
            }

            if (Step2PP.repeatAll != 0)
            {
                // Uses the same repeat rule as the two-sided step: with 200 points and tracetimems
                // 500 the count is 500 / 10 = 50.
                int loopnum = (int)Math.Round(tracetimems / ((double)PulseStimPointMax * 0.05f), MidpointRounding.AwayFromZero);
                Step2PP.repeat = loopnum;
                acquisition.TaskAORepeatSet(PulseStimPointMax, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
            }
            else
            {
                acquisition.TaskAOSet(PulseStimPointMax, Step2PP.PulseAmplitudeAryS1S2);
            }
        }

        /// <summary>
        /// Per-trace counterpart of setTaskStep2S1. It rebuilds the S1-only buffer before calling
        /// AORepeatTask, or, without repeatAll, waits and calls teisiOnlyAO.
        /// </summary>
        private void aoTaskStep2S1()
        {
            PulseParameters Step = Step2PP;
            if (Step.repeatAll != 0)
            {
                int chNum = getPOch(Step.S1Ch);
                acquisition.ChannelStart1 = chNum;
                acquisition.ChannelStart2 = 24;

                float[] PulseAmplitudeAry;
                // Side 0 of getPulseAllUnitsIncrementRep is used only from the second trace and
                // only when addIncrementByRepS1 is set.
                if (timer.getnowtrace() >= 1)
                {
                    if (Step2PP.addIncrementByRepS1 != 0)
                    {
                        PulseAmplitudeAry = getPulseAllUnitsIncrementRep(Step2PP, 0, timer.getLoop() - 1);
                    }
                    else
                    {
                        PulseAmplitudeAry = Step.PulseAmplitudeAry;
                    }

                }
                else
                {
                    PulseAmplitudeAry = Step2PP.PulseAmplitudeAry;
                }

                int PulseStimPointMax = PulseAmplitudeAry.Length;
                int Stimlength = PulseStimPointMax * 2;
                Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                for (int i = 0; i < Stimlength; i++)
                {
                    float p = (float)(Math.Round((double)(PulseAmplitudeAry[i >> 1] * 0.04), 2));

                    Step2PP.PulseAmplitudeAryS1S2[i] = p;
                    Step2PP.PulseAmplitudeAryS1S2[i + 1] = 0;

                    i++;
                }

                PulseParameters pp = Step2PP;
                acquisition.AORepeatTask(PulseStimPointMax, pp.PulseAmplitudeAryS1S2, pp.repeat);
            }
            else
            {
                System.Threading.Thread.Sleep((int)((double)(Step.PulseAmplitudeAryS1S2.Length / 2) * 0.05f));
                acquisition.teisiOnlyAO();
            }
        }

        /// <summary>
        /// S2-only form of setTaskStep2. The S1 channel start is 24, even slots are 0, and the pair
        /// count is the S2 amplitude count.
        /// </summary>
        private void setTaskStep2S2()
        {
            int S2chNum = getPOch(Step2PP.S2Ch);
            acquisition.ChannelStart1 = 24;
            acquisition.ChannelStart2 = S2chNum;

            float[] PulseAmplitudeAryS2;

            if (timer.getnowtrace() >= 1)
            {
                if (Step2PP.addIncrementByRepS2 != 0)
                {
                    PulseAmplitudeAryS2 = getPulseAllUnitsIncrementRep(Step2PP, 1, timer.getLoop() - 1);
                }
                else
                {
                    PulseAmplitudeAryS2 = Step2PP.PulseAmplitudeAryS2;
                }
            }
            else
            {
                PulseAmplitudeAryS2 = Step2PP.PulseAmplitudeAryS2;
            }

            int ps2plen = PulseAmplitudeAryS2.Length;
            int Stimlength = ps2plen * 2;
            Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

            for (int i = 0; i < Stimlength; i++)
            {
                // The even slots stay 0 so only the S2 channel carries the pulse; an S2 amplitude
                // of 50 gives the pair (0, 2.0).
                Step2PP.PulseAmplitudeAryS1S2[i] = 0;

                float p2 = (float)(Math.Round((double)(PulseAmplitudeAryS2[i >> 1] * 0.04), 2));
                Step2PP.PulseAmplitudeAryS1S2[i + 1] = p2;

                i++;
            }

            if (Step2PP.repeatAll != 0)
            {
                // Counts ps2plen points at 0.05 each: 100 points with tracetimems 250 give 250 / 5
                // = 50 repeats.
                int loopnum = (int)Math.Round(tracetimems / ((double)ps2plen * 0.05f), MidpointRounding.AwayFromZero);
                Step2PP.repeat = loopnum;
                acquisition.TaskAORepeatSet(ps2plen, Step2PP.PulseAmplitudeAryS1S2, Step2PP.repeat);
            }
            else
            {
                acquisition.TaskAOSet(ps2plen, Step2PP.PulseAmplitudeAryS1S2);
            }
        }

        /// <summary>
        /// Per-trace counterpart of setTaskStep2S2, with the same branching on repeatAll as
        /// aoTaskStep2S1.
        /// </summary>
        private void aoTaskStep2S2()
        {
            PulseParameters Step = Step2PP;
            if (Step.repeatAll != 0)
            {
                int S2chNum = getPOch(Step.S2Ch);
                acquisition.ChannelStart1 = 24;
                acquisition.ChannelStart2 = S2chNum;

                float[] PulseAmplitudeAryS2;
                if (timer.getnowtrace() >= 1)
                {
                    if (Step.addIncrementByRepS2 != 0)
                    {
                        PulseAmplitudeAryS2 = getPulseAllUnitsIncrementRep(Step2PP, 1, timer.getLoop() - 1);
                    }
                    else
                    {
                        PulseAmplitudeAryS2 = Step2PP.PulseAmplitudeAryS2;
                    }
                }
                else
                {
                    PulseAmplitudeAryS2 = Step2PP.PulseAmplitudeAryS2;
                }

                int PulseStimPointMax = PulseAmplitudeAryS2.Length;
                int Stimlength = PulseStimPointMax * 2;
                Step2PP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                for (int i = 0; i < Stimlength; i++)
                {
                    Step2PP.PulseAmplitudeAryS1S2[i] = 0;
                    float p = (float)(Math.Round((double)(PulseAmplitudeAryS2[i >> 1] * 0.04), 2));
                    Step2PP.PulseAmplitudeAryS1S2[i + 1] = p;
                    i++;
                }

                PulseParameters pp = Step2PP;
                acquisition.AORepeatTask(PulseStimPointMax, pp.PulseAmplitudeAryS1S2, pp.repeat);
            }
            else
            {
                System.Threading.Thread.Sleep((int)((double)(Step.PulseAmplitudeAryS1S2.Length / 2) * 0.05f));
                acquisition.teisiOnlyAO();
            }
        }

        /// <summary>
        /// Manual step. It always uses the stored StepMPP arrays with no increments, calls
        /// poTaskStimChSelect after setting the channel starts, and sets the task once with no
        /// repeat count. Layout and zero padding follow setTaskStep2.
        /// </summary>
        private void setaoTaskMNL()
        {

            int S2chNum = getPOch(StepMPP.S2Ch);
            int chNum = getPOch(StepMPP.S1Ch);
            acquisition.ChannelStart1 = chNum;
            acquisition.ChannelStart2 = S2chNum;

            poTaskStimChSelect();

            int s2len = StepMPP.PulseAmplitudeAryS2.Length;
            int s1len = StepMPP.PulseAmplitudeAry.Length;

            int NormalStimPointMax;
            int lessStimPointMax;

            // Example: s1len 2 and s2len 4 take the else branch, giving an 8-entry buffer in which
            // pairs 2 and 3 carry S1 = 0.
            if (s1len >= s2len)
            {
                NormalStimPointMax = s1len;
                lessStimPointMax = s2len;

                int Stimlength = NormalStimPointMax * 2;
                StepMPP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                for (int i = 0; i < Stimlength; i++)
                {
                    uint nowtrace = (uint)(i >> 1);

                    float p = (float)(Math.Round((double)(StepMPP.PulseAmplitudeAry[nowtrace] * 0.04), 2));
                    StepMPP.PulseAmplitudeAryS1S2[i] = p;

                    if (lessStimPointMax <= nowtrace)
                    {
                        StepMPP.PulseAmplitudeAryS1S2[i + 1] = 0;
                    }
                    else
                    {
                        float p2 = (float)(Math.Round((double)(StepMPP.PulseAmplitudeAryS2[nowtrace] * 0.04), 2));
                        StepMPP.PulseAmplitudeAryS1S2[i + 1] = p2;
                    }

                    i++;
                }
            }
            else
            {
                NormalStimPointMax = s2len;
                lessStimPointMax = s1len;

                int Stimlength = NormalStimPointMax * 2;
                StepMPP.PulseAmplitudeAryS1S2 = new float[Stimlength];

                for (int i = 0; i < Stimlength; i++)
                {
                    uint nowtrace = (uint)(i >> 1);
                    if (lessStimPointMax <= nowtrace)
                    {
                        StepMPP.PulseAmplitudeAryS1S2[i] = 0;
                    }
                    else
                    {
                        float p = (float)(Math.Round((double)(StepMPP.PulseAmplitudeAry[nowtrace] * 0.04), 2));
                        StepMPP.PulseAmplitudeAryS1S2[i] = p;
                    }

                    float p2 = (float)(Math.Round((double)(StepMPP.PulseAmplitudeAryS2[nowtrace] * 0.04), 2));
                    StepMPP.PulseAmplitudeAryS1S2[i + 1] = p2;

                    i++;
                }
            }

            // The pair count passed here is the longer of the two lengths.
            acquisition.TaskAOSet(NormalStimPointMax, StepMPP.PulseAmplitudeAryS1S2);
        }

        /// <summary>
        /// Ends the manual output: waits pair count × 0.05 ms (400 pairs wait 20 ms), calls
        /// teisiOnlyAO, then sets stimStop to 1. Of the aoTask methods here, only this manual one
        /// sets stimStop.
        /// </summary>
        private void aoTaskMNL()
        {
            System.Threading.Thread.Sleep((int)((double)(StepMPP.PulseAmplitudeAryS1S2.Length / 2) * 0.05f));
            acquisition.teisiOnlyAO();
            stimStop = 1;
        }

        /// <summary>
        /// S1-only manual buffer. The S2 channel start is 24, odd slots are 0, and the pair count
        /// is taken straight from PulseAmplitudeAry.Length.
        /// </summary>
        private void setaoTaskMNL1()
        {
            int chNum = getPOch(StepMPP.S1Ch);
            acquisition.ChannelStart1 = chNum;
            acquisition.ChannelStart2 = 24;

            poTaskStimChSelect();

            int Stimlength = StepMPP.PulseAmplitudeAry.Length * 2;
            StepMPP.PulseAmplitudeAryS1S2 = new float[Stimlength];

            for (int i = 0; i < Stimlength; i++)
            {
                float p = (float)(Math.Round((double)(StepMPP.PulseAmplitudeAry[i >> 1] * 0.04), 2));

                StepMPP.PulseAmplitudeAryS1S2[i] = p;
                StepMPP.PulseAmplitudeAryS1S2[i + 1] = 0;

                i++;
            }
            acquisition.TaskAOSet(StepMPP.PulseAmplitudeAry.Length, StepMPP.PulseAmplitudeAryS1S2);
        }

        /// <summary>
        /// S2-only manual buffer. The S1 channel start is 24, even slots are 0, and the pair count
        /// is taken from PulseAmplitudeAryS2.Length.
        /// </summary>
        private void setaoTaskMNL2()
        {
            int S2chNum = getPOch(StepMPP.S2Ch);
            acquisition.ChannelStart1 = 24;
            acquisition.ChannelStart2 = S2chNum;

            poTaskStimChSelect();

            int Stimlength = StepMPP.PulseAmplitudeAryS2.Length * 2;
            StepMPP.PulseAmplitudeAryS1S2 = new float[Stimlength];

            for (int i = 0; i < Stimlength; i++)
            {
                StepMPP.PulseAmplitudeAryS1S2[i] = 0;

                float p2 = (float)(Math.Round((double)(StepMPP.PulseAmplitudeAryS2[i >> 1] * 0.04), 2));
                StepMPP.PulseAmplitudeAryS1S2[i + 1] = p2;
                i++;
            }
            acquisition.TaskAOSet(StepMPP.PulseAmplitudeAryS2.Length, StepMPP.PulseAmplitudeAryS1S2);
        }

        //グラフ表示の幅決める
        //横
        private void comboduration_SelectedIndexChanged(object sender, EventArgs e)
        {
            RawXCheckOff();

            // The clicked item's text is stored as the new X range. The cast to ToolStripMenuItem
            // throws InvalidCastException for any other kind of sender.
            RawXaxis = ((ToolStripItem)sender).Text;
            ((ToolStripMenuItem)sender).Checked = true;

            // The chart is redrawn only when Tatiagari is 0 and either live acquisition or the
            // file reader has drawing active. Replay mode redraws with DrawChartLoad instead of
            // DrawChart.
            if (Tatiagari == 0)
            {
                if (acquisition.DrawFlag != 0 || reader.DrawInProgress != 0)
                {
                    if (ReplayMode != 0)
                    {
                        DrawChartLoad();
                    }
                    else
                    {
                        DrawChart();
                    }
                }
            }
        }

        //縦            
        private void combovoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            RawYCheckOff();

            // The item text "Autoscale" turns raw auto scaling on and leaves RawYaxis unchanged.
            // Any other item turns it off, stores its text as the Y range and is checked.
            if (((ToolStripItem)sender).Text.Equals("Autoscale"))
            {
                setRawAuto(1);
            }
            else
            {
                setRawAuto(0);
                RawYaxis = ((ToolStripItem)sender).Text;
                ((ToolStripMenuItem)sender).Checked = true;
            }

            // Follows the same redraw rule as the X-range handler.
            if (Tatiagari == 0)
            {
                if (acquisition.DrawFlag != 0 || reader.DrawInProgress != 0)
                {
                    if (ReplayMode != 0)
                    {
                        DrawChartLoad();
                    }
                    else
                    {
                        DrawChart();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the width of the selected-channel raw window from the item text and places the
        /// window so that it ends near the current time. The text is read with double.Parse, which
        /// throws FormatException on non-numeric text.
        /// </summary>
        private void comboBoxDurationSelectCh_SelectedIndexChanged(object sender, EventArgs e)
        {
            RawUpCheckOff();
            RawUpXaxis = ((ToolStripItem)sender).Text;
            ((ToolStripMenuItem)sender).Checked = true;

            if (Tatiagari == 0)
            {
                // The reader branch takes precedence while a file is being drawn; the live branch
                // runs only otherwise.
                if (reader.DrawInProgress != 0 && readerActive != 0)
                {
                    // Example: blockOffsetTime 12000 and width 5 give nowTime 12 and xDelta 7, and
                    // since 12 >= 5 a 0.5 offset is added, giving a window of 7.5 to 12.5. With
                    // blockOffsetTime 3000, xDelta clamps to 0 and no offset is added, giving 0 to
                    // 5.
                    double nowTime = (double)reader.blockOffsetTime / 1000;
                    float xDelta = (float)(nowTime - double.Parse(RawUpXaxis));

                    if (xDelta < 0)
                    {
                        xDelta = 0;
                    }

                    double xDuration = 0.0;

                    if ((double)reader.blockOffsetTime / 1000 >= double.Parse(RawUpXaxis))
                    {
                        xDuration = 0.5;
                    }

                    textBoxRawXMin.Text = ((double)xDelta + (double)xDuration).ToString();

                    textBoxRawXMax.Text = (double.Parse(RawUpXaxis) + xDelta + (double)xDuration).ToString();
                    DrawSelectCh();
                }
                else if (acquisition.DrawFlag != 0)
                {
                    // Live drawing uses timer.getTime() as the right edge and adds no 0.5 offset,
                    // so time 8.2 with width 5 gives 3.2 to 8.2.
                    float xDelta = (float)(timer.getTime() - double.Parse(RawUpXaxis));
                    if (xDelta < 0)
                    {
                        xDelta = 0;
                    }
                    textBoxRawXMin.Text = xDelta.ToString();
                    textBoxRawXMax.Text = (double.Parse(RawUpXaxis) + xDelta).ToString();
                    DrawSelectCh();
                }
            }
        }

        //raw up autoスケール
        private void checkBoxRawAuto_CheckedChanged(object sender, EventArgs e)
        {
            // The menu item text "On" turns auto scaling on and any other text turns it off.
            // Unlike the neighbouring handlers, this one redraws without checking Tatiagari.
            if (((ToolStripItem)sender).Text.Equals("On"))
            {
                setRawUpAuto(1);
            }
            else
            {
                setRawUpAuto(0);
            }
            DrawSelectCh();
        }

        //freqauto
        private void checkBoxFreqAuto_CheckedChanged(object sender, EventArgs e)
        {
            // While Tatiagari is nonzero, both the setting change and the redraw are skipped, so a
            // click has no effect.
            if (Tatiagari == 0)
            {
                if (((ToolStripItem)sender).Text.Equals("On"))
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

        /// <summary>
        /// Brings forward the panel that matches ReplayMode and records which one is in front in
        /// panelReplayFront, which the switch button later toggles.
        /// </summary>
        private void initializeSwitchApply()
        {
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
        }

        /// <summary>
        /// Toggles between the acquisition and replay panels based on panelReplayFront rather than
        /// ReplayMode, and leaves both flags equal after the toggle.
        /// </summary>
        private void toolStripButtonSwitch_Click(object sender, EventArgs e)
        {
            StopTyuuDisable();

            if (panelReplayFront != 0)
            {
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
                // Entering replay passes the selected channel to the reader; int.Parse throws if
                // SelectOneCh is not an integer string.
                int selectoneint = int.Parse(SelectOneCh);
                reader.selectch = selectoneint;
            }
            // drawSizeChange runs in both directions, after the panels have been swapped.
            drawSizeChange();
        }

        /// <summary>
        /// Opens an .endat file chosen by the user and resets the replay range controls to the
        /// file's full extent.
        /// </summary>
        private void buttonFileOpen_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "endat (*.endat)|*.endat";

            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string str = openFileDialog1.FileName;
            // Split always returns at least one element, and after splitting on backslash the last
            // one is the file name.
            string[] strAry = str.Split('\\');

            // Any reader that is already open is closed before the chosen file is opened.
            if (readerActive != 0)
            {
                reader.Close();
            }

            // If the dialog's FileName still holds the text "openFileDialog1", no file is opened
            // and readerActive is cleared, after any old reader has already been closed.
            if (!str.Equals("openFileDialog1"))
            {
                reader = new FileReader();
                reader.OpenFile(str);
                reader.ReadFileHeader();
                readerActive = 1;

                int arylen = strAry.Length;
                if (arylen >= 1)
                {
                    textBoxFileName.Text = strAry[arylen - 1];

                    // The trace range is 1-based and runs up to TraceMax, while the time range
                    // starts at 0 and runs up to DurationMax.
                    textBoxTraceFrom.Text = "1";
                    textBoxTraceTo.Text = reader.TraceMax.ToString();
                    textBoxTimeFrom.Text = "0";
                    textBoxTimeTo.Text = reader.DurationMax.ToString();

                    // ChSelector receives the file's channel array, and the reader is then given
                    // ACSelectaryrep as its selection.
                    ChSelector(reader.ACary);
                    reader.ACSelectary = ACSelectaryrep;
                    GetSelectCh();
                    
                    // Thresholds, the buffer reset, the selected channel and StopTyuuDisable are
                    // applied only when thresholdKeisannLoad returns 0. For any other return value
                    // the file stays open and these are left as they were.
                    if (thresholdKeisannLoad() == 0)
                    {
                        float[] threshold2 = EPThreshAry2;

                        reader.EPline1 = EPThreshAry1;
                        reader.EPline2 = threshold2;
                        reader.ResetBuffers();

                        int selectoneint = int.Parse(SelectOneCh);
                        reader.selectch = selectoneint;

                        StopTyuuDisable();
                    }
                }
            }
            else
            {
                readerActive = 0;
            }
        }

        /// <summary>
        /// Mode 0 shows "Spike", 2 shows "ISI", and 1 or any other value shows "EP".
        /// </summary>
        private void initializeModeApply()
        {
            switch (Mode)
            {
                case 0: toolStripButtonMode.Text = "Spike"; break;
                case 2: toolStripButtonMode.Text = "ISI"; break;
                default: toolStripButtonMode.Text = "EP"; break;
            }
        }

        /// <summary>
        /// Cycles Spike (0) → EP (1) → ISI (2) → Spike. An unknown Mode value goes to ISI through
        /// the default case, and afterwards both the frequency and raw charts are redrawn.
        /// </summary>
        private void toolStripButtonMode_Click(object sender, EventArgs e)
        {
            switch (Mode)
            {
                case 0:
                    toolStripButtonMode.Text = "EP";
                    Mode = 1;
                    break;

                case 2:
                    toolStripButtonMode.Text = "Spike";
                    Mode = 0;
                    break;

                default:
                    toolStripButtonMode.Text = "ISI";
                    Mode = 2;
                    break;
            }
            DrawFreqSelectCh();
            DrawSelectCh();
        }

        /// <summary>
        /// DragOK is 1 only between a mouse press and its release on the upper raw panel.
        /// </summary>
        private void panelRawDataUp_MouseDown(object sender, MouseEventArgs e)
        {
            DragOK = 1;
        }

        private void panelRawDataUp_MouseUp(object sender, MouseEventArgs e)
        {
            DragOK = 0;
        }
    }
}
