/*
 * Records two traces with a pause between them, and in that pause runs a manual stimulation
 * through two WinForms timers that share a stage counter. The user timer pauses, starts the manual
 * stimulation, then resumes Rec. The stopper timer presses Stop Stim while the Start click is
 * still running. The test then checks the single refusal dialog, the output file against the
 * manual pattern, and the manual file's name, header stamp and contents. Last, it checks the block
 * count of the main recording.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MelleVik;
using Xunit;

namespace MED16.Tests
{
    public class ManualTests
    {
        [Fact]
        public void ManualStimInAPausedIntervalOutputsThePatternAndRecordsIt()
        {
            using (Protocol protocol = new Protocol())
            using (MED16Form form = FormAccess.Open())
            using (Dialogs dialogs = new Dialogs())
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 })
            using (System.Windows.Forms.Timer stopper = new System.Windows.Forms.Timer { Interval = 50 })
            {
                Protocol.Set(form, 2, "1", "2");
                // The export folder and the name "rec" are what the file searches below rely on.
                form.Get<TextBox>("textBoxExportDire").Text = protocol.Folder;
                form.Get<TextBox>("textBoxExportfilename").Text = "rec";
                form.Get<TabControl>("tabStim").SelectedIndex = 2;
                // Sends the manual pattern to channel 3.
                form.Get<Button>("buttonCh3stepMNL").PerformClick();
                // A last pulse with no "Post" is refused; deleted, the pattern is given.
                form.Get<TextBox>("textBoxPostM").Text = "0";
                // Adds a manual unit with Post 0, which makes the first Start Stim click refuse
                // with the dialog checked below.
                form.Get<Button>("buttonAddStepM").PerformClick();
                Button rec = form.Get<Button>("toolStripButtonRec");
                Button pause = form.Get<Button>("toolStripButtonPause");
                Button manual = form.Get<Button>("buttonMNL");
                AcquisitionNI acquisition = form.Get<AcquisitionNI>("acquisition");
                // Stages: 0 waiting for the interval, 1 paused, 2 manual stimulation running, 3
                // Stop pressed, 4 manual done, 5 Rec resumed.
                int stage = 0;
                int line = 0;
                // Pause in the interval after trace 1; Start Stim there runs the manual recording
                // in its click until Stop Stim (a timer of its own: a timer does not tick within
                // its own tick); then Rec goes on with trace 2.
                user.Tick += (sender, e) =>
                {
                    if (stage == 0 && pause.Enabled && form.Get<byte>("KyuusiTyuu") != 0)
                    {
                        stage = 1;
                        pause.PerformClick();
                    }
                    else if (stage == 1 && manual.Enabled)
                    {
                        // This first click hits the Post 0 refusal; deleting that unit lets the
                        // second click run the manual stimulation.
                        manual.PerformClick();
                        form.Get<Button>("buttonDeleteStepM").PerformClick();
                        stage = 2;
                        // This click returns only after the stopper has pressed Stop Stim.
                        manual.PerformClick();
                        stage = 4;
                    }
                    else if (stage == 4)
                    {
                        stage = 5;
                        rec.PerformClick();
                    }
                };
                stopper.Tick += (sender, e) =>
                {
                    if (stage == 2 && manual.Text == "Stop Stim")
                    {
                        stage = 3;
                        // Reads the output line in use while the manual stimulation runs.
                        line = acquisition.ChannelStart1;
                        manual.PerformClick();
                    }
                };
                user.Start();
                stopper.Start();
                // The click returns after the recording, with the timers having walked stage to 5.
                rec.PerformClick();

                Assert.Equal(new[] { "\"Post\" value of the last pulse must be over 0 ms" }, dialogs.Shown);
                Assert.Equal(5, stage);
                Assert.Equal(18, line);  // channel 3's output line (getPOch)
                // The output file holds one value a line and must match the manual S1/S2 array
                // exactly.
                Assert.Equal(form.Get<PulseParameters>("StepMPP").PulseAmplitudeAryS1S2, File.ReadAllLines(protocol.Output).Select(float.Parse));

                // The manual file is named and stamped with the time of the stimulation and
                // holds the input of one block: 5 pulses of 10 points on channel 1.
                string manualFile = Directory.GetFiles(protocol.Folder, "*_Manual Stim.endat").Single();
                Match stamp = Regex.Match(Path.GetFileName(manualFile), @"^(\d{4})(\d\d)(\d\d)_(\d\d)h(\d\d)m(\d\d)s_rec_Manual Stim\.endat$");
                Assert.True(stamp.Success);
                byte[] header = File.ReadAllBytes(manualFile).Skip(105).Take(8).ToArray();
                int time = System.BitConverter.ToInt32(header, 4);
                // Header bytes 105-112 hold a 16-bit year, month and day bytes, and a 32-bit
                // hhmmss time; for example, 93005 splits into 9, 30, 5. These must match the six
                // digit groups of the file name.
                Assert.Equal(new[] { System.BitConverter.ToInt16(header, 0), header[2], header[3], time / 10000, time / 100 % 100, time % 100 },
                    Enumerable.Range(1, 6).Select(i => int.Parse(stamp.Groups[i].Value)));
                FileReader reader = new FileReader();
                reader.OpenFile(manualFile);
                reader.ReadFileHeader();
                Assert.Equal(new[] { 1, 1 }, new[] { reader.TraceMax, reader.AllBlock });
                // The filter, the zeroed thresholds and EP settings, ResetBuffers and OwariPoint
                // must all be set before readHeader and readData.
                reader.setFilter(10000, 1, 0, 0);
                reader.setThresh(new float[16], new float[16], new float[16]);
                reader.setEP(new float[16], new float[16]);
                reader.ResetBuffers();
                reader.OwariPoint = 10000;
                reader.readHeader();
                reader.readData();
                reader.Close();
                // 5 pulses × 10 points = 50 samples below -0.05 on channel 1, and none on channel
                // 2.
                Assert.Equal(50, reader.ChannelData[0].Take(10000).Count(v => v < -0.05));
                Assert.Equal(0, reader.ChannelData[1].Take(10000).Count(v => v < -0.05));

                // Rec went on after the pause: the recording file holds both traces.
                reader = new FileReader();
                reader.OpenFile(Directory.GetFiles(protocol.Folder, "*rec.endat").Single());
                reader.ReadFileHeader();
                reader.Close();
                Assert.Equal(4, reader.AllBlock);
            }
        }
    }
}
