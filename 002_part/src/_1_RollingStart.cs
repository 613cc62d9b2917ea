/*
 * Plays the countdown that opens a run. Once the item selection object closes, a "3" slides in
 * from the right, then "2" and "1" each show for one second. Next the dash sprite appears while
 * the GUI elements begin their entry moves. After a further wait, scoring and the star gift start,
 * the dash slides off to the left, and the skill button is set. IsInRollingStart stays true for
 * the whole sequence.
 */
using UnityEngine;
using System.Collections;

public class _1_RollingStart : MonoBehaviour {
	
	public GameObject m_3sec;
	public GameObject m_2sec;
	public GameObject m_1sec;
	public GameObject m_Dash;
	public GUISkillButton m_skillButton;
	public InputGUIControl m_inputGuiControl;
	public GUIPauseRollingStartMove m_PauseRollingStartMove;
	public GUISkillRollingStartMove m_SkillRollingStartMove;
	public GUIStaticsRollingStartMove m_StaticsRollingStartMove;
	public GUIAdIcomShowUp          m_AdIconShowUp;
	public GameScore m_GameScore;
	public GameObject m_SelecItems;

	public float m_3secSpeed = 2000f;
	public float m_DashSpeed = 2000f;
	public float m_startWait = 1.5f;
	public float m_3secWait = 0.8f;
	public float m_DashWait = 0.8f;

	private float m_w_ratio;
	private Vector3 m_DashOrigin;
	
	void Start () {
		m_3sec.active = false;
		m_2sec.active = false;
		m_1sec.active = false;

		// The layout is authored for an 800-pixel width. A 1600-wide screen gives a ratio of 2,
		// which doubles sprite scales and slide speeds so each slide takes the same time.
		m_w_ratio = BugFix.V.ScreenWidth / 800f;

		m_3sec.transform.localScale *= m_w_ratio;
		m_2sec.transform.localScale *= m_w_ratio;
		m_1sec.transform.localScale *= m_w_ratio;
		m_Dash.transform.localScale *= m_w_ratio;

		m_3secSpeed *= m_w_ratio;
		m_DashSpeed *= m_w_ratio;

		m_DashOrigin = m_Dash.transform.localPosition;
	}
	
	[ContextMenu("Kick")]
	void  Kick () {
		StartCoroutine(Flow());
	}

	public IEnumerator Flow () {

		G.V.IsInRollingStart = true;

		m_SelecItems.SetActiveRecursively (true);
		while (m_SelecItems.active) {
			yield return null;
		}
		yield return new WaitForSeconds (m_startWait);

		// Places the 3 just past the right edge at screen width plus the sprite's full width. At
		// ratio 1, a 120-wide sprite starts at 920.
		m_3sec.transform.localPosition = new Vector3(800f * m_w_ratio + m_3sec.renderer.bounds.extents.x * 2,m_3sec.transform.localPosition.y,m_3sec.transform.localPosition.z);
		m_3sec.active = true;
		
		float dst_x = 0f;
		// Steps left by speed times frame time. The loop can end at a small positive x, so the
		// position is snapped to exactly zero afterwards.
		for( float x = m_3sec.transform.localPosition.x; x > dst_x; x -= m_3secSpeed * Time.deltaTime) {
			yield return new WaitForEndOfFrame ();
			m_3sec.transform.localPosition = new Vector3(x
			                                             ,m_3sec.transform.localPosition.y,m_3sec.transform.localPosition.z);
		}

		float end_time = Time.time + m_3secWait;

		m_3sec.transform.localPosition = new Vector3(dst_x
		                                             ,m_3sec.transform.localPosition.y,m_3sec.transform.localPosition.z);

		yield return new WaitForEndOfFrame ();


		while ( Time.time < end_time) {
			yield return new WaitForEndOfFrame ();
		}
		end_time = Time.time + 1f;
		m_3sec.active = false;
		m_2sec.active = true;

		while ( Time.time < end_time) {
			yield return new WaitForEndOfFrame ();
		}
		end_time = Time.time + 1f;
		m_2sec.active = false;
		m_1sec.active = true;

		while ( Time.time < end_time) {
			yield return new WaitForEndOfFrame ();
		}
		// The dash hold time starts when the 1 disappears, so it overlaps the GUI entry moves
		// started below.
		end_time = Time.time + m_DashWait;
		m_1sec.active = false;

		
		m_Dash.transform.localPosition = m_DashOrigin;

		m_Dash.active = true;
		m_inputGuiControl.StartMove();
		m_PauseRollingStartMove.StartMove();
		m_SkillRollingStartMove.StartMove();
		m_AdIconShowUp.gameObject.SetActiveRecursively (true);
		m_AdIconShowUp.StartMove();

		while ( Time.time < end_time) {
			yield return new WaitForEndOfFrame ();
		}
		
		m_StaticsRollingStartMove.StartMove();

		m_GameScore.StartScore();
		G.V.StarGift.SetGift();
		
		// Mirrors the entry point to the left of zero, so the dash leaves the screen completely.
		float x_goal = -(800f * m_w_ratio + m_Dash.renderer.bounds.extents.x * 2);
		for( float x = m_Dash.transform.localPosition.x; x > x_goal; x -= m_DashSpeed * Time.deltaTime) {
			yield return new WaitForEndOfFrame ();
			m_Dash.transform.localPosition = new Vector3(x
			                                             ,m_Dash.transform.localPosition.y,m_Dash.transform.localPosition.z);
		}

		m_skillButton.SetSkill();
		
		m_Dash.active = false;

		G.V.IsInRollingStart = false;
	}
}
