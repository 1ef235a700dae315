/*
 * Plays one-shot sound effects for game events. Each public method passes its own clip to
 * PlayOneShot on the AudioSource fetched in Awake, so overlapping calls mix instead of cutting
 * each other off. Other scripts find this object by the "AudioManager" tag.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioClip gameOver;
	public AudioClip stageClear;
	public AudioClip enemyDown;
	public AudioClip ready;
	public AudioClip go;
	public AudioClip timeUp;
	public AudioClip enemySpawn;
	public AudioClip mission;


	AudioSource audioSource;

	// オブジェクト生成時にコールされる関数
	void Awake ()
	{
		audioSource = GetComponent<AudioSource>();
	}

	void Play (AudioClip clip)
	{
		audioSource.PlayOneShot (clip);
	}

	public void GameOver ()
	{
		Play (gameOver);
	}

	public void StageClear ()
	{
		Play (stageClear);
	}

	public void EnemyDown ()
	{
		Play (enemyDown);
	}

	public void EnemySpawn ()
	{
		Play (enemySpawn);
	}

	public void Ready ()
	{
		Play (ready);
	}

	public void Go ()
	{
		Play (go);
	}

	public void TimeUp ()
	{
		Play (timeUp);
	}

	public void Mission ()
	{
		Play (mission);
	}
}
