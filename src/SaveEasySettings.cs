/*
 * Keeps a snapshot of acquisition settings so they can be read back later. saveMemory stores the
 * scalar options directly in public fields. It also copies the S1 and S2 pulse arrays of three
 * PulseParameters objects, Step1, Step2 and Manual, into newly built PulseConfigs arrays. The
 * constructor marks an empty snapshot with aftersave 0 and every channel at -1, and saveMemory
 * sets aftersave to 1 as its last step. Calling saveMemory again replaces every field it writes,
 * including all six arrays.
 */
namespace MelleVik
{
    public class SaveEasySettings
    {
        /// <summary>
        /// Holds 0 from the constructor until saveMemory completes, then 1. If saveMemory throws
        /// part way through, this stays 0 while some fields have already been overwritten.
        /// </summary>
        public byte aftersave;
        public double tracetime;
        public double tracetimeinterval;
        public int trace;
        /// <summary>
        /// Scratch slots used only inside saveMemory's copy loops to carry one pulse's values to
        /// its copy. Afterwards they hold the values of the last pulse copied.
        /// </summary>
        string duration;
        string intensity;
        string pre;
        string post;
        public string hpfhz; 
        public string lpfhz;
        public string oscilloX; 
        public string oscilloY; 
        public string SelectedX; 
        public string SelectedYp; 
        public string SelectedYm;
        public int Mode;

        /// <summary>
        /// Taken from Step1's auto-increment strings; the pair with the Step2 suffix comes from
        /// Step2.
        /// </summary>
        public string increaseS1; 
        public string increaseS2; 

        //Step2 Easy Settings保存時の追加
        public string increaseS1Step2;
        public string increaseS2Step2;
        public string inputRange;
        /// <summary>
        /// Each entry is a new PulseConfigs built by saveMemory, not a reference into the source
        /// arrays.
        /// </summary>
        public PulseConfigs[] PulseConfigS1Step1;
        public PulseConfigs[] PulseConfigS2Step1;

        public PulseConfigs[] PulseConfigS1Step2;
        public PulseConfigs[] PulseConfigS2Step2;

        public PulseConfigs[] PulseConfigS1Manual;
        public PulseConfigs[] PulseConfigS2Manual;
        /// <summary>
        /// Step1's by-repetition increment flags; the pair with the Step2 suffix holds Step2's.
        /// </summary>
        public byte byrepf1; 
        public byte byrepf2; 

        public byte byrepf1Step2;
        public byte byrepf2Step2;
        public byte enableStep1;
        public byte enableStep2;
        public byte repeatAllStep1;
        public byte repeatAllStep2;

        //stimch
        public int stimChS1;
        public int stimChS2;

        /// <summary>
        /// Stays -1 from the constructor until saveMemory copies the S1Ch and S2Ch of Step1, Step2
        /// and Manual.
        /// </summary>
        public int stimChS1Step2;
        public int stimChS2Step2;

        public int stimChS1Manual;
        public int stimChS2Manual;

        /// <summary>
        /// saveMemory passes these flags through unchanged; the constructor starts them at 0.
        /// </summary>
        public byte oscilloautoscale;
        public byte RawUpautoscale;
        public byte Freqpautoscale;

        /// <summary>
        /// Starts at 1 in the constructor and is overwritten with hyouziStep1 by saveMemory.
        /// </summary>
        public int hyouziStep;//20180701追加 store step value

