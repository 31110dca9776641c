// Stand-in for the iTween plug-in (iTween.MoveTo along a path, iTweenPath): moves an object through
// the path's nodes at an even speed over the given time.
using System.Collections;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	/// <summary>The nodes of the path of that name in the scene.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath p = System.Array.Find(FindObjectsOfType<iTweenPath>(), c => c.pathName == requestedName);
		return p == null ? null : (Vector3[])p.nodes.Clone();
	}
}

public class iTween : MonoBehaviour
{
	Vector3[] path;
	float duration, elapsed;

	/// <summary>Moves the target along args["Path"] over args["Time"] seconds.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.path = (Vector3[])args["Path"];
		tween.duration = System.Convert.ToSingle(args["Time"]);
	}

	void Update()
	{
		if (path == null || path.Length == 0) return;
		elapsed += Time.deltaTime;
		float total = 0;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float left = total * Mathf.Clamp01(duration > 0 ? elapsed / duration : 1);
		Vector3 at = path[path.Length - 1];
		for (int i = 1; i < path.Length; i++)
		{
			float seg = Vector3.Distance(path[i - 1], path[i]);
			if (left <= seg)
			{
				at = Vector3.Lerp(path[i - 1], path[i], seg > 0 ? left / seg : 1);
				break;
			}
			left -= seg;
		}
		transform.position = at;
		if (elapsed >= duration) path = null;
	}
}
