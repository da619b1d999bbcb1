using UnityEngine;

public class SoundsThroughScenes : MonoBehaviour 
{

	void Awake()
	{
		// The object survives scene loads and is never destroyed, so reloading adds duplicates.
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
