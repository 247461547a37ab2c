using System;
using System.Collections.Generic;
using System.Text;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class UnitInfoManager
    {
        public List<UnitInfo> GetUnitList()
        {
            return new UnitInfoService().GetUnitList();
        }

        public static List<UnitDetail> GetUnitDetailByNo(int uNo)
        {
            return UnitInfoService.GetUnitDetailByNo(uNo);
        }
    }
}
