/*
 * Lets the user change TheGraph's Ratio in a small fixed dialog. On load, Init places the form and
 * the number box takes the current ratio. On closing, the box's value is written back only when
 * the dialog ended with OK, and then Init saves the form.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Library
{
	public class FormGraphView : Form
	{
		#region GUI

		private Label LabelRatio;
		private NumericUpDown NumRatio;
		private Button PushOK;
		private Button PushCancel;

		private void InitializeComponent()
		{
			this.LabelRatio = new Label();
			this.NumRatio = new NumericUpDown();
			this.PushOK = new Button();
			this.PushCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.NumRatio)).BeginInit();
			this.SuspendLayout();
			// 
			// LabelRatio
			// 
			this.LabelRatio.Location = new Point(8, 10);
			this.LabelRatio.Name = "LabelRatio";
			this.LabelRatio.Size = new Size(72, 16);
			this.LabelRatio.Text = "Ratio";
			// 
			// NumRatio
			// 
			this.NumRatio.DecimalPlaces = 2;
			this.NumRatio.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.NumRatio.Location = new Point(84, 8);
			this.NumRatio.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.NumRatio.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			this.NumRatio.Name = "NumRatio";
			this.NumRatio.Size = new Size(72, 20);
			this.NumRatio.TabIndex = 0;
			// 
			// PushOK
			// 
			this.PushOK.DialogResult = DialogResult.OK;
			this.PushOK.Location = new Point(8, 40);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new Size(75, 23);
			this.PushOK.TabIndex = 1;
			this.PushOK.Text = "OK";
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = DialogResult.Cancel;
			this.PushCancel.Location = new Point(88, 40);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new Size(75, 23);
			this.PushCancel.TabIndex = 2;
			this.PushCancel.Text = "Cancel";
			// 
			// FormGraphView
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.PushCancel;
			this.ClientSize = new Size(172, 72);
			this.Controls.Add(this.LabelRatio);
			this.Controls.Add(this.NumRatio);
			this.Controls.Add(this.PushOK);
			this.Controls.Add(this.PushCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(180, 100);
			this.Name = "FormGraphView";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "View";
			this.Load += new EventHandler(this.FormGraphView_Load);
			this.FormClosing += new FormClosingEventHandler(this.FormGraphView_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.NumRatio)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		public FormGraphView()
		{
			InitializeComponent();

			Init = new InitFile();
		}

		#region Events

		private void FormGraphView_Load(object sender, EventArgs e)
		{
			Init.FormLoad(this, new FormSize(FormSizeMode.Center, 0.15f, FormSizeMode.Center, 0.1f));

			// TheGraph must be set before the form loads, and its Ratio must lie between 0.1 and
			// 10, or this assignment throws.
			NumRatio.Value = (decimal)TheGraph.Ratio;
		}

		private void FormGraphView_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				TheGraph.Ratio = (float)NumRatio.Value;
			}

			Init.FormSave(this);
		}

		#endregion

		#region Data

		public InitFile Init;
		public Graph TheGraph;

		#endregion
	}
}
