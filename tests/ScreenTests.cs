// Screen pieces no scene of the example holds a caller for, called as their callers would: the prize star's tint, and
// the left-centre anchor of the screen layout.
using UnityEngine;
using Xunit;

public class ScreenTests : Course
{
	[Fact]
	public void GoldPrizeTintsTheStarsMaterial()
	{
		GameObject prize = new GameObject("AwardStar");
		prize.active = false;
		AwardStar award = prize.AddComponent<AwardStar>();
		award.m_star = new GameObject("Star");
		award.m_star.transform.parent = prize.transform;
		award.m_star.AddComponent<MeshRenderer>();
		award.m_poop = new GameObject("Poop");
		award.m_poop.transform.parent = prize.transform;
		award.m_gold = new Color(1f, 0.8f, 0f, 1f);
		prize.active = true;

		award.GiveStar(AwardStarPrize.GOLD);
		Assert.Equal(award.m_gold, award.m_star.GetComponent<MeshRenderer>().material.GetColor("_Color"));
	}

	[Fact]
	public void LeftCenterAnchorMirrorsTheRightCenterOne()
	{
		LoadCourse();
		float scale;
		Vector3 right = MultiScreen.Adjust(new Vector3(300, 100, 0), MultiScreen.Anchor.RightCenter, out scale);
		Vector3 left = MultiScreen.Adjust(new Vector3(-300, 100, 0), MultiScreen.Anchor.LeftCenter, out scale);
		Assert.Equal(new Vector3(-right.x, right.y, right.z), left);
	}
}
