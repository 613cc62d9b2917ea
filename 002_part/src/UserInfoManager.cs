/*
 * Keeps the player's data in persistent storage through ZDBUtil: user name and id, best distance
 * and best time per course, total distance and distance points. Awake registers the instance as
 * G.UserInfoManager, which static callers such as DistancePointManager use, so it must run before
 * them. The public methods wrap private ones. Course-id methods dispatch by id to per-course
 * accessors bound to fixed save keys. Distance setters save only a larger whole value and time
 * setters only a smaller positive one, and both return whether they saved.
 */
using UnityEngine;

public class UserInfoManager : MonoBehaviour
{   
	/// <summary>
	/// These are the only course ids accepted. Any other id logs an error and gives NaN or false.
	/// </summary>
	const string COURSEID_TRAIN = "TR";
	const string COURSEID_TOWN = "Town";
    const string COURSEID_AIRPORT = "AP 1";
	const string COURSEID_OFFICE = "OFC";

    // セーブキー一覧
    const string SAVEKEY_USERNAME = "save_username";
    const string SAVEKEY_USERID = "save_userid";

	/// <summary>
	/// Each course has a distance key and a time key, both starting with its course id.
	/// </summary>
	const string SAVEKEY_TRAINLEN = "TRHigh Score";
	const string SAVEKEY_TRAINTIME = "TRBest Time";
	const string SAVEKEY_TOWNLEN = "TownHigh Score";
	const string SAVEKEY_TOWNTIME = "TownBest Time";
	const string SAVEKEY_AIRPORTLEN = "AP 1High Score";
	const string SAVEKEY_AIRPORTTIME = "AP 1Best Time";
	const string SAVEKEY_OFFICELEN = "OFCHigh Score";
	const string SAVEKEY_OFFICETIME = "OFCBest Time";
    
    const string SAVEKEY_TOTALDISTANCE = "Total Distance";
    const string SAVEKEY_DISTANCEPOINT = "Ditance Point";
            
    //****************************************

    void Awake() {
		// If several instances wake, the last one to run Awake wins.
		G.UserInfoManager = this;
	}

	// ***************************************
	public string GetUserName() {
		return _getUserName();
	}
	public void SetUserName(string name) {
		_setUserName(name);
	}

	//****************************************
	public string GetUserID() {
		return _getUserId();
	}
	public void SetUserID(string id) {
		_setUserId(id);
	}

	//****************************************
    public float GetCourseBestLen(string courseId) {
        return _getCourseBestLen(courseId);
    }
    public float GetCourseBestTime(string courseId) {
        return _getCourseBestTime(courseId);
    }
    public bool SetCourseBestLen(string courseId, float val) {
        return _setCourseBestLen(courseId, val);
    }
    public bool SetCourseBestTime(string courseId, float val) {
        return _setCourseBestTime(courseId, val);
    }    
    public float GetBestTrainLen() {
        return _getHighScore(SAVEKEY_TRAINLEN);
    }
    public float GetBestTrainTime() {
        return _getBestTime(SAVEKEY_TRAINTIME);
    }
    public bool SetBestTrainLen(float val) {
        return _setHighScore(SAVEKEY_TRAINLEN, val);
    }
    public bool SetBestTrainTime(float val) {
        return _setBestTime(SAVEKEY_TRAINTIME, val);
    }    
    public float GetBestTownLen() {
        return _getHighScore(SAVEKEY_TOWNLEN);
    }
    public float GetBestTownTime() {
        return _getBestTime(SAVEKEY_TOWNTIME);
    }
    public bool SetBestTownLen(float val) {
        return _setHighScore(SAVEKEY_TOWNLEN, val);
    }
    public bool SetBestTownTime(float val) {
        return _setBestTime(SAVEKEY_TOWNTIME, val);
    }    
    public float GetBestAirportLen() {
        return _getHighScore(SAVEKEY_AIRPORTLEN);
    }
    public float GetBestAirportTime() {
        return _getBestTime(SAVEKEY_AIRPORTTIME);
    }
    public bool SetBestAirportLen(float val) {
        return _setHighScore(SAVEKEY_AIRPORTLEN, val);
    } 
    public bool SetBestAirportTime(float val) {
        return _setBestTime(SAVEKEY_AIRPORTTIME, val);
    }    
    public float GetBestOfficeLen() {
        return _getHighScore(SAVEKEY_OFFICELEN);
    }
    public float GetBestOfficeTime() {
        return _getBestTime(SAVEKEY_OFFICETIME);
    }
    public bool SetBestOfficeLen(float val) {
        return _setHighScore(SAVEKEY_OFFICELEN, val);
    } 
    public bool SetBestOfficeTime(float val) {
        return _setBestTime(SAVEKEY_OFFICETIME, val);
    }    

    //****************************************
    public int GetTotalDistance() {
        return _getTotalDistance();
    }
    public void SetTotalDistance(int len) {
        _setTotalDistance(len);
    }
    public int GetDistancePoint() {
        return _getDistancePoint();
    }
    public void SetDistancePoint(int dpt) {
        _setDistancePoint(dpt);
    }

    //******************************
    private string _getUserName() {
        // A missing or empty stored name reads as "Guest".
        string uname = ZDBUtil.GetString(SAVEKEY_USERNAME, "Guest");
        if (string.IsNullOrEmpty(uname)) {
            uname = "Guest";
        }
        return uname;
    }

