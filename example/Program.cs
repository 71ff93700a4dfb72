#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Library;

#endregion

namespace Example
{
	// Shows a graph of y = x * x as a window, or with the argument "dialog" as a dialog.
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			bool dialog = args.Length > 0 && args[0] == "dialog";
			FormGraph form = new FormGraph(dialog ? FormGraphMode.ShowAsDialog : FormGraphMode.ShowAsWindow);

			form.TheGraph.Description = "y = x * x, for x from -4 to 4.";

			for (int x = -4; x <= 4; x++)
			{
				form.TheGraph.Points.Add(new PointF(x, x * x));
			}

			if (dialog)
			{
				Console.WriteLine(form.ShowDialog());
			}
			else
			{
				Application.Run(form);
			}
		}
	}
}
