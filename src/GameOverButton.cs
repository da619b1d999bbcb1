using UnityEngine;

public class GameOverButton : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ChangeScene(string sceneName)//system for the next scene to play
	{
		// Loads the scene by the name set on the button.
		Application.LoadLevel(sceneName);
	}
}
