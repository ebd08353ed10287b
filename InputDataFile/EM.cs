/*
 * Estimates the four two-SNP haplotype frequencies among the controls by expectation maximisation.
 * EmInfer counts the genotype pairs at SNP u and u+1 over every controlData row, skipping row v
 * when flag is 0. It then iterates: Par is the share of double heterozygotes (code 1 at both SNPs)
 * phased as AB/ab, while every other genotype pair splits into haplotypes unambiguously.
 */
using System;

namespace InputDataFile
{
    class EM//haplotype frequencies of SNP u and SNP u+1 in the controls, as in CalLd.CalComGroup
    {
        public double PAB;
        public double PAb;
        public double PaB;
        public double Pab;
        public void EmInfer(int u, int flag, Inputdata x, int v)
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
            double n = 0;
            for (int k = 0; k <= x.controlData.GetUpperBound(0); k++)
            {
                if (flag == 0 && k == v)//the control scored in the simulation leaves its own row out
                    continue;
                n++;
                int i = x.controlData[k, u];
                int j = x.controlData[k, u + 1];
                if (i == 0 && j == 0) p00++;
                if (i == 0 && j == 1) p01++;
                if (i == 1 && j == 0) p10++;
                if (i == 1 && j == 1) p11++;
                if (i == 0 && j == 2) p02++;
                if (i == 2 && j == 0) p20++;
                if (i == 2 && j == 1) p21++;
                if (i == 2 && j == 2) p22++;
                if (i == 1 && j == 2) p12++;
            }
            double temp = 0;
            double Par = 0.5;
            do
            {
                temp = Par;
                PAB = (2 * p00 + p01 + p10 + p11 * Par) / (2 * n);
                PAb = (2 * p02 + p01 + p12 + p11 * (1 - Par)) / (2 * n);
                PaB = (2 * p20 + p10 + p21 + p11 * (1 - Par)) / (2 * n);
                Pab = (2 * p22 + p12 + p21 + p11 * Par) / (2 * n);
                // Par is re-estimated from the new frequencies until it moves by at most 1e-6.
                // With no double heterozygote the frequencies do not depend on Par, so the second
                // pass ends the loop.
                Par = (PAB * Pab) / (PAB * Pab + PAb * PaB);
            } while (Math.Abs(Par - temp) > 0.000001);
        }
    }
}
