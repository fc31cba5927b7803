/*
 * Holds one set of acquisition and stimulation presets and fills it in place. Each set method
 * overwrites the public fields with fixed values for one recording style, and the caller then
 * reads the fields. Pulse trains are arrays of new PulseConfigs objects whose Pulsetype, Duration,
 * Intensity, Pre and Post are all strings. setbaselineStim gives one pulse on each of S1 and S2;
 * setEP_Baseline, setEP_IOCurve, setEP_HFS and setEP_TBS call it and then set their own MS1 train.
 * Not every method assigns every field, so a field a method skips keeps whatever an earlier call
 * or the default left there.
 */
namespace MelleVik
{
    /// <summary>
    /// A fresh instance has null arrays and strings and zero numbers until one of the set methods
    /// runs.
    /// </summary>
    public class EasySettings
    {
        /// <summary>
        /// Presets use 1200, 600 and 15 here for long single recordings, and 0.1 for the EP and
        /// culture styles, which pair it with trace counts from 90 to 1000.
        /// </summary>
        public double tracetime;
        /// <summary>
        /// Only the EP, culture, straight pacing and ERP presets assign this; setCustom and
        /// setSpontaneous leave it unchanged.
        /// </summary>
        public double tracetimeinterval;
        public int trace;
        /// <summary>
        /// Presets always give S1 and S2 arrays of the same length, filled with matching pulses at
        /// each index. An empty array, not null, means no pulses.
        /// </summary>
        public PulseConfigs[] PulseConfigS1; 
        public PulseConfigs[] PulseConfigS2;
        /// <summary>
        /// Only setEP_HFS and setEP_TBS put pulses in MS1, and every preset that assigns MS2 leaves
        /// it empty.
        /// </summary>
        public PulseConfigs[] PulseConfigMS1; 
        public PulseConfigs[] PulseConfigMS2;
        string type; 
        string duration; 
        string intensity;
        string pre;
        string post; 
        /// <summary>
        /// Filter settings are kept as text. lpfhz is None in every preset that sets it, while
        /// hpfhz ranges from 0.1 to 100.
        /// </summary>
        public string hpfhz; 
        public string lpfhz;

        /// <summary>
        /// Display ranges are strings. SelectedYp and SelectedYm are always set as a symmetric
        /// pair: 50 and -50, or 100 and -100 in setERP.
        /// </summary>
        public string oscilloX; 
        public string oscilloY; 
        public string SelectedX; 
        public string SelectedYp; 
        public string SelectedYm;
        /// <summary>
        /// Set to 0 by setCustom, setSpontaneous, setStraightpacing and setERP, and to 1 by
        /// setbaselineStim, the EP presets and setEP_Culture.
        /// </summary>
        public int Mode; 

        /// <summary>
        /// Flags are stored as bytes holding 0 or 1. enableStep2 is 0 in every preset, and
        /// repeatAll is 1 only in setStraightpacing.
        /// </summary>
        public byte repeatAll;
        public byte enableStep1; 
        public byte enableStep2;
        /// <summary>
        /// setEP_IOCurve is the only preset that sets byrepf1 and byrepf2 to 1 and increase to 1.
        /// The other presets that assign them use 0 and an empty string.
        /// </summary>
        public byte byrepf1; 
        public byte byrepf2; 
        public string increase; 
        public string inputRange;

        /// <summary>
        /// Presets that assign it use -1; the EP presets get that value through setbaselineStim.
        /// setCustom does not assign it.
        /// </summary>
        public int hyouziStep;//20180701追加 store step value

        //Custom
        public void setCustom()
        {
            // Assigns only a subset of the fields. MS1, MS2, both filter strings,
            // tracetimeinterval and hyouziStep keep their earlier values, so calling this after
            // another preset carries that preset's values for them over.
            tracetime = 1200;
            trace = 1;

            PulseConfigS1 = new PulseConfigs[0];
            PulseConfigS2 = new PulseConfigs[0];
            oscilloX = "20";
            oscilloY = "25";
            SelectedX = "0.1";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 0;

            repeatAll = 0;
            enableStep1 = 0;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";

        }

