using UnityEngine;

public class PlayButton : MonoBehaviour 
{
	public AudioSource playClip;//Sound when clicked


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ChangeScene(string sceneName) //function to load a level
	{
		playClip.Play();//play the click sound before loading
		Application.LoadLevel(sceneName);
	}
}
