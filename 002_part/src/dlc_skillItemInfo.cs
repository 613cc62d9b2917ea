/*
 * Maps paid product enum values to skill types by substring, and tests whether a name matches one
 * of a fixed range of product names.
 */
using System;
using UnityEngine;

public class dlc_skillItemInfo
{
    /// <summary>
    /// 引数が、新DLCの有料プロダクトだったら、スキルタイプを返す
    /// </summary>
    public static PlayerSkill GetSkill( dlc_reservedProduct prod)
    {
        
        // Checks run in order and the first match wins, so a name containing both continue and
        // dashspeed gives CONTIUNE; no match gives NONE.
        if (prod.ToString().Contains("continue"))
        {
            return PlayerSkill.CONTIUNE;
        }
        if (prod.ToString().Contains("dashspeed"))
        {
            return PlayerSkill.DASHSPEEDUP;
        }
        if (prod.ToString().Contains("timeslow"))
        {
            return PlayerSkill.SLOW;
        }
        if (prod.ToString().Contains("highjump"))
        {
            return PlayerSkill.HIGHJUMP;
        }
        if (prod.ToString().Contains("freeturn"))
        {
            return PlayerSkill.FREETURN;
        }
        return PlayerSkill.NONE;
    }
    /// <summary>
    /// 文字ｓが、新DLCの課金アイテム名だったら、TRUEを返す
    /// </summary>
    public static  bool IsSkill(string name)
    {
        // Only names at positions 6 through 15 of Enum.GetNames count, and that array is sorted by
        // underlying value, so the enum needs at least 16 names.
        int start = 6;
        for (int i = start; i < 16; i++)
        {
            if (name == Enum.GetNames(typeof(dlc_reservedProduct))[i])
            {
                return true;
            }
        }
        return false;
    }
}
