// Stand-in for the iTween path editor's iTweenPath component (Pixelplacement): a named list of nodes set in the
// scene; GetPath gives the nodes of the enabled path of that name (names compared ignoring case), or null.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static List<iTweenPath> s_paths = new List<iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable()
	{
		s_paths.Add(this);
	}

	void OnDisable()
	{
		s_paths.Remove(this);
	}

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in s_paths)
		{
			if (string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase)) return p.nodes.ToArray();
		}
		Debug.LogError("iTweenPath: no enabled path named " + requestedName);
		return null;
	}
}
