/*
 * Validates and builds the product's activation codes and stores licence data per subject. Numeric
 * codes have 23 digits, made by interleaving an 8-digit customer number with a 15-digit
 * authorisation number. They are checked by a digit checksum and four tolerance equations. Letter
 * codes have 29 letters over a QWERTY-ordered alphabet, made of 25 data letters and 4 weighted
 * check letters. Each stored item has a two-digit code: WriteInfo writes it to a config value, the
 * HKCU registry and a per-user file, and ReadInfo reads it back in registry, file, config order.
 * Values are padded with 'B' on reading, so a run of B's means "not set".
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using Common;
using System.Security.Cryptography;
using Models;
using System.Net.NetworkInformation;

namespace BLL
{
    /// <summary>
    ///  考驾照软件产品激活及防止被改变系统日期的类
    /// </summary>
    public class SysRegInfo
    {
        string mainKey = "HKEY_CURRENT_USER";
        string subKey = @"Software\Microsoft";
        /// <summary>
        /// Key names are this prefix plus a two-digit item code, so each subject (the last two
        /// characters of jbdn) keeps its own set of values. The prefix reads CommonData.curSubject
        /// when the instance is created, so the subject must already be loaded.
        /// </summary>
        string keyNamePreFix = "ProId" + StringOper.GetRightFixLength(CommonData.curSubject.jbdn, 2);

        /// <summary>
        /// Returns 1 when sqm is numeric and the 23-digit code built by GetNumZcmByKhh passes
        /// isRightNumberZcm with the subject's reg1, reg6 and reg13 sets. Returns 2 when sqm is not
        /// numeric but either argument is a valid 29-letter code, and 0 otherwise.
        /// </summary>
        public int GetZCMType(string khh, string sqm)
        {
            if (DataValidate.IsInteger(sqm))
            {
                String xsZcm = GetNumZcmByKhh(sqm, khh);
                String n1 = CommonData.curSubject.reg1;
                String n6 = CommonData.curSubject.reg6;
                String n13 = CommonData.curSubject.reg13;

                if (this.isRightNumberZcm(xsZcm, n1, n6, n13))
                {
                    return 1;
                }
                return 0;
            }
            else
            {
                if (isRightLetter(khh) || isRightLetter(sqm))
                {
                    return 2;
                }
                else
                {
                    return 0;
                }
            }
        }


        /// <summary>
        /// 判断数字激活码是否正确
        /// </summary>
        /// <param name="zcmNumber"></param>
        /// <returns></returns>
        public bool isRightNumberZcm(string zcmNumber, string n1 = "0123456789", string n6 = "0123456789", string n13 = "0123456789")
        {
            // The trimmed text must be 23 characters both before and after non-digits are dropped,
            // so all 23 must be digits; dashes or spaces inside make it fail.
            string zcm0 = zcmNumber.Trim();
            if (zcm0.Length != 23)
            {
                return false;
            }

            zcm0 = GetPureNumber(zcm0);
            if (zcm0.Length != 23)
            {
                return false;
            }

            //1.第1位必须在n1中

            if (n1.IndexOf(zcm0[0]) < 0)
            {
                return false;
            }

            //2.第13位必须在n13中

            if (n13.IndexOf(zcm0[12]) < 0)
            {
                return false;
            }
            int[] arr = new int[23];

            int sum = 0;
            for (int i = 0; i < 23; i++)
            {
                // Convert.ToInt16 of a char gives its character code, so subtracting 48 turns
                // '0'..'9' into 0..9.
                arr[i] = Convert.ToInt16(zcm0[i]) - 48;
                // sum includes the last digit, so the test below, sum - 2*arr[22], is the first 22
                // digits minus the check digit. For example, if the first 22 digits add up to 97,
                // the last digit must be 7.
                sum = sum + arr[i];
            }

            //4.激活码第23位是校验位（前面的数字相加后除以10的余数）
            if ((sum - 2 * arr[22]) % 10 != 0)
            {
                return false;
            }

            //5.满足百变等式
            if (Math.Abs(9 * (arr[7] + arr[8] * 0.1) + (arr[3] - arr[5]) * (arr[9] + arr[10] * 0.1) - 9 * arr[3]) > 1)
            {
                return false;
            }
            // As in the equation above, digit pairs at 7-8, 9-10, 15-16 and 17-18 are read as
            // one-decimal numbers such as 4.6. Each double-valued expression may miss zero by at
            // most 1. The first two equations tie positions 3-10 together and the last two tie
            // positions 11-18.
            if (Math.Abs(9 * (arr[9] + arr[10] * 0.1) + (arr[4] - arr[6]) * (arr[7] + arr[8] * 0.1) - 9 * arr[4]) > 1)
            {
                return false;
            }
            if (Math.Abs(9 * (arr[15] + arr[16] * 0.1) + (arr[11] - arr[13]) * (arr[17] + arr[18] * 0.1) - 9 * arr[11]) > 1)
            {
                return false;
            }
            if (Math.Abs(9 * (arr[17] + arr[18] * 0.1) + (arr[12] - arr[14]) * (arr[15] + arr[16] * 0.1) - 9 * arr[12]) > 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断字母激活序列是否正确
        /// </summary>
        /// <param name="letterZcm"></param>
        /// <returns></returns>
        public bool isRightLetter(string letterZcm)
        {
            // Input is upper-cased first, so lower case is accepted. The length must be 29 both
            // before and after GetSimpleString, so any character that call removes causes
            // rejection.
            string zcm29 = letterZcm.Trim().ToUpper();
            if (zcm29.Length != 29)
            {
                return false;
            }
            zcm29 = StringOper.GetSimpleString(zcm29);//过滤掉非QWERTYUIOPASDFGHJKLMNBVCXZ

            if (zcm29.Length != 29)
            {
                return false;
            }

            int[] arr = new int[29];

            // The 25 data letters sit in five groups of five, with a check letter after each of
            // the first four groups. i + i/5 therefore skips indexes 5, 11, 17 and 23: i = 5 reads
            // index 6, and i = 24 reads index 28.
            for (int i = 0; i <= 24; i++)
            {
                int s = i / 5;
                arr[i] = CToN(zcm29[i + s]);
            }

            // Each check letter is a weighted sum of data values reduced mod 26, compared with the
            // value of the letter at index 5, 11, 17 or 23. GetFullStrZcmBySource uses the same
            // weights to produce these letters.
            arr[25] = arr[0] + arr[5] + arr[10] + arr[15] + arr[20];
            if ((arr[25] % 26) != CToN(zcm29[5]))
            {
                return false;
            }

            arr[26] = arr[1] * 3 + arr[6] * 4 + arr[11] * 5 + arr[16] * 6 + arr[21] * 7;
            if ((arr[26] % 26) != CToN(zcm29[11]))
            {
                return false;
            }

            arr[27] = arr[2] * 3 + arr[7] * 4 + arr[12] + arr[17] + arr[22] + arr[3] * 5 + arr[8] * 6 + arr[18] * 7;
            if ((arr[27] % 26) != CToN(zcm29[17]))
            {
                return false;
            }

            arr[28] = arr[4] * 2 + arr[9] * 3 + arr[14] * 4 + arr[19] * 5 + arr[24] * 6;
            if ((arr[28] % 26) != CToN(zcm29[23]))
            {
                return false;
            }

            return true;
        }

        //判断YN码是否含禁止车型
        public bool isRightYN(string jqmConLine, string zcm29)
        {
            // The code must first be a valid letter code. Its data values must then satisfy
            // equations built from the data values of the machine code in jqmConLine.
            string zcm = zcm29.Trim().ToUpper();
            if (!isRightLetter(zcm))
            {
                return false;
            }
            // The machine code is padded with A's and cut to 29 so that short input can still be
            // indexed; each padding 'A' counts as value 10 through CToN.
            string jqm = StringOper.GetLeftStr(jqmConLine.Trim().ToUpper() + "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAA", 29);
            int[] a1 = new int[25];
            int[] z1 = new int[25];
            int cs = 0;
            int slt = 0;
            int sty = 0;
            int slt1 = 0;
            double timeCs = 0;
            double timeCs1 = 0;

            // Both strings use the same i + i/5 layout as isRightLetter, so a1 and z1 hold only
            // the 25 data values of each.
            for (int i = 0; i <= 24; i++)
            {
                int s = i / 5;
                a1[i] = CToN(zcm[i + s]);
                z1[i] = CToN(jqm[i + s]);
            }

            // cs falls in 1..24. timeCs and timeCs1 read three code values as a number with two
            // decimals (values 3, 4 and 7 give 3.47), and the two equations below must each come
            // within 0.65 of zero.
            cs = (z1[2]) % 24 + 1;
            slt = z1[3];
            sty = z1[5];
            slt1 = z1[8];
            timeCs = a1[0] + a1[1] * 0.1 + a1[8] * 0.01;
            timeCs1 = a1[3] + a1[5] * 0.1 + a1[7] * 0.01;
            if (Math.Abs(25 * timeCs + (cs - sty) * timeCs1 - 25 * cs) > 0.65)
            {
                return false;
            }
            if (Math.Abs(25 * timeCs1 + (slt - slt1) * timeCs - 25 * slt) > 0.65)
            {
                return false;
            }
            // C# % keeps the sign of the left operand, so each of these checks needs the
            // difference to be an exact multiple of 26, whether negative or positive.
            if ((z1[0] * z1[1] + 3 - a1[2]) % 26 != 0)
            {
                return false;
            }
            if ((2 * z1[4] + 3 * z1[6] - a1[4]) % 26 != 0)
            {
                return false;
            }
            if ((z1[7] + 5 * z1[9] + 4 - a1[6]) % 26 != 0)
            {
                return false;
            }
            if ((a1[7] + 4 * a1[8] - a1[9]) % 26 != 0)
            {
                return false;
            }

            // The second half repeats the same pattern for code values 10-19, with other
            // machine-code positions and weights.
            cs = (z1[15]) % 24 + 1;
            slt = z1[13];
            sty = z1[11];
            slt1 = z1[18];
            timeCs = a1[10] + a1[11] * 0.1 + a1[18] * 0.01;
            timeCs1 = a1[13] + a1[15] * 0.1 + a1[17] * 0.01;
            if (Math.Abs(25 * timeCs + (cs - sty) * timeCs1 - 25 * cs) > 0.65)
            {
                return false;
            }
            if (Math.Abs(25 * timeCs1 + (slt - slt1) * timeCs - 25 * slt) > 0.65)
            {
                return false;
            }
            if ((z1[10] * z1[12] + 3 - a1[12]) % 26 != 0)
            {
                return false;
            }
            if ((3 * z1[14] + 2 * z1[16] - a1[14]) % 26 != 0)
            {
                return false;
            }
            if ((z1[17] + 4 * z1[19] + 4 - a1[16]) % 26 != 0)
            {
                return false;
            }
            if ((2 * a1[17] + 3 * a1[18] - a1[19]) % 26 != 0)
            {
                return false;
            }

            // Code values 20-24 are checked against weighted sums of machine-code values and of
            // earlier code values.
            if ((z1[20] * 1 + z1[21] + z1[22] * 3 + z1[23] + z1[24] * 2 - a1[20]) % 26 != 0)
            {
                return false;
            }
            if ((z1[20] * z1[21] + z1[22] * 4 + z1[23] * 3 + z1[24] * 2 - a1[21]) % 26 != 0)
            {
                return false;
            }
            if ((a1[22] + (4 * a1[17] - 2 * a1[18]) % 26) % 26 != 0)
            {
                return false;
            }
            if ((a1[23] + (3 * a1[7] - a1[8]) % 26) % 26 != 0)
            {
                return false;
            }
            if ((a1[24] + (z1[0] + 4 * z1[5] - 3 * z1[10] - z1[15] + 2 * z1[20]) % 26) % 26 != 0)
            {
                return false;
            }


            return true;
        }

        //根据机器码取出禁止考车型的编号
        public int GetJbDnByJQM(string XsJqm)
        {
            // The input needs at least 29 characters or Substring throws. Twenty-five characters
            // are gathered in a fixed order; the first 20 feed a character-code sum s0, and the
            // last three (source indexes 12, 13 and 19) form the tag to match.
            StringBuilder jqm = new StringBuilder();
            int jbdn0 = -100;
            jqm.Append(XsJqm.Substring(0, 5) + XsJqm.Substring(6, 5) + XsJqm.Substring(14, 3));
            jqm.Append(XsJqm.Substring(18, 1) + XsJqm.Substring(20, 3));
            jqm.Append(XsJqm.Substring(25, 3) + XsJqm.Substring(12, 2));
            jqm.Append(XsJqm.Substring(19, 1) + XsJqm.Substring(24, 1) + XsJqm.Substring(28, 1));
            string jqm0 = jqm.ToString();

            string js0;
            int aPos;
            int s0 = 0;
            for (int i = 0; i < 20; i++)
            {
                s0 = s0 + (short)jqm0[i];
            }
            string jbAA = jqm0.Substring(20, 3);
            // For each i from 0 to 25, three plain A-Z letters are built from s0 and i. For
            // example, s0 = 1000 and i = 2 give 'O', 'E' and 'M'. On a match, i is returned and
            // setting i to 30 ends the loop; with no match the result is -100.
            for (int i = 0; i <= 25; i++)
            {
                js0 = "";
                aPos = (s0 + i) % 26 + 65;
                js0 = js0 + ((char)aPos).ToString();
                aPos = (2 * s0 + 3 * i) % 26 + 65;
                js0 = js0 + ((char)aPos).ToString();
                aPos = (3 * s0 + i) % 26 + 65;
                js0 = js0 + ((char)aPos).ToString();
                if (jbAA == js0)
                {
                    jbdn0 = i;
                    i = 30;
                }
            }

            return jbdn0;
        }




        //把客户号和授权码转换为数字注册码
        //如果这两个参数不对，就从iKhh里面读取
        public string GetNumZcmByKhh(string iSqm, string iKhh = "")
        {
            // Either argument may already hold a full 23-digit code, and khh is tried first. A
            // valid code is returned as is; an invalid one is split into 8 + 15 digits and
            // reassembled. Only when neither has 23 digits are the two digit strings combined.
            string khh = GetPureNumber(iKhh);
            if (khh.Length == 23)
            {
                if (isRightNumberZcm(khh, "0123456789", "0123456789", "0123456789"))
                {
                    return khh;
                }
                else
                {
                    return GetNumZcmBy8Khh15Sqm(khh.Substring(0, 8), khh.Substring(8));
                }
            }

            string sqm = GetPureNumber(iSqm);
            if (sqm.Length == 23)
            {
                if (isRightNumberZcm(sqm, "0123456789", "0123456789", "0123456789"))
                {
                    return sqm;
                }
                else
                {
                    return GetNumZcmBy8Khh15Sqm(sqm.Substring(0, 8), sqm.Substring(8));
                }
            }
            return GetNumZcmBy8Khh15Sqm(khh, sqm);
        }

        //把8位客户号和十五位授权码组合为数字注册码
        public string GetNumZcmBy8Khh15Sqm(string khh, string sqm)
        {
            // Padding guarantees at least 8 and 15 characters, so Substring never runs short, and
            // extra characters are ignored. Customer digits land at indexes 0-2, 5, 12 and 19-21,
            // and authorisation digits fill the rest, which is what GetKhhByZcm and GetSqmByZcm
            // read back.
            string khhStr = khh + "12345678";
            string sqmStr = sqm + "123456789012345";

            StringBuilder xsZcm = new StringBuilder();
            xsZcm.Append(khhStr.Substring(0, 3));
            xsZcm.Append(sqmStr.Substring(0, 2));
            xsZcm.Append(khhStr.Substring(3, 1));
            xsZcm.Append(sqmStr.Substring(2, 6));
            xsZcm.Append(khhStr.Substring(4, 1));
            xsZcm.Append(sqmStr.Substring(8, 6));
            xsZcm.Append(khhStr.Substring(5, 3));
            xsZcm.Append(sqmStr.Substring(14, 1));

            return xsZcm.ToString();
        }

        public string GetKhhByZcm(string zcm)
        {
            // Reads the customer digits back from indexes 0-2, 5, 12 and 19-21. The 24-digit pad
            // makes short input return 8 characters instead of throwing.
            string szcm = GetPureNumber(zcm);
            szcm = szcm + "123456789012345678901234";
            StringBuilder khhStr = new StringBuilder();
            khhStr.Append(szcm.Substring(0, 3));
            khhStr.Append(szcm.Substring(5, 1));
            khhStr.Append(szcm.Substring(12, 1));
            khhStr.Append(szcm.Substring(19, 3));

            return khhStr.ToString();
        }

        public string GetSqmByZcm(string zcm)
        {
            // Reads the 15 authorisation digits back from indexes 3-4, 6-11, 13-18 and 22.
            string szcm = GetPureNumber(zcm);
            szcm = szcm + "123456789012345678901234";
            StringBuilder sqmStr = new StringBuilder();

            sqmStr.Append(szcm.Substring(3, 2));
            sqmStr.Append(szcm.Substring(6, 3));
            sqmStr.Append(szcm.Substring(9, 3));
            sqmStr.Append(szcm.Substring(13, 2));
            sqmStr.Append(szcm.Substring(15, 4));
            sqmStr.Append(szcm.Substring(22, 1));

            return sqmStr.ToString();
        }

        public string GetKidBySqm(string sqm)
        {
            // Returns authorisation digits 0-2 followed by 7-9. Text that is not exactly 15
            // characters after GetSimpleString, or not an integer, yields the six-zero default.
            string kid = "000000";
            string sqm15 = StringOper.GetSimpleString(sqm);
            if (sqm15.Length != 15)
            {
                return kid;
            }
            if (!DataValidate.IsInteger(sqm15))
            {
                return kid;
            }
            kid = sqm15.Substring(0, 3) + sqm15.Substring(7, 3);
            return kid;
        }


        /***  字母激活码要点(转换)
         * 
         前25个字母为数据位，后面4个校验字母用数据位换算产生
         
         第26位       1+6+11+16+21
         第27位       2*3+7*4+12*5+17*6+22*7
         第28位       3*3+8*4+13+18+23+4*5+9*6+19*7
         第29位       5*2+10*3+15*4+20*5+25*6
         
         计算结果按26取余，数字0-25按序列QWERTYUIOPASDFGHJKLMNBVCXZ转成字母，例如0对应Q，2对应E，25对应Z。
         
        ***/
        public string GetFullStrZcmBySource(string sourceCcm)
        {
            // Short input is padded from the alphabet string and long input is cut, so exactly 25
            // data letters are used. zcm is 1-based here, with index 0 unused, matching the
            // positions in the note above.
            string zcm5 = StringOper.GetSimpleString(sourceCcm);
            zcm5 = (zcm5 + "QWERTYUIOPASDFGHJKLMNBVCXZ").Substring(0, 25);

            int[] zcm = new int[30];

            int k = 1;
            foreach (char c in zcm5)
            {
                zcm[k++] = CToN(c);
            }
            //产生激活码第26个码
            zcm[26] = zcm[1] + zcm[6] + zcm[11] + zcm[16] + zcm[21];
            zcm[26] = zcm[26] % 26;
            //产生激活码第27个码
            zcm[27] = zcm[2] * 3 + zcm[7] * 4 + zcm[12] * 5 + zcm[17] * 6 + zcm[22] * 7;
            zcm[27] = zcm[27] % 26;
            //产生激活码第28个码
            zcm[28] = zcm[3] * 3 + zcm[8] * 4 + zcm[13] + zcm[18] + zcm[23] + zcm[4] * 5 + zcm[9] * 6 + zcm[19] * 7;
            zcm[28] = zcm[28] % 26;
            //产生激活码第29个码
            zcm[29] = zcm[5] * 2 + zcm[10] * 3 + zcm[15] * 4 + zcm[20] * 5 + zcm[25] * 6;
            zcm[29] = zcm[29] % 26;

            // The check letters are inserted after each group of five, giving the 29-letter layout
            // that isRightLetter expects.
            string zcm26 = NtoC(zcm[26]);
            string zcm27 = NtoC(zcm[27]);
            string zcm28 = NtoC(zcm[28]);
            string zcm29 = NtoC(zcm[29]);

            StringBuilder sbzcm = new StringBuilder();
            sbzcm.Append(zcm5.Substring(0, 5));
            sbzcm.Append(zcm26);
            sbzcm.Append(zcm5.Substring(5, 5));
            sbzcm.Append(zcm27);
            sbzcm.Append(zcm5.Substring(10, 5));
            sbzcm.Append(zcm28);
            sbzcm.Append(zcm5.Substring(15, 5));
            sbzcm.Append(zcm29);
            sbzcm.Append(zcm5.Substring(20, 5));

            return sbzcm.ToString();
        }

        /// <summary>
        /// Stores the two letter codes as items 96 and 97; the second defaults to a run of B's,
        /// which readers treat as unset. A fixed text is then written to a file in the data folder.
        /// </summary>
        public void WriteRegCC(string zcm1, string zcm2 = "BBBBBBBBBBBBBBBBBBBBBBBBBBBBB")
        {

            this.WriteInfo("96", zcm1);
            this.WriteInfo("97", zcm2);

            FileSystemOperation.WriteFile(CommonData.dataPath + "\\zxrditdata\\288899.rar", "sydalinSecond", "GB2312");
        }

        public void WriteRegNN(string zcmNum)
        {
            // Stores the numeric code as item 98 and writes a readable copy to a text file on
            // drive D. The copy holds the product name, the customer number taken from the code
            // and the current time.
            this.WriteInfo("98", zcmNum);
            StringBuilder sb = new StringBuilder();
            sb.Append(CommonData.curSubject.product);
            sb.Append("\r\n客户号：");
            sb.Append(GetKhhByZcm(zcmNum));
            sb.Append("\r\n授权码：");
            sb.Append(zcmNum);
            sb.Append("\r\n");
            sb.Append(DateTime.Now);
            FileSystemOperation.WriteFile("D:\\示例软件" + CommonData.curSubject.km + "注册码.txt", sb.ToString(), "GB2312");
        }

        public void WriteOrderNo()
        {
            // An existing order number is kept when it is at least 46 characters long and contains
            // no run of six B's.
            string xOrderNO = this.ReadOrderNo();
            if (xOrderNO.IndexOf("BBBBBB") < 0 && xOrderNO.Length >= 46)
            {
                return;
            }

            // The random text remains only if formatting the current time throws.
            string timestr = StringOper.InitRandNum(32);
            try
            {
                timestr = DateTime.Now.ToString("yyMMddHHmmssfff");
            }
            catch
            {
                ;
            }
            xOrderNO = timestr + CommonData.curPC.pcJqm + StringOper.InitRandNum(32);
            // The last four characters of km lead the number. The whole is passed through
            // GetSimpleString and cut to 46 characters before it is stored as item 95.
            xOrderNO = StringOper.GetSimpleString(StringOper.GetRightStr(CommonData.curSubject.km, 4) + xOrderNO);//过滤掉非QWERTYUIOPASDFGHJKLMNBVCXZ
            xOrderNO = StringOper.GetLeftStr(xOrderNO, 46);
            this.WriteInfo("95", xOrderNO);
        }

        //把其他信息写入注册表
        public void WriteRegElseInfo(string result)
        {
            // Every section is cut from the lower-cased response; the bk values are upper-cased
            // again before they are stored.
            string xTimeStr = StringOper.GetMidStr(result.ToLower(), "[time]", "[endtime]");

            // Only date text of 10 or more characters is parsed, normalised with Day2Str and
            // stored as item 90. Item 91 is rewritten unconditionally with the StringOper hash of
            // whatever xTimeStr then holds; GetRegDiskID checks this pair later.
            if (xTimeStr.Length >= 10)
            {
                DateTime aDay = StringOper.ObjectToDateTime(xTimeStr);
                xTimeStr = new StringOper().Day2Str(aDay);
                WriteInfo("90", xTimeStr);
            }

            WriteInfo("91", StringOper.GetGallaroHashFromString(xTimeStr));

            string xBanKuaiCmd = StringOper.GetMidStr(result.ToLower(), "[area]", "[endarea]");
            // The area section must begin with the word area and carry more text; for example,
            // "area21" stores "21".
            if (xBanKuaiCmd.IndexOf("area") == 0 && xBanKuaiCmd.Length > 4)
            {
                SysParaManager aSysPara = new SysParaManager();
                aSysPara.SetSysValue("area", xBanKuaiCmd.Substring(4));
            }

            xBanKuaiCmd = StringOper.GetMidStr(result.ToLower(), "[bk]", "[endbk]");
            if (xBanKuaiCmd.Length > 4)
            {
                SysParaManager aSysPara = new SysParaManager();
                aSysPara.SetSysValue("bk", xBanKuaiCmd.ToUpper());
            }

            xBanKuaiCmd = StringOper.GetMidStr(result.ToLower(), "[bk]", "[endbk]");
            // The same bk text is turned into an 8-letter count by getMaxCount. Text that does not
            // start with '*' gives the B default, so nothing is written.
            xBanKuaiCmd = this.getMaxCount(xBanKuaiCmd);
            if (xBanKuaiCmd.IndexOf("BBBBBBB") < 0)
            {
                WriteInfo("94", xBanKuaiCmd.ToUpper());
            }
            
        }

        /// <summary>
        /// Looks for the item in up to three places: the registry value, then the per-user file
        /// under the application data folder, then the config value "user" + code. Each result is
        /// padded with B's and cut to len, so a missing or short value shows a run of eight B's and
        /// triggers the next fallback. A len above the 65-character pad can throw, and the catch
        /// then returns the value reached so far.
        /// </summary>
        private string ReadInfo(string code, int len)
        {
            //先从注册表中读取
            string keyValue = "BBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBB";
            string returnvalue = keyValue;
            try
            {
                string keyName = keyNamePreFix + code;

                returnvalue = new OpertionRegedit().GetRegistry(mainKey, subKey, keyName);
                returnvalue = (returnvalue + keyValue).Substring(0, len);

                //如果注册表没有，就从用户文件中读取
                if (returnvalue.IndexOf("BBBBBBBB") >= 0)
                {
                    returnvalue = (FileSystemOperation.ReadSingleFile(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                        + "\\sydalin\\user" + StringOper.GetRightFixLength(CommonData.curSubject.jbdn, 2) + code + ".txt", "GB2312") + keyValue).Substring(0, len);
                }

                //如果注册表没有，并且文件数据无效，就使用软件安装目录数据
                if (returnvalue.IndexOf("BBBBBBBB") >= 0)
                {
                    returnvalue = SysParaManager.GetSysValue("user" + code);
                }
                returnvalue = (returnvalue + keyValue).Substring(0, len);
            }

            catch
            {
                ;
            }
            return returnvalue;
        }

        /// <summary>
        /// Writes the same value to the config store, the registry and the per-user file that
        /// ReadInfo reads. All three writes share one try, so an exception skips the remaining ones
        /// without notice.
        /// </summary>
        private void WriteInfo(string code, string pvalue)
        {
            try
            {
                new SysParaManager().SetSysValue("user" + code, pvalue);

                string keyName = keyNamePreFix + code;//注册表中的关键字
                new OpertionRegedit().SetRegistry(mainKey, subKey, keyName, pvalue);

                //同时在用户目录中写文件
                FileSystemOperation.WriteFile(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                        + "\\sydalin\\user" + StringOper.GetRightFixLength(CommonData.curSubject.jbdn, 2) + code + ".txt", pvalue, "GB2312");
            }
            catch
            {
                ;
            }
        }

        public string ReadNumZcm()
        {
            // When item 98 is not a valid numeric code, the method falls back to the cached server
            // response in the startup folder and returns the text between "success![" and "]"
            // without checking it.
            string xNumZcm = this.ReadInfo("98", 23);

            if (!(new SysRegInfo().isRightNumberZcm(xNumZcm, "0123456789", "0123456789", "0123456789")))
            {
                string freeurl = Application.StartupPath + "\\289080.rar";
                string freecc = FileSystemOperation.ReadSingleFile(freeurl, "GB2312");
                if (freecc.IndexOf("success![") >= 0)
                {
                    xNumZcm = StringOper.GetMidStr(freecc, "success![", "]");
                }
            }
            return xNumZcm;
        }

        public void getFreezcmFromWeb()
        {
            // The server is contacted only when the cached response is neither the fixed sentinel
            // text nor a valid numeric code.
            string freeurl = Application.StartupPath + "\\289080.rar";
            string freecc = FileSystemOperation.ReadSingleFile(freeurl, "GB2312");

            if (freecc == "success![00000000000000000000]")
            {
                return;
            }
            if (freecc.IndexOf("success![") >= 0)
            {
                string freezcm = StringOper.GetMidStr(freecc, "success![", "]");
                if (this.isRightNumberZcm(
                    freezcm,
                    "0123456789",
                    "0123456789",
                    "0123456789"))
                {
                    return;
                }
            }
            string httpUrl = "http://reg.regserver.example/";
            // The usage count chooses between the two servers: an odd count picks the second.
            if ((new StartData().getUserTimesNum() % 2) == 1)
            {
                httpUrl = "http://reg2.regserver.example/";
            }
            string ss = httpUrl + "reg/GetFreeZcm/" + CommonData.kmdm;
            // Padding with "333" lets an empty freeKhhPre be cut without throwing; a prefix
            // starting with 7 selects the other request path.
            if ((CommonData.freeKhhPre + "333").Substring(0, 1) == "7")
            {
                ss = httpUrl + "reg/GetJFreeZcm/" + CommonData.kmdm;
            }
            freecc = FileSystemOperation.GetTxtFromUri(ss, "GB2312");
            // Whatever the server returns overwrites the cache that ReadNumZcm reads.
            FileSystemOperation.WriteFile(freeurl, freecc, "GB2312");
        }

        public string ReadStrZcm1()
        {
            return this.ReadInfo("96", 29);
        }

        public string ReadStrZcm2()
        {
            return this.ReadInfo("97", 29);
        }

        public string ReadEndDay()
        {
            // Every B is removed, so an unset item becomes empty. Anything shorter than 6
            // characters is replaced by 15 B's, which GetEndDayString tests for.
            string tiem1 = this.ReadInfo("90", 29);
            tiem1 = tiem1.Replace("B", "").Trim();

            if (tiem1 == null || tiem1.Length < 6)
            {
                tiem1 = "BBBBBBBBBBBBBBB";
            }
            return tiem1;
        }

        public string GetEndDayString(string khh)
        {
            string t = "";
            string xendday = ReadEndDay();
            // With no end date the result is empty. Customers whose number starts with freeKhhPre
            // get the plain registered message without the date.
            if (xendday.Substring(0, 6) != "BBBBBB")
            {
                t = "已注册，授权您使用至 " + xendday;

                if (khh.IndexOf(CommonData.freeKhhPre) == 0)
                {
                    t = "已注册";
                }
            }
            return t;
        }

        public string ReadMaxPC()
        {
            return this.ReadInfo("94", 8);
        }

        public string ReadOrderNo()
        {
            return this.ReadInfo("95", 46);
        }

        //把授权数放在第3到5位中，通过这个数字产生另外几个随机位和校验位
        private string getMaxCount(string bk)
        {
            // Encodes the count in text like "*NNN" as 8 letters: two random digits, the count's
            // hundreds, tens and units, then three check digits mod 10, each mapped by NtoC. For
            // example, "*250" with random 1234 gives digits 4,3,2,5,0,2,1,7, that is "TREYQEWI".
            // Adding 100 keeps the check digits non-negative. The scheme holds for counts 0-999;
            // larger counts put a hundreds value above 9 into NtoC.
            string maxcount = "BBBBBBBB";
            if (bk.IndexOf("*") == 0 && bk.Length > 1)
            {
                int chzcm = StringOper.ObjectToInt(bk.Substring(1));
                int[] arr = new int[8];

                //先生成1个随机数
                int s1 = new Random().Next(100, 10000);
                arr[0] = s1 % 10;
                arr[1] = (s1 / 10) % 10;
                arr[2] = chzcm / 100;
                arr[3] = (chzcm / 10) % 10;
                arr[4] = chzcm % 10;
                arr[5] = (100 + arr[0] + arr[1] + arr[3]) % 10;
                arr[6] = (100 + arr[0] - arr[1] + arr[4]) % 10;
                arr[7] = (100 + arr[2] - arr[3] + arr[4]) % 10;

                maxcount = "";
                for (int i = 0; i < 8; i++)
                {
                    maxcount = maxcount + new SysRegInfo().NtoC(arr[i]);
                }
            }
            return maxcount;
        }

        //读取注册表中的口令，并判断当前系统是否可以继续使用。
        public string GetRegDiskID()
        {
            // Items 90 and 91 are read straight from the registry, without ReadInfo's file and
            // config fallbacks. The pair must pass the StringOper hash check, and the stored date
            // must be no more than 365 days old, or an empty string is returned. Only then is item
            // 92 returned.
            string keyName = keyNamePreFix + "90";//第1信任码，就注册日期
            string chr1 = new OpertionRegedit().GetRegistry(mainKey, subKey, keyName);
            //以下是防止更改日期一年以后再次使用软件
            keyName = keyNamePreFix + "91";///第2信任码
            string chr2 = new OpertionRegedit().GetRegistry(mainKey, subKey, keyName);
            if (StringOper.IsRightGallaroCode(chr1, chr2, false) < 0)
            {
                return "";
            }

            DateTime aDay = StringOper.ObjectToDateTime(chr1);
            TimeSpan t = DateTime.Now.Subtract(aDay);
            if (t.Days > 365)
            {
                return "";
            }

            keyName = keyNamePreFix + "92";
            chr1 = new OpertionRegedit().GetRegistry(mainKey, subKey, keyName);
            return chr1;
        }

        public void WriteRegDiskID(string diskID)
        {
            // Writes item 92 to the registry only, which is the one place GetRegDiskID reads it
            // from.
            string keyName = keyNamePreFix + "92";
            new OpertionRegedit().SetRegistry(mainKey, subKey, keyName, diskID);
        }

        public int CToN(char c)
        {
            // Lower-case ASCII letters are upper-cased, and any other character becomes 'A'. The
            // alphabet string holds all 26 letters, so the result is always 0-25: 'q' gives 0 and
            // '5' gives 10.
            int i = (short)c;
            if (i >= 97 && i <= 122)
            {
                i -= 32;
            }

            char c1;
            if (i >= 65 && i <= 90)
            {
                c1 = (char)i;
            }
            else
            {
                c1 = 'A';
            }

            return ("QWERTYUIOPASDFGHJKLMNBVCXZ").IndexOf(c1); ;
        }

        public int CToN(string c)
        {
            // Null and empty strings both count as 'A' (value 10); otherwise only the first
            // character is used.
            if (c == null)
            {
                return CToN("A");
            }

            char c1;
            if (c.Length >= 1)
            {
                c1 = c[0];
            }
            else
            {
                c1 = 'A';
            }
            return CToN(c1);
        }

        public string NtoC(int n)
        {
            // Values outside 0-25 become 1, so NtoC(26) returns 'W'.
            int i = n;
            if (i > 25 || i < 0)
            {
                i = 1;
            }
            return ("QWERTYUIOPASDFGHJKLMNBVCXZ").Substring(i, 1);
        }

        private string GetPureNumber(string ss1)
        {
            // Keeps only the ASCII digits, in order; null gives an empty string.
            if (ss1 == null)
            {
                return "";
            }

            StringBuilder n1 = new StringBuilder();
            for (int i = 0; i < ss1.Length; i++)
            {
                if (ss1[i] >= '0' && ss1[i] <= '9')
                {
                    n1.Append(ss1[i]);
                }
            }
            return n1.ToString();
        }

        /// <summary>分开提取出IP或者域名部分</summary>
        /// <param name="strIpOrDName0"></param>
        ///  <returns></returns>
        public bool PingIpOrDomainName(string strIpOrDName0)
        {
            // Doubled slashes are collapsed and StringOper cuts the text around a slash, so a URL
            // can be passed in. The ping waits 120 ms with an empty payload. Only a Success status
            // returns true, and any exception returns false.
            string strIpOrDName = strIpOrDName0.Replace(@"//", @"/");

            strIpOrDName = StringOper.GetRightStr(strIpOrDName, @"/");
            strIpOrDName = StringOper.GetLeftStr(strIpOrDName, @"/");
            try
            {
                Ping p1 = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;

                string data = "";
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(data);
                int timeout = 120;
                if (p1.Send(strIpOrDName, timeout, buffer, options).Status.ToString() == "Success")
                {
                    return true;
                }
                return false;
            }

            catch (Exception)
            {
                return false;
            }

        }

    }
}
