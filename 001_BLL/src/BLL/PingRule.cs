/*
 * Decides whether one user answer value matches an answer-key value under a two-character rule
 * code. ComPare normalizes both strings: it removes special characters, drops line breaks, trims
 * and lowercases. It then reads numbers and an optional range or tolerance from the key, and a
 * switch on the code applies a containment, prefix/suffix, equality, numeric, counting,
 * alternative-list or colour test. ColorIsRight compares hex colours channel by channel.
 * DelSheetName strips bracketed sheet parts for the FE rule. MyDesin returns its input only when a
 * key file holds a fixed value.
 */
using System;
using Models;
using Common;

namespace BLL
{
    public class PingRule
    {

        /// <summary>
        /// Returns true when the rule passes. Unknown codes fall back to trimmed exact equality,
        /// and "T=" always fails. Codes that need a number return false at once when the user value
        /// is not numeric.
        /// </summary>
        public static bool ComPare(string compType, string uDataOriginal, string aDataOriginal)
        {
            bool haveRight = false;
            uDataOriginal = StringOper.DelSpecialChar(uDataOriginal);
            aDataOriginal = StringOper.DelSpecialChar(aDataOriginal);
            string uDataValue;
            string aDataValue;
            // A null or empty user value is replaced by a fixed placeholder, so every later string
            // call has a value to work on.
            if (string.IsNullOrEmpty(uDataOriginal))
            {
                uDataValue = "uAnwserIsSpaceOrNull";
            }
            else
            {
                uDataValue = StringOper.DelEnterLine(uDataOriginal).Trim();
            }
            // A user value starting with this marker fails every rule, including negative ones
            // such as "!>".
            if (uDataValue.IndexOf("Gallaro_Nofile_")==0)
            {
                return haveRight;
            }
            // Whitespace-only input gets a different placeholder than null or empty input.
            if (uDataValue == "")
            {
                uDataValue = "uAnwserIsSpace";
            }
            aDataValue = StringOper.DelEnterLine(aDataOriginal).Trim();

            // isNum is taken from the trimmed, lowercased value.
            uDataValue = uDataValue.ToLower();
            bool isNum = DataValidate.IsNumber(uDataValue);
            aDataValue = aDataValue.ToLower();
            string uStrNoBlank;
            string aStrNoBlank;
            // The no-blank strings come from the originals, so they keep their case; the G and IG
            // rules rely on that.
            uStrNoBlank = StringOper.DelSpace(uDataOriginal);
            aStrNoBlank = StringOper.DelSpace(aDataOriginal);
            int i;

            // Without a separator in the key, aStart and aEnd are the same single number.
            double uNum = StringOper.ObjectToNum(uDataValue);
            double aStart = StringOper.ObjectToNum(aDataValue);
            double aEnd = aStart;
            string aText = aDataValue;
            string textStart = aDataValue;
            string textEnd = aDataValue;

            // "3::5" gives the range 3 to 5. IndexOf > 0 means a separator at position 0 is not
            // treated as a range.
            if (aDataValue.IndexOf("::") > 0)
            {
                textStart = StringOper.GetLeftStr(aDataValue, "::");
                textEnd = StringOper.GetRightStr(aDataValue, "::");
                aStart = StringOper.ObjectToNum(textStart);
                aEnd = StringOper.ObjectToNum(textEnd);
            }
            else if (aDataValue.IndexOf("##") > 0)
            {
                textStart = StringOper.GetLeftStr(aDataValue, "##");
                textEnd = StringOper.GetRightStr(aDataValue, "##");
                aStart = StringOper.ObjectToNum(textStart) - StringOper.ObjectToNum(textEnd);
                aEnd = StringOper.ObjectToNum(textStart) + StringOper.ObjectToNum(textEnd);
            }
            double maxValue, rateValue, diffNum;
            System.Collections.Generic.List<string> temStr;
            int iNum;
            string leftType;
            int k, nTimes;
            switch (compType)
            {
                // In the "->", "!>", "L>", "R>" group the key is searched for in the user value.
                // The "<-", "<!", "<L", "<R" group searches for the user value in the key.
                case "->":                                       //实词判段，包含检出
                    if (uDataValue.IndexOf(aDataValue) >= 0) haveRight = true;
                    break;
                case "!>":                                       //实词判段，不包含扣分
                    if (uDataValue.IndexOf(aDataValue) < 0) haveRight = true;
                    break;
                case "L>":                                       //实词判段，左匹配
                    if (uDataValue.IndexOf(aDataValue) == 0) haveRight = true;
                    break;
                case "R>":                                       //实词判段，右匹配
                    // i is where the key must start to end the user value. "abcxyz" with "xyz"
                    // gives i 3 and LastIndexOf 3, so it passes.
                    i = uDataValue.Length - aDataValue.Length;
                    if (i < 0) break;
                    if (uDataValue.LastIndexOf(aDataValue) - i == 0) haveRight = true;
                    break;
                case "<-":                                       //虚词判段，包含检出
                    if (aDataValue.IndexOf(uDataValue) >= 0) haveRight = true;
                    break;
                case "<!":                                       //虚词判段，不包含扣分
                    if (aDataValue.IndexOf(uDataValue) < 0) haveRight = true;
                    break;
                case "<L":                                       //虚词判段，左匹配
                    if (aDataValue.IndexOf(uDataValue) == 0) haveRight = true;
                    break;
                case "<R":                                       //虚词判段，右匹配
                    i = aDataValue.Length - uDataValue.Length;
                    if (i < 0) break;
                    if (aDataValue.LastIndexOf(uDataValue) - i == 0) haveRight = true;
                    break;
                case "!=":
                    if (uDataValue != aDataValue) haveRight = true;
                    break;
                case "==": {                                       //判断两字符串是否相等，大小写敏感
                        // Unlike the other text rules, this one uses the originals after
                        // special-character removal only, so case and inner line breaks count.
                        if (uDataOriginal.Trim() == aDataOriginal.Trim()) haveRight = true;
                    }
                    break;
                case "#=":                                       //判断两字符串是否相等，大小写不敏感
                    // Both yen sign forms are unified first. A second attempt then ignores spaces.
                    aDataValue = aDataValue.Replace("¥", "￥");
                    uDataValue = uDataValue.Replace("¥", "￥");
                    if (string.Compare(uDataValue, aDataValue, true) == 0)
                    {
                        haveRight = true;
                        break;
                    }
                    if (string.Compare(StringOper.DelSpace(uDataValue), StringOper.DelSpace(aDataValue), true) == 0) haveRight = true;
                    break;
                case "=2":
                    // Accepts either side of a "::" or "##" key, with or without spaces. With no
                    // separator, both sides are the whole key.
                    if (string.Compare(uDataValue, textStart, true) == 0) haveRight = true;
                    if (string.Compare(uDataValue, textEnd, true) == 0) haveRight = true;
                    if (string.Compare(StringOper.DelSpace(uDataValue), StringOper.DelSpace(textStart), true) == 0) haveRight = true;
                    if (string.Compare(StringOper.DelSpace(uDataValue), StringOper.DelSpace(textEnd), true) == 0) haveRight = true;
                   
                    break;
                case "N=":                                       //数值完全相等
                case "N2":
                    if (!isNum) return false;
                    if (uNum == aStart || uNum == aEnd) haveRight = true;
                    break;
                case "D=":                                       //数值大于允许误差范围内可忽略
                case "D2":
                    if (!isNum) return false;
                    // Passes when the difference is under 10 and under 1% of the key value: key
                    // 200 and user 201 give 1 and 0.005, a pass. A zero key uses the user value as
                    // the base, or 100 when that is zero too. Both ends of a range are tried.
                    maxValue = aStart;
                    if (maxValue == 0) maxValue = uNum;
                    if (maxValue == 0) maxValue = 100;
                    diffNum = Math.Abs(uNum - aStart);
                    if (diffNum < 10  && diffNum / Math.Abs(maxValue) < 0.01) haveRight = true;
                    maxValue = aEnd;
                    if (maxValue == 0) maxValue = uNum;
                    if (maxValue == 0) maxValue = 100;
                    diffNum = Math.Abs(uNum - aEnd);
                    if (diffNum < 10 && diffNum / Math.Abs(maxValue) < 0.01) haveRight = true;
                    break;
                case "M=":                                       //数值大于允许误差范围内可忽略
                case "M2":
                    if (!isNum) return false;
                    maxValue = aStart;
                    if (maxValue == 0) maxValue = uNum;
                    if (maxValue == 0) maxValue = 100;
                    rateValue = Math.Abs(uNum - aStart);
                    // Same test with limits of 50 and 5%: key 100 and user 104 give 4 and 0.04, a
                    // pass.
                    if (rateValue < 50 && rateValue / Math.Abs(maxValue) < 0.05) haveRight = true;
                    maxValue = aEnd;
                    if (maxValue == 0) maxValue = uNum;
                    if (maxValue == 0) maxValue = 100;
                    rateValue = Math.Abs(uNum - aEnd);
                    if (rateValue < 50 && rateValue / Math.Abs(maxValue) < 0.05) haveRight = true;
                    break;
                case "<>":                                      //相等数值判段
                    if (!isNum) return false;
                    // Inclusive bounds: with "10##2", values 8 through 12 pass.
                    if (uNum >= aStart && uNum <= aEnd) haveRight = true;
                    break;
                case ">=":                                      //两数值相比
                    if (!isNum) return false;
                    if (uNum >= aStart) haveRight = true;
                    break;
                case "<=":                                      //两数值相比
                    if (!isNum) return false;
                    if (uNum <= aStart) haveRight = true;
                    break;
                case "FE":                                       //判断两字符串是否相等，忽略工作表名和单元格名
                    // DelSheetName is applied to both lowercased values before comparing.
                    if (DelSheetName(uDataValue) == DelSheetName(aDataValue)) haveRight = true;
                    break;
                case "IN":
                case "IE":
                case "IF":
                case "IG":
                    // The key is a "~" list of alternatives taken from the original text, and an
                    // exact match passes for all four codes. IE also accepts a case-insensitive
                    // match, IG a match ignoring spaces, and IF either kind.
                    temStr = StringOper.StrToList(aDataOriginal, 0, '~');
                    foreach (string tStr in temStr)
                    {
                        if (uDataOriginal == tStr) return true;
                        if (uDataValue == tStr.ToLower())
                        {
                            if (compType == "IE" || compType == "IF") return true;
                        }
                        if (uStrNoBlank == StringOper.DelSpace(tStr))
                        {
                            if (compType == "IG" || compType == "IF") return true;
                        }
                        if (uStrNoBlank.ToLower() == StringOper.DelSpace(tStr).ToLower())
                        {
                            if (compType == "IF") return true;
                        }
                    }
                    break;
                case "E1":
                case "E2":
                case "E3":
                case "E4":
                case "E5":
                case "E6":
                case "E7":
                case "E8":
                case "E9":
                case "F1":
                case "F2":
                case "F3":
                case "F4":
                case "F5":
                case "F6":
                case "F7":
                case "F8":
                case "F9":
                case "G1":
                case "G2":
                case "G3":
                case "G4":
                case "G5":
                case "G6":
                case "G7":
                case "G8":
                case "G9":
                    // The digit is how many key fragments must be found in the user value. E
                    // searches the lowercased value, F ignores spaces and case, and G ignores
                    // spaces only. "F2" with "a~b~c" passes when two of a, b and c appear; each
                    // fragment counts once.
                    iNum = Convert.ToInt16(compType.Substring(1, 1));
                    leftType = compType.Substring(0, 1);
                    k = 0;
                    temStr = StringOper.StrToList(aDataOriginal, 0, '~');
                    foreach (string tStr in temStr)
                    {
                        if (leftType == "E")
                        {
                            if (uDataValue.IndexOf(tStr.ToLower()) >= 0) k++;
                        }
                        else if (leftType == "F")
                        {
                            if (uStrNoBlank.ToLower().IndexOf(StringOper.DelSpace(tStr.ToLower())) >= 0) k++;
                        }
                        else
                        {
                            if (uStrNoBlank.IndexOf(StringOper.DelSpace(tStr)) >= 0) k++;
                        }
                    }
                    if (k >= iNum) haveRight = true;
                    break;
                case "U>":                                      //实词判段
                    nTimes = 0;
                    // Passes only when no fragment of the "~" list occurs in the user value.
                    temStr = StringOper.StrToList(aDataValue, 0, '~');
                    foreach (string tStr in temStr)
                    {
                        if (uDataValue.IndexOf(tStr) >= 0) nTimes++;
                    }
                    if (nTimes == 0) haveRight = true;
                    break;
                case "EU":                                      //实词判段
                    // Splits the key at "##": the left part must pass E1 and the right part must
                    // pass U>. ComPare calls itself for both.
                    string ePart = StringOper.GetLeftStr(aDataOriginal, "##");
                    haveRight  = ComPare("E1", uDataOriginal, ePart);
                    if (!haveRight) break;
                    string uPart = StringOper.GetRightStr(aDataOriginal, "##");
                    haveRight = ComPare("U>", uDataOriginal, uPart);
                    break;
                case "A1":
                case "A2":
                case "A3":
                case "A4":
                case "A5":
                case "A6":
                case "A7":
                case "A8":
                case "A9":
                case "B1":
                case "B2":
                case "B3":
                case "B4":
                case "B5":
                case "B6":
                case "B7":
                case "B8":
                case "B9":
                case "C1":
                case "C2":
                case "C3":
                case "C4":
                case "C5":
                case "C6":
                case "C7":
                case "C8":
                case "C9":
                    iNum = Convert.ToInt16(compType.Substring(1, 1));
                    // apNum counts the occurrences of the key in the user value. A needs exactly
                    // the digit, B at least that many, C at most that many, so "B2" passes with
                    // two or more.
                    int apNum = StringOper.AppearTimes(uDataValue, aDataValue);
                    leftType = compType.Substring(0, 1);
                    if (leftType == "A" && iNum == apNum) haveRight = true;
                    if (leftType == "B" && iNum <= apNum) haveRight = true;
                    if (leftType == "C" && iNum >= apNum) haveRight = true;
                    break;
                case "CC":
                    // Both values are padded with five default entries so the fixed offsets below
                    // stay in range. Entries are nine characters long, and each entry's six colour
                    // digits start at 9k+2: positions 2, 11, 20, 29 and 38. CC passes when four of
                    // the five colours are within 16 per channel.
                    uDataValue += "0#GGGGGG_1#GGGGGG_2#GGGGGG_3#GGGGGG_4#GGGGGG";
                    aDataValue += "0#GGGGGG_1#GGGGGG_2#GGGGGG_3#GGGGGG_4#GGGGGG";
                    i = 0;
                    for (k = 0; k<5; k++)
                    {
                        if (ColorIsRight(uDataValue.Substring(9 * k + 2, 6), aDataValue.Substring(9 * k + 2, 6), 16))
                        {
                            i++;
                        }
                    }
                    if (i >= 4) haveRight = true;
                    break;
                case "CD":
                    // CD is stricter: all five colours must be within 3.
                    uDataValue += "0#GGGGGG_1#GGGGGG_2#GGGGGG_3#GGGGGG_4#GGGGGG";
                    aDataValue += "0#GGGGGG_1#GGGGGG_2#GGGGGG_3#GGGGGG_4#GGGGGG";
                    i = 0;
                    for (k = 0; k<5; k++)
                    {
                        if (ColorIsRight(uDataValue.Substring(9 * k + 2, 6), aDataValue.Substring(9 * k + 2, 6), 3))
                        {
                            i++;
                        }
                    }
                    if (i >= 5) haveRight = true;
                    break;
                case "CR":
                    // Single colours: CR allows 16 per channel, CS allows 3, and CM passes on any
                    // "~" alternative within 2.
                    haveRight = ColorIsRight(uDataValue, aDataValue, 16);
                    break;
                case "CS":
                    haveRight = ColorIsRight(uDataValue, aDataValue, 3);
                    break;
                case "CM":
                    temStr = StringOper.StrToList(aDataValue, 0, '~');
                    foreach (string tStr in temStr)
                    {
                        if (ColorIsRight(uDataValue, tStr, 2)) return true;
                    }
                    break;
                case "T=":
                    break;
                default:
                    // Fallback for unknown codes: trimmed, case-sensitive equality of the
                    // originals.
                    if (uDataOriginal.Trim() == aDataOriginal.Trim()) haveRight = true;
                    break;
            }
            return haveRight;
        }

