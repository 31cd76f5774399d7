/*
 * Holds a screen number that survives scene loads, for callers to set and read.
 */
using UnityEngine;

public class MenuStore : MonoBehaviour {

	int screen;

	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	public void SetScreen(int screenNumber)
	{
		screen = screenNumber;
	}
	
	public int GetScreen()
	{
		return screen;
	}
}
