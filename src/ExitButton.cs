using UnityEngine;

public class ExitButton : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ExitApp() //function to exit app
	{
		// Quitting has no effect in the editor; it only closes a built player.
		Application.Quit();
	}
}
