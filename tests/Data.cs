using System;
using System.IO;
using System.Diagnostics;
using System.Text;

namespace Tests
{
    // Writes a small chr1.raw / chr1.map pair: 40 controls (or as many as asked), each with one homozygous stretch of its own
    // and the first three with one more that they share, then the patients; every stretch a patient carries holds the same genotypes in all its carriers.
    static class Data
    {
        public const int SNPs = 300;

        public static void Write(string dir, string[] fid, string[] iid, int[][] carried, int controls = 40)
        {
            // The fixed seed makes every call write the same files. Tests that run the program
            // twice on one dataset compare scores across the runs.
            Random ra = new Random(7);
            double[] freq = new double[SNPs];
            // Allele frequencies lie between 0.2 and 0.5.
            for (int s = 0; s < SNPs; s++) freq[s] = 0.2 + 0.3 * ra.NextDouble();
            int[] shared = Haplotype(ra, freq);
            int[] common = Haplotype(ra, freq);
            StringBuilder raw = new StringBuilder("FID IID PAT MAT SEX PHENOTYPE");
            for (int s = 0; s < SNPs; s++) raw.Append(" rs" + s + "_A");
            raw.Append('\n');
            for (int c = 0; c < controls; c++)
            {
                int[] g = Person(ra, freq);
                // length is 22-45, and length + 1 SNPs are copied, so a control stretch holds 23
                // to 46 SNPs. It ends no later than SNP SNPs - 2.
                int length = ra.Next(22, 46), start = ra.Next(0, SNPs - length - 1);
                Array.Copy(Haplotype(ra, freq), start, g, start, length + 1);
                // The first three controls share SNPs 250-289 (40 SNPs) of one haplotype.
                if (c < 3) Array.Copy(common, 250, g, 250, 40);
                raw.Append("C" + c + " C" + c + " 0 0 1 1 " + string.Join(" ", g) + "\n");
            }
            for (int p = 0; p < fid.Length; p++)
            {
                int[] g = Person(ra, freq);
                for (int k = 0; k < carried[p].Length; k += 2)
                    Array.Copy(shared, carried[p][k], g, carried[p][k], carried[p][k + 1] - carried[p][k] + 1);
                raw.Append(fid[p] + " " + iid[p] + " 0 0 1 2 " + string.Join(" ", g) + "\n");
            }
            StringBuilder map = new StringBuilder();
            for (int s = 0; s < SNPs; s++)
                map.Append("1\trs" + s + "\t" + (10000 * s + 5000) + "\t" + (10000 * s + 5000) + "\n");
            File.WriteAllText(Path.Combine(dir, "chr1.raw"), raw.ToString());
            File.WriteAllText(Path.Combine(dir, "chr1.map"), map.ToString());
        }

        static int[] Person(Random ra, double[] freq)
        {
            int[] g = new int[SNPs];
            // The genotype counts alleles, 0 to 2, from two independent draws.
            for (int s = 0; s < SNPs; s++) g[s] = (ra.NextDouble() < freq[s] ? 1 : 0) + (ra.NextDouble() < freq[s] ? 1 : 0);
            return g;
        }

        static int[] Haplotype(Random ra, double[] freq)
        {
            int[] h = new int[SNPs];
            // A haplotype stretch is homozygous, 0 or 2, at every SNP.
            for (int s = 0; s < SNPs; s++) h[s] = ra.NextDouble() < freq[s] ? 2 : 0;
            return h;
        }

        // Runs the built HRRA under mono as the user does (its folder, AppDomain.CurrentDomain.BaseDirectory, is the tests' own)
        // and returns what it printed; a run that has not ended within a minute fails.
        public static string Run(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputDataFile.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args));
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process hrra = Process.Start(start))
            {
                // Closing input makes the program's Console.ReadLine calls return null instead of
                // waiting for Enter.
                hrra.StandardInput.Close();
                // Both pipes are drained asynchronously before waiting. A child that fills one
                // pipe would otherwise block forever.
                System.Threading.Tasks.Task<string> error = hrra.StandardError.ReadToEndAsync();
                System.Threading.Tasks.Task<string> printed = hrra.StandardOutput.ReadToEndAsync();
                if (!hrra.WaitForExit(60000)) { hrra.Kill(); throw new TimeoutException(string.Join(" ", args)); }
                // The call without a timeout also waits for the redirected streams to reach their
                // end.
                hrra.WaitForExit();
                if (hrra.ExitCode != 0) throw new Exception(printed.Result + error.Result);
                return printed.Result;
            }
        }
    }
}
