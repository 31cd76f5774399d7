/*
 * Shows each map's saved current score on the scoreboard's TextMesh labels once, at startup. There
 * are five maps: mine, valley, cross (stored under a "china" key), harbour and shark. The second
 * set of labels is not written here.
 */
using UnityEngine;

[System.Serializable]
public class ScoreBoardScript : MonoBehaviour
{
	public TextMesh mineScore;
	public TextMesh valScore;
	public TextMesh crossScore;
	public TextMesh harbScore;
	public TextMesh sharkScore;
	
	public TextMesh mineSkScore;
	public TextMesh valSkScore;
	public TextMesh crossSkScore;
	public TextMesh harbSkScore;
	public TextMesh sharkSkScore;
	
	
	// Use this for initialization
	public void Start ()
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so a map with no score
		// shows "0".
		string minescore = PlayerPrefs.GetInt("minecurrentscore").ToString();
		if(!string.IsNullOrEmpty(minescore))
			mineScore.text = minescore;
		string valleyscore = PlayerPrefs.GetInt("valleycurrentscore").ToString();
		if(!string.IsNullOrEmpty(valleyscore))
			valScore.text = valleyscore;  
		string crossscore = PlayerPrefs.GetInt("chinacurrentscore").ToString();
		if(!string.IsNullOrEmpty(crossscore))
			crossScore.text = crossscore;
		string harbourscore = PlayerPrefs.GetInt("harbourcurrentscore").ToString();
		if(!string.IsNullOrEmpty(harbourscore))
			harbScore.text = harbourscore;
		string sharkscore = PlayerPrefs.GetInt("sharkcurrentscore").ToString();
		if(!string.IsNullOrEmpty(sharkscore))
			sharkScore.text = sharkscore;
	
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
