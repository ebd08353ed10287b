/*
 * Clears isolated cells equal to 1 in each row of Real, changing the array in place; a 1 is set to
 * 0 when the 1s next to it are far away, judged against errorate. Neighbors come from a list built
 * before any clearing, so clearing one cell does not change the checks for the next.
 */
using System;
using System.Collections;
namespace InputDataFile
{
    class Errorate
    {
       public ArrayList Heterzygous;
       public void Iserror(int errorate, int[, ] Real)
        {
           
            for(int i=0;i<=Real.GetUpperBound(0);i++)
            {
                Heterzygous = new ArrayList();
                for(int j=0;j<=Real.GetUpperBound(1);j++)
                {
                    if (Real[i, j] == 1)
                        Heterzygous.Add(j);
                }
                for (int j = 0; j < Heterzygous.Count; j++)
                {
                    // First 1: it is cleared if the next 1 sits at column errorate - 1 or later
                    // and more than errorate / 3 + 1 columns away, using integer division. With
                    // errorate 9 the gap must exceed 4.
                    if (j == 0 && Heterzygous.Count > 1)
                    {
                        if (((int)Heterzygous[j + 1] >= errorate - 1) && (((int)Heterzygous[j + 1] - (int)Heterzygous[j]) > (errorate / 3) + 1))
                        {
                            Real[i, (int)Heterzygous[j]] = 0;
                            continue;
                        }

                    }
                    // Last 1: it is measured against the row end instead of a following 1. A row
                    // with a single 1 matches none of the three cases and is left alone.
                    if (j == Heterzygous.Count - 1 && j > 0)
                    {

                        if (((Real.GetUpperBound(1) + 1 - (int)Heterzygous[j]) >= (errorate - 1)) && ((int)Heterzygous[j] - (int)Heterzygous[j - 1] > (errorate / 3) + 1))
                        {
                            Real[i, (int)Heterzygous[j]] = 0;
                            continue;
                        }
                    }
                    if ((j != 0) && (j != Heterzygous.Count - 1))
                    {

                        // Middle 1: the span between its neighbors must reach errorate - 1, and
                        // both gaps must exceed errorate / 3 + 1. For example, 1s at 10, 20 and 30
                        // with errorate 9 clear column 20.
                        if ((((int)Heterzygous[j + 1] - (int)Heterzygous[j - 1]) >= errorate - 1) && (Math.Min((int)Heterzygous[j] - (int)Heterzygous[j - 1], (int)Heterzygous[j + 1] - (int)Heterzygous[j]) > errorate / 3 + 1))
                        {

                            Real[i, (int)Heterzygous[j]] = 0;
                            continue;
                        }
                        else
                        {


                        }
                    }
                    else
                    {

                    }

                }
            }
        }
    }
}
