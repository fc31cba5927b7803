/*
 * Exercises the stimulation-pattern editor and the menus of MED16Form without playing data, each
 * test on a fresh form from FormAccess.Open. Ui provides the short calls used in all test files:
 * Press and Menu click a named button or menu item, Box fetches any control as Control, and At
 * picks samples by index. The pattern tests start from one 2000-sample unit beginning at -10,
 * loaded when the form starts. Added, edited and deleted units are then checked through
 * PulseParameters' sample arrays and unit counts. At 20 samples per ms, unit lengths and positions
 * translate directly into array indexes. The remaining tests cover presets, S1/S2 separation,
 * input refusal, channel buttons, unit conversion, colours and layout.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelleVik;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace MED16.Tests
{
    /// <summary>Short forms for the form's controls by name.</summary>
    internal static class Ui
    {
        /// <summary>
        /// One shared Return key event, passed to KeyDown handlers that apply an entry on Return.
        /// </summary>
        public static readonly KeyEventArgs Return = new KeyEventArgs(Keys.Return);

        public static void Press(this MED16Form form, string button) => form.Get<Button>(button).PerformClick();

        public static void Menu(this MED16Form form, string item) => form.Get<ToolStripMenuItem>(item).PerformClick();

        /// <summary>
        /// Returns the control as Control, so tests can read Text, Visible, position and size on
        /// any kind of control.
        /// </summary>
        public static Control Box(this MED16Form form, string name) => form.Get<Control>(name);

        /// <summary>
        /// Picks the samples at the given indexes, in order: At(2000, 2020) gives { s[2000],
        /// s[2020] }; an index past the end throws.
        /// </summary>
        public static float[] At(this float[] samples, params int[] indexes) => indexes.Select(i => samples[i]).ToArray();
    }

    public class FormJobTests
    {
        [Fact]
        public void StartAppliesTheLastPatterns()
        {
            using (MED16Form form = FormAccess.Open())
            {
                PulseParameters step1 = form.Get<PulseParameters>("Step1PP");
                Assert.Equal(1, step1.S1ChAddNum);
                // The unit loaded at start is 2000 samples long and begins with -10.
                Assert.Equal(2000, step1.PulseAmplitudeAry.Length);
                Assert.Equal(-10f, step1.PulseAmplitudeAry[0]);
            }
        }

        [Fact]
        public void PresetSetsTheProtocolAndIsRememberedWhenLeft()
        {
            using (MED16Form form = FormAccess.Open())
            {
                Control preset = form.Box("comboBoxEasySettings");
                preset.Text = "EP - baseline";
                // One preset sets five controls at once: trace count, seconds, interval, low-pass
                // filter and the mode button.
                Assert.Equal(new[] { "1000", "0.1", "20", "None", "EP" }, new[] { "comboBoxTrace", "comboBoxSec", "comboBoxInSec", "comboBoxLPF", "toolStripButtonMode" }.Select(c => form.Box(c).Text));
                Assert.True(form.Get<CheckBox>("CheckStep1Enable").Checked);
                Assert.True(form.Get<ToolStripMenuItem>("MenuItemRawX20").Checked);
                PulseParameters step1 = form.Get<PulseParameters>("Step1PP");
                Assert.Equal(2000, step1.PulseAmplitudeAry.Length);
                // The preset's pattern begins -10, -10, 10, 10, 0.
                Assert.Equal(new[] { -10f, -10f, 10f, 10f, 0f }, step1.PulseAmplitudeAry.Take(5));
                Assert.Equal(0, step1.S1Ch);

                // What the user changes in a preset is kept for it when another is chosen.
                form.Box("comboBoxTrace").Text = "5";
                preset.Text = "Spontaneous";
                // Spontaneous leaves step 1 with no units and Spike mode.
                Assert.Equal(0, form.Get<PulseParameters>("Step1PP").S1ChAddNum);
                Assert.Equal("Spike", form.Box("toolStripButtonMode").Text);
                preset.Text = "EP - baseline";
                // Returning to EP - baseline brings back the trace count of 5 typed while it was
                // chosen, and its 2000-sample pattern.
                Assert.Equal("5", form.Box("comboBoxTrace").Text);
                Assert.Equal(2000, form.Get<PulseParameters>("Step1PP").PulseAmplitudeAry.Length);
            }
        }

        [Fact]
        public void UnitsAreAddedEditedAndDeletedAndTheTimelineFollows()
        {
            using (MED16Form form = FormAccess.Open())
            {
                form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                Control unit = form.Box("comboBoxUnit");
                Control intensity = form.Box("textBoxIntensity");
                Image timeline = form.Get<PictureBox>("pictureBoxTimeLine").Image;
                form.Box("comboBoxPulse").Text = "Monophasic";
                form.Box("textBoxDurationTrain").Text = "1";
                intensity.Text = "5";
                form.Box("textBoxPost").Text = "1";
                form.Box("textBoxUnits").Text = "2";
                // Adds two monophasic units of 1 ms on and 1 ms post at intensity 5.
                form.Press("buttonAddStep1");

                // Two units of 1 ms at 5 and 1 ms at 0 after the 100 ms unit loaded at start.
                PulseParameters step1 = form.Get<PulseParameters>("Step1PP");
                Assert.Equal(3, step1.S1ChAddNum);
                Assert.Equal(new[] { "1", "2", "3" }, form.Get<ComboBox>("comboBoxUnit").Items.Cast<string>());
                Assert.Equal("3", unit.Text);
                // At 20 samples per ms each new unit takes 40 samples after the first 2000: 2000
                // on (5), 2020 post (0), 2040 on (5), 2060 post (0).
                Assert.Equal(new[] { 5f, 0f, 5f, 0f }, step1.PulseAmplitudeAry.At(2000, 2020, 2040, 2060));
                // 2000 + 2 × 40 = 2080 samples.
                Assert.Equal(2080, step1.PulseAmplitudeAry.Length);
                // 2080 samples / 20 per ms = 104 ms, shown as 0.10400 s.
                Assert.Equal("0.10400", form.Box("textBoxTimeLineXMax").Text);
                // The timeline is redrawn into a new image rather than over the old one.
                Assert.NotSame(timeline, form.Get<PictureBox>("pictureBoxTimeLine").Image);

                // Choosing a unit shows it; Return writes the edit, pulse type included.
                unit.Text = "2";
                Assert.Equal("5", intensity.Text);
                intensity.Text = "12";
                form.Box("comboBoxPulse").Text = "Biphasic";
                form.Call("textBoxTrain_KeyDown", intensity, Ui.Return);
                // Unit 2, now biphasic at 12, splits its 1 ms into 10 samples at 12 and 10 at -12;
                // unit 3 stays monophasic at 5.
                Assert.Equal(new[] { 12f, -12f, 5f, 5f }, step1.PulseAmplitudeAry.At(2000, 2010, 2040, 2050));
                Assert.Equal("13.00", form.Box("textBoxStimF1Ymax").Text);
                // The stimulus chart limits move to ±13.00 around the new peak of 12.
                Assert.Equal("-13.00", form.Box("textBoxStimF1Ymin").Text);

                unit.Text = "1";
                form.Press("buttonDeleteStep1");
                // Deleting the 100 ms unit leaves 2080 - 2000 = 80 samples, and the remaining
                // units shift to the front.
                Assert.Equal(80, step1.PulseAmplitudeAry.Length);
                Assert.Equal(new[] { 12f, 0f, 5f }, step1.PulseAmplitudeAry.At(0, 20, 40));
                // AryLengthS1 keeps each unit's own sample count: 40 and 40.
                Assert.Equal(new[] { 40, 40 }, step1.AryLengthS1.Take(2));
                Assert.Equal("2", unit.Text);
                // The units renumber, and unit 2, formerly unit 3, shows its intensity of 5.
                Assert.Equal("5", intensity.Text);

                // Unit 0 puts the new unit before all the others.
                form.Get<ComboBox>("comboBoxUnit").SelectedIndex = -1;
                unit.Text = "0";
                intensity.Text = "7";
                form.Box("textBoxUnits").Text = "1";
                form.Press("buttonAddStep1");
                Assert.Equal(3, step1.S1ChAddNum);
                // Each unit is 40 samples, so the new unit at 0 comes first and pushes 12 to 40
                // and 5 to 80.
                Assert.Equal(new[] { 7f, 12f, 5f }, step1.PulseAmplitudeAry.At(0, 40, 80));
            }
        }

        [Fact]
        public void S1AndS2KeepTheirOwnUnitsFlagsAndIncrements()
        {
            using (MED16Form form = FormAccess.Open())
            {
                form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                PulseParameters step1 = form.Get<PulseParameters>("Step1PP");
                Control increment = form.Box("textBoxAutoIncrement");
                // ButtonForeColorSele is the fore colour that marks a toggle as on.
                Color selected = form.Get<Color>("ButtonForeColorSele");
                increment.Text = "2";
                form.Press("buttonbyrep");

                form.Box("comboStep1F").Text = "S2";
                // The increment flag set while S1 was shown belongs to S1 only: S1 reads 1 and S2
                // reads 0.
                Assert.Equal(new byte[] { 1, 0 }, new[] { step1.addIncrementByRepS1, step1.addIncrementByRepS2 });
                Assert.NotEqual(selected, form.Box("buttonbyrep").ForeColor);
                form.Box("textBoxIntensity").Text = "-20";
                form.Press("buttonAddStep1");
                Assert.Equal(-20f, step1.PulseAmplitudeAryS2[2000]);
                // The unit goes to S2's array at index 2000, after its 2000-sample start unit;
                // S1's length is unchanged.
                Assert.Equal(2000, step1.PulseAmplitudeAry.Length);

                // In all units: each biphasic unit of the output moves by the increment, away from 0.
                increment.Text = "3";
                form.Press("buttonInAllUnits");
                // With 3: -10 → -13 and 10 → 13 in S2's start unit, and -20 → -23 in the added
                // unit; S1's -10 stays.
                Assert.Equal(new[] { -13f, 13f, -23f }, step1.PulseAmplitudeAryS2.At(0, 1, 2000));
                Assert.Equal("-23", form.Box("textBoxIntensity").Text);
                Assert.Equal(-10f, step1.PulseAmplitudeAry[0]);

                form.Box("comboStep1F").Text = "S1";
                // S1's own increment of 2 and its highlighted button come back when S1 is chosen
                // again.
                Assert.Equal("2", increment.Text);
                Assert.Equal(selected, form.Box("buttonbyrep").ForeColor);
            }
        }

        [Fact]
        public void NonNumericEntriesAndPatternsLongerThanTheRecordAreRefused()
        {
            using (MED16Form form = FormAccess.Open())
            using (Dialogs dialogs = new Dialogs())
            {
                form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                PulseParameters step1 = form.Get<PulseParameters>("Step1PP");
                Control duration = form.Box("textBoxDurationTrain");
                duration.Text = "1x";
                form.Press("buttonAddStep1");
                form.Call("textBoxTrain_KeyDown", duration, Ui.Return);
                duration.Text = "1";
                form.Box("textBoxUnits").Text = "1.5";
                form.Press("buttonAddStep1");
                // Three refusals: "1x" on Add, "1x" on Return, and a unit count of 1.5 on Add.
                Assert.Equal(new[] { "Please input a numerical value.", "Please input a numerical value.", "Please input a numerical value." }, dialogs.Shown);
                // None of the three refused entries added or edited a unit: only the start unit is
                // left.
                Assert.Equal("0.1", step1.PulseConfigS1.Single().Duration);

                // 1 s of record time holds 10 units of 100 ms but not 11.
                form.Box("comboBoxMin").Text = "0";
                form.Box("comboBoxSec").Text = "1";
                duration.Text = "0.1";
                form.Box("textBoxUnits").Text = "10";
                // The start unit plus 10 new ones makes 11, one too many for 1 s of record time,
                // so the add is refused.
                form.Press("buttonAddStep1");
                Assert.Equal("A stimulation pattern must be shorter than the record time.", dialogs.Shown.Last());
                Assert.Equal(1, step1.S1ChAddNum);
                form.Box("textBoxUnits").Text = "9";
                form.Press("buttonAddStep1");
                // The start unit plus 9 new ones makes 10, which fits.
                Assert.Equal(10, step1.S1ChAddNum);

                // The manual pattern is not bound by the record time.
                form.Get<TabControl>("tabStim").SelectedIndex = 2;
                form.Box("textBoxUnitsM").Text = "20";
                form.Press("buttonAddStepM");
                // The manual step's one unit plus 20 gives 21, well past 1 s of record time, and
                // the dialog count stays at 4.
                Assert.Equal(21, form.Get<PulseParameters>("StepMPP").S1ChAddNum);
                Assert.Equal(4, dialogs.Shown.Count);
            }
        }

        [Fact]
        public void ChannelButtonsSelectTheOutputChannelOfEachStep()
        {
            using (MED16Form form = FormAccess.Open())
            {
                form.Get<CheckBox>("CheckStep1Enable").Checked = true;
                PulseParameters step1 = form.Get<PulseParameters>("Step1PP");
                Control ch5 = form.Box("buttonCh5step1");
                form.Press("buttonCh5step1");
                // Channel buttons are one-based by name and S1Ch is zero-based: channel 5 gives 4,
                // and the chosen button turns red.
                Assert.Equal(4, step1.S1Ch);
                Assert.Equal(Color.Red, ch5.BackColor);

                form.Box("comboStep1F").Text = "S2";
                // With S2 shown, the buttons show S2's channel, so channel 5 loses its red.
                Assert.NotEqual(Color.Red, ch5.BackColor);
                form.Press("buttonCh16step1");
                Assert.Equal(15, step1.S2Ch);
                form.Box("comboStep1F").Text = "S1";
                Assert.Equal(Color.Red, ch5.BackColor);
                Assert.NotEqual(Color.Red, form.Box("buttonCh16step1").BackColor);

                // A second click on the chosen channel leaves the output without one.
                form.Press("buttonCh5step1");
                // -1 means no channel is chosen.
                Assert.Equal(-1, step1.S1Ch);
                Assert.NotEqual(Color.Red, ch5.BackColor);

                form.Get<TabControl>("tabStim").SelectedIndex = 1;
                form.Get<CheckBox>("CheckStep2Enable").Checked = true;
                form.Press("buttonCh2step2");
                form.Get<TabControl>("tabStim").SelectedIndex = 2;
                form.Press("buttonCh9stepMNL");
                Assert.Equal(1, form.Get<PulseParameters>("Step2PP").S1Ch);
                Assert.Equal(8, form.Get<PulseParameters>("StepMPP").S1Ch);
                // Each step keeps its own channel: step 2 on channel 2, the manual step on channel
                // 9, and step 1 left without one.
                Assert.Equal(-1, step1.S1Ch);
            }
        }

        [Fact]
        public void UnitMenusConvertTheAxisLimits()
        {
            using (MED16Form form = FormAccess.Open())
            {
                Control rawMax = form.Box("textBoxRawYMax");
                form.Menu("MenuItemRawUpYUnitmV");
                // Switching from µV to mV divides the limits by 1000: ±50 → ±0.05, shown with five
                // decimals.
                Assert.Equal("0.05000", rawMax.Text);
                Assert.Equal("-0.05000", form.Box("textBoxRawYMin").Text);
                form.Menu("MenuItemRawUpYUnitmV");
                // Choosing the unit already checked leaves the limits as they are.
                Assert.Equal("0.05000", rawMax.Text);
                form.Menu("MenuItemRawUpYUnitμV");
                Assert.Equal("50.00000", rawMax.Text);
                Assert.False(form.Get<ToolStripMenuItem>("MenuItemRawUpYUnitmV").Checked);

                Control xMax = form.Box("textBoxFreqXMax");
                xMax.Text = "90";
                form.Menu("MenuItemFreqXaxisMin");
                // 90 s / 60 = 1.5 min.
                Assert.Equal("1.50000", xMax.Text);
                Assert.Equal("min", form.Get<string>("EpXUnit"));
                form.Menu("MenuItemFreqXaxisSec");
                Assert.Equal("90.00000", xMax.Text);

                // The EP amplitude limits are converted only in EP mode.
                Control yMax = form.Box("textBoxFreqYMax");
                form.Menu("MenuItemFreqYUnitmV");
                // In Spike mode the EP unit changes but the limit text stays 10.
                Assert.Equal("10", yMax.Text);
                Assert.Equal("mV", form.Get<string>("EpYUnit"));
                form.Press("toolStripButtonMode");
                form.Menu("MenuItemFreqYUnitμV");
                // In EP mode, 10 mV × 1000 = 10000 µV.
                Assert.Equal("10000.00000", yMax.Text);
            }
        }

        [Fact]
        public void ColourStepFilterMenusAndResizeApply()
        {
            using (MED16Form form = FormAccess.Open())
            using (Timer timer = new Timer { Interval = 20 })
            {
                // The colour dialog is answered with red.
                ColorDialog dialog = form.Get<ColorDialog>("colorDialogBack");
                // The modal colour dialog blocks the menu's click while its own loop still pumps
                // messages; this timer ticks there, sets red and closes each modal form with OK.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        dialog.Color = Color.Red;
                        open.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                form.Menu("MenuItemRawPrefLine");
                form.Menu("MenuItemFreqPrefGrid");
                // Two dialogs were answered in turn: line colour and grid colour.
                Assert.Equal(Color.Red, form.Get<Color>("LineColor16"));
                Assert.Equal(Color.Red, form.Get<Color>("GridColor16"));
                form.Menu("MenuItemPrefDefault");
                // The defaults reset both colours to the values of LineColor1 and GridColor1.
                Assert.Equal(form.Get<Color>("LineColor1"), form.Get<Color>("LineColor16"));
                Assert.Equal(form.Get<Color>("GridColor1"), form.Get<Color>("GridColor16"));

                form.Menu("MenuItemStepFilter2");
                Assert.Equal(2, form.Get<int>("hyouziStep"));
                Assert.False(form.Get<ToolStripMenuItem>("MenuItemStepFilter1").Checked);
                form.Menu("MenuItemStepFilterAll");
                // hyouziStep holds the filtered step number, and -1 once all steps are chosen
                // again; the items act as one choice.
                Assert.Equal(-1, form.Get<int>("hyouziStep"));
                Assert.False(form.Get<ToolStripMenuItem>("MenuItemStepFilter2").Checked);

                // A larger window gives the charts the room.
                Control raw = form.Box("panelRawDataDodai");
                int width = raw.Width;
                form.Width += 200;
                // Lets the resize and its layout run before the width is read.
                Application.DoEvents();
                // The raw chart panel takes all 200 pixels of the extra width.
                Assert.Equal(width + 200, raw.Width);
            }
        }

        [Fact]
        public void UiTypeMenusSwitchTheLayout()
        {
            using (MED16Form form = FormAccess.Open())
            {
                Control timeline = form.Box("panelTimeLineDodai");
                Control raw = form.Box("panelRawDataDodai");
                form.Menu("TypeMenuItemAB");
                Assert.Equal("A", form.Get<string>("UIType"));
                // Type A puts the raw panel beside the timeline, level with it and to its right.
                Assert.Equal(timeline.Top, raw.Top);
                Assert.True(raw.Left >= timeline.Right);
                form.Menu("TypeMenuItemC");
                Assert.False(form.Get<ToolStripMenuItem>("TypeMenuItemAB").Checked);
                Assert.Equal(timeline.Left, raw.Left);
                // Type C stacks the raw panel directly under the timeline.
                Assert.Equal(timeline.Bottom, raw.Top);
            }
        }
    }
}
