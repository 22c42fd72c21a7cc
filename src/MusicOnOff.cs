/*
 * Each frame, disables the source while PlayerPrefs Music is 1 and enables it otherwise, so
 * changes apply on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class MusicOnOff : MonoBehaviour
{
	public AudioSource source;

	private void Start()
	{
	}

	private void Update()
	{
		if (PlayerPrefs.GetInt("Music") == 1)
		{
			this.source.GetComponent<AudioSource>().enabled = false;
		}
		else
		{
			this.source.GetComponent<AudioSource>().enabled = true;
		}
	}
}
