/*
 * Opens the graph window on the first argument's file, else the program folder's Graph.txt.
 */
using System;
using System.Windows.Forms;

namespace Graphic_display
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Form1(args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory + "Graph.txt"));
		}
	}
}
