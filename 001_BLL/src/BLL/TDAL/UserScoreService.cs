/*
 * Keeps one score per practice item in its own small file, stored as
 * "lastTime,bestScore,lastScore,timesDone". The file name is the item number plus 300000, placed
 * directly after ksdataPath. For example, item 3003 is stored as 303003.rar. Reads fall back to a
 * default "not answered yet" score when the file is missing or nearly empty.
 */
using MySql.Data.MySqlClient;
using Common;
using Models;

namespace BLL.TDAL
{
    public class UserScoreService
    {


        #region 用户练习成绩保存
        /// <summary>
        /// 保存用户练习成绩。返回1，表示成功。
        /// </summary>
        /// <param name="curUScore"></param>
        /// <returns></returns>
        public int SaveUserScore(UserScore curUScore)
        {
            // Returns 0 for a null score and 1 otherwise. The file is overwritten with the latest
            // values on every save.
            if (curUScore == null)
            {
                return 0;
            }
            int euno = curUScore.eNo + 300000;
            string strSore = CommonData.ksdataPath + euno + ".rar";
            string strCont = curUScore.eLastTime + "," + curUScore.eGoodScore + "," + curUScore.eLastScore + "," + curUScore.eDoTimes;
            FileSystemOperation.WriteFile(strSore, strCont);
            return 1;


        }
        #endregion


        #region 获取数据
        /// <summary>
        /// 获取单个考生的成绩
        /// </summary>
        /// <param name="eNo"></param>
        /// <returns></returns>
        public static UserScore GetUserScoreByeNo(int eNo)
        {
            UserScore uScore = GetDefaultUserScore(eNo);

            int euno = eNo + 300000;
            string strSore = CommonData.ksdataPath + euno + ".rar";
            string strCont = FileSystemOperation.ReadSingleFile(strSore);
            // Content shorter than two characters is treated as no score. The default record is
            // returned instead.
            if (strCont == null || strCont.Length < 2)
            {
                return uScore;
            }
            var aList = StringOper.StrToList(strCont, 5);

            // Fields are read by position in the order SaveUserScore writes them.
            uScore = new UserScore()
            {
                eNo = eNo,
                eLastTime = aList[0],
                eGoodScore = StringOper.ObjectToNum(aList[1]),
                eLastScore = StringOper.ObjectToNum(aList[2]),
                eDoTimes = StringOper.ObjectToInt(aList[3])
            };
            return uScore;
        }

        public static UserScore GetDefaultUserScore(int eNo)
        {
            return new UserScore()
            {
                eNo = eNo,
                eLastTime = "还未作答！",
                eGoodScore = 0,
                eLastScore = 0,
                eDoTimes = 0
            };
        }

        #endregion

    }
}
