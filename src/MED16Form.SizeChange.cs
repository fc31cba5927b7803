/*
 * Lays out and redraws the form's graph panels whenever the window size changes. drawSizeChange
 * takes the size of panelWindowDodai and picks one of four layouts: UIType "A" or any other value,
 * crossed with ReplayMode zero or non-zero. For each layout it sets the size and position of the
 * time-line, raw-data and frequency panels and their axis text boxes, and creates new scale
 * bitmaps to match. It then calls SizeChangeDraw, which either redraws the whole chart or redraws
 * only the frames, brings the replay or acquisition panel to the front, and redraws both stimulus
 * strips. The Paint handler of panelRawData1 also goes through SizeChangeDraw, except while
 * PaintTatiagari is set. The rest of the file holds small handlers: one enables or disables the
 * trace time inputs, one picks an export folder, and one runs a blocking delay.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Threading;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        /*
         * Size Change Draws
         *  */
        #region 
        /*サイズ変更時の操作をまとめた
         * 
         * タイトルバーのドラックでのサイズ変更時
         * タイトルバーのダブルクリックでのサイズ変更時
         * ↑２つの操作はFormにのみ反応するため、子パネルのサイズ変更は出来ない、したがって特別な処理をここに記述
         * */

        private void drawSizeChange()
        {
            // When Tatiagari is zero, PaintTatiagari is cleared too, so later Paint events on
            // panelRawData1 take the SizeChangeDraw path instead of the one-time DrawWaku path.
            if (Tatiagari == 0)
            {
                PaintTatiagari = 0;
            }
            // Layout and redraw run only when the base panel has a nonzero height; at zero, the 25
            // subtracted below would leave every derived height negative.
            if (panelWindowDodai.Height != 0)
            {
                // UIType must not be null here, because Equals is called on it; any value other
                // than "A" takes the layout in the else branch.
                if (UIType.Equals("A"))
                {
                    if (ReplayMode == 0)
                    {
                        // Example: a base panel 625 high gives height 600, heightOfc 300 and
                        // heightAll 325, so the top row is 325 high and the lower graphs are 300
                        // high.
                        double height = panelWindowDodai.Height - 25;

                        double heightOfc = height * 0.5;
                        double heightAll = heightOfc + 25;

                        int TimeLine_Dodai_height = (int)(heightAll);
                        float TimeLine_Dodai_height_f = (float)TimeLine_Dodai_height;
                        HeightPicture = TimeLine_Dodai_height_f;

                        // Both stimulus strips share the picture height minus a YohakuTStim margin
                        // above and below, split in half; with YohakuTStim 20 that is (325 - 40) *
                        // 0.5 = 142.5.
                        HeightTimeLine = (float)((TimeLine_Dodai_height_f - YohakuTStim * 2) * 0.5);

                        // After 250 pixels are reserved on the left, the rest is split into two
                        // columns; a width of 1250 gives width 1000, widthHalf 500, and strips 500
                        // - 2 * MarginLeft wide.
                        double width = panelWindowDodai.Width - 250;
                        double widthHalf = width * 0.5;

                        WidthTimeLine = (float)(widthHalf - MarginLeft * 2);

                        //グラフのどだいパネル
                        panelTimeLineDodai.Height = TimeLine_Dodai_height;
                        //横幅取得
                        int TimeLine_Dodai_width = (int)width / 2;
                        //横幅設定
                        panelTimeLineDodai.Width = TimeLine_Dodai_width;

                        //倍率決めるパネルの上(十字キー上下の表示されてる部分)
                        pictureBoxTimeLine.Height = (int)((double)HeightPicture);
                        pictureBoxTimeLine.Width = TimeLine_Dodai_width;

                        //倍率決めるパネルの下(時間軸・刺激数より前と後ろの刺激数・ブレーキの力)
                        panelStimF1.Height = (int)((double)HeightTimeLine);
                        panelStimF1.Width = (int)(double)WidthTimeLine;
                        panelStimF2.Height = (int)((double)HeightTimeLine);
                        panelStimF2.Width = (int)(double)WidthTimeLine;

                        //下部パネル
                        panelreplaychart.Height = TimeLine_Dodai_height;
                        panelreplaychart.Width = TimeLine_Dodai_width;
                        // panelreplaychart starts 19 pixels down inside its parent, the same 17 +
                        // 2 offset that panelRawData1 uses.
                        panelreplaychart.Location = new System.Drawing.Point(0, 17 + 2);

                        //波形データのパネル
                        panelRawDataDodai.Height = TimeLine_Dodai_height;
                        panelRawDataDodai.Width = TimeLine_Dodai_width;
                        // Height is heightAll minus 17, so 325 gives 308 when it sits at y 19.
                        panelRawData1.Height = (int)(heightAll - 17);
                        panelRawData1.Width = TimeLine_Dodai_width;

                        //上側
                        int RawData_DodaiUp_height = (int)(heightOfc);
                        panelRawDataUpDodai.Height = RawData_DodaiUp_height;

                        int RawData_DodaiUp_width = TimeLine_Dodai_width;
                        panelRawDataUpDodai.Width = RawData_DodaiUp_width;

                        pictureBoxRawData.Height = RawData_DodaiUp_height;
                        pictureBoxRawData.Width = RawData_DodaiUp_width;

                        // The inner plot panel is inset by YohakuTRaw at the top and bottom and by
                        // MarginYRaw at the left and right inside its 300-by-500 base.
                        panelRawDataUp.Height = (int)(heightOfc - YohakuTRaw * 2);
                        panelRawDataUp.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        //下側
                        panelFreqDodai.Height = RawData_DodaiUp_height;
                        panelFreqDodai.Width = RawData_DodaiUp_width;
                        pictureBoxFreq.Height = RawData_DodaiUp_height;
                        pictureBoxFreq.Width = RawData_DodaiUp_width;
                        panelFreq.Height = (int)(heightOfc - YohakuTRaw * 2);
                        panelFreq.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        //なんかピクチャーボックス
                        scaleCanvasTime = new Bitmap(TimeLine_Dodai_width, TimeLine_Dodai_height);
                        scaleCanvasFreq = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);
                        scaleCanvas = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);

                        //パネル位置
                        //XY刺激グラフ
                        panelTimeLineDodai.Location = new System.Drawing.Point(250, 0);
                        // panelStimF1 must be placed before panelStimF2, because the next line
                        // reads its Y and stacks F2 exactly HeightTimeLine below it; ScrollX and
                        // tateidou shift both strips together.
                        panelStimF1.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)tateidou + YohakuTStim));
                        panelStimF2.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)HeightTimeLine + panelStimF1.Location.Y));

                        //波形データ
                        panelRawDataDodai.Location = new System.Drawing.Point(TimeLine_Dodai_width + 250, 0);
                        panelRawData1.Location = new System.Drawing.Point(0, 17 + 2);
                        // height * 0.25 * 2 + 25 equals heightOfc + 25, so the lower row starts at
                        // y 325, directly under the 325-high top row.
                        int x1 = (int)(height * 0.25 * 2 + 25);
                        panelRawDataUpDodai.Location = new System.Drawing.Point(250, x1);
                        // yokoidouRaw and tateidouRaw are added both here and to every raw or FFT
                        // label below, so the axis labels move together with the plot panel.
                        panelRawDataUp.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));
                        pictureBoxRawData.Location = new System.Drawing.Point(0, 0);

                        //FFTデータ
                        panelFreqDodai.Location = new System.Drawing.Point(TimeLine_Dodai_width + 250, x1);
                        panelFreq.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));

                        //GraphRawData
                        textBoxRawYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw - 10 + tateidouRaw));
                        // The X max label is placed from the half width: 500 - MarginYRaw - 40;
                        // both X labels sit 5 pixels below the plot bottom.
                        textBoxRawXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));

                        //GraphFFT
                        textBoxFreqYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));

                        //GraphTimeLine
                        textBoxTimeLineXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginLeft - 50 + 10 + ScrollX), (int)((float)heightAll - YohakuTStim + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new System.Drawing.Point((int)(MarginLeft - 25 + ScrollX), (int)((float)heightAll - YohakuTStim + 5 + tateidou));
                        // Worked with heightAll 325, YohakuTStim 20 and tateidou 0: F1 max is at
                        // 305 - 285 = 20 (top of F1), F1 min at 305 - 142.5 - 21 = 141, F2 max at
                        // 162.5, which truncates to 162 (top of F2), and F2 min at 284.
                        textBoxStimF1Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (heightAll - YohakuTStim) - (heightAll - YohakuTStim * 2) * 2 * 0.5));
                        textBoxStimF1Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (heightAll - YohakuTStim) - (heightAll - YohakuTStim * 2) * 0.5 - 21));
                        textBoxStimF2Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (heightAll - YohakuTStim) - (heightAll - YohakuTStim * 2) * 0.5));
                        textBoxStimF2Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(heightAll - YohakuTStim + tateidou - 21));

                        panelReplay.Location = new System.Drawing.Point(0, 0);
                    }
                    else
                    {
                        // In replay mode the time-line group collapses to zero size and zero
                        // stored dimensions, and the raw-data strip takes the full width instead.
                        HeightPicture = 0.0f;
                        HeightTimeLine = 0.0f;
                        WidthTimeLine = 0.0f;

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
                        panelreplaychart.Location = new System.Drawing.Point(0, 17 + 2);

                        double height = panelWindowDodai.Height - 25;

                        double heightOfc = height * 0.5;
                        double heightAll = heightOfc + 25;

                        //波形データのパネル
                        panelRawDataDodai.Height = (int)heightAll;

                        double width = panelWindowDodai.Width - 250;
                        int TimeLine_Dodai_width = (int)width;
                        double widthHalf = width * 0.5;

                        panelRawDataDodai.Width = TimeLine_Dodai_width;
                        panelRawData1.Height = (int)(heightAll - 17);
                        panelRawData1.Width = TimeLine_Dodai_width;

                        //上側
                        int RawData_DodaiUp_height = (int)(heightOfc);
                        panelRawDataUpDodai.Height = RawData_DodaiUp_height;

                        // The lower graphs are each half of the full width, so 500 in the example.
                        int RawData_DodaiUp_width = (int)widthHalf;
                        panelRawDataUpDodai.Width = RawData_DodaiUp_width;

                        pictureBoxRawData.Height = RawData_DodaiUp_height;
                        pictureBoxRawData.Width = RawData_DodaiUp_width;

                        panelRawDataUp.Height = (int)(heightOfc - YohakuTRaw * 2);
                        panelRawDataUp.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        //下側
                        panelFreqDodai.Height = RawData_DodaiUp_height;
                        panelFreqDodai.Width = RawData_DodaiUp_width;
                        pictureBoxFreq.Height = RawData_DodaiUp_height;
                        pictureBoxFreq.Width = RawData_DodaiUp_width;
                        panelFreq.Height = (int)(heightOfc - YohakuTRaw * 2);
                        panelFreq.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        // height2 * 2 + 25 gives the same lower-row start as heightOfc + 25, which
                        // is 325 for a 625-high panel.
                        double height2 = height * 0.25;

                        //なんかピクチャーボックス
                        scaleCanvasTime = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);
                        scaleCanvasFreq = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);
                        scaleCanvas = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);

                        //パネル位置

                        //XY刺激グラフ
                        panelTimeLineDodai.Location = new System.Drawing.Point(250, 0);
                        // HeightTimeLine is now zero, so the next line puts panelStimF2 at the
                        // same Y as panelStimF1.
                        panelStimF1.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)tateidou + YohakuTStim));
                        panelStimF2.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)HeightTimeLine + panelStimF1.Location.Y));

                        //波形データ
                        panelRawDataDodai.Location = new System.Drawing.Point(250, 0);

                        panelRawData1.Location = new System.Drawing.Point(0, 17 + 2);
                        int x1 = (int)(height2 * 2 + 25);

                        panelRawDataUpDodai.Location = new System.Drawing.Point(250, x1);
                        panelRawDataUp.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));
                        pictureBoxRawData.Location = new System.Drawing.Point(0, 0);

                        // The frequency graph sits at RawData_DodaiUp_width + 250, so 750 in the
                        // example, to the right of the lower raw graph.
                        panelFreqDodai.Location = new System.Drawing.Point(RawData_DodaiUp_width + 250, x1);
                        panelFreq.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));

                        //GraphRawData
                        textBoxRawYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));

                        //GraphFFT
                        textBoxFreqYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));

                        //GraphTimeLine
                        textBoxTimeLineXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginLeft - 50 + 10 + ScrollX), (int)((float)heightAll - YohakuTStim + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new System.Drawing.Point((int)(MarginLeft - 25 + ScrollX), (int)((float)heightAll - YohakuTStim + 5 + tateidou));
                        textBoxStimF1Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (heightAll - YohakuTStim) - (heightAll - YohakuTStim * 2) * 2 * 0.5));
                        textBoxStimF1Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (heightAll - YohakuTStim) - (heightAll - YohakuTStim * 2) * 0.5 - 21));
                        textBoxStimF2Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (heightAll - YohakuTStim) - (heightAll - YohakuTStim * 2) * 0.5));
                        textBoxStimF2Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(heightAll - YohakuTStim + tateidou - 21));

                        panelReplay.Location = new System.Drawing.Point(0, 0);
                    }
                }
                else
                {
                    // Outside layout "A", the time line is a full-width strip on top, the raw-data
                    // strip sits below it, and the two half-width graphs sit at the bottom.
                    if (ReplayMode == 0)
                    {
                        //サイズ変更
                        //県の描画に関する変数
                        //ファイル名のパネル除く
                        double height2 = panelWindowDodai.Height - 25;
                        double height = height2 * 0.25;

                        HeightPicture = (float)height;

                        // With YohakuTStim 20, each stimulus strip is (150 - 40) * 0.5 = 55 high.
                        HeightTimeLine = (float)((height - YohakuTStim * 2) * 0.5);

                        double width = panelWindowDodai.Width - 250;
                        // The time-line strips span the full width less MarginLeft on both sides,
                        // so 1000 - 2 * MarginLeft in the example.
                        WidthTimeLine = (float)(width - MarginLeft * 2);

                        //グラフのどだいパネル
                        panelTimeLineDodai.Height = (int)((double)HeightPicture);
                        //横幅取得
                        int TimeLine_Dodai_width = (int)width;
                        //横幅設定
                        panelTimeLineDodai.Width = TimeLine_Dodai_width;

                        //倍率決めるパネルの上(十字キー上下の表示されてる部分)
                        pictureBoxTimeLine.Height = (int)((double)HeightPicture);
                        pictureBoxTimeLine.Width = TimeLine_Dodai_width;

                        //倍率決めるパネルの下(時間軸・刺激数より前と後ろの刺激数・ブレーキの力)
                        panelStimF1.Height = (int)((double)HeightTimeLine);
                        panelStimF1.Width = (int)(double)WidthTimeLine;
                        panelStimF2.Height = (int)((double)HeightTimeLine);
                        panelStimF2.Width = (int)(double)WidthTimeLine;

                        // The replay chart is the strip height minus its 19-pixel top offset, so
                        // 131 here.
                        panelreplaychart.Height = (int)(height - 19);
                        panelreplaychart.Width = TimeLine_Dodai_width;
                        panelreplaychart.Location = new System.Drawing.Point(0, 17 + 2);

                        //波形データのパネル
                        panelRawDataDodai.Height = (int)(height + 25 + 2);
                        panelRawDataDodai.Width = TimeLine_Dodai_width;

                        panelRawData1.Height = (int)(height + 25 - 17);
                        panelRawData1.Width = TimeLine_Dodai_width;

                        //上側
                        int RawData_DodaiUp_height = (int)(height2 * 0.5);
                        panelRawDataUpDodai.Height = RawData_DodaiUp_height;

                        int RawData_DodaiUp_width = TimeLine_Dodai_width / 2;
                        panelRawDataUpDodai.Width = RawData_DodaiUp_width;

                        pictureBoxRawData.Height = RawData_DodaiUp_height;
                        pictureBoxRawData.Width = RawData_DodaiUp_width;

                        panelRawDataUp.Height = (int)(height2 * 0.5 - YohakuTRaw * 2);
                        panelRawDataUp.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        //下側
                        panelFreqDodai.Height = RawData_DodaiUp_height;
                        panelFreqDodai.Width = RawData_DodaiUp_width;
                        pictureBoxFreq.Height = RawData_DodaiUp_height;
                        pictureBoxFreq.Width = RawData_DodaiUp_width;
                        panelFreq.Height = (int)(height2 * 0.5 - YohakuTRaw * 2);
                        panelFreq.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        // This truncated strip height sets both the time canvas height and the Y
                        // position of the raw-data strip.
                        int height3 = (int)height;

                        //なんかピクチャーボックス
                        scaleCanvasTime = new Bitmap(TimeLine_Dodai_width, height3);
                        scaleCanvasFreq = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);
                        scaleCanvas = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);

                        //パネル位置
                        //XY刺激グラフ
                        panelTimeLineDodai.Location = new System.Drawing.Point(250, 0);
                        panelStimF1.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)tateidou + YohakuTStim));
                        panelStimF2.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)HeightTimeLine + panelStimF1.Location.Y));

                        //波形データ
                        panelRawDataDodai.Location = new System.Drawing.Point(250, height3);

                        panelRawData1.Location = new System.Drawing.Point(0, 17 + 2);
                        // height * 2 + 25 = 325 for a 625-high panel, the same lower-row start as
                        // in the other layouts.
                        int x1 = (int)(height * 2 + 25);

                        panelRawDataUpDodai.Location = new System.Drawing.Point(250, x1);
                        panelRawDataUp.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));
                        pictureBoxRawData.Location = new System.Drawing.Point(0, 0);

                        panelFreqDodai.Location = new System.Drawing.Point(RawData_DodaiUp_width + 250, x1);
                        panelFreq.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));

                        //GraphRawData
                        textBoxRawYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        // Here the raw and FFT labels use height2 * 0.5 as the plot height, which
                        // equals the lower graph height of 300.
                        textBoxRawYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)height2 * 0.5 - YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawXMax.Location = new System.Drawing.Point((int)((float)width * 0.5 - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)height2 * 0.5 - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)height2 * 0.5 - YohakuTRaw + 5 + tateidouRaw));

                        //GraphFFT
                        textBoxFreqYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)height2 * 0.5 - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new System.Drawing.Point((int)((float)width * 0.5 - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)height2 * 0.5 - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)height2 * 0.5 - YohakuTRaw + 5 + tateidouRaw));

                        //GraphTimeLine
                        textBoxTimeLineXMax.Location = new System.Drawing.Point((int)((float)width - MarginLeft - 50 + 10 + ScrollX), (int)(height - YohakuTStim + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new System.Drawing.Point((int)(MarginLeft - 25 + ScrollX), (int)(height - YohakuTStim + 5 + tateidou));
                        textBoxStimF1Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (height - YohakuTStim) - (height - YohakuTStim * 2) * 2 * 0.5));
                        textBoxStimF1Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (height - YohakuTStim) - (height - YohakuTStim * 2) * 0.5 - 21));
                        textBoxStimF2Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (height - YohakuTStim) - (height - YohakuTStim * 2) * 0.5));
                        textBoxStimF2Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(height - YohakuTStim + tateidou - 21));

                        panelReplay.Location = new System.Drawing.Point(0, 0);
                    }
                    else
                    {
                        // This replay branch matches the replay branch of layout "A", except that
                        // the lower width comes from integer division and the time canvas uses a
                        // full-width strip a quarter of the space high.
                        HeightPicture = 0.0f;
                        HeightTimeLine = 0.0f;
                        WidthTimeLine = 0.0f;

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
                        panelreplaychart.Location = new System.Drawing.Point(0, 17 + 2);

                        double height = panelWindowDodai.Height - 25;

                        double heightOfc = height * 0.5;
                        double heightAll = heightOfc + 25;

                        //波形データのパネル
                        panelRawDataDodai.Height = (int)heightAll;

                        double width = panelWindowDodai.Width - 250;
                        int TimeLine_Dodai_width = (int)width;
                        double widthHalf = width * 0.5;

                        panelRawDataDodai.Width = TimeLine_Dodai_width;
                        panelRawData1.Height = (int)(heightAll - 17);
                        panelRawData1.Width = TimeLine_Dodai_width;

                        //上側
                        int RawData_DodaiUp_height = (int)(heightOfc);
                        panelRawDataUpDodai.Height = RawData_DodaiUp_height;

                        int RawData_DodaiUp_width = TimeLine_Dodai_width / 2;
                        panelRawDataUpDodai.Width = RawData_DodaiUp_width;

                        pictureBoxRawData.Height = RawData_DodaiUp_height;
                        pictureBoxRawData.Width = RawData_DodaiUp_width;

                        panelRawDataUp.Height = (int)(heightOfc - YohakuTRaw * 2);
                        panelRawDataUp.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        //下側
                        panelFreqDodai.Height = RawData_DodaiUp_height;
                        panelFreqDodai.Width = RawData_DodaiUp_width;
                        pictureBoxFreq.Height = RawData_DodaiUp_height;
                        pictureBoxFreq.Width = RawData_DodaiUp_width;
                        panelFreq.Height = (int)(heightOfc - YohakuTRaw * 2);
                        panelFreq.Width = (int)((float)RawData_DodaiUp_width - MarginYRaw * 2);

                        double height2 = height * 0.25;

                        //なんかピクチャーボックス
                        scaleCanvasTime = new Bitmap(TimeLine_Dodai_width, (int)height2);
                        scaleCanvasFreq = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);
                        scaleCanvas = new Bitmap(RawData_DodaiUp_width, RawData_DodaiUp_height);

                        //パネル位置

                        //XY刺激グラフ
                        panelTimeLineDodai.Location = new System.Drawing.Point(250, 0);
                        panelStimF1.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)tateidou + YohakuTStim));
                        panelStimF2.Location = new System.Drawing.Point((int)((float)ScrollX + MarginLeft), (int)((float)HeightTimeLine + panelStimF1.Location.Y));

                        //波形データ
                        panelRawDataDodai.Location = new System.Drawing.Point(250, 0);

                        panelRawData1.Location = new System.Drawing.Point(0, 17 + 2);
                        // height2 * 2 + 25 = heightOfc + 25, so the lower row starts right under
                        // the heightAll-high raw-data strip.
                        int x1 = (int)(height2 * 2 + 25);

                        panelRawDataUpDodai.Location = new System.Drawing.Point(250, x1);
                        panelRawDataUp.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));
                        pictureBoxRawData.Location = new System.Drawing.Point(0, 0);

                        panelFreqDodai.Location = new System.Drawing.Point(RawData_DodaiUp_width + 250, x1);
                        panelFreq.Location = new System.Drawing.Point((int)((float)yokoidouRaw + MarginYRaw), (int)((float)tateidouRaw + YohakuTRaw));

                        //GraphRawData
                        textBoxRawYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw - 10 + tateidouRaw));
                        textBoxRawXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));
                        textBoxRawXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));

                        //GraphFFT
                        textBoxFreqYMax.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)(YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqYMin.Location = new System.Drawing.Point((int)(MarginYRaw - 50 - 5 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw - 10 + tateidouRaw));
                        textBoxFreqXMax.Location = new System.Drawing.Point((int)((float)widthHalf - MarginYRaw - 50 + 10 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));
                        textBoxFreqXMin.Location = new System.Drawing.Point((int)(MarginYRaw - 25 + yokoidouRaw), (int)((float)heightOfc - YohakuTRaw + 5 + tateidouRaw));

                        //GraphTimeLine
                        textBoxTimeLineXMax.Location = new System.Drawing.Point((int)((float)width - MarginLeft - 50 + 10 + ScrollX), (int)(height2 - YohakuTStim + 5 + tateidou));
                        textBoxTimeLineXMin.Location = new System.Drawing.Point((int)(MarginLeft - 25 + ScrollX), (int)(height2 - YohakuTStim + 5 + tateidou));
                        textBoxStimF1Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (height2 - YohakuTStim) - (height2 - YohakuTStim * 2) * 2 * 0.5));
                        textBoxStimF1Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (height2 - YohakuTStim) - (height2 - YohakuTStim * 2) * 0.5 - 21));
                        textBoxStimF2Ymax.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(tateidou + (height2 - YohakuTStim) - (height2 - YohakuTStim * 2) * 0.5));
                        textBoxStimF2Ymin.Location = new System.Drawing.Point((int)(MarginLeft - 50 - 5 + ScrollX), (int)(height2 - YohakuTStim + tateidou - 21));

                        panelReplay.Location = new System.Drawing.Point(0, 0);
                    }
                }

                //パネル描画
                SizeChangeDraw();
            }
        }


        /// <summary>
        /// Redraws after a resize. If the active source reports DrawTyuu nonzero (reader in replay
        /// mode, acquisition otherwise), it sets sizechange to 1 and redraws the whole chart. If
        /// nothing is drawing but StopTyuu is nonzero, only the frames and the selection highlights
        /// are redrawn; if both are zero, no graph is drawn. In every case it brings the mode's
        /// panel to the front and redraws both stimulus strips for the current step.
        /// </summary>
        private void SizeChangeDraw()
        {
            if (ReplayMode != 0)
            {
                if (reader.DrawTyuu != 0)
                {
                    // sizechange is raised before the full redraw starts; nothing in this file
                    // clears it.
                    sizechange = 1;
                    DrawChartLoad();
                }
                else
                {
                    // A stopped display keeps its data, so only the dotted axis lines and the
                    // channel and FFT selection frames are repainted over it.
                    if (StopTyuu != 0)
                    {
                        //横軸点線描画
                        DrawWaku();
                        //縦線部分選択時描画
                        DrawSelectChWaku();
                        //FFTグラフ選択時の描画
                        DrawSelectFreqChWaku();
                    }
                }

                // panelReplay is brought to the front on every call in replay mode, so it stays
                // above the acquisition panel after a resize.
                panelReplay.BringToFront();
            }
            else
            {
                if (acquisition.DrawTyuu != 0)
                {
                    sizechange = 1;
                    DrawChart();
                }
                else
                {
                    if (StopTyuu != 0)
                    {
                        //横軸点線描画
                        DrawWaku();
                        //縦線部分選択時描画
                        DrawSelectChWaku();
                        //FFTグラフ選択時の描画
                        DrawSelectFreqChWaku();
                    }
                }
                // In acquisition mode, panelAcquisitionNew is brought to the front instead.
                panelAcquisitionNew.BringToFront();
            }

            // The stimulus strips are redrawn in both modes; getNowStep is called once for each
            // strip.
            drawStimF1(getNowStep());
            drawStimF2(getNowStep());
        }

        /// <summary>
        /// While PaintTatiagari is nonzero, a paint draws the frame only once, and only while
        /// Paint16ChFirst is set; it then clears the flag, so later paints draw nothing. Once
        /// PaintTatiagari is zero, every paint runs the full SizeChangeDraw.
        /// </summary>
        private void panelRawData1_Paint(object sender, PaintEventArgs e)
        {
            if (PaintTatiagari != 0)
            {
                if (Paint16ChFirst != 0)
                {
                    DrawWaku();
                    Paint16ChFirst = 0;
                }
            }
            else
            {
                SizeChangeDraw();
            }

        }
        #endregion

        //トレース設定不可時
        private void setTraceDisable()
        {
            // Only trace "1" disables the hour, minute and second selectors; any other text, empty
            // included, enables them.
            if (comboBoxTrace.Text.ToString().Equals("1"))
            {
                comboBoxInHours.Enabled = false;
                comboBoxInMin.Enabled = false;
                comboBoxInSec.Enabled = false;
            }
            else
            {
                comboBoxInHours.Enabled = true;
                comboBoxInMin.Enabled = true;
                comboBoxInSec.Enabled = true;
            }
        }

        //トレースの番号変更
        private void comboBoxTrace_TextChanged(object sender, EventArgs e)
        {
            // This runs on every text change, so typed text updates the selectors as well as a
            // picked item does.
            setTraceDisable();
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();

            // If the dialog is cancelled, textBoxExportDire keeps its previous text.
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                String s = dialog.SelectedPath;
                textBoxExportDire.Text = s;
            }
        }

        /// <summary>
        /// Sleep blocks the calling thread for DelayValue, and only after the wait ends is
        /// KyuusiTyuu cleared; until then, any reader of KyuusiTyuu still sees its earlier value.
        /// </summary>
        private void DelaySleep()
        {
            System.Threading.Thread.Sleep(DelayValue);
            KyuusiTyuu = 0;
        }
    }
}
