/*
 * Scores each homozygous segment of individual v; a.Extend[v] lists the segments as start/end
 * index pairs. A score starts at −log10 of the first marker's genotype frequency. It then adds
 * −log10 of an EM-derived conditional probability for each adjacent pair of homozygous genotypes
 * inside the segment. With flag 0, twice the score goes to nn. With flag 1, twice the score goes
 * to Aprameter and is passed through NomalDis with z, and −log10 of the result goes to nn.
 */
using System;

namespace InputDataFile
{
    class Pvalue
    {

        public double[] bn;
        public System.Collections.ArrayList PhyDist;
        public System.Collections.ArrayList start_position;
        public System.Collections.ArrayList end_position;
        /// <summary>
        /// dd is used as the numerator when an EM haplotype frequency is zero but its pair sum is
        /// not.
        /// </summary>
        public void Onebyone(homozygousI a, Inputdata x, int v, System.Collections.ArrayList nn, Phydis m, int[,] tt, int flag, Parmeter z, double dd, System.Collections.ArrayList Aprameter)
        {

            PhyDist = new System.Collections.ArrayList();
            start_position = new System.Collections.ArrayList();
            end_position = new System.Collections.ArrayList();

            int b = a.Extend[v].Count;
            // One slot per start/end pair; the extra slot stays zero.
            bn = new double[b / 2 + 1];


            // These values carry across markers and segments: when an EM pair sums to zero, the
            // previous conditional (initially 1) is reused.
            double PAB; double PAb; double PaB; double Pab;
            PAB = 1;
            PAb = 1;
            PaB = 1;
            Pab = 1;
            for (int j = 0; j < a.Extend[v].Count; j = j + 2)
            {
                int upperphy;
                int lowerphy;
                upperphy = Convert.ToInt32(m.PhyPosition[(int)a.Extend[v][j + 1], 3]);
                lowerphy = Convert.ToInt32(m.PhyPosition[(int)a.Extend[v][j], 3]);

                PhyDist.Add(upperphy - lowerphy);

                // Genotype 0 at the start marker uses 1−rareP and any other code uses rareP. For
                // example, rareP = 0.1 with code 2 gives 1.0.
                if (tt[v, (int)a.Extend[v][j]] == 0)
                    bn[j / 2] = -Math.Log10(1 - x.rareP[((int)a.Extend[v][j])]);
                else bn[j / 2] = -Math.Log10(x.rareP[((int)a.Extend[v][j])]);
                for (int u = ((int)a.Extend[v][j]); u <= (int)a.Extend[v][j + 1]; u++)
                {
                    // Markers near the last case column are skipped, which keeps u+1 inside the
                    // genotype row.
                    if (u < x.caseData.GetUpperBound(1) - 1)
                    {
                        EM em = new EM();
                        em.EmInfer(u, flag, x, v);

                        // PAB becomes PAB/(PAB+PAb), the chance of B given A, with dd replacing a
                        // zero count. PaB and Pab are normalised the same way against their own
                        // pair.
                        if (em.PAB == 0 && em.PAB + em.PAb != 0) PAB = dd / (em.PAB + em.PAb);
                        if (em.PAB != 0) PAB = em.PAB / (em.PAB + em.PAb);

                        if (em.PAb == 0 && em.PAB + em.PAb != 0) PAb = dd / (em.PAB + em.PAb);
                        if (em.PAb != 0) PAb = em.PAb / (em.PAB + em.PAb);

                        if (em.PaB == 0 && em.PaB + em.Pab != 0) PaB = dd / (em.PaB + em.Pab);
                        if (em.PaB != 0) PaB = em.PaB / (em.PaB + em.Pab);


                        if (em.Pab == 0 && em.PaB + em.Pab != 0) Pab = dd / (em.PaB + em.Pab);
                        if (em.Pab != 0) Pab = em.Pab / (em.PaB + em.Pab);

                        // Only 0/2 combinations add a term; a code 1 at u or u+1 adds nothing. For
                        // example, a conditional of 0.5 adds 0.301, so 1.0 becomes 1.301, and flag
                        // 0 then appends 2.602.
                        if (tt[v, u] == 0 && tt[v, u + 1] == 0) bn[j / 2] = bn[j / 2] - Math.Log10(PAB);
                        if (tt[v, u] == 0 && tt[v, u + 1] == 2) bn[j / 2] = bn[j / 2] - Math.Log10(PAb);
                        if (tt[v, u] == 2 && tt[v, u + 1] == 0) bn[j / 2] = bn[j / 2] - Math.Log10(PaB);
                        if (tt[v, u] == 2 && tt[v, u + 1] == 2) bn[j / 2] = bn[j / 2] - Math.Log10(Pab);
                    }
                }
                if (flag == 0) { nn.Add(2 * bn[j / 2]); }
                if (flag == 1)
                {
                    NomalDis b1 = new NomalDis();
                    double p = b1.Normal(z, 2 * bn[j / 2]);
                    Aprameter.Add(2 * bn[j / 2]);
                    nn.Add(-Math.Log10(p));
                }
            }




        }

    }
}
