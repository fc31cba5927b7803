/*
 * Handles the stimulus side of the form. A unit change re-applies a pulse configuration to channel
 * S1 or S2 and redraws it, and double-clicking the timeline fits its x range to the longest
 * stimulus array. Choosing an easy-setting preset first stores the values on screen into the
 * memory of the preset being left, then fills the controls from the chosen preset's memory or its
 * defaults. Trace times are kept as totals in seconds and split into hour, minute and second boxes
 * on load. The pulse builders turn lists of text-based pulse configs into sample arrays at 20
 * samples per unit of Pre, Duration and Post, and record per-pulse lengths and a pulse count on a
 * PulseParameters object. The autoscale reads those counts and lengths, so the arrays must be
 * built before it runs, and EasySettingPreName must name the preset whose values are on screen.
 */
using System;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class RALROVIK16Form : Form
    {
        /// <summary>
        /// Re-applies the step-2 pulse controls when the unit changes, using the step combo to pick
        /// the channel. Only the exact text "S1" passes index 0 and redraws with drawStimF1. Any
        /// other text, including an empty one, passes index 1 and redraws with drawStimF2. The
        /// redraw comes after setPulseConfig, so it reads getNowStep() only once the new settings
        /// have been applied.
        /// </summary>
        private void comboBoxUnit2_SelectedIndexChanged(object sender, EventArgs e)
        {
            String stis1 = "S1";
           if (comboStep2F.Text.Equals(stis1))
            {
                setPulseConfig(Step2PP, 0, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2,textBoxPre2,textBoxPost2);
                drawStimF1(getNowStep());
            }
            else
            {
                setPulseConfig(Step2PP, 1, comboBoxPulse2, comboBoxUnit2, textBoxDurationTrain2, textBoxIntensity2, textBoxPre2, textBoxPost2);
                drawStimF2(getNowStep());
            }
        }


        /// <summary>
        /// Follows the same pattern as comboBoxUnit2_SelectedIndexChanged for the M controls, with
        /// StepMPP as the target and comboMNL choosing between index 0 ("S1" exactly) and index 1
        /// (anything else).
        /// </summary>
        private void comboBoxUnitM_SelectedIndexChanged(object sender, EventArgs e)
        {
            String stism1 = "S1";
            if (comboMNL.Text.Equals(stism1))
            {
                setPulseConfig(StepMPP, 0, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
                drawStimF1(getNowStep());
            }
            else
            {
                setPulseConfig(StepMPP, 1, comboBoxPulseM, comboBoxUnitM, textBoxDurationTrainM, textBoxIntensityM, textBoxPreM, textBoxPostM);
                drawStimF2(getNowStep());
            }
        }


        /// <summary>
        /// 軸を押したときに設定されている最大値にする
        /// </summary>
        private void Stimautoscale()
        {
            // S1ChAddNum and S2ChAddNum hold the pulse counts that the builders below store, so a
            // zero count means that channel has no waveform.
            PulseParameters step = getNowStep();
            int step2a = step.S1ChAddNum;
            int step2b = step.S2ChAddNum;
            float[] ControlSt2 ,ControlSt1;
            ControlSt2 = step.PulseAmplitudeAryS2;
            ControlSt1 = step.PulseAmplitudeAry;
            // When both channels have pulses, the longer sample array sets the span so that
            // neither waveform is cut off, and a tie uses the S1 length. The x maximum is the
            // sample count times 5e-05 with five decimals: 70 samples give "0.00350" and 2000 give
            // "0.10000".
            if (!(step2a == 0 || step2b ==0))
            {
                ControlSt2 = step.PulseAmplitudeAryS2;
                ControlSt1 = step.PulseAmplitudeAry;
                if (ControlSt1.Length < ControlSt2.Length)
                {
                    float times = ControlSt2.Length*5e-05f;
                    textBoxTimeLineXMax.Text = times.ToString("0.00000");
                }
                else
                {
                    float times = ControlSt1.Length*5e-05f;
                    textBoxTimeLineXMax.Text = times.ToString("0.00000");
                }
                textBoxTimeLineXMin.Text = "0";
            }
            else if (!(step2a == 0))
            {
                float times = step.PulseAmplitudeAry.Length * 5e-05f;
                textBoxTimeLineXMax.Text = times.ToString("0.00000");
                textBoxTimeLineXMin.Text = "0";
            }
            else if(!(step2b==0))
            {
                float times = step.PulseAmplitudeAryS2.Length * 5e-05f;
                textBoxTimeLineXMax.Text = times.ToString("0.00000");
                textBoxTimeLineXMin.Text = "0";
            }
            // Both redraws always run after the branches, whichever one was taken, including the
            // case where both counts are zero and the axis text was left untouched.
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());
        }


        /// <summary>
        /// Double-clicking the timeline resets its x range from 0 to the full stimulus length
        /// through Stimautoscale.
        /// </summary>
        private void pictureBoxTimeLine_DoubleClick(object sender, EventArgs e)
        {
          Stimautoscale();
        }


        /// <summary>
        /// Switching presets happens in two phases. First, the control values on screen are saved
        /// into the memory of the preset being left, which EasySettingPreName names. Then the
        /// controls are overwritten with the chosen preset. The save must come first because it
        /// reads the live controls that the load replaces. Any exception is written to the console
        /// and shown to the user, since a failure partway through can leave the controls partly updated.
        /// </summary>
        private void comboBoxEasySettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {


                //If statement occurs until it returns because of select index change even if it is forcibly changed by the program.
                if (!(EasySettingPreName.Equals("Custom")))
                {
                    //Execute #If Easy setting is custom not applicable
                    
                    //Trace time setting refers to the value before easing setting is changed
                    double tracetime = checkText(comboBoxInHours.Text) * 60d * 60d +
                        checkText(comboBoxInMin.Text) * 60d;
                    // The boxes pair across the variable names. tracetime sums the "In" hour and
                    // minute boxes and tracetimeinterval sums the plain ones, and each is then
                    // added to the seconds box of the same group. So Traced holds the
                    // Hours/Min/Sec total and Intervald holds the InHours/InMin/InSec total, which
                    // matches how setTraceTimeEasySetting fills those groups from tracetime and
                    // tracetimeinterval.
                    double tracetimeinterval = checkText(comboBoxHours.Text) * 60d * 60d +
                        checkText(comboBoxMin.Text) * 60d;
                    // Totals are rounded to one decimal. For example, hours "1", minutes "2" and
                    // seconds "3.27" give 3600 + 120 + 3.27 = 3723.27, which is saved as 3723.3.
                    float Intervald = ((float)Math.Round(checkText(comboBoxInSec.Text) + tracetime, 1));
                    float Traced = ((float)Math.Round(checkText(comboBoxSec.Text) + tracetimeinterval, 1));
                    
                    // The (Int32) cast drops any fractional part of the trace count before it is
                    // saved.
                    int Tracetimes =((Int32)checkText(comboBoxTrace.Text));
                    // Each preset name maps to its own save object. The names are distinct, so at
                    // most one saveMemory call runs, and a previous name that matches none of them
                    // saves nothing. Convert.ToByte turns each enable checkbox into 1 when checked
                    // and 0 otherwise.
                    if (EasySettingPreName.Equals("EP - baseline"))
                    {
                        //Save the custom settings of ep - baseline
                        saveEasySettingsEp_baseline.saveMemory(
                      Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                      RawXaxis,RawYaxis ,RawUpXaxis,textBoxRawYMax.Text,textBoxRawYMin.Text,Mode
                      , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                      , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                      Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);

                    }
                    if (EasySettingPreName.Equals("EP - culture")) {
                        //Save the custom settings of EP - culture
                        saveEasySettingsEp_culture.saveMemory(
                        Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                        RawXaxis,RawYaxis, RawUpXaxis, textBoxRawYMax.Text,textBoxRawYMin.Text, Mode
                        , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                        , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                        Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    
                    }
                    if (EasySettingPreName.Equals("EP - IO curve")) {
                        //Save your custom settings for IO Curve
                        saveEasySettingsEp_IOcurve.saveMemory(
                         Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                        RawXaxis,RawYaxis,RawUpXaxis,textBoxRawYMax.Text, textBoxRawYMin.Text, Mode
                        , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                        , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                        Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                       
                    }
                    if (EasySettingPreName.Equals("ERP")) {
                        //Save custom preferences as ERP
                        saveEasySettingsERP.saveMemory(
                        Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                        RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode
                        , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                        , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                        Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                        
                    }
                    if (EasySettingPreName.Equals("LTP - HFS")) {
                        //Save custom settings for LTP - HFS
                         saveEasySettingsLTP_HFS.saveMemory(
                         Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                         RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode
                         , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                         , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                         Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                       
                    }
                    if (EasySettingPreName.Equals("LTP - TBS")) {
                        //Save custom settings for LTP - TBS
                        saveEasySettingsLTP_TBS.saveMemory(
                        Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                        RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode
                        , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                        , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                        Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                       
                    }
                    if (EasySettingPreName.Equals("Spontaneous")) {
                        //Save custom settings as spontaneous
                        saveEasySettingsSpontaneous.saveMemory(
                        Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                        RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode
                        , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                        , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                        Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                        
                    }
                    if (EasySettingPreName.Equals("Straight pacing")) {
                        //Save custom settings as Pacing
                        saveEasySettingsStraightPacing.saveMemory(
                        Traced, Intervald, Tracetimes, comboBoxHPF.Text, comboBoxLPF.Text,
                        RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode
                        , comboInputRange.Text, Step1PP, Step2PP, StepMPP
                        , Convert.ToByte(CheckStep1Enable.Checked), Convert.ToByte(CheckStep2Enable.Checked),
                        Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                        
                    }
                }
                //Event occurs at change of selection item
                EasySettingPreName = comboBoxEasySettings.Text;

                // The previous name was replaced just above, so the next change saves into the
                // preset chosen now. Choosing "Custom" loads nothing and leaves the controls as
                // they are, and the next change then skips the save phase.
                if (!comboBoxEasySettings.Text.Equals("Custom"))
                {
                    //Easy setting execution when custom is not applicable
                    //Create an instance of EasySettings class
                    //Easy setting setting processing called once when select item is changed
                    EasySettings easysettings = new EasySettings();

                    // EasySettingSyokika runs before every preset load, whichever preset was
                    // chosen and whether or not saved values exist for it.
                    EasySettingSyokika();

                    // For every preset, a nonzero aftersave on its save object selects the values
                    // saved earlier, and zero selects the defaults from the matching EasySettings
                    // method. Both paths set trace times first, then pulses, then scale.
                    if (comboBoxEasySettings.Text.Equals("EP - baseline"))
                    {
                        if(saveEasySettingsEp_baseline.aftersave!=0)
                        { 
                        //When custom settings are applied, each setting is saved from the stored memory.
                         setTraceTimeEasySettingLoad(saveEasySettingsEp_baseline);
                        setPulseEasySettingLoad(saveEasySettingsEp_baseline);
                        setEasySettingScaleLoad(saveEasySettingsEp_baseline); 
                        }
                        else
                        {
                        easysettings.setEP_Baseline();
                        setTraceTimeEasySetting(easysettings);
                        setPulseEasySetting(easysettings);
                        setEasySettingScale(easysettings);
                        }
                    }
                    if (comboBoxEasySettings.Text.Equals("EP - culture"))
                    {
                        if (saveEasySettingsEp_culture.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveEasySettingsEp_culture);
                            setPulseEasySettingLoad(saveEasySettingsEp_culture);
                            setEasySettingScaleLoad(saveEasySettingsEp_culture);
                        }
                        else
                        {
                            easysettings.setEP_Culture();
                            setTraceTimeEasySetting(easysettings);
                            setPulseEasySetting(easysettings);
                            setEasySettingScale(easysettings);
                        }
                    }
                    if (comboBoxEasySettings.Text.Equals("EP - IO curve"))
                    {
                        if(saveEasySettingsEp_IOcurve.aftersave!=0)
                        { 
                        setTraceTimeEasySettingLoad(saveEasySettingsEp_IOcurve);
                        setPulseEasySettingLoad(saveEasySettingsEp_IOcurve);
                        setEasySettingScaleLoad(saveEasySettingsEp_IOcurve);  
                        }
                        else
                        {
                        easysettings.setEP_IOCurve();

                        setTraceTimeEasySetting(easysettings);
                        setPulseEasySetting(easysettings);
                        setEasySettingScale(easysettings);
                        }
                    }
                    if (comboBoxEasySettings.Text.Equals("ERP"))
                    {
                        if(saveEasySettingsERP.aftersave!=0)
                        { 
                        setTraceTimeEasySettingLoad(saveEasySettingsERP);
                        setPulseEasySettingLoad(saveEasySettingsERP);
                        setEasySettingScaleLoad(saveEasySettingsERP);  
                        }
                        else
                        {
                        easysettings.setERP();

                        setTraceTimeEasySetting(easysettings);
                        setPulseEasySetting(easysettings);
                        setEasySettingScale(easysettings);
                        }
                    }
                    if (comboBoxEasySettings.Text.Equals("LTP - HFS"))
                    {
                        if(saveEasySettingsLTP_HFS.aftersave!=0)
                        { 
                        setTraceTimeEasySettingLoad(saveEasySettingsLTP_HFS);
                        setPulseEasySettingLoad(saveEasySettingsLTP_HFS);
                        setEasySettingScaleLoad(saveEasySettingsLTP_HFS);  
                        }
                        else
                        {
                        // "LTP - HFS" takes its defaults from setEP_HFS, and "LTP - TBS" below
                        // takes its defaults from setEP_TBS.
                        easysettings.setEP_HFS();

                        setTraceTimeEasySetting(easysettings);
                        setPulseEasySetting(easysettings);
                        setEasySettingScale(easysettings);
                        }
                    }
                    if (comboBoxEasySettings.Text.Equals("LTP - TBS"))
                    {
                        if(saveEasySettingsLTP_TBS.aftersave!=0)
                        { 
                        setTraceTimeEasySettingLoad(saveEasySettingsLTP_TBS);
                        setPulseEasySettingLoad(saveEasySettingsLTP_TBS);
                        setEasySettingScaleLoad(saveEasySettingsLTP_TBS);  
                        }
                        else
                        {
                        easysettings.setEP_TBS();

                        setTraceTimeEasySetting(easysettings);
                        setPulseEasySetting(easysettings);
                        setEasySettingScale(easysettings);
                        }
                    }
                    if (comboBoxEasySettings.Text.Equals("Spontaneous"))
                    {
                        if(saveEasySettingsSpontaneous.aftersave!=0)
                        { 
                        setTraceTimeEasySettingLoad(saveEasySettingsSpontaneous);
                        setPulseEasySettingLoad(saveEasySettingsSpontaneous);
                        setEasySettingScaleLoad(saveEasySettingsSpontaneous);  
                        }
                        else
                        {
                        easysettings.setSpontaneous();

                        setTraceTimeEasySetting(easysettings);
                        setPulseEasySetting(easysettings);
                        setEasySettingScale(easysettings);
                        }
                    }
                    if (comboBoxEasySettings.Text.Equals("Straight pacing"))
                    {
                        if(saveEasySettingsStraightPacing.aftersave!=0)
                        { 
                        setTraceTimeEasySettingLoad(saveEasySettingsStraightPacing);
                        setPulseEasySettingLoad(saveEasySettingsStraightPacing);
                        setEasySettingScaleLoad(saveEasySettingsStraightPacing);  
                        }
                        else
                        {
                        // "Straight pacing" is the last name checked, so a selection matching none
                        // of the eight names runs only EasySettingSyokika.
                        easysettings.setStraightpacing();

                        setTraceTimeEasySetting(easysettings);
                        setPulseEasySetting(easysettings);
                        setEasySettingScale(easysettings);
                        }
                    }
                }

            }
            catch (Exception ex) { Console.WriteLine(ex); MessageBox.Show(this, ex.Message, comboBoxEasySettings.Text, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            // Runs after the try block, so it is reached whether or not an exception was caught.
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Writes a preset's defaults into the controls. tracetime goes to the Hours/Min/Sec boxes
        /// and tracetimeinterval goes to the InHours/InMin/InSec boxes, which is the pairing the
        /// save phase reads back. Negative totals are clamped to zero before splitting. For
        /// example, 3725.5 seconds gives hours 1, minutes 2 and seconds 5.5.
        /// </summary>
        private void setTraceTimeEasySetting(EasySettings easysettings)
        {
            //Trace time setting
            int trace = easysettings.trace;
            comboBoxTrace.Text = trace.ToString();

            double tracetime = easysettings.tracetime;
            if (tracetime < 0)
            {
                tracetime = 0;
            }
            //hour
            double  temp = Math.Floor(tracetime / 3600);
            // Subtracting whole hours leaves less than 3600, so minutes stay within 0 to 59, and
            // seconds stay below 60 with their fraction left unrounded.
            tracetime = tracetime - (temp * 3600);
            //min
            double tempmin = Math.Floor(tracetime / 60);
            //sec
             double tempsec = tracetime - (tempmin * 60);

            comboBoxSec.Text = tempsec.ToString();
            double getHyouziTimeMin = tempmin;
            comboBoxMin.Text = getHyouziTimeMin.ToString();
            double getHyouziTimehour = temp;
            comboBoxHours.Text = getHyouziTimehour.ToString();

            //(Trace interval setting)
            tracetime = easysettings.tracetimeinterval;
            if (tracetime < 0)
            {
                tracetime = 0;
            }
            temp = Math.Floor(tracetime / 3600);
            tracetime = tracetime - (temp * 3600);
            //min
            tempmin = Math.Floor(tracetime / 60);
            //sec
            double temptime = tracetime - (tempmin * 60);

            // The interval is split the same way, so 90 seconds shows as hours 0, minutes 1 and
            // seconds 30.
            comboBoxInSec.Text = temptime.ToString();

             //Time display of minute
            getHyouziTimeMin = tempmin;

            //Time display of minute
            comboBoxInMin.Text = getHyouziTimeMin.ToString();

            //Time display of hour
            double getHyouziTimehour1 = temp;
            comboBoxInHours.Text = getHyouziTimehour1.ToString();

            // The filter and input-range texts are copied exactly as the preset holds them.
            comboBoxHPF.Text = easysettings.hpfhz;
            comboBoxLPF.Text = easysettings.lpfhz;
            comboInputRange.Text = easysettings.inputRange;
            
            
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Performs the same split as setTraceTimeEasySetting but reads a saved preset, and it
        /// rounds the seconds to one decimal. Subtracting whole hours and minutes in double
        /// arithmetic can leave a tiny binary remainder, so a stored 3723.3 would not print cleanly
        /// without the rounding. With it, the display is 1 hour, 2 minutes and 3.3 seconds, which
        /// matches the one-decimal rounding applied on save.
        /// </summary>
        private void setTraceTimeEasySettingLoad(SaveEasySettings saveeasysettings)
        {

            //トレースの時間設定
            int trace = saveeasysettings.trace;
            comboBoxTrace.Text = trace.ToString();

            double tracetime = saveeasysettings.tracetime;
            if (tracetime < 0)
            {
                tracetime = 0;
            }
            //hour
            double temp = Math.Floor(tracetime / 3600);
            tracetime = tracetime - (temp * 3600);
            //min
            double tempmin = Math.Floor(tracetime / 60);
            //sec
            double tempsec = Math.Round(tracetime - (tempmin * 60), 1);


            comboBoxSec.Text = tempsec.ToString();

            //Time display of minute
            double getHyouziTimeMin = tempmin;

            //Time display of minute
            comboBoxMin.Text = getHyouziTimeMin.ToString();

            //Time display of hour
            double getHyouziTimehour = temp;
            comboBoxHours.Text = getHyouziTimehour.ToString();


            //トレースの時間間隔設定
            tracetime = saveeasysettings.tracetimeinterval;
            if (tracetime < 0)
            {
                tracetime = 0;
            }
            temp = Math.Floor(tracetime / 3600);
            tracetime = tracetime - (temp * 3600);
            //分
            tempmin = Math.Floor(tracetime / 60);
            //秒
            double temptime = Math.Round(tracetime - (tempmin * 60), 1);

            // The interval seconds are rounded the same way before being written to the InSec box.
            comboBoxInSec.Text = temptime.ToString();

            //Time display of minute
            getHyouziTimeMin = tempmin;

            //Time display of minute
            comboBoxInMin.Text = getHyouziTimeMin.ToString();

            //Time display of hour
            double getHyouziTimehour1 = temp;
            comboBoxInHours.Text = getHyouziTimehour1.ToString();

            comboBoxHPF.Text = saveeasysettings.hpfhz;
            comboBoxLPF.Text = saveeasysettings.lpfhz;
            comboInputRange.Text = saveeasysettings.inputRange;


            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds channel S1's sampled waveform from a list of pulse configs. Each pulse
        /// contributes Pre, Duration and Post, each multiplied by 20 and truncated to a whole
        /// sample count, and the pulses are laid end to end. The method fills PulseAmplitudeAry,
        /// AryLengthS1 (samples per pulse), PulseConfigS1 and S1ChAddNum, which Stimautoscale
        /// reads. float.Parse uses the current culture and throws on empty or non-numeric text.
        /// Pre, Duration and Post are all parsed in the sizing loop before step changes, but
        /// Intensity is parsed only while filling, so a bad Intensity throws after the arrays have
        /// already been replaced.
        /// </summary>
        private void setPulseEasySettingS1(PulseConfigs[] PulseConfigS1, PulseParameters step)
        {
            const double DrawTextmSec = 20;
            int array=0;


            //サンプリングを算出。
            int FlexibleSampling = PulseConfigS1.Length;
            for (int i=0;i<FlexibleSampling; i++) { 
            double temp = float.Parse(PulseConfigS1[i].Duration);
            double FlexPre = (int)(float.Parse(PulseConfigS1[i].Pre) * DrawTextmSec);
            double FlexPost = (int)(float.Parse(PulseConfigS1[i].Post) * DrawTextmSec);
            // Subtracting (int)(temp * -20) adds the duration's sample count, because truncation
            // toward zero makes it equal to (int)(temp * 20). This total must match the fill loop
            // below, which uses the same expressions, so every write lands inside the array. For
            // example, Pre "1", Duration "0.5" and Post "2" give 20 + 10 + 40 = 70 samples.
            array += (int)(FlexPost - (int)(temp * (DrawTextmSec*-1)) + FlexPre);
            }
            step.AryLengthS1 = new int[FlexibleSampling];
            step.PulseConfigS1 = new PulseConfigs[FlexibleSampling];
            //刺激幅
            step.PulseAmplitudeAry = new float[array];

            //配列
            for (int i = 0; i < array; i++)
            {
                step.PulseAmplitudeAry[i] = 0f;
            }

            // intervalG is the write position. It starts each pulse at the beginning of that
            // pulse's Pre region and advances by the pulse's full span, so consecutive pulses
            // follow with no gap.
            int intervalG = 0;
            for (int i = 0; i< FlexibleSampling; i++)
            {
                PulseConfigs pulseconfigstrainS1 = new PulseConfigs();
                
                Double pulseconfigtimesDrawS1 = float.Parse(PulseConfigS1[i].Duration);
                double getAmpProductionS1 = float.Parse(PulseConfigS1[i].Intensity);

                int Time1S1 = (int)(float.Parse(PulseConfigS1[i].Pre) * DrawTextmSec);
                int Time2S1 = (int)(float.Parse(PulseConfigS1[i].Post) * DrawTextmSec);
               
            

                pulseconfigstrainS1 = PulseConfigS1[i];
                string typeS1 = pulseconfigstrainS1.Pulsetype;
                PulseConfigs pulseconfigS1 = pulseconfigstrainS1;
                int i2 = 0;
                // The guard is needed because a do-while body runs once before its test, so
                // without it a zero Pre would still write one sample.
                if (0 < Time1S1)
                {
                    do
                    {
                        step.PulseAmplitudeAry[i2 + intervalG] = 0f;
                        i2++;
                    }
                    while (i2 < Time1S1);
                }
                intervalG += Time1S1;
                // num4 is the pulse's sample count, which is 10 for Duration 0.5. A count of zero
                // skips the loop entirely, so the pulse has Pre and Post but no stimulus samples.
                int num4 = (int)(pulseconfigtimesDrawS1 * DrawTextmSec);
                if (0 < num4)
                {
                    int interstims = intervalG;
                    // ab is minus the pulse start, so ab + interstims is the offset inside the
                    // pulse and runs from 0 to num4 - 1.
                    int ab = -intervalG;
                    int step2 = num4;
                    do
                    {
                        if (typeS1.Equals("Biphasic"))
                        {
                            // A "Biphasic" pulse takes +Intensity while the offset is below
                            // (int)(Duration * 10) and -Intensity after that. Any other Pulsetype
                            // text, compared case-sensitively, gives a flat +Intensity pulse.
                            // Duration 0.5 gives 5 positive then 5 negative samples. Duration 0.15
                            // gives 3 samples split 1 positive and 2 negative, because the half
                            // count is truncated on its own.
                            if (ab+ interstims < (int)(pulseconfigtimesDrawS1 * (DrawTextmSec/2)))
                            {
                                step.PulseAmplitudeAry[interstims] = (float)getAmpProductionS1;
                            }
                            else
                            {
                                step.PulseAmplitudeAry[interstims] = ((float)getAmpProductionS1*-1);
                            }
                        }
                        else
                        {
                            step.PulseAmplitudeAry[interstims] = (float)getAmpProductionS1;
                        }


                        interstims++;
                    }
                    while ((ab + interstims) < step2);
                }


                    // step3 is minus the duration's sample count, so subtracting it moves
                    // intervalG past the pulse to the start of the Post region. This happens even
                    // when num4 was zero, in which case the position does not move.
                    int step3 = (int)(pulseconfigtimesDrawS1 * (DrawTextmSec * -1));
                    intervalG -= step3;
                    for (int i3 = 0; i3 < Time2S1; i3++)
                    {
                        step.PulseAmplitudeAry[i3 + intervalG] = 0f;
                    }
                    intervalG += Time2S1;
                    // Records the pulse's full span, which is 40 + 10 + 20 = 70 in the example, so
                    // the entries always add up to the array length.
                    step.AryLengthS1[i] = Time2S1 - step3 + Time1S1;
                    step.PulseConfigS1[i] = pulseconfigS1;
                  
            }

            // An empty config list leaves all three arrays empty and S1ChAddNum at zero, which
            // Stimautoscale treats as channel S1 having no waveform.
            step.S1ChAddNum = FlexibleSampling;
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Repeats setPulseEasySettingS1 line for line but fills channel S2's fields:
        /// PulseAmplitudeAryS2, AryLengthS2, PulseConfigS2 and S2ChAddNum. Stimautoscale converts
        /// both channels' array lengths with one factor, so the sampling rate and truncation rules
        /// here must stay the same as in the S1 builder.
        /// </summary>
        private void setPulseEasySettingS2(PulseConfigs[] PulseConfigS2, PulseParameters step)
        {
            const double DrawTextmSec = 20;
            int array = 0;


            //サンプリングを算出。
            int FlexibleSampling = PulseConfigS2.Length;
            for (int i = 0; i < FlexibleSampling; i++)
            {
                double temp = float.Parse(PulseConfigS2[i].Duration);
                double FlexPre = (int)(float.Parse(PulseConfigS2[i].Pre) * DrawTextmSec);
                double FlexPost = (int)(float.Parse(PulseConfigS2[i].Post) * DrawTextmSec);
                // Uses the same sizing as for S1, summing the truncated Pre, Duration and Post
                // sample counts of every pulse before anything on step changes.
                array += (int)(FlexPost - (int)(temp * (DrawTextmSec * -1)) + FlexPre);
            }
            step.AryLengthS2 = new int[FlexibleSampling];
            step.PulseConfigS2 = new PulseConfigs[FlexibleSampling];
            //刺激幅
            step.PulseAmplitudeAryS2 = new float[array];

            //配列
            for (int i = 0; i < array; i++)
            {
                step.PulseAmplitudeAryS2[i] = 0f;
            }

            // intervalG tracks the start of each S2 pulse's Pre region in the same way as in the
            // S1 builder.
            int intervalG = 0;
            for (int i = 0; i < FlexibleSampling; i++)
            {
                PulseConfigs pulseconfigstrainS2 = new PulseConfigs();

                Double pulseconfigtimesDrawS2 = float.Parse(PulseConfigS2[i].Duration);
                double getAmpProductionS2 = float.Parse(PulseConfigS2[i].Intensity);

                int Time1S2 = (int)(float.Parse(PulseConfigS2[i].Pre) * DrawTextmSec);
                int Time2S2 = (int)(float.Parse(PulseConfigS2[i].Post) * DrawTextmSec);



                pulseconfigstrainS2 = PulseConfigS2[i];
                string typeS2 = pulseconfigstrainS2.Pulsetype;
                PulseConfigs pulseconfigS2 = pulseconfigstrainS2;
                int i2 = 0;
                // The guard keeps the do-while from writing a sample when Pre truncates to zero.
                if (0 < Time1S2)
                {
                    do
                    {
                        step.PulseAmplitudeAryS2[i2 + intervalG] = 0f;
                        i2++;
                    }
                    while (i2 < Time1S2);
                }
                intervalG += Time1S2;
                int num4 = (int)(pulseconfigtimesDrawS2 * DrawTextmSec);
                if (0 < num4)
                {
                    int interstims = intervalG;
                    int ab = -intervalG;
                    int step2 = num4;
                    do
                    {
                        if (typeS2.Equals("Biphasic"))
                        {
                            // Uses the same split as S1: the first (int)(Duration * 10) samples of
                            // a "Biphasic" pulse are positive and the rest are negative.
                            if (ab + interstims < (int)(pulseconfigtimesDrawS2 * (DrawTextmSec / 2)))
                            {
                                step.PulseAmplitudeAryS2[interstims] = (float)getAmpProductionS2;
                            }
                            else
                            {
                                step.PulseAmplitudeAryS2[interstims] = ((float)getAmpProductionS2 * -1);
                            }
                        }
                        else
                        {
                            step.PulseAmplitudeAryS2[interstims] = (float)getAmpProductionS2;
                        }


                        interstims++;
                    }
                    while ((ab + interstims) < step2);
                }


                    int step3 = (int)(pulseconfigtimesDrawS2 * (DrawTextmSec * -1));
                    // Moves past the pulse by its duration sample count before the Post region is
                    // zeroed.
                    intervalG -= step3;
                    for (int i3 = 0; i3 < Time2S2; i3++)
                    {
                        step.PulseAmplitudeAryS2[i3 + intervalG] = 0f;
                    }
                    intervalG += Time2S2;
                    // Each entry is Post + Duration + Pre samples, and together the entries cover
                    // the whole S2 array.
                    step.AryLengthS2[i] = Time2S2 - step3 + Time1S2;
                    step.PulseConfigS2[i] = pulseconfigS2;

            }

            // A zero count here, from an empty config list, makes Stimautoscale size the axis from
            // S1 alone.
            step.S2ChAddNum = FlexibleSampling;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Fills the same S1 fields of step as setPulseEasySettingS1 and gives identical results
        /// for the same configs. The only difference is that Intensity stays a float instead of
        /// passing through double, and that conversion round-trips exactly. Calling either builder
        /// replaces whatever the other one stored.
        /// </summary>
        private void setPulseEasySettingMS1(PulseConfigs[] PulseConfigMF1, PulseParameters step)
        {
            const double DrawTextmSec = 20;
            int array = 0; 
            int  length = PulseConfigMF1.Length;

            for (int i = 0; i < length; i++)
            {
                double temp = float.Parse(PulseConfigMF1[i].Duration);
                int Pre = (int)(float.Parse(PulseConfigMF1[i].Pre) * DrawTextmSec);
                // Pre is kept as an int here, which is the same sample count the S1 builder gets
                // after storing it in a double.
                array = array + (int)((int)(float.Parse(PulseConfigMF1[i].Post) * DrawTextmSec) - ((int)(temp * (DrawTextmSec * -1))) + Pre);
            }
            step.AryLengthS1 = new int[length];
            step.PulseConfigS1 = new PulseConfigs[length];
            step.PulseAmplitudeAry = new float[array];

            for (int i = 0; i < array; i++)
            {
                step.PulseAmplitudeAry[i] = 0;
            }
            // num plays the role of intervalG: it marks where the current pulse's Pre region
            // begins.
            int num = 0;
            for (int i = 0; i < length; i++)
            {
                PulseConfigs pulseconfigstrainMF1 = new PulseConfigs();
                Double pulseconfigtimesDrawMF1 = float.Parse(PulseConfigMF1[i].Duration);
                float getAmpProductionMF1 = float.Parse(PulseConfigMF1[i].Intensity);
                int Time1MF1 = (int)(float.Parse(PulseConfigMF1[i].Pre) * DrawTextmSec);
                int Time2MF1 = (int)(float.Parse(PulseConfigMF1[i].Post) * DrawTextmSec);

                pulseconfigstrainMF1 = PulseConfigMF1[i];
                string typeMF1 = pulseconfigstrainMF1.Pulsetype;
                PulseConfigs pulseconfigMF1 = pulseconfigstrainMF1;
                int j = 0;
                // The guard again stops the do-while from writing a sample when Pre is zero.
                if (0 < Time1MF1)
                {
                    do
                    {
                        step.PulseAmplitudeAry[j + num] = 0f;
                        j++;
                    }
                    while (j < Time1MF1);
                }
                num += Time1MF1;
                int num4 = (int)(pulseconfigtimesDrawMF1 * DrawTextmSec);
                if (0 < num4)
                {
                    int interstims = num;
                    // ab + interstims gives the offset inside the pulse and decides which half of
                    // a biphasic pulse a sample belongs to.
                    int ab = -num;
                    int step2 = num4;
                    do
                    {
                        if (typeMF1.Equals("Biphasic"))
                        {
                            if (ab + interstims < (int)(pulseconfigtimesDrawMF1 * (DrawTextmSec/2)))
                            {
                                step.PulseAmplitudeAry[interstims] = getAmpProductionMF1;
                            }
                            else
                            {
                                step.PulseAmplitudeAry[interstims] = ((float)getAmpProductionMF1 * -1);
                            }
                        }
                        else
                        {
                            step.PulseAmplitudeAry[interstims] = getAmpProductionMF1;
                        }


                        interstims++;
                    }
                    while ((ab + interstims) < step2);
                }


                    // Adds the duration's sample count to num so that the Post zeros start right
                    // after the pulse.
                    int step3 = (int)(pulseconfigtimesDrawMF1 * (DrawTextmSec * -1));
                    num -= step3;
                    for (int i3 = 0; i3 < Time2MF1; i3++)
                    {
                        step.PulseAmplitudeAry[i3 + num] = 0f;
                    }
                    num += Time2MF1;
                    // The per-pulse spans add up to the length computed in the sizing loop.
                    step.AryLengthS1[i] = Time2MF1 - step3 + Time1MF1;
                    step.PulseConfigS1[i] = pulseconfigMF1;
            }
            // An empty list sets S1ChAddNum to zero with empty arrays, as in the S1 builder.
            step.S1ChAddNum = length;
            GC.KeepAlive(this);
        }
    }
}
