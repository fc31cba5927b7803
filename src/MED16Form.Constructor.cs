/*
 * Builds the form through the designer setup and provides a helper that disposes the component
 * container if one exists.
 */
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        public MED16Form()
        {
            InitializeComponent();
        }

        private void DisposeComponents()
        {
            // The null check avoids a NullReferenceException when no container was assigned.
            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
