using UnityEngine;

public class MusicThroughScenes : MonoBehaviour 
{
	public AudioSource musicClip;//clip for background music

	void Awake()
	{
		musicClip = GetComponent<AudioSource> ();
		musicClip.Play();//play background music

		// The object is kept alive across scene loads, so the music keeps playing; each time this
		// scene is loaded again it creates another copy.
		DontDestroyOnLoad (this.gameObject);
	}	

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
