/*
 * DisplayTimer first cancels any pending or shown tip, stores the message, owner and screen point,
 * then starts the timer. The first tick stops the timer and shows the tip at that point, converted
 * into the owner's client coordinates. With the_hide set the tip lasts the_off tenths of a second;
 * otherwise it stays until DisplayOff stops the timer and hides it.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Library
{
	// Shows a message at a screen point after a delay, and hides it again; times in tenths of a second.
	public class TipPopup
	{
		public TipPopup()
		{
			TipMain = new ToolTip();
			TimerMain = new Timer();
			TimerMain.Tick += new EventHandler(this.TimerMain_Tick);
		}

		#region Utility

		public void DisplayTimer(bool the_hide, Control the_owner, string the_message, int x, int y,
				int the_on, int the_off)
		{
			DisplayOff();

			hide = the_hide;
			owner = the_owner;
			message = the_message;
			position = new Point(x, y);
			off = the_off;

			// A the_on of 5 waits 500 ms, while a the_on below 1 makes the Interval setter throw.
			TimerMain.Interval = the_on * 100;
			TimerMain.Start();
		}

		public void DisplayOff()
		{
			TimerMain.Stop();

			if (owner != null)
			{
				TipMain.Hide(owner);
			}
		}

		#endregion

		#region Events

		private void TimerMain_Tick(object sender, EventArgs e)
		{
			TimerMain.Stop();

			if (hide)
			{
				TipMain.Show(message, owner, owner.PointToClient(position), off * 100);
			}
			else
			{
				TipMain.Show(message, owner, owner.PointToClient(position));
			}
		}

		#endregion

		#region Data

		private ToolTip TipMain;
		private Timer TimerMain;

		private bool hide;
		private Control owner;
		private string message;
		private Point position;
		private int off;

		#endregion
	}
}