        //Spontaneous
        public void setSpontaneous()
        {
            // Differs from setCustom by also clearing MS1 and MS2, setting the filters and
            // hyouziStep, and using oscilloX 500 and SelectedX 10. tracetimeinterval is still left
            // untouched.
            tracetime = 1200;
            trace = 1;

            PulseConfigS1 = new PulseConfigs[0];
            PulseConfigS2 = new PulseConfigs[0];

            PulseConfigMS1 = new PulseConfigs[0];
            PulseConfigMS2 = new PulseConfigs[0];


            hpfhz = "1";
            lpfhz = "None";

            oscilloX = "500";
            oscilloY = "25";
            SelectedX = "10";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 0;

            repeatAll = 0;
            enableStep1 = 0;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";

            hyouziStep = -1;//20180701追加 store step value
        }

        //baseline setting
        public void setbaselineStim()
        {

            // Builds one biphasic pulse per channel; Pre 0, Duration 0.2 and Post 99.8 add up to
            // 100. Each channel gets its own PulseConfigs instance, so changing one array entry
            // does not change the other.
            PulseConfigS1 = new PulseConfigs[1];
            PulseConfigs Apara = new PulseConfigs();
            string Apara_Apre = "0";
            string Apara_Apost = "99.8";
            Apara.Pulsetype = "Biphasic";
            Apara.Duration = "0.2";
            Apara.Intensity = "-10";
            Apara.Pre = Apara_Apre;
            Apara.Post = Apara_Apost;
            PulseConfigS1[0] = Apara;

            PulseConfigS2 = new PulseConfigs[1];
            PulseConfigs Epara = new PulseConfigs();
            string Epara_Epre = "0";
            string Epara_Epost = "99.8";
            Epara.Pulsetype = "Biphasic";
            Epara.Duration = "0.2";
            Epara.Intensity = "-10";
            Epara.Pre = Epara_Epre;
            Epara.Post = Epara_Epost;
            PulseConfigS2[0] = Epara;

            // Every caller in this class sets Mode to 1 again afterwards, so this write matters
            // only when setbaselineStim is called on its own.
            Mode = 1;
            inputRange = "10000";

            hyouziStep = -1;//20180701追加 store step value
        }


        public void setEP_Baseline()
        {
            // Sets 1000 traces of 0.1 each. The baseline pulses and the hyouziStep value of -1
            // come from the setbaselineStim call, since this method does not assign hyouziStep
            // itself.
            tracetime = 0.1;
            tracetimeinterval = 20; //20180606

            trace = 1000;
            setbaselineStim();
            PulseConfigMS1 = new PulseConfigs[0];
            PulseConfigMS2 = new PulseConfigs[0];
            hpfhz = "1"; //20180606
            lpfhz = "None";
            oscilloX = "20";
            oscilloY = "25";
            SelectedX = "0.1";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 1;
            repeatAll = 0;
            enableStep1 = 1;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";
        }

        public void setEP_IOCurve()
        {
            // Same as setEP_Baseline except for 90 traces and the increment settings further down,
            // where byrepf1, byrepf2 and increase are switched on.
            tracetime = 0.1;
            tracetimeinterval = 20; //20180606

            trace = 90;
            setbaselineStim();
            PulseConfigMS1 = new PulseConfigs[0];
            PulseConfigMS2 = new PulseConfigs[0];
            hpfhz = "1"; //20180606
            lpfhz = "None";
            oscilloX = "20";
            oscilloY = "25";
            SelectedX = "0.1";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 1;
            repeatAll = 0;
            enableStep1 = 1;
            enableStep2 = 0;
            byrepf1 = 1;
            byrepf2 = 1;
            increase = "1";
            inputRange = "10000";
        }

