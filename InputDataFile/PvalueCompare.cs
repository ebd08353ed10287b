/*
 * Orders shareInfo objects by the first AParameter entry, read as a double, so that a sort with
 * this comparer puts larger values first and equal values compare as 0.
 */
using System.Collections.Generic;
using System.Collections;
namespace InputDataFile
{
    class PvalueCompare:IComparer
    {
//由大到小
        public int Compare(object x, object y)
        {
            if ((double)((shareInfo)x).AParameter[0] - (double)((shareInfo)y).AParameter[0] > 0)
            {
                return -1;
            }
            else if ((double)((shareInfo)x).AParameter[0] - (double)((shareInfo)y).AParameter[0] < 0)
            {
                return 1;
            }
            else
                return 0;
        }
    }
}
