/*
 * Keeps, for each question class, a list of marked question numbers in a GB2312 text file at
 * ksdataPath\5555<class>.rar, stored as comma-separated numbers. AddSignByClass and DelSignByClass
 * rewrite that file. IsSignByClassNo and getAllSignQuess read it through GetSignNoListByClass, and
 * getAllSignQuess turns each number into question text with QuestionService.
 */
using System;
using System.Collections.Generic;
using Models;
using Common;

namespace BLL.TDAL
{
    public class SignQuesService
    {
        public static List<SignQuesSim> getAllSignQuess()
        {
            // Returns null until CommonData.AllQClassList is loaded.
            if (CommonData.AllQClassList == null)
            {
                return null;
            }
            List<SignQuesSim> signQs = new List<SignQuesSim>();
            List<string> signList;
            foreach (QuesClass q in CommonData.AllQClassList)
            {                
                signList = GetSignNoListByClass(q.qClass);
                if (signList != null)
                {
                    foreach (string s in signList)
                    {
                        int qno = StringOper.ObjectToInt(s);
                        // Entries whose ObjectToInt value is not positive are skipped.
                        if (qno > 0)
                        {
                            SignQuesSim qSim = new SignQuesSim();
                            qSim.qClass = q.qClass;
                            qSim.qCName = q.qCName;
                            qSim.qNo=qno;
                            Question temQ=new Question();
                            if (QuesClassService.IsChoiceQues(q.qClass))
                            {
                                // GetChoiceByQnoClassXml never returns null, so a missing choice
                                // question shows the placeholder text. Only the operation path can
                                // give null here.
                                temQ = QuestionService.GetChoiceByQnoClassXml(q.qClass, qno);
                            }
                            else
                            {
                                temQ = QuestionService.GetOprationInfoNoFile(q.qClass, qno);
                            }
                            if (temQ == null)
                            {
                                continue;//题库中已没有这道题
                            }
                            qSim.qDescription = temQ.qDescription;
                            // The "◎" line separators in the title become CRLF.
                            qSim.qTitle = temQ.qTitle.Replace("◎", "\r\n");
                            signQs.Add(qSim);
                        }
                    }
                }
            }
            return signQs;
        }
        public static void AddSignByClass(string qclass, string qNo)
        {
            // The number is appended only if not already present. Spaces are removed and ",," is
            // collapsed; a leading comma left on an empty file is removed when the list is read.
            if (!IsSignByClassNo(qclass, qNo))
            {
                string filepath = CommonData.ksdataPath + "\\5555" + qclass + ".rar";
                string s = FileSystemOperation.ReadSingleFile(filepath, "GB2312");
                s = s + "," + qNo;
                s = s.Replace(" ", "");
                s = s.Replace(",,", ",");
                FileSystemOperation.WriteFile(filepath, s, "GB2312");
            }
        }

        public static void DelSignByClass(string qclass, string qNo)
        {
            string filepath = CommonData.ksdataPath + "\\5555" + qclass + ".rar";
            string s = FileSystemOperation.ReadSingleFile(filepath, "GB2312");
            s = s.Replace(" ", "");
            s = s.Replace(",,", ",");
            // Commas are wrapped around the text so only whole items are removed: "3,13" without 3
            // becomes ",3,13,", then ",13,", and finally "13".
            s = "," + s + ",";
            s = s.Replace("," + qNo.Trim() + ",", ",");
            if ((s.Length > 1) && s.IndexOf(",") == 0)
            {
                s = s.Substring(1);
            }
            s = StringOper.DelRightChar(s, ',');
            FileSystemOperation.WriteFile(filepath, s, "GB2312");
        }

        public static bool IsSignByClassNo(string qclass, string qNo)
        {
            List<string> signList = GetSignNoListByClass(qclass);
            if (signList == null)
            {
                return false;
            }
            // The match is exact string equality, so "07" and "7" are different entries.
            if (signList.Exists(delegate(string o) { return o == qNo; }))
            {
                return true;
            }
            return false;
        }
        private static List<string> GetSignNoListByClass(string qclass)
        {
            if (qclass == null)
            {
                return null;
            }
            string filepath = CommonData.ksdataPath + "\\5555" + qclass + ".rar";
            string s = FileSystemOperation.ReadSingleFile(filepath, "GB2312");
            if (s == null || s.Length < 1)
            {
                return null;
            }
            // One leading comma and any trailing commas are stripped before splitting.
            if (s.Substring(0, 1) == ",")
            {
                s = s.Substring(1);
            }
            s = StringOper.DelRightChar(s, ',');
            return StringOper.StrToList(s, 0, ',');
        }
    }
}
