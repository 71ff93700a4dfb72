#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace Library
{
	// Reads <AnyRoot><Name Text="..." /></AnyRoot>: table["Name"] is that Text.
	public class StringTable
	{
		public StringTable(string the_xml)
		{
			XmlDocument document = new XmlDocument();

			document.LoadXml(the_xml);

			foreach (XmlElement child in document.DocumentElement.SelectNodes("*"))
			{
				texts[child.Name] = child.GetAttribute("Text");
			}
		}

		#region Properties

		public string this[string the_name]
		{
			get
			{
				return texts[the_name];
			}
		}

		#endregion

		#region Data

		private Dictionary<string, string> texts = new Dictionary<string, string>();

		#endregion
	}

	// A hidden control that holds a form's messages, so that a language element can replace them.
	public class CtrlStringTable : Control
	{
		#region Data

		public StringTable Table;

		#endregion
	}
}