    private void _setUserName(string uname) {
        // An empty name is stored as "Guest", never as an empty string.
        if (string.IsNullOrEmpty(uname)) {
            uname = "Guest";
        }
        ZDBUtil.SetString(SAVEKEY_USERNAME, uname);
    }

    //******************************
    private string _getUserId() {
        string uid = ZDBUtil.GetString(SAVEKEY_USERID, "N/A");
    	// An id counts only if its first character is a digit. The "N/A" default fails this test,
    	// so a missing id also ends at the final return.
    	if (!string.IsNullOrEmpty(uid) && char.IsDigit(uid, 0)) {
    		return uid;
		}
		return "N/A";
    }

    private void _setUserId(string id) {
        // Empty ids, or ids not starting with a digit, are ignored and the stored id is kept.
        if (string.IsNullOrEmpty(id) || !char.IsDigit(id, 0)) {
            return;
        }        
        ZDBUtil.SetString(SAVEKEY_USERID, id);
    }

    //************************
    // 高い得点のなんちゃらでなくて、前に時間を超えないで移動した距離。
    private float _getCourseBestLen(string courseId) {
        // Matching is exact and case-sensitive.
        switch (courseId) {
		    case COURSEID_TRAIN:	return GetBestTrainLen();
		    case COURSEID_TOWN:		return GetBestTownLen();
            case COURSEID_AIRPORT:  return GetBestAirportLen();
            case COURSEID_OFFICE:  return GetBestOfficeLen();
            default:
                Debug.LogError("Unexpected");
                return float.NaN;
        }
    }
    
    // こっちは記録タイム。安全期限を超えるまでかかった時間（トイレに行くまでの時間）。
    private float _getCourseBestTime(string courseId) {
        switch (courseId) {
		    case COURSEID_TRAIN:	return GetBestTrainTime();
		    case COURSEID_TOWN:		return GetBestTownTime();
            case COURSEID_AIRPORT:  return GetBestAirportTime();
            case COURSEID_OFFICE:  return GetBestOfficeTime();
            default:
                Debug.LogError("Unexpected");
                return float.NaN;
        }
    }
    
    private bool _setCourseBestLen(string courseId, float val) {
        switch (courseId) {
		    case COURSEID_TRAIN:	return SetBestTrainLen(val);
		    case COURSEID_TOWN:		return SetBestTownLen(val);
            case COURSEID_AIRPORT:  return SetBestAirportLen(val);
            case COURSEID_OFFICE:  return SetBestOfficeLen(val);
            default:
                Debug.LogError("Unexpected");
                return false;
        }
    }

    private bool _setCourseBestTime(string courseId, float val) {
        switch (courseId) {
		    case COURSEID_TRAIN:	return SetBestTrainTime(val);
		    case COURSEID_TOWN:		return SetBestTownTime(val);
            case COURSEID_AIRPORT:  return SetBestAirportTime(val);
            case COURSEID_OFFICE:  return SetBestOfficeTime(val);
            default:
                Debug.LogError("Unexpected");
                return false;
        }
    }

    //*********************************
    private float _getHighScore(string savekey) {
        // Distances are stored as ints. The -1 default marks "absent", which reads as 0.
        float len = ZDBUtil.GetInt(savekey, -1);
        if (len < 0.0f) {
            return 0.0f;
        }
        return len;
    }

    private bool _setHighScore(string savekey, float val) {
        float currentScore = _getHighScore(savekey);
        // The value is truncated before the comparison. With 120 stored, 120.9 becomes 120 and is
        // not saved, while 121.5 saves 121. Negative values are rejected.
        if (val >= 0.0f && (int)val > currentScore) {
            ZDBUtil.SetInt(savekey, (int)val);
            return true;
        } else {
            return false;
        }
    }

    //**************************
    private float _getBestTime(string savekey) {
        // Times are stored as floats. Missing or non-positive values read as 0, meaning no record.
        float sec = ZDBUtil.GetFloat(savekey, -1.0f);
        if (sec <= 0.0f) {
            return 0.0f;
        }
        return sec;
    }

    private bool _setBestTime(string savekey, float val) {
        float oldrecord = _getBestTime(savekey);
        // With no record, any positive time is saved. After that, only a strictly smaller positive
        // time is: with 42.5 stored, 40.1 is saved and 43 returns false.
        if ((oldrecord != 0.0f && val > 0.0f && val < oldrecord) || (oldrecord == 0.0f && val > 0.0f)) {
            ZDBUtil.SetFloat(savekey, val);
            return true;
        } else {
            return false;
        }
    }

    //*************************    
    private int _getTotalDistance() {
        // A missing total reads as 0.
        return ZDBUtil.GetInt(SAVEKEY_TOTALDISTANCE, 0);
    }

    private void _setTotalDistance(int len) {
        // This check reads PlayerPrefs directly. A smaller total only logs, and the new value is
        // still written.
        if (len < PlayerPrefs.GetInt(SAVEKEY_TOTALDISTANCE, 0)) {
            Debug.LogError("Unexpxcted");
        }
        ZDBUtil.SetInt(SAVEKEY_TOTALDISTANCE, len);
    }

    private int _getDistancePoint() {
        return ZDBUtil.GetInt(SAVEKEY_DISTANCEPOINT, 0);
    }
    
    private void _setDistancePoint(int dpt) {
        // No range check is made, so negative balances are stored as given.
        ZDBUtil.SetInt(SAVEKEY_DISTANCEPOINT, dpt);
    }
}
