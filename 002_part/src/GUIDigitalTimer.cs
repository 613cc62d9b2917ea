/*
 * Shows a three-digit number by rewriting a mesh's UVs. Start builds one UV quad per digit 0 to 9.
 * Digits 0, 1 and 2 come from mesh vertices, 3 and 4 are offset by x_step from the digit before, 5
 * is digit 0 offset by y_step, and 6 to 9 are offset by x_step again. SetDigit writes each place's
 * digit quad into the vertices placeData lists.
 */
using UnityEngine;
using System.Collections;

public class GUIDigitalTimer : MonoBehaviour {
	[System.Serializable]
	public class digitalData
	{
		public int number;
		public Vector2[] uv;
	}
	GameObject obj;
	MeshFilter mf;
	bool bDoneStart;
	public digitalData[] dd = new digitalData[10];

	/// <summary>
	/// Rows are places (hundreds, tens, ones) and columns are the vertex indices that receive uv[0]
	/// to uv[3]. They match the vertex orders used to read digits 0, 1 and 2.
	/// </summary>
	public int[,] placeData = new int[3,4]{
		{6,5,4,7},
		{1,2,3,0},
		{10,9,8,11},
	};
	// Use this for initialization
	void Start () {
		this.bDoneStart = true;

		if(this.transform.childCount > 0){
			this.obj = this.transform.GetChild(0).gameObject;
		}else{
			this.obj = this.gameObject;
		}

		this.mf = this.obj.GetComponent<MeshFilter>();
		Vector2[] uvs = this.mf.mesh.uv;

		//立方体の基本的なuv
		digitalData d0 = new digitalData();
		d0.number = 0;
		d0.uv = new Vector2[4];
		d0.uv[0] = uvs[6];
		d0.uv[1] = uvs[5];
		d0.uv[2] = uvs[4];
		d0.uv[3] = uvs[7];
		this.dd[0] = d0;

		digitalData d1 = new digitalData();
		d1.number = 1;
		d1.uv = new Vector2[4];
		d1.uv[0] = uvs[1];
		d1.uv[1] = uvs[2];
		d1.uv[2] = uvs[3];
		d1.uv[3] = uvs[0];
		this.dd[1] = d1;

		digitalData d2 = new digitalData();
		d2.number = 2;
		d2.uv = new Vector2[4];
		d2.uv[0] = uvs[10];
		d2.uv[1] = uvs[9];
		d2.uv[2] = uvs[8];
		d2.uv[3] = uvs[11];
		this.dd[2] = d2;

		//右にどれだけずらすか(0123)＊４
		float x_step = uvs[1].x - uvs[6].x;
		float y_step = uvs[7].y - uvs[6].y;

		this.dd[3] = this.GetRightDigit(x_step,3);
		this.dd[4] = this.GetRightDigit(x_step,4);

		//左にある、下にある
		Vector2[] fromUvsP = this.dd[0].uv;
		digitalData d5 = new digitalData();
		d5.number = 5;
		d5.uv = new Vector2[4];
		d5.uv[0] = new Vector2(fromUvsP[0].x,fromUvsP[0].y+y_step); 
		d5.uv[1] = new Vector2(fromUvsP[1].x,fromUvsP[1].y+y_step); 
		d5.uv[2] = new Vector2(fromUvsP[2].x,fromUvsP[2].y+y_step); 
		d5.uv[3] = new Vector2(fromUvsP[3].x,fromUvsP[3].y+y_step); 
		this.dd[5] = d5;

		this.dd[6] = this.GetRightDigit(x_step,6);
		this.dd[7] = this.GetRightDigit(x_step,7);
		this.dd[8] = this.GetRightDigit(x_step,8);
		this.dd[9] = this.GetRightDigit(x_step,9);
	}
	void OnEnable()
	{
		if(!bDoneStart)		return ;
	}

	// number
	// 3 4 5
	// 6 7 8
	// a b c

	digitalData GetRightDigit(float x_step,int id)
	{
		Vector2[] fromUvsP = this.dd[id-1].uv;
		digitalData p = new digitalData();
		p.number = id;
		p.uv = new Vector2[4];
		p.uv[0] = new Vector2(fromUvsP[0].x+x_step,fromUvsP[0].y); 
		p.uv[1] = new Vector2(fromUvsP[1].x+x_step,fromUvsP[1].y); 
		p.uv[2] = new Vector2(fromUvsP[2].x+x_step,fromUvsP[2].y); 
		p.uv[3] = new Vector2(fromUvsP[3].x+x_step,fromUvsP[3].y); 
		return p;
	}

	IEnumerator Test()
	{
		while(true){
			int number = 999;
			while(number>=0){
				this.SetDigit(number);
				yield return new WaitForSeconds(0.100f);
				number--;
			}
		}
	}
	public void SetDigit(int val)
	{
		Vector2[] uvs = this.mf.mesh.uv;
		// For 472: d0 = 4, d1 = (472-400)/10 = 7, d2 = 472-400-70 = 2.
		int d0 = val / 100;
		int d1 = (val - d0*100)/10;
		int d2 = (val - d0*100 - d1*10);

		// For 1234, d0 is 12 and becomes 0, so the number shows as 034.
		if(d0 >= 10)	d0 = 0;

		this.SetDigitInPlace(0,d0,ref uvs);
		this.SetDigitInPlace(1,d1,ref uvs);
		this.SetDigitInPlace(2,d2,ref uvs);

		// Mesh.uv returns a copy, so the edited array has to be assigned back.
		this.mf.mesh.uv = uvs;
	}
	private void SetDigitInPlace(int place,int num,ref Vector2[] uv)
	{
		for(int i=0;i<4;i++){
			uv[this.placeData[place,i]] = this.dd[num].uv[i];
		}
	}
}
