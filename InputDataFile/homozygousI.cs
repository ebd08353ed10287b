/*
 * Finds long homozygous stretches for individual kk in the genotype matrix tt, where code 1 marks
 * a heterozygous marker. The heterozygous positions split the markers into a leading stretch,
 * stretches between consecutive heterozygotes, and a trailing stretch. A stretch is recorded as a
 * start and end index in Extend[kk] when its length exceeds num_of_cut. cut_pattern "NUM" measures
 * length as a marker count, "cM" from PhyPosition column 2 and "MB" from column 3. Pairs are
 * appended in ascending order, and Pvalue.Onebyone reads them two at a time.
 */
using System;
using System.Collections;

namespace InputDataFile
{
    class homozygousI
    {
        public ArrayList Pure;
        public ArrayList Heterzygous;
        public ArrayList[] Extend;
        public void search(Inputdata x, int kk, int[,] tt, int flag, Phydis mm, string cut_pattern, double num_of_cut)
        {
           
            // Only Extend[kk] is created; other entries stay null.
            Extend = new ArrayList[tt.GetUpperBound(0) + 1];
            Extend[kk] = new ArrayList();
            Pure = new ArrayList();
            Heterzygous = new ArrayList();
            // Only columns 0 to x.Tem−7 are scanned for heterozygous markers.
            for (int i = 0; i < x.Tem - 6; i++)
            {
                if (tt[kk, i] == 1)//1 Represents Heterzygous and 0,2 represents purezygous
                    Heterzygous.Add(i);
            }
            // With no heterozygous marker nothing is recorded, so Extend[kk] stays empty even for
            // a fully homozygous row.
            if (Heterzygous.Count == 0)
                return;
            // The leading stretch covers indices 0 to Heterzygous[0]−1 and is kept only if it also
            // contains a code-2 marker. For NUM its length is Heterzygous[0]: a first heterozygote
            // at 8 with a cut of 5 records (0,7) if any of 0..7 is 2.
            if ((int)Heterzygous[0] != 0)
            {
                if (cut_pattern == "NUM")
                {
                    if ((int)Heterzygous[0] > num_of_cut)
                    {
                        for (int a = 0; a < (int)Heterzygous[0]; a++)
                        {
                            if (tt[kk, a] == 2)
                            {
                                Extend[kk].Add(0); Extend[kk].Add((int)Heterzygous[0] - 1);
                                break;
                            }
                        }
                    }
                }
                if (cut_pattern == "cM")
                {
                    // cM and MB compare the int-converted position of the stretch's last marker
                    // with that of marker 0.
                    if (Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[0] - 1, 2]) - Convert.ToInt32(mm.PhyPosition[0, 2]) > num_of_cut)
                    {
                        for (int a = 0; a < (int)Heterzygous[0]; a++)
                        {
                            if (tt[kk, a] == 2)
                            {
                                Extend[kk].Add(0); Extend[kk].Add((int)Heterzygous[0] - 1);
                                break;
                            }
                        }
                    }
                }
                if (cut_pattern == "MB")
                {
                    if (Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[0] - 1, 3]) - Convert.ToInt32(mm.PhyPosition[0, 3]) > num_of_cut)
                    {
                        for (int a = 0; a < (int)Heterzygous[0]; a++)
                        {
                            if (tt[kk, a] == 2)
                            {
                                Extend[kk].Add(0); Extend[kk].Add((int)Heterzygous[0] - 1);
                                break;
                            }
                        }
                    }
                }
            }
            // Each interior stretch runs from Heterzygous[a]+1 to Heterzygous[a+1]−1. For NUM its
            // length is its marker count: heterozygotes at 3 and 10 give 6 markers, so a cut of 5
            // records (4,9) when one of them is 2.
            for (int a = 0; a < Heterzygous.Count - 1; a++)
            {
                if (cut_pattern == "NUM")
                {
                    if ((int)Heterzygous[a + 1] - (int)Heterzygous[a] - 1 > num_of_cut)
                    {
                        for (int i = (int)Heterzygous[a] + 1; i < (int)Heterzygous[a + 1]; i++)
                        {
                            if (tt[kk, i] == 2)
                            {
                                Extend[kk].Add((int)Heterzygous[a] + 1); Extend[kk].Add((int)Heterzygous[a + 1] - 1); break;
                            }
                        }
                    }
                }
                if (cut_pattern == "cM")
                {
                    // cM and MB require the end index to exceed the start index, so stretches of a
                    // single marker are passed over before any position lookup.
                    if (((int)Heterzygous[a + 1] - 1) - ((int)Heterzygous[a] + 1) > 0)
                    {
                        if (Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[a + 1] - 1, 2]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[a] + 1, 2]) > num_of_cut)
                        {
                            for (int i = (int)Heterzygous[a] + 1; i < (int)Heterzygous[a + 1]; i++)
                            {
                                if (tt[kk, i] == 2)
                                {
                                    Extend[kk].Add((int)Heterzygous[a] + 1); Extend[kk].Add((int)Heterzygous[a + 1] - 1); break;
                                }
                            }
                        }
                    }
                }
                if (cut_pattern == "MB")
                {
                    if (((int)Heterzygous[a + 1] - 1) - ((int)Heterzygous[a] + 1) > 0)
                    {
                        if (Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[a + 1] - 1, 3]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[a] + 1, 3]) > num_of_cut)
                        {
                            for (int i = (int)Heterzygous[a] + 1; i < (int)Heterzygous[a + 1]; i++)
                            {
                                if (tt[kk, i] == 2)
                                {
                                    Extend[kk].Add((int)Heterzygous[a] + 1); Extend[kk].Add((int)Heterzygous[a + 1] - 1); break;
                                }
                            }
                        }
                    }
                }

            }
            // The trailing stretch runs from just after the last heterozygote to x.caseData's last
            // column, and unlike the others it needs no code-2 marker. For NUM its length is that
            // marker count: a last heterozygote at 90 and a last column of 99 gives 9.
            if ((int)Heterzygous[Heterzygous.Count - 1] != x.caseData.GetUpperBound(1))
            {
                if (cut_pattern == "NUM")
                {
                    if (x.caseData.GetUpperBound(1) - (int)Heterzygous[Heterzygous.Count - 1] > num_of_cut)
                    {
                        Extend[kk].Add((int)Heterzygous[Heterzygous.Count - 1] + 1);
                        Extend[kk].Add(x.caseData.GetUpperBound(1));
                    }
                }
                if (cut_pattern == "MB")
                {
                    if (Convert.ToInt32(mm.PhyPosition[x.caseData.GetUpperBound(1), 3]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[Heterzygous.Count - 1] + 1, 3]) > num_of_cut)
                    {
                        Extend[kk].Add((int)Heterzygous[Heterzygous.Count - 1] + 1);
                        Extend[kk].Add(x.caseData.GetUpperBound(1));
                    }
                }
                if (cut_pattern == "cM")
                {
                    if (Convert.ToInt32(mm.PhyPosition[x.caseData.GetUpperBound(1), 2]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[Heterzygous.Count - 1] + 1, 2]) > num_of_cut)
                    {
                        Extend[kk].Add((int)Heterzygous[Heterzygous.Count - 1] + 1);
                        Extend[kk].Add(x.caseData.GetUpperBound(1));
                    }
                }
            }
            
        }
    }
}
