/*
 * Appends every line read from the stream to Result_SNP, then closes it; an IOException is printed
 * to the console, which then waits for input.
 */
using System;
using System.Collections;
using System.IO;

namespace Graphic_display
{
	class InputResult
	{
		public ArrayList Result_SNP = new ArrayList();

		public void Input(StreamReader sr)
		{
			try {
				string line;
				if ((line = sr.ReadLine()) != null) {
					do {
						Result_SNP.Add(line);
					} while ((line = sr.ReadLine()) != null);
				}
				sr.Close();
			}
			catch(IOException e)
			{
				Console.WriteLine ("An IO exception has been thrown!");
				Console.WriteLine(e.ToString());
				Console.ReadLine();
			}
		}
	}
}
