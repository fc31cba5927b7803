/*
 * Drives an opened MED16Form by its private members, each reached by name through Get, Call,
 * Press, Box and Menu, and checks the jobs that need played data and the settings that outlive the
 * window. The tests that play data open a Protocol and the form in using blocks and play before
 * they look at charts, the clipboard or the pointer. PlayChannel1 is the shared way in: it plays
 * the trace and selects channel 1, which the chart tests then read. The closing tests work
 * differently: they snapshot the configuration file and the six pattern CSVs first, and restore
 * them in finally. After each restore, and before each reopen, NextStart drops Mono's cached
 * configuration so that FormAccess.Open reads the file again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelleVik;
using Xunit;

namespace MED16.Tests
{
    /// <summary>The form's jobs that need played data, and the settings that outlive the window.</summary>
    public class FormDataTests
    {
        /// <summary>Plays one 3 s trace of the protocol's input and chooses channel 1 in the 16-channel view.</summary>
        private static void PlayChannel1(MED16Form form)
        {
            Protocol.Set(form, 1, "3", "3");
            form.Press("toolStripButtonPlay");
            // A left click at (10, 10) in the first raw panel selects that channel; selectCh is
            // zero-based, so channel 1 reads 0.
            form.Call("panelRawData1_MouseClick", form.Box("panelRawData1"), new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.Equal(0, form.Get<int>("selectCh"));
        }

        [Fact]
        public void RepeatAllAndIncrementByRepetitionShapeTheOutput()
        {
            using (Protocol protocol = new Protocol())
            using (MED16Form form = FormAccess.Open())
            {
                Protocol.Set(form, 2, "1", "2");
                form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                // Routes step 1's S1 to channel 1, which is zero-based S1Ch 0, the way
                // buttonCh5step1 gives 4.
                form.Press("buttonCh1step1");
                form.Box("textBoxAutoIncrement").Text = "2";
                // Turns on increment by repetition with a step of 2, so each trace after the first
                // is driven 2 units harder.
                form.Press("buttonbyrep");
                form.Press("buttonRepeatAll");
                form.Press("toolStripButtonPlay");

                // S1 is every other line. The pattern (-10, +10, then 1998 zeros, at 0.04 V a
                // unit) fills each 1 s trace, ten times; the second trace's is 2 stronger.
                float[] s1 = File.ReadAllLines(protocol.Output).Where((line, i) => i % 2 == 0).Select(float.Parse).ToArray();
                // Worked numbers: -10 × 0.04 = -0.4 and 10 × 0.04 = 0.4 for the first trace; (-10
                // - 2) × 0.04 = -0.48 for the second; the zeros fill the rest.
                Assert.Equal(new[] { -0.48f, -0.4f, 0f, 0.4f, 0.48f }, s1.Distinct().OrderBy(v => v));
                // first is the number of weaker patterns in the output, because each 2000-sample
                // pattern holds exactly one -10 sample.
                int first = s1.Count(v => v == -0.4f);
                Assert.InRange(first, 5, 10);
                Assert.InRange(s1.Count(v => v == -0.48f), 5, 10);
                // Each pattern is 2000 S1 samples starting with its negative phase, so index first
                // × 2000 is where the stronger trace begins: with first = 10 that is index 20000.
                Assert.Equal(-0.48f, s1[first * 2000]);
            }
        }

        [Fact]
        public void ChartAxisBoxesMenusAndAutoScaleFollowTheData()
        {
            using (Protocol protocol = new Protocol())
            using (MED16Form form = FormAccess.Open())
            {
                PlayChannel1(form);

                // A click by the Y maximum shows its box, a double-click hides it; Return applies.
                Control yMax = form.Box("textBoxRawYMax");
                form.Call("pictureBoxRawData_Click", form.Box("pictureBoxRawData"), new MouseEventArgs(MouseButtons.Left, 1, 40, 60, 0));
                Assert.True(yMax.Visible);
                form.Call("textBoxRawYMax_DoubleClick", yMax, EventArgs.Empty);
                Assert.False(yMax.Visible);
                form.Box("textBoxRawXMin").Text = "1";
                form.Box("textBoxRawXMax").Text = "2.5";
                form.Call("textBoxRawXMax_KeyDown", form.Box("textBoxRawXMax"), Ui.Return);
                // Return on the X maximum applies both limits and RawUpXaxis keeps their span: 2.5
                // - 1 = 1.5, written with six decimals.
                Assert.Equal("1.500000", form.Get<string>("RawUpXaxis"));

                // Auto scale takes the limits from the channel's samples (pulses of -0.1 mV).
                form.Menu("MenuItemRawUpYAutoOn");
                // -0.1 mV pulses in the default µV unit put the minimum at or just above -100.
                Assert.InRange(float.Parse(form.Box("textBoxRawYMin").Text), -100f, -99.5f);
                form.Call("textBoxRawYMax_KeyDown", yMax, Ui.Return);
                // Typing a limit and pressing Return turns auto scale off again (RawUpauto 0).
                Assert.Equal(0, form.Get<byte>("RawUpauto"));

                // The spike-rate chart: 10 a second at most, from 0 to the time played.
                form.Call("PanelFreq_DoubleClick", form.Box("panelFreq"), EventArgs.Empty);
                // The Y maximum lands at 11.00, over the peak rate of 10.
                Assert.Equal("11.00", form.Box("textBoxFreqYMax").Text);
                Assert.Equal("2.5", form.Box("textBoxFreqXMax").Text);

                form.Menu("MenuItemRawX100");
                Assert.Equal("100", form.Get<string>("RawXaxis"));
                // The X scale items act as one choice: checking 100 unchecks 500.
                Assert.False(form.Get<ToolStripMenuItem>("MenuItemRawX500").Checked);
                form.Menu("MenuItemRawYAuto");
                Assert.Equal(1, form.Get<byte>("Rawauto"));
            }
        }

        [Fact]
        public void CopyPutsTheChartDataOnTheClipboard()
        {
            using (Protocol protocol = new Protocol())
            using (MED16Form form = FormAccess.Open())
            {
                PlayChannel1(form);
                AcquisitionNI acquisition = form.Get<AcquisitionNI>("acquisition");
                form.Menu("toolStripMenuItemCopyData");
                // The expected rows are the first three spikeTime and SpikeData[0] values, each
                // tab-separated and newline-ended, so the clipboard must hold the header and
                // exactly these rows.
                string rows = string.Concat(Enumerable.Range(0, 3).Select(i => acquisition.spikeTime[i] + "\t" + acquisition.SpikeData[0][i] + "\n"));
                Assert.Equal("time (ms)\tSpikes per Second\n" + rows, Clipboard.GetText());
                // The third row is the spike rate at 2000 ms: 10 per second.
                Assert.EndsWith("2000\t10\n", rows);

                // The image copy is the chart as the screen shows it: the axes, ticks and labels
                // that pictureBoxFreq holds left of the plot area. (Each window of a test run
                // opens further down the screen; this one is moved back to be all on it.)
                form.Location = Point.Empty;
                // Pumps pending messages so the moved window is repainted before the image copy
                // reads it.
                Application.DoEvents();
                form.Menu("toolStripMenuItemCopyImage");
                Bitmap copied = ClipboardImage();
                Bitmap axes = (Bitmap)form.Get<PictureBox>("pictureBoxFreq").Image;
                // The copied image has the size of panelFreqDodai, the panel holding both the axes
                // box and the plot panel.
                Assert.Equal(form.Box("panelFreqDodai").Size, copied.Size);
                int ink = 0;
                // Every pixel column left of panelFreq is compared with the axes bitmap, over the
                // copied image's full height.
                for (int x = 0; x < form.Box("panelFreq").Left; x++)
                {
                    for (int y = 0; y < copied.Height; y++)
                    {
                        Assert.Equal(axes.GetPixel(x, y).ToArgb(), copied.GetPixel(x, y).ToArgb());
                        // Counts dark pixels (brightness below 0.5) in the axes bitmap.
                        ink += axes.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
                    }
                }
                // More than 100 dark pixels shows real axes were drawn; two blank bitmaps would
                // pass the comparison above without it.
                Assert.True(ink > 100);
                form.Press("toolStripButtonMode");
                form.Menu("toolStripMenuItemCopyData");
                // After the mode button switches to EP, the data copy is a single row at time 0:
                // EPAmpData[0][0] × 1000 / shortRate.
                Assert.Equal("time (ms)\tAmplitude (uV)\n0\t" + acquisition.EPAmpData[0][0] * 1000 / acquisition.shortRate + "\n", Clipboard.GetText());
            }
        }

        /// <summary>
        /// The bitmap on the clipboard. Under Mono, Clipboard cannot read a bitmap back in the
        /// process that put it there; its X11 driver keeps it in its clipboard store.
        /// </summary>
        private static Bitmap ClipboardImage()
        {
            // Assembly.GetType returns null where Mono's X11 driver type is absent, and the
            // chained GetField then throws, so this reader works only on that driver.
            object store = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Clipboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return (Bitmap)store.GetType().GetField("image_source", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(store);
        }

        [Fact]
        public void HoveringAPointShowsItsValues()
        {
            using (Protocol protocol = new Protocol())
            using (MED16Form form = FormAccess.Open())
            {
                // Enables step 1, sends its S1 to channel 1, then with S2 chosen deletes S2's unit
                // before playing.
                form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                form.Press("buttonCh1step1");
                form.Box("comboStep1F").Text = "S2";
                form.Press("buttonDeleteStep1");
                PlayChannel1(form);
                Control chart = form.Box("panelFreq");
                PointerInformation pointer = form.Get<PointerInformation>("pointerinfo");
                form.Box("textBoxFreqXMax").Text = "4";
                form.Box("textBoxFreqYMax").Text = "20";
                // Return applies the freshly typed chart limits of 4 s and 20, which the at helper
                // below assumes.
                form.Call("textBoxFreqYMax_KeyDown", form.Box("textBoxFreqYMax"), Ui.Return);
                // Maps a chart point to panel pixels: x = sec / 4 × width, because X max is 4, and
                // y = height × (1 - value / yMax). For example, at(2, 10, 20) lands at half the
                // width and half the height.
                Func<double, double, double, MouseEventArgs> at = (sec, value, yMax) =>
                    new MouseEventArgs(MouseButtons.None, 0, (int)Math.Round(sec / 4 * chart.Width), (int)Math.Round(chart.Height * (1 - value / yMax)), 0);

                // Spike rate: 10 spikes in the second from 2 s.
                form.Call("panelFreq_MouseMove", chart, at(2, 10, 20));
                // showing 1 means the pointer box is up; its first control holds the text.
                Assert.Equal(1, pointer.showing);
                Assert.Equal("Time : 2\nValue : 10", pointer.Controls[0].Text);
                form.Call("panelFreq_MouseMove", chart, at(1, 10, 20));
                // At 1 s with a value of 10 there is no plotted point, so the box is hidden
                // (showing 0).
                Assert.Equal(0, pointer.showing);

                // EP: the trace's amplitude with the stimulus intensities of step 1.
                form.Press("toolStripButtonMode");
                AcquisitionNI acquisition = form.Get<AcquisitionNI>("acquisition");
                float amplitude = (float)(acquisition.EPAmpData[0][0] / acquisition.shortRate * 1000);
                Assert.InRange(amplitude, 99f, 101f);
                form.Box("textBoxFreqYMax").Text = "200";
                form.Call("textBoxFreqYMax_KeyDown", form.Box("textBoxFreqYMax"), Ui.Return);
                form.Call("panelFreq_MouseMove", chart, at(0, amplitude, 200));
                Assert.Equal(1, pointer.showing);
                // The EP text adds step 1's S1 and S2 intensities; S1 is 10 and S2 reads 0.
                Assert.Equal("Time : 0\nAmplitude : " + amplitude + "\nS1 : 10\nS2 : 0", pointer.Controls[0].Text);

                // ISI: the interval to the spike before, as the chart plots it.
                form.Press("toolStripButtonMode");
                int[] stamps = acquisition.TimeStampData[0];
                // Stamps count 0.05 ms steps: the difference × 0.05 is the interval in ms, and
                // stamps[1] × 0.05 / 1000 below is the second spike's time in the seconds that at
                // takes.
                float isi = (stamps[1] - stamps[0]) * 0.05f;
                form.Call("panelFreq_MouseMove", chart, at(stamps[1] * 0.05 / 1000, isi, 200));
                Assert.Equal(1, pointer.showing);
                Assert.EndsWith("Value : " + isi, pointer.Controls[0].Text);
            }
        }

        /// <summary>What closing writes: the configuration file of the test host and the six pattern files.</summary>
        private static Dictionary<string, byte[]> SavedFiles()
        {
            // File.ReadAllBytes throws if any of the seven files is missing, so they must all
            // exist before a closing test starts; the six CSV names are resolved against the
            // current directory.
            return new[] { AppDomain.CurrentDomain.SetupInformation.ConfigurationFile }
                .Concat(new[] { "Step1", "Step2", "StepM" }.SelectMany(s => new[] { s + " S1 Stim.csv", s + " S2 Stim.csv" }).Select(Path.GetFullPath))
                .ToDictionary(f => f, File.ReadAllBytes);
        }

        /// <summary>
        /// Writes every snapshot back, then drops the cached configuration so the next open sees
        /// the restored file and not the test's settings.
        /// </summary>
        private static void Restore(Dictionary<string, byte[]> files)
        {
            foreach (KeyValuePair<string, byte[]> file in files)
            {
                File.WriteAllBytes(file.Key, file.Value);
            }
            NextStart();
        }

        /// <summary>
        /// Mono's ConfigurationManager keeps the configuration it read first (its RefreshSection
        /// does nothing), where the program's next start reads the file again: dropping the kept
        /// copy stands for that.
        /// </summary>
        private static void NextStart()
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Clearing cfg makes ConfigurationManager read the configuration file again on its
            // next access.
            system.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system, null);
        }

        [Fact]
        public void ClosingWithCustomAndYesSavesWhatTheNextStartReads()
        {
            Dictionary<string, byte[]> before = SavedFiles();
            try
            {
                using (Dialogs dialogs = new Dialogs(yes: true))
                {
                    // The form is closed by hand, not disposed by using, so that its save prompt
                    // is raised and answered inside the Dialogs scope.
                    MED16Form form = FormAccess.Open();
                    form.Box("comboBoxTrace").Text = "7";
                    form.Menu("TypeMenuItemAB");
                    form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                    // Channel 3 is zero-based S1Ch 2.
                    form.Press("buttonCh3step1");
                    form.Box("textBoxIntensity").Text = "-20";
                    form.Press("buttonAddStep1");
                    form.Get<TabControl>("tabStim").SelectedIndex = 2;
                    // Deletes the manual step's one unit; the next start must show StepMPP with 0
                    // units.
                    form.Press("buttonDeleteStepM");
                    form.Close();
                    // The only dialog shown is the save prompt.
                    Assert.Equal(new[] { "Would you like to save the current settings?" }, dialogs.Shown);
                }
                // Without this the reopened form would read the configuration cached before the
                // close, not what the close wrote.
                NextStart();
                using (MED16Form next = FormAccess.Open())
                {
                    Assert.Equal("7", next.Box("comboBoxTrace").Text);
                    Assert.Equal("A", next.Get<string>("UIType"));
                    Assert.True(next.Get<CheckBox>("CheckStep1Enable").Checked);
                    PulseParameters step1 = next.Get<PulseParameters>("Step1PP");
                    Assert.Equal(2, step1.S1Ch);
                    // The next start holds both the unit loaded at start (-10) and the added one
                    // (-20), in that order.
                    Assert.Equal(new[] { "-10", "-20" }, step1.PulseConfigS1.Select(c => c.Intensity));
                    Assert.Equal(0, next.Get<PulseParameters>("StepMPP").S1ChAddNum);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so later tests start from the original
                // settings and patterns.
                Restore(before);
            }
        }

        [Fact]
        public void ClosingWithNoOrAnotherPresetWritesNothing()
        {
            Dictionary<string, byte[]> before = SavedFiles();
            try
            {
                using (Dialogs dialogs = new Dialogs(yes: false))
                {
                    // The first close changes the trace count and answers No to the prompt.
                    MED16Form form = FormAccess.Open();
                    form.Box("comboBoxTrace").Text = "7";
                    form.Close();
                    form = FormAccess.Open();
                    form.Box("comboBoxEasySettings").Text = "Spontaneous";
                    // The second close, after another preset was chosen, asks nothing: Shown holds
                    // a single prompt for both closes.
                    form.Close();
                    Assert.Equal(new[] { "Would you like to save the current settings?" }, dialogs.Shown);
                }
                // Byte-for-byte equality with the snapshot shows neither close wrote the
                // configuration or any pattern file.
                Assert.All(SavedFiles(), file => Assert.Equal(before[file.Key], file.Value));
            }
            finally
            {
                Restore(before);
            }
        }
    }
}
