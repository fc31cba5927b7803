/*
 * Holds stimulus pulse settings for two outputs, S1 and S2: amplitude arrays, pulse array lengths,
 * stimulus channels and their increments, the repeat count, per-pulse PulseConfigs and
 * auto-increment settings. The three Out methods print one amplitude array to the console, one
 * value per line.
 */
using System;

namespace MelleVik
{
    public class PulseParameters
    {
        public float[] PulseAmplitudeAry;   // S1の振幅の格納変数(全インクリメントして格納されている)
        public float[] PulseAmplitudeAryS2; // S2の振幅の格納変数
        public float[] PulseAmplitudeAryS1S2; // S1S2の格納変数(f1p+開始値-終了値)
        public int[] AryLengthS1, AryLengthS2; // S1とS2のパルス配列数

        public int S1ChAddNum;  // S1の増加値
        public int S2ChAddNum;  // S2の増加値
        public int S1Ch, S2Ch;  // 刺激のチャンネル
        public int repeat;  //繰り返し数



        public PulseConfigs[] PulseConfigS1;
        public PulseConfigs[] PulseConfigS2;

        public byte addIncrementByRepS1, addIncrementByRepS2; //繰り返しごとに増分を加える
        public string autoincrementS1, autoincrementS2;
        public float autoincrementS1float;
        public float autoincrementS2float;

        public byte repeatAll;

        public void OutPulseAmplitueAry()
        {
            // Prints PulseAmplitudeAry one value per line. An empty array prints nothing. The
            // field must be assigned first, because the constructor leaves it null.
            float[] pulseAmpi = PulseAmplitudeAry;
            int i = 0;
            if(0<pulseAmpi.Length)
            {
                do
                {
                    Console.WriteLine(pulseAmpi[i]);
                    i++;
                    pulseAmpi = PulseAmplitudeAry;
                }while(i< pulseAmpi.Length);
            }
        }

        public void OutPulseAmplitueAryF2()
        {
            // Prints PulseAmplitudeAryS2 in the same way.
            float[] pulseAmpi = PulseAmplitudeAryS2;
            int i = 0;
            if (0 < pulseAmpi.Length)
            {
                do
                {
                    Console.WriteLine(pulseAmpi[i]);
                    i++;
                    pulseAmpi = PulseAmplitudeAryS2;
                } while (i < pulseAmpi.Length);
            }
        }
        public void OutPulseAmplitueAryF1F2()
        {
            float[] pulseAmpi = PulseAmplitudeAryS1S2;

            int i = 0;

            if (0 < pulseAmpi.Length)
            {
                do
                {
                    Console.WriteLine(pulseAmpi[i]);
                    i++;
                    pulseAmpi = PulseAmplitudeAryS1S2;
                } while (i < pulseAmpi.Length);
            }
        }

        public PulseParameters()
        {
            // Sets the channel numbers, their increments and the flags to 0. The arrays, strings
            // and repeat keep their defaults until the caller assigns them.
            S1ChAddNum = 0;
            S2ChAddNum = 0;
            S1Ch = 0;
            S2Ch = 0;

            addIncrementByRepS1 = 0x00;
            addIncrementByRepS2 = 0x00;

            repeatAll = 0;
        }
    }
}
