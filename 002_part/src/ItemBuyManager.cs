/*
 * Stores per-skill item counts in ZDatabase under the key PURCHASED_ plus the PlayerSkill name, so
 * renaming an enum member loses access to its stored count. Reads default to 0, and they also give
 * 0 when ReadEncInt throws.
 */
using UnityEngine;

public class ItemBuyManager : MonoBehaviour
{
	/// <summary>
	/// 署名.
	/// </summary>
	private const string SIG = "PURCHASED_";

	/// <summary>
	/// アイテムの数を増やす.
	/// </summary>
	/// <param name="skill">加算対象のスキル.</param>
	/// <param name="num">加算分.</param>
	public static void AddNumToItem( PlayerSkill skill, int num )
	{
        // This is a read-modify-write with no bounds: a stored 2 plus num 1 writes 3, and a
        // negative num lowers the count, even below zero.
        int n_num = GetNumOfItem(skill);
        int r_num = n_num + num;
        MonoSingleton<ZDatabase>.instance.WriteEnc(SIG + skill.ToString(), r_num);
	}

	/// <summary>
	/// 指定のアイテムの所持数を返す
	/// </summary>
	/// <returns>アイテム数.</returns>
	/// <param name="skill">アイテムの名称.</param>
	public static int GetNumOfItem( PlayerSkill skill )
	{
        int n_num = 0;
        try
        {
            n_num = MonoSingleton<ZDatabase>.instance.ReadEncInt(SIG + skill.ToString(), 0);
        }
        catch { }
        return n_num;
	}

	/// <summary>
	/// アイテムの所持数をリセットする
	/// </summary>
	public static void ResetItem( PlayerSkill skill )
	{
        MonoSingleton<ZDatabase>.instance.WriteEnc(SIG + skill.ToString(), 0);
	}

	/// <summary>
	/// スキルの所持数を集計し、返す.
	/// </summary>
	/// <returns>合計数.</returns>
	public static int GetTotalNumOfItems()
	{
		int sum = 0;
		foreach( PlayerSkill item in System.Enum.GetValues (typeof(PlayerSkill))) {
			sum	+= GetNumOfItem( item );
		}
		return sum;
	}

}
