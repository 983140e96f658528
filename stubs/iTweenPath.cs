// Replaces iTweenPath, iTween's named paths: a behaviour that holds a path's name and nodes.
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	public string pathName;
	public Vector3[] nodes;

	// The nodes of the path of that name in the scene.
	public static Vector3[] GetPath (string requestedName) {
		foreach (GameObject obj in Scene.objects) {
			foreach (iTweenPath path in obj.GetComponents<iTweenPath> ()) {
				if (path.pathName == requestedName) {
					return path.nodes;
				}
			}
		}
		return null;
	}
}