        /// <summary>
        /// Each string is padded so three two-character channels can always be cut. Each channel is
        /// converted by BinConversion.Hex2Dec and must differ by at most accuracy. Channels 255,0,0
        /// against 240,10,0 pass with 16 but fail with 3.
        /// </summary>
        private static bool ColorIsRight(string userData, string answerData, int accuracy)
        {
            bool haveRight = false;
            string uData = userData + "aaaaaa";
            string aData = answerData + "bbbbbb";
            int uR = (int)BinConversion.Hex2Dec(uData.Substring(0, 2));
            int uG = (int)BinConversion.Hex2Dec(uData.Substring(2, 2));
            int uB = (int)BinConversion.Hex2Dec(uData.Substring(4, 2));
            int aR = (int)BinConversion.Hex2Dec(aData.Substring(0, 2));
            int aG = (int)BinConversion.Hex2Dec(aData.Substring(2, 2));
            int aB = (int)BinConversion.Hex2Dec(aData.Substring(4, 2));
            if (Math.Abs(uR - aR) <= accuracy && Math.Abs(uG - aG) <= accuracy && Math.Abs(uB - aB) <= accuracy)
            {
                haveRight = true;
            }
            return haveRight;
        }
        /// <summary>
        /// Removes the text GetMidStr returns between "[" and "]" wherever it occurs, then any
        /// empty brackets and every "$". If that text is "sheet1", "[sheet1]$a$1" becomes "a1".
        /// </summary>
        private static string DelSheetName(string sheetStr)
        {
            string midStr = StringOper.GetMidStr(sheetStr, "[", "]");
            string delSheetStr;
            if(midStr!="" && midStr!=sheetStr){
                delSheetStr = sheetStr.Replace(midStr, "");
            }
            else
            {
                delSheetStr = sheetStr;
            }
            delSheetStr = delSheetStr.Replace("[]", "");
            delSheetStr = delSheetStr.Replace("$", "");
            return delSheetStr; 
        }
        /// <summary>
        /// Returns oStr only when ReadSingleFile gives exactly "sampleuser" for 288886.rar in the
        /// ksdata path; otherwise it returns an empty string.
        /// </summary>
        public static string MyDesin(string oStr)
        {
            string file288886 = CommonData.ksdataPath + "288886.rar";
            if (FileSystemOperation.ReadSingleFile(file288886, "GB2312") != "sampleuser") return "";
            return oStr; 
        }

    }
}
