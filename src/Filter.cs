/*
 * Filters 16 channels one sample at a time, keeping separate state for each channel between calls,
 * so the samples of a channel must be passed in time order. Each sample goes through an optional
 * high-pass section built from two running sums, then an optional low-pass section with two state
 * values. For higher low-pass cutoffs, the low-pass section runs several sub-steps per sample on
 * inputs interpolated between the previous and the current sample. The constructor picks the
 * low-pass coefficients and the number of sub-steps from the cutoff band and zeroes the state.
 * AcquisitionNI builds a new Filter in setFilter and calls filterSyori once per sample and
 * channel.
 */
namespace MelleVik
{
    public class Filter
    {
        /// <summary>
        /// The two state values of each channel's low-pass section; StageRates is also the value
        /// the section outputs.
        /// </summary>
        public float[] StageStates = new float[16];
        public float[] StageRates = new float[16];
        /// <summary>
        /// The two running sums of each channel's high-pass section; the sample minus both sums is
        /// that section's output.
        /// </summary>
        public float[] InputHistory = new float[16];
        public float[] OutputHistory = new float[16];
        /// <summary>
        /// The last input given to each channel's low-pass section, after the high-pass section
        /// when both are on; it starts the interpolation for the next sample.
        /// </summary>
        public float[] oversample = new float[16];
        /// <summary>
        /// Set by cutoff band in the constructor and multiplied by CutoffFrequency on every call to
        /// give the per-step rates.
        /// </summary>
        public float CoefficientA = 0;
        public float CoefficientB = 0;
        public float CutoffFrequency = 0;
        public float HighCutoffFrequency = 0;
        public int HighPassEnabled = 1;  //0:off 1:on
        public int LowPassEnabled = 1;  //0:off 1:on           
        /// <summary>
        /// 1 for a channel until its first low-pass sample, so no interpolation is done before
        /// oversample holds a real input.
        /// </summary>
        public byte[] first = new byte[16];
        /// <summary>
        /// Scratch values shared by all channels; returnbox is what filterSyori returns.
        /// </summary>
        public float floatbox = 0;
        public float returnbox = 0;

        /// <summary>
        /// syuuhasuu1 is the low-pass cutoff and syuuhasuuH1 the high-pass one; LPF1 and HPF1
        /// switch the sections on with 1.
        /// </summary>
        public Filter(float syuuhasuu1, float syuuhasuuH1, int LPF1, int HPF1)
        {
            // The band bounds are strict, so 9000 falls in the band above 4500 and 2200 in the
            // lowest band.
            if (syuuhasuu1 > 9000)
            {
                CoefficientA = 0.77e-4f;
                CoefficientB = 0.5767e-4f;
            }
            else if (syuuhasuu1 > 4500)
            {
                CoefficientA = 1.155e-4f;
                CoefficientB = 0.865e-4f;
            }
            else if (syuuhasuu1 > 2200)
            {
                CoefficientA = 2.310e-4f;
                CoefficientB = 1.730e-4f;
            }
            else
            {
                CoefficientA = 4.620e-4f;
                CoefficientB = 3.460e-4f;
            }
            CutoffFrequency = syuuhasuu1;
            HighCutoffFrequency = syuuhasuuH1;
            LowPassEnabled = LPF1;
            HighPassEnabled = HPF1;
            // Starts every channel from zero state, with no interpolation on its first sample.
            Initialize();
        }

        /// <summary>
        /// Zeroes every channel's state and marks each channel's next sample as its first; the
        /// sample after that resumes normal filtering.
        /// </summary>
        public void Initialize()
        {
            for (int i = 0; i < 16; i++)
            {
                OutputHistory[i] = 0;
                InputHistory[i] = 0;
                StageRates[i] = 0;
                StageStates[i] = 0;
                oversample[i] = 0;
            }
            for (int i = 0; i < 16; i++)
            {
                first[i] = 1;
            }
        }

