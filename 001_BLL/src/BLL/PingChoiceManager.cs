/*
 * Scores a choice question by comparing the standard answer with the examinee's answer after both
 * are brought to letter form, then writes a message and a score into the paper. Numeric answers
 * are decoded into A–D letters. For multiple-choice classes the letters are also sorted, so the
 * order of picks does not matter.
 */
using System;
using System.Windows.Forms;

using Common;
using Models;
               
              


namespace BLL
{
    public class PingChoiceManager
    {

     

        public static  CurPaper PingFenChoice(CurPaper objPaper)
        {
            
            // A class starting with B is multiple choice, and qClass must be non-empty here. After
            // sorting, "CA" and "AC" compare equal.
            if (objPaper.qClass.Substring(0, 1) == "B")
            {    //多选题
                
                objPaper.qStAnswer = MulChoiceAnsSort(getABCDFromNum(objPaper.qStAnswer));
                objPaper.uAnswer = MulChoiceAnsSort(getABCDFromNum(objPaper.uAnswer));
            }
            string uErrInfo; float uScore;
            // A full match earns the whole qScore. Anything else scores 0, and the message shows
            // both answers in letter form.
            if (getABCDFromNum(objPaper.qStAnswer) == getABCDFromNum(objPaper.uAnswer))
            {
                uErrInfo = "√ 恭喜，你答对了。";
                uScore = objPaper.qScore;
            }
            else
            {
                uErrInfo = "× 你答错了。参考答案为：" + getABCDFromNum(objPaper.qStAnswer) + " 考生答案为：" + getABCDFromNum(objPaper.uAnswer);
                uScore = 0;
            }
            objPaper.uErrInfo = uErrInfo;
            objPaper.uScore = uScore;
            return objPaper;
        }

        //对多选题的答案进行排序
        private static string MulChoiceAnsSort(string source0)
        {
            // Spaces are dropped and letters uppercased, then an exchange sort puts them in
            // ascending order, e.g. "d b a" becomes "ABD". Repeated letters are kept.
            string source = source0.Trim().ToUpper();
            source = source.Replace(" ", "");
            int sLength = source.Length;
            if (sLength <= 0) { return ""; }
            if (sLength == 1) { return source; }
            char tmp;
            char[] ss = source.ToCharArray();
            for (int i = 0; i < sLength - 1; i++)
            {
                for (int j = i + 1; j < sLength; j++)
                {
                    if (ss[i] > ss[j])
                    {
                        tmp = ss[i];
                        ss[i] = ss[j];
                        ss[j] = tmp;
                    }
                }
            }
            return new string(ss);
        }


        //把数字转化为字母A到D的组合
        private static string getABCDFromNum(string sNum1)
        {
            // The number is a bit sum with A=1, B=2, C=4, D=8, so "13" = 1+4+8 gives "ACD".
            // Anything outside 1–15, including letters, comes back trimmed but otherwise
            // unchanged.
            string sNum = sNum1.Trim();
            string s;
            switch (sNum)
            {
                case "1": s = "A"; break;
                case "2": s = "B"; break;
                case "3": s = "AB"; break;
                case "4": s = "C"; break;
                case "5": s = "AC"; break;

                case "6": s = "BC"; break;
                case "7": s = "ABC"; break;
                case "8": s = "D"; break;
                case "9": s = "AD"; break;

                case "10": s = "BD"; break;
                case "11": s = "ABD"; break;
                case "12": s = "CD"; break;
                case "13": s = "ACD"; break;
                case "14": s = "BCD"; break;
                case "15": s = "ABCD"; break;
                default: s = sNum; break;

            }
            return s;
        }



    }

}