        public void setEP_HFS()
        {
            // Uses the same baseline stimulation as setEP_Baseline, plus a 100-pulse train in MS1.
            tracetime = 0.1;
            tracetimeinterval = 20; //20180606

            trace = 1000;
            setbaselineStim();
            PulseConfigMS1 = new PulseConfigs[100];

            PulseConfigs HFS = new PulseConfigs();
            // Fills all 100 slots with separate but identical pulses. Pre 0, Duration 0.2 and Post
            // 9.8 add up to 10 per pulse, which gives 1000 over the array.
            for (int i = 0; i < 100; i++)
            {
                PulseConfigs HFS_i = new PulseConfigs();
                string HFS_i_Pre = "0";
                string HFS_i_Post = "9.8";
                HFS_i.Pulsetype = "Biphasic";
                HFS_i.Duration = "0.2";
                HFS_i.Intensity = "-10";
                HFS_i.Pre = HFS_i_Pre;
                HFS_i.Post = HFS_i_Post;
                PulseConfigMS1[i] = HFS_i;
            }
            PulseConfigMS2 = new PulseConfigs[0];

            hpfhz = "1"; //20180606
            lpfhz = "None";
            oscilloX = "20";
            oscilloY = "25";
            SelectedX = "0.1";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 1;

            repeatAll = 0;
            enableStep1 = 1;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";
        }

        public void setEP_TBS()
        {

            tracetime = 0.1;
            tracetimeinterval = 20; //20180606

            trace = 1000;
            setbaselineStim();
            // The array is sized for exactly the 40 slots the loop below writes.
            PulseConfigMS1 = new PulseConfigs[40];
            // i takes the values 2, 6, 10 and so on up to 38, which is ten passes. Each pass
            // writes slots i-2 to i+1: the first pass fills 0 to 3 and the last fills 36 to 39, so
            // no slot stays null. A different start, step or bound would leave gaps or run past
            // slot 39.
            for (int i = 2; i < 42; i += 4)
            {
                PulseConfigs TBSm1 = new PulseConfigs();
                string TBSm1_Pre = "0";
                string TBSm1_Post = "9.8";
                TBSm1.Pulsetype = "Biphasic";
                TBSm1.Duration = "0.2";
                TBSm1.Intensity = "-10";
                TBSm1.Pre = TBSm1_Pre;
                TBSm1.Post = TBSm1_Post;
                PulseConfigMS1[i - 2] = TBSm1;

                PulseConfigs TBSm2 = new PulseConfigs();
                string TBSm2_Pre = "0";
                string TBSm2_Post = "9.8";
                TBSm2.Pulsetype = "Biphasic";
                TBSm2.Duration = "0.2";
                TBSm2.Intensity = "-10";
                TBSm2.Pre = TBSm2_Pre;
                TBSm2.Post = TBSm2_Post;
                PulseConfigMS1[i - 1] = TBSm2;

                PulseConfigs TBSm3 = new PulseConfigs();
                string TBSm3_Pre = "0";
                string TBSm3_Post = "9.8";
                TBSm3.Pulsetype = "Biphasic";
                TBSm3.Duration = "0.2";
                TBSm3.Intensity = "-10";
                TBSm3.Pre = TBSm3_Pre;
                TBSm3.Post = TBSm3_Post;
                PulseConfigMS1[i] = TBSm3;

                // The fourth pulse of each group has Post 169.80 instead of 9.8. One group
                // therefore adds up to 10 + 10 + 10 + 170 = 200, and ten groups to 2000.
                PulseConfigs TBS = new PulseConfigs();
                string TBS_Pre = "0";
                string TBS_Post = "169.80";
                TBS.Pulsetype = "Biphasic";
                TBS.Duration = "0.2";
                TBS.Intensity = "-10";
                TBS.Pre = TBS_Pre;
                TBS.Post = TBS_Post;
                PulseConfigMS1[i + 1] = TBS;
            }

            PulseConfigMS2 = new PulseConfigs[0];
            hpfhz = "1"; //20180606
            lpfhz = "None";
            oscilloX = "20";
            oscilloY = "25";
            SelectedX = "0.1";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 1;

            repeatAll = 0;
            enableStep1 = 1;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";
        }

