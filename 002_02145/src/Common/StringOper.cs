/*
 * Static text helpers: cutting strings by length or marker, filtering characters, converting
 * between lists and delimited text, building quoted comma lists, laying out fixed-width text,
 * converting to and from GBK hex, converting objects to values with fallbacks, shifting characters
 * reversibly, and building and checking 50-character codes derived from MD5 and SHA1 hashes. The
 * date, time and shift methods are instance methods; the rest are static and keep no state. Many
 * methods return "" for null input instead of throwing. Some methods build on others: ListToStr
 * goes through ListIntToListStr and ObjectToString, StrListToFixJson reuses StrListToZxJson, and
 * IsRightGallaroCode checks the same hash slices that GetGallaroHashFromString copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Common
{
    public class StringOper
    { 
        /// <summary>
        /// Keeps only the ASCII digits '0' to '9' in their order, so "a1b2" gives "12"; full-width
        /// digits are dropped. Unlike GetSimpleNum, there is no null check here.
        /// </summary>
        public static string GetNumFromString(string txt)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in txt)
            {
                if (ch >= 48 && ch <= 57)
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns the first len characters, or the whole text when it is shorter than len.
        /// </summary>
        public static string GetLeftStr(string txt, int len)
        {
            if (txt == null)
            {
                return "";
            }
            if (txt.Length < len)
            {
                return txt;
            }
            else
            {
                return txt.Substring(0, len);
            }
        }

        /// <summary>
        /// Returns the text before the first occurrence of split, or the whole text when split is
        /// not found.
        /// </summary>
        public static string GetLeftStr(string txt, string split)
        {
            if (txt == null)
            {
                return "";
            }
            string s;
            int idx=txt.IndexOf(split);
            if (idx >= 0)
            {
                s = txt.Substring(0, idx);
            }
            else
            {
                s = txt;
            }
            return s;
        }
        /// <summary>
        /// Returns the last len characters, for example ("abcdef", 2) gives "ef", or the whole text
        /// when it is shorter than len.
        /// </summary>
        public static string GetRightStr(string txt, int len)
        {
            if (txt == null)
            {
                return "";
            }
            if (txt.Length < len)
            {
                return txt;
            }
            else
            {
                return txt.Substring(txt.Length-len, len);
            }
        }
        /// <summary>
        /// Returns the text after the first occurrence of split; when split is not found, the whole
        /// text comes back unchanged.
        /// </summary>
        public static string GetRightStr(string txt, string split)
        {
            if (txt == null)
            {
                return "";
            }
            string s;
            int idx = txt.IndexOf(split);
            if (idx >= 0)
            {
                s = txt.Substring(idx + split.Length);
            }
            else
            {
                s = txt;
            }
            return s;
        }
        /// <summary>
        /// Same as GetRightStr(string, string), except that a missing split gives "" instead of the
        /// whole text.
        /// </summary>
        public static string GetRightStrDel(string txt, string split)
        {
            if (txt == null)
            {
                return "";
            }
            string s;
            int idx = txt.IndexOf(split);
            if (idx >= 0)
            {
                s = txt.Substring(idx + split.Length);
            }
            else
            {
                s = "";
            }
            return s;
        }
        /// <summary>
        /// Cuts the text at the last occurrence of split, so "a.b.c" with '.' gives "a.b"; text
        /// without split is returned unchanged.
        /// </summary>
        public static string DelRightStr(string txt, char split)
        {
            if (txt == null)
            {
                return "";
            }
            string s = txt;
            if (txt.IndexOf(split) >= 0)
            {
                for (int i = txt.Length - 1; i >= 0; i--)
                {
                    if (txt[i] == split)
                    {
                        s = txt.Substring(0, i);
                        return s;
                    }
                }
            }
            return s;
        }
        /// <summary>
        /// Start outside the text gives "". When start + len reaches or passes the end, the rest of
        /// the text is returned, so ("abcdef", 4, 10) gives "ef".
        /// </summary>
        public static string GetMidStr(string txt, int start, int len)
        {
            if (txt == null)
            {
                return "";
            }
            if (start < 0)
            {
                return "";
            }
            if (start >= txt.Length)
            {
                return "";
            }
            if (start + len >= txt.Length)
            {
                return txt.Substring(start);
            }
            else
            {
                return txt.Substring(start, len);
            }
        }
        /// <summary>
        /// Returns the text between the first lsplit and the next rsplit after it, so ("x[ab]y",
        /// "[", "]") gives "ab". If either marker is missing, the result is "".
        /// </summary>
        public static string GetMidStr(string txt, string lsplit, string rsplit)
        {
            if (txt == null)
            {
                return "";
            }
            string s;
            int idx = txt.IndexOf(lsplit);
            int idx1 = idx < 0 ? -1 : txt.IndexOf(rsplit, idx + lsplit.Length); //右标记从左标记之后找起
            if (idx >= 0&&idx1>idx)
            {
                s = txt.Substring(idx + lsplit.Length, idx1 - idx - lsplit.Length);
            }
            else
            {
                s = "";
            }
            return s;
        }
        /// <summary>
        /// Strips the trailing run of rightChar, so "ab,," gives "ab". Setting i to -1 ends the
        /// scan at the first other character. A string made only of rightChar leaves bOnlyLeft true
        /// and gives "".
        /// </summary>
        public static string DelRightChar(string oString, char rightChar)
        {
            if (oString==null)
            {
                return "";
            }
            int idx=oString.Length;
            bool bOnlyLeft=true;
            for (int i = oString.Length-1; i>=0; i--)
            {
                if (oString[i]!=rightChar)
                {
                    bOnlyLeft=false;
                    idx=i+1;
                    i=-1;
                }
            }
            if (bOnlyLeft)
            {
                idx=0;
            }
            return oString.Substring(0,idx);
        }
        /// <summary>
        /// Strips the leading run of leftChar. Setting i past the end stops the loop at the first
        /// other character; if there is none, idx stays at Length and the result is "".
        /// </summary>
        public static string DelLeftChar(string oString,char leftChar)
        {
            if (oString == null)
            {
                return "";
            }
            int idx=oString.Length;
            for (int i = 0; i < oString.Length; i++)
            {
                if (oString[i]!=leftChar)
                {
                    idx=i;
                    i=oString.Length+1;
                }
            }
            return oString.Substring(idx);
        }
        /// <summary>
        /// Repeats a n times; a null or empty a, or n below 1, gives "".
        /// </summary>
        public static string InitStringByCountA(string a,int n)
        {
            if (a==null||a==""||n<1)
            {
                return "";
            }
            StringBuilder sb=new StringBuilder();
            for (int i = 0; i < n; i++)
            {
                sb.Append(a);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Removes ASCII spaces and ideographic full-width spaces (U+3000); tabs and line breaks
        /// stay.
        /// </summary>
        public static string DelSpace(string ostr)
        {
            if (ostr == null)
            {
                return "";
            }
            return ostr.Replace(" ", "").Replace("　", "");
        }
        /// <summary>
        /// Keeps only codes 32 to 127. This drops control characters and also every non-ASCII
        /// character, including Chinese text.
        /// </summary>
        public static string DelCtrlChar(string ostr)
        {
            if (ostr==null)
            {
                return "";
            }
            StringBuilder sb=new StringBuilder();
            short tem;
            foreach(char ch in ostr)
            {
               tem=(short)ch;
               if (tem>=32&&tem<128)
               {
                   sb.Append(ch);
               }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Drops codes 0 to 31, 127 and 128. Characters from U+8000 upward cast to a negative
        /// short, and the tem &lt; 0 test keeps them.
        /// </summary>
        public static string DelSpecialChar(string ostr)
        {
            if (ostr==null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            short tem;
            foreach (char ch in ostr)
            {
                tem = (short)ch;
                if (tem < 0 || tem > 31)
                {
                    if (tem != 127 && tem != 128)
                    {
                        sb.Append(ch);
                    }
                }
            }
            return sb.ToString();
        }
        public static string DelEnterLine(string ostr)
        {
            if (ostr==null)
            {
                return "";
            }
            // Removes only line feed, tab and carriage return; spaces stay.
            return ostr.Replace("\n", "").Replace("\t", "").Replace("\r", "");
        }
        /// <summary>
        /// Keeps ASCII letters and digits only, so "a-1 B" gives "a1B".
        /// </summary>
        public static string GetSimpleString(string mulString)
        {
            if (mulString == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            short tem;
            foreach (char ch in mulString)
            {
                tem = (short)ch;
                if ((tem >= 48 && tem <= 57) || (tem >= 65 && tem <= 90) || (tem >= 97 && tem <= 122))
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
        public static string GetSimpleNum(string mulString)
        {
            if (mulString==null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            short tem;
            foreach (char ch in mulString)
            {
                tem = (short)ch;
                if (tem >= 48 && tem <= 57)
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Removes a space directly before or after any character that DataValidate.IsSymbol
        /// accepts. The four appended spaces keep the lookahead at i + 1 and i + 2 inside the
        /// string. For example, if IsSymbol accepts ',' but not letters or space, "a , b" becomes
        /// "a,b": at the space before ',' the comma is appended and both spaces are skipped. Trim
        /// then removes the padding.
        /// </summary>
        private static string DelSpaceCharFrontBack(string oStr1)
        {
            if (oStr1==null)
            {
                return "";
            }
            string Ostr=oStr1+"    ";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Ostr.Length - 2; i++)
            {
                if (DataValidate.IsSymbol(Ostr[i]) && Ostr[i + 1] == ' ')
                {
                    sb.Append(Ostr[i]);
                    i++;
                }
                else if (DataValidate.IsSymbol(Ostr[i + 1]) && Ostr[i] == ' ')
                {
                    sb.Append(Ostr[i + 1]);
                    if (Ostr[i + 2] == ' ')
                    {
                        i++;
                    }
                    i++;
                }
                else
                {
                    sb.Append(Ostr[i]);
                }
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Collapses runs of spaces by replacing the longer runs first and then pairs several
        /// times, so a run of twenty spaces ends as one. The result then goes to
        /// DelSpaceCharFrontBack to remove spaces around symbols.
        /// </summary>
        public static string StrToAppCode(string oStr)
        {
            if (oStr == null)
            {
                return "";
            }
            oStr = oStr.Replace("     ", " ");
            oStr = oStr.Replace("    ", " ");
            oStr = oStr.Replace("   ", " ");
            oStr = oStr.Replace("  ", " ");
            oStr = oStr.Replace("  ", " ");
            oStr = oStr.Replace("  ", " ");
            return DelSpaceCharFrontBack(oStr);
        }

        /// <summary>
        /// Builds a list holding content lenth times; zero or a negative count gives an empty list.
        /// </summary>
        public static List<string> InitListByStr(int lenth, string content)
        {
            List<string> Olist = new List<string>();
            if (lenth > 0)
            {
                for (int i = 0; i < lenth; i++)
                {
                    Olist.Add(content);
                }
            }
            return Olist;
        }
        /// <summary>
        /// Splits on splitChar and forces the result to listCount entries: missing entries become
        /// "0" and extra ones are dropped, so ("1,2", 4) gives ["1","2","0","0"]. A listCount of 0
        /// keeps every part, and a negative one gives an empty list. Unlike most helpers here, null
        /// input returns null.
        /// </summary>
        public static List<string> StrToList(string oStr, int listCount = 0, char splitChar = ',')
        {
            if (oStr == null)
            {
                return null;
            }
            List<string> slist = new List<string>();
            string[] tem = oStr.Split(splitChar);
            if (listCount == 0)
            {
                listCount = tem.Length;
            }
            for (int i = 0; i < listCount; i++)
            {   
                if (i<tem.Length)
                {
                    slist.Add(tem[i]);
                }
                else
                {
                    slist.Add("0");
                }
            }
            return slist;
        }
        /// <summary>
        /// Each number goes through ObjectToString, which gives its trimmed ToString text.
        /// </summary>
        public static List<string> ListIntToListStr(List<int> intList)
        {
            List<string> strList = new List<string>();
            foreach (int item in intList)
            {
                strList.Add(ObjectToString(item));
            }
            return strList;
        }
        /// <summary>
        /// Each entry goes through ObjectToInt, so text that is not an integer becomes 0 instead of
        /// throwing.
        /// </summary>
        public static List<int> ListStrToListInt(List<string> strList)
        {
            List<int> intList = new List<int>();
            foreach (string item in strList)
            {
                intList.Add(ObjectToInt(item));
            }
            return intList;
        }
        public static string ListToStr(List<string> strList)
        { 
            return ListToStr(strList, ",");
        }
        /// <summary>
        /// The separator is kept as it is, so a space or other whitespace still works as a
        /// separator.
        /// </summary>
        public static string ListToStr(List<string> strList, char splitChar)
        {
            string splitString =  splitChar.ToString(); //空格等分隔符不能去掉
            return ListToStr(strList, splitString);
        }
        /// <summary>
        /// Appends the separator after every item, adds the marker "$%#&amp;*", then removes
        /// separator plus marker to drop the trailing separator. For example, ["a","b"] with ","
        /// goes through "a,b,$%#&amp;*" to "a,b". A null or empty list gives "".
        /// </summary>
        public static string ListToStr(List<string> strList, string splitString )
        {
            
            if (strList==null||strList.Count==0)
            {
                return "";
            }
            StringBuilder sb=new StringBuilder();
            foreach (string item in strList)
            {
                sb.Append(item);
                sb.Append(splitString);
            }
            sb.Append("$%#&*");
            return sb.ToString().Replace(splitString + "$%#&*", "");
        }
        public static string ListToStr(List<int> intList)
        {
            return ListToStr(intList, ",");
        }
        /// <summary>
        /// The ints are turned into strings first and then joined by the string overload.
        /// </summary>
        public static string ListToStr(List<int> intList, string splitString )
        {
            if (intList==null)
            {
                return "";
            }
            return ListToStr(ListIntToListStr(intList), splitString);
        }
        /// <summary>
        /// Strips leading and trailing commas, then wraps each item in single quotes, so "a,b,"
        /// gives "'a','b'". Empty input gives "''".
        /// </summary>
        public static string StrListToZxJson(string oStr)
        {
            if (oStr == null)
            {
                return "";
            }
            string Ostr = StringOper.DelLeftChar(StringOper.DelRightChar(oStr, ','), ',');
            Ostr = "'" + Ostr.Replace(",", "','") + "'";
            return Ostr;
        }
        /// <summary>
        /// Builds exactly fix quoted items: blank or missing items become fill, and items beyond
        /// fix are dropped. Worked example: "a,,b" with fix 4 builds "a,-,b,-,", which becomes
        /// "'a','-','b','-','". The final Substring removes the trailing ",'" and leaves
        /// "'a','-','b','-'". When fix is 0 or less, the untruncated StrListToZxJson form is
        /// returned.
        /// </summary>
        public static string StrListToFixJson(string oStr1, int fix,string fill="-")
        {
            string oStr = oStr1;
            if (oStr1==null)
            {
                oStr="";
            }
            string Ostr = StrListToZxJson(oStr);
            if (fix<=0)
            {
                return Ostr;
            }

            string[] tmpAry = oStr.Split(',');
           

            StringBuilder sb=new StringBuilder();
            for (int i = 0; i < fix; i++)
            {
                if (i<tmpAry.Length)
                {
                    if (tmpAry[i].Trim()=="")
                    {
                        tmpAry[i] = fill;
                    }
                    sb.Append(tmpAry[i]);
                    
                }
                else
                {
                    sb.Append(fill);
                }
                sb.Append(",");

            }
            Ostr = sb.ToString();
            string tem = "'" + Ostr.Replace(",", "','");
            Ostr = tem.Substring(0, tem.Length - 2);
            return Ostr;
        }
        /// <summary>
        /// Trims first, then cuts to at most length characters.
        /// </summary>
        public static string GetAtMostLenString(string str, int length)
        {
            if (str==null)
            {
                return "";
            }
            string s = str.Trim();
            int len = s.Length;
            if (len > length)
            {
                len = length;
            }
            return s.Substring(0, len);
        }
        /// <summary>
        /// Places right at the end of a line of about len display columns. Each character counts 1
        /// column if its Encoding.Default byte count equals 1, otherwise 2. Example: ("ab", "c", 6)
        /// gives "ab" plus 3 spaces plus "c". When the combined width already reaches len, the two
        /// parts are simply joined.
        /// </summary>
        public static string GetFixedLenString(string left, string right, int len)
        { 
            right=right.Trim();
            int lLen = 0;
            for (int i = 0; i < left.Length; i++)
            {
                string span=left[i].ToString();
                if (span.Length == System.Text.Encoding.Default.GetByteCount(span))
                {
                    lLen++;
                }
                else
                {
                    lLen += 2;
                }
            }
            int rLen = 0;
            for (int i = 0; i < right.Length; i++)
            {
                string span = right[i].ToString();
                if (span.Length == System.Text.Encoding.Default.GetByteCount(span))
                {
                    rLen++;
                }
                else
                {
                    rLen += 2;
                }
            }
            string s = left + right;
            if (lLen+rLen<len)
            {
                // PadLeft on a single space returns exactly the missing number of spaces, which is
                // at least 1 inside this branch.
                s = left + " ".PadLeft(len - lLen - rLen) + right;
            }

            return s;
        }
        /// <summary>
        /// Counts each occurrence of the character; null gives 0.
        /// </summary>
        public static int AppearTimes(string father, char children)
        {
            if (father==null)
            {
                return 0;
            }
            int k=0;
            for (int i = 0; i < father.Length; i++)
            {
                if (father[i]==children)
                {
                    k++;
                }
            }
            return k;
        }
        /// <summary>
        /// Counts occurrences that do not overlap, by cutting the text after each match, so "aaa"
        /// holds "aa" once. A null or whitespace-only string on either side gives 0.
        /// </summary>
        public static int AppearTimes(string father, string children)
        {
            if (father == null||father.Trim()=="")
            {
                return 0;
            }
            string tem = father;
            if (children==null||children.Trim()=="")
            {
                return 0;
            }
            int k = 0;
            int tem1 = 0;
            while ((tem1 = tem.IndexOf(children)) != -1)
            {
                tem = tem.Substring(tem1 + children.Length);
                k++;
            }
            return k;
        }
        /// <summary>
        /// Repeats par n times; n of 0 or less gives "".
        /// </summary>
        public static  string GeneralString(int n, string par="0")
        {
            StringBuilder sb=new StringBuilder();
            for (int i = 0; i < n; i++)
            {
                sb.Append(par);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Left-pads with zeros and keeps the last length characters, so (7, 3) gives "007" and
        /// (1234, 2) gives "34". With length 2 and num from 100 to 359, the tens part picks a
        /// letter instead: 125 gives mod 12, the letter at index 2 is "C", and the result is "C5".
        /// </summary>
        public static string GetRightFixLength(int num,int length)
        {
            string s=StringOper.GeneralString(length)+num;
            if (num >= 100 && num < 360 && length == 2)
            {
                string baseStr = "ABCDEFGHIJKLMNOPQRSTUVWXYZZZZ";
                int mod=num/10;
                s = baseStr.Substring(mod-10, 1) + (num % 10);
            }
            return s.Substring(s.Length - length, length);
        }
        /// <summary>
        /// Same zero padding and right cut as the int overload, applied to text.
        /// </summary>
        public static string GetRightFixLength(string num,int length)
        {
            if (num==null)
            {
                return "";
            }
            string s = StringOper.GeneralString(length) + num;
            return s.Substring(s.Length - length, length);
        }

        /// <summary>
        /// Returns 32 lowercase hex digits taken from a new GUID.
        /// </summary>
        private static string get32RandNum()
        {
            string a=Guid.NewGuid().ToString("N");
            string b = a+"e0a953c3ee6040eaa9fae2b667060e09";
            return b.Substring(0, 32);
        }
        /// <summary>
        /// Joins n / 32 + 1 GUID blocks so that there are always enough characters, for example 2
        /// blocks for n = 40, then cuts to n and uppercases.
        /// </summary>
        public static string InitRandNum(int n)
        {
            if (n<=0)
            {
                return "";
            }
            StringBuilder sb=new StringBuilder();
            int j = n/32+1;
            for (int i = 0; i < j; i++)
            {                
                sb.Append(get32RandNum());
            }
            return sb.ToString().Substring(0, n).ToUpper();
        }

        /// <summary>
        /// Writes each GBK byte as two uppercase hex digits followed by split, including after the
        /// last byte. If anything fails, the text built so far is returned.
        /// </summary>
        public static string Chn2GBK(object str, string split = "")
        {
            if (str==null)
            {
                return "";
            }
            string result = "";
            try
            {
                string s = str.ToString();
                foreach (byte b in System.Text.Encoding.GetEncoding("GBK").GetBytes(s))
                    result += string.Format("{0:X2}", b) + split;
            }
            catch { }
            return result;
        }
        /// <summary>
        /// Reverses Chn2GBK: split is removed first, and input that is not hex returns the literal
        /// "GBK is Error!". The "00" padding lets the read of a second byte stay in range at the
        /// end. Errors are swallowed, and the text built so far is returned.
        /// </summary>
        public static string GBK2Chn(object gbk, string split = "")
        {
            if (gbk==null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            string s = gbk.ToString();
            if (split!="")
            {
                s=s.Replace(split, "");
            }
            if (!IsHexString(s))
            {
                return "GBK is Error!";
            }
            try
            {
                string gbk1 = s + "00";
                string hzByte;    //当前汉字字节（英文GBK编码为8位，即1字节；汉字GBK编码为16位，即两个字节）
                byte[] byteTemp = new byte[2]; 
                for (int j = 0; j < s.Length; j = j + 2)
                {
                    hzByte = gbk1.Substring(j, 2);
                    byteTemp[0] = Convert.ToByte(hzByte, 16);
                    // String.Compare works on the hex text, so any pair that sorts after "80" is
                    // read together with the following pair as a two-byte GBK character.
                    if (String.Compare(hzByte, "80") > 0)  //如果GBK编码大于80，那么这个即是包含两个字节的汉字
                    {
                        j = j + 2;  //重新截取汉字的第2个字节位
                        hzByte = gbk1.Substring(j, 2);
                        byteTemp[1] = Convert.ToByte(hzByte, 16);
                        sb.Append(System.Text.Encoding.GetEncoding("GBK").GetString(byteTemp));
                    }
                    else
                        sb.Append((Char)byteTemp[0]);
                }
            }
            catch { }
            return sb.ToString();
        }
        /// <summary>
        /// Checks, after trimming, that every character is a hex digit in either case; null gives
        /// false.
        /// </summary>
        public static bool IsHexString(object str)
        {
            if (str==null)
            {
                return false;
            }
            string tem = str.ToString().Trim();
            for (int i = 0; i < tem.Length; i++)
            {
                char j = tem[i];
                if ((j >= '0' && j <= '9') || (j >= 'a' && j <= 'f') || (j >= 'A' && j <= 'F'))
                { }
                else
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Despite the name, this returns the GBK hex form from Chn2GBK with no separator.
        /// </summary>
        public static string ObjectYoUTF8(object txtStr)
        {
            if (txtStr==null)
            {
                return "";
            }
            return Chn2GBK(txtStr.ToString(),"");
        }

        public static double ObjectToNum(object txtStr)
        {
            double num = -863170.666;
            try
            {
                num = Convert.ToDouble(txtStr);
            }
            catch
            {
                num = -863951.666;
            }
            return num;

        }
        /// <summary>
        /// Returns 0 for null, for text DataValidate.IsInteger rejects, and for values
        /// Convert.ToInt32 cannot take.
        /// </summary>
        public static int ObjectToInt(object txtStr)
        {
            if (txtStr==null)
            {
                return 0;
            }
            string str=txtStr.ToString();
            int num = 0;
            try
            {
                if (DataValidate.IsInteger(str))
                {
                    num = Convert.ToInt32(str);
                }
            }
            catch
            {
            }
            return num;
        }
        public static string ObjectToString(object txtStr)
        {
            if (txtStr==null)
            {
                return "";
            }
            return txtStr.ToString().Trim();
        }
        /// <summary>
        /// Unparsable values fall back to the current time, so failure cannot be told apart from a
        /// real "now".
        /// </summary>
        public static DateTime ObjectToDateTime(object txtStr)
        {
            try
            {
                return Convert.ToDateTime(txtStr);
            }
            catch
            {
                return DateTime.Now;
            }
        }
        /// <summary>
        /// Splits seconds into minutes and two-digit seconds, so 125 gives "2:05", or "2分05秒" when
        /// han is not 0.
        /// </summary>
        public static string SecToMinSec(int sec,int han=0)
        {
            string first = (sec/60).ToString();
            string sencond = "00" + (sec%60).ToString();
            sencond = sencond.Substring(sencond.Length-2);
            if (han==0)
            {
                return first + ":" + sencond;
            }
            else
            {
                return first + "分" + sencond + "秒";
            }
        }

        /// <summary>
        /// Keeps ASCII letters and digits, uppercases them, and replaces each digit d with the
        /// letter at index d of baseStr. For example, "a1-2" becomes "A12" and then "AWE".
        /// </summary>
        public static string NumToStr(string source)
        {
            StringBuilder sb=new StringBuilder();
            string tem = StringOper.GetSimpleString(source).ToUpper();
            string baseStr = "QWERTYUIOPASDFGHJKLMNBVCXZ";
            foreach (char j in tem)
            {
                if (j >= '0' && j <= '9')
                {

                    sb.Append(baseStr.Substring(j - 48, 1));
                }
                else
                {
                    sb.Append(j);
                }

            }
            return sb.ToString();
        }
        /// <summary>
        /// Maps each letter through CToN to its index in the keyboard-order alphabet and keeps
        /// digits. The output is padded with a fixed digit string and cut to the length of the
        /// original input. Example: "AWE" gives "10", "1", "2", that is "1012", which is cut to
        /// "101".
        /// </summary>
        public static string StrToNum(string source)
        {
            if (source == null || source.Length < 1)
            {
                return "";           /// 没有判断乱码的情况     
            }
            int num = source.Length; 
            StringBuilder sb=new StringBuilder();
            string tem = StringOper.GetSimpleString(source).ToUpper();
            foreach (char j in tem)
            {
                if (j >= '0' && j <= '9')
                {
                    sb.Append(j);
                }
                else
                {
                    sb.Append(StringOper.CToN(j));
                   }

            }
            return StringOper.GetLeftStr(sb.ToString()+"8127116689945166",num);
        }
        /// <summary>
        /// Uppercases ASCII letters; anything else is treated as 'A'. The result is the index in
        /// baseStr from 0 to 25, for example 'A' gives 10.
        /// </summary>
        private static int CToN(char c)
        {

            short j = (short)c;
            if (j >= 97 && j <= 122)
            {
                j = (short)(j - 32);
            }
            char k;
            if (j >= 65 && j <= 90)
            {
                k = (char)j;
            }
            else
            {
                k = 'A';
            }
            string baseStr = "QWERTYUIOPASDFGHJKLMNBVCXZ";
            return baseStr.IndexOf(k);
        }
        /// <summary>
        /// Uses the first character, or 'A' when the string is empty.
        /// </summary>
        private static int CToN(string c)
        { 
            char k;
            if (c.Length >= 1 )
            {
                k = c[0];
            }
            else
            {
                k = 'A';
            }
            return StringOper.CToN(k);
        }
        /// <summary>
        /// Indexes outside 0 to 25 fall back to 1, which is "W".
        /// </summary>
        private static string NtoC(int n)
        {
            int num = n;
            if (num>25||num<0)
            {
                num = 1;
            }
            string baseStr = "QWERTYUIOPASDFGHJKLMNBVCXZ";
            return baseStr.Substring(num, 1);
        }

        /// <summary>
        /// Returns one base-36 digit; values outside 0 to 35 give "0".
        /// </summary>
        public static string Num2OneString(int n )
        {
            int num = n;
            if (num > 35 || num < 0)
            {
                num = 0;
            }
            string baseStr = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            return baseStr.Substring(num, 1);
        }
        /// <summary>
        /// Reads one base-36 digit in either case from the first character after trimming. Null or
        /// empty input is read as "1". A character outside 0-9 and A-Z gives -1, and
        /// whitespace-only input trims to "", which IndexOf finds at 0.
        /// </summary>
        public static int  OneString2Num(string c )
        {  
            string k;
            if (c==null||c=="")
            {
                k = "1";
            }
            else
            {
                k = c.ToUpper().Trim();
            }
            if (k.Length>=2)
            {
                k = k.Substring(0, 1);
            }

            string baseStr = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            return baseStr.IndexOf(k);
        }

        public string Day2Str()
        {
            return this.Day2Str(DateTime.Now);
        }
        public string Day2Str(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }
        public string Time2Str()
        {
            return this.Time2Str(DateTime.Now);
        }
        public string Time2Str(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }
        public string Time2SimStr()
        {
            return this.Time2SimStr(DateTime.Now);
        }
        public string Time2SimStr(DateTime date)
        {
            return date.ToString("yyyyMMddHHmmss");
        }
        /// <summary>
        /// Accepts dates written with '-' or '/' and parses them against a yyyy/MM/dd short
        /// pattern. Null or unparsable input gives 1800-01-01.
        /// </summary>
        public DateTime Str2Date(string date10)
        {
            DateTime ret;
            DateTimeFormatInfo dtFormat = new DateTimeFormatInfo();
            string timeStr = date10+"" ;
            timeStr = timeStr.Replace("-", "/");
            dtFormat.ShortDatePattern = "yyyy/MM/dd";
            try
            {
                ret = Convert.ToDateTime(timeStr, dtFormat); 
            }
            catch
            {
                ret = Convert.ToDateTime("1800/01/01", dtFormat); 
            }
            return ret;
        }

        /// <summary>
        /// Output starts with a header byte d*10+l in two hex digits, where d and l are each 0 to 4
        /// and come from a random k. Each character at an even index is then lowered by 0x1b+l, and
        /// each at an odd index by 0x1b+d. Example: d=3 and l=2 give header "20", and 'A' (65) at
        /// index 0 gives 36, written "24". The same input produces different output on each call.
        /// </summary>
        public string StringToEncrypt(string  str)
        {
            StringBuilder sb=new StringBuilder();
            Random r=new Random();
            int k = r.Next(100, 10000);
            int d = k % 119 % 5;
            int l = k % 5;
            k = d*10+l ;
            sb.Append(k.ToString("X2"));
            int s = str.Length;
            int i;
            for (int h = 0; h < s ; h++)
            {

                if (h%2==0)
                {
                    i = str[h] - 0x1b - l;
                }
                else
                {
                    i = str[h] - 0x1b - d; 
                }
                sb.Append(i.ToString("X2"));

            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads two-hex-digit pairs and recovers d and l from the header. Array index i holds
        /// character i - 1, so odd i uses l (named k here), matching the even positions of the
        /// encoder. Decoding assumes every shifted value was written as exactly two hex digits,
        /// which holds for values from 0 to 255.
        /// </summary>
        public string EncryptToString(string enc )
        {
            StringBuilder sb=new StringBuilder();
            int l = enc.Length/2;
            string[] encAry=new string[l];
            for (int i = 0; i < l; i++)
            {
                encAry[i] = enc.Substring(2*i,2);
            }
            int j = Convert.ToInt32(encAry[0], 16);
            int d = j /10;
            int k = j % 10;
            for (int i = 1; i < l; i++)
            {
                int p = Convert.ToInt32(encAry[i],16);
                if (i%2==0)
                {
                    p = p + 0x1b + d;
                }
                else
                {
                    p = p + 0x1b + k;   
                }
                char aa=(char)p;
               
                sb.Append(aa); 
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hashes the UTF-8 bytes and writes each byte as two uppercase hex digits, giving 32
        /// characters.
        /// </summary>
        public static  string GetMD5HashFromString(string str)
        {  
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
            byte[] md5data = md5.ComputeHash(data);
            md5.Clear();
            
            string strResult="";
            for(int i = 0; i < md5data.Length; i++ )  
                strResult += md5data[i].ToString("X").PadLeft(2, '0'); 
            
            return strResult;
        }

        /// <summary>
        /// Hashes the ASCII bytes, so non-ASCII characters do not keep their own bytes. The result
        /// is 40 uppercase hex characters.
        /// </summary>
        public static string GetSHA1HashFromString(string inputstring)
        {
            System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();

            byte[] inputbytearray = sha1.ComputeHash(System.Text.Encoding.ASCII.GetBytes(inputstring));
          
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < inputbytearray.Length; i++)
            {
                sb.AppendFormat("{0:X2}", inputbytearray[i]);
            }
            return sb.ToString();
        }

         /// <summary>
         /// Builds a 50-character code: "9" followed by fixed slices of the MD5 and SHA1 hex
         /// digests. IsRightGallaroCode checks these same slices in the same order, so any change
         /// to a slice here must be matched there.
         /// </summary>
         public static string GetGallaroHashFromString(string str)
         {
             StringBuilder sb=new StringBuilder();
             string md5Str=GetMD5HashFromString(str);
             string sha1str=GetSHA1HashFromString(str);
             sb.Append("9");
             sb.Append(md5Str.Substring(30,1)); //1
             sb.Append(md5Str.Substring(27,2)); //3
             sb.Append(sha1str.Substring(9,3)); //6
             sb.Append(sha1str.Substring(18,1)); //7
             sb.Append(md5Str.Substring(11,3)); //10
             sb.Append(md5Str.Substring(18,4)); //14
             sb.Append(sha1str.Substring(22,3));  //17
             sb.Append(sha1str.Substring(27,2));  //19
             sb.Append(sha1str.Substring(30,3));  //22
             sb.Append(sha1str.Substring(34,3));  //25
             sb.Append(md5Str.Substring(5,2));    //27
             sb.Append(md5Str.Substring(24,2));  //29
             sb.Append(md5Str.Substring(4, 1));  //30
             sb.Append(sha1str.Substring(1,2));  //32
             sb.Append(sha1str.Substring(5,2)); //34
             sb.Append(sha1str.Substring(38,1));  //35
             sb.Append(sha1str.Substring(20,2));  //37
             sb.Append(md5Str.Substring(2,1));  //38
             sb.Append(md5Str.Substring(9,2));  //40
             sb.Append(sha1str.Substring(13,4)); //44
             sb.Append(md5Str.Substring(16,1));// 45
             sb.Append(sha1str.Substring(8,2)); //47
             sb.Append(sha1str.Substring(26,2)); //49
             return sb.ToString();
            
         }

         /// <summary>
         /// Returns 50 at once when isTeacher is set, and -99 for codes shorter than 50. Otherwise
         /// it checks each slice against a fresh hash of source and returns -1 to -24 for the first
         /// mismatch in build order. On success it returns the full length, and characters after
         /// position 50 are not checked. The comparison is case-sensitive, so a lowercase code
         /// fails.
         /// </summary>
         public static int IsRightGallaroCode(string source, string zxrdstr, bool isTeacher= false)
         {
             if (isTeacher)
             {
                 return 50;
             }
             if (zxrdstr.Length < 50)
             {
                 return -99;
             }
             string md5Str = GetMD5HashFromString(source);
             string sha1str = GetSHA1HashFromString(source);
             if (zxrdstr.Substring(0,1)!="9" )
             {
                 return -1;
             }
             if (zxrdstr.Substring(1,1)!= md5Str.Substring(30,1))
             {
                 return -2;
             }
             if (zxrdstr.Substring(2, 2) != md5Str.Substring(27, 2))
             {
                 return -3;
             }
             if (zxrdstr.Substring(4, 3) != sha1str.Substring(9, 3))
             {
                 return -4;
             }
             if (zxrdstr.Substring(7, 1) != sha1str.Substring(18, 1))
             {
                 return -5;
             }
             if (zxrdstr.Substring(8, 3) != md5Str.Substring(11, 3))
             {
                 return -6;
             }
             if (zxrdstr.Substring(11, 4) != md5Str.Substring(18, 4))
             {
                 return -7;
             }
             if (zxrdstr.Substring(15, 3) != sha1str.Substring(22, 3))
             {
                 return -8;
             }
             if (zxrdstr.Substring(18, 2) != sha1str.Substring(27, 2))
             {
                 return -9;
             }
             if (zxrdstr.Substring(20, 3) != sha1str.Substring(30, 3))
             {
                 return -10;
             }
             if (zxrdstr.Substring(23, 3) != sha1str.Substring(34, 3))
             {
                 return -11;
             }
             if (zxrdstr.Substring(26, 2) != md5Str.Substring(5, 2))
             {
                 return -12;
             }
             if (zxrdstr.Substring(28, 2) != md5Str.Substring(24, 2))
             {
                 return -13;
             }
             if (zxrdstr.Substring(30, 1) != md5Str.Substring(4, 1))
             {
                 return -14;
             }
             if (zxrdstr.Substring(31, 2) != sha1str.Substring(1, 2))
             {
                 return -15;
             }
             if (zxrdstr.Substring(33, 2) != sha1str.Substring(5, 2))
             {
                 return -16;
             }
             if (zxrdstr.Substring(35, 1) != sha1str.Substring(38, 1))
             {
                 return -17;
             }
             if (zxrdstr.Substring(36, 2) != sha1str.Substring(20, 2))
             {
                 return -18;
             }
             if (zxrdstr.Substring(38, 1) != md5Str.Substring(2, 1))
             {
                 return -19;
             }
             if (zxrdstr.Substring(39, 2) != md5Str.Substring(9, 2))
             {
                 return -20;
             }
             if (zxrdstr.Substring(41, 4) != sha1str.Substring(13, 4))
             {
                 return -21;
             }
             if (zxrdstr.Substring(45, 1) != md5Str.Substring(16, 1))
             {
                 return -22;
             }
             if (zxrdstr.Substring(46, 2) != sha1str.Substring(8, 2))
             {
                 return -23;
             }
             if (zxrdstr.Substring(48, 2) != sha1str.Substring(26, 2))
             {
                 return -24;
             }
             return zxrdstr.Length;

         }

         /// <summary>
         /// Converts full-width forms by reading each UTF-16 code unit as little-endian bytes. When
         /// the high byte is 0xFF, the low byte is raised by 32 and the high byte cleared, so 'Ａ'
         /// (U+FF21) becomes 'A' (U+0041). The ideographic space U+3000 has a different high byte
         /// and is left as it is.
         /// </summary>
         public static string FullToHalf(string inputString)
         {
             
             char[] c = inputString.ToCharArray();
 
             for (int i = 0; i < c.Length; i++)
             {
 
                 byte[] b = System.Text.Encoding.Unicode.GetBytes(c, i, 1);
 
                 if (b.Length == 2)
                 {
                     if (b[1] == 255)
                     {
                         b[0] = (byte)(b[0] + 32);
                         b[1] = 0;
                         c[i] = System.Text.Encoding.Unicode.GetChars(b)[0];
                     }
                 }
             }
             return new string(c);
         }

         /// <summary>
         /// Turns full-width angle brackets back into ASCII and "&amp;amp;" back into "&amp;",
         /// undoing ZhuanyiStr2Xml.
         /// </summary>
         public static string ZhuanyiXml2Str(string xml0)
         {
             if (xml0==null)
             {
                 return "";
             }
             return xml0.Replace("＜", "<").Replace("＞", ">").Replace("&amp;", "&");
         }
         /// <summary>
         /// Replaces angle brackets with full-width ones so the text can sit inside XML. '&amp;' is
         /// escaped only when the text contains no "&amp;amp;", "&amp;lt;" or "&amp;gt;" at all, so
         /// "a &amp; b &amp;amp;" stays unchanged.
         /// </summary>
         public static string ZhuanyiStr2Xml(string str0)
         {
             if (str0==null)
             {
                 return "";
             }
             string s=str0;
             s = s.Replace("<", "＜");
             s = s.Replace(">", "＞");
             if (s.IndexOf("&") >= 0 && s.IndexOf("&amp;") < 0 && s.IndexOf("&lt;") < 0 && s.IndexOf("&gt;") < 0)
             {
                 s = s.Replace("&", "&amp;");
             }
             return s;
         }
    }
}
