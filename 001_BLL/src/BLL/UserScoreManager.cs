using System;
using System.Collections.Generic;
using System.Text;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class UserScoreManager
    {
        public int SaveUserScore(UserScore curUScore)
        {
            return new UserScoreService().SaveUserScore(curUScore);
        }

        public static UserScore GetUserScoreByeNo(int eNo)
        {
            return UserScoreService.GetUserScoreByeNo(eNo);
        }
    }
}
