/*
 * Shows an award as either a star tinted by tier or a poop object, with both hidden on Awake.
 * GiveStar chooses which one is visible, and Test_Star applies the inspector's edit_star after
 * hiding both.
 */
using UnityEngine;

public class AwardStar : MonoBehaviour {

	public GameObject m_star;
	public Color m_gold;
	public Color m_silver;
	public Color m_bronze;
	public GameObject m_poop;

	
	private int[] m_indexes;
	
	private exSprite m_sp;

	public AwardStarPrize edit_star = AwardStarPrize.NONE;
	
	void Awake()
	{
		SetUpStars();
	}

	void SetUpStars()
	{
		m_star.gameObject.SetActiveRecursively( false);
		m_poop.gameObject.SetActiveRecursively( false);
	}

	

	public void GiveStar( AwardStarPrize star)
	{
		int v = (int)star;
		
		// The casts rely on GOLD, SILVER and BRONZE being enum values 0 to 2, below the joke prize
		// POOP; reordering the enum changes which object appears.
		if ( v >= 0 && v < (int)AwardStarPrize.POOP) {
			m_poop.gameObject.SetActiveRecursively( false);
			m_star.gameObject.SetActiveRecursively(true);

			// The tint goes on the first material of the first MeshRenderer found under the star,
			// through the shader's _Color property.
			MeshRenderer mr = m_star.GetComponentInChildren<MeshRenderer>();
			Color col = Color.black;
			if ( star == AwardStarPrize.GOLD) {
				col = m_gold;
			}
			if ( star == AwardStarPrize.SILVER) {
				col = m_silver;
			}
			if ( star == AwardStarPrize.BRONZE) {
				col = m_bronze;
			}
			mr.materials[0].SetColor( "_Color", col);
			
		} else if ( v == (int)AwardStarPrize.POOP) {
			m_poop.gameObject.SetActiveRecursively( true);
			m_star.gameObject.SetActiveRecursively(false);
		} else {
			m_star.gameObject.SetActiveRecursively(false);
			m_poop.gameObject.SetActiveRecursively( false);
		}
		
	}

	public void Test_Star()
	{
		SetUpStars();

		GiveStar( edit_star);
	}
	
}
