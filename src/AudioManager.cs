/*
 * Keeps one persistent AudioManager with a looping AudioSource. Instance finds or creates it on
 * first use. Awake lets the first instance claim the slot and destroys the GameObject of any later
 * one.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class AudioManager : MonoBehaviour
{
	private static AudioManager instance;

	private AudioManager()
	{		
	}

	public AudioSource AudioSource { get; private set; }

	public static AudioManager Instance
	{
		get
		{
			if (instance == null) 
			{
				instance = FindObjectOfType<AudioManager>();
				if (instance == null)
				{
					instance = new GameObject("AudioManager").AddComponent<AudioManager>();
				}

				instance.AudioSource = instance.GetComponent<AudioSource>();
				instance.AudioSource.loop = true;

				DontDestroyOnLoad(instance.gameObject);
			} 

			return instance;
		}
	}

	private void Awake()
	{
		if (instance == null) 
		{
			instance = this;
			AudioSource = instance.GetComponent<AudioSource>();

            DontDestroyOnLoad(this);
		} 
		else if (this != instance)
		{
			// Destroys the whole GameObject, not just this component, so a duplicate copy in a
			// scene leaves nothing behind.
			Destroy(gameObject);
		}
	}

}