        //Culture Settings
        public void setEP_Culture()
        {
            // Builds its own single pulses instead of calling setbaselineStim: Duration 0.1,
            // Intensity -20 and Post 99.9, which add up to 100 with Pre 0. It also sets an
            // interval of 5, 100 traces and a high-pass value of 100, and assigns hyouziStep
            // itself.
            tracetime = 0.1;
            tracetimeinterval = 5; //20180606

            trace = 100;

            PulseConfigs ManualSetS1 = new PulseConfigs();
            PulseConfigS1 = new PulseConfigs[1];

            string ManualSetS1_Pre = "0";
            string ManualSetS1_Post = "99.9";
            ManualSetS1.Pulsetype = "Biphasic";
            ManualSetS1.Duration = "0.1";
            ManualSetS1.Intensity = "-20";
            ManualSetS1.Pre = ManualSetS1_Pre;
            ManualSetS1.Post = ManualSetS1_Post;
            PulseConfigS1[0] = ManualSetS1;

            PulseConfigs ManualSetS2 = new PulseConfigs();
            PulseConfigS2 = new PulseConfigs[1];

            string ManualSetS2_Pre = "0";
            string ManualSetS2_Post = "99.9";
            ManualSetS2.Pulsetype = "Biphasic";
            ManualSetS2.Duration = "0.1";
            ManualSetS2.Intensity = "-20";
            ManualSetS2.Pre = ManualSetS2_Pre;
            ManualSetS2.Post = ManualSetS2_Post;
            PulseConfigS2[0] = ManualSetS2;

            hpfhz = "100";

            lpfhz = "None";

            PulseConfigMS1 = new PulseConfigs[0];

            PulseConfigMS2 = new PulseConfigs[0];

            oscilloX = "10";
            oscilloY = "25";
            SelectedX = "0.05";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 1;

            repeatAll = 0;
            enableStep1 = 1;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";

            hyouziStep = -1;//20180701追加 store step value
        }

     

        public void setStraightpacing()
        {
            // Records one trace of 600 with no interval and ten identical pulses per channel. It
            // is the only preset that sets repeatAll to 1.
            tracetime = 600;
            tracetimeinterval = 0;
            trace = 1;
            PulseConfigS1 = new PulseConfigs[10];
            PulseConfigS2 = new PulseConfigs[10];

            PulseConfigs ManualSet1 = new PulseConfigs(); 

            // Each pass builds separate pulses for S1 and S2 at the same index. Pre 0, Duration
            // 0.6 and Post 999.4 add up to 1000 per pulse, and 10000 over the ten pulses.
            for (int i = 0; i < 10; i++)
            {
                PulseConfigs ManualSetS1 = new PulseConfigs();
                string ManualSetS1_Pre = "0";
                string ManualSetS1_Post = "999.4";
                ManualSetS1.Pulsetype = "Biphasic";
                ManualSetS1.Duration = "0.6";
                ManualSetS1.Intensity = "-10";
                ManualSetS1.Pre = ManualSetS1_Pre;
                ManualSetS1.Post = ManualSetS1_Post;
                PulseConfigS1[i] = ManualSetS1;

                PulseConfigs ManualSetS2 = new PulseConfigs();
                string ManualSetS2_Pre = "0";
                string ManualSetS2_Post = "999.4";
                ManualSetS2.Pulsetype = "Biphasic";
                ManualSetS2.Duration = "0.6";
                ManualSetS2.Intensity = "-10";
                ManualSetS2.Pre = ManualSetS2_Pre;
                ManualSetS2.Post = ManualSetS2_Post;
                PulseConfigS2[i] = ManualSetS2;
            }

            hpfhz = "0.1";

            lpfhz = "None";

            PulseConfigMS1 = new PulseConfigs[0];

            PulseConfigMS2 = new PulseConfigs[0];

            oscilloX = "500";
            oscilloY = "50";
            SelectedX = "10";
            SelectedYp = "50";
            SelectedYm = "-50";
            Mode = 0;

            repeatAll = 1;
            enableStep1 = 1;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";

            hyouziStep = -1;//20180701追加 store step value
        }

