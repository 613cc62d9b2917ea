using UnityEngine;

public class AssetBundles3D : MonoBehaviour
{
	public Material		m_twnAtlasMaterial;
	public Texture		m_twnDefualtAtlas;

	public GameObject m_assetBundles_prefab;

	void Start()
	{
		if( null == G.AssetBundles)
		{
			Instantiate( m_assetBundles_prefab);

			ca.TimerAction(5, ()=>{
				G.AdInterstital_Code.SetUp();
			}, this);
		}
		else
		{
			G.AdInterstital_Code.SetUp();
		}
	}

	public Object GetObj(AB_ID type)
	{
		if( null != G.AssetBundles)
		{
			return G.AssetBundles.GetObject(type);
		} else
			return null;
	}
#if true
	void OnGUI()
	{
		if (ND.IsUsingDebugURL()) {
			GUILayout.Button ("SERVER -- " + ND.GetServerURL ());
			GUILayout.Button ("VERSRV -- " + ND.GetVersionURL ());
		}
	}
#endif
}