        /// <summary>
        /// Stores every argument as given, with no checks; timesec and timeinterval widen from
        /// float to double. Step1, Step2 and Manual, their PulseConfigS1 and PulseConfigS2 arrays,
        /// and every element of those arrays must be non-null, because each loop reads .Length and
        /// each element's fields. An empty array produces an empty copy.
        /// </summary>
        public void saveMemory(float timesec, float timeinterval, int repeat, string hpfhz1, string lpfhz1, string oscilloX1, string oscilloY1, string SelectedX1, string SelectedYp1, string SelectedYm1, int mode, string inputrange, PulseParameters Step1, PulseParameters Step2, PulseParameters Manual, byte enablestep1, byte enablestep2, byte repeatAllstep1, byte repeatAllstep2, byte oscilloautoscale1, byte RawUpautoscale1, int hyouziStep1, byte Freqpautoscale1)
        {
            tracetime = timesec; 
            tracetimeinterval = timeinterval; 
            trace = repeat;
            hpfhz = hpfhz1;
            lpfhz = lpfhz1;

            oscilloX = oscilloX1; 
            oscilloY = oscilloY1; 
            oscilloautoscale = oscilloautoscale1;
            RawUpautoscale = RawUpautoscale1;
            Freqpautoscale = Freqpautoscale1;
            SelectedX = SelectedX1; 
            SelectedYp = SelectedYp1; 
            SelectedYm = SelectedYm1; 
            Mode = mode;
            inputRange = inputrange;

            enableStep1 = enablestep1; 
            enableStep2 = enablestep2; 

            repeatAllStep1 = repeatAllstep1; 
            repeatAllStep2 = repeatAllstep2; 
            hyouziStep = hyouziStep1;//20180701追加 store step value

            //StimのStim1にコピー
            PulseConfigS1Step1 = new PulseConfigs[Step1.PulseConfigS1.Length];
            // S1 is one reused reference that all six loops point at the current source pulse;
            // each copy is always a new object. Only Pulsetype, Duration, Intensity, Pre and Post
            // are carried over.
            PulseConfigs S1 = new PulseConfigs();
            for (int i = 0; i < Step1.PulseConfigS1.Length; i++)
            {
                PulseConfigs S1Step1 = new PulseConfigs() ;
                S1 = Step1.PulseConfigS1[i];
                duration = S1.Duration;
                intensity = S1.Intensity;
                pre = S1.Pre;
                post = S1.Post;
                S1Step1.Pulsetype = S1.Pulsetype;
                S1Step1.Duration = duration;
                S1Step1.Intensity = intensity;
                S1Step1.Pre = pre;
                S1Step1.Post = post;
                PulseConfigS1Step1[i] = S1Step1;
            }
                // Step1's S2 train goes to PulseConfigS2Step1. The next four loops do the same
                // copy for Step2 and Manual.
                PulseConfigS2Step1 = new PulseConfigs[Step1.PulseConfigS2.Length];
            for (int i = 0; i < Step1.PulseConfigS2.Length; i++)
            {
                PulseConfigs S2Step1 = new PulseConfigs();
                S1 = Step1.PulseConfigS2[i];
                duration = S1.Duration;
                intensity = S1.Intensity;
                pre = S1.Pre;
                post = S1.Post;
                S2Step1.Pulsetype = S1.Pulsetype;
                S2Step1.Duration = duration;
                S2Step1.Intensity = intensity;
                S2Step1.Pre = pre;
                S2Step1.Post = post;
                PulseConfigS2Step1[i] = S2Step1;
            }

            PulseConfigS1Step2 = new PulseConfigs[Step2.PulseConfigS1.Length];
            for (int i = 0; i < Step2.PulseConfigS1.Length; i++)
            {
                PulseConfigs S1Step2 = new PulseConfigs();
                S1 = Step2.PulseConfigS1[i];
                duration = S1.Duration;
                intensity = S1.Intensity;
                pre = S1.Pre;
                post = S1.Post;
                S1Step2.Pulsetype = S1.Pulsetype;
                S1Step2.Duration = duration;
                S1Step2.Intensity = intensity;
                S1Step2.Pre = pre;
                S1Step2.Post = post   ;
                PulseConfigS1Step2[i] = S1Step2;
            }
            PulseConfigS2Step2 = new PulseConfigs[Step2.PulseConfigS2.Length];
            for (int i = 0; i < Step2.PulseConfigS2.Length; i++)
            {
                PulseConfigs S2Step2 = new PulseConfigs();
                S1 = Step2.PulseConfigS2[i];
                duration = S1.Duration;
                intensity = S1.Intensity;
                pre = S1.Pre;
                post = S1.Post;
                S2Step2.Pulsetype = S1.Pulsetype;
                S2Step2.Duration = duration;
                S2Step2.Intensity = intensity;
                S2Step2.Pre = pre;
                S2Step2.Post = post;
                PulseConfigS2Step2[i] = S2Step2;
            }
            // Manual's trains are stored under the Manual field names; the loop variables named
            // Step3 hold these copies.
            PulseConfigS1Manual = new PulseConfigs[Manual.PulseConfigS1.Length];
            for (int i = 0; i < Manual.PulseConfigS1.Length; i++)
            {
                PulseConfigs S1Step3 = new PulseConfigs();
                S1 = Manual.PulseConfigS1[i];
                duration = S1.Duration;
                intensity = S1.Intensity;
                pre = S1.Pre;
                post = S1.Post;
                S1Step3.Pulsetype = S1.Pulsetype;
                S1Step3.Duration = duration;
                S1Step3.Intensity = intensity;
                S1Step3.Pre = pre;
                S1Step3.Post = post;
                PulseConfigS1Manual[i] = S1Step3;
            }
            PulseConfigS2Manual = new PulseConfigs[Manual.PulseConfigS2.Length];
            for (int i = 0; i < Manual.PulseConfigS2.Length; i++)
            {
                PulseConfigs S2Step3 = new PulseConfigs();
                S1 = Manual.PulseConfigS2[i];
                duration = S1.Duration;
                intensity = S1.Intensity;
                pre = S1.Pre;
                post = S1.Post;
                S2Step3.Pulsetype = S1.Pulsetype;
                S2Step3.Duration = duration;
                S2Step3.Intensity = intensity;
                S2Step3.Pre = pre;
                S2Step3.Post = post;
                PulseConfigS2Manual[i] = S2Step3;
            }

            //incrementのstringを追加
            increaseS1 = Step1.autoincrementS1; 
            increaseS2 = Step1.autoincrementS2;
            increaseS1Step2 = Step2.autoincrementS1; 
            increaseS2Step2 = Step2.autoincrementS2;

            // The by-repetition flags come from Step1 and Step2 only, while the channel numbers
            // below also come from Manual.
            byrepf1 = Step1.addIncrementByRepS1;
            byrepf2 = Step1.addIncrementByRepS2; 
            byrepf1Step2 = Step2.addIncrementByRepS1;
            byrepf2Step2 = Step2.addIncrementByRepS2;

            stimChS1 = Step1.S1Ch;
            stimChS2 = Step1.S2Ch;
            stimChS1Step2 = Step2.S1Ch;
            stimChS2Step2 = Step2.S2Ch;
            stimChS1Manual = Manual.S1Ch;
            stimChS2Manual = Manual.S2Ch;

            // Set last, so it becomes 1 only after every copy above has succeeded.
            aftersave = 1;
        }

        public SaveEasySettings()
        {
            // Array, string and other numeric fields keep their defaults of null or 0 until
            // saveMemory runs.
            aftersave = 0;
            repeatAllStep1 = 0;
            repeatAllStep2 = 0;
            stimChS1 = -1; 
            stimChS2 = -1;
            stimChS1Step2 = -1;
            stimChS2Step2 = -1;
            stimChS1Manual = -1;
            stimChS2Manual = -1;
            oscilloautoscale = 0;
            RawUpautoscale = 0;
            Freqpautoscale = 0;
            hyouziStep = 1;

        }
    }
}