        public void setERP()
        {
            // Builds eleven pulses per channel of three kinds: slot 0 with Pre and Post 0, slots 1
            // to 9 from the loop, and slot 10 written after the loop. The loop bound of 10 stops
            // before the last slot so that slot can be set differently.
            tracetime = 15;
            tracetimeinterval = 30;
            trace = 1; 

            PulseConfigS1 = new PulseConfigs[11];
            PulseConfigS2 = new PulseConfigs[11];

            PulseConfigs ManualSet1 = new PulseConfigs();
            string S1ManualSet1_Pre = "0";
            string S1ManualSet1_Post = "0";
            ManualSet1.Pulsetype = "Biphasic";
            ManualSet1.Duration = "0.6";
            ManualSet1.Intensity = "-10";
            ManualSet1.Pre = S1ManualSet1_Pre;
            ManualSet1.Post = S1ManualSet1_Post;
            PulseConfigS1[0] = ManualSet1;

            PulseConfigs ManualSet2 = new PulseConfigs();
            string S2ManualSet1_Pre = "0";
            string S2ManualSet1_Post = "0";
            ManualSet2.Pulsetype = "Biphasic";
            ManualSet2.Duration = "0.6";
            ManualSet2.Intensity = "-10";
            ManualSet2.Pre = S2ManualSet1_Pre;
            ManualSet2.Post = S2ManualSet1_Post;
            PulseConfigS2[0] = ManualSet2;

            // Slots 1 to 9 each have Pre 999.4 plus Duration 0.6, which adds up to 1000. The inner
            // braces only scope the Pre and Post locals, so the same names can be reused for both
            // channels.
            for (int i = 1; i < 10; i++)
            {
                PulseConfigs ManualSetMT = new PulseConfigs();
                {
                    string Pre = "999.4";
                    string Post = "0";
                    ManualSetMT.Pulsetype = "Biphasic";
                    ManualSetMT.Duration = "0.6";
                    ManualSetMT.Intensity = "-10";
                    ManualSetMT.Pre = Pre;
                    ManualSetMT.Post = Post;
                }
                PulseConfigS1[i] = ManualSetMT;

                PulseConfigs ManualSetMS1 = new PulseConfigs();
                {
                    string Pre = "999.4";
                    string Post = "0";

                    ManualSetMS1.Pulsetype = "Biphasic";
                    ManualSetMS1.Duration = "0.6";
                    ManualSetMS1.Intensity = "-10";
                    ManualSetMS1.Pre = Pre;
                    ManualSetMS1.Post = Post;
                }
               PulseConfigS2[i] = ManualSetMS1;
            }

                // The last slot keeps the total of 1000 but splits it as Pre 899.4 plus 0.6 plus
                // Post 100. As in the loop, each channel gets its own instance.
                PulseConfigs ManualSetMTe = new PulseConfigs();
            {

                string Post = "100"; 
                string Pre = "899.4"; 
                ManualSetMTe.Pulsetype = "Biphasic";
                ManualSetMTe.Duration = "0.6";
                ManualSetMTe.Intensity = "-10";
                ManualSetMTe.Pre = Pre;
                ManualSetMTe.Post = Post;
            }
            PulseConfigS1[10] = ManualSetMTe;

                PulseConfigs ManualSetMSe1 = new PulseConfigs();
            {
                string Post = "100"; 
                string Pre = "899.4"; 

                ManualSetMSe1.Pulsetype = "Biphasic";
                ManualSetMSe1.Duration = "0.6";
                ManualSetMSe1.Intensity = "-10";
                ManualSetMSe1.Pre = Pre;
                ManualSetMSe1.Post = Post;
            }
            PulseConfigS2[10] = ManualSetMSe1;

            hpfhz = "0.1";

            lpfhz = "None";

            PulseConfigMS1 = new PulseConfigs[0];

            PulseConfigMS2 = new PulseConfigs[0];

            oscilloX = "500";
            oscilloY = "50";
            SelectedX = "10";
            // Uses wider vertical limits of 100 and -100, where the other presets use 50 and -50.
            SelectedYp = "100";
            SelectedYm = "-100";
            Mode = 0;
           
            repeatAll = 0;
            enableStep1 = 1;
            enableStep2 = 0;
            byrepf1 = 0;
            byrepf2 = 0;
            increase = "";
            inputRange = "10000";

            hyouziStep = -1;//20180701追加 store step value
        }

    }
}
