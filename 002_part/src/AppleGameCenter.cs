/*
 * Removes its own object at start, and its methods do no Game Center work; RegisterLengthToRun
 * only waits one frame, so calls through AppleGameCenter_3D have no further effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppleGameCenter : MonoBehaviour
{
	List<GameCenterLeaderboard> leaderboards;
	List<GameCenterAchievementMetadata> achievementMetadata;
    bool m_successAuthenticate = false;

	// Use this for initialization
	void Start ()
    {
        Destroy(this.gameObject);

    }
	
    public void ShowLeaderBoards()
    {

    }

    public IEnumerator RegisterLengthToRun(string courseName, int len, float time, bool bGoal)
    {
        yield return null;
    }

}
