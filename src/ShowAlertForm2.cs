using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    /// <summary>A yes/no question. kaitou holds the answer: 1 for yes, 0 for no.</summary>
    public class ShowAlertForm2 : Form
    {
        public int kaitou = 0;

        public ShowAlertForm2(string message)
        {
            Text = "MED16";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);
            Label label = new Label { Text = message, Location = new Point(15, 15), Size = new Size(330, 45) };
            Button yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(95, 70), Size = new Size(80, 26) };
            Button no = new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(185, 70), Size = new Size(80, 26) };
            yes.Click += (object sender, EventArgs e) => kaitou = 1;
            no.Click += (object sender, EventArgs e) => kaitou = 0;
            Controls.Add(label);
            Controls.Add(yes);
            Controls.Add(no);
            AcceptButton = yes;
            CancelButton = no;
        }
    }
}
