namespace MelleVik
{
    /// <summary>
    /// Threshold spike detection for 16 channels, one sample at a time, used by AcquisitionNI and
    /// FileReader on the filtered signal. A sample counts as a spike when it crosses above the
    /// positive threshold or below the negative one, that is, when it is beyond a threshold and
    /// the sample before it was not. After a spike the channel is dead for post milliseconds
    /// (Postthre, 0.5 from the form: 10 samples at 20 kHz), so one spike, whose two phases can
    /// cross both thresholds, counts once. Milliseconds, because the form's other times within a
    /// trace (the EP cursors) are milliseconds turned into samples by 20, and 0.5 in samples or
    /// seconds could not be meant. The state of each channel carries over from one call to the
    /// next, so calls for a channel must follow sample order across blocks.
    /// </summary>
    public class DetectSpike
    {
        private int[] deadPoint = new int[16];
        private byte[] beyond = new byte[16];

        /// <summary>
        /// Returns 1 when sample data of channel ch is a spike against pthre and mthre, else 0.
        /// </summary>
        public byte detectSyori(int ch, double data, float pthre, float mthre, float post)
        {
            byte spike = 0;
            byte now = (byte)((data > pthre || data < mthre) ? 1 : 0);
            if (deadPoint[ch] > 0)
            {
                deadPoint[ch]--;
            }
            else if (now == 1 && beyond[ch] == 0)
            {
                spike = 1;
                // 20 samples per millisecond at 20 kHz.
                deadPoint[ch] = (int)(post * 20);
            }
            beyond[ch] = now;
            return spike;
        }
    }
}
