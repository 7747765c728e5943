/*
 * Shows the round's running point count and makes the label swell on each point, then shrink back
 * frame by frame to the size it had at startup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CurrentRoundScoreView : MonoBehaviour {

    public Text PointsText;
    private int _points;
    /// <summary>
    /// Extra font size still to shrink away. AddPoints sets it to 40, and Update lowers it by 80
    /// per second, so the label is back to normal after about half a second.
    /// </summary>
    private double _enlarge;
    private int _originalFontSize;

	// Use this for initialization
	void Start () {
        _originalFontSize = PointsText.fontSize;
	}
	
	// Update is called once per frame
	void Update () {
        if(_enlarge > 0)
        {
            _enlarge -= Time.deltaTime * 80;
            // The size is rebuilt from the stored original each frame rather than decremented, so
            // it cannot drift.
            PointsText.fontSize = _originalFontSize + (int)_enlarge;
        }
	}

    public void AddPoints()
    {
        _points++;
        PointsText.text = _points.ToString();
        _enlarge = 40;
        PointsText.fontSize += 40;
    }

    private IEnumerator ScoreAnimation()
    {
        WaitForSeconds wait001sec = new WaitForSeconds(0.01f);
        PointsText.fontSize += 30;
        for(int i = 0; i < 30; i++)
        {
            PointsText.fontSize--;
            yield return wait001sec;
        }
    }
}
