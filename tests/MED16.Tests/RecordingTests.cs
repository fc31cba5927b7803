using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelleVik;
using Xunit;

namespace MED16.Tests
{
    public class RecordingTests
    {
        [Fact]
        public void RecRunsStep1ThenStep2AndWritesTheFile()
        {
            using (Protocol protocol = new Protocol())
            using (MED16Form form = FormAccess.Open())
            using (Dialogs dialogs = new Dialogs())
            {
                Protocol.Set(form, 2, "3", "3");
                form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                form.Get<Button>("buttonCh1step1").PerformClick();
                form.Get<TabControl>("tabStim").SelectedIndex = 1;
                form.Get<CheckBox>("CheckStep2Enable").Checked = true;
                form.Get<Button>("buttonCh2step2").PerformClick();
                form.Get<TextBox>("textBoxIntensity2").Text = "-20";
                form.Get<Button>("buttonAddStep2").PerformClick();
                form.Get<TextBox>("textBoxExportDire").Text = protocol.Folder;
                form.Get<TextBox>("textBoxExportfilename").Text = "rec";

                form.Get<Button>("toolStripButtonRec").PerformClick();

                Assert.Empty(dialogs.Shown);
                Assert.Equal("00:00:00", form.Get<Label>("labelRemainigInterval").Text);
                // Thresholds are estimated after the fourth block of trace 1; trace 2's seconds
                // (bins 3 to 5) hold every pulse: 10 a second on channel 1, 4 on channel 6.
                AcquisitionNI acquisition = form.Get<AcquisitionNI>("acquisition");
                Assert.Equal(new short[] { 10, 10, 10 }, acquisition.SpikeData[0].Skip(3).Take(3));
                Assert.Equal(new short[] { 4, 4, 4 }, acquisition.SpikeData[5].Skip(3).Take(3));
                Assert.Equal(0, acquisition.spikeCount[1]);

                // The analog output got step 1's pattern, then step 2's.
                float[] step1 = form.Get<PulseParameters>("Step1PP").PulseAmplitudeAryS1S2;
                float[] step2 = form.Get<PulseParameters>("Step2PP").PulseAmplitudeAryS1S2;
                float[] output = File.ReadAllLines(protocol.Output).Select(float.Parse).ToArray();
                Assert.Equal(step1, output.Take(step1.Length));
                Assert.Equal(step2, output.Skip(step1.Length).Take(step2.Length));
                Assert.NotEqual(step1, step2);
                // The stop released both tasks, so a later stop (the window's close) finds none.
                Assert.Equal(new[] { 1, 1 }, new[] { acquisition.TeisiAO(), acquisition.Teisi() });

                // The file holds 2 traces of 6 blocks, and the input's samples in millivolts at
                // the electrode (the board sees them 100 times larger) less each channel's DC
                // offset (-0.0005 mV on channel 1, -0.0002 mV on channel 6).
                FileReader reader = new FileReader();
                reader.OpenFile(Directory.GetFiles(protocol.Folder, "*rec.endat").Single());
                reader.ReadFileHeader();
                Assert.Equal(2, reader.TraceMax);
                Assert.Equal(12, reader.AllBlock);
                reader.setFilter(10000, 1, 0, 0);
                reader.setThresh(new float[16], new float[16], new float[16]);
                reader.setEP(new float[16], new float[16]);
                reader.ResetBuffers();
                reader.KaisiPoint = 0;
                reader.OwariPoint = 10000;
                reader.readHeader();
                reader.readData();
                Assert.InRange(reader.ChannelData[0][1000], -0.0997, -0.0993);
                Assert.InRange(reader.ChannelData[0][999], 0.0003, 0.0007);
                Assert.InRange(reader.ChannelData[5][6009], -0.1, -0.0996);
                reader.Close();
            }
        }
    }
}
