/*
 * Plays the ready and go clips as one-shots on this object's AudioSource, which Start fetches.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CameraShooting
{
	public class ReadyGoAnimatorSE : MonoBehaviour
	{
		public AudioClip ready, go;
		AudioSource audioSource;

		void Start ()
		{
			audioSource = GetComponent<AudioSource> ();
		}

		public void PlayReady ()
		{
			audioSource.PlayOneShot (ready);	
		}

		public void PlayGo ()
		{
			audioSource.PlayOneShot (go);
		}
	}
}
