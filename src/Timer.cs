using System;

namespace MelleVik
{
    /// <summary>
    /// The clock of a recording: the time within the current trace and since the start, the
    /// trace, step and block counters, and the date a recording file is stamped with. The
    /// acquisition loop advances it by one 500 ms block at a time. Times are in seconds.
    /// </summary>
    public class Timer
    {
        private double traceTime;    // length of one trace
        private double interval;     // from the start of one trace to the start of the next
        private double traceMax;     // traces in the protocol
        private double maxStepNum;   // steps taken in turn, one a trace (step 1, step 2)
        private double time;         // within the current trace
        private double keikaTime;    // since the recording started
        private double traceOffset;  // keikaTime at the start of the current trace
        private double nowtrace;
        private int nowblock;
        private int step;
        private int loop;
        private string year = "", month = "", day = "", hour = "", minute = "", second = "", msec = "";

        public Timer(double traceTime, double interval, double traceMax, double maxStepNum)
        {
            this.traceTime = traceTime;
            this.interval = interval;
            this.traceMax = traceMax;
            this.maxStepNum = maxStepNum;
            loop = 1;
        }

        public double getTime() { return time; }
        public double getKeikaTime() { return keikaTime; }
        public double getnowtrace() { return nowtrace; }
        public double getTraceMax() { return traceMax; }
        public int getnowblock() { return nowblock; }
        public int getStep() { return step; }
        public int getMaxStepNum() { return (int)maxStepNum; }

        /// <summary>How many times the current step has come round, counting from 1.</summary>
        public int getLoop() { return loop; }

        public double getRemainingTime() { return traceTime - time; }
        public double getRemainingTrace() { return traceMax - nowtrace; }

        /// <summary>The start of the current trace on the recording's clock, in milliseconds.</summary>
        public double getTraceOffsetMsec() { return traceOffset * 1000.0; }

        public void setTraceOffsetMsec(double keikaTime) { traceOffset = keikaTime; }

        /// <summary>
        /// Time left in the whole protocol, as hh:mm:ss: the rest of this trace and one interval
        /// for each trace still to come.
        /// </summary>
        public string getTimeRemaining()
        {
            double rest = getRemainingTime() + Math.Max(0.0, traceMax - nowtrace - 1) * interval;
            TimeSpan span = TimeSpan.FromSeconds(Math.Max(0.0, Math.Ceiling(rest)));
            return ((int)span.TotalHours).ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
        }

        public void Plus500ms() { time += 0.5; }
        public void PlusKeikaTime() { keikaTime += 0.5; }
        public void Plusblock() { nowblock++; }
        public void PlusTrace() { nowtrace++; }

        /// <summary>Moves on to the next step; after the last step the first comes round again.</summary>
        public void PlusStep()
        {
            step++;
            if (step >= maxStepNum)
            {
                step = 0;
                loop++;
            }
        }

        /// <summary>Starts a new trace: its time and block count go back to zero.</summary>
        public void ResetTimer()
        {
            time = 0;
            nowblock = 0;
        }

        public void setYear(string value) { year = value; }
        public void setMonth(string value) { month = value; }
        public void setDay(string value) { day = value; }
        public void setHour(string value) { hour = value; }
        public void setMinute(string value) { minute = value; }
        public void setSecond(string value) { second = value; }
        public void setMsec(string value) { msec = value; }
        public string getYear() { return year; }
        public string getMonth() { return month; }
        public string getDay() { return day; }
        public string getHour() { return hour; }
        public string getMinute() { return minute; }
        public string getSecond() { return second; }
        public string getMsec() { return msec; }
    }
}
