/*
 * Collects distinct chromosome labels from the first tab-separated field of each line of a bim
 * file into the caller's list. It keeps only labels that parse as integers below 23, in order of
 * first appearance.
 */
using System;
using System.Linq;
using System.Collections;
using System.IO;

namespace InputDataFile
{
    class Input_bim
    {
        public void Inputbim(string bimfile, ArrayList chromosome)
        {
            string line;
            string[] sArray;
            
            char[] charseparator = new char[] { '\t' };
            ArrayList list;
            try
            {
               list = new ArrayList();
                FileStream sr = new FileStream(bimfile, FileMode.Open);
                StreamReader reader = new StreamReader(sr);
                line = reader.ReadLine();
                while (line != null)
                {
                    list.Add(line);
                    line = reader.ReadLine();
                }
                reader.Close();

                for (int i = 0; i < list.Count; i++)
                {
                    string tempstring = (string)list[i];
                    sArray = tempstring.Split(charseparator);  //对字符数组分割用split函数
                    // Duplicates are judged on the raw text, so "1" and "01" would both be added.
                    // Labels already present in the caller's list are skipped.
                    if(!chromosome.Contains(sArray[0])&&int.TryParse(sArray[0], out int chrom)&&chrom<23){
                    
                        chromosome.Add(sArray[0]);
                    }

                }



            }
            catch (IOException e)
            {
                Console.WriteLine("An IO exception has been thrown!");
                Console.WriteLine(e.ToString());
                // Lines are only examined after the whole file is read, so an IO failure leaves
                // the caller's list without new labels once the console line is read.
                Console.ReadLine();
            }  
        }
    }
}
