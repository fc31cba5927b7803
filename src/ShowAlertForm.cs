/*
 * Builds a fixed-size, centered message dialog that stays out of the taskbar and holds a label and
 * one OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    /// <summary>A message dialog with an OK button.</summary>
    public class ShowAlertForm : Form
    {
        public ShowAlertForm(string message)
        {
            Text = "MED16";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);
            Label label = new Label { Text = message, Location = new Point(15, 15), Size = new Size(330, 45) };
            // Clicking it closes a modal ShowDialog with DialogResult.OK, and as AcceptButton it
            // is also clicked by Enter.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(140, 70), Size = new Size(80, 26) };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
