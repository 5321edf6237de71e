// Stand-in for iTween's path editor component: a named list of points that GetPath hands out.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void Awake()
	{
		paths[pathName] = this;
	}

	public static Vector3[] GetPath(string requestedName)
	{
		// Names match exactly here, unlike iTween's own iTweenPath, which lowercases path names so
		// that GetPath ignores case.
		return paths.TryGetValue(requestedName, out iTweenPath p) && p != null ? p.nodes.ToArray() : null;
	}
}
