/*
 * Restores saved stimulation settings from comma-separated files into the step (S1/S2) and manual
 * (MNL) stimulation patterns, and handles the play, stop and record toolbar buttons for both live
 * acquisition and replay. During replay, the selected time and trace range from the text boxes is
 * turned into a block filter (inTraceTime) and into start and end sample points (readData). It
 * also estimates per-channel DC offsets and spike thresholds from the acquisition buffers and
 * formats counters and remaining times for the labels. The drawing helpers issue OpenGL vertices
 * for waveforms, markers, grid, threshold and EP lines, clipping each segment to the vertical band
 * between baseYPos and ly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;

namespace MelleVik {
  public partial class MED16Form {
    /// <summary>
    /// 刺激メモリ
    /// </summary>
    /// <param name="filename">ファイル名</param>
    private void setStimLastOneMemoryStep1F2(string filename) {
      // Selects the S2 pattern first so that the following change handler and setStepF act on the
      // second pattern of Step1PP.
      comboStep1F.Text = "S2";
      comboStep1FChange();
      string[] split;
      int index;
      StreamReader sr = null;
      try {
        sr = new StreamReader(filename);

        string line = null;
        int i;
        index = 0;

        // 一行ずつ読み込む
        while ((line = sr.ReadLine()) != null) {
          // index counts lines from 1, so index >= 3 below skips the first two lines as step rows.
          index++;
          split = line.Split(new char[] { ',' });

          if (index >= 3 && split.Length == 5) {
            int index2 = index - 3;
            // Loading stops at the first row for which setStepF returns 0, and later rows are
            // ignored.
            if (this.setStepF(this.Step1PP, 1, split[1], split[2], split[3], split[4], split[0], index2.ToString(), this.comboBoxUnit, "1", 0) == 0) {
              break;
            }
          } else {
            // Header lines and malformed rows land here; the loop body does not use i, so every
            // pass tests the same fields and leaves the flags as one pass would.
            for (i = 0; i < split.Length; i++) {
              if (split[0].Equals("by rep") && split[1].Equals("True")) {
                this.Step1PP.addIncrementByRepS2 = 1;
              }
              // split[2] is read whenever the first test fails, so a line with fewer than three
              // fields throws here; the catch below then logs it and no further lines are read.
              if (split[2].Equals("repeat all the time") && split[3].Equals("True")) {
                this.Step1PP.repeatAll = 1;
              }
            }
          }
        }
      } catch (Exception ee) {
        // Any read or parse failure is only logged to the console; settings already stored stay in
        // place and the method goes on to the final change handler.
        Console.WriteLine("Stim Last One Error" + ee);
      } finally {
        if (sr != null) {
          sr.Close();
        }
      }
      // Runs the change handler again after the rows are stored, so it sees the loaded values of
      // Step1PP.
      comboStep1FChange();
    }

    /// <summary>
    /// 刺激メモリ
    /// </summary>
    /// <param name="filename">ファイル名</param>
    private void setStimLastOneMemoryStep2F1(string filename) {
      // Same layout as the Step1 loader, but for Step2PP, pattern index 0, comboBoxUnit2 and the
      // by-rep flag for S1.
      comboStep2F.Text = "S1";
      comboStep2FChange();
      string[] split;
      int index;
      StreamReader sr = null;
      try {
        sr = new StreamReader(filename);

        string line = null;
        int i;
        index = 0;

        // 一行ずつ読み込む
        while ((line = sr.ReadLine()) != null) {
          index++;
          split = line.Split(new char[] { ',' });

          if (index >= 3 && split.Length == 5) {
            int index2 = index - 3;
            if (this.setStepF(this.Step2PP, 0, split[1], split[2], split[3], split[4], split[0], index2.ToString(), this.comboBoxUnit2, "1", 0) == 0) {
              break;
            }
          } else {
            for (i = 0; i < split.Length; i++) {
              if (split[0].Equals("by rep") && split[1].Equals("True")) {
                this.Step2PP.addIncrementByRepS1 = 1;
              }
              if (split[2].Equals("repeat all the time") && split[3].Equals("True")) {
                this.Step2PP.repeatAll = 1;
              }
            }
          }
        }
      } catch (Exception ee) {
        Console.WriteLine("Stim Last One Error" + ee);
      } finally {
        if (sr != null) {
          sr.Close();
        }
      }
      comboStep2FChange();
    }

    /// <summary>
    /// 刺激メモリ
    /// </summary>
    /// <param name="filename">ファイル名</param>
    private void setStimLastOneMemoryStep2F2(string filename) {
      // Same as setStimLastOneMemoryStep2F1 except that pattern index 1 is loaded and
      // addIncrementByRepS2 is the flag set.
      comboStep2F.Text = "S2";
      comboStep2FChange();
      string[] split;
      int index;
      StreamReader sr = null;
      try {
        sr = new StreamReader(filename);

        string line = null;
        int i;
        index = 0;

        // 一行ずつ読み込む
        while ((line = sr.ReadLine()) != null) {
          index++;
          split = line.Split(new char[] { ',' });

          if (index >= 3 && split.Length == 5) {
            int index2 = index - 3;
            if (this.setStepF(this.Step2PP, 1, split[1], split[2], split[3], split[4], split[0], index2.ToString(), this.comboBoxUnit2, "1", 0) == 0) {
              break;
            }
          } else {
            for (i = 0; i < split.Length; i++) {
              if (split[0].Equals("by rep") && split[1].Equals("True")) {
                this.Step2PP.addIncrementByRepS2 = 1;
              }
              if (split[2].Equals("repeat all the time") && split[3].Equals("True")) {
                this.Step2PP.repeatAll = 1;
              }
            }
          }
        }
      } catch (Exception ee) {
        Console.WriteLine("Stim Last One Error" + ee);
      } finally {
        if (sr != null) {
          sr.Close();
        }
      }
      comboStep2FChange();
    }

    /// <summary>
    /// 刺激メモリ
    /// </summary>
    /// <param name="filename">ファイル名</param>
    private void setStimLastOneMemoryMNLF1(string filename) {
      comboMNL.Text = "S1";
      comboStepMNLChange();
      string[] split;
      int index;
      StreamReader sr = null;
      try {
        sr = new StreamReader(filename);

        string line = null;
        index = 0;

        // 一行ずつ読み込む
        while ((line = sr.ReadLine()) != null) {
          index++;
          split = line.Split(new char[] { ',' });

          if (index >= 2 && split.Length == 5) {
            int index2 = index - 2;
            if (this.setStepF(this.StepMPP, 0, split[1], split[2], split[3], split[4], split[0], index2.ToString(), this.comboBoxUnitM, "1", 1) == 0) {
              break;
            }
          }
        }
      } catch (Exception ee) {
        Console.WriteLine("Stim Last One Error" + ee);
      } finally {
        if (sr != null) {
          sr.Close();
        }
      }
      comboStepMNLChange();
    }

    /// <summary>
    /// 刺激メモリ
    /// </summary>
    /// <param name="filename">ファイル名</param>
    private void setStimLastOneMemoryMNLF2(string filename) {
      // Identical to setStimLastOneMemoryMNLF1 but stores the rows as pattern index 1 (S2) of
      // StepMPP.
      comboMNL.Text = "S2";
      comboStepMNLChange();
      string[] split;
      int index;
      StreamReader sr = null;
      try {
        sr = new StreamReader(filename);

        string line = null;
        index = 0;

        // 一行ずつ読み込む
        while ((line = sr.ReadLine()) != null) {
          index++;
          split = line.Split(new char[] { ',' });

          if (index >= 2 && split.Length == 5) {
            int index2 = index - 2;
            if (this.setStepF(this.StepMPP, 1, split[1], split[2], split[3], split[4], split[0], index2.ToString(), this.comboBoxUnitM, "1", 1) == 0) {
              break;
            }
          }
        }
      } catch (Exception ee) {
        Console.WriteLine("Stim Last One Error" + ee);
      } finally {
        if (sr != null) {
          sr.Close();
        }
      }
      comboStepMNLChange();
    }

	/// <summary>
	/// Parses with the current culture; null, badly formatted or out-of-range text all come back as
	/// 0, so a real 0 and a failure look the same to the caller.
	/// </summary>
	private double getDoubleParse(string st) {
	  double d = 0;
	  try{
        d = double.Parse(st);
      } catch (Exception) {
        d = 0;
      }
	  return d;
    }

    /// <summary>
    /// With a reader open, the block cursor and selection index are reset to 0, so the next scan in
    /// readData starts again from the first block.
    /// </summary>
    private void toolStripButtonStop_Click(object sender, EventArgs e) {
      if (this.readerActive != 0) {
        this.reader.NowBlock = 0;
        this.reader.NowSeleIndex = 0;
      }
      this.StopTyuuDisable();
    }

    /// <summary>
    /// Pattern setup runs only when the timer reports a nonzero current trace; acquisition.first is
    /// set to 1 before the first stimulation tick in either case.
    /// </summary>
    private void TimerStart() {
      if (this.timer.getnowtrace() != 0.0) {
        this.PlayTyuuDisable();
        this.getStimPatternArray();
        this.poTaskStimChSelect();
      }
      this.acquisition.first = 1;
      this.StimTimer_Tick_First();
    }

    private void toolStripButtonPlay_Click(object sender, EventArgs e) {
      try {
        // Resetting preSeleCh to -1 leaves no channel recorded as previously selected for this
        // run.
        preSeleCh = -1;

        // Entry-format export is cleared on play; only the record button turns it back on.
        acquisition.endatExportOn = 0;

        if (ReplayMode != 0) {
          if (this.readerActive != 0) {
            // Play during replay clears rectf on both form and reader, so LoadData replays without
            // exporting.
            this.rectf = 0;
            this.reader.rectf = 0;
            this.LoadData();
          }
        } else {
          this.rectf = 0;
          // When paused, play resumes only if buttonMNL shows "Start Stim"; otherwise the click
          // does nothing.
          if (PauseTyuu != 0) {
            if (buttonMNL.Text.Equals("Start Stim")) {
              this.setButtonEnable(this.buttonMNL, 0);
              this.buttonMNL.Text = "Start Stim";
              this.PlayTyuu = 1;
              this.PauseTyuu = 0;
              this.PlayTyuuDisable();
              this.TimerStart();
            }
          } else {
            this.PlayTyuu = 1;
            this.PauseTyuu = 0;

            PlayTyuuDisable();

            // Not paused: a fresh live run is started through AcquisitionSetUp.
            this.AcquisitionSetUp();
          }
        }
      } catch (Exception e2) {
        Console.WriteLine(e2);
      }
    }

    /// <summary>
    /// 整数をテキストボックスの型に合わせ文字列で表現する。
    /// </summary>
    /// <param name="trace"></param>
    /// <returns></returns>
    public string traceHyouzi(int trace) {
      // Left-pads with zeros to four digits: 7 gives "0007", 42 gives "0042", 12345 gives "12345";
      // a negative value is padded as well, so -5 gives "000-5".
      if (trace >= 1000) {
        int tra = trace;
        return tra.ToString();
      }
      if (trace >= 100) {
        int tra2 = trace;
        return "0" + tra2.ToString();
      }
      if (trace >= 10) {
        int tra2 = trace;
        return "00" + tra2.ToString();
      }
      int tra3 = trace;
      return "000" + tra3.ToString();
    }

    /// <summary>
    /// 残りブロック数と残りの時間
    /// </summary>
    public void progressMessage() {
      // Indices are zero-based, so 1 is added before display.
      labelRemainingTraceRep.Text = traceHyouzi(reader.traceNumberIndex + 1);
      // Each block counts as 0.5 seconds here: traceBlockNumberIndex 7199 gives 3600 seconds,
      // shown as "01:00:00".
      labelRemainingRep.Text = getReplayRemaining((reader.traceBlockNumberIndex + 1) * 0.5);
    }

    public void readData() {
      // int.Parse throws FormatException if any range box does not hold an integer.
      int till = int.Parse(this.textBoxTimeTo.Text);
      int fromt = int.Parse(this.textBoxTimeFrom.Text);
      int tillt = int.Parse(this.textBoxTraceTo.Text);
      int fromtr = int.Parse(this.textBoxTraceFrom.Text);
      this.reader.tracefrom1 = fromtr;
      this.reader.traceto1 = tillt;
      this.reader.msfrom1 = fromt;
      this.reader.msto1 = till;
      // The range has to be stored in the reader before setLastReplayBlock and isLastBlockReplay
      // can use it.
      this.reader.setLastReplayBlock();
      if (this.reader.isLastBlockReplay() != 0) {
        return;
      }
      // Skips blocks outside the selected traces and times: reads each header, tests the current
      // block with inTraceTime and advances NowBlock until one matches, play stops or the last
      // block is reached.
      while (true) {
        if (this.PlayTyuu == 0) {
          return;
        }
        this.reader.readHeader();
        if (this.inTraceTime(this.reader.NowBlock) != 0) {
          break;
        }
        reader.NowBlock = reader.NowBlock + 1;
        // Polls GLFW events while scanning so the window stays serviced during long skips.
        Module1.glfwPollEvents();
        if (this.reader.isLastBlockReplay() != 0) {
          return;
        }
      }
      // Start point is (timeFrom - blockOffsetTime) * 20 when that offset is between 0 and 500;
      // otherwise 0. Example: timeFrom 1200, offset 1000 gives 200 * 20 = 4000.
      if (int.Parse(this.textBoxTimeFrom.Text) - this.reader.blockOffsetTime <= 0.0) {
        this.reader.KaisiPoint = 0;
      } else if (int.Parse(this.textBoxTimeFrom.Text) - this.reader.blockOffsetTime < 500.0) {
        this.reader.KaisiPoint = (int)((int.Parse(this.textBoxTimeFrom.Text) - this.reader.blockOffsetTime) * 20.0);
      } else {
        this.reader.KaisiPoint = 0;
      }
      // End point uses the same rule with a default of 10000; 500 * 20 is also 10000, so both
      // points stay within 0..10000. Example: timeTo 1300, offset 1000 gives 6000.
      if (int.Parse(this.textBoxTimeTo.Text) - this.reader.blockOffsetTime <= 0.0) {
        this.reader.OwariPoint = 10000;
      } else if (int.Parse(this.textBoxTimeTo.Text) - this.reader.blockOffsetTime < 500.0) {
        this.reader.OwariPoint = (int)((int.Parse(this.textBoxTimeTo.Text) - this.reader.blockOffsetTime) * 20.0);
      } else {
        this.reader.OwariPoint = 10000;
      }
      // The reader then reads the chosen block between KaisiPoint and OwariPoint.
      this.reader.readData();
    }

    /// <summary>
    /// Returns 1 when blocknum lies inside the time window of a trace between tracefrom and
    /// traceto, else 0.
    /// </summary>
    public byte inTraceTime(int blocknum) {
      int tracefrom = int.Parse(this.textBoxTraceFrom.Text);
      int traceto = int.Parse(this.textBoxTraceTo.Text);
      int timefrom = int.Parse(this.textBoxTimeFrom.Text);
      int timeto = int.Parse(this.textBoxTimeTo.Text);
      // start is timefrom/500 rounded down and lastend is timeto/500 rounded up, e.g. 0 to 1000
      // gives 0 and 2.
      int start = (int)(timefrom / 500.0);
      int lastend;
      if ((lastend = (int)(timeto / 500.0)) < timeto / 500.0) {
        lastend++;
      }
      double durationm = reader.DurationMax;
      double should = durationm / 500.0;
      int streale = (int)should;
      int blocktrace;
      // Rounds DurationMax/500 up to give the blocks per trace; for 1200, 1200/-500 = -2.4
      // truncates to -2, so blocktrace = 1 + 2 = 3.
      if (streale < should) {
        blocktrace = 1 - (int)(durationm / -500.0);
      } else {
        blocktrace = streale;
      }
      int tori = tracefrom;
      int orizin;
      if (tracefrom <= traceto) {
        // orizin is the end of the window of trace tori; the window covers blocks from count +
        // orizin up to, but not including, orizin, i.e. trace offset plus start..lastend.
        orizin = (tracefrom - 1) * blocktrace + lastend;
        int count = start - lastend;
        // Steps trace by trace while blocknum lies outside the current window. Example: start 0,
        // lastend 2, blocktrace 4, tracefrom 1: windows are [0,2), [4,6), ... so block 5 matches
        // at trace 2 and block 3 matches none, giving 0 once tori passes traceto.
        while (count + orizin > blocknum || orizin <= blocknum) {
          tori++;
          orizin += blocktrace;
          if (tori > traceto) {
            return 0;
          }
        }
        return 1;
      }
      // A reversed trace range (from after to) never matches.
      return 0;
    }

    private float getIntervalAll(double repeat) {
      // repeat is truncated, so 1.7 also counts as 1; in that case goukeiZikann is used, but
      // values below 1 are replaced by 0.5.
      if ((int)repeat == 1) {
        if (this.goukeiZikann < 1f) {
          return 0.5f;
        }
        return this.goukeiZikann;
      }
      return this.intervalAll;
    }

    private string getReplayRemaining(double time) {
      // Splits seconds into floored hours, minutes and seconds; e.g. 3725.5 gives 1, 2 and 5,
      // returned as "01:02:05".
      double h = Math.Floor(time / 3600.0);
      double sat = time - h * 3600.0;
      double m = Math.Floor(sat / 60.0);
      double sec = Math.Floor(sat - m * 60.0);
      double hd = h;
      string hh = hd.ToString();
      string mm = m.ToString();
      string ss = sec.ToString();
      // Only one-digit parts are padded, so hours of 100 or more show three digits.
      if (hh.Length == 1) {
        hh = "0" + hh;
      }
      if (mm.Length == 1) {
        mm = "0" + mm;
      }
      if (ss.Length == 1) {
        ss = "0" + ss;
      }
      return hh + ":" + mm + ":" + ss;
    }

    /// <summary>
    /// Same hh:mm:ss formatting as getReplayRemaining, applied to the IntervalTime field.
    /// </summary>
    private string getIntervalRemaining() {
      double time = this.IntervalTime;
      double hour = Math.Floor(time / 3600.0);
      time -= hour * 3600.0;
      double minute = Math.Floor(time / 60.0);
      double second = Math.Floor(time - minute * 60.0);
      double hd = hour;
      string hh = hd.ToString();
      string mm = minute.ToString();
      string ss = second.ToString();
      if (hh.Length == 1) {
        hh = "0" + hh;
      }
      if (mm.Length == 1) {
        mm = "0" + mm;
      }
      if (ss.Length == 1) {
        ss = "0" + ss;
      }
      return hh + ":" + mm + ":" + ss;
    }

    private int DCOffsetKeisann() {
      // Calls syokikaAry first, then DCData eleven times; only the eleventh call gets last = 1.
      this.acquisition.syokikaAry();
      byte count = 0;
      uint remaining = 11;
      do {
        count += 1;
        byte last = (byte)((count == 11) ? 1u : 0u);
        this.acquisition.DCData(last);
        // Events are polled between reads so the window keeps responding during the capture.
        Module1.glfwPollEvents();
        remaining--;
      } while (remaining > 0);
      double[] offsets;
      offsets = new double[16];
      int ch = 0;
      AcquisitionNI acq = this.acquisition;
      double[][] chAry;
      chAry = acq.chAry;
      // Averages the first 10000 samples of each of the 16 channels by adding sample/10000 per
      // step; each sample is cast to float before dividing.
      do {
        offsets[ch] = 0.0;
        int i = 0;
        do {
          offsets[ch] = (float)chAry[ch][i] / 10000.0 + offsets[ch];
          i++;
        } while (i < 10000);
        ch++;
      } while (ch < 16);
      // The offsets array is handed to the acquisition object as a whole; the method always
      // returns 0.
      acq.dcOffsetValue = offsets;
      return 0;
    }

    private void thresholdKeisann() {
      // Estimation runs only until the flag is set at the end, so later calls just pass the
      // current threshold arrays to acquisition.
      if (!this.isSetThresholdSyoki) {
        float[] lower = new float[16];
        float[] upper = new float[16];
        for (int ch = 0; ch < 16; ch++) {
          float minSd = float.MaxValue;
          // The first 40000 samples of a channel are split into 20 windows of 2000; the quietest
          // window sets the thresholds.
          for (int start = 0; start < 40000; start += 2000) {
            float mean = 0f;
            float sd = 0f;
            double[] data = this.acquisition.chAry[ch];
            for (int i = start; i < start + 2000; i++) {
              mean = (float)((float)data[i] / 2000.0 + mean);
            }
            for (int i = start; i < start + 2000; i++) {
              // Adds squared deviations from the window mean; dividing by 2000 below gives the
              // population standard deviation.
              sd = (float)((float)Math.Pow((double)(float)this.acquisition.chAry[ch][i] - mean, 2.0) + sd);
            }
            sd = (float)Math.Sqrt(sd / 2000.0);
            // A strict comparison keeps the earliest window on ties; if no window ever compares
            // lower (e.g. all NaN), that channel keeps 0 for both thresholds.
            if (minSd > sd) {
              minSd = sd;
              // Thresholds are mean ± 5.5 SD: mean 0.1 and SD 0.02 give 0.11, so lower -0.01 and
              // upper 0.21.
              double range = sd * 550.0 / 100.0;
              lower[ch] = (float)(mean - range);
              upper[ch] = (float)(mean + range);
            }
          }
        }
        for (int ch = 0; ch < 16; ch++) {
          this.yMThreshAry[ch] = lower[ch];
          this.yPThreshAry[ch] = upper[ch];
          this.PostAry[ch] = 0.5f;
        }
        // The threshold box shows the lower threshold of the selected channel, and the EP boxes
        // show EPThreshAry1/2 for that channel, each with three decimals.
        this.textBoxThreshold.Text = this.yMThreshAry[this.selectCh].ToString("F3");
        this.textBoxEp1.Text = this.EPThreshAry1[this.selectCh].ToString("F3");
        this.textBoxEp2.Text = this.EPThreshAry2[this.selectCh].ToString("F3");
      }
      AcquisitionNI acq = this.acquisition;
      // The form's arrays are passed by reference, so later edits to yPThreshAry, yMThreshAry or
      // PostAry are seen by acquisition without another call.
      acq.Pthre = this.yPThreshAry;
      acq.Mthre = this.yMThreshAry;
      acq.Postthre = this.PostAry;
      this.isSetThresholdSyoki = true;
    }

    private void toolStripButtonRec_Click(object sender, EventArgs e) {
      preSeleCh = -1;

      if (ReplayMode != 0) {
        if (this.readerActive != 0) {
          this.rectf = 1;
          this.reader.rectf = 1;

          // Replay export writes 16-bit short data only for "Short (16 bit)"; any other choice
          // exports CSV.
          if (comboBoxDataFormatReplay.Text.Equals("Short (16 bit)")) {
            reader.csvExportOn = 0;
            reader.shortExportOn = 1;
          } else {
            reader.csvExportOn = 1;
            reader.shortExportOn = 0;
          }

          // An empty folder clears rectf and stops before any loading; an empty file name stops as
          // well, and only when both are given does LoadData run.
          if (textBoxExportDireReplay.Text.Equals("")) {
            rectf = 0;
            this.StopTyuuDisable();
            new ShowAlertForm("Please specify an output folder.").ShowDialog();
          } else {
            if (textBoxExportfilenameReplay.Text.Equals("")) {
              this.StopTyuuDisable();
              new ShowAlertForm("Please specify an output file name.").ShowDialog();
            } else {
              LoadData();
            }
          }
        }
      } else {
        this.rectf = 1;
        // Paused recording resumes exactly as play does, but with rectf left at 1.
        if (PauseTyuu != 0) {
          if (buttonMNL.Text.Equals("Start Stim")) {
            this.setButtonEnable(this.buttonMNL, 0);
            this.buttonMNL.Text = "Start Stim";
            this.PlayTyuu = 1;
            this.PauseTyuu = 0;
            this.PlayTyuuDisable();
            this.TimerStart();
          }
        } else {
          this.PlayTyuu = 1;
          this.PauseTyuu = 0;

          // Entry-format export is switched on only here; play turns it off again.
          if (comboBoxDataFormat.Text.Equals("Entry (16 bit)")) {
            acquisition.endatExportOn = 1;
          }

          // PlayTyuu is already 1 at this point; with no folder, StopTyuuDisable runs and the user
          // is alerted instead of starting acquisition.
          if (textBoxExportDire.Text.Equals("")) {
            rectf = 0;
            this.StopTyuuDisable();
            new ShowAlertForm("Please specify an output folder.").ShowDialog();
          } else {
            PlayTyuuDisable();

            this.AcquisitionSetUp();
          }
        }
      }
    }

    /// <summary>
    /// Solves the line through (x1,y1) and (x2,y2) for the x at height y. Example: (0,0), (10,20)
    /// and y = 5 give slope 2 and x = 2.5; a vertical segment returns x1.
    /// </summary>
    public float calcXValStim(float x1, float y1, float x2, float y2, float y) {
      double dx = (double)x2 - (double)x1;
      if (dx == 0.0) {
        return x1;
      }
      float slope;
      slope = (float)(((double)y2 - (double)y1) / dx);
      return (float)((y - (y1 - (double)slope * (double)x1)) / slope);
    }

    public void Line2DStim(float lastX, float lastY, float x, float y, float ly, float baseYPos) {
      // Mode 1 is GL_LINES; the early return still calls glEnd so every glBegin is closed.
      Module1.glBegin(1u);
      // Nothing is drawn when both endpoints are above ly or both are below baseYPos.
      if ((double)ly < (double)y && (double)ly < (double)lastY || (double)baseYPos > (double)y && (double)baseYPos > (double)lastY) {
        Module1.glEnd();
        return;
      }
      // Each branch clips at the band edges it crosses. Example: base 0, ly 10, (0,-5) to (10,15)
      // crosses both, giving the line (2.5,0) to (7.5,10).
      if ((double)lastY < (double)baseYPos && (double)ly < (double)y) {
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
      } else if ((double)y < (double)baseYPos && (double)ly < (double)lastY) {
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
      } else if ((double)lastY < (double)baseYPos && (double)baseYPos < (double)y) {
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
        Module1.glVertex2f(x, y);
      } else if ((double)y < (double)baseYPos && (double)baseYPos < (double)lastY) {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, baseYPos), baseYPos);
      } else if ((double)lastY < (double)ly && (double)ly < (double)y) {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
      } else if ((double)y < (double)ly && (double)ly < (double)lastY) {
        Module1.glVertex2f(this.calcXValStim(lastX, lastY, x, y, ly), ly);
        Module1.glVertex2f(x, y);
      } else {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(x, y);
      }
      Module1.glEnd();
    }

    /// <summary>
    /// Same formula as calcXValStim, without the x1 == x2 branch.
    /// </summary>
    public float calcXVal(float x1, float y1, float x2, float y2, float y) {
      float slope;
      slope = (float)(((double)y2 - (double)y1) / ((double)x2 - (double)x1));
      return (float)((y - (y1 - (double)slope * (double)x1)) / slope);
    }

    public void RectPolygon(float x, float y, float ly, float baseYPos) {
      // Mode 9 is GL_POLYGON; the marker is skipped when y is above ly or below baseYPos.
      Module1.glBegin(9u);
      if ((double)ly < (double)y || (double)baseYPos > (double)y) {
        Module1.glEnd();
        return;
      }
      // Draws a 6 by 6 square centred on (x, y).
      float vertexY = y - 3f;
      float vertexXLeft = x - 3f;
      Module1.glVertex2f(vertexXLeft, vertexY);
      float vertexYBottom = y + 3f;
      Module1.glVertex2f(vertexXLeft, vertexYBottom);
      float vertexXRight = x + 3f;
      Module1.glVertex2f(vertexXRight, vertexYBottom);
      Module1.glVertex2f(vertexXRight, vertexY);
      Module1.glEnd();
    }

    public void TriPolygon(float x, float y, float ly, float baseYPos) {
      // Draws a triangle with its base 3 units past y and its tip 3 units before y, centred on x,
      // and only inside the band.
      Module1.glBegin(9u);
      if ((double)ly < (double)y || (double)baseYPos > (double)y) {
        Module1.glEnd();
        return;
      }
      float yBottom = y + 3f;
      Module1.glVertex2f(x - 3f, yBottom);
      Module1.glVertex2f(x + 3f, yBottom);
      Module1.glVertex2f(x, y - 3f);
      Module1.glEnd();
    }

    /// <summary>
    /// Emits only vertices, with no glBegin/glEnd, so the caller must already have a GL_LINES block
    /// open; each call adds one clipped segment or nothing.
    /// </summary>
    public void Line2D(float lastX, float lastY, float x, float y, float ly, float baseYPos) {
      if ((double)ly < (double)y && (double)ly < (double)lastY || (double)baseYPos > (double)y && (double)baseYPos > (double)lastY) {
        return;
      }
      if ((double)lastY < (double)baseYPos && (double)ly < (double)y) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
      } else if ((double)y < (double)baseYPos && (double)ly < (double)lastY) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
      } else if ((double)lastY < (double)baseYPos && (double)baseYPos < (double)y) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
        Module1.glVertex2f(x, y);
      } else if ((double)y < (double)baseYPos && (double)baseYPos < (double)lastY) {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
      } else if ((double)lastY < (double)ly && (double)ly < (double)y) {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
      } else if ((double)y < (double)ly && (double)ly < (double)lastY) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
        Module1.glVertex2f(x, y);
      } else {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(x, y);
      }
    }

    /// <summary>
    /// Same clipping as Line2DStim, using calcXVal, inside its own GL_LINES block.
    /// </summary>
    public void Line2DUnit(float lastX, float lastY, float x, float y, float ly, float baseYPos) {
      Module1.glBegin(1u);
      if ((double)ly < (double)y && (double)ly < (double)lastY || (double)baseYPos > (double)y && (double)baseYPos > (double)lastY) {
        Module1.glEnd();
        return;
      }
      if ((double)lastY < (double)baseYPos && (double)ly < (double)y) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
      } else if ((double)y < (double)baseYPos && (double)ly < (double)lastY) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
      } else if ((double)lastY < (double)baseYPos && (double)baseYPos < (double)y) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
        Module1.glVertex2f(x, y);
      } else if ((double)y < (double)baseYPos && (double)baseYPos < (double)lastY) {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, baseYPos), baseYPos);
      } else if ((double)lastY < (double)ly && (double)ly < (double)y) {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
      } else if ((double)y < (double)ly && (double)ly < (double)lastY) {
        Module1.glVertex2f(this.calcXVal(lastX, lastY, x, y, ly), ly);
        Module1.glVertex2f(x, y);
      } else {
        Module1.glVertex2f(lastX, lastY);
        Module1.glVertex2f(x, y);
      }
      Module1.glEnd();
    }

    /// <summary>
    /// Draws a dashed grid inside the rectangle at (sitennx, sitenny) of size width1 by height1:
    /// four vertical lines at fifths of the width, then three horizontal lines at quarters of the
    /// height.
    /// </summary>
    public void DivLine(float sitennx, float sitenny, float width1, float height1) {
      Module1.glLineWidth(1f);
      int column = 1;
      do {
        float pos = sitenny;
        int dash = 0;
        do {
          // Dashes are 3 units long every 6 units; a dash that would pass the far edge ends the
          // line, and no line gets more than 1000 dashes.
          double dashEnd = (double)pos + 3.0;
          if (dashEnd > (double)sitenny + (double)height1) {
            break;
          }
          Module1.glBegin(1u);
          // With width1 500, columns 1 to 4 put lines at x offsets 100, 200, 300 and 400.
          float lineX = (float)((float)width1 / 5.0 * (float)column + (float)sitennx);
          Module1.glVertex2f(lineX, pos);
          Module1.glVertex2f(lineX, (float)dashEnd);
          Module1.glEnd();
          pos += 6f;
          dash++;
        } while (dash < 1000);
        column++;
      } while (column < 5);
      int row = 0;
      do {
        float pos = sitennx;
        int dash = 0;
        do {
          double dashEnd = (double)pos + 3.0;
          if (dashEnd > (double)sitennx + (double)width1) {
            break;
          }
          Module1.glBegin(1u);
          // With height1 300, rows 0 to 2 put lines at y offsets 75, 150 and 225.
          float lineY = (float)((float)(row + 1) * (height1 * 0.25) + (double)sitenny);
          Module1.glVertex2f(pos, lineY);
          Module1.glVertex2f((float)dashEnd, lineY);
          Module1.glEnd();
          pos += 6f;
          dash++;
        } while (dash < 1000);
        row++;
      } while (row < 3);
    }

    public void LineThreshold(float sitennx, float widthd, float yThresh, float ly, float baseYPos) {
      // Drawn only when yThresh lies within [baseYPos, ly]; the outer test makes the inner ones
      // match only equality.
      if ((double)ly >= (double)yThresh && (double)baseYPos <= (double)yThresh) {
        // A threshold exactly on an edge is moved 1 unit inside the band before the full-width
        // line is drawn.
        if ((double)yThresh <= (double)baseYPos) {
          yThresh = baseYPos + 1f;
        } else if ((double)yThresh >= (double)ly) {
          yThresh = ly - 1f;
        }
        Module1.glBegin(1u);
        Module1.glVertex2f(sitennx, yThresh);
        Module1.glVertex2f((float)((double)sitennx + (double)widthd), yThresh);
        Module1.glEnd();
      }
    }

    public void LineEP(float sitennx, float heightd, float xzahyou, float widthd) {
      // Draws a vertical line from y 0 to heightd at xzahyou when it lies between sitennx and
      // widthd.
      if ((double)widthd >= (double)xzahyou && (double)sitennx <= (double)xzahyou) {
        // An x of exactly 0 or exactly widthd is moved 1 unit inward.
        if (xzahyou == 0.0) {
          xzahyou += 1f;
        }
        if ((double)xzahyou == (double)widthd) {
          xzahyou -= 1f;
        }
        Module1.glBegin(1u);
        Module1.glVertex2f(xzahyou, 0f);
        Module1.glVertex2f(xzahyou, heightd);
        Module1.glEnd();
      }
    }

    private void DrawWaku() {
      // The frame is drawn by the replay or the recording routine, depending on ReplayMode.
      if (ReplayMode != 0) {
        this.DrawWakuReplay();
      } else {
        this.DrawWakuRec();
      }
    }
  }
}
