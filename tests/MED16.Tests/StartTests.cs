/*
 * Creates the main window directly and checks, through reflection over its private instance
 * fields, that every control and tool strip item field is set, then spot-checks the stimulus tab
 * count, one panel's parent and one easy-settings entry.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelleVik;
using Xunit;

namespace MED16.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHoldsItsControls()
        {
            using (MED16Form form = new MED16Form())
            {
                FieldInfo[] controls = typeof(MED16Form).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => typeof(Control).IsAssignableFrom(f.FieldType) || typeof(ToolStripItem).IsAssignableFrom(f.FieldType)).ToArray();
                Assert.True(controls.Length > 280);
                // Selecting names rather than counting makes a failure list each unset control
                // field.
                Assert.Empty(controls.Where(f => f.GetValue(form) == null).Select(f => f.Name));
                Assert.Equal(3, form.Get<TabControl>("tabStim").TabPages.Count);
                Assert.Same(form.Get<Panel>("panelRawDataUpDodai"), form.Get<Panel>("panelRawDataUp").Parent);
                Assert.Contains("EP - baseline", form.Get<ComboBox>("comboBoxEasySettings").Items.Cast<string>());
            }
        }
    }
}
