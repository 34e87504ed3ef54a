using System;
using System.Windows.Forms;

namespace CRR_Manager
{
	/// <summary>
	/// The program's start: creates the main form and runs it.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new CRRManager());
		}
	}
}
