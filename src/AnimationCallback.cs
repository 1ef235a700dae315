/*
 * Forwards animation-finished events from this object to an IAnimationCallback found on a
 * GameObject tagged GameController, and throws at start if no such callback exists.
 */
using UnityEngine;
using System;
using CameraShooting;

public class AnimationCallback : MonoBehaviour {
	IAnimationCallback callback;

	void Start () {
		GameObject[] gameControllerArr = GameObject.FindGameObjectsWithTag("GameController");
		// When several tagged objects carry callbacks, the last one visited wins.
		foreach (var controller in gameControllerArr) {
			IAnimationCallback[] callbacks = controller.GetComponents<IAnimationCallback>();

			if (callbacks.Length > 0) {
				callback = callbacks[0];
			}
		}

		if (callback == null) {
			throw new SystemException("Scene must have a GameObject which tagged GameController one or more.");
		}
	}
	
	public void OnAnimationFinished(String what) {
		if (callback != null) {
			callback.OnAnimationFinished(what);
		}
	}

}
