/*
 * Helpers for pairwise marker analysis. CompareArrayList intersects two integer lists. CalLd
 * estimates two-marker haplotype frequencies with an EM loop for each pair of control columns,
 * then derives D, a normalized D kept in Dx, and r². shareInfo is a plain record of a shared
 * segment's boundaries, people, positions and p-value. CalLd counts only genotypes coded 0, 1 or
 * 2, treating 1 at both markers as the phase-ambiguous case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace InputDataFile
{
    class CompareArrayList
    {
        /// <summary>
        /// Returns each element of A that is found in B, in A's order; the inner break relies on B
        /// being ascending. For example, A={2,5} and B={1,2,3,5} gives {2,5}. A value equal to A[i]
        /// that appears twice in B is added twice.
        /// </summary>
        public System.Collections.Generic.List<int> Compareelement(System.Collections.Generic.List<int> A, System.Collections.Generic.List<int> B)
        {
            System.Collections.Generic.List<int> temp = new System.Collections.Generic.List<int>(); //Maintain a list of divisive points
            if (B == null) Console.WriteLine("xx");
           
            for (int i = 0; i < A.Count; i++)  //Compare an element with all elements from another sequences
            {
                  
                for (int j = 0; j < B.Count; j++)
                {
                  
                    if (A[i] == B[j]) { temp.Add(A[i]); }
                    if (A[i] < B[j]) break;
                

                }
             

            }
            return temp;
        }

    }

    class CalLd
    {
        /// <summary>
        /// Par is the share of double-heterozygous controls assigned to the AB/ab phase. After the
        /// call it holds the last pair's value, and so does r2.
        /// </summary>
        public double Par;
        public double[,] Dx;
        public double r2;
        public void CalComGroup(Inputdata x)
        {

           
            // Both pair loops stop before the last column, so Dx covers column indices 0 to
            // count−2.
            Dx = new double[x.controlData.GetUpperBound(1), x.controlData.GetUpperBound(1)];
            // com keeps one row per first marker i, so a later qualifying j overwrites that row.
            double[,] com = new double[((x.Tem-6)),6];
            int controls = x.controlData.GetUpperBound(0) + 1;
            for (int i = 0; i < x.controlData.GetUpperBound(1); ++i)
            {

                for (int j = (i + 1); j < x.controlData.GetUpperBound(1); ++j)
                {
                    double p00 = 0;
                    double p01 = 0;
                    double p10 = 0;
                    double p11 = 0;
                    double p20 = 0;
                    double p02 = 0;
                    double p21 = 0;
                    double p12 = 0;
                    double p22 = 0;

                    // Tallies the nine genotype combinations, where pXY counts controls with code
                    // X at i and Y at j. Other codes are not tallied, but controls still counts
                    // every row.
                    for (int k = 0; k < controls; k++)
                    {

                        if (x.controlData[k, i] == 0 && x.controlData[k, j] == 0)
                        { p00 = p00 + 1; }
                        if (x.controlData[k, i] == 0 && x.controlData[k, j] == 1)
                        { p01 = p01 + 1; }
                        if (x.controlData[k, i] == 1 && x.controlData[k, j] == 0)
                        { p10 = p10 + 1; }
                        if (x.controlData[k, i] == 1 && x.controlData[k, j] == 1)
                        { p11 = p11 + 1; }
                        if (x.controlData[k, i] == 0 && x.controlData[k, j] == 2)
                        { p02 = p02 + 1; }
                        if (x.controlData[k, i] == 2 && x.controlData[k, j] == 0)
                        { p20 = p20 + 1; }
                        if (x.controlData[k, i] == 2 && x.controlData[k, j] == 1)
                        { p21 = p21 + 1; }
                        if (x.controlData[k, i] == 2 && x.controlData[k, j] == 2)
                        { p22 = p22 + 1; }
                        if (x.controlData[k, i] == 1 && x.controlData[k, j] == 2)
                        { p12 = p12 + 1; }


                    }
                    // p30 counts allele copies at marker i from code 0 (two copies) and code 1
                    // (one copy); p3 does the same for marker j.
                    double p30 = (2 * p00 + 2 * p01 + p10 + 2 * p02 + p12 + p11) / (2 * controls);//等位基因A1的频率一列
                    double p3 = (2 * p00 + p01 + 2 * p10 + 2 * p20 + p21 + p11) / (2 * controls);//等位基因B1的频率一排

                    double PAB = 0.25;
                    double PAb = 0.25;
                    double PaB = 0.25;
                    double Pab = 0.25;
                    double temp = 0;
                    double min = 0;
                    Par = 0.5;


                    // Unambiguous genotypes give fixed haplotype counts and the p11 controls are
                    // split by Par; Par is then re-estimated from the new frequencies until it
                    // moves by at most 1e-6. With p11 = 0, Par has no effect and the loop ends on
                    // its second pass.
                    do
                    {
                        temp = Par;
                        PAB = (2 * p00 + p01 + p10 + p11 * Par) / (2 * controls);
                        PAb = (2 * p02 + p01 + p12 + p11 * (1 - Par)) / (2 * controls);
                        PaB = (2 * p20 + p10 + p21 + p11 * (1 - Par)) / (2 * controls);
                        Pab = (2 * p22 + p12 + p21 + p11 * Par) / (2 * controls);
                        Par = (PAB * Pab) / (PAB * Pab + PAb * PaB);

                    } while (Math.Abs(Par - temp) > 0.000001);
                    // For D > 0 the divisor is the smaller of p30(1−p3) and (1−p30)p3. For D < 0
                    // it is minus the smaller of p30·p3 and (1−p30)(1−p3), so Dx is non-negative
                    // either way.
                    double D = PAB * Pab - PAb * PaB;
                    if (D > 0)
                    {
                        if (p30 * (1 - p3) > (1 - p30) * p3) { min = (1 - p30) * p3; } else { min = p30 * (1 - p3); }

                    }
                    if (D < 0)
                    {
                        if (-p30 * p3 > -(1 - p30) * (1 - p3)) { min = -p30 * p3; } else { min = -(1 - p30) * (1 - p3); }

                    }
                    Dx[i, j] = D == 0 ? 0 : D / min;
                    r2 = D * D / (p30 * (1 - p30) * p3 * (1 - p3));

                    // Only pairs with r² of at least 0.1 store their indices and haplotype
                    // frequencies in com.
                    if (r2 < 0.1)//Noderived condition
                    { continue; }
                    else
                    {

                        com[i, 0] = i;
                        com[i, 1] = j;
                        com[i, 2] = PAB;
                        com[i, 3] = PAb;
                        com[i, 4] = PaB;
                        com[i, 5] = Pab;
                    }

                }


            }

        }
    }


    /// <summary>
    /// Plain data holder with public fields and no behaviour of its own.
    /// </summary>
    class shareInfo
    {
        public List<int> startend = new List<int>();
        public List<int> sharePerson = new List<int>();
        public int[] start_one;
        public int[] end_one;
        public string[] real_SNP = new string[2];
        public int chromsome;
        public ArrayList AParameter = new ArrayList();
        public ArrayList phydis = new ArrayList();
        public double Pvalue = 0;
        public ArrayList FID = new ArrayList();
        public ArrayList IID = new ArrayList();
    }

}
