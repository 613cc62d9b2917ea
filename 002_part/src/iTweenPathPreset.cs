/*
 * In Awake, collects each iTweenPath component on this object and on all of its children,
 * including inactive ones, and stores each path's name with the points that iTweenPath.GetPath
 * returns for that name. GetPath looks a name up and returns the first stored match, or null if
 * there is none.
 */
using UnityEngine;
using System.Collections;

public class iTweenPathPreset : MonoBehaviour {
    System.Collections.ArrayList m_pathData;
    pathDataClass[] m_pathDataArray;

    void Awake() {
        m_pathData = new ArrayList();
        Transform[] pathtrans = GetComponentsInChildren<Transform>(true);
        foreach (Component obj in pathtrans) {
            CollectPath(obj.gameObject);
        }
    }

    void CollectPath(GameObject obj) {
        iTweenPath path = obj.GetComponent<iTweenPath>();
        if (path) {
            pathDataClass d = new pathDataClass();
            d.name = path.pathName;
            d.path = iTweenPath.GetPath(d.name);
            m_pathData.Add(d);
            // The array is rebuilt after every add so that GetPath searches all the paths
            // collected so far; if no object has an iTweenPath, the array stays null.
            m_pathDataArray = (pathDataClass[])(m_pathData.ToArray(typeof(pathDataClass)));
        }
    }

    public Vector3[] GetPath(string pathname) {
        for (int i = 0; i < m_pathDataArray.Length; ++i) {
            pathDataClass d = m_pathDataArray[i];
            if (d.name == pathname) {
                return d.path;
            }
        }
        return null;
    }

    private class pathDataClass {
        public string name;
        public Vector3[] path;
    }
}