        /// <summary>
        /// Filters one sample of channel i, which must be 0 to 15. The flags select which sections
        /// run, and the result is returned as a float widened to double.
        /// </summary>
        public double filterSyori(int i, double data)
        {
            float quarter, half, threeQuarter;
            // Example: a cutoff of 3000 gives 2.310e-4 × 3000 = 0.693 and 1.730e-4 × 3000 = 0.519.
            double rateA = (double)CoefficientA * CutoffFrequency;
            double rateB = (double)CoefficientB * CutoffFrequency;
            if (HighPassEnabled == 1 && LowPassEnabled == 0)
            {
                float _XX1 = InputHistory[i];
                float _XX2 = OutputHistory[i];
                // The output is the input less both running sums, and the sums are then updated
                // from it. With HighCutoffFrequency 0 the sums stay 0 and the sample passes
                // through unchanged.
                data = data - _XX1 - _XX2;
                InputHistory[i] = (float)(HighCutoffFrequency * ((_XX2 * 1.414f + data * 0.707f) * 5.0e-5f * 6.28f) + _XX1);
                OutputHistory[i] = (float)(HighCutoffFrequency * (data * 5.0e-5f) / 0.2252f + OutputHistory[i]);
                returnbox = (float)data;
            }
            if (LowPassEnabled == 1 && HighPassEnabled == 0)
            {
                // On a channel's first sample, only the final update below runs.
                if (first[i] == 0)
                {
                    // Seven sub-steps plus the final update make eight updates per sample. Their
                    // inputs step from the previous input p toward the current data d:
                    // 0.875p+0.125d, 0.75p+0.25d, 0.625p+0.375d, 0.5p+0.5d, 0.375p+0.625d,
                    // 0.25p+0.75d, 0.125p+0.875d, then d.
                    if (CutoffFrequency > 9000)
                    {
                        quarter = (float)(((oversample[i] + data) * 0.5 + oversample[i]) * 0.5);
                        floatbox = quarter;
                        StageStates[i] = (float)(((oversample[i] + (double)quarter) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((oversample[i] + (double)half) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        quarter = (float)(((oversample[i] + data) * 0.5 + oversample[i]) * 0.5);
                        floatbox = quarter;
                        StageStates[i] = (float)((((oversample[i] + data) * 0.5 + quarter) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((double)half - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        threeQuarter = (float)(((oversample[i] + data) * 0.5 + data) * 0.5);
                        floatbox = threeQuarter;
                        StageStates[i] = (float)((((oversample[i] + data) * 0.5 + threeQuarter) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((half + data) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        threeQuarter = (float)(((oversample[i] + data) * 0.5 + data) * 0.5);
                        floatbox = threeQuarter;
                        StageStates[i] = (float)(((threeQuarter + data) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);
                    }
                    else if (CutoffFrequency > 4500)
                    {
                        // Three sub-steps plus the final update, at inputs 0.75p+0.25d, 0.5p+0.5d,
                        // 0.25p+0.75d, then d.
                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((oversample[i] + (double)half) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        // floatbox still holds half from the step above, so this input is the
                        // midpoint of p and d.
                        StageStates[i] = (float)(((double)floatbox - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        StageStates[i] = (float)(((floatbox + data) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);
                    }
                    else if (CutoffFrequency > 2200)
                    {
                        // One sub-step at the midpoint of p and d, then the final update at d.
                        // Below 2200 only the final update runs.
                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((double)half - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);
                    }
                }
                // The value returned is StageRates before this sample's final update. Example with
                // rates 0.693 and 0.519 from zero state and input 1: the call returns 0, then
                // StageStates becomes 0.519 and StageRates 0.519 × 0.693 ≈ 0.360.
                returnbox = StageRates[i];
                StageStates[i] = (float)((data - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                // Kept as the start of the next sample's interpolation, which the cleared first
                // flag now enables.
                oversample[i] = (float)data;
                first[i] = 0;
            }
            // The high-pass output replaces data before the low-pass section, so oversample and
            // the low-pass inputs are high-pass filtered.
            if (LowPassEnabled == 1 && HighPassEnabled == 1)
            {
                //HPF filter1 start
                float _XX21 = InputHistory[i];
                float _XX22 = OutputHistory[i];
                data = data - _XX21 - _XX22;
                InputHistory[i] = (float)(HighCutoffFrequency * ((_XX22 * 1.4140 + data * 0.7070) * 5.0e-5 * 6.28) + _XX21);
                OutputHistory[i] = (float)(HighCutoffFrequency * (data * 5.0e-5) / 0.2252 + OutputHistory[i]);
                //HPF filter1 end

                if (first[i] == 0)
                {
                    if (CutoffFrequency > 9000)
                    {
                        quarter = (float)(((oversample[i] + data) * 0.5 + oversample[i]) * 0.5);
                        floatbox = quarter;
                        StageStates[i] = (float)(((oversample[i] + (double)quarter) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((oversample[i] + (double)half) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        quarter = (float)(((oversample[i] + data) * 0.5 + oversample[i]) * 0.5);
                        floatbox = quarter;
                        StageStates[i] = (float)((((oversample[i] + data) * 0.5 + quarter) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((double)half - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        threeQuarter = (float)(((oversample[i] + data) * 0.5 + data) * 0.5);
                        floatbox = threeQuarter;
                        StageStates[i] = (float)((((oversample[i] + data) * 0.5 + threeQuarter) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((half + data) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        threeQuarter = (float)(((oversample[i] + data) * 0.5 + data) * 0.5);
                        floatbox = threeQuarter;
                        StageStates[i] = (float)(((threeQuarter + data) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);
                    }
                    else if (CutoffFrequency > 4500)
                    {
                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((oversample[i] + (double)half) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        StageStates[i] = (float)(((double)floatbox - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                        StageStates[i] = (float)(((floatbox + data) * 0.5 - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);
                    }
                    else if (CutoffFrequency > 2200)
                    {
                        half = (float)((oversample[i] + data) * 0.5);
                        floatbox = half;
                        StageStates[i] = (float)(((double)half - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                        StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);
                    }
                }
                returnbox = StageRates[i];
                StageStates[i] = (float)((data - StageRates[i] - StageStates[i] * 2.0) * rateB + StageStates[i]);
                StageRates[i] = (float)(StageStates[i] * rateA + StageRates[i]);

                oversample[i] = (float)data;
                first[i] = 0;
            }

            // With both sections off, the sample is returned unchanged apart from its narrowing to
            // float.
            if (LowPassEnabled == 0 && HighPassEnabled == 0)
            {
                returnbox = (float)data;
            }

            return returnbox;
        }
    }
}
