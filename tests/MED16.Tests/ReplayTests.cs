using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelleVik;
using Xunit;

namespace MED16.Tests
{
    /// <summary>
    /// Replay, export, thresholds and cursors on one file the program recorded (RecordedFile):
    /// channel 1 holds a pulse at points 1000, 3000, ... of each trace, channel 6 at points 1000,
    /// 6000, ...; trace 2 starts at point 20000 of the recording.
    /// </summary>
    public sealed class ReplayTests : IClassFixture<RecordedFile>, IDisposable
    {
        private readonly RecordedFile recorded;
        private readonly MED16Form form = FormAccess.Open();
        private FileReader reader;

        public ReplayTests(RecordedFile recorded)
        {
            this.recorded = recorded;
        }

        /// <summary>The program's reader keeps its file open until it opens another.</summary>
        public void Dispose()
        {
            reader?.Close();
            form.Dispose();
        }

        /// <summary>Replay, then Open with the recorded file (or path) chosen in the dialog, or the dialog cancelled.</summary>
        private void Open(bool choose = true, string path = null)
        {
            if (form.Get<byte>("ReplayMode") == 0) form.Get<Button>("toolStripButtonSwitch").PerformClick();
            form.Get<OpenFileDialog>("openFileDialog1").FileName = path ?? recorded.Path;
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 })
            {
                user.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().Single(f => f.Modal);
                    if (choose) dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    else dialog.Close();
                };
                user.Start();
                form.Get<Button>("buttonFileOpen").PerformClick();
            }
            reader = form.Get<FileReader>("reader");
        }

        private void Play()
        {
            form.Get<Button>("toolStripButtonPlay2").PerformClick();
        }

        private int[] Stamps(int ch)
        {
            return reader.TimeStampData[ch].Take(reader.spikeCount[ch]).ToArray();
        }

        /// <summary>Points start, start + step, ... below end.</summary>
        private static int[] Points(int start, int end, int step)
        {
            return Enumerable.Range(0, (end - start + step - 1) / step).Select(i => start + i * step).ToArray();
        }

        [Fact]
        public void ReplayGivesTheSpikesOfTheFileInEveryChart()
        {
            StringWriter console = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(console);
            try
            {
                Open();
                Assert.Equal(Path.GetFileName(recorded.Path), form.Get<TextBox>("textBoxFileName").Text);
                Assert.Equal(new[] { "1", "2", "0", "1000" }, new[] { "TraceFrom", "TraceTo", "TimeFrom", "TimeTo" }.Select(b => form.Get<TextBox>("textBox" + b).Text));
                Play();
                Assert.Equal(Points(1000, 40000, 2000), Stamps(0));
                Assert.Equal(Points(1000, 40000, 5000), Stamps(5));
                Assert.Equal(28, reader.spikeCount.Sum());
                Assert.Equal(new short[] { 10, 10 }, reader.SpikeData[0].Take(2));
                Assert.Equal(new[] { "0002", "00:00:01" }, new[] { form.Get<Label>("labelRemainingTraceRep").Text, form.Get<Label>("labelRemainingRep").Text });

                // The Mode button turns the lower chart to EP amplitudes, then to intervals.
                Button mode = form.Get<Button>("toolStripButtonMode");
                foreach (string chart in new[] { "EP", "ISI" })
                {
                    mode.PerformClick();
                    Assert.Equal(chart, mode.Text);
                    Play();
                }
                Assert.Equal(28, reader.spikeCount.Sum());
            }
            finally
            {
                Console.SetOut(stdout);
            }
            // The handlers and the charts write what they throw to the console.
            Assert.DoesNotContain("Exception", console.ToString());
        }

        [Fact]
        public void PausedReplayStepsBlockByBlockThenPlayGoesOn()
        {
            Open();
            Label trace = form.Get<Label>("labelRemainingTraceRep");
            Label time = form.Get<Label>("labelRemainingRep");
            EventHandler pause = null;
            pause = (sender, e) =>
            {
                time.TextChanged -= pause;
                form.Get<Button>("toolStripButtonPause2").PerformClick();
            };
            time.TextChanged += pause;
            Play();

            // Paused at the first block; >> (of either panel) to the end and once past it, <<
            // to the start and once past it. Each shows its block's trace and time, the spikes of
            // channel 1 up to the block's end, and the selected channel's chart up to that end
            // in its trace (of 20000 points).
            var steps = new (string button, string trace, string time, int end)[]
            {
                (null, "0001", "00:00:00", 10000),
                ("toolStripButtonNext2", "0001", "00:00:01", 20000),
                ("toolStripButtonNext", "0002", "00:00:00", 30000),
                ("toolStripButtonNext2", "0002", "00:00:01", 40000),
                ("toolStripButtonNext2", "0002", "00:00:01", 40000),
                ("toolStripButtonBack2", "0002", "00:00:00", 30000),
                ("toolStripButtonBack", "0001", "00:00:01", 20000),
                ("toolStripButtonBack2", "0001", "00:00:00", 10000),
                ("toolStripButtonBack2", "0001", "00:00:00", 10000),
            };
            foreach (var step in steps)
            {
                if (step.button != null) form.Get<Button>(step.button).PerformClick();
                Assert.Equal(new[] { step.trace, step.time }, new[] { trace.Text, time.Text });
                Assert.Equal(Points(1000, step.end, 2000), Stamps(0));
                Assert.Equal((step.end - 1) % 20000 + 1, reader.DrawSelectChMaxIndex);
            }

            Play();
            Assert.Equal(Points(1000, 40000, 2000), Stamps(0));
            Assert.Equal(28, reader.spikeCount.Sum());
        }

        [Fact]
        public void OpenWithNoFileChosenLeavesReplayOff()
        {
            Open(choose: false);
            Play();
            Assert.Equal(0, form.Get<byte>("readerActive"));
            Assert.Equal("", form.Get<TextBox>("textBoxFileName").Text);
            Assert.Equal(0, reader.AllBlock);
        }

        [Fact]
        public void ReplayTakesTheChosenTracesTimesAndFilter()
        {
            Open();
            form.Get<TextBox>("textBoxTraceFrom").Text = "2";
            form.Get<TextBox>("textBoxTimeFrom").Text = "250";
            form.Get<TextBox>("textBoxTimeTo").Text = "750";
            Play();
            Assert.Equal(Points(25000, 35000, 2000), Stamps(0));
            Assert.Equal(new[] { 26000, 31000 }, Stamps(5));
            Assert.InRange(reader.ChannelData[0].Min(), -0.1, -0.099);

            // A 100 Hz low-pass filter smooths the half-millisecond pulses.
            form.Get<ComboBox>("comboBoxLPFReplay").Text = "100";
            Play();
            Assert.InRange(reader.ChannelData[0].Min(), -0.05, -0.01);
        }

        [Fact]
        public void ExportWritesTheChosenChannelsOfTheChosenTraces()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // The channel buttons show the file's channels after an open; the choice made on
                // them goes to the reader at the next open.
                Open();
                for (int ch = 2; ch <= 16; ch++)
                {
                    if (ch != 6) form.Get<Button>("buttonCh" + ch + "rep").PerformClick();
                }
                Open();
                form.Get<TextBox>("textBoxTraceFrom").Text = "2";
                ComboBox format = form.Get<ComboBox>("comboBoxDataFormatReplay");
                TextBox folder = form.Get<TextBox>("textBoxExportDireReplay");
                TextBox name = form.Get<TextBox>("textBoxExportfilenameReplay");
                Button rec = form.Get<Button>("toolStripButtonRec2");

                format.Text = "CSV";
                folder.Text = "";
                name.Text = "out";
                rec.PerformClick();
                folder.Text = recorded.Folder;
                name.Text = "";
                rec.PerformClick();
                Assert.Equal(new[] { "Please specify an output folder.", "Please specify an output file name." }, dialogs.Shown);
                Assert.Empty(Directory.GetFiles(recorded.Folder, "out*"));

                // Trace 2's samples of channels 1 and 6, less their DC offsets (0.0005 and
                // 0.0002 mV).
                name.Text = "out";
                rec.PerformClick();
                string[] lines = File.ReadAllLines(Path.Combine(recorded.Folder, "out.csv"));
                Assert.Equal(20000, lines.Length);
                for (int k = 0; k < lines.Length; k++)
                {
                    double[] values = lines[k].TrimEnd(',').Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    Assert.Equal(2, values.Length);
                    Assert.InRange(values[0] - Protocol.Sample(0, k) * 10, 0.0004, 0.0006);
                    Assert.InRange(values[1] - Protocol.Sample(5, k) * 10, 0.0001, 0.0003);
                }

                // In bits of the file (16383.5 a millivolt).
                format.Text = "Short (16 bit)";
                rec.PerformClick();
                byte[] shorts = File.ReadAllBytes(Path.Combine(recorded.Folder, "out.short"));
                Assert.Equal(20000 * 2 * 2, shorts.Length);
                Assert.InRange(BitConverter.ToInt16(shorts, 1000 * 4), -1640, -1620);
                Assert.Equal(2, dialogs.Shown.Count);

                // A file without channel 16 (its header flag 0): choosing its grey button adds
                // nothing to either export.
                byte[] fifteen = File.ReadAllBytes(recorded.Path);
                fifteen[41 + 15] = 0;
                File.WriteAllBytes(Path.Combine(recorded.Folder, "fifteen.endat"), fifteen);
                Open(true, Path.Combine(recorded.Folder, "fifteen.endat"));
                form.Get<Button>("buttonCh16rep").PerformClick();
                form.Get<TextBox>("textBoxTraceFrom").Text = "2";
                rec.PerformClick();
                Assert.Equal(20000 * 2 * 2, File.ReadAllBytes(Path.Combine(recorded.Folder, "out.short")).Length);
                format.Text = "CSV";
                rec.PerformClick();
                lines = File.ReadAllLines(Path.Combine(recorded.Folder, "out.csv"));
                Assert.Equal(20000, lines.Length);
                Assert.All(lines, line => Assert.Equal(2, line.TrimEnd(',').Split(',').Length));
            }
        }

        [Fact]
        public void DraggedAndTypedThresholdAndCursorsRuleDetectionAndEp()
        {
            Open();
            Panel raw = form.Get<Panel>("panelRawDataUp");
            form.Call("panelRawData1_MouseClick", form.Get<Panel>("panelRawData1"), new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            form.Get<TextBox>("textBoxRawYMax").Text = "50";
            form.Get<TextBox>("textBoxRawYMin").Text = "-200";
            // The selected-channel chart shows the time window of the settings (10 s).
            Assert.Equal(new[] { "0", "10" }, new[] { form.Get<TextBox>("textBoxRawXMin").Text, form.Get<TextBox>("textBoxRawXMax").Text });
            Play();
            Assert.Equal(20, reader.spikeCount[0]);

            // Channel 1's threshold dragged to -150 uV, beyond its pulses; typed text that is no
            // number gives -0.05 mV.
            Drag(raw, raw.Width / 2, raw.Height * 200 / 250);
            TextBox threshold = form.Get<TextBox>("textBoxThreshold");
            Assert.InRange(double.Parse(threshold.Text), -0.152, -0.148);
            Play();
            Assert.Equal(new[] { 0, 8 }, new[] { reader.spikeCount[0], reader.spikeCount[5] });
            threshold.Text = "x";
            form.Call("textBoxThreshold_KeyDown", threshold, new KeyEventArgs(Keys.Return));
            Assert.Equal("-0.05", threshold.Text);
            Play();
            Assert.Equal(20, reader.spikeCount[0]);

            // EP cursors at 10 and 80 ms hold the pulses at 50 ms; cursor 1 typed to 60 ms leaves
            // them out; dragged 2 pixels in (41.667 ms of the 10 s window), the nearer cursor (1)
            // takes them in again.
            form.Get<Button>("toolStripButtonMode").PerformClick();
            Assert.InRange(reader.EPAmpData[0][0], 1600, 1660);
            TextBox ep1 = form.Get<TextBox>("textBoxEp1");
            ep1.Text = "60";
            form.Call("textBoxEp1_KeyDown", ep1, new KeyEventArgs(Keys.Return));
            Play();
            Assert.Equal(new short[] { 0, 0 }, reader.EPAmpData[0].Take(2));
            Assert.InRange(reader.EPAmpData[5][0], 1600, 1660);
            Drag(raw, 2, raw.Height / 2);
            Assert.Equal(new[] { "41.667", "80.000" }, new[] { ep1.Text, form.Get<TextBox>("textBoxEp2").Text });
            Play();
            Assert.InRange(reader.EPAmpData[0][1], 1600, 1660);
        }

        private void Drag(Panel raw, int x, int y)
        {
            form.Call("panelRawDataUp_MouseDown", raw, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            form.Call("panelRawDataUp_MouseMove", raw, new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
            form.Call("panelRawDataUp_MouseUp", raw, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }
    }
}
