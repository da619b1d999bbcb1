using UnityEngine;

public class RestartButton : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void RestartScene(string sceneName)  //Restart active scene
	{
		// Reloading a scene by name resets all of its state.
		Application.LoadLevel(sceneName);
	}
}
