/*
 * Reads a space-delimited genotype table in two passes. The first pass counts case rows (sixth
 * field 2) and control rows (sixth field 1), and the second fills one integer matrix per group
 * from the seventh field on. Case rows are then regrouped so that rows sharing a first-field value
 * sit together, with peoname kept in step. From both groups it derives rareP, and it hands both
 * matrices to Errorate when the error rate is nonzero.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;

namespace InputDataFile
{
    class Inputdata 
    {
        /// <summary>
        /// Case genotypes in file order; used only as the source for the regrouping into caseData.
        /// </summary>
        public int[,] caseData_temp;
        private int Case = 0;

        /// <summary>
        /// Case genotypes after regrouping; each case row of the file appears here exactly once.
        /// </summary>
        public int[,] caseData;

         private int Control = 0;

        public int[,] controlData;
        /// <summary>
        /// Rows whose sixth field is neither 1 nor 2 are left out of every count and matrix.
        /// </summary>
        public int PeoNum;
        /// <summary>
        /// Field count of the first data row, not counting the empty token a trailing space
        /// produces; the first six fields are not genotypes, so each matrix has Tem - 6 columns.
        /// </summary>
        public int Tem;


        public double[] rareP;

        /// <summary>
        /// Holds the first two fields of each case row, two entries per row.
        /// </summary>
        public System.Collections.ArrayList peoname = new System.Collections.ArrayList();

        public void data(int chrom, string pedfile,int errorrate)
        {
          
            int i, j;
            string line;
            //use space as delimiter
            char[] delimiters = { ' ' };
            string[] numCol;


            try
            {

                FileStream fs1 = new FileStream(pedfile, FileMode.Open);//读入pedfile数据文件
                StreamReader sr1 = new StreamReader(fs1);

                // The first line is treated as a header and is never parsed.
                line = sr1.ReadLine();//开始阅读第一行

                //读入第一行字符串line
                line = sr1.ReadLine();//开始阅读第二行
                //读入第二行字符串line
                //split the next read line using the specified delimiters
                while (line != null)
                {
                    numCol = line.Split(delimiters);
                    if (Convert.ToInt32(numCol[5]) == 1)
                    {
                        Control++;
                    }
                    else if (Convert.ToInt32(numCol[5]) == 2) Case++;
                    line = sr1.ReadLine();
                }
                sr1.Close();
                PeoNum =  Control + Case; //the numbers of peoples

                // The file is reopened because the matrices can only be sized once both counts are
                // known.
                FileStream fs3 = new FileStream(pedfile, FileMode.Open);//读入pedfile数据文件
                StreamReader sr3 = new StreamReader(fs3);

                line = sr3.ReadLine();//开始阅读第一行
                line = sr3.ReadLine();//开始阅读第二行
                numCol = line.Split(delimiters);

                //用最后一项是否空格作为判断条件
                if (numCol[numCol.Length - 1] == "")
                {
                    Tem = numCol.Length - 1;
                }
                else  Tem = numCol.Length;


                controlData = new int[Control, Tem - 6]; //Control markers 
                caseData_temp = new int[Case, Tem - 6]; //case markers
                caseData = new int[Case, Tem - 6];

                rareP = new double[Tem-6];
                int m, l,h;
                h = 0;
                l = 0;
                // The loop starts on the data row already read above, so that row is filled in
                // too.
                while (line != null )
                {
                    
                    numCol = line.Split(delimiters);

                        if (Convert.ToInt32(numCol[5]) == 2)
                        {
                            peoname.Add(numCol[0]);
                            peoname.Add(numCol[1]);
                            ////////输出基因位点到2D数组中，其中存在NA，则以1代替
                            for (j = 0; j < (Tem - 6); j++)
                            {
                                // NA is stored as 1, so a missing genotype also adds 1 to the
                                // rareP count.
                                if (numCol[j + 6] != "NA")
                                {
                                    caseData_temp[h, j] = Convert.ToInt32(numCol[j + 6]);
                                }
                                else caseData_temp[h, j] = 1;
                            }
                            h++;

                       }
                        if (Convert.ToInt32(numCol[5]) == 1)
                        {
                           
                            for (j = 0; j < (Tem - 6); j++)
                            {
                                if (numCol[j + 6] != "NA")
                                {
                                    controlData[l, j] = Convert.ToInt32(numCol[j + 6]);
                                }
                                else controlData[l, j] = 1;
                            }
                            l ++;      
                        }
                    line = sr3.ReadLine();
                }
                sr3.Close();

               

                // Each row not yet used is copied to the next caseData row, and the first later
                // row with the same first field follows it and is recorded in peocase. For
                // example, values A, B, A, B give the order 0, 2, 1, 3, and a row with no match
                // stays alone.
                ArrayList peocase = new ArrayList();
                ArrayList names = new ArrayList(); //peoname in the order of caseData
                int h1 = 0, h2, h3 = 0;
                for (h1 = 0; h1 <= caseData_temp.GetUpperBound(0); h1++)
                {
                    if (!(peocase.Contains(h1)))
                    {
                        for (j = 0; j <= caseData_temp.GetUpperBound(1); j++)
                        {
                            caseData[h3, j] = caseData_temp[h1, j];
                        }
                        names.AddRange(peoname.GetRange(2 * h1, 2));
                        h3++;
                    }
                    else continue;
                    for (h2 = h1 + 1; h2 <= caseData_temp.GetUpperBound(0); ++h2)
                    {
                        if (((string)peoname[2 * h1]).Equals(((string)peoname[2 * h2])))
                        {
                            for (j = 0; j <= caseData_temp.GetUpperBound(1); j++)
                            {
                                caseData[h3, j] = caseData_temp[h2, j];
                            }
                            names.AddRange(peoname.GetRange(2 * h2, 2));
                            h3++;
                            peocase.Add(h2);
                            break;
                        }
                    }
                }
                // From here on, entries 2r and 2r+1 of peoname belong to caseData row r.
                peoname = names;

                ////////////////////计算入组人里特定SNP的稀有突变等位基因概率
                int q;
               
                for (m = 0; m < (Tem - 6); m++)
                {
                    q = 0;
                    for (i = 0; i < Case; i++)
                    {
                        if ((caseData[i, m] == 2))
                        {
                            q = q + 2;
                        }
                        if ((caseData[i, m] == 1))
                        {
                            q = q + 1;
                        }
                    }
                    for (i = 0; i < Control; i++)
                    {
                        if ((controlData[i, m] == 2))
                        {
                            q = q + 2;
                        }
                        if ((controlData[i, m] == 1))
                        {
                            q = q + 1;
                        }
                    }
                    // A genotype of 2 adds 2, a 1 adds 1, and any other value adds nothing. For
                    // example, values 2, 1, 0 over three people give q = 3 and 3 / 3 / 2 = 0.5.
                    rareP[m] = (double)q / (Case+Control)/2;
                }
            }

            catch (IOException e)
            {
                Console.WriteLine("An IO exception has been thrown!");
                Console.WriteLine(e.ToString());
                // After Enter the method returns, which also skips the error-rate step.
                Console.ReadLine();
                return;
            }

            // Zero leaves both matrices as read; otherwise cases go to Errorate first, then
            // controls.
            if (errorrate != 0)
            {
                Errorate criterr = new Errorate();
                criterr.Iserror(errorrate, caseData);
                criterr.Iserror(errorrate, controlData);
            }

        }
    }
}
