namespace MelleVik
{
    public partial class MED16Form : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ComboBox comboBoxDelay;
        private System.Windows.Forms.TextBox textBoxTimeTo;
        private System.Windows.Forms.TextBox textBoxTimeFrom;
        private System.Windows.Forms.TextBox textBoxTraceTo;
        private System.Windows.Forms.TextBox textBoxTraceFrom;
        private System.Windows.Forms.Button buttonFileOpen;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.CheckBox CheckStep1Enable;
        private System.Windows.Forms.TextBox textBoxExportfilename;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.TextBox textBoxExportDire;
        private System.Windows.Forms.ComboBox comboBoxLPF;
        private System.Windows.Forms.ComboBox comboBoxHPF;
        private System.Windows.Forms.ComboBox comboInputRange;
        private System.Windows.Forms.ComboBox comboBoxTrace;
        private System.Windows.Forms.ComboBox comboBoxHours;
        private System.Windows.Forms.ComboBox comboBoxSec;
        private System.Windows.Forms.ComboBox comboBoxMin;
        private System.Windows.Forms.ComboBox comboBoxInHours;
        private System.Windows.Forms.ComboBox comboBoxInSec;
        private System.Windows.Forms.ComboBox comboBoxInMin;
        private System.Windows.Forms.Button buttonMNL;
        private System.Windows.Forms.Button buttonDeleteStep1;
        private System.Windows.Forms.Button buttonAddStep1;
        private System.Windows.Forms.CheckBox CheckStep2Enable;
        private System.Windows.Forms.Button toolStripButtonMode;
        private System.Windows.Forms.ComboBox comboBoxEasySettings;
        private System.Windows.Forms.Button toolStripButtonSwitch2;
        private System.Windows.Forms.Button toolStripButtonStop2;
        private System.Windows.Forms.Button toolStripButtonPause2;
        private System.Windows.Forms.Button toolStripButtonNext2;
        private System.Windows.Forms.Button toolStripButtonRec2;
        private System.Windows.Forms.Button toolStripButtonPlay2;
        private System.Windows.Forms.Button toolStripButtonBack2;
        private System.Windows.Forms.Button toolStripButtonSwitch;
        private System.Windows.Forms.Button toolStripButtonStop;
        private System.Windows.Forms.Button toolStripButtonPause;
        private System.Windows.Forms.Button toolStripButtonNext;
        private System.Windows.Forms.Button toolStripButtonRec;
        private System.Windows.Forms.Button toolStripButtonPlay;
        private System.Windows.Forms.Button toolStripButtonBack;
        private System.Windows.Forms.ComboBox comboBoxPulse;
        private System.Windows.Forms.TextBox textBoxDurationTrain;
        private System.Windows.Forms.TextBox textBoxIntensity;
        private System.Windows.Forms.TextBox textBoxUnits;
        private System.Windows.Forms.Button buttonbyrep;
        private System.Windows.Forms.ComboBox comboBoxUnit;
        private System.Windows.Forms.TextBox textBoxPre;
        private System.Windows.Forms.TextBox textBoxPost;
        private System.Windows.Forms.TextBox textBoxAutoIncrement;
        private System.Windows.Forms.Button buttonInAllUnits;
        private System.Windows.Forms.Button buttonbyrep2;
        private System.Windows.Forms.TextBox textBoxAutoIncrement2;
        private System.Windows.Forms.Button buttonInAllUnits2;
        private System.Windows.Forms.TextBox textBoxUnits2;
        private System.Windows.Forms.Button buttonDeleteStep2;
        private System.Windows.Forms.Button buttonAddStep2;
        private System.Windows.Forms.TextBox textBoxIntensity2;
        private System.Windows.Forms.TextBox textBoxDurationTrain2;
        private System.Windows.Forms.ComboBox comboBoxPulse2;
        private System.Windows.Forms.ComboBox comboBoxUnit2;
        private System.Windows.Forms.TextBox textBoxPre2;
        private System.Windows.Forms.TextBox textBoxPost2;
        private System.Windows.Forms.Button buttonRepeatAll;
        private System.Windows.Forms.Button buttonRepeatAll2;
        private System.Windows.Forms.ComboBox comboBoxHPFReplay;
        private System.Windows.Forms.ComboBox comboBoxLPFReplay;

