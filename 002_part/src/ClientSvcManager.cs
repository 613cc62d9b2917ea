/*
 * Synchronises the local player's data with a server through a ClientSvc component on the same
 * GameObject, retrying each ClientSvc coroutine up to m_numOfRetry times. StartSyncServerFlow
 * makes sure a user id exists (creating one when the stored id does not parse), loads user info,
 * uploads changed best scores, fetches rankings and positions, then moves any pending
 * APPDRIVER_POINT into the local distance points. m_bBusy and m_errormsg are shared by all the
 * flows, and a null m_errormsg means the last step succeeded. Start must run first, because it
 * fetches ClientSvc, registers G.AClient and creates m_appdtodispr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class ClientSvcManager : MonoBehaviour
{
    public string dbg_latestKeyValue;
	
	public string m_errormsg = string.Empty; 

	public int m_numOfRetry = 10;

	public bool m_newUser = false;
	
	private bool m_bBusy = false;
	private ClientSvc m_clientSvc = null;
	
	public int dbg_id = -1;
	
	void Start()
	{
        // Keeps the object across scene loads so G.AClient stays valid.
        GameObject.DontDestroyOnLoad(this.gameObject);
        m_clientSvc = GetComponent<ClientSvc>();

        G.AClient = this;
        m_bBusy = false;

        // StartSyncServerFlow writes into this object, so the flow must not run before Start.
        m_appdtodispr = new AppDriverToDistancePointResult();
	}

    public bool IsBusy()
    {
        return m_bBusy;
    }



    [System.Serializable]
    public class AppDriverToDistancePointResult
    {
        /// <summary>
        /// Set to true only after the server value has been reset to "0" without error.
        /// </summary>
        public bool enabled = false;
        public bool inquiredByPlaymaker = false;
        /// <summary>
        /// Amount taken from the server's APPDRIVER_POINT in the last sync.
        /// </summary>
        public int recievdAppDriverPoint = 0;
    }
    public AppDriverToDistancePointResult m_appdtodispr = null;
    
    public void StartSyncServer()
    {
        StartCoroutine(this.StartSyncServerFlow());
    }

    IEnumerator StartSyncServerFlow()
    {
        // The check only logs; the flow still continues and takes the flag.
        if (m_bBusy ){
            Debug.LogError("Unexpected");
        }
        
        m_bBusy = true;
        // Null stands for no error; each failing step below overwrites it with ClientSvc's error
        // text.
        m_errormsg = null;

        int id = GetUserID();

        //新規ユーザなら新規ユーザ作る
        if (id == -1){
            yield return StartCoroutine(this.GetNewUserID());
			m_newUser = true;
        }
        else
        {
            yield return StartCoroutine(this.GetUserInfo(id));
        }
        //ここまででバッファが用意できているはず。
        if (m_clientSvc.IsExistUserInfo())
        {

            // Read again because GetNewUserID stores the server-assigned id through SetUserID; if
            // creation failed the id is still -1.
            id = GetUserID();
            //GetNewUserID内のユーザ情報は未編集のdefaultのデータが入っている、現時点ではスコアがなんもない状態		
            if (id >= 0)
            {
                G.UserInfoManager.SetUserID(id.ToString());
                if (G.AppDriverApp != null)
                {

                    G.AppDriverApp.Init( id );
                }
            }
            
            string username = "Guest"; //defaut
            username = m_clientSvc.GetUserInfo(UserKey.NAME);
            // An empty or missing server name falls back to "Guest".
            if (string.IsNullOrEmpty(username))
            {
                username = "Guest";
            }
            G.UserInfoManager.SetUserName(username);
            
            yield return StartCoroutine(this.CheckScore(id));

        }

        if (m_clientSvc.IsExistUserInfo())
        {
            // Ranking is fetched only when user info is present, and positions only when ranking
            // is present.
            yield return StartCoroutine(this.GetRankingAll());
        }

        if (m_clientSvc.IsExistRanking())
        {
            yield return StartCoroutine(this.GetPositionAll(id));
        }
        
        if ( m_clientSvc.IsExistUserInfo() ){
            // Stays -1 when the value is null or not numeric, so no transfer happens.
            int curPoint = -1;
            string val = m_clientSvc.GetUserInfo(UserKey.APPDRIVER_POINT);
            try{
                curPoint = int.Parse(val);
            }
            catch {
            }
            
            if ( curPoint > 0 ){
                Debug.Log("Added !!!!!!!!!!!!!!!!!!!!!!!!!!!" );
                m_appdtodispr.recievdAppDriverPoint = curPoint;
                // The server value is zeroed first and added locally only on success, e.g. server
                // 150 and local distance 1000 give server 0 and local 1150.
                yield return StartCoroutine( this.UpdateServer( UserKey.APPDRIVER_POINT, "0" )  );
                if ( m_errormsg == null ){
                    m_appdtodispr.enabled = true; 
                    
                    //距離ポイントに加算(MenuBg)
                    int distpoint = G.UserInfoManager.GetDistancePoint();
                    distpoint += curPoint;
                    G.UserInfoManager.SetDistancePoint(distpoint);
                    Debug.Log("Added !!!!!!!!!!!!!!!!!!!!!!!!!!!2");
                }
                else {
                    S.LogGUI("error=" + m_errormsg, false);
                   Debug.Log("Added !!!!!!!!!!!!!!!!!!!!!!!!!!!err" + m_errormsg);
                }
            }
        }
        // Cleared at the end whatever the outcome; the nested UpdateServer restores the saved true
        // value, not false.
        m_bBusy = false;
    }


#region GetDBData
	/// <summary>
	/// Creates a user by sending id -1 with placeholder values; the server's reply carries the new
	/// id under the "id" key.
	/// </summary>
	IEnumerator GetNewUserID()
	{
		int i = 0;
		while ( i < m_numOfRetry ){
			yield return StartCoroutine(m_clientSvc.StartSetUserInfo(-1, "na", "na" ));
			if ( m_clientSvc.IsExistUserInfo() ){
				break;
			}
			i++;
		}
		if ( m_clientSvc.IsExistUserInfo() ){
			m_errormsg = null;
		}
		else{
			m_errormsg = m_clientSvc.GetError();
			yield break;
		}
			
		string idstr = m_clientSvc.GetUserInfo("id");
		int id = -1;
        try
        {
            id = int.Parse(idstr);
			SetUserID(id);
			dbg_id = id;
		}
        catch
        {
            m_errormsg = "[CSM001] Unexpected! Tried to get new user id, but faild to get id in user info";
			Debug.LogError("Unexpected");
			yield break;
		}
	}

    /// <summary>
    /// Returns at once, without setting an error, when no valid id is stored.
    /// </summary>
    public IEnumerator GetUserInfo()
    {
        int id = GetUserID();
        if ( id == -1 ){
            yield break;
        }
        yield return StartCoroutine(this.GetUserInfo(id));
    }

	/// <summary>
	/// After all retries fail, ClientSvc's error is copied; dbg_id is recorded either way.
	/// </summary>
	IEnumerator GetUserInfo(int id)
	{
		int i = 0;
		while ( i < m_numOfRetry ){
			yield return StartCoroutine(m_clientSvc.StartGetUserInfo(id));
			if ( m_clientSvc.IsExistUserInfo() ){
				break;
			}
			i ++;
		}
		if ( !m_clientSvc.IsExistUserInfo() ){
			m_errormsg = m_clientSvc.GetError();
		}
		dbg_id = id;
	}
	
	IEnumerator GetRankingAll()
	{
		int i = 0;
		while ( i < m_numOfRetry ){
			yield return StartCoroutine(m_clientSvc.StartGetRankingAll());
			if (m_clientSvc.IsExistRanking() ){
				break;
			}
			i++;
		}
		if (!m_clientSvc.IsExistRanking() ){
			m_errormsg = m_clientSvc.GetError();
		}
	}
	
	/// <summary>
	/// Same retry pattern as GetRankingAll, but success is judged by the position list.
	/// </summary>
	IEnumerator GetPositionAll(int id)
	{
		int i = 0;
		while ( i < m_numOfRetry ){
			yield return StartCoroutine(m_clientSvc.StartGetPositionAll(id));
			if (m_clientSvc.IsExistPositionList() ){
				break;
			}
			i++;
		}
		if (!m_clientSvc.IsExistPositionList() ){
			m_errormsg = m_clientSvc.GetError();
		}
	}
#endregion    

	/// <summary>
	/// Uploads local best scores that are non-zero and differ from the server's value in either
	/// direction, all in one request with no retry.
	/// </summary>
	IEnumerator CheckScore(int id){

		List<UserKey> keys = new List<UserKey>();
        List<string> vals = new List<string>();
		Action<UserKey, float> check = (key, highScoreInGame) => {
			float point = m_clientSvc.GetUserInfoAsFloat(key);
			if ( highScoreInGame != 0 && highScoreInGame != point ){
                keys.Add(key);
                // Invariant culture keeps the decimal point as '.', e.g. 12.5 is sent as "12.5" in
                // every locale.
                vals.Add(highScoreInGame.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
		};
		
        //highscoreをあげる
		check(UserKey.HS_TRAIN_LEN, G.UserInfoManager.GetBestTrainLen());
		check(UserKey.HS_TRAIN_TIME, G.UserInfoManager.GetBestTrainTime() );
        check(UserKey.HS_TOWN_LEN, G.UserInfoManager.GetBestTownLen() );
		check(UserKey.HS_TOWN_TIME, G.UserInfoManager.GetBestTownTime() );
        check(UserKey.HS_AIRPORT_LEN, G.UserInfoManager.GetBestAirportLen() );
		check(UserKey.HS_AIRPORT_TIME, G.UserInfoManager.GetBestAirportTime() );
        check(UserKey.HS_OFFICE_LEN, G.UserInfoManager.GetBestOfficeLen() );
		check(UserKey.HS_OFFICE_TIME, G.UserInfoManager.GetBestOfficeTime() );

		// Skipped when there is no user id or nothing changed.
		if ( id != -1 && keys.Count > 0 ){			
            string[] keystrs = new string[keys.Count];
            for ( int i = 0; i < keys.Count; i ++ ){
                // Server keys are the enum names in lower case, the same form UpdateServer uses.
                keystrs[i] = keys[i].ToString().ToLower();
            }
			
			yield return StartCoroutine( m_clientSvc.StartSetUserInfo( id, keystrs, vals.ToArray() ) );
		}
	}


    /// <summary>
    /// For NAME, the local user name is then refreshed from the value the server returned.
    /// </summary>
    public IEnumerator  UpdateServer( UserKey key, string val )
    {
        yield return this.StartCoroutine( UpdateServer( new UserKey[]{key},new string[]{val} ) );
        if ( key == UserKey.NAME ) {
            G.UserInfoManager.SetUserName( GetUserVal(UserKey.NAME) );
        }
    }

	public IEnumerator UpdateServer( UserKey[] keys, string[] vals  ){

        if ( keys == null || vals == null || keys.Length != vals.Length ){
            Debug.LogError( "Unexpected" );
        }

		// The prior flag is saved and restored on every exit, so a call from inside
		// StartSyncServerFlow leaves it true.
		bool saveBusy = m_bBusy;
		m_bBusy = true;
		// Empty while running, null on success, and error text on failure or after a verification
		// mismatch.
		m_errormsg = string.Empty;

        string[] keystrs = new string[keys.Length];
        for ( int i = 0; i < keys.Length; i ++ ){
            keystrs[i] = keys[i].ToString().ToLower();
        }

		int id = GetUserID();
		if ( id == -1 ){
            m_errormsg = "[CSM002] UpdateServer:ID IS INVALID";
            m_bBusy = saveBusy;
            yield break;
		}
		else if ( !m_clientSvc.IsExistUserInfo() ) {
            m_errormsg = "[CSM003]UpdateServer:USER INFO NOT EXIST. DID YOU RUN START SYNC SERVER ? ";
			m_bBusy = saveBusy;
			yield break;
		}

		int retry = 0; 
		while ( retry < m_numOfRetry ){
			yield return StartCoroutine(m_clientSvc.StartSetUserInfo(id, keystrs, vals ));
			if ( m_clientSvc.IsExistUserInfo() ){
				break;
			}
			retry++;
		}
		
		if ( m_clientSvc.IsExistUserInfo() ){
			m_errormsg = null;
		}
		else { 
			m_errormsg = m_clientSvc.GetError();
			m_bBusy = saveBusy;
			yield break;
		}

        // Each sent value is compared with the server's reply; ADD_APPDRIVER_POINT is skipped, and
        // a mismatch is appended, so m_errormsg ends up non-null even though the request
        // succeeded.
        for ( int sendi = 0; sendi < keys.Length; sendi ++ ){
            if ( keystrs[sendi] == UserKey.ADD_APPDRIVER_POINT.ToString().ToLower() ) {
                continue;
            }
            if ( vals[sendi] == m_clientSvc.GetUserInfo( keystrs[sendi] ) ) {
                    //OK
            }
            else {
                m_errormsg += "[CSM004] UpdateServer: A VERIFiCATiON OF THE RESULT WAS FAiLED. "
                    + keystrs[sendi] + "=" + vals[sendi] + "  (svr:" + m_clientSvc.GetUserInfo( keystrs[sendi]  ) +")";
            }
        }

		m_bBusy = saveBusy;
	}

public void UpdateBestScore(){
	StartCoroutine(UpdateBestScoreFlow());
}
	
/// <summary>
/// Uses the same save-and-restore of the busy flag as UpdateServer.
/// </summary>
public IEnumerator UpdateBestScoreFlow(){

		bool saveBusy = m_bBusy;
		m_bBusy = true;

		int id = GetUserID();
        yield return StartCoroutine( CheckScore(id) );
		
		m_bBusy = saveBusy;
	}
    /// <summary>
    /// Returns null with CSM005 or CSM006 when there is no id or no user info; a missing key
    /// returns null with CSM007.
    /// </summary>
    public string GetUserVal( UserKey key )
    {
        string keystr = key.ToString().ToLower();
		
		int id = GetUserID();
		if ( id == -1 ){
            m_errormsg = "[CSM005] GetUserVal:ID IS INVALID";
			return null;
		}
		else if ( !m_clientSvc.IsExistUserInfo() ) {
            m_errormsg = "[CSM006] GetUserVal:USER INFO NOT EXIST. DID YOU RUN START SYNC SERVER ? ";
			return null;
		}
		
		string val = m_clientSvc.GetUserInfo(keystr);

        if ( val == null ){
            m_errormsg = "[CSM007] GetUserVal:FAILED TO GET VAL key=" + keystr;
        }
		this.dbg_latestKeyValue = key + "=" + val;
        return val;
	}


	public bool IsUserInfo(){
		return m_clientSvc.IsExistUserInfo();
	}
	public bool IsRanking(){
		return m_clientSvc.IsExistRanking();	
	}
	public bool IsPositionList(){
		return m_clientSvc.IsExistPositionList();
	}
	   
   //すべてのDBデータがダウンロードできることを確認する
	public bool isAllDBData(){
		return IsUserInfo() && IsRanking() && IsPositionList();
	}
  	
  //IDを取得する
	public int GetUserID(){
        try{
            return int.Parse(G.UserInfoManager.GetUserID());
        }
        catch
        {
            return -1; //errorval
        }
	}
	private void SetUserID(int id)
    {
        G.UserInfoManager.SetUserID(id.ToString());
	}
	
	/// <summary>
	/// Steps through the HS_TRAIN_LEN..HS_ZOMBIE_TIME range and wraps from the last key to the
	/// first. For example, start+2 gives start+3, and end gives start because i becomes numOfKey
	/// and then 0.
	/// </summary>
	public UserKey GetNextKeyCourse(UserKey key){
		int start = (int)UserKey.HS_TRAIN_LEN;
		int end = (int)UserKey.HS_ZOMBIE_TIME; 
        int numOfKey = end - start + 1;

		int retkey = 0;
		int i = (int)key - start;
		i ++;
		i %= numOfKey; 

		retkey = start + i;
		// A key below the range gives a negative remainder, so the result falls back to the first
		// key.
		if ( retkey >= start && retkey <= end ){}else{
			retkey = start;
		}
		
		return (UserKey)retkey;
	}

   /// <summary>
   /// Builds one table per ranking entry with "name", "id" and the value for key; position stays -1
   /// when ClientSvc has no list for that key.
   /// </summary>
   public Hashtable[] GetRanking( UserKey key, out int position ){
		position = -1;
		ArrayList list = m_clientSvc.GetRankingList( key );
 		if ( list == null ){
			return null;
		}
		
		List<Hashtable> hsList = new List<Hashtable>();
		for ( int i = 0; i < list.Count; i ++ ){
			Hashtable eachHash = new Hashtable();
			eachHash.Add("name", m_clientSvc.GetRankingValue( i, UserKey.NAME, list) );
			eachHash.Add("id", m_clientSvc.GetRankingValue( i, UserKey.ID, list ));
			eachHash.Add("value", m_clientSvc.GetRankingValue(i,key, list));
			hsList.Add( eachHash );
		}
		position = m_clientSvc.GetPosition(key);
		
		return hsList.ToArray();
	}
	
}
