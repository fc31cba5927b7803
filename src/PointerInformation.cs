using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    /// <summary>
    /// A small borderless window that follows the mouse over a chart and shows the values of the
    /// point under it. The form moves and sizes it; showing records whether it is shown.
    /// </summary>
    public class PointerInformation : Form
    {
        public byte showing = 0;
        private readonly Label label = new Label();

        public PointerInformation()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(255, 255, 225);
            label.AutoSize = true;
            label.Location = new Point(5, 2);
            Controls.Add(label);
        }

        /// <summary>A replayed evoked-potential point: {time, amplitude}.</summary>
        public void setLabelText(float[] value)
        {
            label.Text = "Time : " + value[0] + "\nAmplitude : " + value[1];
        }

        /// <summary>A recorded evoked-potential point: {time, amplitude, S1 intensity, S2 intensity}.</summary>
        public void setLabelTextStim(float[] value)
        {
            label.Text = "Time : " + value[0] + "\nAmplitude : " + value[1] + "\nS1 : " + value[2] + "\nS2 : " + value[3];
        }

        /// <summary>A spike-rate or inter-spike-interval point: {time, value}.</summary>
        public void setLabelTextSpike(float[] value)
        {
            label.Text = "Time : " + value[0] + "\nValue : " + value[1];
        }

        public int getLabelSizeWidth()
        {
            return label.Width;
        }

        public int getLabelSizeHeight()
        {
            return label.Height;
        }
    }
}
