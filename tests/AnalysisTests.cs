using System;
using System.IO;
using System.Linq;
using InputDataFile;
using Xunit;

namespace Tests
{
    // HRRA reads chrN.raw / chrN.map from its own folder and writes its results there:
    // the tests of a run share that folder, so they stay in this one class, which xunit runs one after another.
    public class AnalysisTests : IDisposable
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string[] Patients = { "P0", "P1", "P2", "P3", "P4", "P5" };

        public void Dispose()
        {
            foreach (string f in new[] { "chr1.raw", "chr1.map", "Single_result.txt", "Multi_result.txt", "Sibpair_result.txt", "Graph.txt" })
                File.Delete(Path.Combine(Dir, f));
        }

        // the patients listed in carriers carry one homozygous stretch, SNPs 100 to 170
        static void WriteStretch(params int[] carriers)
        {
            int[][] carried = Patients.Select((p, i) => carriers.Contains(i) ? new[] { 100, 170 } : new int[0]).ToArray();
            Data.Write(Dir, Patients, Patients, carried);
        }

        static string[][] Rows(string file)
        {
            return File.ReadAllLines(Path.Combine(Dir, file)).Skip(1).Select(l => l.Split('\t')).ToArray();
        }

        [Fact]
        public void Help_lists_the_options()
        {
            string printed = Data.Run("-h");
            foreach (string option in new[] { "-file", "-cut_pattern", "-error", "-single", "-multiple", "-sibpair", "-single_cutoff", "-pairwise_cutoff", "-P_cutoff", "-Num_cutoff", "-Nsim" })
                Assert.Contains(option + " ", printed);
        }

        [Fact]
        public void Single_ranks_the_carriers_stretches_first()
        {
            WriteStretch(0, 1, 2, 3);
            Data.Run("-single", "-cut_pattern", "NUM", "-single_cutoff", "20");

            string[][] rows = Rows("Single_result.txt");
            Assert.Equal(new[] { "P0", "P1", "P2", "P3" }, rows.Take(4).Select(r => r[2]).OrderBy(s => s));
            foreach (string[] r in rows.Take(4))
            {
                Assert.Equal("1", r[1]);
                Assert.InRange(int.Parse(r[6].Substring(2)), 90, 100);
                Assert.InRange(int.Parse(r[7].Substring(2)), 170, 180);
                Assert.True(double.Parse(r[8]) > 1);
            }
            Assert.Equal(rows.Length, File.ReadAllLines(Path.Combine(Dir, "Graph.txt")).Length);
        }

