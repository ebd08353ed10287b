/*
 * Finds column runs where groups of people share the same homozygous value, and gives each group a
 * log-scaled score. search first runs Compare_pairwise to get pairwise regions. It then lists, at
 * every column of Realcase, the people of those pairs who both hold 0 or both hold 2, and seeds
 * process at each column; process extends a group to the right and appends runs to finalinfo.
 * search then filters finalinfo according to flag and process_pattern, drops groups covered by
 * another group with the same span, and scores each group from per-person values built from
 * x.rareP and EM. Scores go to Aprameter when flag is 1, and to controlp and each group's Pvalue
 * otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace InputDataFile
{
    class homozygousM
    {
        /// <summary>
        /// Count of pairwise.ShareRegion taken right after the pairwise search, before process
        /// appends any groups.
        /// </summary>
        public int pairwise_num = 0;
        public ArrayList Pvalue = new ArrayList();
        /// <summary>
        /// One score per group when flag is 1, in finalinfo order, only for the -multiple,
        /// -homogeneity and -sibpair patterns.
        /// </summary>
        public ArrayList Aprameter = new ArrayList();
        /// <summary>
        /// Working list of shareInfo regions: search sets it from pairwise.ShareRegion, process
        /// appends to it, and the filtering passes in search remove from it.
        /// </summary>
        public ArrayList finalinfo = new ArrayList();
        public ArrayList position_of_group = new ArrayList();
        public CompareArrayList compareSNP = new CompareArrayList();
        public CompareArrayList comparePerson = new CompareArrayList();
        /// <summary>
        /// Scores computed when flag is not 1; each value is also stored on its group's Pvalue.
        /// </summary>
        public ArrayList controlp = new ArrayList();
        public int number_of_group;
        public ArrayList result_num = new ArrayList();
        public ArrayList PhyDis_PeoNum;
        /// <summary>
        /// Extends the group share, seeded at column start from row j of snp, and records the run
        /// [b, end] with its people in finalinfo. search builds snp so that row 0 and row 1 list,
        /// per column, the people of pairs that both hold 0 or both hold 2. The method returns true
        /// only when tmp, taken at start+1, has as many entries as share, which tells the caller
        /// the group kept its size one step on. The finalinfo parameter hides the field; search
        /// passes the field itself.
        /// </summary>
        public bool process(int start, List<int>[,] snp, int j, List<int> share, int b, ArrayList finalinfo)
        {
            // Past the last column there is nothing to extend, so the call returns false.
            if (!(start + 1 > snp.GetUpperBound(1)))
            {
                // tmp is what Compareelement gives for the current people and the next column's
                // list in the same row j; its Count drives every test below.
                List<int> tmp = compareSNP.Compareelement(share, snp[j, start + 1]);
                bool findequal = false;
                // Groups of two or fewer are not extended here, and the call returns false.
                if (tmp.Count > 2)
                {
                    int seed = 50;
                    bool findt = false;
                    // seed reaches 50 only when the inner loop ran all 50 steps, so each pass
                    // without a failing column moves start on by 50 and scans the next window.
                    while (seed == 50)
                    {
                        seed = 0;
                        for (int k = 1; k <= 50; k++)
                        {
                            seed++;
                            if (!(start + k + 1 > snp.GetUpperBound(1)))
                            {
                                // A column passes while the Compareelement count with row 0 or row
                                // 1 at start+k+1 still equals tmp.Count; the first column where
                                // neither does ends the run. Example: start 10 and a first failure
                                // at k 3 (column 14) set start to 13, the last column that passed.
                                if (!(compareSNP.Compareelement(tmp, snp[0, start + k + 1]).Count == tmp.Count || compareSNP.Compareelement(tmp, snp[1, start + k + 1]).Count == tmp.Count))
                                {
                                    findt = true;
                                    start += k;
                                    findequal = false;
                                    break;
                                }


                            }
                            else
                            {
                                // Running past the end pins start to the last column.
                                start = snp.GetUpperBound(1);
                                break;
                            }
                        }
                        // If the exit at k 50 came from the bounds branch, start moves 50 past the
                        // end; the next pass pins it back, since k 1 is then already out of range.
                        if (seed == 50 && findt == false)
                            start += 50;
                        else
                            break;
                    }
                    //最後儲存一致的人的id
                    //把找到最後位置的同質性和id存起來
                    int share_num = 0;
                    int pass_num = 0;
                    int delete_num = 0;
                    // Looks for entries that already end at start with the same head count.
                    // pass_num counts those whose people match tmp by Compareelement count and
                    // that begin after b, so this run starts earlier and covers them.
                    for (int i = 0; i < finalinfo.Count; i++)
                    {
                        if (start == ((shareInfo)finalinfo[i]).startend[1])
                        {
                            if (tmp.Count == ((shareInfo)finalinfo[i]).sharePerson.Count)
                            {
                                share_num++;
                                if (comparePerson.Compareelement(tmp, ((shareInfo)finalinfo[i]).sharePerson).Count == tmp.Count && b < ((shareInfo)finalinfo[i]).startend[0])
                                {
                                    delete_num = i;
                                    pass_num++;

                                }
                            }
                        }

                    }

                    // A new run is added only when every same-end, same-size entry is one this run
                    // covers; only the last of them, at delete_num, is removed. With no such
                    // entries both counts are 0 and the run is added.
                    if (share_num == pass_num)
                    {
                        if (pass_num != 0)
                        {
                            finalinfo.RemoveAt(delete_num);
                        }
                        shareInfo act2 = new shareInfo();
                        act2.startend.Add(b);
                        // An end more than one past the last column is pinned to the last column
                        // before it is stored.
                        if (start > snp.GetUpperBound(1) + 1)
                        {
                            start = snp.GetUpperBound(1);
                        }
                        act2.startend.Add(start);
                        for (int k = 0; k < tmp.Count; k++)
                            act2.sharePerson.Add(tmp[k]);
                        finalinfo.Add(act2);
                        //呼叫自己開始找下一個位置

                    }
                    // Recurses from the new end with tmp in both rows; findequal records whether
                    // either branch reported the group unchanged in size.
                    if (process(start, snp, 0, tmp, b, finalinfo))
                        findequal = true;

                    if (process(start, snp, 1, tmp, b, finalinfo))
                        findequal = true;


                }
                else
                    return false;
                //當此區域沒有經過同質人數判斷
                if (!findequal)
                {

                    //把找到同質性和id存起來
                    int share_num = 0;
                    // When neither recursive branch kept the group size, the run is offered to
                    // finalinfo again under the same rules. If it was already added above, that
                    // entry starts at b, so b < startend[0] fails, share_num exceeds pass_num, and
                    // no copy is added.
                    int pass_num = 0;
                    int delete_num = 0;
                    for (int i = 0; i < finalinfo.Count; i++)
                    {
                        if (start == ((shareInfo)finalinfo[i]).startend[1])
                        {
                            if (tmp.Count == ((shareInfo)finalinfo[i]).sharePerson.Count)
                            {
                                share_num++;
                                if (comparePerson.Compareelement(tmp, ((shareInfo)finalinfo[i]).sharePerson).Count == tmp.Count && b < ((shareInfo)finalinfo[i]).startend[0])
                                {
                                    delete_num = i;
                                    pass_num++;

                                }
                            }
                        }

                    }

                    if (share_num == pass_num)
                    {
                        if (pass_num != 0)
                        {
                            finalinfo.RemoveAt(delete_num);
                        }
                        shareInfo act2 = new shareInfo();
                        act2.startend.Add(b);
                        act2.startend.Add(start);
                        for (int k = 0; k < tmp.Count; k++)
                            act2.sharePerson.Add(tmp[k]);
                        finalinfo.Add(act2);

                    }

                }
                // The result compares tmp with the incoming share only by count.
                if (tmp.Count == share.Count)
                    return true;
                else
                    return false;


            }
            else
                return false;
        }
        /// <summary>
        /// Runs the whole pipeline. Realcase is indexed as [person, column], matching sharePerson
        /// and startend. dd replaces a zero numerator in the ratios used for scoring.
        /// single_cutoff, pairwise_cutoff, cut_pattern and qq are only passed on to
        /// Compare_pairwise.
        /// </summary>
        public void search(Inputdata x, double dd,int [,] Realcase,int flag,double single_cutoff,double pairwise_cutoff,String process_pattern,Phydis qq,String cut_pattern)
        {
            //由比較兩兩個人之間有沒有同質 可以得到一大區域的開頭與結尾位置
            Compare_pairwise pairwise = new Compare_pairwise();
            pairwise.search(x,Realcase, single_cutoff, pairwise_cutoff, process_pattern, flag, cut_pattern, qq);
            PhyDis_PeoNum = new ArrayList();
            number_of_group = 0;
            // finalinfo starts as the pairwise regions, each read below through people
            // sharePerson[0] and sharePerson[1].
            finalinfo = pairwise.ShareRegion;
            pairwise_num = pairwise.ShareRegion.Count;
            //先把有相同的位置的人全部存到一個index內
            List<Int32>[,] same = new List<Int32>[2, Realcase.GetUpperBound(1) + 1];
            for (int i = 0; i < Realcase.GetUpperBound(1) + 1; i++)
            {
                same[0, i] = new List<int>();
                same[1, i] = new List<int>();
                
            }
            //將每個大區域的人依照所包含的位置儲存到它的位置去每個位置存兩個人一對大約有30萬個二位陣列
            for (int i = 0; i < pairwise.ShareRegion.Count; i++)
            {
                // startend is read as consecutive start/end pairs, with both ends inclusive.
                for (int j = 0; j <= ((shareInfo)pairwise.ShareRegion[i]).startend.Count - 2; j = j + 2)
                {
                    for (int k = ((shareInfo)pairwise.ShareRegion[i]).startend[j]; k <= ((shareInfo)pairwise.ShareRegion[i]).startend[j + 1]; k++)
                    {
                        {
                            // Both people must hold the same value at k; a pair with 0 and 2, or
                            // with any other value, adds nobody at that column.
                            if (Realcase[((shareInfo)pairwise.ShareRegion[i]).sharePerson[0], k] == 0 && Realcase[((shareInfo)pairwise.ShareRegion[i]).sharePerson[1], k] == 0)
                            {
                                same[0, k].Add(((shareInfo)pairwise.ShareRegion[i]).sharePerson[0]);
                                same[0, k].Add(((shareInfo)pairwise.ShareRegion[i]).sharePerson[1]);
                            }
                            if (Realcase[((shareInfo)pairwise.ShareRegion[i]).sharePerson[0], k] == 2 && Realcase[((shareInfo)pairwise.ShareRegion[i]).sharePerson[1], k] == 2)
                            {
                            same[1, k].Add(((shareInfo)pairwise.ShareRegion[i]).sharePerson[0]);
                            same[1, k].Add(((shareInfo)pairwise.ShareRegion[i]).sharePerson[1]);
                            }
                        }
                    }

                }
            }
            for (int i = 0; i < Realcase.GetUpperBound(1) + 1; i++)
            {
                if (same[0, i].Count != 0)
                {
                    // After sorting, the loop below removes every later copy of same[0, i][j],
                    // leaving each person once in ascending order; for example, [3,3,5,5,5]
                    // becomes [3,5].
                    same[0, i].Sort();
                    int m = 0;
                    for (int j = 0; j < same[0, i].Count; j++)
                    {
                        int k = j + 1;
                        while (k < same[0, i].Count)
                        {
                            // IndexOf searches from k, so any hit is at least 1. After a RemoveAt,
                            // k-- and k++ cancel, and the search repeats at the same index until
                            // no copy remains.
                            m = same[0, i].IndexOf(same[0, i][j], k);
                            if (m > 0)
                            {
                                same[0, i].RemoveAt(m);
                                k--;
                            }
                            else
                                break;

                            k++;

                        }
                    }
                }
                // Same de-duplication for the value-2 lists.
                if (same[1, i].Count != 0)
                {
                    same[1, i].Sort();
                    int m = 0;
                    for (int j = 0; j < same[1, i].Count; j++)
                    {
                        int k = j + 1;
                        while (k < same[1, i].Count)
                        {
                            m = same[1, i].IndexOf(same[1, i][j], k);
                            if (m > 0)
                            {
                                same[1, i].RemoveAt(m);
                                k--;
                            }
                            else
                                break;

                            k++;

                        }
                    }
                }

            }

            for (int i = 0; i < Realcase.GetUpperBound(1) + 1; i++)
            {

                // Every column seeds a run whose start b is that column; all row 0 seeds are
                // processed before any row 1 seed.
                process(i, same, 0, same[0, i], i, finalinfo);


            }
            for (int i = 0; i < Realcase.GetUpperBound(1) + 1; i++)
            {

                process(i, same, 1, same[1, i], i, finalinfo);


            }
            //針對所有的人數大於兩個人以上的情況，必須去做結合存在的兩兩之間的關係當作約束條件
            if (flag == 1 && (process_pattern == "-multiple" || process_pattern == "-homogeneity"))
            {
                // Keeps a group of other than two people only if each member is joined to another
                // member by a pairwise region whose span covers the group's span, with the
                // earlier-listed member as sharePerson[0]. The first member left unlinked removes
                // the group.
                for (int i = 0; i < finalinfo.Count; i++)
                {
                    if (((shareInfo)finalinfo[i]).sharePerson.Count() != 2)
                    {

                        ArrayList people = new ArrayList();
                        // 檢查每個大區域所包含的人數
                        for (int j = 0; j < ((shareInfo)finalinfo[i]).sharePerson.Count(); j++)
                        {
                            // 當he又擁有兩人的資訊時
                            if (people.IndexOf(((shareInfo)finalinfo[i]).sharePerson[j]) == -1)
                            {
                                for (int k = j + 1; k < ((shareInfo)finalinfo[i]).sharePerson.Count(); k++)
                                {
                                    // 逐步檢查每個二人的位置，且他們兩人的同質區必須包含search中結果的大區域
                                    //i是大區塊，sharePerson[j]第j個人，sharePerson[k]第k個人可以組成兩兩比對
                                    //當兩兩比對得出的人都是多人檢查的人，則為同一個

                                    for (int h = 0; h < pairwise.ShareRegion.Count; h++)
                                        //所有兩兩比對的區塊，包含第j個人跟第k個人且兩人比對的區間包含多人比對的區間頭尾是這兩人的共同區域
                                        if (((shareInfo)pairwise.ShareRegion[h]).sharePerson[0] == ((shareInfo)finalinfo[i]).sharePerson[j] && ((shareInfo)pairwise.ShareRegion[h]).sharePerson[1] == ((shareInfo)finalinfo[i]).sharePerson[k] && ((shareInfo)pairwise.ShareRegion[h]).startend[0] <= ((shareInfo)finalinfo[i]).startend[0] && ((shareInfo)pairwise.ShareRegion[h]).startend[1] >= ((shareInfo)finalinfo[i]).startend[1])
                                        {
                                            if (people.IndexOf(((shareInfo)finalinfo[i]).sharePerson[j]) == -1)
                                            {
                                                people.Add(((shareInfo)finalinfo[i]).sharePerson[j]);
                                            }
                                            if (people.IndexOf(((shareInfo)finalinfo[i]).sharePerson[k]) == -1)
                                            {
                                                people.Add(((shareInfo)finalinfo[i]).sharePerson[k]);
                                            }
                                            break;
                                        }


                                }
                            }
                            // A member still missing from people has no covering pair, whether as
                            // j or with an earlier j, so the group is dropped and i steps back to
                            // revisit the shifted entry.
                            if (people.IndexOf(((shareInfo)finalinfo[i]).sharePerson[j]) == -1)
                            {
                                finalinfo.RemoveAt(i);
                                i--;
                                break;
                            }
                        }

                    }
                }
            }
            if (flag == 1 && process_pattern == "-sibpair")
            {
                // Keeps only people whose partner is also present: an even id needs id+1 and an
                // odd id needs id-1. Removal happens in place, so a partner removed earlier no
                // longer counts.
                for (int i = 0; i < finalinfo.Count; i++)
                {
                    for (int j = 0; j < ((shareInfo)finalinfo[i]).sharePerson.Count; j++)
                    {
                        //代表偶數
                        if (((shareInfo)finalinfo[i]).sharePerson[j] % 2 == 0)
                        {

                            int find = 0;
                            for (int k = 0; k < ((shareInfo)finalinfo[i]).sharePerson.Count; k++)
                            {
                                //看有沒有匹配的奇數
                                if (((shareInfo)finalinfo[i]).sharePerson[k] == ((shareInfo)finalinfo[i]).sharePerson[j] + 1)
                                {
                                    find++;


                                }
                            }
                            if (find == 0)
                            {
                                ((shareInfo)finalinfo[i]).sharePerson.RemoveAt(j);
                                --j;
                            }



                        }
                        //奇數
                        else if (((shareInfo)finalinfo[i]).sharePerson[j] % 2 == 1)
                        {
                            int find = 0;
                            for (int k = 0; k < ((shareInfo)finalinfo[i]).sharePerson.Count; k++)
                            {
                                //看有沒有匹配的偶數
                                if (((shareInfo)finalinfo[i]).sharePerson[k] == ((shareInfo)finalinfo[i]).sharePerson[j] - 1)
                                {
                                    find++;


                                }
                            }
                            if (find == 0)
                            {
                                ((shareInfo)finalinfo[i]).sharePerson.RemoveAt(j);
                                --j;
                            }
                        }
                    }

                    // Groups left empty or with exactly two people are dropped. Example:
                    // [2,3,6,7,9] loses 9 and keeps four people, while [2,3,5] becomes [2,3] and
                    // is dropped.
                    if (((shareInfo)finalinfo[i]).sharePerson.Count() == 0 || ((shareInfo)finalinfo[i]).sharePerson.Count() == 2)
                    {

                        finalinfo.RemoveAt(i);
                        i--;

                    }
                }
                // Among groups with identical people lists in the same order, a group whose span
                // lies inside another's span is removed.
                for (int i = 0; i < finalinfo.Count; i++)
                {
                    for (int j = 0; j < finalinfo.Count; j++)
                    {
                        if (((shareInfo)finalinfo[i]).sharePerson.SequenceEqual(((shareInfo)finalinfo[j]).sharePerson) && j != i)
                        {
                            //如果他們有包含的話刪掉小的
                            if (((shareInfo)finalinfo[i]).startend[0] <= ((shareInfo)finalinfo[j]).startend[0] && ((shareInfo)finalinfo[i]).startend[1] >= ((shareInfo)finalinfo[j]).startend[1])
                            {
                                finalinfo.RemoveAt(j);
                                --j;
                            }
                            else if (((shareInfo)finalinfo[i]).startend[0] >= ((shareInfo)finalinfo[j]).startend[0] && ((shareInfo)finalinfo[i]).startend[1] <= ((shareInfo)finalinfo[j]).startend[1])
                            {
                                finalinfo.RemoveAt(i);
                                --i;
                                break;
                            }
                        }

                    }
                }
            }
            //分完組後，再檢查每個大區域和每個大區域之於包含的人數的關係，決定出最後留下的大區域
            for (int i = 0; i < finalinfo.Count; i++)
            {

                // For two groups with the same start and end, the smaller is removed when all its
                // people appear in the larger. With equal sizes, i counts as the larger, so j is
                // the one tested and removed.
                for (int j = i + 1; j < finalinfo.Count; j++)
                {
                    if (((shareInfo)finalinfo[i]).startend[0] == ((shareInfo)finalinfo[j]).startend[0] && ((shareInfo)finalinfo[i]).startend[1] == ((shareInfo)finalinfo[j]).startend[1])
                    {
                        int max = Math.Max(((shareInfo)finalinfo[i]).sharePerson.Count, ((shareInfo)finalinfo[j]).sharePerson.Count);
                        int min = Math.Min(((shareInfo)finalinfo[i]).sharePerson.Count, ((shareInfo)finalinfo[j]).sharePerson.Count);
                        int find;
                        // find 0 means i is the larger or equal group, and find 1 means j is
                        // larger.
                        if (max == ((shareInfo)finalinfo[i]).sharePerson.Count)
                            find = 0;
                        else
                            find = 1;
                        int z = 0;

                        if (find == 0)
                        {
                            // min is the smaller group's size, so k walks every member of the
                            // smaller group.
                            for (int k = 0; k < min; k++)
                            {


                                if (((shareInfo)finalinfo[i]).sharePerson.Contains(((shareInfo)finalinfo[j]).sharePerson[k]))
                                {

                                }
                                else
                                {
                                    z = 1;
                                    break;

                                }
                            }
                            if (z == 0)
                            {
                                finalinfo.RemoveAt(j);
                                --j;

                            }
                        }
                        if (find == 1)
                        {
                            for (int k = 0; k < min; k++)
                            {


                                if (((shareInfo)finalinfo[j]).sharePerson.Contains(((shareInfo)finalinfo[i]).sharePerson[k]))
                                {

                                }
                                else
                                {
                                    z = 1;
                                    break;

                                }
                            }
                            if (z == 0)
                            {
                                finalinfo.RemoveAt(i);
                                --i;
                                // Removing i shifts the list, so the inner loop stops and i is
                                // revisited.
                                break;
                            }
                        }
                    }
                }
            }
            //檢查所有大區域的相同人數來決定帕拉米爾各是多少
            for (int i = 0; i < finalinfo.Count; i++)
            {

                ((shareInfo)finalinfo[i]).AParameter = new ArrayList();
                // One apr value is built for each of the count people in the group.
                int count = ((shareInfo)finalinfo[i]).sharePerson.Count;

                // Aprameter 代表每個成對的與之同樣屬於同一質區之總和
                double Parameter = 0;
                double Parameter1 = 0;
                double Parameter2 = 0;
                double Parameter3 = 0;

                for (int j = 0; j < count; j++)
                {

                    int start = 0;
                    int end = 0;
                    double apr = 0;
                    int id = ((shareInfo)finalinfo[i]).sharePerson[j];
                    //每個人都囊括在一個區塊中而 尋找你所在的區塊 之後會用 start 和 end 來填補上面每個人所在的區塊
                    for (int k = 0; k < pairwise.Extend[id].Count; k++)
                    {
                        // Extend[id] is scanned as adjacent entries k and k+1. The last pair with
                        // Extend[id][k] <= group start <= Extend[id][k+1] gives that person's
                        // block start and end; with no match, both stay 0.
                        if ((int)pairwise.Extend[id][k] <= ((shareInfo)finalinfo[i]).startend[0] && (int)pairwise.Extend[id][k + 1] >= ((shareInfo)finalinfo[i]).startend[0])
                        {
                            start = (int)pairwise.Extend[id][k];
                            end = (int)pairwise.Extend[id][k + 1];


                        }
                    }
                    // The block's first column adds -log10(1 - rareP[start]) when the person holds
                    // 0 there, and -log10(rareP[start]) otherwise.
                    if (Realcase[id,start]==0)
                        apr -= Math.Log10(1-x.rareP[start]);
                    else
                    apr -= Math.Log10(x.rareP[start]);
                    for (int s = start; s <= end; s++)
                    {
                        // Keeps s+1 inside the columns of Realcase.
                        if (s < Realcase.GetUpperBound(1) - 1)
                        {
                            EM em = new EM();
                            em.EmInfer(s, flag, x, ((shareInfo)finalinfo[i]).sharePerson[j]);

                            // Each ratio divides one of PAB, PAb, PaB or Pab by its pair sum, and
                            // a zero numerator is replaced by dd. For example, PAB 0, PAb 0.4 and
                            // dd 0.001 give Parameter 0.0025.
                            if (em.PAB != 0)
                                Parameter = em.PAB / (em.PAB + em.PAb);
                            else
                                if (em.PAB == 0)
                                Parameter = dd / (em.PAB + em.PAb);
                            if (em.PAb != 0)
                                Parameter1 = em.PAb / (em.PAB + em.PAb);
                            else

                                if (em.PAb == 0)
                                    Parameter1 = dd / (em.PAB + em.PAb);
                            if (em.PaB != 0)
                                Parameter2 = em.PaB / (em.PaB + em.Pab);
                            else
                                if (em.PaB == 0)
                                    Parameter2 = dd / (em.PaB + em.Pab);

                            if (em.Pab != 0)
                                Parameter3 = em.Pab / (em.PaB + em.Pab);
                            else
                                if (em.Pab == 0)
                                    Parameter3 = dd / (em.PaB + em.Pab);
                            // The person's values at s and s+1 choose which ratio enters apr, and
                            // apr subtracts log10 of it. A step where either value is neither 0
                            // nor 2 adds nothing.
                            if ((Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s] == 0) && (Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s+1] == 0))
                            {
                                apr -= Math.Log10(Parameter);                                                       //BB
                            }
                            if ((Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s] == 0) && (Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s+1] == 2))
                            {
                                apr -= Math.Log10(Parameter1);                                                     //Bb
                            }
                            if ((Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s] == 2) && (Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s+1] == 0))
                            {
                                apr -= Math.Log10(Parameter2);
                            }
                            if (((Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s] == 2) && (Realcase[((shareInfo)finalinfo[i]).sharePerson[j], s+1] == 2))) //bb
                            {
                                apr -= Math.Log10(Parameter3);
                            }
                        }
                    }
                    ((shareInfo)finalinfo[i]).AParameter.Add(apr);
                }

                // Outside -sibpair the per-person values are sorted ascending, so they no longer
                // line up with sharePerson. -sibpair keeps positions j and j+1 aligned with
                // sharePerson.
                if (process_pattern != "-sibpair")
                    ((shareInfo)finalinfo[i]).AParameter.Sort();
                double num = ((shareInfo)finalinfo[i]).sharePerson.Count;
                double p70 = 0;
                double Parameter4 = 0;
                ArrayList tp = new ArrayList();
                if (process_pattern == "-sibpair")
                {
                    // For -sibpair, tp takes the larger of each consecutive pair of values; an odd
                    // trailing value is skipped.
                    for (int j = 0; j + 1 < num; j += 2)
                    {
                        if ((double)((shareInfo)finalinfo[i]).AParameter[j] > (double)((shareInfo)finalinfo[i]).AParameter[j + 1])
                        {
                            tp.Add((double)((shareInfo)finalinfo[i]).AParameter[j]);
                        }
                        else
                        {
                            tp.Add((double)((shareInfo)finalinfo[i]).AParameter[j + 1]);
                        }
                    }
                    // p70 adds log10(j+1) and Parameter4 adds log10(R - j), where R is the number
                    // of rows of Realcase. Over n terms these give log10(n!) and log10(R!/(R-n)!);
                    // here n is num/2 rounded up.
                    for (int j = 0; j < num / 2; j++)
                    {
                        p70 += Math.Log10(j + 1);

                        Parameter4 += Math.Log10(Realcase.GetUpperBound(0) + 1 - j);
                    }
                }
                else
                {
                    // Example: num 3 and R 100 give p70 = log10 6 ≈ 0.778 and Parameter4 =
                    // log10(100·99·98) ≈ 5.985.
                    for (int j = 0; j < num; j++)
                    {
                        p70 += Math.Log10(j + 1);

                        Parameter4 += Math.Log10(Realcase.GetUpperBound(0) + 1 - j);
                    }

                }
                double p100 = 0;
                // When flag is 1 with any other pattern, nothing is appended for this group.
                if (flag == 1)
                {
                    if (process_pattern == "-multiple" || process_pattern == "-homogeneity")
                    {
                        for (int j = 0; j < num; j++)
                        {
                            p100 += (double)((shareInfo)finalinfo[i]).AParameter[j];
                        }

                        // p70 - Parameter4 equals -log10 of C(R, num), so p100 is twice the summed
                        // values minus log10 of the number of ways to choose num people out of R.
                        p100 = 2 * p100 + p70 - Parameter4;
                        Aprameter.Add(p100);
                    }

                    if (process_pattern == "-sibpair")
                    {
                        for (int j = 0; j < tp.Count; j++)
                        {
                            p100 += (double)tp[j];
                        }
                        // Adds log10(0.25) once for each tp entry.
                        p100 = 2 * p100 + p70 - Parameter4 + tp.Count * Math.Log10(0.25);
                        Aprameter.Add(p100);
                    }
                }
                else
                {
                    for (int j = 0; j < num; j++)
                    {
                        p100 += (double)((shareInfo)finalinfo[i]).AParameter[j];
                    }
                    // Same formula as the -multiple case, but the value goes to controlp and onto
                    // the group's Pvalue.
                    p100 = 2 * p100 + p70 - Parameter4;
                    controlp.Add(p100);
                    //基本檢定計算
                    ((shareInfo)finalinfo[i]).Pvalue = p100;

                }




            }


        }





    }
}
