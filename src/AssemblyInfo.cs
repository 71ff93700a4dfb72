#region Using directives

using System;
using System.IO;

#endregion

namespace Library
{
	public class AssemblyInfo
	{
		#region Properties

		// The folder of the running program, with a trailing separator.
		public string RPath
		{
			get
			{
				return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			}
		}

		#endregion
	}
}
