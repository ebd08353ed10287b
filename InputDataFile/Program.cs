/*
 * Parses command-line options, lists every chr<N>.map file in the data folder, and runs one of
 * three analyses chosen by -single, -multiple or -sibpair, writing a ranked, tab-separated result
 * file and Graph.txt into that same folder. Each chromosome's .raw and .map files are reloaded in
 * every pass through Inputdata and Phydis and handed to a homozygous-region search (homozygousI or
 * homozygousM). Each mode has a pass over controls and a pass over cases. The control values go to
 * Parmeter.creatPar, and the case regions are scored against the resulting Parmeter. Single mode
 * runs controls first, while the other two run cases first so they know which group sizes to
 * simulate. All options are locals of Main shared by the three branches, and results are sorted
 * with PvalueCompare and filtered by -P_cutoff before writing.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace InputDataFile
{
    class Program
    {
        static void Main(string[] args)
        {
            // Only the directory of this path is used; the per-chromosome files are found by name
            // in that directory, not read from this exact file.
            string rawpath = null;
            // Parsed as an integer and passed unchanged to every Inputdata.data call in all three
            // modes.
            int error = 0;
            string phenotype = null;
            // After normalisation below, the code recognises only "MB", "cM" and "NUM"; any other
            // value or a missing -cut_pattern leaves both cutoffs at 0 unless they are set
            // explicitly.
            string ccat=null;
            double Hcut=0;
            double Pcut=0;
            // These flags record that a cutoff was given on the command line, so the defaults
            // chosen after the argument scan do not overwrite it.
            bool Hflag = false;
            bool Pflag = false;
            // Fraction of the case count: in multiple and sibpair mode a shared region is kept
            // only if its number of sharing patients is at most numcutoff * maxnums, e.g. 0.1 *
            // 150 cases allows groups of up to 15.
            double numcutoff = 0.1;
            // A result row is written only when its score is above this value (or is infinite or
            // above 200), so at 0 every positive score passes.
            double P_cut_off = 0;
            // Resampling replaces the direct control values only when more than this many control
            // regions qualify for a group size.
            int simulationtime = 1000;
            // Holds chromosome numbers as strings cut from the .map file names; each is converted
            // with Convert.ToInt32 wherever it is used.
            ArrayList allchro = new ArrayList();
            string path = null;
            Console.WriteLine("                          Welcome                           ");
            Console.WriteLine("@---------------------------------------------------------------@"); 
            Console.WriteLine("| HRRA | v1.01 | Data |");
            Console.WriteLine("|---------------------------------------------------------------|");
            Console.WriteLine("| The information of Authors|Jane Roe,John Doe,etc.from Example Institute");
            Console.WriteLine("|---------------------------------------------------------------|");
            Console.WriteLine("| http://lab.example/index.html|"); 
            Console.WriteLine("@---------------------------------------------------------------@"); 

            // GetUpperBound(0) is -1 for an empty array, so this means no arguments; phenotype
            // then stays null, none of the mode branches below runs, and Main ends after the
            // pause.
            if (args.GetUpperBound(0) == -1)
            {
                Console.WriteLine("Error:need more parameter");
                Console.ReadLine();
            }
            else
            {
                // -h is recognised only as the first argument; it prints help, leaves phenotype
                // null, and so no analysis runs.
                if(args[0]=="-h")
                {
                    Console.WriteLine("-file             --Raw data file( .raw format of Plink )");
                    Console.WriteLine("-cut_pattern      --The category of cut off including physical distance(MB),");
                    Console.WriteLine("                    genetic distance(cM),the number of SNP(NUM)");
                    Console.WriteLine("-error            --Genotyping error rate");
                    Console.WriteLine("-single           --Single patient for Mendelian Disease");
                    Console.WriteLine("-multiple         --Multiple patients for cases control study");
                    Console.WriteLine("-sibpair          --Multiple affected sibpairs");
                    Console.WriteLine("-single_cutoff    --The minimum length of single homozygous region");
                    Console.WriteLine("                    Default:50 SNPs or 2MB or 2cM");                                                                       
                    Console.WriteLine("-pairwise_cutoff  --The minimum length of the overlap of paired homozygous regions");
                    Console.WriteLine("                    Default:10 SNPs or 1MB or 1cM");
                    Console.WriteLine("-P_cutoff         --The minimum of -log(P) value to output ");
                    Console.WriteLine("                    Default:1");
                    Console.WriteLine("-Num_cutoff       --The maximum porportion of the total number of the patients");
                    Console.WriteLine("                    Default:0.1(10%)");
                    Console.WriteLine("-Nsim             --The number of Monte Carlo simulation procedure");
                }
                else
                {
                    // Every position is checked against every flag, and each value flag reads
                    // args[i + 1], so a value flag must be followed by its value; one placed last
                    // throws IndexOutOfRangeException. A repeated flag keeps its last value.
                    for (int i = 0; i <= args.GetUpperBound(0); i++)
                    {
                        if (args[i] == "-Num_cutoff")
                        {
                            numcutoff = Convert.ToDouble(args[i + 1]);
                        }

                        if (args[i] == "-Nsim")
                        {
                            simulationtime=Convert.ToInt32(args[i+1]);
                        }

                        if (args[i] == "-file")
                        {
                            rawpath = args[i + 1];
                        }

                        if (args[i] == "-cut_pattern")
                        {
                            // Upper-cases first, then restores the lower-case c so that "cm", "CM"
                            // and "cM" all become "cM", while "mb" becomes "MB" and "num" becomes
                            // "NUM".
                            ccat = args[i + 1].ToUpper().Replace("CM", "cM");
                        }

                        if (args[i] == "-error")
                        {
                            // Convert.ToInt32 on a string accepts only an integer, so a value such
                            // as 0.01 throws FormatException.
                            error = Convert.ToInt32(args[i + 1]);
                        }

                        // The last phenotype flag seen wins; -heterogeneity and -homogeneity are
                        // stored, but no branch below compares against them, so they run no
                        // analysis.
                        if (args[i] == "-heterogeneity" || args[i] == "-homogeneity" || args[i] == "-single" || args[i] == "-multiple"||args[i]=="-sibpair")
                        {
                            phenotype = args[i];
                        }

                        if (args[i] == "-single_cutoff")
                        {
                            // The scaling below tests ccat as parsed so far, so -cut_pattern must
                            // come earlier in the argument list: "-cut_pattern MB -single_cutoff
                            // 3" gives Hcut 3000000, while the reverse order leaves Hcut at 3.
                            Hflag = true;
                            if (ccat == "MB" || ccat == "cM")
                            {
                                Hcut = Convert.ToDouble(args[i + 1]) * 1000000;
                            }
                            else Hcut = Convert.ToDouble(args[i + 1]);
                        }

                        if (args[i] == "-pairwise_cutoff")
                        {
                            // Same rule as -single_cutoff: "-cut_pattern cM -pairwise_cutoff 0.5"
                            // gives Pcut 500000, but only if -cut_pattern was already parsed.
                            Pflag = true;
                            if (ccat == "MB" || ccat == "cM")
                            {
                                Pcut = Convert.ToDouble(args[i + 1]) * 1000000;
                            }
                            else Pcut = Convert.ToDouble(args[i + 1]);
                        }

                        if (args[i] == "-P_cutoff")
                        {
                            P_cut_off = Convert.ToDouble(args[i + 1]);
                        }
                    }
                    // Defaults apply only when -single_cutoff was absent: cM and MB both use the
                    // scaled 2000000 (2 units times 1000000), NUM uses 50 SNPs, and any other
                    // pattern leaves Hcut at 0.
                    if (Hflag == false)
                    {
                        if (ccat == "cM")
                        {
                            Hcut = 2000000;
                        }

                        if (ccat == "MB")
                        {
                            Hcut = 2000000;
                        }

                        if (ccat == "NUM")
                        {
                            Hcut = 50;
                        }
                    }

                    // Pairwise defaults follow the same rule: 1000000 for cM and MB (1 unit
                    // scaled), 10 for NUM, otherwise Pcut stays 0.
                    if (Pflag == false)
                    {
                        if (ccat == "cM")
                        {
                            Pcut = 1000000;
                        }

                        if (ccat == "MB")
                        {
                            Pcut = 1000000;
                        }

                        if (ccat == "NUM")
                        {
                            Pcut = 10;
                        }
                    }
                    Console.WriteLine("Analysis start...");
                    Console.WriteLine("Please wait...");
                    // Without -file the program's own base directory is searched; otherwise the
                    // raw file's absolute directory plus a separator, so the path + "chr..."
                    // concatenations below form valid file paths.
                    path = rawpath == null ? AppDomain.CurrentDomain.BaseDirectory : Path.GetDirectoryName(Path.GetFullPath(rawpath)) + Path.DirectorySeparatorChar;
                    // Every .map file in the folder is taken as a chromosome; Directory.GetFiles
                    // does not guarantee any order, so chromosomes are processed and listed in
                    // whatever order it returns.
                    string[] sFile = Directory.GetFiles(path, "*.map");
                    for (int i = 0; i <= sFile.GetUpperBound(0); i++)
                    {
                        // The number is the text between the last 'c' plus three characters and
                        // the last dot, e.g. ".../chr12.map" gives "12"; this assumes file names
                        // of the form chr<N>.map with no later 'c' in the name.
                        int m = sFile[i].LastIndexOf("c");
                        int n = sFile[i].LastIndexOf(".");
                        int lastnum = n - m - 3;
                        allchro.Add(sFile[i].Substring(m + 3, lastnum));
                    }
                }

            }
            // Single mode scores each case's own homozygous regions against a Parmeter built from
            // the values the control pass leaves in tempP.
            if (phenotype == "-single")
            {
                ArrayList areaAll = new ArrayList();
                int sum = 0;
                // tempP is handed only to the control-pass Onebyone calls, so whatever it holds
                // afterwards comes from those calls; parP is built from it and then passed into
                // the case pass.
                Parmeter parP = new Parmeter();
                ArrayList tempP = new ArrayList();
                ArrayList dodP = new ArrayList();
                Console.WriteLine("Simulation start...");
                // The first listed chromosome is loaded once only to get the number of control and
                // case rows for the loop bounds, so every chromosome is expected to hold the same
                // individuals.
                string path1 = path + "chr" + Convert.ToInt32(allchro[0]) + ".raw";
                Inputdata inputData1 = new Inputdata();
                inputData1.data(Convert.ToInt32(allchro[0]), path1, error);
                for (int allc = 0; allc < allchro.Count; allc++)
                {
                    Console.WriteLine("Chromosome " + Convert.ToInt32(allchro[allc]) + " start...");
                    string path2 = path + "chr" + Convert.ToInt32(allchro[allc]) + ".raw";
                    string pathmap = path + "chr" + Convert.ToInt32(allchro[allc]) + ".map";
                    Inputdata inputData = new Inputdata();
                    inputData.data(allc, path2, error);
                    Phydis inmap = new Phydis();
                    inmap.Inputmap(inputData.PeoNum,allc, pathmap);
                    // Derived from the number of control rows n: with n = 100, 0.5 / 100 = 0.005
                    // and 0.95^0.005 is about 0.999744, so Pval is about 0.000256; with no
                    // controls the exponent is infinite and Pval becomes 1.
                    double Pval = 1 - Math.Pow(0.95, 0.5 / (inputData.controlData.GetUpperBound(0) + 1)); 
                    // One search per control individual, bounded by the first chromosome's control
                    // count; sum is still 0 here and is passed unchanged to search and Onebyone.
                    for (int paLoci = 0; paLoci < inputData1.controlData.GetUpperBound(0)+1; paLoci++)
                    {
                        homozygousI hh = new homozygousI();
                        hh.search(inputData, paLoci, inputData.controlData, sum, inmap,ccat,Hcut);
                        Pvalue pp = new Pvalue();
                        pp.Onebyone(hh, inputData, paLoci, tempP, inmap, inputData.controlData, sum, parP, Pval, dodP);
                    }
                }

                // With nothing collected there is no input for creatPar, so the program stops
                // before any output file is deleted or created.
                if (tempP.Count == 0)
                {
                    Console.Write("There is no homozygous region beyond your cutoff, please reduce it and try again");
                    return;
                }
                else parP.creatPar(tempP);
                Console.WriteLine("Simulation procedure has finished");
                Console.WriteLine("Searching in patients start...");
                // sum switches to 1 for the case pass and is passed to search and Onebyone as in
                // the control pass.
                sum = 1;
                // FileMode.OpenOrCreate does not truncate, so the old file is deleted first;
                // otherwise a shorter new result would leave old lines after it.
                File.Delete(path + "Single_result.txt");

                string pathhit = path + "Single_result.txt";
                File.Delete(path + "Graph.txt");
                string pathgraph = path + "Graph.txt";
                FileStream hit = new FileStream(pathhit, FileMode.OpenOrCreate);
                StreamWriter streamhit = new StreamWriter(hit);
                FileStream graph = new FileStream(pathgraph, FileMode.OpenOrCreate);
                StreamWriter streamgraph = new StreamWriter(graph);
                ArrayList tem = new ArrayList() ;
                for (int mm = 0; mm < allchro.Count; mm++)
                {
                    Console.WriteLine("Chromosome " + Convert.ToInt32(allchro[mm]) + " start...");
                    int ch = Convert.ToInt32(allchro[mm]);
                    string path3 = path + "chr" + ch + ".raw";
                    string pathmap1 = path + "chr" + ch + ".map";
                    Inputdata inputData = new Inputdata();
                    
                    inputData.data(ch, path3, error);
                    Phydis inmap = new Phydis();
                    inmap.Inputmap(inputData.PeoNum, ch, pathmap1);
                    double Pval = 1 - Math.Pow(0.95, 0.5 / (inputData.controlData.GetUpperBound(0) + 1));
                    // One search per case individual, using the first chromosome's case count as
                    // the bound.
                    for (int paLoci = 0; paLoci < inputData1.caseData.GetUpperBound(0)+1; paLoci++)
                    {
                        // Fresh per-case lists: after Onebyone, entry ddp of Aparameterone and
                        // DODone both describe the region whose bounds are hh.Extend[paLoci][2 *
                        // ddp] and [2 * ddp + 1].
                        ArrayList Aparameterone=new ArrayList();
                        ArrayList DODone=new ArrayList();
                        homozygousI hh = new homozygousI();
                        hh.search(inputData, paLoci, inputData.caseData, sum, inmap, ccat, Hcut);

                        Pvalue pp = new Pvalue();
                        pp.Onebyone(hh, inputData, paLoci, Aparameterone, inmap,inputData.caseData, sum, parP, Pval,DODone);                      
                        // Each reported region becomes its own shareInfo holding one score, one
                        // person and one start/end pair, so areaAll gets one entry per region per
                        // case.
                        for (int ddp = 0; ddp < DODone.Count; ddp++)
                        {
                            shareInfo si = new shareInfo();
                            si.AParameter.Add((double)Aparameterone[ddp]);
                            tem.Add((double)DODone[ddp]);
                            // peoname stores each individual's two identifiers back to back, so
                            // individual k has FID at 2k and IID at 2k + 1.
                            si.FID.Add((String)inputData.peoname[paLoci * 2]);
                            si.IID.Add((String)inputData.peoname[paLoci * 2 + 1]);
                            // Extend indices are zero-based; adding 1 gives one-based marker
                            // positions for Graph.txt, e.g. Extend values 0 and 49 are written as
                            // 1 and 50.
                            si.startend.Add((Int32)hh.Extend[paLoci][2 * ddp]+1);
                            si.startend.Add((Int32)hh.Extend[paLoci][2 * ddp + 1]+1);
                            // The same Extend indices are used as rows of PhyPosition: column 1
                            // fills the Start_SNP/End_SNP output, and column 3 fills the Start/End
                            // output, which is later written through Convert.ToInt32.
                            si.real_SNP[0]=inmap.PhyPosition[(Int32)hh.Extend[paLoci][2 * ddp],1];
                            si.real_SNP[1] = inmap.PhyPosition[(Int32)hh.Extend[paLoci][2 * ddp+1], 1];
                            si.phydis.Add(inmap.PhyPosition[(Int32)hh.Extend[paLoci][2 * ddp],3]);
                            si.phydis.Add(inmap.PhyPosition[(Int32)hh.Extend[paLoci][2 * ddp+1],3]);
                            si.chromsome = ch;
                            areaAll.Add(si);
                        }
                    }

                }
                // The rank written below is the position after this sort, so the output order is
                // whatever PvalueCompare defines.
                PvalueCompare DESC = new PvalueCompare();
                areaAll.Sort(DESC);
                tem.Sort();
                tem.Reverse();
                // Tab-separated header whose nine columns match the nine fields written per row
                // below.
                streamhit.Write("Rank"); streamhit.Write('\t');
                streamhit.Write("Chromosome");streamhit.Write('\t');
                streamhit.Write("FID"); streamhit.Write('\t');
                streamhit.Write("IID"); streamhit.Write('\t');
                streamhit.Write("Start"); streamhit.Write('\t'); 
                streamhit.Write("End"); streamhit.Write('\t');
                streamhit.Write("Start_SNP");streamhit.Write('\t');
                streamhit.Write("End_SNP"); streamhit.Write('\t');
                streamhit.WriteLine("-Log(P_Value)");
                // Ranks come from the sorted position ft + 1 even when a row is skipped, so ranks
                // can have gaps, e.g. ranks 1, 2, 4 if the third entry fails the filter.
                for (int ft = 0; ft < areaAll.Count; ft++)
                {
                    // A score passes if it exceeds P_cut_off, is infinite, or exceeds 200; a NaN
                    // score fails every comparison here and is not written.
                    if ((Double)((shareInfo)areaAll[ft]).AParameter[0] > P_cut_off || Convert.ToString(((shareInfo)areaAll[ft]).AParameter[0]) == "Infinity" || (double)((shareInfo)areaAll[ft]).AParameter[0] > 200.0 )
                    {
                        streamhit.Write(ft + 1);
                        streamhit.Write('\t');
                        streamhit.Write(((shareInfo)areaAll[ft]).chromsome);
                        streamhit.Write('\t');
                        streamhit.Write(((shareInfo)areaAll[ft]).FID[0]);
                        streamhit.Write('\t');
                        streamhit.Write(((shareInfo)areaAll[ft]).IID[0]);
                        streamhit.Write('\t');
                        streamhit.Write(Convert.ToInt32(((shareInfo)areaAll[ft]).phydis[0]));
                        streamhit.Write('\t');
                        streamhit.Write(Convert.ToInt32(((shareInfo)areaAll[ft]).phydis[1]));
                        streamhit.Write('\t');
                        streamhit.Write(((shareInfo)areaAll[ft]).real_SNP[0]);
                        streamhit.Write('\t');
                        streamhit.Write(((shareInfo)areaAll[ft]).real_SNP[1]);
                        streamhit.Write('\t');
                        // Scores that are infinite or above 200 are written as text instead of a
                        // number; all others are rounded to four decimals, e.g. 12.345678 becomes
                        // 12.3457.
                        if (Convert.ToString(((shareInfo)areaAll[ft]).AParameter[0]) == "Infinity")
                            streamhit.WriteLine("-Log(P) bigger than 200");
                        else if ((double)((shareInfo)areaAll[ft]).AParameter[0] > 200.0)
                            streamhit.WriteLine("-Log(P) bigger than 200");
                        else streamhit.WriteLine(Math.Round((double)((shareInfo)areaAll[ft]).AParameter[0],4));

                        // Graph.txt gets the same rows with one-based marker indices instead of
                        // positions and with the score unrounded.
                        streamgraph.Write(ft + 1);
                        streamgraph.Write('\t');
                        streamgraph.Write(((shareInfo)areaAll[ft]).chromsome);
                        streamgraph.Write('\t');
                        streamgraph.Write(((shareInfo)areaAll[ft]).startend[0]);
                        streamgraph.Write('\t');
                        streamgraph.Write(((shareInfo)areaAll[ft]).startend[1]);
                        streamgraph.Write('\t');
                        if (Convert.ToString(((shareInfo)areaAll[ft]).AParameter[0]) == "Infinity")
                            streamgraph.WriteLine("-Log(P) bigger than 200");
                        else if ((double)((shareInfo)areaAll[ft]).AParameter[0] > 200.0)
                            streamgraph.WriteLine("-Log(P) bigger than 200");
                        else streamgraph.WriteLine((double)((shareInfo)areaAll[ft]).AParameter[0]);
                    }

                }
                // Closing flushes the StreamWriter buffers; without it the end of both files could
                // be lost.
                streamhit.Close();
                streamgraph.Close();
            }

            // Multiple mode first collects shared regions among cases, then builds a separate
            // Parmeter for each distinct group size from control regions, and scores each case
            // region with the Parmeter of its own size.
            if (phenotype == "-multiple")
            {

                // Deleted before the OpenOrCreate below so no old content survives after a shorter
                // new result; the header is written before any analysis runs.
                File.Delete(path + "Multi_result.txt");

                string pathhit = path + "Multi_result.txt";
                File.Delete(path + "Graph.txt");
                string pathgraph = path + "Graph.txt";
                FileStream hit = new FileStream(pathhit, FileMode.OpenOrCreate);
                StreamWriter streamhit = new StreamWriter(hit);
                FileStream graph = new FileStream(pathgraph, FileMode.OpenOrCreate);
                StreamWriter streamgraph = new StreamWriter(graph);
                streamhit.Write("Rank"); streamhit.Write('\t');
                streamhit.Write("Chromosome"); streamhit.Write('\t');
                streamhit.Write("Start"); streamhit.Write('\t');
                streamhit.Write("End"); streamhit.Write('\t');
                streamhit.Write("Start_SNP"); streamhit.Write('\t');
                streamhit.Write("End_SNP"); streamhit.Write('\t');
                streamhit.Write("-Log(P_Value)"); streamhit.Write('\t');
                streamhit.Write("Number of patient"); streamhit.Write('\t');
                streamhit.WriteLine("Group of patients");
                // cc holds case regions and alludod holds each one's hh.Aprameter value at the
                // same index; temparea1 holds control regions. The two lists cc and alludod must
                // be added to and removed from together.
                ArrayList cc = new ArrayList();
                ArrayList temparea1 = new ArrayList();
                int maxnums=0;
                int minnums = 0;
                // sum is 1 for the case pass and is reset to 0 before the control pass.
                int sum = 1;
                ArrayList alludod = new ArrayList();

                Console.WriteLine("Searching in patients start...");
                for (int mm = 0; mm < allchro.Count; mm++)
                {
                    Console.WriteLine("Chromosome " + Convert.ToInt32(allchro[mm]) + " start...");
                    int ch2 = Convert.ToInt32(allchro[mm]);
                    string path3 = path + "chr" + ch2 + ".raw";
                    string pathmap1 = path + "chr" + ch2 + ".map";
                    Inputdata inputData = new Inputdata();
                    inputData.data(ch2, path3, error);
                    Phydis inmap = new Phydis();
                    inmap.Inputmap(inputData.PeoNum, ch2, pathmap1);
                    double Pval = 1 - Math.Pow(0.95, 0.5 / (inputData.controlData.GetUpperBound(0) + 1));
                    // maxnums (cases) and minnums (controls) are overwritten per chromosome, so
                    // the values from the last chromosome processed are the ones used later.
                    maxnums = inputData.caseData.GetUpperBound(0) + 1;
                    minnums = inputData.controlData.GetUpperBound(0) + 1;
                    homozygousM hh = new homozygousM();
                    hh.search(inputData, Pval, inputData.caseData, sum,Hcut,Pcut,phenotype,inmap,ccat);

                    // AParameter is cleared so that index 0 will later hold only the score
                    // computed in this mode, and alludod takes hh.Aprameter[m] at the same index
                    // as cc.
                    for (int m = 0; m < hh.finalinfo.Count; m++)
                    {
                        ((shareInfo)hh.finalinfo[m]).AParameter.Clear();
                        alludod.Add((double)hh.Aprameter[m]);
                        ((shareInfo)hh.finalinfo[m]).chromsome = ch2;
                        // sharePerson holds row indices of the sharing individuals; their
                        // identifiers are looked up in the interleaved peoname list (FID at 2k,
                        // IID at 2k + 1).
                        for (int temp2 = 0; temp2 < ((shareInfo)hh.finalinfo[m]).sharePerson.Count; temp2++)
                        {
                            int tempvalue2 = ((shareInfo)hh.finalinfo[m]).sharePerson[temp2];
                            ((shareInfo)hh.finalinfo[m]).FID.Add((String)inputData.peoname[tempvalue2 * 2]);
                            ((shareInfo)hh.finalinfo[m]).IID.Add((String)inputData.peoname[tempvalue2 * 2 + 1]);
                        }
                        ((shareInfo)hh.finalinfo[m]).real_SNP[0] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0], 1];
                        ((shareInfo)hh.finalinfo[m]).real_SNP[1] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 1];
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0], 3]);
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 3]);
                        // real_SNP and phydis are read from PhyPosition at startend without adding
                        // 1, and the same startend values go into Graph.txt as they are.
                        cc.Add(hh.finalinfo[m]);
                    }
                }
                // sum is 0 for the control pass.
                sum = 0;
                // numsav lists each distinct group size among case regions that pass the numcutoff
                // limit, e.g. sizes 3, 2, 3, 5 with a limit of 4 give [3, 2].
                ArrayList numsav=new ArrayList();
                for (int gg = 0; gg < cc.Count; gg++)
                {
                    if (((shareInfo)cc[gg]).sharePerson.Count <= numcutoff * maxnums)
                    {
                        if (!numsav.Contains(((shareInfo)cc[gg]).sharePerson.Count))
                        {
                            numsav.Add(((shareInfo)cc[gg]).sharePerson.Count);
                        }
                    }
                }

                // For the group size at index wc, cy[wc] gathers the control values passed to
                // creatPar, and cz[wc] records which control regions have already contributed a
                // value.
                ArrayList[] cy = new ArrayList[numsav.Count];
                ArrayList[] cz = new ArrayList[numsav.Count];
                for (int xh = 0; xh < numsav.Count; xh++)
                {
                    cy[xh] = new ArrayList();
                }
                for (int xh = 0; xh < numsav.Count; xh++)
                {
                    cz[xh] = new ArrayList();
                }

                Console.WriteLine("Simulation start...");
                // Control regions from every chromosome are pooled in temparea1 with their
                // chromosome, positions and SNP labels filled in the same way as for cases.
                for (int allc = 0; allc < allchro.Count; allc++)
                {
                    Console.WriteLine("Chromosome "+Convert.ToInt32(allchro[allc])+" start...");
                    int ch1 = Convert.ToInt32(allchro[allc]);
                    string path2 = path + "chr" + ch1 + ".raw";
                    string pathmap = path + "chr" + ch1 + ".map";
                    Inputdata inputData = new Inputdata();
                    inputData.data(ch1, path2, error);
                    Phydis inmap = new Phydis();
                    inmap.Inputmap(inputData.PeoNum, ch1, pathmap);
                    double Pval = 1 - Math.Pow(0.95, 0.5 / (inputData.controlData.GetUpperBound(0) + 1));
                    homozygousM hh = new homozygousM();
                    hh.search(inputData, Pval, inputData.controlData, sum, Hcut, Pcut, phenotype, inmap, ccat);
                    for (int m = 0; m < hh.finalinfo.Count; m++)
                    {
                        ((shareInfo)hh.finalinfo[m]).chromsome = ch1;
                        ((shareInfo)hh.finalinfo[m]).real_SNP[0] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0],1];
                        ((shareInfo)hh.finalinfo[m]).real_SNP[1] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 1];
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0], 3]);
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 3]);
                        temparea1.Add(hh.finalinfo[m]);
                    }
                }
                Console.WriteLine("Data processing start...");
                // One Random instance is shared by all size classes and iterations, so successive
                // draws continue one sequence.
                Random ra = new Random();
                for (int wc = 0; wc < numsav.Count; wc++)
                {
                    int SDS=0;
                    // A control region qualifies for size class wc when it has at most numsav[wc]
                    // sharers, so larger classes include every region of the smaller ones.
                    for (int as1 = 0; as1 < temparea1.Count; as1++)
                    {
                        if (((shareInfo)temparea1[as1]).sharePerson.Count <=(int)numsav[wc])
                        {
                            SDS++;
                            cy[wc].Add(((shareInfo)temparea1[as1]).Pvalue);
                        }
                    }
                    // When few enough regions qualify, their Pvalues are used directly; otherwise
                    // they are discarded and replaced by at most simulationtime resampled values.
                    if (simulationtime < SDS)
                    {

                        cy[wc].Clear();
                        for (int chao = 0; chao < simulationtime; chao++)
                        {


                            // simd is a random set of maxnums distinct control indices, the same
                            // size as the case group, drawn from 0 to minnums - 1.
                            ArrayList simd = new ArrayList();
                            ArrayList simdd = new ArrayList();
                            for (int mm = 0; mm < maxnums; mm++)
                            {
                                int simval = ra.Next(0, minnums);

                                // Rejection loop: with simd empty the first draw is kept;
                                // otherwise new draws are made until yy counts past every entry
                                // with no match. It only ends if maxnums does not exceed minnums,
                                // so the case count must not exceed the control count.
                                int yy = 0;
                                while (yy != simd.Count)
                                {
                                    
                                    yy = 0;
                                    simval= ra.Next(0, minnums);
                                    for (int q = 0; q < simd.Count; q++)
                                    {
                                        if (simval == (int)simd[q])
                                            break;
                                        else yy++;

                                    }
                                }

                                simd.Add(simval);                            

                            }

                            // A control region counts as found in this sample only if every one of
                            // its sharers is among the drawn indices.
                            for (int g = 0; g < temparea1.Count; g++)
                            {
                                int simd2 = 0;
                                for (int h = 0; h < ((shareInfo)temparea1[g]).sharePerson.Count; h++)
                                {
                                    int a1 = ((shareInfo)temparea1[g]).sharePerson[h];
                                    if (simd.Contains(a1))
                                    {
                                        simd2++;
                                    }
                                }
                                if (simd2 == ((shareInfo)temparea1[g]).sharePerson.Count)
                                {
                                    simdd.Add(g);
                                }
                            }

                            // ad holds the Pvalues of sampled regions within the size class, and
                            // ad2 holds their indices in temparea1 at the same positions.
                            ArrayList ad = new ArrayList() ;
                            ArrayList ad2 = new ArrayList();
                            for (int sims = 0; sims < simdd.Count; sims++)
                            {
                                int saa=Convert.ToInt32(simdd[sims]);
                                if (((shareInfo)temparea1[saa]).sharePerson.Count <= (int)numsav[wc])
                                {
                                    ad.Add(((shareInfo)temparea1[saa]).Pvalue);
                                    ad2.Add(saa);
                                }
                            }
                            ArrayList ee = new ArrayList();
                            for (int nn = 0; nn < ad.Count; nn++)
                            {
                                ee.Add((double)ad[nn]);
                            }
                            // Sorting and then reversing orders the values from largest to
                            // smallest.
                            ee.Sort();
                            ee.Reverse();
                            // Takes the largest value whose region has not already contributed.
                            // Each value maps back to the first matching index in ad, so ties
                            // resolve the same way: with ad [3.1, 5.2, 5.2] and ad2 [7, 9, 12],
                            // both 5.2 values map to region 9.
                            for (int tt = 0; tt < ee.Count; tt++)
                            {
                                int area = 0;
                                for (int vv = 0; vv < ad.Count; vv++)
                                {
                                    if ((double)ee[tt] == (double)ad[vv])
                                    {
                                        area = (int)ad2[vv];
                                        break;
                                    }
                                }
                                // Once region area is in cz[wc] it can never contribute again in
                                // this size class; each iteration adds at most one value, so
                                // cy[wc] can end with fewer than simulationtime entries.
                                if (!cz[wc].Contains(area))
                                {
                                    cy[wc].Add((double)ee[tt]);
                                    cz[wc].Add(area);
                                    break;
                                }
                            }
                        }
                    }
                }
                // fitted is a flat list of pairs: the size at even index i and its Parmeter at i +
                // 1, e.g. [2, P2, 3, P3].
                ArrayList fitted=new ArrayList();
                for (int gg = 0; gg < numsav.Count; gg++)
                {
                    Parmeter parP_sim = new Parmeter();
                    parP_sim.creatPar(cy[gg]);
                    fitted.Add((Int32)numsav[gg]);
                    fitted.Add(parP_sim);
                }
                // Case regions over the size limit are dropped; the others get a score from the
                // Parmeter of their exact group size, which numsav guarantees exists because it
                // was built from the same regions.
                for (int mmm = 0; mmm < cc.Count; mmm++)
                {
                    if (((shareInfo)cc[mmm]).sharePerson.Count <= numcutoff * maxnums)
                    {

                        int gt = ((shareInfo)cc[mmm]).sharePerson.Count;
                        Parmeter p0 = new Parmeter();
                        for (int hh = 0; hh < fitted.Count; hh += 2)
                        {

                            if ((int)fitted[hh] == gt)
                                p0 = (Parmeter)fitted[hh + 1];
                        }

                        // The score is -log10 of NomalDis.Normal for the region's alludod value; a
                        // result of 0 gives positive Infinity, which the output treats as above
                        // 200.
                        NomalDis onep_sim = new NomalDis();
                        ((shareInfo)cc[mmm]).AParameter.Add(-Math.Log10(onep_sim.Normal(p0,(double)alludod[mmm])));
                    }
                    else
                    {
                        // Removing from cc and alludod together keeps their indices aligned, and
                        // stepping mmm back re-examines the entry that moved into this slot.
                        cc.RemoveAt(mmm);
                        alludod.RemoveAt(mmm);
                        mmm--;

                    }
                }


                // Ranks are taken from this sorted order of the scored regions.
                PvalueCompare DESC = new PvalueCompare();
                cc.Sort(DESC);
                alludod.Sort();
                alludod.Reverse();


                // All remaining entries already passed the size limit; rows are then filtered by
                // score, and ranks can have gaps where rows are skipped.
                for (int k = 0; k < cc.Count; k++)
                {
                    if (((shareInfo)cc[k]).sharePerson.Count <= numcutoff * maxnums)
                    {
                        // Same score rule as single mode: above P_cut_off, infinite or above 200
                        // passes, and NaN never does.
                        if ((Double)((shareInfo)cc[k]).AParameter[0] > P_cut_off || Convert.ToString(((shareInfo)cc[k]).AParameter[0]) == "Infinity" || (double)((shareInfo)cc[k]).AParameter[0] > 200.0)
                        {
                            streamhit.Write(k + 1);
                            streamhit.Write('\t');
                            streamhit.Write(((shareInfo)cc[k]).chromsome);
                            streamhit.Write('\t');
                            streamhit.Write(Convert.ToInt32(((shareInfo)cc[k]).phydis[0]));
                            streamhit.Write('\t');
                            streamhit.Write(Convert.ToInt32(((shareInfo)cc[k]).phydis[1]));
                            streamhit.Write('\t');
                            streamhit.Write(((shareInfo)cc[k]).real_SNP[0]);
                            streamhit.Write('\t');
                            streamhit.Write(((shareInfo)cc[k]).real_SNP[1]);
                            streamhit.Write('\t');
                            if (Convert.ToString(((shareInfo)cc[k]).AParameter[0]) == "Infinity")
                                streamhit.Write("-Log(P) bigger than 200");
                            else if ((double)((shareInfo)cc[k]).AParameter[0] > 200.0)
                                streamhit.Write("-Log(P) bigger than 200");
                            else streamhit.Write(Math.Round((double)((shareInfo)cc[k]).AParameter[0],4));
                            streamhit.Write('\t');
                            // After the score come the group size and one "(FID IID)" pair per
                            // sharer, taken from FID and IID by position.
                            streamhit.Write(((shareInfo)cc[k]).sharePerson.Count);
                            streamhit.Write('\t');
                            ((shareInfo)cc[k]).sharePerson.Sort();
                            for (int tt = 0; tt < ((shareInfo)cc[k]).sharePerson.Count; tt++)
                            {
                                streamhit.Write("(");
                                streamhit.Write((String)((shareInfo)cc[k]).FID[tt]);
                                streamhit.Write(" ");
                                streamhit.Write((String)((shareInfo)cc[k]).IID[tt]);
                                streamhit.Write(")");
                            }


                            streamhit.WriteLine();

                            // Graph.txt repeats rank and chromosome with the startend marker
                            // indices and the unrounded score.
                            streamgraph.Write(k + 1);
                            streamgraph.Write('\t');
                            streamgraph.Write(((shareInfo)cc[k]).chromsome);
                            streamgraph.Write('\t');
                            streamgraph.Write(((shareInfo)cc[k]).startend[0]);
                            streamgraph.Write('\t');
                            streamgraph.Write(((shareInfo)cc[k]).startend[1]);
                            streamgraph.Write('\t');
                            if (Convert.ToString(((shareInfo)cc[k]).AParameter[0]) == "Infinity")
                                streamgraph.WriteLine("-Log(P) bigger than 200");
                            else if ((double)((shareInfo)cc[k]).AParameter[0] > 200.0)
                                streamgraph.WriteLine("-Log(P) bigger than 200");
                            else streamgraph.WriteLine((double)((shareInfo)cc[k]).AParameter[0]);
                        }

                    }
                }

                // Closing flushes and releases both files.
                streamhit.Close();
                streamgraph.Close();

            }

            // Sibpair mode follows the multiple-mode pipeline without console progress messages,
            // and first removes case regions shared by the same set of patients and nested inside
            // another such region.
            if (phenotype == "-sibpair")
            {
                File.Delete(path + "Sibpair_result.txt");

                string pathhit = path + "Sibpair_result.txt";
                File.Delete(path + "Graph.txt");
                string pathgraph = path + "Graph.txt";
                FileStream hit = new FileStream(pathhit, FileMode.OpenOrCreate);
                StreamWriter streamhit = new StreamWriter(hit);
                FileStream graph = new FileStream(pathgraph, FileMode.OpenOrCreate);
                StreamWriter streamgraph = new StreamWriter(graph);
                streamhit.Write("Rank"); streamhit.Write('\t');
                streamhit.Write("Chromosome"); streamhit.Write('\t');
                streamhit.Write("Start"); streamhit.Write('\t');
                streamhit.Write("End"); streamhit.Write('\t');
                streamhit.Write("Start_SNP"); streamhit.Write('\t');
                streamhit.Write("End_SNP"); streamhit.Write('\t');
                streamhit.Write("-Log(P_Value)"); streamhit.Write('\t');
                streamhit.Write("Number of patient"); streamhit.Write('\t');
                streamhit.WriteLine("Group of patients");
                ArrayList cc = new ArrayList();
                ArrayList temparea1 = new ArrayList();
                int maxnums = 0;
                int minnums = 0;
                int sum = 1;
                ArrayList alludod = new ArrayList();

                // Case pass with sum = 1; maxnums and minnums again keep the last chromosome's
                // counts.
                for (int mm = 0; mm < allchro.Count; mm++)
                {
                    int ch2 = Convert.ToInt32(allchro[mm]);
                    string path3 = path + "chr" + ch2 + ".raw";
                    string pathmap1 = path + "chr" + ch2 + ".map";
                    Inputdata inputData = new Inputdata();
                    inputData.data(ch2, path3, error);
                    Phydis inmap = new Phydis();
                    inmap.Inputmap(inputData.PeoNum, ch2, pathmap1);
                    double Pval = 1 - Math.Pow(0.95, 0.5 / (inputData.controlData.GetUpperBound(0) + 1));
                    maxnums = inputData.caseData.GetUpperBound(0) + 1;
                    minnums = inputData.controlData.GetUpperBound(0) + 1;
                    homozygousM hh = new homozygousM();
                    hh.search(inputData, Pval, inputData.caseData, sum, Hcut, Pcut, phenotype,inmap,ccat);

                    for (int m = 0; m < hh.finalinfo.Count; m++)
                    {
                        ((shareInfo)hh.finalinfo[m]).AParameter.Clear();
                        // alludod stays index-aligned with cc, which the duplicate removal below
                        // relies on.
                        alludod.Add((double)hh.Aprameter[m]);
                        ((shareInfo)hh.finalinfo[m]).chromsome = ch2;
                        for (int temp2 = 0; temp2 < ((shareInfo)hh.finalinfo[m]).sharePerson.Count; temp2++)
                        {
                            int tempvalue2 = ((shareInfo)hh.finalinfo[m]).sharePerson[temp2];
                            ((shareInfo)hh.finalinfo[m]).FID.Add((String)inputData.peoname[tempvalue2 * 2]);
                            ((shareInfo)hh.finalinfo[m]).IID.Add((String)inputData.peoname[tempvalue2 * 2 + 1]);
                        }
                        ((shareInfo)hh.finalinfo[m]).real_SNP[0] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0], 1];
                        ((shareInfo)hh.finalinfo[m]).real_SNP[1] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 1];
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0], 3]);
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 3]);
                        cc.Add(hh.finalinfo[m]);
                    }
                }
                // Pairwise check of every region against each later one; a pair is compared only
                // when both have exactly the same set of sharers.
                for (int ss = 0; ss < cc.Count; ss++)
                {
                    
                    for (int tp = ss + 1; tp < cc.Count; tp++)
                    {
                        bool flags = false;
                        // Sizes must match, and then both lists are sorted in place and compared
                        // element by element; any difference sets flags and skips the pair.
                        if (((shareInfo)cc[ss]).sharePerson.Count == ((shareInfo)cc[tp]).sharePerson.Count)
                        {
                            ((shareInfo)cc[ss]).sharePerson.Sort();
                            ((shareInfo)cc[tp]).sharePerson.Sort();
                            for (int tw = 0; tw < ((shareInfo)cc[ss]).sharePerson.Count; tw++)
                            {
                                if (((shareInfo)cc[ss]).sharePerson[tw] != ((shareInfo)cc[tp]).sharePerson[tw])
                                {
                                    flags = true;
                                }
                            }
                        }
                        else flags = true;

                        if (flags == false)
                        {
                            // If region ss lies within tp (equal bounds included), ss is removed
                            // together with its alludod entry; ss is stepped back and the inner
                            // loop stops, so the region now at index ss is checked from the start.
                            if (((shareInfo)cc[ss]).startend[0] >= ((shareInfo)cc[tp]).startend[0] && ((shareInfo)cc[ss]).startend[1] <= ((shareInfo)cc[tp]).startend[1])
                            {
                                cc.RemoveAt(ss);
                                alludod.RemoveAt(ss);
                                ss--;
                                break;
                            }
                            // If ss instead encloses tp, tp is removed and stepped back so the
                            // next region is not skipped, e.g. ss [80, 300] and tp [100, 250] with
                            // the same patients leaves only ss.
                            if (((shareInfo)cc[ss]).startend[0] <= ((shareInfo)cc[tp]).startend[0] && ((shareInfo)cc[ss]).startend[1] >= ((shareInfo)cc[tp]).startend[1])
                            {
                                cc.RemoveAt(tp);
                                alludod.RemoveAt(tp);
                                tp--;
                            }
                        }

                    }

                }







                // From here the steps match multiple mode: distinct case group sizes within the
                // numcutoff limit, a control pass, and one Parmeter per size.
                sum = 0;
                ArrayList numsav = new ArrayList();
                for (int gg = 0; gg < cc.Count; gg++)
                {
                    if (((shareInfo)cc[gg]).sharePerson.Count <= numcutoff * maxnums)
                    {
                        if (!numsav.Contains(((shareInfo)cc[gg]).sharePerson.Count))
                        {
                            numsav.Add(((shareInfo)cc[gg]).sharePerson.Count);
                        }
                    }
                }

                ArrayList[] cy = new ArrayList[numsav.Count];
                ArrayList[] cz = new ArrayList[numsav.Count];
                for (int xh = 0; xh < numsav.Count; xh++)
                {
                    cy[xh] = new ArrayList();
                }
                for (int xh = 0; xh < numsav.Count; xh++)
                {
                    cz[xh] = new ArrayList();
                }





                // Control pass with sum = 0; each region's chromosome and positions are filled
                // before it is pooled in temparea1.
                for (int allc = 0; allc < allchro.Count; allc++)
                {
                    int ch1 = Convert.ToInt32(allchro[allc]);
                    string path2 = path + "chr" + ch1 + ".raw";
                    string pathmap = path + "chr" + ch1 + ".map";
                    Inputdata inputData = new Inputdata();
                    inputData.data(ch1, path2, error);
                    Phydis inmap = new Phydis();
                    inmap.Inputmap(inputData.PeoNum, ch1, pathmap);
                    double Pval = 1 - Math.Pow(0.95, 0.5 / (inputData.controlData.GetUpperBound(0) + 1));
                    homozygousM hh = new homozygousM();
                    hh.search(inputData, Pval, inputData.controlData, sum, Hcut, Pcut, phenotype, inmap, ccat);
                    for (int m = 0; m < hh.finalinfo.Count; m++)
                    {
                        ((shareInfo)hh.finalinfo[m]).chromsome = ch1;
                        ((shareInfo)hh.finalinfo[m]).real_SNP[0] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0], 1];
                        ((shareInfo)hh.finalinfo[m]).real_SNP[1] = inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 1];
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[0], 3]);
                        ((shareInfo)hh.finalinfo[m]).phydis.Add(inmap.PhyPosition[((shareInfo)hh.finalinfo[m]).startend[1], 3]);
                        temparea1.Add(hh.finalinfo[m]);
                    }
                }
                Random ra = new Random();
                // For each size class, control Pvalues are used directly when at most
                // simulationtime regions qualify, and are otherwise replaced by resampled values.
                for (int wc = 0; wc < numsav.Count; wc++)
                {
                    int SDS = 0;
                    for (int as1 = 0; as1 < temparea1.Count; as1++)
                    {
                        if (((shareInfo)temparea1[as1]).sharePerson.Count <= (int)numsav[wc])
                        {
                            SDS++;
                            cy[wc].Add(((shareInfo)temparea1[as1]).Pvalue);
                        }
                    }
                    if (simulationtime < SDS)
                    {

                        cy[wc].Clear();
                        for (int chao = 0; chao < simulationtime; chao++)
                        {


                            // Draws maxnums distinct control indices with the same rejection loop,
                            // which needs the case count not to exceed the control count.
                            ArrayList simd = new ArrayList();
                            ArrayList simdd = new ArrayList();
                            for (int mm = 0; mm < maxnums; mm++)
                            {
                                int simval = ra.Next(0, minnums);

                                int yy = 0;
                                while (yy != simd.Count)
                                {

                                    yy = 0;
                                    simval = ra.Next(0, minnums);
                                    for (int q = 0; q < simd.Count; q++)
                                    {
                                        if (simval == (int)simd[q])
                                            break;
                                        else yy++;

                                    }
                                }

                                simd.Add(simval);

                            }

                            // A control region is sampled when all of its sharers are in the drawn
                            // set.
                            for (int g = 0; g < temparea1.Count; g++)
                            {
                                int simd2 = 0;
                                for (int h = 0; h < ((shareInfo)temparea1[g]).sharePerson.Count; h++)
                                {
                                    int a1 = ((shareInfo)temparea1[g]).sharePerson[h];
                                    if (simd.Contains(a1))
                                    {
                                        simd2++;
                                    }
                                }
                                if (simd2 == ((shareInfo)temparea1[g]).sharePerson.Count)
                                {
                                    simdd.Add(g);
                                }
                            }

                            ArrayList ad = new ArrayList();
                            ArrayList ad2 = new ArrayList();
                            for (int sims = 0; sims < simdd.Count; sims++)
                            {
                                int saa = Convert.ToInt32(simdd[sims]);
                                if (((shareInfo)temparea1[saa]).sharePerson.Count <= (int)numsav[wc])
                                {
                                    ad.Add(((shareInfo)temparea1[saa]).Pvalue);
                                    ad2.Add(saa);
                                }
                            }
                            ArrayList ee = new ArrayList();
                            for (int nn = 0; nn < ad.Count; nn++)
                            {
                                ee.Add((double)ad[nn]);
                            }
                            ee.Sort();
                            ee.Reverse();
                            // Adds the largest sampled value whose region has not yet contributed
                            // to this size class, at most one per iteration.
                            for (int tt = 0; tt < ee.Count; tt++)
                            {
                                int area = 0;
                                for (int vv = 0; vv < ad.Count; vv++)
                                {
                                    if ((double)ee[tt] == (double)ad[vv])
                                    {
                                        area = (int)ad2[vv];
                                        break;
                                    }
                                }
                                if (!cz[wc].Contains(area))
                                {
                                    cy[wc].Add((double)ee[tt]);
                                    cz[wc].Add(area);
                                    break;
                                }
                            }
                        }
                    }
                }
                // Flat pairs of group size and Parmeter, as in multiple mode.
                ArrayList fitted = new ArrayList();
                for (int gg = 0; gg < numsav.Count; gg++)
                {
                    Parmeter parP_sim = new Parmeter();
                    parP_sim.creatPar(cy[gg]);
                    fitted.Add((Int32)numsav[gg]);
                    fitted.Add(parP_sim);
                }
                // Scores in-limit regions with the Parmeter of their exact size, and removes any
                // others from cc and alludod together.
                for (int mmm = 0; mmm < cc.Count; mmm++)
                {
                    if (((shareInfo)cc[mmm]).sharePerson.Count <= numcutoff * maxnums)
                    {

                        int gt = ((shareInfo)cc[mmm]).sharePerson.Count;
                        Parmeter p0 = new Parmeter();
                        for (int hh = 0; hh < fitted.Count; hh += 2)
                        {

                            if ((int)fitted[hh] == gt)
                                p0 = (Parmeter)fitted[hh + 1];
                        }

                        // A Normal result of 0 makes the score positive Infinity, reported as
                        // above 200.
                        NomalDis onep_sim = new NomalDis();
                        ((shareInfo)cc[mmm]).AParameter.Add(-Math.Log10(onep_sim.Normal(p0,(double)alludod[mmm])));
                    }
                    else
                    {
                        cc.RemoveAt(mmm);
                        alludod.RemoveAt(mmm);
                        mmm--;

                    }
                }



                // Output ranks follow this sorted order.
                PvalueCompare DESC = new PvalueCompare();
                cc.Sort(DESC);
                alludod.Sort();
                alludod.Reverse();


                // Written rows are filtered by score with the same rule as the other modes, so
                // ranks may have gaps.
                for (int k = 0; k < cc.Count; k++)
                {
                    if (((shareInfo)cc[k]).sharePerson.Count <= numcutoff * maxnums)
                    {
                        if ((Double)((shareInfo)cc[k]).AParameter[0] > P_cut_off || Convert.ToString(((shareInfo)cc[k]).AParameter[0]) == "Infinity" || (double)((shareInfo)cc[k]).AParameter[0] > 200.0)
                        {
                            streamhit.Write(k + 1);
                            streamhit.Write('\t');
                            streamhit.Write(((shareInfo)cc[k]).chromsome);
                            streamhit.Write('\t');
                            streamhit.Write(Convert.ToInt32(((shareInfo)cc[k]).phydis[0]));
                            streamhit.Write('\t');
                            streamhit.Write(Convert.ToInt32(((shareInfo)cc[k]).phydis[1]));
                            streamhit.Write('\t');
                            streamhit.Write(((shareInfo)cc[k]).real_SNP[0]);
                            streamhit.Write('\t');
                            streamhit.Write(((shareInfo)cc[k]).real_SNP[1]);
                            streamhit.Write('\t');
                            if (Convert.ToString(((shareInfo)cc[k]).AParameter[0]) == "Infinity")
                                streamhit.Write("-Log(P) bigger than 200");
                            else if ((double)((shareInfo)cc[k]).AParameter[0] > 200.0)
                                streamhit.Write("-Log(P) bigger than 200");
                            else streamhit.Write(Math.Round((double)((shareInfo)cc[k]).AParameter[0],4));
                            streamhit.Write('\t');
                            // Then the group size and the sharers' "(FID IID)" pairs in FID and
                            // IID list order.
                            streamhit.Write(((shareInfo)cc[k]).sharePerson.Count);
                            streamhit.Write('\t');
                            ((shareInfo)cc[k]).sharePerson.Sort();
                            for (int tt = 0; tt < ((shareInfo)cc[k]).sharePerson.Count; tt++)
                            {
                                streamhit.Write("(");
                                streamhit.Write((String)((shareInfo)cc[k]).FID[tt]);
                                streamhit.Write(" ");
                                streamhit.Write((String)((shareInfo)cc[k]).IID[tt]);
                                streamhit.Write(")");
                            }


                            streamhit.WriteLine();

                            // Graph.txt rows use the startend marker indices and the unrounded
                            // score.
                            streamgraph.Write(k + 1);
                            streamgraph.Write('\t');
                            streamgraph.Write(((shareInfo)cc[k]).chromsome);
                            streamgraph.Write('\t');
                            streamgraph.Write(((shareInfo)cc[k]).startend[0]);
                            streamgraph.Write('\t');
                            streamgraph.Write(((shareInfo)cc[k]).startend[1]);
                            streamgraph.Write('\t');
                            if (Convert.ToString(((shareInfo)cc[k]).AParameter[0]) == "Infinity")
                                streamgraph.WriteLine("-Log(P) bigger than 200");
                            else if ((double)((shareInfo)cc[k]).AParameter[0] > 200.0)
                                streamgraph.WriteLine("-Log(P) bigger than 200");
                            else streamgraph.WriteLine((double)((shareInfo)cc[k]).AParameter[0]);
                        }
                    }
                }
                // Closing flushes both writers so the files are complete.
                streamhit.Close();
                streamgraph.Close();
            }    

        }
    }
}
