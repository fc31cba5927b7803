using System;

namespace MelleVik
{
    public partial class MED16Form
    {
        /// <summary>
        /// Sets up a run from the Rec or Play button: the protocol's clock (trace time, interval
        /// and traces from the boxes, Step 2 taken in turn when it is enabled), the steps'
        /// increments by repetition from their texts, the input task,
        /// the DC offset, filters, thresholds and EP cursors, and, when recording in the "Entry
        /// (16 bit)" format, the recording file "yyyyMMdd_HHhmmmsss_" + name + ".endat" in the
        /// export folder. Then the first tick starts the acquisition loop.
        /// </summary>
        private void AcquisitionSetUp()
        {
            float traceTime = getgoukeiTraceTime();
            float interval = getgoukeiTraceTimeIn();
            int traceMax = int.Parse(comboBoxTrace.Text);
            timer = new Timer(traceTime / 1000.0, interval / 1000.0, traceMax, CheckStep2Enable.Checked ? 2 : 1);
            DateTime now = DateTime.Now;
            timer.setYear(now.Year.ToString());
            timer.setMonth(now.Month.ToString("00"));
            timer.setDay(now.Day.ToString("00"));
            timer.setHour(now.Hour.ToString("00"));
            timer.setMinute(now.Minute.ToString("00"));
            timer.setSecond(now.Second.ToString("00"));
            timer.setMsec(now.Millisecond.ToString());
            tracetimems = traceTime;
            goukeiZikann = traceTime / 1000f;
            intervalAll = interval / 1000f;
            IntervalTime = 0f;
            KyuusiTyuu = 0;
            stimStop = 0;
            Step1PP.autoincrementS1float = (float)getDoubleParse(Step1PP.autoincrementS1);
            Step1PP.autoincrementS2float = (float)getDoubleParse(Step1PP.autoincrementS2);
            Step2PP.autoincrementS1float = (float)getDoubleParse(Step2PP.autoincrementS1);
            Step2PP.autoincrementS2float = (float)getDoubleParse(Step2PP.autoincrementS2);

            acquisition.setInputRange(double.Parse(comboInputRange.Text));
            if (acquisition.AITask() == 1)
            {
                ShowAlertForm alertForm = new ShowAlertForm("The acquisition has stopped due to a sampling error.");
                finishMethod();
                alertForm.ShowDialog();
                return;
            }
            DCOffsetKeisann();
            LPF = isFilterComboBoxNoneLPF(comboBoxLPF) != 0 ? 0 : 1;
            HPF = isFilterComboBoxNoneHPF(comboBoxHPF) != 0 ? 0 : 1;
            acquisition.setFilter(getFilterComboBoxValueLPF(comboBoxLPF), getFilterComboBoxValueHPF(comboBoxHPF), LPF, HPF);
            acquisition.setThresh(yPThreshAry, yMThreshAry, PostAry);
            acquisition.setEP(EPThreshAry1, EPThreshAry2);
            acquisition.Initialize();
            acquisition.timer = timer;
            if (rectf != 0 && acquisition.endatExportOn != 0)
            {
                string name = timer.getYear() + timer.getMonth() + timer.getDay() + "_" + timer.getHour() + "h" + timer.getMinute() + "m" + timer.getSecond() + "s_";
                acquisition.fileopen(textBoxExportDire.Text + "\\" + name + textBoxExportfilename.Text + ".endat", (int)Math.Ceiling(traceTime / 500.0), (int)traceTime, timer);
            }
            StimTimer_Tick_First();
        }

        /// <summary>
        /// The first tick of a run, at its start or when it goes on after a pause: the stimulus of
        /// the first trace is made ready (TimerStart has already done so for a later trace), and
        /// the acquisition loop takes over until the run ends or is paused.
        /// </summary>
        private void StimTimer_Tick_First()
        {
            if (timer.getnowtrace() == 0)
            {
                getStimPatternArray();
                poTaskStimChSelect();
            }
            AcquisitionLoop();
        }
    }
}
