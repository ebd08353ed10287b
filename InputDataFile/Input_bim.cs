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
            string tem12;
            string[] sArray12;
            
            char[] charseparator12 = new char[] { '\t' };
            ArrayList list12;
            try
            {
               list12 = new ArrayList();
                FileStream sr12 = new FileStream(bimfile, FileMode.Open);
                StreamReader reader12 = new StreamReader(sr12);
                tem12 = reader12.ReadLine();
                while (tem12 != null)
                {
                    list12.Add(tem12);
                    tem12 = reader12.ReadLine();
                }
                reader12.Close();

                for (int i = 0; i < list12.Count; i++)
                {
                    string tempstring112 = (string)list12[i];
                    sArray12 = tempstring112.Split(charseparator12);  //对字符数组分割用split函数
                    if(!chromosome.Contains(sArray12[0])&&int.TryParse(sArray12[0], out int chrom12)&&chrom12<23){
                    
                        chromosome.Add(sArray12[0]);
                    }

                }



            }
            catch (IOException e12)
            {
                Console.WriteLine("An IO exception has been thrown!");
                Console.WriteLine(e12.ToString());
                Console.ReadLine();
            }  
        }
    }
}
