/*
 * Plays short UI sounds on "playSound" messages. Start builds two child objects, each with a
 * non-looping AudioSource holding the click or advSet clip. A "click" or "advSet" message then
 * plays the matching source. The saved "set_sound" value decides whether both sources are muted.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{

	private GameObject clickAudio;
	public AudioClip clickClip;
	
	private GameObject setAdvAudio;
	public AudioClip setAdvClip;
	
	private GameObject winAudio;
	public AudioClip winClip;
	
	int sound = 1;
	
	
	void OnEnable()
	{
		Messenger<string>.AddListener("playSound", PlaySound);
	}
	void OnDisable()
	{
		Messenger<string>.RemoveListener("playSound", PlaySound);
	}
	
	private void PlaySound(string nameSound)
	{
		switch(nameSound)
		{
			case "click":
			// This relies on Start having run, because the audio sources exist only after
			// SoundInst.
			clickAudio.audio.Play();
			break;
			
			case "advSet":
			setAdvAudio.audio.Play();
			break;
			
			case "win":
			break;
		}

	}

	
	void Start ()
	{
		SoundInst();
	}

	private void SoundInst()
	{
		clickAudio = new GameObject("clickAudio");
		clickAudio.transform.position = transform.position;
		clickAudio.transform.rotation = transform.rotation;
		clickAudio.transform.parent = this.transform;
		clickAudio.AddComponent<AudioSource>();
		clickAudio.audio.minDistance = 1;
		clickAudio.audio.maxDistance = 1;
		clickAudio.audio.volume = 1;
		clickAudio.audio.clip = clickClip;
		clickAudio.audio.loop = false;
		
		setAdvAudio = new GameObject("setAdvAudio");
		setAdvAudio.transform.position = transform.position;
		setAdvAudio.transform.rotation = transform.rotation;
		setAdvAudio.transform.parent = this.transform;
		setAdvAudio.AddComponent<AudioSource>();
		setAdvAudio.audio.minDistance = 1;
		setAdvAudio.audio.maxDistance = 1;
		setAdvAudio.audio.volume = 1;
		setAdvAudio.audio.clip = setAdvClip;
		setAdvAudio.audio.loop = false;
		
		// On first run the default 1 is saved, so sounds start unmuted.
		if(PlayerPrefs.HasKey("set_sound"))
		{
			sound = PlayerPrefs.GetInt("set_sound");
		}
		else
		{
			PlayerPrefs.SetInt("set_sound", sound);
		}
		
		// Any value other than 0 leaves both sources audible.
		if(sound == 0)
		{
			clickAudio.audio.mute = true;
			setAdvAudio.audio.mute = true;
		}
	}
	
	void Update () 
	{
		
		
	}
}
