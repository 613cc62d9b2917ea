/*
 * Component with a single integer result field that starts at 0.
 */
using UnityEngine;

public class DLC_SigValidation : MonoBehaviour {

   public int GooglePlaySignatureValidation=0;//ダウンロードした差分ＤＬＣが正しいキーで署名されてかの判定の最終結果

}
