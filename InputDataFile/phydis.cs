/*
 * Reads a tab-separated map file, skips blank lines, and keeps the first four fields of each
 * remaining line as strings in PhyPosition, one row per line in file order.
 */
using System;
using System.Linq;
using System.IO;

namespace InputDataFile
{
    class Phydis
    {
        public string[,] PhyPosition;
        public void Inputmap(int PeoNum, int chrom, string mapfile)
        {
            string line;
            string[] numCol;
            char[] mapdelimiters = { '\t' };

            try
            {
                System.Collections.ArrayList array = new System.Collections.ArrayList();
                FileStream fin = new FileStream(mapfile, FileMode.Open);//读入图谱数据文件
                StreamReader din = new StreamReader(fin);
                
                // All non-blank lines are buffered first so that PhyPosition can be sized to the
                // exact count.
                line = din.ReadLine();

                while (line != null)
                {
                    if (line.Trim() != "")
                        array.Add(line);
                    line = din.ReadLine();
                }

                din.Close();//关闭输入流
                
                PhyPosition = new string[array.Count, 4];
                for (int i = 0; i < array.Count; i++)
                {
                        string x =(string)array[i];
                        numCol = x.Split(mapdelimiters);
                        // Each kept line needs at least four tab-separated fields; any fields
                        // after the fourth are dropped.
                        PhyPosition[i, 0] = numCol[0];
                        PhyPosition[i, 1] = numCol[1];
                        PhyPosition[i, 2] = numCol[2];
                        PhyPosition[i, 3] = numCol[3];
                }
            }
            catch (IOException e)
            {
                Console.WriteLine("An IO exception has been thrown!");
                Console.WriteLine(e.ToString());
                // PhyPosition is not assigned by this call after a read failure, and the method
                // returns once Enter is pressed.
                Console.ReadLine();
            }
        }
    }
}
