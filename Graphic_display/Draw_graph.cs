/*
 * Draws one chromosome's SNP values as a connected dark blue line on a paint event's surface. chr
 * is 1-based and selects row chr-1 of SNP_information. Points are spaced evenly across width, and
 * each value rises from 95% of height by value times height_perSNP times 0.6.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Graphic_display
{
	class Draw_graph
	{
		public void draw_line(int chr, double height, double width, PaintEventArgs e, double[][] SNP_information, double height_perSNP)
		{
			Point[] pts = new Point[SNP_information[chr -1].GetUpperBound(0) +1];

			byte[] byte_line = new byte[SNP_information[chr -1].GetUpperBound(0) +1];

			//グラフの幅で押さえるように調整
			double fit_width = width / SNP_information[chr -1].GetUpperBound(0);
			
			for (int i = 0; i < SNP_information[chr -1].GetUpperBound(0) +1; i++)
			{
				// For example, height 200, value 10 and height_perSNP 5 give y = 190 - 30 = 160.
				pts[i] = new Point(Convert.ToInt32(fit_width * i), Convert.ToInt32(height*0.95)-Convert.ToInt32(SNP_information[chr -1][i] * height_perSNP*0.6));
			}

			// 線の引きかた
			for (int i = 0; i < SNP_information[chr -1].GetUpperBound(0) +1; i++)
			{
				// The first point is marked Start and all later ones Line, so the path forms a
				// single unbroken polyline.
				if (i == 0)
				{
					byte_line[i] = System.Convert.ToByte(PathPointType.Start);
				}
				else
				{
					byte_line[i] = System.Convert.ToByte(PathPointType.Line);
				}
			}

			GraphicsPath gp = new GraphicsPath(pts, byte_line);
			Pen pn = new Pen(Color.DarkBlue, 2);

			e.Graphics.DrawPath(pn,gp);
			pn.Dispose();
			gp.Dispose();

		}
	}
}
