/*
 * Reads a ranked result file into per-chromosome arrays that hold, for each SNP index, the highest
 * value of the regions covering it, then shows one chromosome at a time. The constructor fills
 * SNP_information, max_value and the chromosome list before it wires the controls. Each paint
 * passes the selected chromosome's array to Draw_graph, scaled by panel height over max_value.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Graphic_display
{
	class Form1 : Form
	{
		public double[][] SNP_information = new double[0][];
		public double max_value = 0;
		public ComboBox chromosome = new ComboBox();
		public Panel graph = new Panel();

		public Form1(string path)
		{
			InputResult result = new InputResult();
			result.Input(new StreamReader(path));
			// rank, chromosome, start SNP, end SNP, -log10 P: each SNP keeps the highest value of the regions over it
			for (int i = 0; i < result.Result_SNP.Count; i++)
			{
				string[] row = ((string)result.Result_SNP[i]).Split('\t');
				int chr = Convert.ToInt32(row[1]);
				int end = Convert.ToInt32(row[3]);
				double value = row[4] == "-Log(P) bigger than 200" ? 200 : Convert.ToDouble(row[4]);
				if (chr > SNP_information.Length) Array.Resize(ref SNP_information, chr);
				// Array.Resize creates the array when it is null, and here it only grows it,
				// keeping what is stored: a region over SNPs 2-4 gives length 5, and a later one
				// over 3-6 grows it to 7.
				if (SNP_information[chr - 1] == null || SNP_information[chr - 1].Length <= end) Array.Resize(ref SNP_information[chr - 1], end + 1);
				for (int s = Convert.ToInt32(row[2]); s <= end; s++)
				{
					SNP_information[chr - 1][s] = Math.Max(SNP_information[chr - 1][s], value);
				}
				max_value = Math.Max(max_value, value);
				if (!chromosome.Items.Contains(chr)) chromosome.Items.Add(chr);
			}

			graph.Dock = DockStyle.Fill;
			graph.Paint += graph_Paint;
			graph.Resize += (sender, e) => graph.Invalidate();
			chromosome.Dock = DockStyle.Top;
			chromosome.DropDownStyle = ComboBoxStyle.DropDownList;
			chromosome.SelectedIndexChanged += (sender, e) => graph.Invalidate();
			Controls.Add(graph);
			Controls.Add(chromosome);
			if (chromosome.Items.Count > 0) chromosome.SelectedIndex = 0;
		}

		void graph_Paint(object sender, PaintEventArgs e)
		{
			if (chromosome.SelectedItem != null)
				new Draw_graph().draw_line((int)chromosome.SelectedItem, graph.Height, graph.Width, e, SNP_information, graph.Height / max_value);
		}
	}
}