        private byte PlayTyuu;
        private byte StopTyuu;
        private byte PauseTyuu;
        private byte rectf;
        private byte ReplayMode;
        private System.Windows.Forms.Button[] buttonsrep;
        private System.Windows.Forms.Button[] buttonsstep1;
        private System.Windows.Forms.Button[] buttonsstep2;
        private void PlayTyuuDisable()
        {
            this.setButtonEnablePlayButton(this.toolStripButtonPlay, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonNext, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonNext2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop2, 1);

            if (this.rectf != 0)
            {
                this.setButtonEnablePlayButton(this.toolStripButtonPause, 0);
                this.setButtonEnablePlayButton(this.toolStripButtonPause2, 0);
            }
            else
            {
                this.setButtonEnablePlayButton(this.toolStripButtonPause, 1);
                this.setButtonEnablePlayButton(this.toolStripButtonPause2, 1);
            }

            this.buttonFileOpen.Enabled = false;

            this.PlayTyuu = 1;
            this.StopTyuu = 0;
            this.comboBoxInHours.Enabled = false;
            this.comboBoxInMin.Enabled = false;
            this.comboBoxInSec.Enabled = false;
            this.comboBoxTrace.Enabled = false;
            this.comboBoxHours.Enabled = false;
            this.comboBoxMin.Enabled = false;
            this.comboBoxSec.Enabled = false;
            this.comboInputRange.Enabled = false;
            this.comboBoxLPF.Enabled = false;
            this.comboBoxHPF.Enabled = false;

            this.buttonExport.Enabled = false;
            this.textBoxExportDire.Enabled = false;
            this.textBoxExportfilename.Enabled = false;

            this.tabStep1Enabled(0);
            this.tabStep2Enabled(0);

            int i;
            this.comboBoxDelay.Enabled = false;
            this.comboBoxEasySettings.Enabled = false;

            for (i = 0; i < 16; i++)
            {
                this.buttonsstep1[i].Enabled = false;
            }
            for (i = 0; i < 16; i++)
            {
                this.buttonsstep2[i].Enabled = false;
            }

            if (this.ReplayMode == 0)
                this.setPrefEnabled(0);
        }

