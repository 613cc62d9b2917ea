/*
 * On every OnGUI call, counts all loaded Unity objects by runtime type name and lists them as
 * labels, highest count first.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetectLeaks : MonoBehaviour {
	
    void OnGUI()
    {
        Object[] allObjects = Object.FindObjectsOfType(typeof (Object));
        Dictionary<string, int> objectCount = new Dictionary<string, int>();
        foreach (Object o in allObjects)
        {
            string objectName = o.GetType().ToString();
            if (objectCount.ContainsKey(objectName))
                objectCount[objectName]++;
            else
                objectCount[objectName] = 1;
        }
        List<KeyValuePair<string, int>> myList = new List<KeyValuePair<string, int>>(objectCount);
        // The comparison is reversed, nextPair against firstPair, so the sort is descending by
        // count.
        myList.Sort( delegate(KeyValuePair<string, int> firstPair, KeyValuePair<string, int> nextPair) { return nextPair.Value.CompareTo(firstPair.Value);});
        foreach (KeyValuePair<string, int> kvp in myList)
        {
            GUILayout.Label(kvp.Key + ": " + kvp.Value);
        }
    }
}
