/*
 * Checks the analysis program end to end, and some of its classes directly. Most tests write a
 * chr1.raw and chr1.map pair with Data.Write, run the built program through Data.Run with a mode
 * and cutoffs, and read the tab-separated result file without its header. A later run writes the
 * same result file, so a test reads one result before starting the next run. The other tests build
 * small genotype arrays by hand and call the classes themselves. xunit disposes the class after
 * each test, which deletes the shared inputs and outputs.
 */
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
        /// <summary>
        /// The test assembly's folder, which Data.Run also makes the program's folder, so the
        /// program reads and writes its files here.
        /// </summary>
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Used as both family and individual IDs, so a member of a result group reads as (P0 P0).
        /// </summary>
        static readonly string[] Patients = { "P0", "P1", "P2", "P3", "P4", "P5" };

        public void Dispose()
        {
            // File.Delete does nothing for a file that is not there, so tests that wrote only some
            // of these files still clean up without error.
            foreach (string f in new[] { "chr1.raw", "chr1.map", "Single_result.txt", "Multi_result.txt", "Sibpair_result.txt", "Graph.txt" })
                File.Delete(Path.Combine(Dir, f));
        }

        // the patients listed in carriers carry one homozygous stretch, SNPs 100 to 170
        static void WriteStretch(params int[] carriers)
        {
            // Each listed carrier gets the pair 100, 170 and every other patient an empty list.
            // Data.Write copies one shared haplotype over each pair, so all carriers match there.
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
            // The trailing space makes each option match only as a word of its own, so -single is
            // not found just inside -single_cutoff.
            foreach (string option in new[] { "-file", "-cut_pattern", "-error", "-single", "-multiple", "-sibpair", "-single_cutoff", "-pairwise_cutoff", "-P_cutoff", "-Num_cutoff", "-Nsim" })
                Assert.Contains(option + " ", printed);
        }

        [Fact]
        public void Single_ranks_the_carriers_stretches_first()
        {
            WriteStretch(0, 1, 2, 3);
            // Under NUM the cutoff counts SNPs, and the 71-SNP stretch from 100 to 170 passes 20.
            Data.Run("-single", "-cut_pattern", "NUM", "-single_cutoff", "20");

            string[][] rows = Rows("Single_result.txt");
            // The four carriers rank first, in no fixed order among themselves, so their IDs are
            // sorted before comparing.
            Assert.Equal(new[] { "P0", "P1", "P2", "P3" }, rows.Take(4).Select(r => r[2]).OrderBy(s => s));
            foreach (string[] r in rows.Take(4))
            {
                Assert.Equal("1", r[1]);
                // Start and end are SNP names. Substring(2) strips the rs prefix, and the ranges
                // allow a few SNPs of chance homozygosity beside the planted stretch.
                Assert.InRange(int.Parse(r[6].Substring(2)), 90, 100);
                Assert.InRange(int.Parse(r[7].Substring(2)), 170, 180);
                Assert.True(double.Parse(r[8]) > 1);
            }
            // Rows dropped the result file's header, so the graph file holds one line per result
            // row and no header.
            Assert.Equal(rows.Length, File.ReadAllLines(Path.Combine(Dir, "Graph.txt")).Length);
        }

        [Fact]
        public void Single_leaves_out_unknown_phenotypes_blank_map_lines_and_patients_without_heterozygotes()
        {
            // P5 is homozygous at every SNP; a person of unknown phenotype (-9) and a blank map line end the files
            int[] stretch = { 100, 170 };
            // P4 carries nothing and P5 the whole shared haplotype, whose values are all 0 or 2,
            // so P5 has no heterozygote.
            Data.Write(Dir, Patients, Patients, new[] { stretch, stretch, stretch, stretch, new int[0], new[] { 0, Data.SNPs - 1 } });
            // Appends an extra person U with phenotype -9 who is homozygous 2 at every SNP.
            File.AppendAllText(Path.Combine(Dir, "chr1.raw"), "U U 0 0 1 -9 " + string.Join(" ", Enumerable.Repeat("2", Data.SNPs)) + "\n");
            File.AppendAllText(Path.Combine(Dir, "chr1.map"), "\n");
            Data.Run("-single", "-cut_pattern", "NUM", "-single_cutoff", "20");

            string[][] rows = Rows("Single_result.txt");
            Assert.Equal(new[] { "P0", "P1", "P2", "P3" }, rows.Take(4).Select(r => r[2]).OrderBy(s => s));
            // U drops out for its phenotype and P5 for lacking heterozygotes, so neither shows in
            // any row.
            Assert.DoesNotContain(rows, r => r[2] == "P5" || r[2] == "U");
        }

        [Fact]
        public void Single_stops_when_no_control_region_passes_the_cutoff()
        {
            WriteStretch(0, 1, 2, 3);
            // No control region reaches 60 SNPs here, so the program asks for a lower cutoff and
            // writes no result file.
            string printed = Data.Run("-single", "-cut_pattern", "NUM", "-single_cutoff", "60");

            Assert.Contains("please reduce it and try again", printed);
            Assert.False(File.Exists(Path.Combine(Dir, "Single_result.txt")));
        }

        [Fact]
        public void Multiple_groups_the_carriers()
        {
            WriteStretch(0, 1, 2, 3);
            Data.Run("-multiple", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", "1");

            // In the multiple result, columns 4 and 5 are the group's start and end SNP, 6 its
            // score, 7 its size and 8 its members. The carriers' exact shared stretch ranks first.
            string[] first = Rows("Multi_result.txt")[0];
            Assert.Equal(new[] { "rs100", "rs170" }, new[] { first[4], first[5] });
            Assert.Equal("4", first[7]);
            Assert.Equal("(P0 P0)(P1 P1)(P2 P2)(P3 P3)", first[8]);
            Assert.True(double.Parse(first[6]) > 1);
        }

        [Fact]
        public void Multiple_reports_a_group_once_and_scores_it_alike_when_a_larger_group_is_left_out()
        {
            // P0-P3 share SNPs 200-260, P3-P5 100-170; -Num_cutoff 0.5 leaves out the groups of more than three of the six
            int[] first = { 100, 170 }, second = { 200, 260 };
            // P0-P2 carry 200-260, P3 carries both stretches, and P4 and P5 carry 100-170, giving
            // one group of four and one of three.
            Data.Write(Dir, Patients, Patients, new[] { second, second, second, new[] { 100, 170, 200, 260 }, first, first });
            // Each call reruns the program and reads Multi_result.txt at once, before the next run
            // replaces it.
            Func<string, string[][]> run = numCutoff =>
            {
                Data.Run("-multiple", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", numCutoff);
                return Rows("Multi_result.txt");
            };
            string[][] rows = run("1");
            // Single also checks that the three-member group is reported exactly once.
            string[] all = rows.Single(r => r[8] == "(P3 P3)(P4 P4)(P5 P5)");
            string[][] upToThree = run("0.5");

            // a pair of the group over the same SNPs is no finding of its own
            Assert.DoesNotContain(rows, r => r[7] == "2" && r[4] == all[4] && r[5] == all[5]);
            Assert.DoesNotContain(upToThree, r => r[7] == "4");
            // The three-member group's score is the same in both runs, so dropping the larger
            // group does not change it.
            Assert.Equal(all[6], upToThree.Single(r => r[8] == "(P3 P3)(P4 P4)(P5 P5)")[6]);
        }

        [Fact]
        public void Multiple_simulation_draws_from_every_control()
        {
            // six patients and six controls, whose regions outnumber the one round of simulation: it has to draw all six controls
            int[] stretch = { 100, 170 };
            // The trailing 6 replaces Data.Write's default of 40 controls.
            Data.Write(Dir, Patients, Patients, new[] { stretch, stretch, stretch, stretch, new int[0], new int[0] }, 6);
            Data.Run("-multiple", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", "1", "-Nsim", "1");

            // Data.Run throws on a nonzero exit, and a file starting with its Rank header shows
            // the run finished and wrote results.
            Assert.StartsWith("Rank", File.ReadAllText(Path.Combine(Dir, "Multi_result.txt")));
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
            // With the start SNP numbers sorted, there is exactly one row per shared stretch, each
            // starting within five SNPs of 40 and of 180.
            int[] starts = rows.Select(r => int.Parse(r[4].Substring(2))).OrderBy(n => n).ToArray();
            Assert.Equal(2, starts.Length);
            Assert.InRange(starts[0], 35, 45);
            Assert.InRange(starts[1], 175, 185);
            foreach (string[] r in rows)
            {
                // Members are listed by family, whatever order the sibs had in the file.
                Assert.Equal("(F1 F1_0)(F1 F1_1)(F2 F2_0)(F2 F2_1)", r[8]);
                Assert.True(double.Parse(r[6]) > 1);
            }
        }

        [Fact]
        public void Sibpair_scores_each_family_by_its_sib_of_the_longer_stretch()
        {
            // S carries SNPs 60-100 and L 20-100, with the same genotypes wherever they stand; F3 carries nothing
            string[] fid = { "F1", "F1", "F2", "F2", "F3", "F3" };
            string[] iid = { "F1_0", "F1_1", "F2_0", "F2_1", "F3_0", "F3_1" };
            Func<string, double> score = sibs =>
            {
                // Data.Write seeds its Random with a fixed 7, so every call writes the same data
                // before the sibs are rearranged.
                Data.Write(Dir, fid, iid, new[] { new[] { 60, 100 }, new[] { 20, 100 }, new int[0], new int[0], new int[0], new int[0] });
                string raw = Path.Combine(Dir, "chr1.raw");
                string[] lines = File.ReadAllLines(raw);
                string[] genotypes = lines.Skip(41).Take(2).Select(l => string.Join(" ", l.Split(' ').Skip(6))).ToArray();
                // The first four patients, F1_0 to F2_1, each get the S or L genotypes named by
                // the letter at their place in sibs.
                for (int p = 0; p < 4; p++)
                    lines[41 + p] = fid[p] + " " + iid[p] + " 0 0 1 2 " + genotypes[sibs[p] == 'S' ? 0 : 1];
                File.WriteAllLines(raw, lines);
                Data.Run("-sibpair", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", "1");
                // Column 7 is the group size, and the four sibs of F1 and F2 form exactly one row.
                return double.Parse(Rows("Sibpair_result.txt").Single(r => r[7] == "4")[6]);
            };

            // families (S, L) and (S, L) count L twice; (L, L) and (S, S) count L and S
            Assert.True(score("SLSL") > score("LLSS") + 1);
        }

        [Fact]
        public void Sibpair_scores_a_region_alike_when_a_larger_group_is_left_out()
        {
            // F1-F3 share SNPs 180-240, F3-F4 40-100; -Num_cutoff 0.5 leaves out the groups of more than four of the eight
            string[] fid = { "F1", "F1", "F2", "F2", "F3", "F3", "F4", "F4" };
            string[] iid = fid.Select((f, i) => f + "_" + i % 2).ToArray();
            int[] first = { 40, 100 }, both = { 40, 100, 180, 240 }, second = { 180, 240 };
            // F1 and F2 carry 180-240, F3 both stretches and F4 40-100. This gives a group of six
            // over 180-240 and one of four over 40-100.
            Data.Write(Dir, fid, iid, new[] { second, second, second, second, both, both, first, first });
            Func<string, string[][]> run = numCutoff =>
            {
                Data.Run("-sibpair", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", numCutoff);
                return Rows("Sibpair_result.txt");
            };
            string[] all = run("1").Single(r => r[8] == "(F3 F3_0)(F3 F3_1)(F4 F4_0)(F4 F4_1)");
            string[][] upToFour = run("0.5");

            Assert.DoesNotContain(upToFour, r => r[7] == "6");
            // The four-member group scores the same whether or not the six-member group is
            // reported.
            Assert.Equal(all[6], upToFour.Single(r => r[8] == "(F3 F3_0)(F3 F3_1)(F4 F4_0)(F4 F4_1)")[6]);
        }

        [Fact]
        public void Multiple_compares_the_last_patient_too()
        {
            // Only P0 and P5, the last patient in the file, carry the stretch.
            WriteStretch(0, 5);
            Data.Run("-multiple", "-cut_pattern", "NUM", "-single_cutoff", "20", "-pairwise_cutoff", "10", "-Num_cutoff", "1");

            Assert.Equal("(P0 P0)(P5 P5)", Rows("Multi_result.txt")[0][8]);
        }

        [Fact]
        public void CM_cut_pattern_finds_what_MB_finds_on_a_map_that_grows_with_the_position()
        {
            // Data.Write puts 10000 * s + 5000 in both the third and fourth map columns, so both
            // measures grow evenly with the SNP index.
            WriteStretch(0, 1, 2, 3);
            // The MB run's file is read before the cM run replaces it.
            Data.Run("-single", "-cut_pattern", "MB", "-single_cutoff", "0.2");
            string byMB = File.ReadAllText(Path.Combine(Dir, "Single_result.txt"));
            Data.Run("-single", "-cut_pattern", "cM", "-single_cutoff", "0.2");

            Assert.Equal(new[] { "P0", "P1", "P2", "P3" }, Rows("Single_result.txt").Select(r => r[2]).OrderBy(s => s));
            // The cM run's file must match the MB run's text exactly.
            Assert.Equal(byMB, File.ReadAllText(Path.Combine(Dir, "Single_result.txt")));
        }

        [Fact]
        public void File_option_reads_and_writes_that_files_folder()
        {
            // A fresh temporary folder, apart from the test folder, shows where the program reads
            // and writes.
            string folder = Path.Combine(Path.GetTempPath(), "hrra-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            try
            {
                Data.Write(folder, Patients, Patients, Patients.Select(p => new[] { 100, 170 }).ToArray());
                // -file names the raw file, and the results must appear beside it rather than in
                // the test folder.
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
            // The counts are two 0/0, one 2/2, one 0/2 and one 0/1 over n = 5, so PAB = (2*2 +
            // 1)/10, PAb = (2 + 1)/10 and Pab = 2/10.
            Assert.Equal(new[] { 0.5, 0.3, 0, 0.2 }, new[] { em.PAB, em.PAb, em.PaB, em.Pab }.Select(p => Math.Round(p, 9)));

            // a control scored in the simulation (flag 0) is left out of its own counts
            em.EmInfer(0, 0, x, 4);
            // With row 4 (0/1) left out, n = 4, PAB = 4/8, PAb = 2/8 and Pab = 2/8.
            Assert.Equal(new[] { 0.5, 0.25, 0, 0.25 }, new[] { em.PAB, em.PAb, em.PaB, em.Pab }.Select(p => Math.Round(p, 9)));

            // a double heterozygote is phased by the iteration: beside AB/AB and ab/ab it is AB/ab
            x.controlData = new int[,] { { 0, 0 }, { 2, 2 }, { 1, 1 } };
            em.EmInfer(0, 1, x, 0);
            // With one each of 0/0, 2/2 and 1/1, Par climbs from 0.5 toward 1, so PAB = Pab = (2 +
            // Par)/6 comes to about 0.5. The iteration's tolerance allows only five places.
            Assert.Equal(new[] { 0.5, 0, 0, 0.5 }, new[] { em.PAB, em.PAb, em.PaB, em.Pab }.Select(p => Math.Round(p, 5)));
        }

        [Fact]
        public void The_p_value_is_the_upper_tail_of_the_simulated_scores()
        {
            Parmeter z = new Parmeter();
            z.creatPar(new System.Collections.ArrayList { 8.0, 12.0, 8.0, 12.0 });
            NomalDis normal = new NomalDis();

            Assert.Equal(0.5, normal.Normal(z, 10), 6);
            // Going 1.96 standard deviations to either side gives the familiar 2.5 % and 97.5 %
            // tails. Four places allow for the approximation of Erfc.
            Assert.Equal(0.025, normal.Normal(z, 10 + 1.96 * 2), 4);
            Assert.Equal(0.975, normal.Normal(z, 10 - 1.96 * 2), 4);
            // 30 standard deviations out the p-value is tiny but not zero
            Assert.InRange(-Math.Log10(normal.Normal(z, 10 + 30 * 2)), 197, 198);
        }

        [Fact]
        public void Error_rate_turns_a_lone_heterozygote_homozygous()
        {
            int[,] real = new int[4, 30];
            foreach (int[] het in new[] { new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 15 }, new[] { 0, 28 }, new[] { 0, 29 },
                                          new[] { 1, 2 }, new[] { 1, 15 }, new[] { 1, 16 },
                                          new[] { 2, 1 }, new[] { 2, 2 }, new[] { 2, 20 }, new[] { 3, 15 } })
                real[het[0], het[1]] = 1;

            // Iserror rewrites real in place, and the asserts read the same array.
            new Errorate().Iserror(6, real);

            // alone in the middle, first or last, with others far away: an error; beside another: kept
            Assert.Equal(new[] { 1, 2, 28, 29 }, Enumerable.Range(0, 30).Where(j => real[0, j] == 1));
            // Row 1 loses SNP 2, which comes first and lies far from 15 and 16, which stand
            // together.
            Assert.Equal(new[] { 15, 16 }, Enumerable.Range(0, 30).Where(j => real[1, j] == 1));
            // Row 2 loses SNP 20, which comes last and lies far from 1 and 2.
            Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 30).Where(j => real[2, j] == 1));
            // the only one in its row has no neighbour to be judged by: kept
            Assert.Equal(new[] { 15 }, Enumerable.Range(0, 30).Where(j => real[3, j] == 1));
        }

        [Fact]
        public void MB_cut_pattern_measures_a_stretch_in_base_pairs()
        {
            // heterozygotes at SNP 3, 14 and 25; the stretches 0-2 and 15-24 span 600 kb and 900 kb, 4-13 and 26-29 a few kb
            int[,] tt = new int[1, 30];
            // Code 1 marks a heterozygote. The 2s at SNPs 1, 8, 20 and 27 are homozygous and do
            // not break a stretch.
            tt[0, 3] = tt[0, 14] = tt[0, 25] = 1;
            tt[0, 1] = tt[0, 8] = tt[0, 20] = tt[0, 27] = 2;
            Phydis mm = new Phydis();
            mm.PhyPosition = new string[30, 4];
            int[] pos = { 0, 300000, 600000, 600500 };
            // SNP 4 sits at 601000, 13 at 610000, 15 at 711000 and 24 at 1611000, so the stretch
            // 4-13 spans 9 kb and 26-29 spans 3 kb.
            for (int s = 0; s < 30; s++)
                mm.PhyPosition[s, 3] = Convert.ToString(s < 4 ? pos[s] : s < 15 ? 601000 + (s - 4) * 1000 : s < 25 ? 611000 + (s - 14) * 100000 : 1611000 + (s - 24) * 1000);
            Inputdata x = new Inputdata();
            x.Tem = 36;
            x.caseData = tt;

            homozygousI hh = new homozygousI();
            // With a 500000 bp cutoff only the 600 kb and 900 kb stretches pass, and Extend[0]
            // lists each as its start and end SNP.
            hh.search(x, 0, tt, 1, mm, "MB", 500000);
            Assert.Equal(new object[] { 0, 2, 15, 24 }, hh.Extend[0].ToArray());
        }

        [Fact]
        public void A_stretch_that_ends_the_row_counts_each_of_its_SNPs()
        {
            // row 0: heterozygotes at SNP 3 and 25, so 0-2 holds 3 SNPs, 4-24 21 and 26-29 4; rows 1 and 2: no heterozygote at all
            int[,] tt = new int[3, 30];
            tt[0, 3] = tt[0, 25] = 1;
            tt[0, 10] = 2;
            Inputdata x = new Inputdata();
            x.Tem = 36;
            x.caseData = tt;

            homozygousI hh = new homozygousI();
            // Under NUM with cutoff 3, the stretch 0-2 of exactly 3 SNPs is left out, while 26-29,
            // which ends the row, counts all 4.
            hh.search(x, 0, tt, 1, null, "NUM", 3);
            Assert.Equal(new object[] { 4, 24, 26, 29 }, hh.Extend[0].ToArray());
            hh.search(x, 1, tt, 1, null, "NUM", 3);
            Assert.Empty(hh.Extend[1]);

            Compare_pairwise pairs = new Compare_pairwise();
            // The pairwise searches find the same two stretches for row 0.
            pairs.search(x, tt, 3, 3, "-multiple", 1, "NUM", null);
            Assert.Equal(new object[] { 4, 24, 26, 29 }, pairs.Extend[0].ToArray());
            Compair_hetero hetero = new Compair_hetero();
            hetero.search(x, tt, 3, 3, "-multiple", 1, "NUM", null);
            Assert.Equal(new object[] { 4, 24, 26, 29 }, hetero.Extend[0].ToArray());
        }

        [Fact]
        public void Compair_hetero_pairs_the_last_individual_too()
        {
            // rows 0 and 2 are homozygous from SNP 4 to 24, row 1 is heterozygous at every other SNP
            int[,] tt = new int[3, 30];
            for (int s = 0; s < 30; s += 2) tt[1, s] = 1;
            tt[0, 3] = tt[0, 25] = tt[2, 3] = tt[2, 25] = 1;
            tt[0, 10] = tt[2, 10] = 2;
            Inputdata x = new Inputdata();
            x.caseData = tt;

            Compair_hetero hetero = new Compair_hetero();
            hetero.search(x, tt, 10, 10, "-multiple", 1, "NUM", null);
            // Exactly one shared region is found, between rows 0 and 2, with the last row
            // included.
            shareInfo region = (shareInfo)hetero.ShareRegion.Cast<object>().Single();
            Assert.Equal(new[] { 0, 2 }, region.sharePerson);
            Assert.Equal(new[] { 4, 24 }, region.startend);
        }

        [Fact]
        public void CMDATA_reads_the_genetic_distance_of_a_position_missing_from_the_map_off_the_next_row()
        {
            // genetic map rows: position, rate, cM (row 0 is the header); SNPs at 150, 350 and 400
            CMDATA cm = new CMDATA();
            cm.Genetic_Dis = new double[,] { { 0, 0, 0 }, { 100, 0, 1 }, { 200, 0, 4 }, { 300, 0, 5 }, { 400, 0, 10 }, { 500, 0, 12 } };
            Phydis m = new Phydis();
            m.PhyPosition = new string[,] { { "1", "rs0", "0", "150" }, { "1", "rs1", "0", "350" }, { "1", "rs2", "0", "400" } };
            // The asserts read probability[0, 0] and [0, 1], the gaps between SNP 0 and 1 and
            // between SNP 1 and 2.
            cm.get_probabilityarray(m, 1);

            // 150 reads 4 / 200 * 150 = 3 cM off the row of 200, 350 reads 10 / 400 * 350 = 8.75 off the row of 400
            double t1 = 10 * (8.75 - 3) / 100, t2 = 10 * (10 - 8.75) / 100;
            Assert.Equal(Math.Exp(-t1) * t1, cm.probability[0, 0], 9);
            Assert.Equal(Math.Exp(-t2) * t2, cm.probability[0, 1], 9);
        }

        [Fact]
        public void CalLd_measures_the_linkage_of_two_SNPs_over_the_controls()
        {
            // four controls (of six people): SNP 0 and 1 always alike, then independent; SNP 2 is never paired
            Inputdata x = new Inputdata();
            x.Tem = 9;
            x.PeoNum = 6;
            x.controlData = new int[,] { { 0, 0, 0 }, { 0, 0, 0 }, { 2, 2, 0 }, { 2, 2, 0 } };
            CalLd ld = new CalLd();
            ld.CalComGroup(x);
            Assert.Equal(1, ld.r2, 9);
            Assert.Equal(1, ld.Dx[0, 1], 9);

            // Each genotype pair 0 0, 0 2, 2 0 and 2 2 appears once, so the two SNPs are
            // independent and both measures fall to 0.
            x.controlData = new int[,] { { 0, 0, 0 }, { 0, 2, 0 }, { 2, 0, 0 }, { 2, 2, 0 } };
            ld.CalComGroup(x);
            Assert.Equal(0, ld.r2, 9);
            Assert.Equal(0, ld.Dx[0, 1], 9);
        }

        [Fact]
        public void Input_bim_lists_the_autosomes_once_each()
        {
            string bim = Path.GetTempFileName();
            // Chromosome 1 appears twice, X is not a number and 23 lies outside the autosomes, so
            // only 1 and 2 are listed, as strings.
            File.WriteAllText(bim, "1\trs0\t0\t100\n1\trs1\t0\t200\nX\trs2\t0\t300\n2\trs3\t0\t400\n23\trs4\t0\t500\n");
            try
            {
                System.Collections.ArrayList chromosome = new System.Collections.ArrayList();
                new Input_bim().Inputbim(bim, chromosome);
                Assert.Equal(new object[] { "1", "2" }, chromosome.ToArray());
            }
            finally { File.Delete(bim); }
        }

        [Fact]
        public void Nonpoly_drops_the_SNPs_that_all_share_one_genotype()
        {
            // nonpoly reads and writes C:\data\..., which off Windows are names in the current folder
            string folder = Path.Combine(Path.GetTempPath(), "hrra-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            string current = Directory.GetCurrentDirectory();
            try
            {
                // The program's file names resolve against the current folder, so the test moves
                // to a fresh folder and returns in finally before deleting it.
                Directory.SetCurrentDirectory(folder);
                // SNP 0 and 4: one genotype; 1: differs in the last person only; 2: one genotype beside a missing call (0 0); 3: differs in the second
                File.WriteAllText("C:\\data\\plink.ped", "F0 I0 0 0 1 2 A A C C 0 0 T T G G\nF1 I1 0 0 1 2 A A C C G G A T G G\n"
                    + "F2 I2 0 0 1 1 A A C C G G T T G G\nF3 I3 0 0 1 1 A A C T G G T T G G\n");
                File.WriteAllText("C:\\data\\plink.map", "1\trs0\t0\t100\n1\trs1\t0\t200\n1\trs2\t0\t300\n1\trs3\t0\t400\n1\trs4\t0\t500\n");
                // The 1000-character placeholder shows that the filter overwrites the old map
                // rather than adding to it.
                File.WriteAllText("C:\\data\\chr1New.map", new string('x', 1000));
                nonpoly filter = new nonpoly();
                filter.filter();

                // nonpolySNP holds the indices of the dropped SNPs.
                Assert.Equal(new object[] { 0, 2, 4 }, filter.nonpolySNP.ToArray());
                Assert.Equal(new[] { "1\trs1\t0\t200", "1\trs3\t0\t400" }, File.ReadAllLines("C:\\data\\chr1New.map"));
                // Only the kept SNPs 1 and 3 remain for F3, written with a trailing space.
                Assert.Equal("F3 I3 0 0 1 1 C T T T ", File.ReadAllLines("C:\\data\\chr1New.ped")[3]);
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
                Directory.Delete(folder, true);
            }
        }
    }
}
