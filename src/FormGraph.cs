/*
 * Shows a Graph as a scaled image beside a read-only text box holding its description, in a form
 * that runs either as a plain window or as an OK/Cancel dialog. On load the form restores its size
 * and splitter position from an init file and renders the image; on closing it writes them back.
 * The image is rebuilt by calling DisplayOff then DisplayOn whenever the picture box resizes, or
 * when the view dialog opened by clicking the image returns OK. Hovering over the drawn area shows
 * a delayed hint popup.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

using Library;

#endregion

namespace Library
{
	public enum FormGraphMode
	{
		ShowAsWindow,
		ShowAsDialog
	}

	public class FormGraph : Form
	{
		#region GUI

		private System.ComponentModel.IContainer components;
		private Panel PanelGraph;
		private Splitter SplitMain;
		private TextBox TextGraph;
		private MenuStrip MenuMain;
		private PictureBox ImageGraph;
		private ToolStripMenuItem MainFile;
		private ToolStripMenuItem MainFilePrint;
		private ToolStripSeparator MainFileLine0;
		private ToolStripMenuItem MainFileClose;
		private CtrlStringTable TableMess;
		private CtrlLangDocument LangDocument;
		private Panel PanelPush;
		private Button PushCancel;
		private Button PushOK;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.PanelGraph = new Panel();
			this.ImageGraph = new PictureBox();
			this.SplitMain = new Splitter();
			this.TextGraph = new TextBox();
			this.MenuMain = new MenuStrip();
			this.MainFile = new ToolStripMenuItem();
			this.MainFilePrint = new ToolStripMenuItem();
			this.MainFileLine0 = new ToolStripSeparator();
			this.MainFileClose = new ToolStripMenuItem();
			this.TableMess = new CtrlStringTable();
			this.LangDocument = new CtrlLangDocument();
			this.PanelPush = new Panel();
			this.PushCancel = new Button();
			this.PushOK = new Button();
			this.PanelGraph.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ImageGraph)).BeginInit();
			this.MenuMain.SuspendLayout();
			this.PanelPush.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelGraph
			// 
			this.PanelGraph.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.PanelGraph.Controls.Add(this.ImageGraph);
			this.PanelGraph.Controls.Add(this.SplitMain);
			this.PanelGraph.Controls.Add(this.TextGraph);
			this.PanelGraph.Location = new Point(4, 28);
			this.PanelGraph.Name = "PanelGraph";
			this.PanelGraph.Size = new Size(584, 348);
			this.PanelGraph.TabIndex = 1;
			// 
			// ImageGraph
			// 
			this.ImageGraph.Dock = DockStyle.Fill;
			this.ImageGraph.Location = new Point(168, 0);
			this.ImageGraph.Name = "ImageGraph";
			this.ImageGraph.Size = new Size(416, 348);
			this.ImageGraph.TabIndex = 2;
			this.ImageGraph.TabStop = false;
			this.ImageGraph.MouseLeave += new EventHandler(this.ImageGraph_MouseLeave);
			this.ImageGraph.MouseMove += new MouseEventHandler(this.ImageGraph_MouseMove);
			this.ImageGraph.MouseDown += new MouseEventHandler(this.ImageGraph_MouseDown);
			this.ImageGraph.SizeChanged += new EventHandler(this.ImageGraph_SizeChanged);
			// 
			// SplitMain
			// 
			this.SplitMain.BorderStyle = BorderStyle.Fixed3D;
			this.SplitMain.Location = new Point(160, 0);
			this.SplitMain.MinExtra = 400;
			this.SplitMain.MinSize = 160;
			this.SplitMain.Name = "SplitMain";
			this.SplitMain.Size = new Size(8, 348);
			this.SplitMain.TabIndex = 1;
			this.SplitMain.TabStop = false;
			// 
			// TextGraph
			// 
			this.TextGraph.AcceptsReturn = true;
			this.TextGraph.Dock = DockStyle.Left;
			this.TextGraph.Location = new Point(0, 0);
			this.TextGraph.Multiline = true;
			this.TextGraph.Name = "TextGraph";
			this.TextGraph.ReadOnly = true;
			this.TextGraph.ScrollBars = ScrollBars.Vertical;
			this.TextGraph.Size = new Size(160, 348);
			this.TextGraph.TabIndex = 0;
			// 
			// MenuMain
			// 
			this.MenuMain.Items.AddRange(new ToolStripItem[] {
            this.MainFile});
			this.MenuMain.Location = new Point(0, 0);
			this.MenuMain.Name = "MenuMain";
			this.MenuMain.Size = new Size(592, 24);
			this.MenuMain.TabIndex = 0;
			this.MenuMain.Text = "menuStrip1";
			// 
			// MainFile
			// 
			this.MainFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainFilePrint,
            this.MainFileLine0,
            this.MainFileClose});
			this.MainFile.Name = "MainFile";
			this.MainFile.Size = new Size(35, 20);
			this.MainFile.Text = "File";
			this.MainFilePrint.Enabled = false;
			// 
			// MainFilePrint
			// 
			this.MainFilePrint.Name = "MainFilePrint";
			this.MainFilePrint.Size = new Size(111, 22);
			this.MainFilePrint.Text = "Print";
			this.MainFilePrint.Click += new EventHandler(this.MainFilePrint_Click);
			// 
			// MainFileLine0
			// 
			this.MainFileLine0.Name = "MainFileLine0";
			this.MainFileLine0.Size = new Size(108, 6);
			// 
			// MainFileClose
			// 
			this.MainFileClose.Name = "MainFileClose";
			this.MainFileClose.Size = new Size(111, 22);
			this.MainFileClose.Text = "Close";
			this.MainFileClose.Click += new EventHandler(this.MainFileClose_Click);
			// 
			// TableMess
			// 
			this.TableMess.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.TableMess.Location = new Point(480, 384);
			this.TableMess.Name = "TableMess";
			this.TableMess.Size = new Size(52, 16);
			this.TableMess.TabIndex = 3;
			this.TableMess.Table = new StringTable("<StringTable><HintClick Text=\"Click the graph to adjust the view.\" /></StringTab" +
					"le>");
			this.TableMess.TabStop = false;
			this.TableMess.Visible = false;
			// 
			// LangDocument
			// 
			this.LangDocument.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.LangDocument.Location = new Point(536, 384);
			this.LangDocument.Name = "LangDocument";
			this.LangDocument.Size = new Size(52, 16);
			this.LangDocument.TabIndex = 4;
			this.LangDocument.TabStop = false;
			this.LangDocument.Visible = false;
			// 
			// PanelPush
			// 
			this.PanelPush.Anchor = AnchorStyles.Bottom;
			this.PanelPush.Controls.Add(this.PushCancel);
			this.PanelPush.Controls.Add(this.PushOK);
			this.PanelPush.Location = new Point(220, 380);
			this.PanelPush.Name = "PanelPush";
			this.PanelPush.Size = new Size(156, 24);
			this.PanelPush.TabIndex = 2;
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = DialogResult.Cancel;
			this.PushCancel.Location = new Point(80, 0);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new Size(75, 23);
			this.PushCancel.TabIndex = 1;
			this.PushCancel.Text = "Cancel";
			this.PushCancel.UseVisualStyleBackColor = true;
			// 
			// PushOK
			// 
			this.PushOK.DialogResult = DialogResult.OK;
			this.PushOK.Location = new Point(0, 0);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new Size(75, 23);
			this.PushOK.TabIndex = 0;
			this.PushOK.Text = "OK";
			this.PushOK.UseVisualStyleBackColor = true;
			// 
			// FormGraph
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.PushCancel;
			this.ClientSize = new Size(592, 406);
			this.Controls.Add(this.PanelPush);
			this.Controls.Add(this.LangDocument);
			this.Controls.Add(this.TableMess);
			this.Controls.Add(this.PanelGraph);
			this.Controls.Add(this.MenuMain);
			this.MainMenuStrip = this.MenuMain;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(600, 400);
			this.Name = "FormGraph";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Graph";
			this.Deactivate += new EventHandler(this.FormGraph_Deactivate);
			this.Load += new EventHandler(this.FormGraph_Load);
			this.FormClosing += new FormClosingEventHandler(this.FormGraph_FormClosing);
			this.PanelGraph.ResumeLayout(false);
			this.PanelGraph.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ImageGraph)).EndInit();
			this.MenuMain.ResumeLayout(false);
			this.MenuMain.PerformLayout();
			this.PanelPush.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion

		/// <summary>
		/// Builds the form and passes it to LangManager.PushControl with the element; this
		/// constructor sets none of the init file, graph, popup or mouse fields.
		/// </summary>
		public FormGraph(XmlElement e)
		{
			InitializeComponent();

			LangDocument.Add(typeof(FormGraphView));
			LangManager.PushControl(e, this);
		}

		public FormGraph(FormGraphMode the_mode)
		{
			InitializeComponent();

			LangDocument.Add(typeof(FormGraphView));

			// Initialize

			AssemblyInfo info = new AssemblyInfo();

			IName = info.RPath + "LibFormGraph.Init";
			Init = new InitFile();

			this.the_mode = the_mode;

			switch (the_mode)
			{
				case FormGraphMode.ShowAsWindow:

					// Window mode drops the OK/Cancel panel; dialog mode hides the control box and
					// removes Close and its separator from the File menu, so the buttons end the
					// dialog.
					this.Controls.Remove(PanelPush);

					break;

				case FormGraphMode.ShowAsDialog:

					ControlBox = false;
					MainFile.DropDown.Items.Remove(MainFileLine0);
					MainFile.DropDown.Items.Remove(MainFileClose);

					break;
			}

			// Data

			TheGraph = new Graph();

			// Timers

			T_Popup = new TipPopup();

			// The popup appears T_Offset pixels right of and below the screen cursor position;
			// T_On and T_Off go to DisplayTimer unchanged.
			T_Offset = 24;
			T_On = 10;
			T_Off = 200;

			// -1 marks no remembered position, so the next move event always counts as a change.
			XMouse = -1;
			YMouse = -1;
		}

		#region Events

		#region Properties

		public FormGraphMode TheMode
		{
			get
			{
				return the_mode;
			}
		}

		#endregion

		#region Form

		private void FormGraph_Load(object sender, EventArgs e)
		{
			Init.FileLoad(IName);

			Init.FormLoad(this, new FormSize(FormSizeMode.Center, 0.75f, FormSizeMode.Center, 0.75f));

			// The splitter is restored before DisplayOn so the first image is sized for the
			// restored layout.
			SplitMain.SplitPosition = Init.GetInt32("SplitPos");

			DisplayOn();

			TextGraph.Text = TheGraph.Description;
			TextGraph.Select(0, 0); //  Necessary since the text is up above a bit
		}

		private void FormGraph_FormClosing(object sender, FormClosingEventArgs e)
		{
			DisplayOff();

			// Saved after DisplayOff has disposed the image.
			Init.TokenSet("SplitPos", SplitMain.SplitPosition);

			Init.FormSave(this);
			Init.FileSave(IName);
		}

		private void FormGraph_Deactivate(object sender, EventArgs e)
		{
			T_Popup.DisplayOff();

			XMouse = -1;
			YMouse = -1;
		}

		#endregion

		#region Menu

		private void MainFilePrint_Click(object sender, EventArgs e)
		{
		}

		private void MainFileClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region Image

		private void ImageGraph_MouseMove(object sender, MouseEventArgs e)
		{
			// Display tooltip if it is on image
			// Only if the mouse position has changed

			if (XMouse != e.X || YMouse != e.Y)
			{
				XMouse = e.X;
				YMouse = e.Y;

				T_Popup.DisplayOff();

				if (ImageGraph.Image != null)
				{
					// The drawn image can be smaller than the box because its ratio is kept, so
					// only points inside the image count.
					if (e.X < ImageGraph.Image.Size.Width)
					{
						if (e.Y < ImageGraph.Image.Size.Height)
						{
							String Message = TableMess.Table["HintClick"];

							T_Popup.DisplayTimer(true, this, Message,
									Cursor.Position.X + T_Offset, Cursor.Position.Y + T_Offset,
									T_On, T_Off);
						}
					}
				}
			}
		}

		private void ImageGraph_MouseDown(object sender, MouseEventArgs e)
		{
			if (ImageGraph.Image != null)
			{
				if (e.X < ImageGraph.Image.Size.Width)
				{
					if (e.Y < ImageGraph.Image.Size.Height)
					{
						FormGraphView View = new FormGraphView();

						// The view shares this form's Graph object, so changes made in it show up
						// when the image is redrawn on OK.
						View.Init.Parent = Init;

						View.TheGraph = TheGraph;

						if (View.ShowDialog(this) == DialogResult.OK)
						{
							DisplayOff();
							DisplayOn();
						}

						View.Dispose();
					}
				}
			}
		}

		private void ImageGraph_MouseLeave(object sender, EventArgs e)
		{
			T_Popup.DisplayOff();

			XMouse = -1;
			YMouse = -1;
		}

		private void ImageGraph_SizeChanged(object sender, EventArgs e)
		{
			if (ImageGraph.Visible)
			{
				DisplayOff();
				DisplayOn();
			}
		}

		#endregion

		#endregion

		#region Utility

		private void DisplayOff()
		{
			// Clear image box

			if (ImageGraph.Image != null)
			{
				ImageGraph.Image.Dispose();
				ImageGraph.Image = null;
			}
		}

		private void DisplayOn()
		{

			// Draws only when no image is present, so a redraw needs DisplayOff first.
			if (ImageGraph.Image == null)
			{
				// The image

				// Load the image within these bounds, maintaining the
				// proper ratio of width to heigh

				int width, height;

				width = ImageGraph.Size.Width;
				height = ImageGraph.Size.Height;

				// Fits the largest box of the graph's ratio: with Ratio 2, an 800x300 box gives
				// 600x300, while a 400x300 box gives 400x200.
				if (width > (int)(height * TheGraph.Ratio))
				{
					width = (int)(height * TheGraph.Ratio);
				}
				else
				{
					height = (int)(width / TheGraph.Ratio);
				}

				Cursor = Cursors.WaitCursor;

				ImageGraph.Image = TheGraph.Draw(width, height);

				Cursor = Cursors.Default;
			}
		}

		#endregion

		#region Data

		private string IName;
		public InitFile Init;

		private FormGraphMode the_mode;
		public Graph TheGraph;

		private TipPopup T_Popup;
		private int T_Offset;
		private int T_On, T_Off;

		private int XMouse, YMouse;

		#endregion
	}
}
