/*
 * Plays bird sound effects from a pool of AudioSources added to this object, in response to
 * BirdControl events. The events are flaps, death sounds chosen by obstacle tag, and a separate
 * source for the hold-to-fly sound that follows HoldFlapEvent. Pooled sounds are skipped while
 * AudioControl's setting is off.
 */
using UnityEngine;

public class BirdAudioControl : MonoBehaviour {
	
	public BirdControl birdControl;
	
	public AudioClip flapAudioClip;
	public AudioClip[] squawkAudioClips;
	
	public AudioClip deathChoppedAudio;
	public AudioClip deathElectricAudio;
	public AudioClip deathDefaultAudio;

	public AudioSource holdFlapAudioSource;
	
	private AudioSource[] audioSources;
	
	void Awake()
	{
		// The ten empty slots only count the loop; ten sources are added, then the array is
		// refilled from GetComponents, which also includes any source already on the object.
		audioSources = new AudioSource[10];
		foreach(AudioSource go in audioSources)
		{
			gameObject.AddComponent<AudioSource>();
		}
		audioSources = gameObject.GetComponents<AudioSource>();
		
		foreach(AudioSource audioSource in audioSources)
		{
			audioSource.playOnAwake = false;
		}


		
		// Death and hold events are bound in Awake, while the flap event is bound later in Start.
		birdControl.HitHazardEvent += PlayDeathAudio;
		
		birdControl.HoldFlapEvent += PlayHoldFlapAudio;
	}
	
	
	
	void Start()
	{
		ListenForEvents();
	}
	
	void ListenForEvents()
	{
		birdControl.FlapEvent += Flap;
	}
	

	public void PlayHoldFlapAudio(bool play)
	{
		if(play)
		{
			// BirdControl raises HoldFlapEvent(true) every frame while held, so this check stops
			// the clip restarting each frame.
			if(!holdFlapAudioSource.isPlaying) holdFlapAudioSource.Play();
		}
		else
		{
			holdFlapAudioSource.Stop();
		}
	}
	
	void Flap()
	{
		PlayBirdAudio(flapAudioClip);
	}
	
	void Squawk()
	{
		// The integer overload of Random.Range excludes the upper bound, so every index from 0 to
		// Length-1 can be chosen.
		PlayBirdAudio(squawkAudioClips[Random.Range(0, squawkAudioClips.Length)]);
	}

	void PlayDeathAudio(string obstacleDescription)
	{
		// Stops the hold sound first so it does not continue over the death sound.
		PlayHoldFlapAudio(false);
		
		switch(obstacleDescription)
		{
			case "SharpObstacle":
				PlayBirdAudio(deathChoppedAudio);
				break;
			
			case "ElectricObstacle":
				PlayBirdAudio(deathElectricAudio);
				break;
			
			case "FireObstacle":
				PlayBirdAudio(deathDefaultAudio);
				break;
			
			case "BasicObstacle":
				PlayBirdAudio(deathDefaultAudio);
				break;
				
			case "OutOfBounds":
				PlayBirdAudio(deathDefaultAudio);
				break;
		}
	}
	

	
	
	
	
	
	void PlayBirdAudio(AudioClip clip)
	{
		if(AudioControl.currentAudioSetting != AudioControl.AudioSetting.off)
		{
			// Uses the first idle source; if all sources are busy, the clip is simply not played.
			foreach(AudioSource audioSource in audioSources)
			{
				//Don't overlap audio sources lazily. A cutoff will happen if two plays play at once.
				if(audioSource.isPlaying == false)
				{
					audioSource.clip = clip;
					audioSource.Play();
					return;
				}	
			}
		}
	}

}
