using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelleVik;

namespace MED16.Tests
{
    /// <summary>
    /// A short protocol through the NI-DAQmx stand-in: an input file of 10000 scans (0.5 s, one
    /// block) that holds a -0.01 V pulse of 10 points in the middle of every 2000 points on
    /// channel 1 and of every 5000 points on channel 6, so each block sees 5 and 2 spikes once
    /// the thresholds are set; filters off, so the recorded samples are the input's.
    /// </summary>
    internal sealed class Protocol : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "med16-" + Guid.NewGuid().ToString("N"));
        public readonly string Output;

        public Protocol()
        {
            Directory.CreateDirectory(Folder);
            string input = Path.Combine(Folder, "input.raw");
            using (BinaryWriter w = new BinaryWriter(File.Create(input)))
            {
                for (int scan = 0; scan < 10000; scan++)
                {
                    for (int ch = 0; ch < 16; ch++)
                    {
                        w.Write(Sample(ch, scan));
                    }
                }
            }
            Output = Path.Combine(Folder, "output.txt");
            Environment.SetEnvironmentVariable("MED16_DAQ_INPUT", input);
            Environment.SetEnvironmentVariable("MED16_DAQ_OUTPUT", Output);
        }

        /// <summary>The input in volts at the board for a channel (0-based) and scan.</summary>
        public static double Sample(int ch, int scan)
        {
            if (ch == 0 && scan % 2000 >= 1000 && scan % 2000 < 1010) return -0.01;
            if (ch == 5 && scan % 5000 >= 1000 && scan % 5000 < 1010) return -0.01;
            return 0.0;
        }

        /// <summary>Sets the live boxes for traces of trace seconds, interval seconds apart, with the filters off.</summary>
        public static void Set(MED16Form form, int traces, string trace, string interval)
        {
            form.Get<ComboBox>("comboBoxTrace").Text = traces.ToString();
            form.Get<ComboBox>("comboBoxHours").Text = "0";
            form.Get<ComboBox>("comboBoxMin").Text = "0";
            form.Get<ComboBox>("comboBoxSec").Text = trace;
            form.Get<ComboBox>("comboBoxInHours").Text = "0";
            form.Get<ComboBox>("comboBoxInMin").Text = "0";
            form.Get<ComboBox>("comboBoxInSec").Text = interval;
            form.Get<ComboBox>("comboBoxLPF").Text = "None";
            form.Get<ComboBox>("comboBoxHPF").Text = "None";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MED16_DAQ_INPUT", null);
            Environment.SetEnvironmentVariable("MED16_DAQ_OUTPUT", null);
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// A file the program records from the protocol's input (Rec, filters off): 2 traces of 1 s
    /// (2 blocks each) with an interval of 1 s from the start of one to the start of the next, so
    /// trace 2 starts at point 20000 of the recording.
    /// </summary>
    public sealed class RecordedFile : IDisposable
    {
        private readonly Protocol protocol = new Protocol();
        public readonly string Path;

        public RecordedFile()
        {
            using (MED16Form form = FormAccess.Open())
            {
                Protocol.Set(form, 2, "1", "1");
                form.Get<TextBox>("textBoxExportDire").Text = Folder;
                form.Get<TextBox>("textBoxExportfilename").Text = "rec";
                form.Get<Button>("toolStripButtonRec").PerformClick();
            }
            Path = Directory.GetFiles(Folder, "*rec.endat").Single();
        }

        public string Folder => protocol.Folder;

        public void Dispose()
        {
            protocol.Dispose();
        }
    }
}
