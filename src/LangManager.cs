#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace Library
{
	// A hidden control that keeps the types of the forms that its form opens, whose texts belong
	// with its own.
	public class CtrlLangDocument : Control
	{
		public void Add(Type the_type)
		{
			types.Add(the_type);
		}

		#region Data

		private List<Type> types = new List<Type>();

		#endregion
	}

	public static class LangManager
	{
		// The element's Text is the form's title; each child names a control, menu item or
		// CtrlStringTable of the form, anywhere in it, and gives it its text or messages.
		public static void PushControl(XmlElement the_element, Form the_form)
		{
			the_form.Text = the_element.GetAttribute("Text");

			PushControls(the_element, the_form.Controls);
		}

		#region Utility

		private static void PushControls(XmlElement the_element, Control.ControlCollection the_controls)
		{
			foreach (Control control in the_controls)
			{
				XmlElement child = the_element[control.Name];

				if (child != null)
				{
					if (control is CtrlStringTable)
					{
						((CtrlStringTable)control).Table = new StringTable(child.OuterXml);
					}
					else
					{
						control.Text = child.GetAttribute("Text");
					}
				}

				if (control is ToolStrip)
				{
					PushItems(the_element, ((ToolStrip)control).Items);
				}

				PushControls(the_element, control.Controls);
			}
		}

		// Mono's ToolStripItemCollection.Find does not look into drop-down items, so they are walked here.
		private static void PushItems(XmlElement the_element, ToolStripItemCollection the_items)
		{
			foreach (ToolStripItem item in the_items)
			{
				XmlElement child = the_element[item.Name];

				if (child != null)
				{
					item.Text = child.GetAttribute("Text");
				}

				if (item is ToolStripDropDownItem)
				{
					PushItems(the_element, ((ToolStripDropDownItem)item).DropDownItems);
				}
			}
		}

		#endregion
	}
}
