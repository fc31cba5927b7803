/*
 * Restores the form's menus, scale boxes and step buttons from a loaded settings object, checks
 * numeric text fields, switches chart axis units and runs manual stimulation. Each menu group is
 * rebuilt the same way: a ...CheckOff call clears every item, then the matching ...Check call
 * ticks at most one, because the Check methods only ever set Checked to true. The unit handlers
 * rescale the min/max boxes only when RawUpYScale, EpYScale or EpXScale shows a different unit,
 * and then update that scale. Manual stimulation picks channels from StepMPP, may open a
 * time-stamped file, starts the output thread kept in threadMNL and stays in ManualLoop until
 * stimStop becomes 1 or a sampling error ends it. Both of those exits go through
 * finishMethodManual.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {

        
        //このファイルはファイルロード後の再現時に必要な処理
        private void setEasySettingScale(EasySettings easysettings)//画面作成後に必要な設定
        {
        // Mode is assigned before initializeModeApply runs, so the apply step sees the loaded mode
        // before any axis menu is rebuilt.
        Mode = (byte)easysettings.Mode;
        initializeModeApply();
        RawXaxis = easysettings.oscilloX;
        RawYaxis = easysettings.oscilloY;
        // Both the X and the Y groups are cleared before either is ticked; without the Off calls
        // an item checked before loading would stay checked next to the new one.
        RawXCheckOff();
        RawYCheckOff();
        RawXCheck(RawXaxis);
        RawYCheck(RawYaxis);
        // setRawAuto(0) runs after RawYCheck, so Rawauto becomes 0 and the fixed Y item from
        // oscilloY stays the only tick. This loader always ends with raw auto off, while
        // setEasySettingScaleLoad reads oscilloautoscale.
        setRawAuto(0);
            
        // The same string picks the menu item and fills the X max box. For example, SelectedX "5"
        // ticks MenuItemRawUpX5 and the boxes show 0 to 5.
        RawUpXaxis = easysettings.SelectedX;
        RawUpCheckOff();
        // RawUpCheck uses double.Parse, so a SelectedX that is not a number throws here. A number
        // outside the six listed values leaves the whole group unticked.
        RawUpCheck(RawUpXaxis);
        textBoxRawXMin.Text = "0";
        textBoxRawXMax.Text = RawUpXaxis;

        // RawUp auto is forced off and frequency auto forced on, whatever the settings object
        // holds.
        setRawUpAuto(0);
        textBoxRawYMax.Text = easysettings.SelectedYp;
        textBoxRawYMin.Text = easysettings.SelectedYm;
        setFreqAuto(1);

        // One repeatAll value drives both steps: any nonzero value becomes 1 in both Step1PP and
        // Step2PP, and both buttons take the selected colors.
        if (easysettings.repeatAll != 0)
        {
            Step1PP.repeatAll = 1;
            buttonRepeatAll.ForeColor = ButtonForeColorSele;
            buttonRepeatAll.BackColor = ButtonBackColorSele;

            Step2PP.repeatAll = 1;
            buttonRepeatAll2.ForeColor = ButtonForeColorSele;
            buttonRepeatAll2.BackColor = ButtonBackColorSele;
        }
        else
        {
            Step1PP.repeatAll = 0;
            buttonRepeatAll.ForeColor = ButtonForeColor;
            buttonRepeatAll.BackColor = ButtonBackColor;

            Step2PP.repeatAll = 0;
            buttonRepeatAll2.ForeColor = ButtonForeColor;
            buttonRepeatAll2.BackColor = ButtonBackColor;
        }
        //Step1付近　ＯＮ１
        if (easysettings.enableStep1 != 0)
        {
            CheckStep1Enable.Checked = true;
        }
        else
        {
            CheckStep1Enable.Checked = false;
        }
        if (easysettings.enableStep2 != 0)
        {
            CheckStep2Enable.Checked = true;
        }
        else
        {
            CheckStep2Enable.Checked = false;
        }
        // Enabled is turned into 1 or 0 for setButtonEnableColor. It is read after both step
        // checkboxes have been assigned, so it reflects whatever state those assignments leave.
        setButtonEnableColor(buttonRepeatAll2, Convert.ToByte(buttonRepeatAll2.Enabled));

        // A hyouziStep other than 1, 2 or -1 is still stored, but StepFilterCheck then leaves all
        // three filter items unticked.
        hyouziStep = easysettings.hyouziStep;
        StepFilterCheckOff();
        StepFilterCheck(easysettings.hyouziStep);

        }



        //このファイルはファイルロード後の再現時に必要な処理
        private void setEasySettingScaleLoad(SaveEasySettings saveeasysettings)//画面作成後に必要な設定
        {
        // Follows the same order as setEasySettingScale, but SaveEasySettings carries its own
        // auto-scale flags and a separate repeat flag for each step.
        Mode = (byte)saveeasysettings.Mode;
        initializeModeApply();
        RawXaxis = saveeasysettings.oscilloX;
        RawYaxis = saveeasysettings.oscilloY;
        RawXCheckOff();
        RawYCheckOff();
        RawXCheck(RawXaxis);
        // Rawauto takes the stored byte first. When it is nonzero, setRawAuto(1) overwrites it
        // with 1, ticks MenuItemRawYAuto and skips RawYCheck, so no fixed Y item is ticked. For
        // example, oscilloautoscale 3 ends as Rawauto 1. When it is zero, the Y item for oscilloY
        // is ticked instead.
        Rawauto = saveeasysettings.oscilloautoscale;
        if (Rawauto != 0)
        {
            setRawAuto(1);
        }
        else
        {
            RawYCheck(RawYaxis);
        }

        RawUpXaxis = saveeasysettings.SelectedX;
        RawUpCheckOff();
        RawUpCheck(RawUpXaxis);
        textBoxRawXMin.Text = "0";
        textBoxRawXMax.Text = RawUpXaxis;
        // The stored bytes are passed straight through. A nonzero value such as 2 is kept as 2 in
        // RawUpauto or Freqauto, while the menu just shows On.
        setRawUpAuto(saveeasysettings.RawUpautoscale);
        textBoxRawYMax.Text = saveeasysettings.SelectedYp;
        textBoxRawYMin.Text = saveeasysettings.SelectedYm;
        setFreqAuto(saveeasysettings.Freqpautoscale);

        // Each step's flag is read on its own and stored as 1 or 0, with that step's button
        // colored to match.
        if (saveeasysettings.repeatAllStep1 != 0)
        {
            Step1PP.repeatAll = 1;
            buttonRepeatAll.ForeColor = ButtonForeColorSele;
            buttonRepeatAll.BackColor = ButtonBackColorSele;
        }
        else
        {
            Step1PP.repeatAll = 0;
            buttonRepeatAll.ForeColor = ButtonForeColor;
            buttonRepeatAll.BackColor = ButtonBackColor;
        }
        if (saveeasysettings.repeatAllStep2 != 0)
        {
            Step2PP.repeatAll = 1;
            buttonRepeatAll2.ForeColor = ButtonForeColorSele;
            buttonRepeatAll2.BackColor = ButtonBackColorSele;
        }
        else
        {
            Step2PP.repeatAll = 0;
            buttonRepeatAll2.ForeColor = ButtonForeColor;
            buttonRepeatAll2.BackColor = ButtonBackColor;
        }
        //Step1付近　ＯＮ１
        if (saveeasysettings.enableStep1 != 0)
        {
            CheckStep1Enable.Checked = true;
        }
        else
        {
            CheckStep1Enable.Checked = false;
        }
        if (saveeasysettings.enableStep2 != 0)
        {
            CheckStep2Enable.Checked = true;
        }
        else
        {
            CheckStep2Enable.Checked = false;
        }
        setButtonEnableColor(buttonRepeatAll2, Convert.ToByte(buttonRepeatAll2.Enabled));

        hyouziStep = saveeasysettings.hyouziStep;
        StepFilterCheckOff();
        StepFilterCheck(saveeasysettings.hyouziStep);


        }



        /////////////////フィルター値の変更（ここから）
        public byte isFilterComboBoxNoneLPF(ComboBox value)
        {
            // Returns 1 when the filter is off: either the text is exactly "None" (a
            // case-sensitive comparison) or float.Parse rejects it, in which case the box is
            // rewritten to "None". Any text that parses as a number returns 0.
            String tfs = "None";
            if (value.Text.Equals(tfs)){GC.KeepAlive(this);return 1;}
            try{double fValue = float.Parse(value.Text);
            }catch (Exception e) {value.Text = "None"; GC.KeepAlive(this); return 1; }
            {GC.KeepAlive(this); return 0; }
        }
        /// <summary>
        /// Uses the same rule as isFilterComboBoxNoneLPF; only the caller decides which filter it
        /// applies to.
        /// </summary>
        public byte isFilterComboBoxNoneHPF(ComboBox value)
        {
            String tfs = "None";
            if (value.Text.Equals(tfs)){GC.KeepAlive(this);return 1;}
            try{double fValue = float.Parse(value.Text);
            }catch (Exception e) {value.Text = "None"; GC.KeepAlive(this); return 1; }
            {GC.KeepAlive(this); return 0; }
        }

        public float getFilterComboBoxValueLPF(ComboBox value)
        {
            // The default and upper limit is 10000. For example, "25000" returns 10000 and
            // rewrites the box to "10000". Unparseable text also returns 10000 but leaves the box
            // as typed. There is no lower bound, so "-5" returns -5.
            float val = 10000;
            try{
                val = float.Parse(value.Text);if (val > 10000.0){val = 10000;value.Text = "10000";}
                }catch (Exception e){val = 10000;}GC.KeepAlive(this);return val;
        }
        public float getFilterComboBoxValueHPF(ComboBox value)
        {
            // The floor is 0.1. For example, "0.05" returns 0.1 and rewrites the box to "0.1".
            // Unparseable text returns 1 and leaves the box unchanged. There is no upper bound.
            float val = 1;
            try{
                val = float.Parse(value.Text);
                if (val < 0.1){val = 0.1f;value.Text = "0.1";}
                }catch (Exception e){val = 1;}GC.KeepAlive(this);return val;
        }



        public string getIntensityValue(TextBox value)
        {
            // Clamps the value to -100..100 and rewrites the box only when a limit is hit.
            // Unparseable text resets the box to "10", writes the exception to the console and
            // uses 10. The result is formatted with two decimals, so "7.5" gives "7.50" and "150"
            // gives "100.00".
            double val = 10;
            try {val = double.Parse(value.Text);
                    if (val > 100.0){val = 100;value.Text = "100";
                    }
                    else if (val < -100.0){val = -100;value.Text = "-100";}
            }catch (Exception e)
            {
                value.Text = "10";val = 10;Console.WriteLine(e);
            }
            double outVal = val;
            string hoge = outVal.ToString("0.00");GC.KeepAlive(this);return hoge;
        }
        ////////////////フィルターの変更（ここまで）





        ///////////////////ラジオボタンカチカチメソッド////
        public void setRawUpAuto(byte tf)
        {
          // A nonzero tf is stored as given, and zero stores 0. The On and Off menu items are
          // always set opposite to each other.
          if (tf != 0)
          {RawUpauto = tf;
            MenuItemRawUpYAutoOn.Checked = true;
            MenuItemRawUpYAutoOff.Checked = false;
          }
          else
          {RawUpauto = 0;
            MenuItemRawUpYAutoOn.Checked = false;
            MenuItemRawUpYAutoOff.Checked = true;}
          GC.KeepAlive(this);
        }

        public void setRawAuto(byte tf)
        {
          // Has a single menu item. RawYCheckOff also unticks MenuItemRawYAuto without touching
          // Rawauto, so setRawAuto has to run after RawYCheckOff for the menu to match Rawauto.
          if (tf != 0)
          {Rawauto = tf; MenuItemRawYAuto.Checked = true;}
          else{Rawauto = 0; MenuItemRawYAuto.Checked = false;}
          GC.KeepAlive(this);
        }

        public void setFreqAuto(byte tf)
        {
          // Uses the same pattern as setRawUpAuto, with a paired On/Off menu for the frequency Y
          // axis.
          if (tf != 0)
          {Freqauto = tf;
            MenuItemFreqYAutoOn.Checked = true;
            MenuItemFreqYAutoOff.Checked = false;
            
          }
          else{Freqauto = 0;
            MenuItemFreqYAutoOn.Checked = false;
            MenuItemFreqYAutoOff.Checked = true;}
          GC.KeepAlive(this);
        }

        public void RawUpCheckOff()
        {
          // Clears all six RawUp X items and pairs with RawUpCheck, which sets items but never
          // clears them.
          MenuItemRawUpX01.Checked = false;
          MenuItemRawUpX05.Checked  = false;
          MenuItemRawUpX1.Checked  = false;
          MenuItemRawUpX3.Checked  = false;
          MenuItemRawUpX5.Checked  = false;
          MenuItemRawUpX10.Checked  = false;
          GC.KeepAlive(this);
        }

        public void RawUpCheck(string x)
        {
          // Uses exact double equality on the parsed value. "0.10" and "1e-1" parse to the same
          // double as 0.1 and tick MenuItemRawUpX01, while "2" matches nothing. The string is
          // parsed again for each branch it reaches.
          if (double.Parse(x) == 0.1)
          {MenuItemRawUpX01.Checked = true;}
          else if (double.Parse(x) == 0.5)
          {MenuItemRawUpX05.Checked = true;}
          else if (double.Parse(x) == 1)
          {MenuItemRawUpX1.Checked = true;}
          else if (double.Parse(x) == 3)
          {MenuItemRawUpX3.Checked = true;}
          else if (double.Parse(x) == 5)
          {MenuItemRawUpX5.Checked = true;}
          else if (double.Parse(x) == 10)
          {MenuItemRawUpX10.Checked = true;}
          GC.KeepAlive(this);
        }

        public void RawXCheckOff()
        {
          // Clears nine items, including MenuItemRawX1.
          MenuItemRawX1.Checked = false;
          MenuItemRawX10.Checked = false;
          MenuItemRawX20.Checked = false;
          MenuItemRawX50.Checked = false;
          MenuItemRawX100.Checked = false;
          MenuItemRawX200.Checked = false;
          MenuItemRawX300.Checked = false;
          MenuItemRawX400.Checked = false;
          MenuItemRawX500.Checked = false;
          GC.KeepAlive(this);
        }

        public void RawXCheck(string x)
        {
          // Checks nine values from 1 to 500. Any other number leaves the whole group unticked.
          if (double.Parse(x) == 1)
          {MenuItemRawX1.Checked = true;}
          else if (double.Parse(x) == 10)
          {MenuItemRawX10.Checked = true;}
          else if (double.Parse(x) == 20)
          {MenuItemRawX20.Checked = true;}
          else if (double.Parse(x) == 50)
          {MenuItemRawX50.Checked = true;}
          else if (double.Parse(x) == 100)
          {MenuItemRawX100.Checked = true;}
          else if (double.Parse(x) == 200)
          {MenuItemRawX200.Checked = true;}
          else if (double.Parse(x) == 300)
          {MenuItemRawX300.Checked = true;}
          else if (double.Parse(x) == 400)
          {MenuItemRawX400.Checked = true;}
          else if (double.Parse(x) == 500)
          {MenuItemRawX500.Checked = true;}
          GC.KeepAlive(this);
        }

        public void RawYCheckOff()
        {
          // Clears every fixed Y item and MenuItemRawYAuto as well, which is why the loaders
          // restore auto afterwards through setRawAuto.
          MenuItemRawY5000.Checked = false;
          MenuItemRawY2500.Checked = false;
          MenuItemRawY2000.Checked = false;
          MenuItemRawY1000.Checked = false;
          MenuItemRawY500.Checked = false;
          MenuItemRawY250.Checked = false;
          MenuItemRawY100.Checked = false;
          MenuItemRawY50.Checked = false;
          MenuItemRawY25.Checked = false;
          MenuItemRawY10.Checked = false;
          MenuItemRawY5.Checked = false;
          MenuItemRawY2_5.Checked = false;
          MenuItemRawY1.Checked = false;
          MenuItemRawYAuto.Checked = false;
          GC.KeepAlive(this);
        }

        public void RawYCheck(string y)
        {
          // Checks thirteen fixed values from 5000 down to 1 with exact equality. For example,
          // "2.5" ticks MenuItemRawY2_5, and any other number leaves the group unticked.
          if (double.Parse(y) == 5000)
          {MenuItemRawY5000.Checked = true;}
          else if (double.Parse(y) == 2500)
          {MenuItemRawY2500.Checked = true;}
          else if (double.Parse(y) == 2000)
          {MenuItemRawY2000.Checked = true;}
          else if (double.Parse(y) == 1000)
          {MenuItemRawY1000.Checked = true;}
          else if (double.Parse(y) == 500)
          {MenuItemRawY500.Checked = true;}
          else if (double.Parse(y) == 250)
          {MenuItemRawY250.Checked = true;}
          else if (double.Parse(y) == 100)
          {MenuItemRawY100.Checked = true;}
          else if (double.Parse(y) == 50)
          {MenuItemRawY50.Checked = true;}
          else if (double.Parse(y) == 25)
          {MenuItemRawY25.Checked = true;}
          else if (double.Parse(y) == 10)
          {MenuItemRawY10.Checked = true;}
          else if (double.Parse(y) == 5)
          {MenuItemRawY5.Checked = true;}
          else if (double.Parse(y) == 2.5)
          {MenuItemRawY2_5.Checked = true;}
          else if (double.Parse(y) == 1)
          {MenuItemRawY1.Checked = true;}
          GC.KeepAlive(this);
        }

        public void StepFilterCheckOff()
        {
          MenuItemStepFilter1.Checked = false;
          MenuItemStepFilter2.Checked = false;
          MenuItemStepFilterAll.Checked = false;
          GC.KeepAlive(this);
        }

        public void StepFilterCheck(int f)
        {
          // The value 1 selects step 1, 2 selects step 2 and -1 selects all steps. Anything else
          // ticks nothing.
          if (f == 1)
          {MenuItemStepFilter1.Checked = true;}
          else if (f == 2)
          {MenuItemStepFilter2.Checked = true;}
          else if (f == -1)
          {MenuItemStepFilterAll.Checked = true;}
          GC.KeepAlive(this);
        }





///////////////////パルスを持たず単位nAの時のメソッド全部////
        public byte PulsePost0Check()
        {
            // Returns 1 as soon as any of Step1PP, Step2PP or StepMPP has a channel group in use
            // (S1ChAddNum or S2ChAddNum nonzero) whose amplitude array ends on a nonzero value.
            // Otherwise it returns 0. The arrays are indexed at Length - 1, so each must be
            // non-empty whenever its count is nonzero.
            PulseParameters PPOBJone = Step1PP;

            if (PPOBJone.S1ChAddNum != 0)
            {
                if ((PPOBJone.PulseAmplitudeAry[PPOBJone.PulseAmplitudeAry.Length - 1]) !=0 )
                {return 1;}
            }
            if (PPOBJone.S2ChAddNum != 0)
            {
                if ((PPOBJone.PulseAmplitudeAryS2[PPOBJone.PulseAmplitudeAryS2.Length - 1] != 0))
                {return 1;}
            }

            PulseParameters PPOBJsec = Step2PP;
            if (PPOBJsec.S1ChAddNum != 0)
            {
                if ((PPOBJsec.PulseAmplitudeAry[PPOBJsec.PulseAmplitudeAry.Length - 1] != 0))
                {return 1;}
            }
            if (PPOBJsec.S2ChAddNum != 0)
            {
                if ((PPOBJsec.PulseAmplitudeAryS2[PPOBJsec.PulseAmplitudeAryS2.Length - 1] != 0))
                {return 1; }
            }


            PulseParameters PPOBJman = StepMPP;
            if (PPOBJman.S1ChAddNum != 0)
            {
                if ((PPOBJman.PulseAmplitudeAry[PPOBJman.PulseAmplitudeAry.Length - 1] != 0))
                {return 1;}
            }
            if (PPOBJman.S2ChAddNum != 0)
            {
                if ((PPOBJman.PulseAmplitudeAryS2[PPOBJman.PulseAmplitudeAryS2.Length - 1] != 0))
                {return 1; }
            }
            return 0;
        }
///////////////////パルスを持たず単位nAの時のメソッド全部////







        /////////////////////////これらはUI切り替え////////////////////////////
        private void TypeSelectCheck()
        {
            // The comparison with "A" is case-sensitive, and any other UIType ticks C. Only the
            // matching item is set to true; the other one is not cleared here.
            if (UIType.Equals("A"))
            {
                TypeMenuItemAB.Checked = true;
            }
            else
            {
                TypeMenuItemC.Checked = true;
            }
            GC.KeepAlive(this);
        }

        private void TypeMenuItemAB_Click(object sender, EventArgs e)
        {
            // The handler keeps the two items exclusive and calls drawSizeChange after UIType
            // changes, so the resize uses the new type.
            UIType = "A";
            TypeMenuItemAB.Checked = true;
            TypeMenuItemC.Checked = false;
            drawSizeChange();
        }

        private void TypeMenuItemC_Click(object sender, EventArgs e)
        {
            UIType = "C";
            TypeMenuItemC.Checked = true;
            TypeMenuItemAB.Checked = false;
            drawSizeChange();
        }
        /////////////////////////これらはUI切り替え////////////////////////////

        //Manual画面のやつ
        //----------------ここから　　　buttonMNL_Click
        public void setManualAcquisition()
        {
            // The button text holds the state. "Start Stim" means idle and starts a run; any other
            // text takes the stop branch, which aborts threadMNL (if set), stops the output task
            // and sets stimStop to 1.
            string buttonManualText = "Start Stim";
            if (buttonMNL.Text.Equals(buttonManualText))
            {
                // syokikaAry runs before the channel check, so it runs even when both channels are
                // off and the method returns early.
                acquisition.syokikaAry();

                // The state is queried for index 0 and 1. datecheck takes the length of the
                // amplitude array of the active channel, or the longer of the two when both are
                // active; for example, lengths 4000 and 6000 give 6000. When both are off, the
                // method returns before any file or task is opened.
                int onoffstate = getStimOnOrOff(StepMPP, 0);
                int onoffstate2 = getStimOnOrOff(StepMPP, 1);
                int datecheck;
                if (onoffstate !=0 && onoffstate2 !=0){PulseParameters dc = StepMPP;int hoge11 = dc.PulseAmplitudeAryS2.Length;
                        int hoge12 = dc.PulseAmplitudeAry.Length;if (hoge12 < hoge11){datecheck = hoge11;}else{datecheck = hoge12;}}
                else if (onoffstate != 0 && onoffstate2 == 0){datecheck = StepMPP.PulseAmplitudeAry.Length;}
                else if (onoffstate == 0 && onoffstate2 != 0){datecheck = StepMPP.PulseAmplitudeAryS2.Length;}
                else {return;}
                
                // The file prefix is built from local time. Month, day, hour, minute and second
                // are padded to two digits, while the year and milliseconds are not. For example,
                // month 3, day 7 and time 9:05:04 give year + "0307_09h05m04s_".
                if (rectf != 0)
                    {
                        ////手動先頭に時刻を付加

                        string year; string month; string day; string hour; string minute; string second; string millisecond; string underbar;
                        string s; string m; string h; string nydhms;
                        DateTime dt = DateTime.Now;
                        year = dt.Year.ToString(); month = dt.Month.ToString(); day = dt.Day.ToString(); hour = dt.Hour.ToString(); minute = dt.Minute.ToString(); second = dt.Second.ToString();
                        millisecond = dt.Millisecond.ToString();
                        if (day.Length == 1) { day = "0" + day; } if (month.Length == 1) { month = "0" + month; }
                        if (hour.Length == 1) { hour = "0" + hour; } if (minute.Length == 1) { minute = "0" + minute; } if (second.Length == 1) { second = "0" + second; }
                        underbar = "_"; s = "s"; m = "m"; h = "h";
                        nydhms = year + month + day + underbar + hour + h + minute + m + second + s + underbar;
                        Timer timer = new Timer(0, 0, 0, 0);//ここは時刻情報の付加情報だけ！！START STOPボタンは別途用意してあるのだ
                        // The Timer receives the same strings as the prefix, so the file name and
                        // the time passed to fileopenManual describe the same moment.
                        timer.setYear(year);
                        timer.setMonth(month);
                        timer.setDay(day);
                        timer.setHour(hour);
                        timer.setMinute(minute);
                        timer.setSecond(second);
                        timer.setMsec(millisecond);

                        // numofrecord is 5% of datecheck, truncated, and the next argument is
                        // numofrecord / 500 + 1 in integer division. For example, 6000 gives 300
                        // and 1, while 10000 gives 500 and 2.
                        int numofrecord = (int)((float)datecheck * 0.05);
                        // The file is opened only when endatExportOn is nonzero. Its path is the
                        // export directory, a backslash, the time prefix, the user's file name and
                        // the suffix.
                        if(acquisition.endatExportOn != 0){
                        string fl = "_Manual Stim.endat";
                        acquisition.fileopenManual(textBoxExportDire.Text + "\\" + nydhms + textBoxExportfilename.Text + fl, numofrecord / 500 + 1, numofrecord, timer);}
                        //ここで渡す時刻データは、ファイルオープンの時刻情報付けにだけしかつかわない
                    }
                
                
                // stimStop is reset before any task starts, so a value of 1 left over from the
                // previous stop does not end the new ManualLoop at once.
                stimStop = 0;
                // The same on/off combination picks the task setup. startTaskOnly and AOTaskMNL
                // then run in that order before the thread starts.
                if (onoffstate != 0 && onoffstate2 != 0){setaoTaskMNL();}
                else if (onoffstate != 0 && onoffstate2 == 0){setaoTaskMNL1();}
                else if (onoffstate == 0 && onoffstate2 != 0){setaoTaskMNL2();}
                acquisition.startTaskOnly();
                acquisition.AOTaskMNL();

                // All three branches start the same aoTaskMNL thread. Its reference is kept in
                // threadMNL so the stop branch can abort it.
                if (onoffstate != 0 && onoffstate2 != 0)
                {
                    Thread thread3 = new Thread(new ThreadStart(aoTaskMNL));
                    threadMNL = thread3; thread3.Start();
                    buttonMNL.Text = "Stop Stim";
                }else if (onoffstate != 0 && onoffstate2 == 0){
                    Thread thread3 = new Thread(new ThreadStart(aoTaskMNL));
                    threadMNL = thread3;thread3.Start();
                    buttonMNL.Text = "Stop Stim";
                }else if (onoffstate == 0 && onoffstate2 != 0){
                    Thread thread3 = new Thread(new ThreadStart(aoTaskMNL));
                    threadMNL = thread3;thread3.Start();
                    buttonMNL.Text = "Stop Stim";
                }
                // ManualLoop is called directly, so setManualAcquisition does not return until the
                // loop ends.
                ManualLoop();

            }
            else{Thread thread = threadMNL;if (thread != null){thread.Abort();acquisition.teisiOnlyAO();stimStop = 1;}}
        }

        /// <summary>
        /// The loop runs while KyuusiTyuu is 0 or manualKiroku does not return 1. When KyuusiTyuu
        /// is 0, short-circuiting skips manualKiroku. stimStop equal to 1 finishes and returns.
        /// Leaving the loop through its condition is treated as a sampling error. DrawChart runs
        /// only when both PauseTyuu and KyuusiTyuu are nonzero.
        /// </summary>
        private void ManualLoop()
        {while (KyuusiTyuu == 0 || acquisition.manualKiroku() != 1)
          {if (PauseTyuu != 0 && KyuusiTyuu != 0)
            {DrawChart();}
              if (stimStop == 1){finishMethodManual();return;}}
          // The alert is created first but shown only after finishMethodManual has stopped the
          // task and closed the file. ShowDialog blocks until it is dismissed.
          ShowAlertForm showAlertForm = new ShowAlertForm("The acquisition has stopped due to a sampling error.");
          finishMethodManual();showAlertForm.ShowDialog();}

        private void finishMethodManual()
        {
          // The acquisition is stopped before the file is closed. The close depends only on rectf,
          // the same flag that guarded building the file name.
          acquisition.TeisiStoponly();

          if (rectf != 0){acquisition.filecloseManual();}GC.KeepAlive(this);}
        //手動刺激終了ここまで。


        //マニラーメソッド周りこれより下が全部以下全部です！
        private void MenuItemRawUpYaxisUnitmV_Click(object sender, EventArgs e)
        {
            // RawUpYScale 1 means mV. Coming from another scale, both Y boxes are divided by 1000
            // and written with five decimals; for example, 2500 becomes "2.50000". A repeated
            // click does not rescale, because RawUpYaxisUnitCheck has already set the scale to 1.
            if(RawUpYScale != 1){
                float axis = checkText(textBoxRawYMax.Text) / 1000;
                float axis2 = checkText(textBoxRawYMin.Text) / 1000;
                float axis3 = axis ;textBoxRawYMax.Text = axis3.ToString("0.00000");axis3 = axis2 ;textBoxRawYMin.Text = axis3.ToString("0.00000");
            }
            RawUpYaxisUnitCheckOff();
            string x = "mV";
            RawUpYUnit = x;
            RawUpYaxisUnitCheck(x);
            DrawSelectCh();
        }

        private void MenuItemRawUpYaxisUnitμV_Click(object sender, EventArgs e)
        {
            if (RawUpYScale != 1000)
            {
                // Converts the boxes to μV by multiplying by 1000; for example, "0.25000" becomes
                // "250.00000". The boxes are skipped when RawUpYScale is already 1000.
                float axis = checkText(textBoxRawYMax.Text) * 1000;
                float axis2 = checkText(textBoxRawYMin.Text) * 1000;
                float axis3 = axis; textBoxRawYMax.Text = axis3.ToString("0.00000"); axis3 = axis2; textBoxRawYMin.Text = axis3.ToString("0.00000"); 
            }
            RawUpYaxisUnitCheckOff();
            string x = "μV";
            RawUpYUnit = x;
            RawUpYaxisUnitCheck(x);
            DrawSelectCh();
        }

        public void RawUpYaxisUnitCheckOff()
        {
            MenuItemRawUpYUnitmV.Checked = false;
            MenuItemRawUpYUnitμV.Checked = false;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sets both the tick and the scale from the unit string: "μV" gives 1000 and "mV" gives 1.
        /// Any other string changes neither, leaving the group unticked after
        /// RawUpYaxisUnitCheckOff.
        /// </summary>
        public void RawUpYaxisUnitCheck(string x)
        {
            if (x.Equals("μV"))
            {
                MenuItemRawUpYUnitμV.Checked = true; RawUpYScale = 1000;
            }
            else if (x.Equals("mV"))
            {
                MenuItemRawUpYUnitmV.Checked = true; RawUpYScale = 1;
            }
        }

        private void MenuItemFreqYaxisUnitmV_Click(object sender, EventArgs e)
        {
            // The frequency Y boxes are rescaled only when Mode is 1. In other modes the unit and
            // EpYScale switch without touching the boxes.
            if (Mode == 1 && EpYScale != 1)
            {
                float axis = checkText(textBoxFreqYMax.Text) / 1000;
                float axis2 = checkText(textBoxFreqYMin.Text) / 1000;
                float axis3 = axis; textBoxFreqYMax.Text = axis3.ToString("0.00000"); axis3 = axis2; textBoxFreqYMin.Text = axis3.ToString("0.00000"); 
            }
            EpYaxisUnitCheckOff();
            string x = "mV";
            EpYUnit = x;
            EpYaxisUnitCheck(x);
            DrawFreqSelectCh();
        }

        private void MenuItemFreqYaxisUnitμV_Click(object sender, EventArgs e)
        {
            // The μV direction multiplies by 1000 and also requires Mode 1.
            if (Mode == 1 && EpYScale != 1000)
            {
                float axis = checkText(textBoxFreqYMax.Text) * 1000;
                float axis2 = checkText(textBoxFreqYMin.Text) * 1000;
                float axis3 = axis; textBoxFreqYMax.Text = axis3.ToString("0.00000"); axis3 = axis2; textBoxFreqYMin.Text = axis3.ToString("0.00000"); 
            }            
            EpYaxisUnitCheckOff();
            string x = "μV";
            EpYUnit = x;
            EpYaxisUnitCheck(x);
            DrawFreqSelectCh();
        }

        public void EpYaxisUnitCheckOff()
        {
            MenuItemFreqYUnitmV.Checked = false;
            MenuItemFreqYUnitμV.Checked = false;
            GC.KeepAlive(this);
        }
        public void EpYaxisUnitCheck(string x)
        {
            if (x.Equals("μV"))
            {
                MenuItemFreqYUnitμV.Checked = true; EpYScale = 1000;
            }
            else if (x.Equals("mV"))
            {
                MenuItemFreqYUnitmV.Checked = true; EpYScale = 1;
            }
        }

        private void MenuItemFreqXaxisSec_Click(object sender, EventArgs e)
        {
            // EpXScale is 1000 for seconds and 60000 for minutes. Switching from minutes
            // multiplies both X boxes by 60; for example, 2.5 becomes "150.00000".
            if (EpXScale != 1000)
            {
                float axis = checkText(textBoxFreqXMin.Text) * 60;
                float axis2 = checkText(textBoxFreqXMax.Text) * 60;
                float axis3 = axis; textBoxFreqXMin.Text = axis3.ToString("0.00000"); axis3 = axis2; textBoxFreqXMax.Text = axis3.ToString("0.00000"); 
            }
            EpXaxisUnitCheckOff();
            string x = "sec";
            EpXUnit = x;
            EpXaxisUnitCheck(x);
            DrawFreqSelectCh();
        }

        private void MenuItemFreqXaxisMin_Click(object sender, EventArgs e)
        {
            // Switching from seconds divides by 60; for example, 90 becomes "1.50000". The boxes
            // are left alone when the scale is already 60000.
            if (EpXScale != 60 * 1000)
            {
                float axis = checkText(textBoxFreqXMin.Text) / 60;
                float axis2 = checkText(textBoxFreqXMax.Text) / 60;
                float axis3 = axis; textBoxFreqXMin.Text = axis3.ToString("0.00000"); axis3 = axis2; textBoxFreqXMax.Text = axis3.ToString("0.00000"); 
            }
            EpXaxisUnitCheckOff();
            string x = "min";
            EpXUnit = x;
            EpXaxisUnitCheck(x);
            DrawFreqSelectCh();
        }


        public void EpXaxisUnitCheckOff()
        {
            MenuItemFreqXaxisSec.Checked = false;
            MenuItemFreqXaxisMin.Checked = false;
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Only "sec" and "min" set EpXScale. Any other string leaves the previous scale in place.
        /// </summary>
        public void EpXaxisUnitCheck(string x)
        {
            if (x.Equals("sec"))
            {
                MenuItemFreqXaxisSec.Checked = true; EpXScale = 1000;
            }
            else if (x.Equals("min"))
            {
                MenuItemFreqXaxisMin.Checked = true; EpXScale = 60000;
            }
        }

        private void ComboBoxTextInputChange_Click(object sender, EventArgs e)
        {
            // Both the combo box and text box click handlers run the same validation pass.
            applyEnterBackColor();
        }

        private void textBoxTextInputChange_Click(object sender, EventArgs e)
        {
            applyEnterBackColor();
        }

        private void applyEnterBackColor()
        {
            // Checks that the text parses and nothing more, with no range limits, so "-3" and
            // "2.5" pass. Trace, unit and trace-range fields fall back to "1", and time and
            // increment fields fall back to "0". The fallbacks are written before
            // SetSelectStepStimConfig runs, so it sees numeric text in every field.
            comboBox_NumberKisei_1(comboBoxTrace);
            comboBox_NumberKisei(comboBoxHours); comboBox_NumberKisei(comboBoxMin); comboBox_NumberKisei(comboBoxSec);
            comboBox_NumberKisei(comboBoxInHours); comboBox_NumberKisei(comboBoxInMin); comboBox_NumberKisei(comboBoxInSec);

            textBox_NumberKisei(textBoxAutoIncrement);
            textBox_NumberKisei(textBoxAutoIncrement2); textBox_NumberKisei(textBoxAutoIncrementM);

            textBox_NumberKisei_1(textBoxUnits);
            textBox_NumberKisei_1(textBoxUnits2);

            textBox_NumberKisei_1(textBoxTraceFrom);
            textBox_NumberKisei_1(textBoxTraceTo);

            textBox_NumberKisei(textBoxTimeFrom);
            textBox_NumberKisei(textBoxTimeTo);
            
            SetSelectStepStimConfig();
        }

        private void comboBox_NumberKisei_1(System.Object sender)
        {
            // The _1 variants replace bad text with "1", the others with "0". Empty text,
            // non-numeric text and values beyond float range all throw and are replaced. The
            // sender must be the matching control type, or the cast throws inside the try and is
            // caught like a parse failure.
            try
            {double test = float.Parse(((ComboBox)sender).Text);
            }catch (Exception e){((ComboBox)sender).Text = "1";}GC.KeepAlive(this);
        }

        private void textBox_NumberKisei_1(System.Object sender)
        {
            try
            {double test = float.Parse(((TextBox)sender).Text);
            }
            catch (Exception e){((TextBox)sender).Text = "1";}
            GC.KeepAlive(this);
        }

        private void comboBox_NumberKisei(System.Object sender)
        {
            try{
                double test = float.Parse(((ComboBox)sender).Text);
            }catch (Exception e){((ComboBox)sender).Text = "0";}GC.KeepAlive(this);}

        private void textBox_NumberKisei(System.Object sender)
        {
            try
            {double test = float.Parse(((TextBox)sender).Text);
            }catch (Exception e){((TextBox)sender).Text = "0";}GC.KeepAlive(this);}

        private void comboBoxEnter_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Does nothing but keep the form reachable; the keystroke is not handled.
            GC.KeepAlive(this);
        }

        private void textBoxEnter_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            GC.KeepAlive(this);
        }

        private void textBoxThreshold_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Acts only on Enter. In replay mode the threshold goes into the slot for
            // reader.selectch and is redrawn with DrawSelectChLoad; otherwise it goes into the
            // slot for selectCh and is redrawn with DrawSelectCh. Text that TryParse rejects is
            // reset to "-0.05", and -0.05 is stored.
            if (e.KeyCode == Keys.Return)
            {
                if (ReplayMode != 0)
                {
                    float result = 0.0f;
                    if (float.TryParse(this.textBoxThreshold.Text, out result))
                    {
                        yMThreshAry[reader.selectch] = result;
                        DrawSelectChLoad();
                    }
                    else
                    {
                        this.textBoxThreshold.Text = "-0.05"; yMThreshAry[reader.selectch] = -0.05f;
                        DrawSelectChLoad();
                    }
                }
                else
                {
                    float result = 0.0f;
                    if (float.TryParse(textBoxThreshold.Text, out result))
                    {
                        yMThreshAry[selectCh] = result;
                        DrawSelectCh();
                    }
                    else
                    {
                        this.textBoxThreshold.Text = "-0.05";yMThreshAry[selectCh] = -0.05f;
                        DrawSelectCh();
                    }
                }
            }
        }

        private void textBoxEp1_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Acts only on Enter and follows the same replay and live split as the threshold box,
            // writing to EPThreshAry1 with 10 as the fallback. The text is parsed a second time
            // after TryParse succeeds, which gives the same value.
            if (e.KeyCode == Keys.Return)
            {
                if (ReplayMode != 0)
                {
                    float result = 0.0f;
                    if (float.TryParse(this.textBoxEp1.Text, out result))
                    {
                        float result_1 = float.Parse(this.textBoxEp1.Text); EPThreshAry1[reader.selectch] = result_1;
                        DrawSelectChLoad();
                    }
                    else
                    {
                        this.textBoxEp1.Text = "10";EPThreshAry1[reader.selectch] = 10.0f;
                        DrawSelectChLoad();
                    }
                }
                else
                {
                    float result = 0.0f;
                    if (float.TryParse(textBoxEp1.Text, out result))
                    {
                        result = float.Parse(this.textBoxEp1.Text); EPThreshAry1[selectCh] = result;
                        DrawSelectCh();
                    }
                    else
                    {
                        this.textBoxEp1.Text = "10"; EPThreshAry1[selectCh] = 10.0f;
                        DrawSelectCh();
                    }
                }
            }
        }

    }

}
