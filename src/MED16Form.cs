/*
 * Lays out the chart area of the form from the current size of panelWindowDodai and then redraws
 * it. drawSizeChange picks one of four layouts from UIType ("A" or anything else) and ReplayMode
 * (nonzero brings panelReplay forward, zero brings panelAcquisitionNew forward). It sizes and
 * places the panels, picture boxes and axis text boxes, replaces the three scale bitmaps with new
 * ones of the new size, and only then calls SizeChangeDraw. SizeChangeDraw chooses a full chart
 * redraw or a frame-only redraw from the DrawInProgress/DrawFlag and StopTyuu flags, and panelRawData1_Paint also
 * reaches it once PaintTatiagari is zero. The remaining handlers enable the time inputs from
 * comboBoxTrace, put a chosen export folder into textBoxExportDire, and wait DelayValue before
 * clearing KyuusiTyuu.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /// <summary>
        /// Recomputes every chart size and position from panelWindowDodai, so it must run after
        /// that panel has its new size. Every branch uses the same fixed offsets: a 250-pixel left
        /// column, a 30-pixel bottom strip and a 25-pixel header, with all chart panels placed at x
        /// = 250 or further right.
        /// </summary>
        private void drawSizeChange()
        {
            // Once Tatiagari is zero, PaintTatiagari is cleared, so every later paint of
            // panelRawData1 goes through SizeChangeDraw instead of the one-time DrawWaku path.
            // Nothing in this file sets PaintTatiagari back to nonzero.
            if (Tatiagari == 0)
            {
                PaintTatiagari = 0;
            }

            // While panelWindowDodai has zero height, the whole method does nothing: no sizes
            // change, no bitmaps are made and SizeChangeDraw is not called.
            if (this.panelWindowDodai.Height != 0)
            {

                // UIType "A" puts two half-width panels side by side in the top row. Any other
                // value stacks a full-width timeline above the raw-data panel. string.Equals is an
                // ordinal, case-sensitive match, so "a" takes the other layout, and a null UIType
                // throws here.
                if (UIType.Equals("A"))
                {
                    // Nonzero ReplayMode has no timeline row in this layout, so every timeline and
                    // stimulus size is zeroed first. HeightPicture, HeightTimeLine and
                    // WidthTimeLine keep those zeros for any later code that reads them.
                    if (ReplayMode != 0)
                    {
                        HeightPicture = 0;
                        HeightTimeLine = 0;
                        WidthTimeLine = 0;
                        panelTimeLineDodai.Height = 0;
                        panelTimeLineDodai.Width = 0;
                        pictureBoxTimeLine.Height = 0;
                        pictureBoxTimeLine.Width = 0;
                        panelStimF1.Height = 0;
                        panelStimF1.Width = 0;
                        panelStimF2.Height = 0;
                        panelStimF2.Width = 0;

                        // The replay chart panel is collapsed to 0×0 but still placed at (0, 19),
                        // the same spot the other branches use.
                        panelreplaychart.Height = 0;
                        panelreplaychart.Width = 0;
                        panelreplaychart.Location = new Point(0, 19);

                        // Worked example used below: a panelWindowDodai of 1450×830 gives y = 800
                        // and x = 1450.
                        var y = this.panelWindowDodai.Height - 30;
                        var x = this.panelWindowDodai.Width;

                        // aijiYRaw takes off the 25-pixel header (800 − 25 = 775), and heigtRaw is
                        // half of it (387.5), one of the two stacked rows.
                        var aijiYRaw = y - 25.0;
                        var heigtRaw = aijiYRaw * 0.5;

                        var heightRawAndFreq = heigtRaw + 25.0;
                        // heightRawAndFreq adds the header back: 387.5 + 25 = 412.5, truncated to
                        // 412 for panelRawDataDodai.
                        panelRawDataDodai.Height = (int)heightRawAndFreq;

                        // yama is the width right of the 250-pixel left column: 1450 − 250 = 1200.
                        // Here the raw-data panel takes all of it.
                        var yama = x - 250.0;
                        var widthAll = (int)yama;
                        panelRawDataDodai.Width = widthAll;
                        // panelRawData1 is 17 pixels shorter than its parent (412.5 − 17 → 395)
                        // and sits at y = 19 inside it.
                        panelRawData1.Height = (int)(heightRawAndFreq - (17));
                        panelRawData1.Width = widthAll;

                        var heightPictureRaw = (int)heigtRaw;
                        this.panelRawDataUpDodai.Height = heightPictureRaw;
                        // Integer division makes each bottom chart half the width. An odd width
                        // loses a pixel, for example 1201 gives 600.
                        var widthPictureRaw = widthAll / 2;
                        this.panelRawDataUpDodai.Width = widthPictureRaw;
                        this.pictureBoxRawData.Height = heightPictureRaw;
                        this.pictureBoxRawData.Width = widthPictureRaw;
                        // The inner plot panel is inset by YohakuTRaw at top and bottom and by
                        // YohakuYRaw at left and right. A margin at least half the picture size
                        // gives zero or negative sizes.
                        this.panelRawDataUp.Height = (int)(heigtRaw - (YohakuTRaw * 2.0));
                        // yohakuYRow holds the picture width as a float, not a margin. It feeds
                        // both the raw and the frequency inner widths.
                        float yohakuYRow = widthPictureRaw;
                        this.panelRawDataUp.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        this.panelFreqDodai.Height = heightPictureRaw;
                        this.panelFreqDodai.Width = widthPictureRaw;
                        this.pictureBoxFreq.Height = heightPictureRaw;
                        this.pictureBoxFreq.Width = widthPictureRaw;
                        this.panelFreq.Height = (int)(heigtRaw - YohakuTRaw * 2.0);
                        this.panelFreq.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        // Each resize replaces all three scale bitmaps with ones matching the new
                        // picture size. The Bitmap constructor throws ArgumentException unless
                        // both sizes are at least 1, so this needs heigtRaw ≥ 1 and
                        // widthPictureRaw ≥ 1 (about 57 pixels of height and 252 of width).
                        scaleCanvasTime = new Bitmap(widthPictureRaw, heightPictureRaw);
                        scaleCanvasFreq = new Bitmap(widthPictureRaw, heightPictureRaw);
                        scaleCanvas = new Bitmap(widthPictureRaw, heightPictureRaw);

                        panelTimeLineDodai.Location = new Point(250, 0);
                        // The stimulus panels are offset by yokoidou and tateidou plus the YohakuY
                        // and YohakuTStim margins, not by the Raw variants that the raw and
                        // frequency plots use.
                        panelStimF1.Location = new Point((int)(yokoidou + YohakuY), (int)(tateidou + YohakuTStim));

                        // The location is read back after its int truncation, so panelStimF2 lines
                        // up on the same whole-pixel origin as panelStimF1.
                        var location = panelStimF1.Location;
                        var y2 = (float)location.Y;

                        // panelStimF2 starts HeightTimeLine below panelStimF1. In this branch
                        // HeightTimeLine was just set to 0, so both panels share one origin.
                        panelStimF2.Location = new Point((int)(yokoidou + YohakuY), (int)(HeightTimeLine + y2));

                        panelRawDataDodai.Location = new Point(250, 0);
                        this.panelRawData1.Location = new Point(0, (19));
                        // locationHeight is where the bottom row starts: 775 × 0.25 × 2 + 25 =
                        // 412.5, truncated to 412, the same value as heightRawAndFreq.
                        var locationHeight = (int)(aijiYRaw * 0.25 * 2 + 25);
                        this.panelRawDataUpDodai.Location = new Point(250, locationHeight);
                        this.panelRawDataUp.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));
                        this.pictureBoxRawData.Location = new Point(0, 0);
                        // The frequency picture sits directly right of the raw picture: 600 + 250
                        // = 850 in the example.
                        this.panelFreqDodai.Location = new Point(widthPictureRaw + 250, locationHeight);
                        this.panelFreq.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));

                        // Y-axis boxes sit 55 pixels left of the plot's left edge. The max box is
                        // 10 pixels above the top margin, and the min box is 10 pixels above the
                        // bottom margin.
                        textBoxRawYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw - 10 + tateidouRaw));
                        // kumaWidth is half of yama before truncation (600.0), which is the width
                        // of one bottom chart.
                        var kumaWidth = yama * 0.5;
                        // The X max box ends 40 pixels left of the plot's right margin and the X
                        // min box starts 25 pixels left of its left margin. Both sit 5 pixels
                        // below the bottom margin.
                        textBoxRawXMax.Location = new Point((int)(kumaWidth - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));

                        // The frequency boxes reuse exactly the raw boxes' offsets, since both
                        // charts have the same size and margins.
                        textBoxFreqYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new Point((int)(kumaWidth - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));

                        // The timeline X boxes use the stimulus margins and the yokoidou and
                        // tateidou offsets, measured against heightRawAndFreq.
                        textBoxTimeLineXMax.Location = new Point((int)((kumaWidth - YohakuY - 50 + 10 + yokoidou)), (int)(heightRawAndFreq - (YohakuTStim) + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new Point((int)((YohakuY - 25 + yokoidou)), (int)(heightRawAndFreq - (YohakuTStim) + 5 + tateidou));

                        var yohakuTstimRow = YohakuTStim;
                        // This reduces to tateidou + YohakuTStim, the top margin of the stimulus
                        // area. For example, tateidou + 412.5 − T − (412.5 − 2T) = tateidou + T.
                        var locate = tateidou + heightRawAndFreq - yohakuTstimRow - (heightRawAndFreq - yohakuTstimRow * 2) * 2 * 0.5;
                        textBoxStimF1Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        // This reduces to tateidou + heightRawAndFreq / 2 − 21, 21 pixels above
                        // the midline (185.25 + tateidou in the example), so the F1 min box sits
                        // just above the line where F2 begins.
                        locate = tateidou + heightRawAndFreq - yohakuTstimRow - (heightRawAndFreq - yohakuTstimRow * 2) * 0.5 - 21;
                        textBoxStimF1Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        // This reduces to tateidou + heightRawAndFreq / 2, the midline (206.25 +
                        // tateidou), which matches where panelStimF2 starts when HeightTimeLine is
                        // half the inner height.
                        locate = tateidou + heightRawAndFreq - yohakuTstimRow - (heightRawAndFreq - yohakuTstimRow * 2) * 0.5;
                        textBoxStimF2Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        // The F2 min box sits 21 pixels above the bottom stimulus margin.
                        textBoxStimF2Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)(heightRawAndFreq - YohakuTStim + tateidou - 21));
                        // panelReplay is put back at the origin of its parent in every branch.
                        panelReplay.Location = new Point(0, 0);
                    }
                    else
                    {
                        // Live layout for "A". The top row is split: the timeline is on the left
                        // at x = 250 and panelRawDataDodai is on the right. The bottom row holds
                        // the raw and frequency pictures.
                        var y = this.panelWindowDodai.Height - 30;
                        var x = this.panelWindowDodai.Width;

                        var aijiYRaw = y - 25.0;
                        var heigtRaw = aijiYRaw * 0.5;
                        var heightRawAndFreq = heigtRaw + 25.0;
                        // The row height is truncated first (412.5 → 412), so HeightPicture
                        // matches the panel heights set from it exactly.
                        var heightPictureInt = (int)heightRawAndFreq;
                        var heightPicture = (float)heightPictureInt;
                        HeightPicture = heightPicture;
                        // HeightTimeLine is half of the inner stimulus height, one half for each
                        // of F1 and F2. For example, with YohakuTStim = 20 it is (412 − 40) × 0.5
                        // = 186.
                        this.HeightTimeLine = (float)((heightPicture - YohakuTStim * 2) * 0.5);
                        var yama = x - 250.0;
                        var kuma = yama * 0.5;
                        // kuma is half of yama (600), so each stimulus panel is a half-width
                        // column minus YohakuY on both sides.
                        this.WidthTimeLine = (float)(kuma - YohakuY * 2);
                        panelTimeLineDodai.Height = (int)heightPicture;
                        // The cast binds before the division: (int)1200.0 / 2 is integer division,
                        // giving 600.
                        var widthAll = (int)yama / 2;
                        panelTimeLineDodai.Width = widthAll;
                        pictureBoxTimeLine.Height = (int)HeightPicture;
                        pictureBoxTimeLine.Width = widthAll;
                        panelStimF1.Height = (int)(HeightTimeLine);
                        panelStimF1.Width = (int)(WidthTimeLine);
                        panelStimF2.Height = (int)(HeightTimeLine);
                        panelStimF2.Width = (int)(WidthTimeLine);

                        // The replay chart panel gets the same height and width as the timeline
                        // column, below a 19-pixel offset.
                        panelreplaychart.Height = heightPictureInt;
                        panelreplaychart.Width = widthAll;
                        panelreplaychart.Location = new Point(0, 19);
                        panelRawDataDodai.Height = (int)heightRawAndFreq;
                        panelRawDataDodai.Width = widthAll;
                        panelRawData1.Height = (int)(heightRawAndFreq - 17);
                        panelRawData1.Width = widthAll;

                        // heigtRawHarf is the same value as heigtRaw in the other branches (387.5
                        // in the example).
                        var heigtRawHarf = aijiYRaw * 0.5;
                        var heightPictureRaw = (int)heigtRawHarf;
                        this.panelRawDataUpDodai.Height = heightPictureRaw;
                        // Here the bottom pictures take the full half-width of widthAll (600), the
                        // same width as the top-row panels above them.
                        var widthPictureRaw = widthAll;
                        this.panelRawDataUpDodai.Width = widthPictureRaw;
                        this.pictureBoxRawData.Height = heightPictureRaw;
                        this.pictureBoxRawData.Width = widthPictureRaw;
                        this.panelRawDataUp.Height = (int)(heigtRawHarf - (YohakuTRaw * 2.0));
                        float yohakuYRow = widthPictureRaw;
                        this.panelRawDataUp.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        this.panelFreqDodai.Height = heightPictureRaw;
                        this.panelFreqDodai.Width = widthPictureRaw;
                        this.pictureBoxFreq.Height = heightPictureRaw;
                        this.pictureBoxFreq.Width = widthPictureRaw;
                        this.panelFreq.Height = (int)(heigtRawHarf - YohakuTRaw * 2.0);
                        this.panelFreq.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        // The three bitmaps are recreated at the bottom-picture size, under the
                        // same positive-size rule as the Bitmap calls in the replay branch.
                        scaleCanvasTime = new Bitmap(widthPictureRaw, heightPictureRaw);
                        scaleCanvasFreq = new Bitmap(widthPictureRaw, heightPictureRaw);
                        scaleCanvas = new Bitmap(widthPictureRaw, heightPictureRaw);
                        panelTimeLineDodai.Location = new Point(250, 0);
                        panelStimF1.Location = new Point((int)(yokoidou + YohakuY), (int)(tateidou + YohakuTStim));

                        var location = panelStimF1.Location;
                        var y2 = (float)location.Y;

                        panelStimF2.Location = new Point((int)(yokoidou + YohakuY), (int)(HeightTimeLine + y2));

                        // locationWid puts the right-hand column just past the timeline column:
                        // 600 + 250 = 850. It is used for panelRawDataDodai and panelFreqDodai.
                        var locationWid = widthPictureRaw + 250;
                        panelRawDataDodai.Location = new Point(locationWid, 0);
                        this.panelRawData1.Location = new Point(0, (19));
                        // The bottom row starts at 412 again, directly under the 412-pixel top
                        // row.
                        var locationHeight = (int)(aijiYRaw * 0.25 * 2 + 25);
                        this.panelRawDataUpDodai.Location = new Point(250, locationHeight);
                        this.panelRawDataUp.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));
                        this.pictureBoxRawData.Location = new Point(0, 0);
                        this.panelFreqDodai.Location = new Point(locationWid, locationHeight);
                        this.panelFreq.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));

                        textBoxRawYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw - 10 + tateidouRaw));
                        // kuma (600.0 in the example) takes the place of kumaWidth in the X max
                        // position, with the same right-edge offset of 40 pixels.
                        textBoxRawXMax.Location = new Point((int)(kuma - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));

                        textBoxFreqYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new Point((int)(kuma - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));

                        // The timeline X boxes are measured against the half-width column, so XMax
                        // sits near the right edge of the left timeline.
                        textBoxTimeLineXMax.Location = new Point((int)(kuma - YohakuY - 50 + 10 + yokoidou), (int)(heightRawAndFreq - (YohakuTStim) + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new Point((int)(YohakuY - 25 + yokoidou), (int)(heightRawAndFreq - (YohakuTStim) + 5 + tateidou));

                        // The same four stimulus label positions as in the replay branch, derived
                        // from heightRawAndFreq.
                        var yohakuTstimRow = YohakuTStim;
                        var locate = tateidou + heightRawAndFreq - yohakuTstimRow - (heightRawAndFreq - yohakuTstimRow * 2) * 2 * 0.5;
                        textBoxStimF1Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        locate = tateidou + heightRawAndFreq - yohakuTstimRow - (heightRawAndFreq - yohakuTstimRow * 2) * 0.5 - 21;
                        textBoxStimF1Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        locate = tateidou + heightRawAndFreq - yohakuTstimRow - (heightRawAndFreq - yohakuTstimRow * 2) * 0.5;
                        textBoxStimF2Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        textBoxStimF2Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)(heightRawAndFreq - YohakuTStim + tateidou - 21));
                        panelReplay.Location = new Point(0, 0);
                    }
                }
                else
                {
                    // Replay layout for non-"A" UI: as in the "A" replay case, the timeline is
                    // collapsed and the raw data spans the full width. The time bitmap and the
                    // timeline boxes, however, use a quarter-height row.
                    if (ReplayMode != 0)
                    {
                        HeightPicture = 0;
                        HeightTimeLine = 0;
                        WidthTimeLine = 0;
                        panelTimeLineDodai.Height = 0;
                        panelTimeLineDodai.Width = 0;
                        pictureBoxTimeLine.Height = 0;
                        pictureBoxTimeLine.Width = 0;
                        panelStimF1.Height = 0;
                        panelStimF1.Width = 0;
                        panelStimF2.Height = 0;
                        panelStimF2.Width = 0;

                        panelreplaychart.Height = 0;
                        panelreplaychart.Width = 0;
                        panelreplaychart.Location = new Point(0, 19);

                        var y = this.panelWindowDodai.Height - 30;
                        var x = this.panelWindowDodai.Width;

                        var aijiYRaw = y - 25.0;
                        var heigtRaw = aijiYRaw * 0.5;
                        var heightRawAndFreq = heigtRaw + 25.0;
                        panelRawDataDodai.Height = (int)heightRawAndFreq;
                        var yama = x - 250.0;

                        var widthAll = (int)yama;
                        panelRawDataDodai.Width = widthAll;
                        panelRawData1.Height = (int)(heightRawAndFreq - (17));
                        panelRawData1.Width = widthAll;

                        var heightPictureRaw = (int)heigtRaw;
                        this.panelRawDataUpDodai.Height = heightPictureRaw;
                        var widthPictureRaw = widthAll / 2;
                        this.panelRawDataUpDodai.Width = widthPictureRaw;
                        this.pictureBoxRawData.Height = heightPictureRaw;
                        this.pictureBoxRawData.Width = widthPictureRaw;
                        this.panelRawDataUp.Height = (int)(heigtRaw - (YohakuTRaw * 2.0));
                        float yohakuYRow = widthPictureRaw;
                        this.panelRawDataUp.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        this.panelFreqDodai.Height = heightPictureRaw;
                        this.panelFreqDodai.Width = widthPictureRaw;
                        this.pictureBoxFreq.Height = heightPictureRaw;
                        this.pictureBoxFreq.Width = widthPictureRaw;
                        this.panelFreq.Height = (int)(heigtRaw - YohakuTRaw * 2.0);
                        this.panelFreq.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        // lengthLong is a quarter of the usable height: 775 × 0.25 = 193.75 in the
                        // example.
                        var lengthLong = aijiYRaw * 0.25;
                        // Unlike the other canvases, scaleCanvasTime is full width and quarter
                        // height: 1200 × 193 in the example. It needs lengthLong ≥ 1 or the
                        // constructor throws.
                        scaleCanvasTime = new Bitmap(widthAll, (int)lengthLong);
                        scaleCanvasFreq = new Bitmap(widthPictureRaw, heightPictureRaw);
                        scaleCanvas = new Bitmap(widthPictureRaw, heightPictureRaw);

                        panelTimeLineDodai.Location = new Point(250, 0);
                        panelStimF1.Location = new Point((int)(yokoidou + YohakuY), (int)(tateidou + YohakuTStim));

                        var location = panelStimF1.Location;
                        var y2 = (float)location.Y;

                        panelStimF2.Location = new Point((int)(yokoidou + YohakuY), (int)(HeightTimeLine + y2));

                        panelRawDataDodai.Location = new Point(250, 0);
                        this.panelRawData1.Location = new Point(0, (19));

                        // lengthLong × 2 + 25 = 412.5 → 412, the same start row as in the other
                        // branches.
                        var locationHeight = (int)(lengthLong * 2 + 25);
                        this.panelRawDataUpDodai.Location = new Point(250, locationHeight);
                        this.panelRawDataUp.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));
                        this.pictureBoxRawData.Location = new Point(0, 0);
                        this.panelFreqDodai.Location = new Point(widthPictureRaw + 250, locationHeight);
                        this.panelFreq.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));

                        textBoxRawYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw - 10 + tateidouRaw));
                        var kumaWidth = yama * 0.5;
                        textBoxRawXMax.Location = new Point((int)(kumaWidth - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));

                        textBoxFreqYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new Point((int)(kumaWidth - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRaw - YohakuTRaw + 5 + tateidouRaw));

                        // The timeline X max box uses the full width yama rather than half of it,
                        // matching the full-width time canvas.
                        textBoxTimeLineXMax.Location = new Point((int)(yama - YohakuY - 50 + 10 + yokoidou), (int)(lengthLong - (YohakuTStim) + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new Point((int)(YohakuY - 25 + yokoidou), (int)(lengthLong - (YohakuTStim) + 5 + tateidou));

                        var yohakuTstimRow = YohakuTStim;
                        // These are the same reductions as in the other branches but with
                        // lengthLong: max at tateidou + YohakuTStim, and the others at or 21
                        // pixels above lengthLong / 2 (96.875 in the example).
                        var locate = tateidou + lengthLong - yohakuTstimRow - (lengthLong - yohakuTstimRow * 2) * 2 * 0.5;
                        textBoxStimF1Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        locate = tateidou + lengthLong - yohakuTstimRow - (lengthLong - yohakuTstimRow * 2) * 0.5 - 21;
                        textBoxStimF1Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        locate = tateidou + lengthLong - yohakuTstimRow - (lengthLong - yohakuTstimRow * 2) * 0.5;
                        textBoxStimF2Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        textBoxStimF2Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)(lengthLong - YohakuTStim + tateidou - 21));
                        panelReplay.Location = new Point(0, 0);
                    }
                    else
                    {
                        // Live layout for non-"A" UI, in three stacked rows: a full-width timeline
                        // (0 to 193), panelRawDataDodai below it, and the raw and frequency
                        // pictures from y = 412.
                        var y = this.panelWindowDodai.Height - 30;
                        var x = this.panelWindowDodai.Width;

                        var aijiYRaw = y - 25.0;
                        // length = 775 × 0.25 = 193.75. HeightPicture keeps it unrounded as a
                        // float.
                        var length = aijiYRaw * 0.25;
                        var lengthLong = (float)length;
                        HeightPicture = lengthLong;
                        // HeightTimeLine comes from the unrounded length, for example (193.75 −
                        // 40) × 0.5 = 76.875 with YohakuTStim = 20, while the "A" branch starts
                        // from a truncated height.
                        this.HeightTimeLine = (float)((length - YohakuTStim * 2) * 0.5);

                        var yama = x - 250.0;
                        // Each stimulus panel spans the full width here: 1200 − 2 × YohakuY.
                        this.WidthTimeLine = (float)(yama - YohakuY * 2);

                        var widthAll = (int)yama;
                        panelTimeLineDodai.Height = (int)lengthLong;
                        panelTimeLineDodai.Width = widthAll;
                        pictureBoxTimeLine.Height = (int)HeightPicture;
                        pictureBoxTimeLine.Width = widthAll;
                        panelStimF1.Height = (int)(HeightTimeLine);
                        panelStimF1.Width = (int)(WidthTimeLine);
                        panelStimF2.Height = (int)(HeightTimeLine);
                        panelStimF2.Width = (int)(WidthTimeLine);

                        // The replay chart is 19 pixels shorter than the timeline row ((int)174.75
                        // = 174) because it is placed 19 pixels down.
                        panelreplaychart.Height = (int)(length - 19);
                        panelreplaychart.Width = widthAll;
                        panelreplaychart.Location = new Point(0, 19);

                        // panelRawDataDodai is length + 27 high ((int)220.75 = 220). panelRawData1
                        // inside it is length + 8 high (201).
                        panelRawDataDodai.Height = (int)(length + 25 + 2);
                        panelRawDataDodai.Width = widthAll;
                        panelRawData1.Height = (int)(length + 25 - (17));
                        panelRawData1.Width = widthAll;

                        var heigtRawHarf = aijiYRaw * 0.5;
                        var heightPictureRaw = (int)heigtRawHarf;
                        this.panelRawDataUpDodai.Height = heightPictureRaw;
                        var widthPictureRaw = widthAll / 2;
                        this.panelRawDataUpDodai.Width = widthPictureRaw;
                        this.pictureBoxRawData.Height = heightPictureRaw;
                        this.pictureBoxRawData.Width = widthPictureRaw;
                        this.panelRawDataUp.Height = (int)(heigtRawHarf - (YohakuTRaw * 2.0));

                        float yohakuYRow = widthPictureRaw;
                        this.panelRawDataUp.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        this.panelFreqDodai.Height = heightPictureRaw;
                        this.panelFreqDodai.Width = widthPictureRaw;
                        this.pictureBoxFreq.Height = heightPictureRaw;
                        this.pictureBoxFreq.Width = widthPictureRaw;
                        this.panelFreq.Height = (int)(heigtRawHarf - YohakuTRaw * 2.0);
                        this.panelFreq.Width = (int)(yohakuYRow - YohakuYRaw * 2.0);

                        // heightInt (193) sizes the time canvas and is also the y position of
                        // panelRawDataDodai, directly under the timeline row.
                        var heightInt = (int)length;
                        scaleCanvasTime = new Bitmap(widthAll, heightInt);
                        scaleCanvasFreq = new Bitmap(widthPictureRaw, heightPictureRaw);
                        scaleCanvas = new Bitmap(widthPictureRaw, heightPictureRaw);
                        panelTimeLineDodai.Location = new Point(250, 0);
                        panelStimF1.Location = new Point((int)(yokoidou + YohakuY), (int)(tateidou + YohakuTStim));

                        var location = panelStimF1.Location;
                        var y2 = (float)location.Y;

                        panelStimF2.Location = new Point((int)(yokoidou + YohakuY), (int)(HeightTimeLine + y2));

                        panelRawDataDodai.Location = new Point(250, heightInt);
                        this.panelRawData1.Location = new Point(0, (19));

                        // The bottom row again starts at (int)(193.75 × 2 + 25) = 412.
                        var locationHeight = (int)(length * 2 + 25);
                        this.panelRawDataUpDodai.Location = new Point(250, locationHeight);
                        this.panelRawDataUp.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));
                        this.pictureBoxRawData.Location = new Point(0, 0);
                        this.panelFreqDodai.Location = new Point(widthPictureRaw + 250, locationHeight);
                        this.panelFreq.Location = new Point((int)(YohakuYRaw + yokoidouRaw), (int)(YohakuTRaw + tateidouRaw));

                        textBoxRawYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw - 10 + tateidouRaw));
                        // kuma is computed here only for the raw and frequency X max boxes
                        // (600.0), while the timeline boxes below use the full yama.
                        var kuma = yama * 0.5;
                        textBoxRawXMax.Location = new Point((int)(kuma - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));

                        textBoxFreqYMax.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new Point((int)(YohakuYRaw - 50 - 5 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new Point((int)(kuma - YohakuYRaw - 50 + 10 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new Point((int)(YohakuYRaw - 25 + yokoidouRaw), (int)(heigtRawHarf - YohakuTRaw + 5 + tateidouRaw));

                        textBoxTimeLineXMax.Location = new Point((int)(yama - YohakuY - 50 + 10 + yokoidou), (int)(length - (YohakuTStim) + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new Point((int)(YohakuY - 25 + yokoidou), (int)(length - (YohakuTStim) + 5 + tateidou));

                        var yohakuTstimRow = YohakuTStim;
                        var locate = tateidou + length - yohakuTstimRow - (length - yohakuTstimRow * 2) * 2 * 0.5;
                        textBoxStimF1Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        locate = tateidou + length - yohakuTstimRow - (length - yohakuTstimRow * 2) * 0.5 - 21;
                        textBoxStimF1Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        yohakuTstimRow = YohakuTStim;
                        locate = tateidou + length - yohakuTstimRow - (length - yohakuTstimRow * 2) * 0.5;
                        textBoxStimF2Ymax.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)locate);
                        textBoxStimF2Ymin.Location = new Point((int)(YohakuY - 50 - 5 + yokoidou), (int)(length - YohakuTStim + tateidou - 21));

                        panelReplay.Location = new Point(0, 0);
                    }
                }

                // The redraw runs only after every size, position and bitmap above is set, so the
                // drawing uses the new canvases.
                SizeChangeDraw();

            }
        }

        /// <summary>
        /// Redraws after a resize or paint. A running draw (DrawInProgress/DrawFlag nonzero) gets a full chart
        /// redraw with sizechange set to 1. A stopped one (StopTyuu nonzero) gets only the frames
        /// redrawn. With both flags zero, nothing is drawn except the stimulus charts.
        /// </summary>
        private void SizeChangeDraw()
        {
            // ReplayMode picks the state object: reader for replay, acquisition for live. The same
            // flag also chose the layout in drawSizeChange.
            if (ReplayMode != 0)
            {
                if (reader.DrawInProgress != 0)
                {
                    // sizechange is set before DrawChartLoad runs and is not cleared here.
                    sizechange = 1;
                    DrawChartLoad();
                }
                else if (StopTyuu != 0)
                {
                    // Only the frame routines run when stopped, in this order: DrawWaku,
                    // DrawSelectChWaku, DrawSelectFreqChWaku.
                    DrawWaku();
                    DrawSelectChWaku();
                    DrawSelectFreqChWaku();
                }

                // panelReplay is brought to the front even when nothing was redrawn.
                panelReplay.BringToFront();
            }
            else
            {
                // The live path mirrors the replay path, but uses acquisition's flag and
                // DrawChart.
                if (acquisition.DrawFlag != 0)
                {
                    sizechange = 1;
                    DrawChart();
                }
                else if (StopTyuu != 0)
                {
                    DrawWaku();
                    DrawSelectChWaku();
                    DrawSelectFreqChWaku();
                }


                // panelAcquisitionNew is brought forward in live mode, as panelReplay is in
                // replay.
                panelAcquisitionNew.BringToFront();
            }
            // Both stimulus charts are redrawn on every call, whatever the flags. getNowStep is
            // evaluated separately for each of the two calls.
            this.drawStimF1(getNowStep());
            this.drawStimF2(getNowStep());
        }

        /// <summary>
        /// The response to a paint depends on PaintTatiagari. While it is nonzero, only the first
        /// paint with Paint16ChFirst set draws the frames and then clears that flag, so later
        /// paints draw nothing. Once PaintTatiagari is zero, every paint does a full
        /// SizeChangeDraw.
        /// </summary>
        private void panelRawData1_Paint(object sender, PaintEventArgs e)
        {
            if (PaintTatiagari != 0)
            {
                if (Paint16ChFirst != 0)
                {
                    DrawWaku();
                    // Paint16ChFirst is cleared after the frame is drawn, so repeated paints do
                    // not redraw it.
                    Paint16ChFirst = 0;
                }
            }
            else
            {
                SizeChangeDraw();
            }
        }

        /// <summary>
        /// Only an exact trace value of "1" disables the hours, minutes and seconds inputs. Any
        /// other text, such as "10" or an empty box, enables all three.
        /// </summary>
        private void setTraceDisable()
        {
            var value = "1";
            if (this.comboBoxTrace.Text.ToString().Equals(value))
            {
                this.comboBoxInHours.Enabled = false;
                this.comboBoxInMin.Enabled = false;
                this.comboBoxInSec.Enabled = false;
            }
            else
            {
                this.comboBoxInHours.Enabled = true;
                this.comboBoxInMin.Enabled = true;
                this.comboBoxInSec.Enabled = true;
            }
            // GC.KeepAlive(this) only keeps the form reachable up to this point. It does not
            // change the controls' state.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs on every text change, including partly typed text, so the three inputs follow what
        /// comboBoxTrace shows at each keystroke.
        /// </summary>
        private void comboBoxTrace_TextChanged(object sender, EventArgs e)
        {
            setTraceDisable();
        }

        /// <summary>
        /// Only sets textBoxExportDire from the chosen folder. Nothing here reads the folder or
        /// writes to it.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // Cancelling or closing the dialog leaves textBoxExportDire with its previous text.
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // FolderBrowserDialog でユーザーが選択したディレクトリ名を取得
                string result = fbd.SelectedPath;
                textBoxExportDire.Text = result;
            }
            fbd.Dispose();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Blocks the calling thread for DelayValue, then clears KyuusiTyuu. Called on the UI
        /// thread, the form does not respond during the wait.
        /// </summary>
        private void DelaySleep()
        {
            Thread.Sleep(DelayValue);
            // KyuusiTyuu is cleared only after the full wait, so code that checks it sees its
            // earlier value until the delay ends.
            KyuusiTyuu = 0;
        }
    }
}