        [Fact]
        public void Multiple_groups_the_carriers()
        {
            WriteStretch(0, 1, 2, 3);
            Data.Run("-multiple", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", "1");

            string[] first = Rows("Multi_result.txt")[0];
            Assert.Equal(new[] { "rs100", "rs170" }, new[] { first[4], first[5] });
            Assert.Equal("4", first[7]);
            Assert.Equal("(P0 P0)(P1 P1)(P2 P2)(P3 P3)", first[8]);
            Assert.True(double.Parse(first[6]) > 1);
        }

        [Fact]
        public void Sibpair_reports_each_stretch_the_families_share()
        {
            // families F1 and F2 share SNPs 40-100 and 180-240; F3 shares nothing; no family's sibs are listed together
            string[] fid = { "F1", "F2", "F1", "F3", "F2", "F3" };
            string[] iid = { "F1_0", "F2_0", "F1_1", "F3_0", "F2_1", "F3_1" };
            int[] both = { 40, 100, 180, 240 };
            Data.Write(Dir, fid, iid, new[] { both, both, both, new int[0], both, new int[0] });
            Data.Run("-sibpair", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", "1");

            string[][] rows = Rows("Sibpair_result.txt");
            int[] starts = rows.Select(r => int.Parse(r[4].Substring(2))).OrderBy(n => n).ToArray();
            Assert.Equal(2, starts.Length);
            Assert.InRange(starts[0], 35, 45);
            Assert.InRange(starts[1], 175, 185);
            foreach (string[] r in rows)
            {
                Assert.Equal("(F1 F1_0)(F1 F1_1)(F2 F2_0)(F2 F2_1)", r[8]);
                Assert.True(double.Parse(r[6]) > 1);
            }
        }

        [Fact]
        public void Multiple_compares_the_last_patient_too()
        {
            WriteStretch(0, 5);
            Data.Run("-multiple", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", "1");

            Assert.Equal("(P0 P0)(P5 P5)", Rows("Multi_result.txt")[0][8]);
        }

        [Fact]
        public void CM_cut_pattern_finds_what_MB_finds_on_a_map_that_grows_with_the_position()
        {
            WriteStretch(0, 1, 2, 3);
            Data.Run("-single", "-cut_pattern", "MB", "-single_cutoff", "0.2");
            string byMB = File.ReadAllText(Path.Combine(Dir, "Single_result.txt"));
            Data.Run("-single", "-cut_pattern", "cM", "-single_cutoff", "0.2");

            Assert.Equal(new[] { "P0", "P1", "P2", "P3" }, Rows("Single_result.txt").Select(r => r[2]).OrderBy(s => s));
            Assert.Equal(byMB, File.ReadAllText(Path.Combine(Dir, "Single_result.txt")));
        }

        [Fact]
        public void File_option_reads_and_writes_that_files_folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "hrra-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            try
            {
                Data.Write(folder, Patients, Patients, Patients.Select(p => new[] { 100, 170 }).ToArray());
                Data.Run("-file", Path.Combine(folder, "chr1.raw"), "-single", "-cut_pattern", "NUM", "-single_cutoff", "20");

                Assert.NotEmpty(File.ReadAllLines(Path.Combine(folder, "Single_result.txt")).Skip(1));
                Assert.True(File.Exists(Path.Combine(folder, "Graph.txt")));
                Assert.False(File.Exists(Path.Combine(Dir, "Single_result.txt")));
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void EM_estimates_the_haplotype_frequencies_of_the_controls()
        {
            // SNP 0 and 1: two AB/AB, one ab/ab, one Ab/Ab, one AB/Ab
            Inputdata x = new Inputdata();
            x.controlData = new int[,] { { 0, 0 }, { 0, 0 }, { 2, 2 }, { 0, 2 }, { 0, 1 } };
            EM em = new EM();
            em.EmInfer(0, 1, x, 0);
            Assert.Equal(new[] { 0.5, 0.3, 0, 0.2 }, new[] { em.PAB, em.PAb, em.PaB, em.Pab }.Select(p => Math.Round(p, 9)));

            // a control scored in the simulation (flag 0) is left out of its own counts
            em.EmInfer(0, 0, x, 4);
            Assert.Equal(new[] { 0.5, 0.25, 0, 0.25 }, new[] { em.PAB, em.PAb, em.PaB, em.Pab }.Select(p => Math.Round(p, 9)));

            // a double heterozygote is phased by the iteration: beside AB/AB and ab/ab it is AB/ab
            x.controlData = new int[,] { { 0, 0 }, { 2, 2 }, { 1, 1 } };
            em.EmInfer(0, 1, x, 0);
            Assert.Equal(new[] { 0.5, 0, 0, 0.5 }, new[] { em.PAB, em.PAb, em.PaB, em.Pab }.Select(p => Math.Round(p, 5)));
        }

        [Fact]
        public void The_p_value_is_the_upper_tail_of_the_simulated_scores()
        {
            Parmeter z = new Parmeter();
            z.creatPar(new System.Collections.ArrayList { 8.0, 12.0, 8.0, 12.0 });
            NomalDis normal = new NomalDis();

            Assert.Equal(0.5, normal.Normal(z, 10), 6);
            Assert.Equal(0.025, normal.Normal(z, 10 + 1.96 * 2), 4);
            Assert.Equal(0.975, normal.Normal(z, 10 - 1.96 * 2), 4);
            // 30 standard deviations out the p-value is tiny but not zero
            Assert.InRange(-Math.Log10(normal.Normal(z, 10 + 30 * 2)), 197, 198);
        }

        [Fact]
        public void Error_rate_turns_a_lone_heterozygote_homozygous()
        {
            int[,] real = new int[3, 30];
            foreach (int[] het in new[] { new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 15 }, new[] { 0, 28 }, new[] { 0, 29 },
                                          new[] { 1, 2 }, new[] { 1, 15 }, new[] { 1, 16 },
                                          new[] { 2, 1 }, new[] { 2, 2 }, new[] { 2, 20 } })
                real[het[0], het[1]] = 1;

            new Errorate().Iserror(6, real);

            // alone in the middle, first or last, with others far away: an error; beside another: kept
            Assert.Equal(new[] { 1, 2, 28, 29 }, Enumerable.Range(0, 30).Where(j => real[0, j] == 1));
            Assert.Equal(new[] { 15, 16 }, Enumerable.Range(0, 30).Where(j => real[1, j] == 1));
            Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 30).Where(j => real[2, j] == 1));
        }

        [Fact]
        public void MB_cut_pattern_measures_a_stretch_in_base_pairs()
        {
            // heterozygotes at SNP 3, 14 and 25; the stretches 0-2 and 15-24 span 600 kb and 900 kb, 4-13 and 26-29 a few kb
            int[,] tt = new int[1, 30];
            tt[0, 3] = tt[0, 14] = tt[0, 25] = 1;
            tt[0, 1] = tt[0, 8] = tt[0, 20] = tt[0, 27] = 2;
            Phydis mm = new Phydis();
            mm.PhyPosition = new string[30, 4];
            int[] pos = { 0, 300000, 600000, 600500 };
            for (int s = 0; s < 30; s++)
                mm.PhyPosition[s, 3] = Convert.ToString(s < 4 ? pos[s] : s < 15 ? 601000 + (s - 4) * 1000 : s < 25 ? 611000 + (s - 14) * 100000 : 1611000 + (s - 24) * 1000);
            Inputdata x = new Inputdata();
            x.Tem = 36;
            x.caseData = tt;

            homozygousI hh = new homozygousI();
            hh.search(x, 0, tt, 1, mm, "MB", 500000);
            Assert.Equal(new object[] { 0, 2, 15, 24 }, hh.Extend[0].ToArray());
        }
    }
}
