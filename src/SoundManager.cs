/*
 * Owns two audio sources: AS carries the braking sound that PlayerMove starts and stops, and BJAS
 * plays one-shot end clips. GameOverSound index 0 plays on a win, 1 on a fail, and 2 at the finish
 * line.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	[SerializeField]
	private AudioSource AS;

	[SerializeField]
	private AudioSource BJAS;
	
	[SerializeField]
	private AudioClip[] GameOverSound;

	private void Awake()
	{
		Instance = gameObject.GetComponent<SoundManager> ();
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	// 贏得比賽
	public void win()
	{
		BJAS.clip = GameOverSound[2];
		BJAS.loop = false;
		BJAS.Play();		
	}

	// 車輛音效
	public void Play(bool value)
	{
		if(value)
		{
			// Play(true) is called on every braking frame, so a sound already playing is not
			// restarted.
			if(!AS.isPlaying)
				AS.Play();
		}
		else
		{
			AS.Stop();
		}

	}

	// 背景音樂
	public void GameOverPlay(bool value)
	{
		if(value)
		{
			BJAS.clip = GameOverSound[0];
			BJAS.loop = false;
			BJAS.Play();
		}
		else
		{
			BJAS.clip = GameOverSound[1];
			BJAS.loop = false;
			BJAS.Play();
		}
	}
}
