#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;

#endregion

namespace Library
{
	public class Graph
	{
		public Graph()
		{
			Description = "";
			Ratio = 1.5f;
			Points = new List<PointF>();
		}

		#region Utility

		// A white bitmap of that size with a black frame, and the points joined by a line that
		// reaches the edges at their smallest and largest x and y, y upwards.
		public Bitmap Draw(int the_width, int the_height)
		{
			Bitmap image = new Bitmap(the_width, the_height);

			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(Color.White);
				g.DrawRectangle(Pens.Black, 0, 0, the_width - 1, the_height - 1);

				if (Points.Count >= 2)
				{
					float x_min = Points[0].X, x_max = Points[0].X;
					float y_min = Points[0].Y, y_max = Points[0].Y;

					foreach (PointF point in Points)
					{
						x_min = Math.Min(x_min, point.X);
						x_max = Math.Max(x_max, point.X);
						y_min = Math.Min(y_min, point.Y);
						y_max = Math.Max(y_max, point.Y);
					}

					PointF[] line = new PointF[Points.Count];

					for (int i = 0; i < Points.Count; i++)
					{
						line[i] = new PointF((Points[i].X - x_min) / (x_max - x_min) * (the_width - 1),
								(y_max - Points[i].Y) / (y_max - y_min) * (the_height - 1));
					}

					g.DrawLines(Pens.Black, line);
				}
			}

			return image;
		}

		#endregion

		#region Data

		public string Description;
		public float Ratio;
		public List<PointF> Points;

		#endregion
	}
}
