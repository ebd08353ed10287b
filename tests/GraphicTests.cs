/*
 * Builds the graph window on a three-row result file and checks the per-SNP maxima and the
 * chromosome list. It then renders the chosen chromosome's panel into a bitmap and looks for a
 * dark blue pixel of the line.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Graphic_display;
using Xunit;

namespace Tests
{
    public class GraphicTests
    {
        [Fact]
        public void The_window_draws_the_highest_value_over_each_SNP_of_the_chosen_chromosome()
        {
            string path = Path.GetTempFileName();
            // Rows are rank, chromosome, start, end and value. The second row's text stands for
            // 200, and the two chromosome 1 regions overlap at SNPs 3 and 4.
            File.WriteAllText(path, "1\t1\t2\t4\t3.5\n2\t1\t3\t6\t-Log(P) bigger than 200\n3\t2\t0\t2\t1.25\n");
            try
            {
                using (Form1 form = new Form1(path))
                {
                    Assert.Equal(new[] { 0, 0, 3.5, 200, 200, 200, 200 }, form.SNP_information[0]);
                    Assert.Equal(new[] { 1.25, 1.25, 1.25 }, form.SNP_information[1]);
                    Assert.Equal(new object[] { 1, 2 }, form.chromosome.Items.Cast<object>());

                    // Setting a client size gives the filled panel a nonzero area to render.
                    form.ClientSize = new Size(300, 200);
                    form.chromosome.SelectedIndex = 1;
                    using (Bitmap bmp = new Bitmap(form.graph.Width, form.graph.Height))
                    {
                        form.graph.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                        bool line = false;
                        for (int x = 0; x < bmp.Width; x++)
                            for (int y = 0; y < bmp.Height; y++)
                                line |= bmp.GetPixel(x, y).ToArgb() == Color.DarkBlue.ToArgb();
                        Assert.True(line);
                    }
                }
            }
            finally { File.Delete(path); }
        }
    }
}
