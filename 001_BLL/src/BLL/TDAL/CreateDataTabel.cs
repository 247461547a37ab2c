/*
 * Creates MySQL MyISAM tables by copying their .frm, .MYD and .MYI files inside the zxrdtser
 * database folder under CommonData.dataPath, not by running SQL. CreateChoice and CreateOperation
 * build a per-class table from a table's "_r" template. CopyCom2KmTbl copies six shared tables
 * under a suffix. Copy errors are written to errlog.txt and are not thrown to the caller.
 */
using System;
using System.Windows.Forms;
using Common;
using Models;
using System.IO;

namespace BLL.TDAL
{
    public class CreateDataTabel
    {
        public void CreateChoice(string qClass)
        {
            this.CreateTable(qClass.Trim(), "choice");
        }

        public void CreateOperation(string qClass)
        {
            this.CreateTable(qClass.Trim(), "operation");
        }

        /// <summary>
        /// Each table is copied to name_suffix and overwrites any existing copy, so calling this
        /// again replaces data already in those copies; for example, suffix "KM1" gives
        /// parainfo_km1, quesclass_km1 and so on.
        /// </summary>
        public void CopyCom2KmTbl(string kmlower)
        {
            CopyTable(kmlower.Trim(), "parainfo");
            CopyTable(kmlower.Trim(), "quesclass");
            CopyTable(kmlower.Trim(), "examination");
            CopyTable(kmlower.Trim(), "unitinfo");
            CopyTable(kmlower.Trim(), "sysctrlface");
            this.CopyTable(kmlower.Trim(), "sysfile");

        }

        public void CopyTable(string kmmc, string tableName)
        {
            string kmlower = kmmc.ToLower();
            string orgTab = CommonData.dataPath + "mysql\\data\\zxrdtser\\" + tableName;


            try
            {
                // If one of the three copies fails, the copies made before it stay in place and
                // the exception is only logged.
                string targetTable = orgTab + "_" + kmlower;

                FileSystemOperation.FileCopy(orgTab + ".frm", targetTable + ".frm", true);
                FileSystemOperation.FileCopy(orgTab + ".MYD", targetTable + ".MYD", true);
                FileSystemOperation.FileCopy(orgTab + ".MYI", targetTable + ".MYI", true);

            }
            catch (Exception Wexcp)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + @"\errlog.txt", "copytabl", Wexcp.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }

        }

        /// <summary>
        /// Copies tableName_r.* to tableName_class.* only when at least one of the three target
        /// files is missing, so a complete existing table keeps its data. Example: CreateChoice("
        /// A1 ") trims and lowercases the class to "a1", then copies choice_r.frm, .MYD and .MYI to
        /// choice_a1.*.
        /// </summary>
        private void CreateTable(string qClass0, string tableName)
        {
            string qClass = qClass0.ToLower();
            string sourTable = CommonData.dataPath + "mysql\\data\\zxrdtser\\" + tableName + "_";
            // Holds the .frm path for the existence check first, then is reused for the .MYD and
            // .MYI targets.
            string targetTable = sourTable + qClass + ".frm";
            try
            {
                //三个表文件有一个没复制成功就重新复制
                if (!File.Exists(targetTable) || !File.Exists(sourTable + qClass + ".MYD") || !File.Exists(sourTable + qClass + ".MYI"))
                {
                    string sourFile = sourTable + "r.frm";
                    FileSystemOperation.FileCopy(sourFile, targetTable, true);
                    sourFile = sourTable + "r.MYD";
                    targetTable = sourTable + qClass + ".MYD";
                    FileSystemOperation.FileCopy(sourFile, targetTable, true);
                    sourFile = sourTable + "r.MYI";
                    targetTable = sourTable + qClass + ".MYI";
                    FileSystemOperation.FileCopy(sourFile, targetTable, true);
                }
            }
            catch (Exception Wexcp)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + @"\errlog.txt", "crealtbl", Wexcp.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
        }

    }
}
