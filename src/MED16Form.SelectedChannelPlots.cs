/*
 * Renders one of three plots for the selected channel into panelFreq, and its axis overlay into
 * pictureBoxFreq: the scaled potential trace, spike-rate points over time, or inter-spike
 * intervals taken from timestamps. Each method follows the same path. It reads the X range from
 * the text boxes and scales it by EpXScale, then takes the Y range either from the text boxes or
 * from an auto-scale helper whose result is written back to those boxes. It then draws background,
 * grid, connected points and frame between BeginRender and EndRender on a new OpenGLSimpleAdapter.
 * Afterwards it paints titles, ticks and numeric labels with GDI+ onto the shared scaleCanvasFreq
 * bitmap, and the form fields graphcs, font, blackPen and drawFormat are overwritten by whichever
 * method ran last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVik
{
    public partial class MED16Form : Form
    {
        #region メソッド

        //************************************************************************
		//	EPチャンネル選択情報表示処理 - [メッセージID=WM_REPAINT_EP_CH_CHANGE_SCILL]
		//	電位グラフを作成し表示する                                  2015-06-07
		//************************************************************************
		private unsafe void DrawEPSelectChLoad()
		{
			// Plot size is taken from panelFreq, the OpenGL target; the label overlay later uses
			// pictureBoxFreq's size instead.
			float PixelWidth = panelFreq.Width;                          //2016-08-26
			float PixelHeight = panelFreq.Height;                        //2016-08-26

			double xmax;
			double xmin;
			int i;
			float x;
			float y;
			float ymax;
			float ymin;
			double tmax;
			double tmin;

			float wx, dx, bai;
			float YWidthMargin;

            // f_reader and reader refer to the same object, so the use of reader in the auto-scale
            // minimum below reads the same conversionFactor.
            FileReader f_reader = reader;

			//----------BEGIN (2009.4/18 新規に作成)

			//グラフ作成
			if (Convert.ToInt32(Freqauto) == 0)
			{
				// Manual mode: the limits come straight from the text boxes via checkText, already
				// in display units, so no conversionFactor or EpYScale is applied.
				tmax = checkText(textBoxFreqYMax.Text);
				tmin = checkText(textBoxFreqYMin.Text);
				ymax = (float)tmax;
				ymin = (float)tmin;
			}
			else
			{
				// Auto mode: the helpers return raw extremes of the channel's amplitude array.
				// These are converted to display units with conversionFactor and EpYScale, and a
				// margin of 1% of EpYScale is added above the maximum and taken off the minimum.
				tmax = getEPYAutoScaleMax(f_reader.EPAmpData[f_reader.selectch]);
				ymax = (float)(f_reader.conversionFactor * tmax * EpYScale + EpYScale * 0.01f); //2016-08-29
				tmin = getEPYAutoScaleMin(f_reader.EPAmpData[f_reader.selectch]);
				ymin = (float)(reader.conversionFactor * tmin * EpYScale - EpYScale * 0.01f);

                // Writing the limits back in "0.000" form makes the parse below, and later
                // redraws, use the same values the user now sees.
                textBoxFreqYMax.Text = ymax.ToString("0.000");
                textBoxFreqYMin.Text = ymin.ToString("0.000");
			}

			// epyMin and epyMax keep the unrounded limits. The tick labels below use ymin and
			// ymax, while the trace uses the values reparsed from the text, so the two agree up to
			// three-decimal rounding.
			epyMin = ymin;
			epyMax = ymax;

			// The trace is always scaled from the text-box values, whichever mode filled them;
			// checkText is used here as well.
			tmax = checkText(textBoxFreqYMax.Text);
			tmin = checkText(textBoxFreqYMin.Text);
			float ytop = (float)tmax;
			float ybottom = (float)tmin;

			dx = 0;
			// bai is pixels per display unit. With PixelHeight 200, ytop 1 and ybottom -1, bai is
			// 100.
			bai = (float)(PixelHeight / (ytop - ybottom));                                

			wx = 0; 
			
			//バックバッファ作成開始
			GLAdapterEPch = new OpenGLSimpleAdapter(Win32.GetDC(panelFreq.Handle));
			
			GLAdapterEPch.BeginRender();
			
			// Top and bottom are given as height and 0, so OpenGL Y grows downward like window
			// pixels; every Y computed below is measured from the top edge.
			Gl.glOrtho(0, panelFreq.Width, panelFreq.Height, 0, -1, 1);                                	// 2009.4/18 新規に作成
			Gl.glClearColor(0.827451f, 0.827451f, 0.827451f, 1f);
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);

			//背景を描画
			Gl.glBegin(Gl.GL_POLYGON);
			// The background quad fills the whole panel over the clear colour, and the grid is
			// drawn after it so the grid stays visible.
			Gl.glColor3d((double)BackColor16.R / 255, (double)BackColor16.G / 255, (double)BackColor16.B / 255);
			Gl.glVertex2d(0, 0);
			Gl.glVertex2d(0, PixelHeight);
			Gl.glVertex2d(PixelWidth, PixelHeight);
			Gl.glVertex2d(PixelWidth, 0);
			Gl.glEnd();
			//グリッド線を描く-----
			Gl.glColor3f((float)GridColor16.R / 255, (float)GridColor16.G / 255, (float)GridColor16.B / 255);
			DivLine(0, 0, PixelWidth, PixelHeight);
            Gl.glLineWidth(1f);

			// YWidthMargin is the pixel offset of value zero from the top: y = bai*ytop -
			// value*bai maps ytop to 0 and ybottom to PixelHeight. With the numbers above, a value
			// of 0 lands at y 100 and a value of 1 at y 0.
			YWidthMargin = (float)(bai * ytop);

			
			xmin = checkText(textBoxFreqXMin.Text);
			xmax = checkText(textBoxFreqXMax.Text);
            // The X limits are scaled by EpXScale into the units compared with epKeikaTime and
            // stored truncated to int; the trace below uses the unrounded scaled limits.
			double epxMinD = ((float)this.EpXScale) * xmin;
			double epxMaxD = ((float)this.EpXScale) * xmax;
            epxMin = (int)epxMinD;
            epxMax = (int)epxMaxD;
            // lscale is pixels per time unit. With width 500 and scaled limits 0 and 10 it is 50,
            // so a sample at time 4 sits at x 200.
            float lscale = (float)(PixelWidth / (epxMaxD - epxMinD));
            //線を描く
            Gl.glColor3f((float)LineColor16.R / 255, (float)LineColor16.G / 255, (float)LineColor16.B / 255);
            // hyouziStep picks the drawing mode: -1 draws by sample-index pattern, and any other
            // value selects one phase of each stepW-sample group.
            int hd = this.hyouziStep;
			// i1 stays 1 until the first in-range point is plotted, so no segment is drawn from
			// the initial (dx, wx) of (0, 0); dx holds the previous X and wx the previous Y.
			int i1 = 1;
			int stepW;
			if(hd == -1) {//間引き無し
				if(f_reader.StepMax == 0)
					stepW = 0;
				else
					stepW = f_reader.StepMax;
				// With stepW nonzero, this pass keeps only indices divisible by stepW, so stepW 4
				// draws indices 0, 4, 8 and so on. With stepW 0 the modulo is skipped and every
				// sample is drawn.
				for(int i0 = 0;i0 < f_reader.EpIndex;i0++){ //2013-08-07
                    if (0 != stepW)//2014.8.18追加：stepW==0(DataHeader.StepMax==0)の場合演算をスキップ
					{	//％演算が遅いので判断してスキップしてみた。
						if(0 != (i0 % stepW)) {
							continue;
						}
					}
					tmin = epxMinD;
					tmax = f_reader.epKeikaTime[i0];
					// Samples outside the scaled X window are skipped without resetting i1, so the
					// line joins the last drawn point to the next one inside the window.
					if( (tmax>=tmin) && (tmax<=epxMaxD)) {
						x = (float)((tmax - tmin) * lscale);					//2012-07-09 
						y =
							(float)(
								YWidthMargin + 0d - f_reader.EPAmpData[f_reader.selectch][i0] *
								f_reader.conversionFactor * bai * EpYScale											//2016-08-29
							);
						// Line2DUnit joins the previous point to the current one before the marker
						// is placed, and the current point then becomes the previous one.
						if (i1 == 0)
						{
							Line2DUnit(dx, wx, x, y, PixelHeight, 0); //2012-07-09
                        }

						RectPolygon(x, y, PixelHeight, 0);
						wx = y;
						dx = x;
						i1 = 0;
					} 
				}
                // When stepW is above 1, a second series is drawn from indices with remainder 1
                // (1, 5, 9 for stepW 4), marked with triangles instead of rectangles. i1 is reset
                // so this series does not join onto the last point of the first.
                if (stepW > 1)
                {
                    i1 = 1;
                    for (int i0 = 0; i0 < f_reader.EpIndex; i0++)
                    {
                        if (0 != stepW)//2014.8.18追加：stepW==0(DataHeader.StepMax==0)の場合演算をスキップ
                        {	//％演算が遅いので判断してスキップしてみた。
                            if (1 != (i0 % stepW))
                            {
                                continue;
                            }
                        }
                        tmin = epxMinD;
                        tmax = f_reader.epKeikaTime[i0];
                        if ((tmax >= tmin) && (tmax <= epxMaxD))
                        {
                            x = (float)((tmax - tmin) * lscale);					//2012-07-09 
                            y =
                                (float)(
                                    YWidthMargin + 0d - f_reader.EPAmpData[f_reader.selectch][i0] *
                                    f_reader.conversionFactor * bai * EpYScale											//2016-08-29
                                );
                            if (i1 == 0)
                            {
                                Line2DUnit(dx, wx, x, y, PixelHeight, 0); //2012-07-09
                            }

                            TriPolygon(x, y, PixelHeight, 0);
                            wx = y;
                            dx = x;
                            i1 = 0;
                        }
                    }
                }
			} else {//間引きあり
                i1 = 1;
                //サンプリングレートをチェックして、間引きが終了ポイントよりも大きい場合最大値に補正(間引きデバッグに必要が発生)
                stepW = f_reader.StepMax;
				// hd is clamped to stepW so the chosen phase exists. When stepW is 0 and hd is
				// positive, hd becomes 0, matching the phase left at 0, so every sample is drawn.
				if(stepW < hd) { 
						hd = stepW;
				}
				for(int i0 = 0;i0 < f_reader.EpIndex;i0++){  //2013-08-07
					// phase runs from 1 to stepW: (i0 + 1) % stepW, with 0 mapped to stepW. For
					// stepW 4 and hd 2, indices 1, 5, 9 have phase 2 and are the only ones drawn.
					int phase = stepW;
					if(0 != stepW) {
						phase = (i0 + 1) % stepW;
						if(0 == phase) {
							phase = stepW;
						}
					}
					if(hd == phase) {										//2016.3.8
						tmin = epxMinD;
						tmax = f_reader.epKeikaTime[i0];
						if( (tmax>=tmin) && (tmax<=epxMaxD)) {
							x = (float)((tmax - tmin) * lscale);				//2012-07-09 
							y = (float)(
								YWidthMargin + 0d - f_reader.EPAmpData[f_reader.selectch][i0] *
								f_reader.conversionFactor * bai * EpYScale										//2016-08-29
							);
							if (i1 == 0) {
								Line2DUnit(dx, wx, x, y, PixelHeight, 0);				//2012-07-09
							}
							
							RectPolygon(x, y, PixelHeight, 0);
							wx = y;
							dx = x;
							i1 = 0;
						} 
					}
				}
			}
			// The frame is drawn after the trace so it lies on top of any points at the left or
			// bottom edge.
			Gl.glLineWidth(1);
			//左の枠線を描く
			Gl.glColor3d(0d, 0d, 0d);
			Gl.glBegin(Gl.GL_LINES);
			Gl.glVertex2f(1f, 0f);
			Gl.glVertex2f(1f, PixelHeight);
			Gl.glEnd();


			//下の枠線を描く
			Gl.glBegin(Gl.GL_LINES);
			y = PixelHeight - 1;
			Gl.glVertex2f(1f, y);
			Gl.glVertex2f(PixelWidth, y);
			Gl.glEnd();

			// All OpenGL drawing in this method has to stay between BeginRender and EndRender on
			// the adapter created above.
			GLAdapterEPch.EndRender();                                //バックバッファ完成

			//-----
			//表示名と軸、目盛りの描画
			// 表示名用のフォント
			int pictureBoxHeight = pictureBoxFreq.Height;
			int pictureBoxWidth = pictureBoxFreq.Width;									//2012-01-11

			// From here GDI+ draws on the shared scaleCanvasFreq bitmap, which is cleared to white
			// first because the other two plot methods paint on it as well.
			graphcs = Graphics.FromImage(scaleCanvasFreq);							//2009.4/22 レビュー対応

			graphcs.Clear(Color.White);

			// The X tick labels show the raw text-box values, not the EpXScale-scaled limits the
			// trace uses.
			float i9 = (float)checkText(textBoxFreqXMax.Text);									//2012-06-05
			float i10 = (float)checkText(textBoxFreqXMin.Text);

			// 表示名を描く
			blackPen = new Pen(Color.Black);

			font = new Font(fonttitle, 9);
			drawFormat = new StringFormat();

			drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）
			
			float nx = YohakuTRaw;
			float ny = (float)pictureBoxHeight;
			//degree
			graphcs.TranslateTransform((float)(YohakuYRaw * 0.5 + yokoidouRaw), (float)(tateidouRaw + nx * 0.5 + (ny - nx * 2) * 0.5));
			graphcs.RotateTransform(-90);

			// Only the units "μV" and "mV" produce a Y title; any other EpYUnit leaves it blank.
			if (this.EpYUnit.Equals("μV"))
			{
				graphcs.DrawString("Potential (uV)", font, Brushes.Black, -20, -40, drawFormat);
			}
			else if (this.EpYUnit.Equals("mV"))
			{
				graphcs.DrawString("Potential (mV)", font, Brushes.Black, -20, -40, drawFormat);
			}

			// Resetting the transform is needed before the X title, otherwise it would be drawn
			// rotated around the same origin.
			graphcs.ResetTransform();

			// Likewise only "sec" and "min" give an X title. It is centred horizontally on the
			// plot area, half a top margin above the picture box bottom.
			if (this.EpXUnit.Equals("sec"))
			{
				drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）
				graphcs.DrawString("seconds", font, Brushes.Black, yokoidouRaw + (pictureBoxWidth - YohakuYRaw * 2) * 0.5f + YohakuYRaw, (float)(ny - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
			}
			else if (this.EpXUnit.Equals("min"))
			{
				drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）
				graphcs.DrawString("min", font, Brushes.Black, yokoidouRaw + (pictureBoxWidth - YohakuYRaw * 2) * 0.5f + YohakuYRaw, (float)(ny - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
			}


			font = new Font(fontscale, 8);


			// 軸を描く
			float nx2 = YohakuYRaw;
			float ny2 = YohakuTRaw;
            // tx and ty are the top-left corner of the plot area inside the overlay; xl and yl are
            // its width and height after equal margins are taken off both sides.
            float tx = (float)(yokoidouRaw + nx2);										//2012-06-05
            float ty = (float)(tateidouRaw + ny2);										//2012-06-05

            float xl = (float)(pictureBoxWidth - nx2 * 2);
            float yl = (float)(ny - ny2 * 2);

			float lb = ty + yl + 6;
			float lb2 = ty + yl;
			double step = xl / 5;
            // Six X ticks at fifths of the width hang 6 pixels below the bottom edge, and five Y
            // ticks at quarters of the height extend 6 pixels left of the left edge.
            for (i = 0; i <= 5; i++)
            {
                float lx = (float)(i * step + tx);
                graphcs.DrawLine(blackPen, lx, lb2, lx, lb);
            }
            float tx2 = tx - 6;
            float yStepY = yl * 0.25f;
            for (i = 0; i <= 4; i++)
            {
                float ly = (float)(i * yStepY + ty);
                graphcs.DrawLine(blackPen, tx, ly, tx2, ly);
            }

            i = 0;
			// Y labels run from the top down: i 0 pairs with nMax 4 to show ymax, and the last
			// label shows ymin. With ymin -1 and ymax 1, am is 0.5 and the labels read 1, 0.5, 0,
			// -0.5, -1.
			float am = (ymax - (float)ymin) * 0.25f;
			int nMax = 4;
            do
            {
                // Far alignment with a centred line puts each number's right edge at the tick's
                // outer end, level with the tick.
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;

                float num = (nMax * am + (float)ymin);
                string strnum = num.ToString("0.000");

                graphcs.DrawString(strnum, font, Brushes.Black, tx2, (float)(i * yStepY + ty), drawFormat);

				i++;
				nMax--;
			} while (nMax >= 0);

            i = 0;
            // X labels split the text-box range into five steps, so 0 to 10 gives 0, 2, 4, 6, 8,
            // 10. Each label is centred under its tick, one pixel below the tick ends.
            float wStepX = (float)((i9 - i10) / 5);
            float ls = (float)(lb + 1);

            do
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                float num = (float)(i * wStepX + i10);
                string strnum = num.ToString("0.000");

                graphcs.DrawString(strnum, font, Brushes.Black, (float)(i * step + tx), ls, drawFormat);

				i++;
			} while (i <= 5);

			//パネルに作成した画像を表示                                           
			pictureBoxFreq.Image = scaleCanvasFreq;      //メインイメージを表示                                                            

			// GC.KeepAlive keeps the form referenced until this point, after the native
			// device-context and OpenGL calls that used its handles.
			GC.KeepAlive(this);
			//----------END
		}

		//************************************************************************
		//	周波数波形処理 **CSV対応済み・デバック完了**  - [メッセージID=WM_REPAINT_FREQ_CH_CHANGE_COMM]
		//	周波数グラフを作成し表示する
		//************************************************************************
		private unsafe void DrawFreqSelectChRec()
		{
			float PixelWidth = panelFreq.Width;                          //2016-08-26
			float PixelHeight = panelFreq.Height;                        //2016-08-26

			double xmax;
			double xmin;
			float XRange;												//2012-07-09
			float ymax;
			float ymin;
			float y;
			float x;
			float wx;
			float dx;
			float bai;
			double tmp;
			double hms;
			int i;

			// The X limits are the text-box values scaled by EpXScale but, unlike in the potential
			// plot, kept fractional.
			hms = checkText(textBoxFreqXMin.Text);
			xmin = (float)this.EpXScale * hms;
			tmp = checkText(textBoxFreqXMax.Text);
			xmax = (float)this.EpXScale * tmp;

			if (Convert.ToInt32(Freqauto) == 0)
			{
				ymax = checkText(textBoxFreqYMax.Text);
				ymin = checkText(textBoxFreqYMin.Text);
			}
			else
			{
				// Auto mode asks getFreqYAutoScaleMax for the peak of the channel's rate data
				// within the scaled X window, using spikeTime and the spikeIndex count. The
				// minimum is fixed at 0, and both limits are written back to the boxes, with the
				// maximum in "0.00" form.
				ymax = getFreqYAutoScaleMax(acquisition.SpikeData[selectCh], xmin, xmax, acquisition.spikeTime, (int)acquisition.spikeIndex);
				ymin = 0;
				textBoxFreqYMax.Text = ymax.ToString("0.00");
				textBoxFreqYMin.Text = "0";
			}

			freqyMin = ymin;
			freqyMax = ymax;
							
			// As in the potential plot, the drawing scale comes from the text-box values rather
			// than from ymin and ymax.
			float ybottom = checkText(textBoxFreqYMin.Text);
			float ytop = checkText(textBoxFreqYMax.Text);

			bai = (float)(PixelHeight / (ytop - ybottom));
			dx = 0;
			wx = 0;

			GLAdapterFreqch = new OpenGLSimpleAdapter(Win32.GetDC(panelFreq.Handle));                    //転送先のDCに置き換える    2014.11.14 高速化
			
			GLAdapterFreqch.BeginRender();										//バックバッファ作成開始
			
			Gl.glOrtho(0, panelFreq.Width, panelFreq.Height, 0, -1, 1);                                	// 2009.4/18 新規に作成

			Gl.glClearColor(0.827451f, 0.827451f, 0.827451f, 1);
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);

			Gl.glBegin(Gl.GL_POLYGON);											//背景を描画
			Gl.glColor3d((double)BackColor16.R / 255, (double)BackColor16.G / 255, (double)BackColor16.B / 255);
			Gl.glVertex2d(0, 0);
			Gl.glVertex2d(0, PixelHeight);
			Gl.glVertex2d(PixelWidth, PixelHeight);
			Gl.glVertex2d(PixelWidth, 0);
			Gl.glEnd();

			//グリッド線を描く-----
			Gl.glColor3f((float)GridColor16.R / 255, (float)GridColor16.G / 255, (float)GridColor16.B / 255);
			DivLine(0, 0, PixelWidth, PixelHeight);
			//線を描く-----
			Gl.glLineWidth(1);

			Gl.glColor3f((float)LineColor16.R / 255, (float)LineColor16.G / 255, (float)LineColor16.B / 255);            //2016-05-30
			float YWidthMargin = (float)(bai * ytop);

			freqxMin = (float)xmin;
			freqxMax = (float)xmax;
			// The X span is used unrounded, so a span of 9.7 gives width/9.7 pixels per unit.
			XRange = (float)(PixelWidth / (float)(xmax - xmin));

			//線を描く      
			int SigNo = selectCh;
			int i2 = 1;
			i = 0;
			// The guard skips the do-while when spikeIndex is 0, so an empty record draws only the
			// background, grid and frame.
			if (i < (int)acquisition.spikeIndex)
			{
				do
				{
					// spikeTime and SpikeData share the index i: each entry pairs one time with
					// the channel's value at that time.
					double tem = acquisition.spikeTime[i];							//2012-07-09
					if ((tem >= xmin) && (tem <= xmax))
					{
						x = (float)((tem - xmin) * XRange);

						// Rate values are scaled by bai only; no conversionFactor or EpYScale
						// applies here.
						y = (float)(YWidthMargin + 0d - (double)acquisition.SpikeData[SigNo][i] * bai);


						if (i2 == 0)
							Line2DUnit(dx, wx, x, y, PixelHeight, 0);
						RectPolygon(x, y, PixelHeight, 0);
						wx = y;
						dx = x;
						i2 = 0;
					}
					i++;
				} while (i < (int)acquisition.spikeIndex);
			}
			//左の枠線を描く-----
			Gl.glLineWidth(1);
			Gl.glColor3d(0, 0, 0);
			Gl.glBegin(Gl.GL_LINES);
			Gl.glVertex2f(1, 0);
			Gl.glVertex2f(1, PixelHeight);
			Gl.glEnd();
			//下の枠線を描く-----
			Gl.glBegin(Gl.GL_LINES);
			y = PixelHeight - 1;
			Gl.glVertex2f(1, y);
			Gl.glVertex2f(PixelWidth, y);
			Gl.glEnd();

			GLAdapterFreqch.EndRender();                                //バックバッファ完成

			int pictureBoxHeight = pictureBoxFreq.Height;                    //2012-01-11
			int pictureBoxWidth = pictureBoxFreq.Width;                        //2012-01-11

			// 表示名用のフォント
			graphcs = Graphics.FromImage(scaleCanvasFreq);

			graphcs.Clear(Color.White);

			float i9 = (float)checkText(textBoxFreqXMax.Text);                                    //2012-06-05
			float i10 = (float)checkText(textBoxFreqXMin.Text);

			// 表示名を描く
			blackPen = new Pen(Color.Black);

			font = new Font(fonttitle, 9);
			drawFormat = new StringFormat();

			drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）

			float nx = (float)YohakuTRaw;
			float ny = (float)pictureBoxHeight;
			//degree
			graphcs.TranslateTransform((float)(YohakuYRaw * 0.5 + yokoidouRaw), (float)(tateidouRaw + nx * 0.5f + (ny - nx * 2) * 0.5));
			graphcs.RotateTransform(-90);
			// This Y title is fixed, whatever EpYUnit holds.
			graphcs.DrawString("Spikes Per Second", font, Brushes.Black, -20, -40, drawFormat);



			graphcs.ResetTransform();

			if (this.EpXUnit.Equals("sec"))
			{
				drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）
				graphcs.DrawString("seconds", font, Brushes.Black, yokoidouRaw + (pictureBoxWidth - YohakuYRaw * 2) * 0.5f + YohakuYRaw, (float)(ny - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
			}
			else if (this.EpXUnit.Equals("min"))
			{
				drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）
				graphcs.DrawString("min", font, Brushes.Black, yokoidouRaw + (pictureBoxWidth - YohakuYRaw * 2) * 0.5f + YohakuYRaw, (float)(ny - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
			}

			font = new Font(fontscale, 8);

			float nx2 = YohakuYRaw;
			float ny2 = YohakuTRaw;
            float tx = (float)(yokoidouRaw + nx2);
            float ty = (float)(tateidouRaw + ny2);

            float xl = (float)(pictureBoxWidth - nx2 * 2);
			float yl = (float)(ny - ny2 * 2);

            float lb = ty + yl + 6;
            float lb2 = ty + yl;
            double step = xl / 5;
            for (i = 0; i <= 5; i++)
            {
                float lx = (float)(i * step + tx);
                graphcs.DrawLine(blackPen, lx, lb2, lx, lb);
            }
            float tx2 = tx - 6;
            float yStepY = yl * 0.25f;
            for (i = 0; i <= 4; i++)
            {
                float yb = (float)(i * yStepY + ty);
                graphcs.DrawLine(blackPen, tx, yb, tx2, yb);
            }

            i = 0;
			float am = (ymax - (float)ymin) * 0.25f;
			int nMax = 4;
            do
            {
                drawFormat.Alignment = StringAlignment.Far;
                drawFormat.LineAlignment = StringAlignment.Center;

                float num = (nMax * am + (float)ymin);
                // Rate labels use two decimals, while the X labels keep three.
                string strnum = num.ToString("0.00");

                graphcs.DrawString(strnum, font, Brushes.Black, tx2, (float)(i * yStepY + ty), drawFormat);

				i++;
				nMax--;
			} while (nMax >= 0);

            float wStepX = (float)((i9 - i10) / 5);
            i = 0;
            float ls = (float)(lb + 1);
            do
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Near;
                float num = (float)(i * wStepX + i10);
                string strnum = num.ToString("0.000");
                graphcs.DrawString(strnum, font, Brushes.Black, (float)(i * step + tx), ls, drawFormat);
                i++;
            } while (i <= 5);

			pictureBoxFreq.Image = scaleCanvasFreq;                                                                      //メインイメージを表示

			GC.KeepAlive(this);
		}

        //************************************************************************
        //	ISI波形処理 - [メッセージID=WM_REPAINT_ISI_CH_CHANGE_COMM]
        //	ISIグラフを作成し表示する
        //************************************************************************
        private unsafe void DrawISISelectChRec()
        {
            float PixelWidth = panelFreq.Width;                          //2016-08-26
			float PixelHeight = panelFreq.Height;                        //2016-08-26

			double xmax;
            double xmin;
            float XRange;
			float ymax;
			float ymin;
			float y;
			float x;
			float WY;
			float WX;
			float bai;
			double ynow;
			double tmp;
			double hms;
			int i;

			hms = checkText(textBoxFreqXMin.Text);
			xmin = (float)this.EpXScale * hms;
			tmp = checkText(textBoxFreqXMax.Text);
			xmax = (float)this.EpXScale * tmp;

			if (Convert.ToInt32(Freqauto) == 0)
			{
				ymax = checkText(textBoxFreqYMax.Text);
				ymin = checkText(textBoxFreqYMin.Text);
			}
			else
			{
				// Auto mode passes the channel's timestamps and spikeCount to getISIYAutoScaleMax
				// along with the scaled X window; the minimum is again fixed at 0.
				ymax = getISIYAutoScaleMax(acquisition.TimeStampData[selectCh], xmin, xmax, acquisition.spikeCount[selectCh]);
				ymin = 0;
				textBoxFreqYMax.Text = ymax.ToString("0.00");				//2012-06-05
				textBoxFreqYMin.Text = "0";
			}

			isiyMin = ymin;
			isiyMax = ymax;

			float ybottom = checkText(textBoxFreqYMin.Text);
            float ytop = checkText(textBoxFreqYMax.Text);

			bai = (float)(PixelHeight / (ytop - ybottom));
			WX = 0;
			WY = 0;
            
			GLAdapterISIch = new OpenGLSimpleAdapter(Win32.GetDC(panelFreq.Handle));

			
			GLAdapterISIch.BeginRender();

			
			Gl.glOrtho(0, panelFreq.Width, panelFreq.Height, 0, -1, 1);                 // 2009.4/18 新規に作成

			Gl.glClearColor(0.827451f, 0.827451f, 0.827451f, 1);
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);

			Gl.glBegin(Gl.GL_POLYGON);
			Gl.glColor3d((double)BackColor16.R / 255, (double)BackColor16.G / 255, (double)BackColor16.B / 255);
			Gl.glVertex2d(0, 0);
			Gl.glVertex2d(0, PixelHeight);
			Gl.glVertex2d(PixelWidth, PixelHeight);
			Gl.glVertex2d(PixelWidth, 0);
			Gl.glEnd();

			//グリッド線を描く-----
			Gl.glColor3f((float)GridColor16.R / 255, (float)GridColor16.G / 255, (float)GridColor16.B / 255);
			DivLine(0, 0, PixelWidth, PixelHeight);
			//線を描く-----
			Gl.glLineWidth(1);
			Gl.glColor3f((float)LineColor16.R / 255, (float)LineColor16.G / 255, (float)LineColor16.B / 255);
			// XWidthMargin plays the same role as YWidthMargin in the potential plot: the pixel
			// offset of value zero from the top edge.
			float XWidthMargin = (float)(bai * ytop);

			isixMin = (float)xmin;
			isixMax = (float)xmax;
			XRange = (float)PixelWidth / (float)(xmax - xmin);

   			// The do-while runs only when the channel has at least one timestamp.
   			int i2 = 1;
			if (acquisition.spikeCount[selectCh] > 0)
			{
				i = 0;
				do
				{
					int[] h = acquisition.TimeStampData[selectCh];
					int no = h[i];
					// Each integer timestamp times 0.05 gives the X position compared with the
					// window, and its difference from the previous timestamp times 0.05 gives the
					// plotted value. With h[4] 100, h[5] 140 and xmin 0, entry 5 sits at 7 with
					// value 2.
					ynow = no * 0.05;						//2012-07-09
					if ((ynow >= xmin) && (ynow <= xmax))
					{
						// The first timestamp is tested against the window but never plotted,
						// since it has no predecessor. A point whose previous timestamp lies
						// outside the window still uses that timestamp for its interval.
						if (i != 0)
						{
							x = (float)((ynow - xmin) * XRange);
							y = (float)(XWidthMargin + 0d - (float)(no - h[i - 1]) * 0.05 * bai);
							if (i2 == 0)
								Line2DUnit(WX, WY, x, y, PixelHeight, 0);
							RectPolygon(x, y, PixelHeight, 0);
							WX = x;
							WY = y;
							i2 = 0;
						}

					}
					i++;
				} while (i < acquisition.spikeCount[selectCh]);
			}

			//左の枠線を描く-----
			Gl.glLineWidth(1);
			Gl.glColor3d(0, 0, 0);
			Gl.glBegin(Gl.GL_LINES);
			Gl.glVertex2f(1, 0);
			Gl.glVertex2f(1, PixelHeight);
			Gl.glEnd();
			//下の枠線を描く-----
			Gl.glBegin(Gl.GL_LINES);
			y = PixelHeight - 1;
			Gl.glVertex2f(1, y);
			Gl.glVertex2f(PixelWidth, y);
			Gl.glEnd();


			GLAdapterISIch.EndRender();                                //バックバッファ完成

			// 表示名用のフォント
			int pictureBoxHeight = pictureBoxFreq.Height;
			int pictureBoxWidth = pictureBoxFreq.Width;

			graphcs = Graphics.FromImage(scaleCanvasFreq);

			graphcs.Clear(Color.White);

			float i9 = (float)checkText(textBoxFreqXMax.Text);                                          //2012-06-05
			float i10 = (float)checkText(textBoxFreqXMin.Text);

			// 表示名を描く
			blackPen = new Pen(Color.Black);

			font = new Font(fonttitle, 9);
			drawFormat = new StringFormat();

			drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）

			float rx = (float)YohakuTRaw;
			float ny = (float)(pictureBoxHeight);
			//degree
			graphcs.TranslateTransform((float)(YohakuYRaw * 0.5 + yokoidouRaw), (float)(tateidouRaw + rx * 0.5 + (ny - rx * 2) * 0.5));
			graphcs.RotateTransform(-90);
			graphcs.DrawString("ISI (ms)", font, Brushes.Black, -20, -40, drawFormat);

			graphcs.ResetTransform();

			if (this.EpXUnit.Equals("sec"))
			{
				drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）
				graphcs.DrawString("seconds", font, Brushes.Black, yokoidouRaw + (pictureBoxWidth - YohakuYRaw * 2) * 0.5f + YohakuYRaw, (float)(ny - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
			}
			else if (this.EpXUnit.Equals("min"))
			{
				drawFormat.Alignment = StringAlignment.Center; // 文字の中央ぞろえ（横）
				graphcs.DrawString("min", font, Brushes.Black, yokoidouRaw + (pictureBoxWidth - YohakuYRaw * 2) * 0.5f + YohakuYRaw, (float)(ny - YohakuTRaw * 0.5 + tateidouRaw), drawFormat);
			}

			font = new Font(fontscale, 8);
			
			float nx2 = YohakuYRaw;
			float ny2 = YohakuTRaw;
            // Here tmpyb is the left edge of the plot area and tx its top edge, the reverse of the
            // naming in the other two methods.
            float tmpyb = (float)(yokoidouRaw + nx2);					//2012-06-05
            float tx = (float)(tateidouRaw + ny2);

			float xl = (float)(pictureBoxWidth - nx2 * 2);
			float yl = (float)(ny - ny2 * 2);

			float lb = tx + yl + 6;
			float lb2 = tx + yl;
            double step = xl / 5;

			for (i = 0; i <= 5; i++)
			{
				float lx = (float)(i * step + tmpyb);
				graphcs.DrawLine(blackPen, lx, lb2, lx, lb);
			}
			float tx2 = tmpyb - 6;
			float yStepY = yl * 0.25f;
            for (i = 0; i <= 4; i++)
            {
                float ly = (float)(i * yStepY + tx);
                graphcs.DrawLine(blackPen, tmpyb, ly, tx2, ly);
            }

            // i1 counts label rows from the top while j counts down from 4, so the top label shows
            // ymax and the bottom one ymin.
            int i1 = 0;
			float am = (ymax - (float)ymin) * 0.25f;
			int j = 4;
			do
			{
				drawFormat.Alignment = StringAlignment.Far;
				drawFormat.LineAlignment = StringAlignment.Center;

				float num = (j * am + (float)ymin);
				string strnum = num.ToString("0.00");

				graphcs.DrawString(strnum, font, Brushes.Black, tx2, (float)(i1 * yStepY + tx), drawFormat);

				i1++;
				j--;
			} while (j >= 0);

			i = 0;
			float wStepX = (float)((i9 - i10) / 5);
			float lv = (float)(lb + 1);
			do
			{
				drawFormat.Alignment = StringAlignment.Center;
				drawFormat.LineAlignment = StringAlignment.Near;

				float num = (float)(i * wStepX + i10);
				string strnum = num.ToString("0.000");
                graphcs.DrawString(strnum, font, Brushes.Black, (float)(i * step + tmpyb), lv, drawFormat);

				
				i++;
			} while (i <= 5);


			// The overlay replaces whatever image the previous plot left in pictureBoxFreq.
			pictureBoxFreq.Image = scaleCanvasFreq;

			GC.KeepAlive(this);
		}
        #endregion
    }

}
