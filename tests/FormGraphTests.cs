/*
 * Tests the graph window, its view dialog, the graph bitmap, the string table and the language
 * element with xUnit. Most tests open a window with five squared points, pump messages, and reach
 * private fields and handlers through reflection. The settings tests close a window and reopen it.
 */
#region Using directives

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using Library;
using Xunit;

#endregion

namespace Tests
{
	public class FormGraphTests
	{
		// Each test starts without LibFormGraph.Init, and with the pointer away from the window, so
		// that no real mouse move starts a hint.
		public FormGraphTests()
		{
			Cursor.Position = Point.Empty;
			// Deleting a file that is not there does not throw, so the first test runs too.
			File.Delete(new AssemblyInfo().RPath + "LibFormGraph.Init");
		}

		#region Window

		[Fact]
		public void WindowShowsDescriptionAndGraphAtRatioAndCloses()
		{
			FormGraph form = Open();

			Assert.Equal("Squares", Get<TextBox>(form, "TextGraph").Text);
			AssertFits(Get<PictureBox>(form, "ImageGraph"), 1.5f);
			Assert.False(form.Controls.Contains(Get<Panel>(form, "PanelPush")));

			Get<ToolStripMenuItem>(form, "MainFileClose").PerformClick();
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void DialogHasNoCloseAndEndsWithItsButton()
		{
			FormGraph form = new FormGraph(FormGraphMode.ShowAsDialog);

			Assert.False(form.ControlBox);
			Assert.False(Get<ToolStripMenuItem>(form, "MainFile").DropDownItems.Contains(Get<ToolStripMenuItem>(form, "MainFileClose")));

			// Shown fires once the modal loop runs, so the click ends that loop and ShowDialog
			// returns the button's result.
			form.Shown += (sender, e) => Get<Button>(form, "PushOK").PerformClick();
			Assert.Equal(DialogResult.OK, form.ShowDialog());
		}

		[Fact]
		public void ResizeRedrawsToTheNewBox()
		{
			FormGraph form = Open();

			form.Size = form.MinimumSize;
			// Lets the resize, layout and redraw run before the image is measured.
			Application.DoEvents();
			AssertFits(Get<PictureBox>(form, "ImageGraph"), 1.5f);
			form.Close();
		}

		[Fact]
		public void DrawJoinsTheExtremesToTheFrameUpwardsOrLeavesItBlank()
		{
			Graph graph = new Graph();

			graph.Points.Add(new PointF(0, 0));
			// With one point no line is drawn, so only the frame corner is black.
			AssertPixels(graph.Draw(41, 41), true, false, false, false);

			graph.Points.Add(new PointF(10, 5));
			// The points (0, 0) and (10, 5) map to (0, 40) and (40, 0). That line passes through
			// (20, 20) and (10, 30) but not (10, 10), so a larger y is drawn higher.
			AssertPixels(graph.Draw(41, 41), true, true, true, false);
		}

		#endregion

		#region Settings

		[Fact]
		public void WindowOpensWherePlaceSizeAndSplitterWereLeft()
		{
			FormGraph form = Open();

			form.SetBounds(10, 20, 700, 500);
			Get<Splitter>(form, "SplitMain").SplitPosition = 200;
			form.Close();

			form = Open();
			Assert.Equal(new Rectangle(10, 20, 700, 500), form.Bounds);
			Assert.Equal(200, Get<Splitter>(form, "SplitMain").SplitPosition);
			form.Close();
		}

		[Fact]
		public void FirstStartIsCentredAtThreeQuartersNotBelowMinimum()
		{
			FormGraph form = Open();
			Rectangle area = Screen.PrimaryScreen.WorkingArea;

			// A 1920 by 1040 working area gives 1440 by 780, while a small screen gives 600 by
			// 400.
			Assert.Equal(Math.Max((int)(area.Width * 0.75f), 600), form.Width);
			Assert.Equal(Math.Max((int)(area.Height * 0.75f), 400), form.Height);
			// The left and right margins may differ by one pixel when the spare width is odd.
			Assert.InRange(form.Left - area.Left - (area.Right - form.Right), -1, 1);
			Assert.InRange(form.Top - area.Top - (area.Bottom - form.Bottom), -1, 1);
			Assert.Equal(160, Get<Splitter>(form, "SplitMain").SplitPosition);
			form.Close();
		}

		#endregion

		#region Hint and view

		[Fact]
		public void HintStartsOnlyOverTheDrawnGraphAndStopsOnLeave()
		{
			FormGraph form = Open();
			Image image = Get<PictureBox>(form, "ImageGraph").Image;
			object popup = Get<TipPopup>(form, "T_Popup");

			// A y one past the image's height counts as off the drawn graph, so the hint timer
			// stays off.
			Call(form, "ImageGraph_MouseMove", Mouse(image.Height + 1));
			Assert.False(Get<Timer>(popup, "TimerMain").Enabled);

			Call(form, "ImageGraph_MouseMove", Mouse(image.Height - 1));
			Assert.True(Get<Timer>(popup, "TimerMain").Enabled);
			Assert.Equal("Click the graph to adjust the view.", Get<string>(popup, "message"));

			Call(form, "ImageGraph_MouseLeave", EventArgs.Empty);
			Assert.False(Get<Timer>(popup, "TimerMain").Enabled);
			form.Close();
		}

		[Fact]
		public void StringTableReadsEachNamedText()
		{
			StringTable table = new StringTable("<Any><One Text=\"1\" /><Two Text=\"2\" /></Any>");

			Assert.Equal("1", table["One"]);
			Assert.Equal("2", table["Two"]);
		}

		[Fact]
		public void ClickedViewAppliesRatioOnOkOnlyAndKeepsItsBoundsInTheWindowInit()
		{
			FormGraph form = Open();
			PictureBox image = Get<PictureBox>(form, "ImageGraph");

			// A click off the graph opens no view, so Click returns null and the ratio stays the
			// same.
			Assert.Null(Click(form, image.Image.Height + 1, 1, "PushOK"));

			FormGraphView view = Click(form, 1, 2.5m, "PushOK");
			Assert.Equal(2.5f, form.TheGraph.Ratio);
			AssertFits(image, 2.5f);
			// The view's width is found in the window's Init under the view's name.
			Assert.Equal(view.Width, form.Init.GetInt32("FormGraphView.Width"));

			// Cancel leaves the ratio at 2.5 even though the box was set to 1.
			Click(form, 1, 1, "PushCancel");
			Assert.Equal(2.5f, form.TheGraph.Ratio);
			form.Close();
		}

		#endregion

		#region Language

		[Fact]
		public void LanguageElementSetsNamedTextsAndLeavesOthers()
		{
			XmlDocument document = new XmlDocument();

			document.LoadXml("<FormGraph Text=\"Graphe\"><MainFileClose Text=\"Fermer\" /><PushCancel Text=\"Annuler\" />" +
					"<TableMess><HintClick Text=\"Cliquez\" /></TableMess></FormGraph>");

			FormGraph form = new FormGraph(document.DocumentElement);

			Assert.Equal("Graphe", form.Text);
			Assert.Equal("Fermer", Get<ToolStripMenuItem>(form, "MainFileClose").Text);
			Assert.Equal("Annuler", Get<Button>(form, "PushCancel").Text);
			Assert.Equal("Cliquez", Get<CtrlStringTable>(form, "TableMess").Table["HintClick"]);
			// PushOK has no element, so it keeps its own text.
			Assert.Equal("OK", Get<Button>(form, "PushOK").Text);
		}

		#endregion

		#region Utility

		private static FormGraph Open()
		{
			FormGraph form = new FormGraph(FormGraphMode.ShowAsWindow);

			form.TheGraph.Description = "Squares";

			for (int x = 0; x <= 4; x++)
			{
				form.TheGraph.Points.Add(new PointF(x, x * x));
			}

			form.Show();
			// Runs the pending load and layout so the graph is drawn before the tests read it.
			Application.DoEvents();

			return form;
		}

		// Clicks the graph at (1, y); a view that opens gets the ratio and is ended with the button.
		private static FormGraphView Click(FormGraph form, int y, decimal ratio, string push)
		{
			FormGraphView view = null;
			// A WinForms timer ticks only while messages are pumped. So the tick can find the view
			// only if the mouse handler shows it inside a message loop, such as a modal one.
			// Setting the value and clicking the button then end the view before Call returns.
			Timer timer = new Timer();

			timer.Tick += (sender, e) =>
			{
				foreach (Form open in Application.OpenForms)
				{
					// Keeps the first view found among the open forms.
					view = view ?? open as FormGraphView;
				}

				if (view != null)
				{
					timer.Stop();
					Get<NumericUpDown>(view, "NumRatio").Value = ratio;
					Get<Button>(view, push).PerformClick();
				}
			};

			timer.Start();
			Call(form, "ImageGraph_MouseDown", Mouse(y));
			// Stops the timer when no view opened, so no tick runs later.
			timer.Stop();

			return view;
		}

		private static MouseEventArgs Mouse(int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, 1, y, 0);
		}

		private static void Call(object owner, string method, EventArgs e)
		{
			// The handlers get a null sender.
			owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, e });
		}

		private static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		// The drawn image fills the box on one side, at the ratio.
		private static void AssertFits(PictureBox box, float ratio)
		{
			Size drawn = box.Image.Size;

			Assert.True(drawn.Width <= box.Width && drawn.Height <= box.Height);
			Assert.True(drawn.Width == box.Width || drawn.Height == box.Height);
			// Compares to one decimal place, so 700 by 467 gives 1.499, which rounds to 1.5.
			Assert.Equal(ratio, drawn.Width / (double)drawn.Height, 1);
		}

		// Whether a corner of the frame, the centre, a point of the lower-left and one of the upper-left quarter are black.
		private static void AssertPixels(Bitmap image, params bool[] black)
		{
			Point[] points = { new Point(0, 0), new Point(20, 20), new Point(10, 30), new Point(10, 10) };

			for (int i = 0; i < black.Length; i++)
			{
				// Compares ARGB values, because GetPixel returns an unnamed colour that does not
				// equal the named Color.Black.
				Assert.Equal(black[i], image.GetPixel(points[i].X, points[i].Y).ToArgb() == Color.Black.ToArgb());
			}
		}

		#endregion
	}
}
