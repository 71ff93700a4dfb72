/*
 * Keeps Name=Value settings in a dictionary, reads and writes them as lines of a text file, and
 * uses them to restore and store a form's bounds under keys made of the form's Name, a dot and
 * Left, Top, Width or Height. FileLoad must run before FormLoad for saved bounds to apply, and
 * FormSave must run before FileSave for them to be written. When a Parent is set, every read and
 * write goes to the dictionary of the topmost ancestor.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Library
{
	public enum FormSizeMode
	{
		Center
	}

	public class FormSize
	{
		// Each axis takes that fraction of the screen's working area, centred on it: Center is the
		// only mode, so the modes are not kept.
		public FormSize(FormSizeMode the_x_mode, float the_width, FormSizeMode the_y_mode, float the_height)
		{
			Width = the_width;
			Height = the_height;
		}

		#region Data

		public float Width, Height;

		#endregion
	}

	// A settings file of Name=Value tokens. With a Parent its tokens are the parent's.
	public class InitFile
	{
		#region File

		public void FileLoad(string the_name)
		{
			// Clearing first means a missing file leaves no tokens at all, and with a Parent this
			// clears the shared dictionary.
			Tokens.Clear();

			if (File.Exists(the_name))
			{
				foreach (string line in File.ReadAllLines(the_name))
				{
					int index = line.IndexOf('=');

					// Lines with no '=' or starting with '=' are skipped; the value keeps any
					// later '=', so "a=b=c" gives a as "b=c", and a repeated name keeps its last
					// value.
					if (index > 0)
					{
						Tokens[line.Substring(0, index)] = line.Substring(index + 1);
					}
				}
			}
		}

		public void FileSave(string the_name)
		{
			List<string> lines = new List<string>();

			foreach (KeyValuePair<string, string> token in Tokens)
			{
				lines.Add(token.Key + "=" + token.Value);
			}

			File.WriteAllLines(the_name, lines);
		}

		#endregion

		#region Tokens

		public void TokenSet(string the_name, int the_value)
		{
			Tokens[the_name] = the_value.ToString();
		}

		public int GetInt32(string the_name)
		{
			string text;
			int value;

			if (Tokens.TryGetValue(the_name, out text) && Int32.TryParse(text, out value))
			{
				return value;
			}

			// A missing name or unparsable text such as "abc" both give 0.
			return 0;
		}

		#endregion

		#region Form

		public void FormLoad(Form the_form, FormSize the_size)
		{
			string name = the_form.Name + ".";

			// Only Width is checked, so a missing Left, Top or Height reads as 0.
			if (Tokens.ContainsKey(name + "Width"))
			{
				the_form.SetBounds(GetInt32(name + "Left"), GetInt32(name + "Top"),
						GetInt32(name + "Width"), GetInt32(name + "Height"));
			}
			else
			{
				Rectangle area = Screen.FromControl(the_form).WorkingArea;

				// The form's MinimumSize holds, so it is centred at the size that it takes.
				the_form.Size = new Size((int)(area.Width * the_size.Width), (int)(area.Height * the_size.Height));
				// With a working area 1920 wide at Left 0 and a Width fraction of 0.5, the form is
				// 960 wide at Left (1920 - 960) / 2 = 480.
				the_form.Location = new Point(area.Left + (area.Width - the_form.Width) / 2,
						area.Top + (area.Height - the_form.Height) / 2);
			}
		}

		public void FormSave(Form the_form)
		{
			string name = the_form.Name + ".";

			TokenSet(name + "Left", the_form.Left);
			TokenSet(name + "Top", the_form.Top);
			TokenSet(name + "Width", the_form.Width);
			TokenSet(name + "Height", the_form.Height);
		}

		#endregion

		#region Utility

		private Dictionary<string, string> Tokens
		{
			get
			{
				return Parent != null ? Parent.Tokens : the_tokens;
			}
		}

		#endregion

		#region Data

		public InitFile Parent;

		private Dictionary<string, string> the_tokens = new Dictionary<string, string>();

		#endregion
	}
}
