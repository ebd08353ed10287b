/*
 * Finds stretches of columns around the cells equal to 1 in each row of tt, then splits each
 * overlap between two rows into runs where both rows hold equal values, reporting runs longer than
 * pair_cutoff. search first fills Extend with flat start/end pairs per row. It then pairs rows,
 * builds an ascending list of breakpoint columns inside each overlap, and appends one shareInfo
 * per qualifying run to ShareRegion. Lengths come from column indices for "NUM", from column-3
 * values of mm.PhyPosition for "MB" and from column-2 values for "cM".
 */
using System;
using System.Collections;

namespace InputDataFile
{
    class Compare_pairwise
    {
       /// <summary>
       /// Per-row lists of inclusive column ranges stored as start, end pairs. They are filled for
       /// every row before any pairing, so later rows can be read when paired with earlier ones.
       /// </summary>
       public ArrayList[] Extend;
       public ArrayList Pure;
       public ArrayList Heterzygous;
       /// <summary>
       /// One shareInfo per run, holding the two row indices in sharePerson and the run's inclusive
       /// first and last column in startend. A new list is created on each call.
       /// </summary>
       public ArrayList ShareRegion;
        /// <summary>
        /// The cut_pattern checks are separate if statements rather than else branches. Exactly one
        /// fires for NUM, MB or cM, and none fires for any other text, which leaves every Extend
        /// list and ShareRegion empty.
        /// </summary>
        public void search(Inputdata x, int[,] tt, double single_cutoff, double pair_cutoff, string Process_pattern, int flag, string cut_pattern, Phydis mm)
        {
             ShareRegion = new ArrayList();
              Extend = new ArrayList[tt.GetUpperBound(0) + 1];
              for (int i = 0; i <= tt.GetUpperBound(0); i++)
              {

                  Extend[i] = new ArrayList();

                  Pure = new ArrayList();
                  Heterzygous = new ArrayList();
                  for (int j = 0; j <= tt.GetUpperBound(1); j++)
                  {

                      if (tt[i, j] == 1)
                          Heterzygous.Add(j);
                  }
                  // A row with no cell equal to 1 prints a message and is skipped, keeping its
                  // Extend list empty so it pairs with nothing.
                  if (Heterzygous.Count == 0)
                  {
                      Console.WriteLine("All the chormosome are homozygous,please check the data again");
                      continue;
                  }
                  // Leading stretch, from column 0 to the column before the first 1. It is kept
                  // when it is longer than single_cutoff and holds at least one cell equal to 2.
                  if ((int)Heterzygous[0] != 0)
                  {
                      if (cut_pattern == "NUM")
                      {
                          if ((int)Heterzygous[0] > single_cutoff)
                          {

                              for (int m = 0; m < (int)Heterzygous[0]; m++)
                              {
                                  if (tt[i, m] == 2)
                                  {
                                      Extend[i].Add(0);
                                      Extend[i].Add((int)Heterzygous[0] - 1);
                                      break;
                                  }

                              }

                          }
                      }
                   
                    // MB measures the leading stretch as the column-3 value at its last column
                    // minus the value at column 0.
                    if (cut_pattern == "MB")
                    {
                        if (Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[0] - 1, 3]) - Convert.ToInt32(mm.PhyPosition[0, 3]) > single_cutoff)
                        {

                            for (int m = 0; m < (int)Heterzygous[0]; m++)
                            {
                                if (tt[i, m] == 2)
                                {
                                    Extend[i].Add(0);
                                    Extend[i].Add((int)Heterzygous[0] - 1);
                                    break;
                                }

                            }

                        }
                    }

                   
                    // cM does the same with column-2 values.
                    if (cut_pattern == "cM")
                    {
                        if ((Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[0] - 1, 2]) - Convert.ToInt32(mm.PhyPosition[0, 2]) > single_cutoff))
                        {

                            for (int m = 0; m < (int)Heterzygous[0]; m++)
                            {
                                if (tt[i, m] == 2)
                                {
                                    Extend[i].Add(0);
                                    Extend[i].Add((int)Heterzygous[0] - 1);
                                    break;
                                }

                            }

                        }
                    }
                 



                }

                  // Inner stretches lie between consecutive 1s. For example, 1s at 4 and 12 give
                  // stretch 5..11, whose NUM length is 7 columns; MB and cM compare the values at
                  // columns 11 and 5.
                  for (int j = 0; j < Heterzygous.Count - 1; j++)
                  {


                      if (cut_pattern == "NUM")
                      {

                          if (((int)Heterzygous[j + 1] - (int)Heterzygous[j] - 1) > single_cutoff)
                          {


                              for (int m = (int)Heterzygous[j] + 1; m < (int)Heterzygous[j + 1]; m++)
                              {
                                  if (tt[i, m] == 2)
                                  {

                                      Extend[i].Add((int)Heterzygous[j] + 1);
                                      Extend[i].Add((int)Heterzygous[j + 1] - 1);
                                      break;
                                  }
                              }

                          }
                          else
                          {
                              continue;
                          }
                      }
                      if (cut_pattern == "MB")
                      {

                          if (( Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[j + 1]-1, 3]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[j] + 1, 3])) > single_cutoff)
                          {


                              for (int m = (int)Heterzygous[j] + 1; m < (int)Heterzygous[j + 1]; m++)
                              {
                                  if (tt[i, m] == 2)
                                  {

                                      Extend[i].Add((int)Heterzygous[j] + 1);
                                      Extend[i].Add((int)Heterzygous[j + 1] - 1);
                                      break;
                                  }
                              }

                          }
                          else
                          {
                              continue;
                          }
                      }

                    
                      if (cut_pattern == "cM")
                      {

                          if (Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[j + 1] - 1, 2]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[j] + 1, 2]) > single_cutoff)
                          {


                              for (int m = (int)Heterzygous[j] + 1; m < (int)Heterzygous[j + 1]; m++)
                              {
                                  if (tt[i, m] == 2)
                                  {

                                      Extend[i].Add((int)Heterzygous[j] + 1);
                                      Extend[i].Add((int)Heterzygous[j + 1] - 1);
                                      break;
                                  }
                              }

                          }
                          else
                          {
                              continue;
                          }
                      }
                    


                  }
                  // Trailing stretch after the last 1, tested against x.caseData's last column
                  // index. It is kept on length alone, with no scan for a cell equal to 2.
                  if ((int)Heterzygous[Heterzygous.Count - 1] != x.caseData.GetUpperBound(1))
                  {

                      if (cut_pattern == "NUM")
                      {

                          if ((tt.GetUpperBound(1) - (int)Heterzygous[Heterzygous.Count - 1]) > single_cutoff)
                          {
                              Extend[i].Add((int)Heterzygous[Heterzygous.Count - 1] + 1);
                              Extend[i].Add(tt.GetUpperBound(1));
                          }
                      }
                      if (cut_pattern == "MB")
                      {



                          if ((Convert.ToInt32(mm.PhyPosition[tt.GetUpperBound(1), 3]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[Heterzygous.Count - 1] + 1, 3])) > single_cutoff)
                          {
                              Extend[i].Add((int)Heterzygous[Heterzygous.Count - 1] + 1);
                              Extend[i].Add(tt.GetUpperBound(1));

                          }
                      }

                    
                      if (cut_pattern == "cM")
                      {
                          if ((Convert.ToInt32(mm.PhyPosition[tt.GetUpperBound(1), 2]) - Convert.ToInt32(mm.PhyPosition[(int)Heterzygous[Heterzygous.Count - 1] + 1, 2])) > single_cutoff)
                          {
                              Extend[i].Add((int)Heterzygous[Heterzygous.Count - 1] + 1);
                              Extend[i].Add(tt.GetUpperBound(1));

                          }
                      }
                   


                  }


              }
              // With flag 1 and "-sibpair" the partner index starts at i + 2, so adjacent rows are
              // never compared.
              int temp = 1;
              if (flag == 1 && Process_pattern == "-sibpair")
              {
                  temp = 2;
              }
              for (int i = 0; i < tt.GetUpperBound(0); i++)
              {
                  for (int j = i + temp; j <= tt.GetUpperBound(0); j++)
                  {
                      for (int n = 0; n < Extend[i].Count - 1; n = n + 2)
                      {
                          for (int m = 0; m < Extend[j].Count - 1; m = m + 2)
                          {
                              // The joint span of two ranges must be less than the sum of their
                              // lengths. Ranges that touch at one column, such as [0,5] and [5,8],
                              // are skipped, so every overlap handled below has yy greater than
                              // xx.
                              if (Math.Max((int)Extend[i][n + 1], (int)Extend[j][m + 1]) - Math.Min((int)Extend[i][n], (int)Extend[j][m]) >= ((int)Extend[i][n + 1] - (int)Extend[i][n] + (int)Extend[j][m + 1] - (int)Extend[j][m]))
                                  continue;
                              else
                              {
                                  ArrayList point = new ArrayList();
                                  int xx = Math.Max((int)Extend[i][n], (int)Extend[j][m]);
                                  int yy = Math.Min((int)Extend[i][n + 1], (int)Extend[j][m + 1]);
                                  // Breakpoints are the columns that bound a run. If the rows
                                  // agree at xx, the breakpoint moves to xx - 1 so that xx falls
                                  // inside the first run. At column 0 it stays at 0, which leaves
                                  // column 0 out of the run.
                                  if ((tt[i,xx] - tt[j,xx])==0&& xx!=0)
                                      point.Add(xx - 1);
                                  else
                                      point.Add(xx);
                                  // Each column strictly inside the overlap where the two rows
                                  // differ becomes a breakpoint, added in ascending order.
                                  for (int k = xx + 1; k < yy; k++)
                                  {

                                      if (tt[i, k] - tt[j, k] != 0)
                                      {

                                          point.Add(k);
                                      }
                                  }
                                  // Mirror of the start rule: agreement at yy pushes the
                                  // breakpoint to yy + 1 so that yy is included, except at the
                                  // last column.
                                  if ((tt[i, yy] - tt[j, yy])==0 && yy != tt.GetUpperBound(1))
                                      point.Add(yy + 1);
                                  else
                                      point.Add(yy);
                                  // Consecutive breakpoints p and q enclose the run p + 1 .. q -
                                  // 1, where the two rows agree. Example: overlap 3..10, with the
                                  // rows agreeing at 3 and 10, differing only at 6, and 10 not the
                                  // last column. The breakpoints are 2, 6, 11, which give runs
                                  // 3..5 and 7..10.
                                  for (int k = 0; k < point.Count - 1; k++)
                                  {
                                     if (cut_pattern == "NUM")
                                      {
                                          // NUM compares the breakpoint distance, which is one
                                          // more than the run's column count: 6 - 2 = 4 for the
                                          // 3-column run 3..5.
                                          if ((int)point[k + 1] - (int)point[k] > pair_cutoff)
                                          {
                                              shareInfo Single = new shareInfo();
                                              Single.sharePerson.Add(i);
                                              Single.sharePerson.Add(j);
                                              Single.startend.Add((int)point[k] + 1);
                                              Single.startend.Add((int)point[k + 1] - 1);
                                              ShareRegion.Add(Single);
                                          }
                                      }
                                      if (cut_pattern == "MB")
                                      {
                                          // MB compares column-3 values at the breakpoints
                                          // themselves, not at the run's first and last columns.
                                          if (Convert.ToInt32(mm.PhyPosition[(int)point[k + 1], 3]) - Convert.ToInt32(mm.PhyPosition[(int)point[k], 3]) > pair_cutoff)
                                          {
                                              shareInfo Single = new shareInfo();
                                              Single.sharePerson.Add(i);
                                              Single.sharePerson.Add(j);
                                              Single.startend.Add((int)point[k] + 1);
                                              Single.startend.Add((int)point[k + 1] - 1);
                                              ShareRegion.Add(Single);
                                          }
                                      }
                                      if (cut_pattern == "cM")
                                      {
                                          // cM uses column-2 values at the breakpoints in the same
                                          // way.
                                          if (Convert.ToInt32(mm.PhyPosition[(int)point[k + 1], 2]) - Convert.ToInt32(mm.PhyPosition[(int)point[k], 2]) > pair_cutoff)
                                          {
                                              shareInfo Single = new shareInfo();
                                              Single.sharePerson.Add(i);
                                              Single.sharePerson.Add(j);
                                              Single.startend.Add((int)point[k] + 1);
                                              Single.startend.Add((int)point[k + 1] - 1);
                                              ShareRegion.Add(Single);
                                          }
                                      }
                                  }
                              }

                          }

                      }

                  }
              }

        }
        


    }
}
