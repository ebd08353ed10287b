/*
 * Loads one chromosome's genetic map table into Genetic_Dis, then turns each gap between
 * consecutive markers into a value in probability. InputCMdata must run first:
 * get_probabilityarray walks Genetic_Dis forward. In that table, column 0 is matched against the
 * positions in Phydis column 3, and column 2 supplies the map value. Each interval's map distance
 * d becomes T = d/10, and the value stored is T·e^−T, in the row for the chromosome minus one.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;

namespace InputDataFile
{
    class CMDATA//functions for converting bp to cM
    {
        /// <summary>
        /// Row i holds the three numeric fields of file line i. Row 0 is never parsed and stays all
        /// zero, so Genetic_Dis[0,2] is 0 in the interpolation below.
        /// </summary>
        public double[,] Genetic_Dis;
        public double[,] probability;

        public void InputCMdata(int chrom, string direction)
        {
            
            try
            {

                string line;
                string[] sArray;
                char[] charseparator = new char[] { ' ' };
                ArrayList list;

                list = new ArrayList();
                // direction is joined directly to the file name, so it must carry its own trailing
                // separator.
                FileStream sr = new FileStream(direction+"genetic_map_chr" + chrom + "_b36.txt", FileMode.Open);
               
                StreamReader reader = new StreamReader(sr);
                line = reader.ReadLine();
                while (line != null)
                {
                    list.Add(line);
                    line = reader.ReadLine();
                }
                reader.Close();
                Genetic_Dis = new double[list.Count, 3];

                // Starts at 1, so the first file line is never converted.
                for (int i = 1; i < list.Count; i++)
                {
                    string tempstring = (string)list[i];

                    sArray = tempstring.Split(charseparator);
                    Genetic_Dis[i, 0] = Convert.ToDouble(sArray[0]);
                    Genetic_Dis[i, 1] = Convert.ToDouble(sArray[1]);
                    Genetic_Dis[i, 2] = Convert.ToDouble(sArray[2]);
                }
            }


            catch (IOException e)
            {
                Console.WriteLine("An IO exception has been thrown!");
                Console.WriteLine(e.ToString());
                // After reporting the IO failure and waiting for a console line, the method
                // returns normally with Genetic_Dis unchanged.
                Console.ReadLine();
            }




        }
        public void get_probabilityarray(Phydis m,int chromosome)
        {
            int[] position=new int[m.PhyPosition.GetUpperBound(0)+1];
            // Has 23 rows, one per chromosome, and one column per gap between consecutive markers
            // (marker count minus one).
            probability = new double[23,m.PhyPosition.GetUpperBound(0)];
            // before and until are declared outside the interval loop, so if a scan sets neither,
            // the previous interval's value is reused.
            double before=0;
            double until=0;
            // mumRow is the map row where the next interval's scan resumes, so the map is walked
            // once forward across all intervals; this relies on both map rows and positions
            // ascending.
            int  mumRow = 0;
            
            for (int j = 0; j <= m.PhyPosition.GetUpperBound(0); j++)
            {
                position[j] = Convert.ToInt32(m.PhyPosition[j,3]);

            }   


            for (int k = 0; k < m.PhyPosition.GetUpperBound(0); k++)
            {
                int countColumn1 = 0;//避免Genetic_Dis[i, 0] != position[k]且前面没有赋值
                int countColumn2 = 0;//避免Genetic_Dis[i, 0] != position[k+1]
                int nextRow = mumRow;//position跳过“表中没有的值”
                
                for (int i = mumRow; i <= Genetic_Dis.GetUpperBound(0); i++)
                {
                    
                    if (Convert.ToInt32(Genetic_Dis[i, 0]) == position[k])
                    {
                        before = Genetic_Dis[i, 2];
                        countColumn1++;
                    }
                    if (Convert.ToInt32(Genetic_Dis[i, 0]) > position[k] && countColumn1 == 0)        //如果Genetic_Dis[i, 0] != position[k]且前面没有赋值
                    {
                        // No exact map row exists for the start marker, so the value is scaled
                        // linearly from row 0 through the first larger row. For example, a row
                        // value of 2.0 at position 1,000,000 gives 0.5 for position 250,000.
                        before = ((Genetic_Dis[i, 2] - Genetic_Dis[0, 2]) / Genetic_Dis[i, 0]) * position[k];
                        countColumn1++;

                    }
                    if (Convert.ToInt32(Genetic_Dis[i, 0]) == position[k + 1])
                    {
                        until = Genetic_Dis[i, 2];
                        countColumn2++;
                      
                       
                        // On an exact end match the next interval starts its scan at this same
                        // row, because position k+1 becomes its start.
                        nextRow = i;
                        break;

                    }
                    if (Convert.ToInt32(Genetic_Dis[i, 0]) > position[k + 1] && countColumn2 == 0)        //如果Genetic_Dis[i, 0] != position[k+1]且前面没有赋值
                    {
                        until=((Genetic_Dis[i, 2] - Genetic_Dis[0, 2]) / Genetic_Dis[i, 0]) * position[k+1];

                        nextRow = i - 1;//因为没找到位置，需要让nextRow跳过已经遍历的行；
                        break;
                    }
                }

                // T is the map distance divided by 10. For example, until − before = 5 gives T =
                // 0.5 and a stored value of 0.5·e^−0.5 ≈ 0.303.
                double T = 10 * (until - before) / 100;
                probability[chromosome - 1, k] = Math.Exp(-T) * T;
                // If the scan ended without a break, nextRow is still mumRow and the next interval
                // rescans from there.
                mumRow = nextRow;
            }
        }
    }   
}
