/*
 * Downloads the help page once at start, stores the hash code of its text in the static s_hash,
 * and then destroys itself.
 */
using UnityEngine;
using System.Collections;



public class ACheckHelpHtml : MonoBehaviour {

    public string url = "http://help.example/app/3/help/Web/index.html";
    public static int s_hash;

	IEnumerator Start () 
    {


        DontDestroyOnLoad(gameObject);
        // s_hash is -1 while the download is running and 0 after an error.
        s_hash = -1;
	    WWW	 www  = new WWW (url);
        yield return www;
        if (www.error == null)
        {
            s_hash = www.text.GetHashCode();
        }
        else
        {
            s_hash = 0;
        }

        Destroy(gameObject);

	}


}
