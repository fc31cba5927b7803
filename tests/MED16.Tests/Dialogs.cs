using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelleVik;

namespace MED16.Tests
{
    /// <summary>
    /// Answers the program's modal alerts while a test runs: every ShowAlertForm is closed with
    /// OK and every ShowAlertForm2 answered with `yes`, and the texts they showed are kept.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };

        public Dialogs(bool yes = true)
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && (f is ShowAlertForm || f is ShowAlertForm2)).ToList())
                {
                    Shown.Add(form.Controls.OfType<Label>().First().Text);
                    string answer = form is ShowAlertForm2 ? (yes ? "Yes" : "No") : "OK";
                    form.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
