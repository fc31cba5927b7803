/*
 * Reuses the inherited OK button as Yes and adds No beside it, and their Click handlers set
 * kaitou.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    /// <summary>A yes/no question. kaitou holds the answer: 1 for yes, 0 for no.</summary>
    public class ShowAlertForm2 : ShowAlertForm
    {
        public int kaitou = 0;

        public ShowAlertForm2(string message) : base(message)
        {
            Button yes = (Button)AcceptButton;
            yes.Text = "Yes";
            yes.DialogResult = DialogResult.Yes;
            // Both buttons are 80 wide, so Yes spans 95 to 175 and No spans 185 to 265, centring
            // the pair on 180 in the 360-wide client area.
            yes.Left = 95;
            Button no = new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(185, 70), Size = yes.Size };
            yes.Click += (object sender, EventArgs e) => kaitou = 1;
            no.Click += (object sender, EventArgs e) => kaitou = 0;
            Controls.Add(no);
            // Escape clicks No, and closing from the title bar leaves kaitou at its initial 0.
            CancelButton = no;
        }
    }
}