        private void StopTyuuDisable()
        {
            this.setButtonEnablePlayButton(this.toolStripButtonPlay, 1);
            this.setButtonEnableRecordButton(this.toolStripButtonRec, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonStop, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonPause, 0);
            if (this.ReplayMode != 0)
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack, 1);
                this.setButtonEnablePlayButton(this.toolStripButtonNext, 1);
            }
            else
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack, 0);
                this.setButtonEnablePlayButton(this.toolStripButtonNext, 0);
            }
            this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 1);
            this.setButtonEnableRecordButton(this.toolStripButtonRec2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonStop2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonPause2, 0);
            if (this.ReplayMode != 0)
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack2, 1);
                this.setButtonEnablePlayButton(this.toolStripButtonNext2, 1);
            }
            else
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack2, 0);
                this.setButtonEnablePlayButton(this.toolStripButtonNext2, 0);
            }

            this.buttonFileOpen.Enabled = true;

            this.PlayTyuu = 0;
            this.StopTyuu = 1;
            this.PauseTyuu = 0;
            this.comboBoxInHours.Enabled = true;
            this.comboBoxInMin.Enabled = true;
            this.comboBoxInSec.Enabled = true;
            this.comboBoxTrace.Enabled = true;
            this.comboBoxHours.Enabled = true;
            this.comboBoxMin.Enabled = true;
            this.comboBoxSec.Enabled = true;
            this.comboInputRange.Enabled = true;
            this.comboBoxLPF.Enabled = true;
            this.comboBoxHPF.Enabled = true;

            this.buttonExport.Enabled = true;
            this.textBoxExportDire.Enabled = true;
            this.textBoxExportfilename.Enabled = true;

            this.tabStep1Enabled(1);
            this.tabStep2Enabled(1);

            this.textBoxFileName.Enabled = true;
            this.textBoxTraceFrom.Enabled = true;
            this.textBoxTimeFrom.Enabled = true;
            this.textBoxTraceTo.Enabled = true;
            this.textBoxTimeTo.Enabled = true;

            int i;
            for (i = 0; i < 16; i++)
                this.buttonsrep[i].Enabled = true;
            this.comboBoxDelay.Enabled = true;
            this.comboBoxLPFReplay.Enabled = true;
            this.comboBoxHPFReplay.Enabled = true;
         
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonMode, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch2, 1);
            this.setButtonEnable(this.buttonMNL, 0);
            this.comboBoxEasySettings.Enabled = true;
            for (i = 0; i < 16; i++)
            {
                this.buttonsstep1[i].Enabled = true;
            }
            for (i = 0; i < 16; i++)
            {
                this.buttonsstep2[i].Enabled = true;
            }
            this.setPrefEnabled(1);

        }

        private void EndTyuuDisable()
        {
            this.setButtonEnablePlayButton(this.toolStripButtonPlay, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec, 0);

            this.setButtonEnablePlayButton(this.toolStripButtonStop, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonBack, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonNext, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonBack2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonNext2, 1);

            this.buttonFileOpen.Enabled = true;

            this.PlayTyuu = 0;
            this.StopTyuu = 1;

            this.textBoxFileName.Enabled = true;
            this.textBoxTraceFrom.Enabled = true;
            this.textBoxTimeFrom.Enabled = true;
            this.textBoxTraceTo.Enabled = true;
            this.textBoxTimeTo.Enabled = true;

            int i;
            for (i = 0; i < 16; i++)
                this.buttonsrep[i].Enabled = true;
            this.comboBoxDelay.Enabled = true;
            this.comboBoxLPFReplay.Enabled = true;
            this.comboBoxHPFReplay.Enabled = true;
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonMode, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch2, 1);
            this.comboBoxEasySettings.Enabled = true;
        }

        private void NextTyuuDisable()
        {
            this.setButtonEnablePlayButton(this.toolStripButtonPlay, 1);
            this.setButtonEnableRecordButton(this.toolStripButtonRec, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonNext, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 1);
            this.setButtonEnableRecordButton(this.toolStripButtonRec2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonNext2, 1);

            this.buttonFileOpen.Enabled = false;

            this.PlayTyuu = 1;
            this.StopTyuu = 0;
            this.comboBoxInHours.Enabled = false;
            this.comboBoxInMin.Enabled = false;
            this.comboBoxInSec.Enabled = false;
            this.comboBoxTrace.Enabled = false;
            this.comboBoxHours.Enabled = false;
            this.comboBoxMin.Enabled = false;
            this.comboBoxSec.Enabled = false;
            this.comboInputRange.Enabled = false;
            this.comboBoxLPF.Enabled = false;
            this.comboBoxHPF.Enabled = false;
            this.buttonExport.Enabled = false;
            this.textBoxExportDire.Enabled = false;
            this.textBoxExportfilename.Enabled = false;
            this.textBoxFileName.Enabled = false;
            this.textBoxTraceFrom.Enabled = false;
            this.textBoxTimeFrom.Enabled = false;
            this.textBoxTraceTo.Enabled = false;
            this.textBoxTimeTo.Enabled = false;
            int i;
            for (i = 0; i < 16; i++)
                this.buttonsrep[i].Enabled = false;
            this.comboBoxDelay.Enabled = true;
            this.comboBoxLPFReplay.Enabled = false;
            this.comboBoxHPFReplay.Enabled = false;
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonMode, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch2, 0);
        }

        private void SyoriTyuuDisable()
        {
            this.setButtonEnablePlayButton(this.toolStripButtonPlay, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonPause, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonNext, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 0);
            this.setButtonEnableRecordButton(this.toolStripButtonRec2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonStop2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonPause2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonBack2, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonNext2, 0);

            this.buttonFileOpen.Enabled = false;

            this.PlayTyuu = 0;
            this.StopTyuu = 0;
            this.comboBoxInHours.Enabled = false;
            this.comboBoxInMin.Enabled = false;
            this.comboBoxInSec.Enabled = false;
            this.comboBoxTrace.Enabled = false;
            this.comboBoxHours.Enabled = false;
            this.comboBoxMin.Enabled = false;
            this.comboBoxSec.Enabled = false;
            this.comboInputRange.Enabled = false;
            this.comboBoxLPF.Enabled = false;
            this.comboBoxHPF.Enabled = false;
            this.buttonExport.Enabled = false;
            this.textBoxExportDire.Enabled = false;
            this.textBoxExportfilename.Enabled = false;

            this.tabStep1Enabled(0);
            this.tabStep2Enabled(0);

            this.comboBoxEasySettings.Enabled = false;
        }

        private void PauseTyuuDisable()
        {
            if (this.rectf != 0)
            {
                this.setButtonEnablePlayButton(this.toolStripButtonPlay, 0);
                this.setButtonEnableRecordButton(this.toolStripButtonRec, 1);
            }
            else
            {
                this.setButtonEnablePlayButton(this.toolStripButtonPlay, 1);
                this.setButtonEnableRecordButton(this.toolStripButtonRec, 0);
            }
            this.setButtonEnablePlayButton(this.toolStripButtonStop, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause, 0);
            if (this.ReplayMode != 0)
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack, 1);
                this.setButtonEnablePlayButton(this.toolStripButtonNext, 1);
            }
            else
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack, 0);
                this.setButtonEnablePlayButton(this.toolStripButtonNext, 0);
            }
            if (this.rectf != 0)
            {
                this.toolStripButtonPlay2.Enabled = false;
                this.toolStripButtonRec2.Enabled = true;
                this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 0);
                this.setButtonEnableRecordButton(this.toolStripButtonRec2, 1);
            }
            else
            {
                this.setButtonEnablePlayButton(this.toolStripButtonPlay2, 1);
                this.setButtonEnableRecordButton(this.toolStripButtonRec2, 0);
            }
            this.setButtonEnablePlayButton(this.toolStripButtonStop2, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonPause2, 0);

            if (this.ReplayMode != 0)
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack2, 1);
                this.setButtonEnablePlayButton(this.toolStripButtonNext2, 1);
            }
            else
            {
                this.setButtonEnablePlayButton(this.toolStripButtonBack2, 0);
                this.setButtonEnablePlayButton(this.toolStripButtonNext2, 0);
            }

            this.buttonFileOpen.Enabled = false;

            this.PauseTyuu = 1;
            this.PlayTyuu = 0;
            this.StopTyuu = 0;
            this.comboBoxInHours.Enabled = false;
            this.comboBoxInMin.Enabled = false;
            this.comboBoxInSec.Enabled = false;
            this.comboBoxTrace.Enabled = false;
            this.comboBoxHours.Enabled = false;
            this.comboBoxMin.Enabled = false;
            this.comboBoxSec.Enabled = false;
            this.comboInputRange.Enabled = false;
            this.comboBoxLPF.Enabled = false;
            this.comboBoxHPF.Enabled = false;

            this.buttonExport.Enabled = false;
            this.textBoxExportDire.Enabled = false;
            this.textBoxExportfilename.Enabled = false;

            this.textBoxFileName.Enabled = false;
            this.textBoxTraceFrom.Enabled = false;
            this.textBoxTimeFrom.Enabled = false;
            this.textBoxTraceTo.Enabled = false;
            this.textBoxTimeTo.Enabled = false;
            int i;
            for (i = 0; i < 16; i++)
                this.buttonsrep[i].Enabled = false;
            this.comboBoxDelay.Enabled = true;
            this.comboBoxLPFReplay.Enabled = false;
            this.comboBoxHPFReplay.Enabled = false;
            this.setButtonEnablePlayButton(this.toolStripButtonMode, 1);
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch, 0);
            this.setButtonEnablePlayButton(this.toolStripButtonSwitch2, 0);

            this.tabStep1EnabledPause(1);
            this.tabStep2EnabledPause(1);
        }

        private void tabStep1Enabled(byte tf)
        {
            byte exp = (tf == 0) ? (byte)0 : (byte)1;
            this.CheckStep1Enable.Enabled = exp != 0;
            byte exp2;
            if (tf == 0)
            {
                exp2 = 0;
            }
            else
            {
                exp2 = 1;
            }
            this.comboBoxUnit.Enabled = exp2 != 0;
            byte exp3;
            if (tf == 0)
            {
                exp3 = 0;
            }
            else
            {
                exp3 = 1;
            }
            this.comboBoxPulse.Enabled = exp3 != 0;
            byte exp4;
            if (tf == 0)
            {
                exp4 = 0;
            }
            else
            {
                exp4 = 1;
            }
            this.textBoxDurationTrain.Enabled = exp4 != 0;
            byte exp5;
            if (tf == 0)
            {
                exp5 = 0;
            }
            else
            {
                exp5 = 1;
            }
            this.textBoxIntensity.Enabled = exp5 != 0;
            byte exp6;
            if (tf == 0)
            {
                exp6 = 0;
            }
            else
            {
                exp6 = 1;
            }
            this.textBoxPre.Enabled = exp6 != 0;
            byte exp7;
            if (tf == 0)
            {
                exp7 = 0;
            }
            else
            {
                exp7 = 1;
            }
            this.textBoxPost.Enabled = exp7 != 0;
            byte exp8;
            if (tf == 0)
            {
                exp8 = 0;
            }
            else
            {
                exp8 = 1;
            }
            this.buttonAddStep1.Enabled = exp8 != 0;
            byte exp9;
            if (tf == 0)
            {
                exp9 = 0;
            }
            else
            {
                exp9 = 1;
            }
            this.textBoxUnits.Enabled = exp9 != 0;
            byte exp10;
            if (tf == 0)
            {
                exp10 = 0;
            }
            else
            {
                exp10 = 1;
            }
            this.buttonDeleteStep1.Enabled = exp10 != 0;
            byte exp11;
            if (tf == 0)
            {
                exp11 = 0;
            }
            else
            {
                exp11 = 1;
            }
            this.textBoxAutoIncrement.Enabled = exp11 != 0;
            byte exp12;
            if (tf == 0)
            {
                exp12 = 0;
            }
            else
            {
                exp12 = 1;
            }
            this.buttonInAllUnits.Enabled = exp12 != 0;
            byte exp13;
            if (tf == 0)
            {
                exp13 = 0;
            }
            else
            {
                exp13 = 1;
            }
            this.buttonbyrep.Enabled = exp13 != 0;
            byte exp14;
            if (tf == 0)
            {
                exp14 = 0;
            }
            else
            {
                exp14 = 1;
            }
            this.buttonRepeatAll.Enabled = exp14 != 0;
        }

        private void tabStep2Enabled(byte tf)
        {
            byte exp = (tf == 0) ? (byte)0 : (byte)1;
            this.CheckStep2Enable.Enabled = exp != 0;
            byte exp2;
            if (tf == 0)
            {
                exp2 = 0;
            }
            else
            {
                exp2 = 1;
            }
            this.comboBoxUnit2.Enabled = exp2 != 0;
            byte exp3;
            if (tf == 0)
            {
                exp3 = 0;
            }
            else
            {
                exp3 = 1;
            }
            this.comboBoxPulse2.Enabled = exp3 != 0;
            byte exp4;
            if (tf == 0)
            {
                exp4 = 0;
            }
            else
            {
                exp4 = 1;
            }
            this.textBoxDurationTrain2.Enabled = exp4 != 0;
            byte exp5;
            if (tf == 0)
            {
                exp5 = 0;
            }
            else
            {
                exp5 = 1;
            }
            this.textBoxIntensity2.Enabled = exp5 != 0;
            byte exp6;
            if (tf == 0)
            {
                exp6 = 0;
            }
            else
            {
                exp6 = 1;
            }
            this.textBoxPre2.Enabled = exp6 != 0;
            byte exp7;
            if (tf == 0)
            {
                exp7 = 0;
            }
            else
            {
                exp7 = 1;
            }
            this.textBoxPost2.Enabled = exp7 != 0;
            byte exp8;
            if (tf == 0)
            {
                exp8 = 0;
            }
            else
            {
                exp8 = 1;
            }
            this.buttonAddStep2.Enabled = exp8 != 0;
            byte exp9;
            if (tf == 0)
            {
                exp9 = 0;
            }
            else
            {
                exp9 = 1;
            }
            this.textBoxUnits2.Enabled = exp9 != 0;
            byte exp10;
            if (tf == 0)
            {
                exp10 = 0;
            }
            else
            {
                exp10 = 1;
            }
            this.buttonDeleteStep2.Enabled = exp10 != 0;
            byte exp11;
            if (tf == 0)
            {
                exp11 = 0;
            }
            else
            {
                exp11 = 1;
            }
            this.textBoxAutoIncrement2.Enabled = exp11 != 0;
            byte exp12;
            if (tf == 0)
            {
                exp12 = 0;
            }
            else
            {
                exp12 = 1;
            }
            this.buttonInAllUnits2.Enabled = exp12 != 0;
            byte exp13;
            if (tf == 0)
            {
                exp13 = 0;
            }
            else
            {
                exp13 = 1;
            }
            this.buttonbyrep2.Enabled = exp13 != 0;
            byte exp14;
            if (tf == 0)
            {
                exp14 = 0;
            }
            else
            {
                exp14 = 1;
            }
            this.buttonRepeatAll2.Enabled = exp14 != 0;
        }

        private void tabStep1EnabledPause(byte tf)
        {
            bool exp = true;
            if (this.CheckStep1Enable.Checked == exp)
            {
                byte exp2;
                if (tf == 0)
                {
                    exp2 = 0;
                }
                else
                {
                    exp2 = 1;
                }
                this.comboBoxUnit.Enabled = exp2 != 0;
                byte exp3;
                if (tf == 0)
                {
                    exp3 = 0;
                }
                else
                {
                    exp3 = 1;
                }
                this.comboBoxPulse.Enabled = exp3 != 0;
                byte exp4;
                if (tf == 0)
                {
                    exp4 = 0;
                }
                else
                {
                    exp4 = 1;
                }
                this.textBoxDurationTrain.Enabled = exp4 != 0;
                byte exp5;
                if (tf == 0)
                {
                    exp5 = 0;
                }
                else
                {
                    exp5 = 1;
                }
                this.textBoxIntensity.Enabled = exp5 != 0;
                byte exp6;
                if (tf == 0)
                {
                    exp6 = 0;
                }
                else
                {
                    exp6 = 1;
                }
                this.textBoxPre.Enabled = exp6 != 0;
                byte exp7;
                if (tf == 0)
                {
                    exp7 = 0;
                }
                else
                {
                    exp7 = 1;
                }
                this.textBoxPost.Enabled = exp7 != 0;
                byte exp8;
                if (tf == 0)
                {
                    exp8 = 0;
                }
                else
                {
                    exp8 = 1;
                }
                this.buttonAddStep1.Enabled = exp8 != 0;
                byte exp9;
                if (tf == 0)
                {
                    exp9 = 0;
                }
                else
                {
                    exp9 = 1;
                }
                this.textBoxUnits.Enabled = exp9 != 0;
                byte exp10;
                if (tf == 0)
                {
                    exp10 = 0;
                }
                else
                {
                    exp10 = 1;
                }
                this.buttonDeleteStep1.Enabled = exp10 != 0;
                byte exp11;
                if (tf == 0)
                {
                    exp11 = 0;
                }
                else
                {
                    exp11 = 1;
                }
                this.textBoxAutoIncrement.Enabled = exp11 != 0;
                byte exp12;
                if (tf == 0)
                {
                    exp12 = 0;
                }
                else
                {
                    exp12 = 1;
                }
                this.buttonInAllUnits.Enabled = exp12 != 0;
                byte exp13;
                if (tf == 0)
                {
                    exp13 = 0;
                }
                else
                {
                    exp13 = 1;
                }
                this.buttonbyrep.Enabled = exp13 != 0;
                byte exp14;
                if (tf == 0)
                {
                    exp14 = 0;
                }
                else
                {
                    exp14 = 1;
                }
                this.buttonRepeatAll.Enabled = exp14 != 0;
            }
        }

        private void tabStep2EnabledPause(byte tf)
        {
            bool exp = true;
            if (this.CheckStep2Enable.Checked == exp)
            {
                byte exp2;
                if (tf == 0)
                {
                    exp2 = 0;
                }
                else
                {
                    exp2 = 1;
                }
                this.comboBoxUnit2.Enabled = exp2 != 0;
                byte exp3;
                if (tf == 0)
                {
                    exp3 = 0;
                }
                else
                {
                    exp3 = 1;
                }
                this.comboBoxPulse2.Enabled = exp3 != 0;
                byte exp4;
                if (tf == 0)
                {
                    exp4 = 0;
                }
                else
                {
                    exp4 = 1;
                }
                this.textBoxDurationTrain2.Enabled = exp4 != 0;
                byte exp5;
                if (tf == 0)
                {
                    exp5 = 0;
                }
                else
                {
                    exp5 = 1;
                }
                this.textBoxIntensity2.Enabled = exp5 != 0;
                byte exp6;
                if (tf == 0)
                {
                    exp6 = 0;
                }
                else
                {
                    exp6 = 1;
                }
                this.textBoxPre2.Enabled = exp6 != 0;
                byte exp7;
                if (tf == 0)
                {
                    exp7 = 0;
                }
                else
                {
                    exp7 = 1;
                }
                this.textBoxPost2.Enabled = exp7 != 0;
                byte exp8;
                if (tf == 0)
                {
                    exp8 = 0;
                }
                else
                {
                    exp8 = 1;
                }
                this.buttonAddStep2.Enabled = exp8 != 0;
                byte exp9;
                if (tf == 0)
                {
                    exp9 = 0;
                }
                else
                {
                    exp9 = 1;
                }
                this.textBoxUnits2.Enabled = exp9 != 0;
                byte exp10;
                if (tf == 0)
                {
                    exp10 = 0;
                }
                else
                {
                    exp10 = 1;
                }
                this.buttonDeleteStep2.Enabled = exp10 != 0;
                byte exp11;
                if (tf == 0)
                {
                    exp11 = 0;
                }
                else
                {
                    exp11 = 1;
                }
                this.textBoxAutoIncrement2.Enabled = exp11 != 0;
                byte exp12;
                if (tf == 0)
                {
                    exp12 = 0;
                }
                else
                {
                    exp12 = 1;
                }
                this.buttonInAllUnits2.Enabled = exp12 != 0;
                byte exp13;
                if (tf == 0)
                {
                    exp13 = 0;
                }
                else
                {
                    exp13 = 1;
                }
                this.buttonbyrep2.Enabled = exp13 != 0;
                byte exp14;
                if (tf == 0)
                {
                    exp14 = 0;
                }
                else
                {
                    exp14 = 1;
                }
                this.buttonRepeatAll2.Enabled = exp14 != 0;
            }
        }

        private void MED16Form_SizeChanged(object sender, System.EventArgs e)
        {
            this.drawSizeChange();
        }
    }
}
