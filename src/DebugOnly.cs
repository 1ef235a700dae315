/*
 * Deactivates its GameObject in Awake unless this is a development build.
 */
using UnityEngine;

public class DebugOnly : MonoBehaviour {
	void Awake () {
		if (!Debug.isDebugBuild) {
			gameObject.SetActive(false);
		}
	}
}
