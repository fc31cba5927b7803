/*
 * Keeps the easy-settings presets and the form's controls in step, and turns a preset's pulse list
 * into sampled amplitude arrays. When the preset combo box changes, the handler first stores the
 * current control values into the saved object of the preset being left, then loads the new preset
 * either from its saved object (once `aftersave` is non-zero) or from freshly built `EasySettings`
 * defaults. Loading always runs in the same order: trace timing and filters, then pulses, then
 * scale. The pulse builders fill `Step1PP`, `Step2PP` and `StepMPP`, and the pulse setup then
 * refreshes unit lists, the time axis and the stimulus drawings from those arrays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : System.Windows.Forms.Form
    {
        //EasySettingの変更

        private void comboBoxEasySettings_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Any exception, including a bad number in a combo box or a stored config, is
            // written to the console and shown to the user. The form can then be left with part of a
            // profile applied.
            try
            {
                // The save step runs for the preset that was active before this change, named by
                // `EasySettingPreName`, not for the one just picked; "Custom" is never stored.
                if ((EasySettingPreName.Equals("Custom") == false))
                {
                    // Hours, minutes and seconds from the combo boxes are folded into one count of
                    // seconds; for example 1 h, 2 min and 3.5 s give 3600 + 120 + 3.5 = 3723.5.
                    double traceintervalhour = checkText(comboBoxInHours.Text) * 60.0 * 60;
                    double traceintervalmin = (checkText(comboBoxInMin.Text) * 60.0) + traceintervalhour;
                    // The sum is rounded to one decimal place before it is cast to float, so
                    // 3723.54 is stored as 3723.5.
                    float saveTraceinterval = (float)System.Math.Round((checkText(comboBoxInSec.Text) + traceintervalmin), 1);
                    double tracetimeHour = checkText(comboBoxHours.Text) * 60.0 * 60;
                    double tracetimeMin = (checkText(comboBoxMin.Text) * 60.0) + tracetimeHour;
                    float saveTracetime = (float)System.Math.Round((checkText(comboBoxSec.Text) + tracetimeMin), 1);

                    // The trace count is cast to int, which truncates, so a value of 4.9 is stored
                    // as 4.
                    int savetrace = (int)checkText(comboBoxTrace.Text);




                    // Each of these blocks tests one exact, case-sensitive preset name and writes
                    // to its own saved object. A name that matches none of them saves nothing, so
                    // a new preset needs a block here and a matching block in the load section
                    // below.
                    if (EasySettingPreName.Equals("EP - baseline"))
                    {
                        // The argument list is the same in every block; only the target object
                        // changes. The two step check boxes are passed as byte 1 or 0, and the
                        // repeat flags come from `Step1PP` and `Step2PP`.
                        saveEasySettingsEp_baseline.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }

                    ;
                    if (EasySettingPreName.Equals("EP - culture"))
                    {
                        saveEasySettingsEp_culture.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }

                    ;
                    if (EasySettingPreName.Equals("EP - IO curve"))
                    {
                        saveEasySettingsEp_IOcurve.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }

                    ;
                    if (EasySettingPreName.Equals("ERP"))
                    {
                        saveEasySettingsERP.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }

                    ;
                    if (EasySettingPreName.Equals("LTP - HFS"))
                    {
                        saveEasySettingsLTP_HFS.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }

                    ;
                    if (EasySettingPreName.Equals("LTP - TBS"))
                    {
                        saveEasySettingsLTP_TBS.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }

                    ;
                    if (EasySettingPreName.Equals("Spontaneous"))
                    {
                        saveEasySettingsSpontaneous.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }

                    ;
                    if (EasySettingPreName.Equals("Straight pacing"))
                    {
                        saveEasySettingsStraightPacing.saveMemory(saveTracetime, saveTraceinterval, savetrace, comboBoxHPF.Text, comboBoxLPF.Text, RawXaxis, RawYaxis, RawUpXaxis, textBoxRawYMax.Text, textBoxRawYMin.Text, Mode, comboInputRange.Text, Step1PP, Step2PP, StepMPP, (CheckStep1Enable.Checked ? (byte) 1 : (byte) 0), (CheckStep2Enable.Checked ? (byte) 1 : (byte) 0), Step1PP.repeatAll, Step2PP.repeatAll, Rawauto, RawUpauto, hyouziStep, Freqauto);
                    }
                }

                ;
                // The previous name is replaced only after the save above has run; if it were
                // replaced first, the values would be saved under the new preset. An exception
                // thrown before this line leaves the old name in place.
                EasySettingPreName = comboBoxEasySettings.Text;

                // Choosing "Custom" ends the handler here, so the controls keep whatever values
                // they currently hold.
                if (comboBoxEasySettings.Text.Equals("Custom") == false)
                {
                    // A new defaults object is built on every change, so defaults never carry over
                    // from an earlier selection.
                    EasySettings easysettings = new EasySettings();
                    // This call runs before either load branch, for every preset except "Custom".
                    EasySettingSyokika();
                    if (comboBoxEasySettings.Text.Equals("EP - baseline"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsEp_baseline;

                        // A non-zero `aftersave` means this preset has already been saved once, so
                        // its stored values take the place of the built-in defaults. Time and
                        // filters are loaded first, then pulses, then scale.
                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
                            setPulseEasySettingLoad(saveEasySettingsEp_baseline);
                            setEasySettingScaleLoad(saveEasySettingsEp_baseline);
                        }
                        else
                        {
                            // Only when nothing has been saved yet are the built-in values for
                            // this preset filled into the defaults object and applied.
                            easysettings.setEP_Baseline();
                            setTraceTimeEasySetting(easysettings);
                            setPulseEasySetting(easysettings);
                            setEasySettingScale(easysettings);
                        }
                    }

                    ;
                    if (comboBoxEasySettings.Text.Equals("EP - culture"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsEp_culture;

                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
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

                    ;
                    if (comboBoxEasySettings.Text.Equals("EP - IO curve"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsEp_IOcurve;

                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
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

                    ;
                    if (comboBoxEasySettings.Text.Equals("ERP"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsERP;

                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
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

                    ;
                    // The match is made on the displayed name, while the defaults method has its
                    // own name; the pairing between the two exists only in these string tests.
                    if (comboBoxEasySettings.Text.Equals("LTP - HFS"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsLTP_HFS;

                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
                            setPulseEasySettingLoad(saveEasySettingsLTP_HFS);
                            setEasySettingScaleLoad(saveEasySettingsLTP_HFS);
                        }
                        else
                        {
                            easysettings.setEP_HFS();
                            setTraceTimeEasySetting(easysettings);
                            setPulseEasySetting(easysettings);
                            setEasySettingScale(easysettings);
                        }
                    }

                    ;
                    if (comboBoxEasySettings.Text.Equals("LTP - TBS"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsLTP_TBS;

                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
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

                    ;
                    if (comboBoxEasySettings.Text.Equals("Spontaneous"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsSpontaneous;

                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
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

                    ;
                    if (comboBoxEasySettings.Text.Equals("Straight pacing"))
                    {
                        SaveEasySettings saveeasysettings = saveEasySettingsStraightPacing;

                        if (saveeasysettings.aftersave != 0)
                        {
                            setTraceTimeEasySettingLoad(saveeasysettings);
                            setPulseEasySettingLoad(saveEasySettingsStraightPacing);
                            setEasySettingScaleLoad(saveEasySettingsStraightPacing);
                        }
                        else
                        {
                            easysettings.setStraightpacing();
                            setTraceTimeEasySetting(easysettings);
                            setPulseEasySetting(easysettings);
                            setEasySettingScale(easysettings);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the console, and only its message is shown in the
                // dialog.
                System.Console.WriteLine(ex);
                new ShowAlertForm(ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// Fills the trace, timing, filter and input-range controls from a defaults object. Each
        /// total in seconds is split back into hours, minutes and seconds.
        /// </summary>
        private void setTraceTimeEasySetting(EasySettings easysettings)
        {
            double worktime;
            double hour;
            double min;
            double sec;
            ;

            comboBoxTrace.Text = easysettings.trace.ToString();

            worktime = easysettings.tracetime;

            // A negative total is clamped to zero, so every split part is zero or more.
            if (worktime < 0)
                worktime = 0;
            // For example, 3723.5 s gives hour = floor(1.034) = 1 and leaves 123.5 s, then min =
            // floor(2.058) = 2, and sec is what remains, 3.5.
            hour = System.Math.Floor(worktime / (60.0 * 60));

            worktime = worktime - (hour * 60.0 * 60.0);
            min = System.Math.Floor(worktime / 60.0);

            // The seconds value is not rounded in this version, so any fraction in the default
            // appears in full.
            sec = worktime - (min * 60.0);

            comboBoxSec.Text = sec.ToString();
            comboBoxMin.Text = min.ToString();
            comboBoxHours.Text = hour.ToString();

            // The trace interval goes through the same clamp and split as the trace time, into the
            // "In" boxes.
            worktime = easysettings.tracetimeinterval;

            if (worktime < 0)
                worktime = 0;
            hour = System.Math.Floor(worktime / (60.0 * 60));

            worktime = worktime - (hour * 60.0 * 60.0);
            min = System.Math.Floor(worktime / 60.0);

            sec = worktime - (min * 60.0);

            comboBoxInSec.Text = sec.ToString();
            comboBoxInMin.Text = min.ToString();
            comboBoxInHours.Text = hour.ToString();

            // The filter and input-range values are copied as strings, unchanged.
            comboBoxHPF.Text = easysettings.hpfhz;
            comboBoxLPF.Text = easysettings.lpfhz;
            comboInputRange.Text = easysettings.inputRange;
        }

        /// <summary>
        /// Works the same as the defaults version but reads from a saved profile. The only
        /// difference is that the seconds are rounded to one decimal place.
        /// </summary>
        private void setTraceTimeEasySettingLoad(SaveEasySettings saveeasysettings)
        {
            double worktime;
            double hour;
            double min;
            double sec;
            ;
            comboBoxTrace.Text = saveeasysettings.trace.ToString();

            worktime = saveeasysettings.tracetime;

            if (worktime < 0)
                worktime = 0;
            hour = System.Math.Floor(worktime / (60.0 * 60));

            worktime = worktime - (hour * 60.0 * 60.0);
            min = System.Math.Floor(worktime / 60.0);

            // Rounding here matches the one-decimal rounding used when saving, so a value like
            // 3.4999999 from the floor subtraction is shown as 3.5.
            sec = System.Math.Round((worktime - (min * 60.0)), 1);

            comboBoxSec.Text = sec.ToString();
            comboBoxMin.Text = min.ToString();
            comboBoxHours.Text = hour.ToString();

            worktime = saveeasysettings.tracetimeinterval;

            if (worktime < 0)
                worktime = 0;
            hour = System.Math.Floor(worktime / (60.0 * 60));

            worktime = worktime - (hour * 60.0 * 60.0);
            min = System.Math.Floor(worktime / 60.0);

            sec = System.Math.Round((worktime - (min * 60.0)), 1);

            comboBoxInSec.Text = (sec.ToString());
            comboBoxInMin.Text = min.ToString();
            comboBoxInHours.Text = hour.ToString();

            comboBoxHPF.Text = saveeasysettings.hpfhz;
            comboBoxLPF.Text = saveeasysettings.lpfhz;
            comboInputRange.Text = saveeasysettings.inputRange;
        }

        /// <summary>
        /// Builds the first-channel amplitude array of `step` from a list of pulse entries. Each
        /// entry becomes a run of zeros (pre), a pulse (duration) and zeros (post), placed one
        /// after another. The string fields are parsed with `float.Parse`, and each value is
        /// multiplied by 20 and truncated to get a sample count.
        /// </summary>
        private void setPulseEasySettingS1(PulseConfigs[] PulseConfigS1, PulseParameters step)
        {
            int i;
            int startPos;
            int endPos;
            int j;

            double pulseWidth;
            float amp;
            double pre;
            double post;
            PulseConfigs workpulseconfig;
            string pulseType;
            int count = 0;



            // The first pass only adds up the sample count, so the array can be allocated once at
            // its exact size before the second pass writes into it.
            for (i = 0; i < (PulseConfigS1.Length); i++)
            {
                pulseWidth = (float.Parse(PulseConfigS1[i].Duration));
                pre = (float.Parse(PulseConfigS1[i].Pre));
                post = (float.Parse(PulseConfigS1[i].Post));
                // Each part is truncated on its own; for example pre 1.0, duration 0.5 and post
                // 2.0 give 20 + 10 + 40 = 70 samples. A value of 0.12 gives (int)2.4 = 2.
                count = count + ((int)(post * 20) + (int)(pulseWidth * 20) + (int)(pre * 20));
                    
            }

            // These arrays replace any earlier ones on `step`; nothing from a previous preset is
            // kept.
            step.AryLengthS1 = new int[PulseConfigS1.Length];
            step.PulseConfigS1 = new PulseConfigs[PulseConfigS1.Length];
                
                
            step.PulseAmplitudeAry = new float[count];//格納配列作成
            
            // A new float array already holds zeros, so this loop changes nothing; the array is
            // zero wherever no pulse sample is written.
            for (i = 0; i < count; i++)
            {
                step.PulseAmplitudeAry[i] = 0;
            }


            startPos = 0;
            for (i = 0; i < PulseConfigS1.Length; i++)
            {
                PulseConfigs workp = new PulseConfigs();
                
                pulseWidth = (float.Parse(PulseConfigS1[i].Duration));
                amp = (float.Parse(PulseConfigS1[i].Intensity));
                    
                pre = (float.Parse(PulseConfigS1[i].Pre));
                post = (float.Parse(PulseConfigS1[i].Post));
                workpulseconfig=PulseConfigS1[i];
                pulseType = workpulseconfig.Pulsetype;
                
                // These use the same truncated products as the counting pass. If they differed,
                // the writes below could run past the end of the array.
                int preLng = (int)(pre * 20);
                int width = (int)(pulseWidth * 20);
                int pstLng=(int)(post * 20);
                
                
//prePul
                for (j = 0; j < preLng; j++)
                {
                    // Pre samples are written at the offset where the previous entry ended.
                    step.PulseAmplitudeAry[j+ startPos] = 0;
                }

                // After the loop, `j` equals `preLng` (or 0 when `preLng` is not positive), so
                // `startPos` moves past the pre part.
                startPos =startPos+ j;
                endPos = startPos + width;

                // 矩形パルス
                if (0 < width)
                {
                    // The pulse occupies `width` samples starting at `startPos`; when `width` is
                    // zero or less, the entry has no pulse samples.
                    for (j = startPos; j < endPos; j++)
                    {
                        // A "Biphasic" entry is positive for its first half and negative for the
                        // rest. With duration 0.5, width is 10 and the half is (int)5 = 5, so
                        // samples 0–4 hold +amp and 5–9 hold −amp.
                        if (pulseType.Equals("Biphasic"))
                        {
                            // The half length is taken from `pulseWidth*10` on its own, not from
                            // `width / 2`.
                            if (((j - startPos) < (int)(pulseWidth*10)))
                            {
                                step.PulseAmplitudeAry[j] = amp;
                            }
                            else
                            {
                                step.PulseAmplitudeAry[j] = -amp;
                            }

                        }
                        else
                        {
                            // Any other pulse type, including an unrecognised string, is one flat
                            // phase at +amp.
                            step.PulseAmplitudeAry[j] = amp;
                        }
                    }
                }
                
                
                
//postPul
                startPos = startPos + width;
                
                // Post zeros come straight after the pulse, so each entry is contiguous with the
                // next.
                for (j = 0; j < pstLng; j++)
                {
                    step.PulseAmplitudeAry[ j+startPos] = 0;
                }


                // Once the loop ends, `startPos` equals the total `count`.
                startPos = startPos + j;
                        
                        
                // The per-entry lengths add up to the array length; in the example above this is
                // 20 + 10 + 40 = 70.
                step.AryLengthS1[i] =pstLng + width+preLng;
                // The entry object itself is stored, not a copy, so later changes to it are seen
                // through `step`.
                step.PulseConfigS1[i] = workpulseconfig;
            }


            // The stored entry count is what the unit combo boxes in `setPulseEasySetting` are
            // built from.
            step.S1ChAddNum = PulseConfigS1.Length; // 配列数記録
        }

        /// <summary>
        /// Same build as the first-channel method but writes `PulseAmplitudeAryS2`, `AryLengthS2`,
        /// `PulseConfigS2` and `S2ChAddNum`. The pulse width is recomputed inline rather than held
        /// in a local.
        /// </summary>
        private void setPulseEasySettingS2(PulseConfigs[] PulseConfigS2, PulseParameters step)
        {
            int i;
            int startPos;
            int endPos;
            int j;

            double pulseWidth;
            float amp;
            double pre;
            double post;
            PulseConfigs workpulseconfig;
            string pulseType;
            int count = 0;



            for (i = 0; i < (PulseConfigS2.Length); i++)
            {
                pulseWidth = (float.Parse(PulseConfigS2[i].Duration));
                pre = (float.Parse(PulseConfigS2[i].Pre));
                post = (float.Parse(PulseConfigS2[i].Post));
                count = count + ((int)(post * 20) + (int)(pulseWidth * 20) + (int)(pre * 20));
                    
            }

            step.AryLengthS2 = new int[PulseConfigS2.Length];
            step.PulseConfigS2 = new PulseConfigs[PulseConfigS2.Length];
                
                
            // Sized from the counting pass above, using the same truncation rules as the first
            // channel.
            step.PulseAmplitudeAryS2 = new float[count];//格納配列作成
            
            for (i = 0; i < count; i++)
            {
                step.PulseAmplitudeAryS2[i] = 0;
            }


            startPos = 0;
            for (i = 0; i < PulseConfigS2.Length; i++)
            {
                PulseConfigs workp = new PulseConfigs();
                
                pulseWidth = (float.Parse(PulseConfigS2[i].Duration));
                amp = (float.Parse(PulseConfigS2[i].Intensity));
                    
                pre = (float.Parse(PulseConfigS2[i].Pre));
                post = (float.Parse(PulseConfigS2[i].Post));
                workpulseconfig=PulseConfigS2[i];
                pulseType = workpulseconfig.Pulsetype;
                
                int preLng = (int)(pre * 20);
                int pstLng=(int)(post * 20);
                
                
//prePul
                for (j = 0; j < preLng; j++)
                {
                    step.PulseAmplitudeAryS2[j+ startPos] = 0;
                }

                startPos =startPos+ j;
                // `(int)(pulseWidth * 20)` here is the same sample width that the counting pass
                // used.
                endPos = startPos + (int)(pulseWidth * 20);

                // 矩形パルス
                if (0 < (int)(pulseWidth*20))
                {
                    for (j = startPos; j < endPos; j++)
                    {
                        if (pulseType.Equals("Biphasic"))
                        {
                            // Biphasic split as in the first channel: the first
                            // `(int)(pulseWidth*10)` samples are positive and the rest negative.
                            if (((j - startPos) < (int)(pulseWidth*10)))
                            {
                                step.PulseAmplitudeAryS2[j] = amp;
                            }
                            else
                            {
                                step.PulseAmplitudeAryS2[j] = -amp;
                            }

                        }
                        else
                        {
                            step.PulseAmplitudeAryS2[j] = amp;
                        }
                    }
                }
                
                
                
//postPul
                startPos = startPos + (int)(pulseWidth * 20);
                
                for (j = 0; j < pstLng; j++)
                {
                    step.PulseAmplitudeAryS2[ j+startPos] = 0;
                }


                startPos = startPos + j;
                        
                        
                // The per-entry length adds the same three truncated counts that the allocation
                // used.
                step.AryLengthS2[i] =pstLng + (int)(pulseWidth * 20)+preLng;
                step.PulseConfigS2[i] = workpulseconfig;
            }


            step.S2ChAddNum = PulseConfigS2.Length; // 配列数記録
        }

        /// <summary>
        /// Same build as the first-channel method, and it writes the same first-channel fields of
        /// `step`; it is called with `StepMPP` and the MS1 list.
        /// </summary>
        private void setPulseEasySettingMS1(PulseConfigs[] PulseConfigMF1, PulseParameters step)
        {
            int i;
            int startPos;
            int endPos;
            int j;

            double pulseWidth;
            float amp;
            double pre;
            double post;
            PulseConfigs workpulseconfig;
            string pulseType;
            int count = 0;



            for (i = 0; i < PulseConfigMF1.Length; i++)
            {
                pulseWidth = (float.Parse(PulseConfigMF1[i].Duration));
                pre = (float.Parse(PulseConfigMF1[i].Pre));
                post = (float.Parse(PulseConfigMF1[i].Post));
                count = count + ((int)(post * 20) + (int)(pulseWidth * 20) + (int)(pre * 20));
                    
            }

            step.AryLengthS1 = new int[PulseConfigMF1.Length];
            step.PulseConfigS1 = new PulseConfigs[PulseConfigMF1.Length];
                
                
            // The first-channel array of the target object is replaced, as in the first-channel
            // builder.
            step.PulseAmplitudeAry = new float[count];//格納配列作成
            
            for (i = 0; i < count; i++)
            {
                step.PulseAmplitudeAry[i] = 0;
            }


            startPos = 0;
            for (i = 0; i < PulseConfigMF1.Length; i++)
            {
                PulseConfigs workp = new PulseConfigs();
                
                pulseWidth = (float.Parse(PulseConfigMF1[i].Duration));
                amp = (float.Parse(PulseConfigMF1[i].Intensity));
                    
                pre = (float.Parse(PulseConfigMF1[i].Pre));
                post = (float.Parse(PulseConfigMF1[i].Post));
                workpulseconfig=PulseConfigMF1[i];
                pulseType = workpulseconfig.Pulsetype;
                
                int preLng = (int)(pre * 20);
                int width = (int)(pulseWidth * 20);
                int pstLng=(int)(post * 20);
                
                
//prePul
                for (j = 0; j < preLng; j++)
                {
                    step.PulseAmplitudeAry[j+ startPos] = 0;
                }

                startPos =startPos+ j;
                endPos = startPos + width;

                // 矩形パルス
                if (0 < width)
                {
                    for (j = startPos; j < endPos; j++)
                    {
                        // Biphasic handling is identical to the first-channel builder.
                        if (pulseType.Equals("Biphasic"))
                        {
                            if (((j - startPos) < (int)(pulseWidth*10)))
                            {
                                step.PulseAmplitudeAry[j] = amp;
                            }
                            else
                            {
                                step.PulseAmplitudeAry[j] = -amp;
                            }

                        }
                        else
                        {
                            step.PulseAmplitudeAry[j] = amp;
                        }
                    }
                }
                
                
                
//postPul
                startPos = startPos + width;
                
                for (j = 0; j < pstLng; j++)
                {
                    step.PulseAmplitudeAry[ j+startPos] = 0;
                }


                startPos = startPos + j;
                        
                        
                step.AryLengthS1[i] =pstLng + width+preLng;
                step.PulseConfigS1[i] = workpulseconfig;
            }


            step.S1ChAddNum = PulseConfigMF1.Length; // 配列数記録
        }

        /// <summary>
        /// Same build as the second-channel method, fed with the MS2 list and writing the
        /// second-channel fields of `StepMPP`.
        /// </summary>
        private void setPulseEasySettingMS2(PulseConfigs[] PulseConfigMF2, PulseParameters step)
        {
            int i;
            int startPos;
            int endPos;
            int j;

            double pulseWidth;
            float amp;
            double pre;
            double post;
            PulseConfigs workpulseconfig;
            string pulseType;
            int count = 0;



            for (i = 0; i < (PulseConfigMF2.Length); i++)
            {
                pulseWidth = (float.Parse(PulseConfigMF2[i].Duration));
                pre = (float.Parse(PulseConfigMF2[i].Pre));
                post = (float.Parse(PulseConfigMF2[i].Post));
                count = count + ((int)(post * 20) + (int)(pulseWidth * 20) + (int)(pre * 20));
                    
            }

            step.AryLengthS2 = new int[PulseConfigMF2.Length];
            step.PulseConfigS2 = new PulseConfigs[PulseConfigMF2.Length];
                
                
            // Replaces the second-channel array of the target object with a zero-filled array of
            // the counted length.
            step.PulseAmplitudeAryS2 = new float[count];//格納配列作成
            
            for (i = 0; i < count; i++)
            {
                step.PulseAmplitudeAryS2[i] = 0;
            }


            startPos = 0;
            for (i = 0; i < PulseConfigMF2.Length; i++)
            {
                PulseConfigs workp = new PulseConfigs();
                
                pulseWidth = (float.Parse(PulseConfigMF2[i].Duration));
                amp = (float.Parse(PulseConfigMF2[i].Intensity));
                    
                pre = (float.Parse(PulseConfigMF2[i].Pre));
                post = (float.Parse(PulseConfigMF2[i].Post));
                workpulseconfig=PulseConfigMF2[i];
                pulseType = workpulseconfig.Pulsetype;
                
                int preLng = (int)(pre * 20);
                int width = (int)(pulseWidth * 20);
                int pstLng=(int)(post * 20);
                
                
//prePul
                for (j = 0; j < preLng; j++)
                {
                    step.PulseAmplitudeAryS2[j+ startPos] = 0;
                }

                startPos =startPos+ j;
                endPos = startPos + width;

                // 矩形パルス
                if (0 < (int)(pulseWidth*20))
                {
                    for (j = startPos; j < endPos; j++)
                    {
                        if (pulseType.Equals("Biphasic"))
                        {
                            if (((j - startPos) < (int)(pulseWidth*10)))
                            {
                                step.PulseAmplitudeAryS2[j] = amp;
                            }
                            else
                            {
                                step.PulseAmplitudeAryS2[j] = -amp;
                            }

                        }
                        else
                        {
                            step.PulseAmplitudeAryS2[j] = amp;
                        }
                    }
                }
                
                
                
//postPul
                startPos = startPos + width;
                
                for (j = 0; j < pstLng; j++)
                {
                    step.PulseAmplitudeAryS2[ j+startPos] = 0;
                }


                startPos = startPos + j;
                        
                        
                step.AryLengthS2[i] =pstLng + width+preLng;
                step.PulseConfigS2[i] = workpulseconfig;
            }


            step.S2ChAddNum = PulseConfigMF2.Length; // 配列数記録
        }

        /// <summary>
        /// Applies a defaults object to all three step objects. Pulse arrays, increments and unit
        /// lists are set before the drawing calls at the end, which read `getNowStep()` and
        /// therefore need the arrays already built.
        /// </summary>
        private void setPulseEasySetting(EasySettings easysettings)
        {
            // `Step1PP` and `Step2PP` both receive the S1 list, each into its own new arrays.
            // `StepMPP` receives the MS1 list into its first-channel fields.
            setPulseEasySettingS1(easysettings.PulseConfigS1, Step1PP);
            setPulseEasySettingS1(easysettings.PulseConfigS1, Step2PP);
            setPulseEasySettingMS1(easysettings.PulseConfigMS1, StepMPP);



            // The second channel is filled in the same pattern: S2 goes to the two steps, and MS2
            // goes to `StepMPP`.
            setPulseEasySettingS2(easysettings.PulseConfigS2, Step1PP);
            setPulseEasySettingS2(easysettings.PulseConfigS2, Step2PP);
            setPulseEasySettingMS2(easysettings.PulseConfigMS2, StepMPP);


            // The by-repetition increments from the defaults go into both channels of both steps;
            // `StepMPP` is not changed here.
            Step1PP.addIncrementByRepS1 = easysettings.byrepf1;
            Step1PP.addIncrementByRepS2 = easysettings.byrepf2;
            Step2PP.addIncrementByRepS1 = easysettings.byrepf1;
            Step2PP.addIncrementByRepS2 = easysettings.byrepf2;

            
            // The increase string is shown in both text boxes and copied into all four increment
            // fields.
            textBoxAutoIncrement.Text = (easysettings.increase);
            textBoxAutoIncrement2.Text = (easysettings.increase);
            Step1PP.autoincrementS1 = easysettings.increase;
            Step1PP.autoincrementS2 = easysettings.increase;
            Step2PP.autoincrementS1 = easysettings.increase;
            Step2PP.autoincrementS2 = easysettings.increase;

            // The button highlight depends only on the first-channel by-repetition value of
            // `Step1PP`.
            if (Step1PP.addIncrementByRepS1 != 0)
            {
                buttonbyrep.ForeColor = ButtonForeColorSele;
                buttonbyrep.BackColor = ButtonBackColorSele;
            }
            else
            {
                buttonbyrep.ForeColor = ButtonForeColor;
                buttonbyrep.BackColor = ButtonBackColor;
            }


            // The step 2 unit list below is built from its first-channel entry count.
            comboStep2F.Text = "S1";

            int i;
            int k;
            int m;
            int n;





            string[] s2u;
            // The unit list holds "1" to "n", one item per pulse entry; for n = 3 it is "1", "2",
            // "3", and "3" is selected.
            n=Step2PP.S1ChAddNum;
            s2u = new string[n];
            for (k = 1; k <= n; k++)
            {

                m = k;
                s2u[k - 1] = System.Convert.ToString(m);

            }

            // With no entries, the list and its selection are left unchanged; this also avoids
            // indexing an empty array at `s2u.Length-1`.
            if (Step2PP.S1ChAddNum != 0)
            {
                comboBoxUnit2.Items.Clear();
                comboBoxUnit2.Items.AddRange(s2u);
                comboBoxUnit2.Text = s2u[(s2u.Length-1)];
             }



            // The same list is built for `StepMPP`, from the MS1 entry count.
            comboMNL.Text = "S1";
            n = StepMPP.S1ChAddNum;
            string[] sMu;
            sMu = new string[n];

            for (k = 1;k <= n;k++)
            {
                m = k;
                sMu[k-1] = System.Convert.ToString(m);
            }

            // As above, an empty entry list leaves `comboBoxUnitM` unchanged.
            if (StepMPP.S1ChAddNum != 0)
            {
                comboBoxUnitM.Items.Clear();
                comboBoxUnitM.Items.AddRange(sMu);
                comboBoxUnitM.Text = sMu[(sMu.Length-1)];
            }
            
            
            
            
            
            // The first stimulus tab is selected before the step 1 controls and the drawings are
            // refreshed.
            tabStim.SelectedIndex = 0;

            comboStep1F.Text = "S1";

            // The time axis maximum is the sample count times 0.00005, so the 70-sample example
            // gives 0.0035, shown as "0.00350". With this factor, 20 samples (one unit of pre,
            // duration or post) span 0.001 on the axis.
            double tmax = Step1PP.PulseAmplitudeAry.Length * (0.00005);
            textBoxTimeLineXMax.Text = tmax.ToString("0.00000");


            textBoxTimeLineXMin.Text = "0";



            // The step 1 unit list follows the same pattern, based on `Step1PP`'s first-channel
            // entry count.
            n = Step1PP.S1ChAddNum;
            string[] su;
            su = new string[n];

            for (i = 1;i <= Step1PP.S1ChAddNum;i++)
            {
                m = i;
                su[i-1] = System.Convert.ToString(m);
            }

            // Skipped when there are no entries, as with the other unit lists.
            if (Step1PP.S1ChAddNum != 0)
            {
                comboBoxUnit.Items.Clear();
                comboBoxUnit.Items.AddRange(su);
                comboBoxUnit.Text = su[(su.Length-1)];
            }



            // Both channels are redrawn for whichever step `getNowStep()` returns, using the
            // arrays built above.
            autoStimF1Draw(getNowStep());
            autoStimF2Draw(getNowStep());
            
            

            // Step 2 always ends up disabled after any preset is applied; this runs for both saved
            // profiles and defaults, because the load path also calls pulse setup.
            CheckStep2Enable.Checked = false;
            
        }
    }
}
