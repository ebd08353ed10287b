/*
 * Drops marker columns in which every non-missing sample is homozygous for the same allele,
 * rewriting fixed-path ped and map files. filter reads plink.ped into a string grid, copies the
 * six leading fields of each row, appends only the kept allele pairs and writes chr1New.ped. The
 * zero-based indices of dropped markers are collected in nonpolySNP, which then decides which
 * lines of plink.map are left out of chr1New.map.
 */
using System;
using System.IO;
using System.Collections;

namespace InputDataFile
{
    class nonpoly
    {
        public ArrayList nonpolySNP;
        public void filter()
        {
            // Both outputs are created, truncating any existing file, before any input is read, so
            // a failed read leaves them empty; each catch block closes them before returning.
            FileStream fs2 = new FileStream("C:\\data\\chr1New.ped", FileMode.Create);
            StreamWriter sw = new StreamWriter(fs2);
            FileStream fs4 = new FileStream("C:\\data\\chr1New.map", FileMode.Create);
            StreamWriter sw2 = new StreamWriter(fs4);



            nonpolySNP = new ArrayList();


            int i2, j2;
            String[,] tran;
            string line;
            string[] sArray;
            char[] charseparator = new char[] { ' ' };
            ArrayList list;
            ArrayList[] transSNPPED;

            try
            {
                i2 = 0;
                list = new ArrayList();

                FileStream sr = new FileStream("C:\\data\\plink.ped", FileMode.Open);

                StreamReader reader = new StreamReader(sr);
                line = reader.ReadLine();
                // The first line's field count fixes the column count for every row, so every
                // later row needs at least that many fields.
                sArray = line.Split(charseparator);
                j2 = sArray.Length;
                while (line != null)
                {

                    i2++;
                    list.Add(line);
                    line = reader.ReadLine();
                }
                reader.Close();


                tran = new string[i2, j2];
                transSNPPED = new ArrayList[i2];


                for (int i = 0; i < i2; i++)
                {
                    string tempstring1;
                    tempstring1 = (string)list[i];

                    sArray = tempstring1.Split(charseparator);  //对字符数组分割用split函数

                    for (int j = 0; j < j2; j++)
                        tran[i, j] = sArray[j];

                }






            }
            catch (IOException e)
            {
                Console.WriteLine("An IO exception has been thrown!");
                Console.WriteLine(e.ToString());
                Console.ReadLine();
                sw.Close();
                sw2.Close();
                return;
            }
            for (int j = 0; j < i2; j++)
            {
                transSNPPED[j] = new System.Collections.ArrayList();
                for (int i = 0; i < 6; i++)
                {
                    transSNPPED[j].Add(tran[j, i]);


                }


            }
            // Columns from 6 onward come in pairs, one pair per marker, so the marker index is
            // (j−6)/2.
            for (int j = 6; j < j2; j = j + 2)
            {
                int snp_to_one = 0;
                ArrayList snp_string = new ArrayList();

                // The reference allele is the first character of the first sample whose first
                // allele is not '0'. A column missing in every sample gets no reference.
                for (int i = 0; i < i2; i++)
                {
                    if (tran[i, j][0] != '0') { snp_string.Add(tran[i, j][0]); break; }

                }
                // snp_to_one counts samples until a non-missing sample differs from the reference
                // in either allele, which resets it to 0. Samples whose first allele is '0' are
                // passed over.
                for (int i = 0; i < i2; i++)
                {
                    snp_to_one++;
                    if (tran[i, j][0] != '0')
                    {

                        if (tran[i, j][0] == (char)snp_string[0] && tran[i, j + 1][0] == (char)snp_string[0])
                            continue;
                        else { snp_to_one = 0; break; }





                    }
                }


                // A mismatch leaves 0 and the marker is kept; otherwise the count reaches i2 and
                // the marker is dropped. For example, "A A","A A","0 0" gives 3 = i2 and is
                // dropped, while "A A","A G" gives 0 and is kept. An all-missing column is
                // dropped.
                if (snp_to_one < i2 - 1)
                {
                    for (int i = 0; i < i2; i++)
                    {
                        transSNPPED[i].Add(tran[i, j]);
                        transSNPPED[i].Add(tran[i, j + 1]);

                    }
                }
                else nonpolySNP.Add((j - 6) / 2);//记录下不满足的SNP位置；

            }

            for (int i = 0; i < i2; i++)
            {
                for (int j = 0; j < transSNPPED[i].Count; j++)
                {
                    // Fields are joined by single spaces, leaving a trailing space before each
                    // newline.
                    sw.Write(transSNPPED[i][j]);
                    sw.Write(" ");
                }

                sw.WriteLine();
            }
            sw.Close();




            //以下部分为map文件筛选
            try
            {
                list = new ArrayList();

                FileStream sr = new FileStream("C:\\data\\plink.map", FileMode.Open);
                StreamReader reader = new StreamReader(sr);
                line = reader.ReadLine();

                while (line != null)
                {

                    list.Add(line);
                    line = reader.ReadLine();
                }
                reader.Close();

                for (int i = 0; i < nonpolySNP.Count; i++)
                {

                    list.RemoveAt((int)nonpolySNP[i] - i);
                }
                for (int j = 0; j < list.Count; j++)
                {
                    sw2.WriteLine(list[j]);
                }
            }


            catch (IOException e)
            {
                Console.WriteLine("An IO exception has been thrown!");
                Console.WriteLine(e.ToString());
                Console.ReadLine();
                sw2.Close();
                return;
            }
            sw2.Close();


        }


    }














}
