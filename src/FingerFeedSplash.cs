/*
 * Runs a timed splash: the hand glides vertically for five seconds while two coroutines run
 * alongside, one sliding the finger and feed in after two seconds, the other changing scene at
 * five.
 */
using UnityEngine;
using System.Collections;

public class FingerFeedSplash : MonoBehaviour {

    public GameObject hand;
    public GameObject finger;
    public GameObject feed;


	// Use this for initialization
	void Start () {
        iTween.MoveTo(hand, iTween.Hash("y", Utils.getY(150), "loopType", iTween.LoopType.none, "time", 5.0f));

        StartCoroutine(AnimateFingerAndFeed());
        StartCoroutine(LoadScene());


	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public IEnumerator AnimateFingerAndFeed()
    {
        yield return new WaitForSeconds(2.0f);

        iTween.MoveTo(finger, iTween.Hash("x", Utils.getX(190), "loopType", iTween.LoopType.none, "time", 0.5f));
        iTween.MoveTo(feed, iTween.Hash("x", Utils.getX(400), "loopType", iTween.LoopType.none, "time", 0.5f));

    }
    public IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(5.0f);

        // Build index 1 loads just as the hand's five-second tween ends.
        Application.LoadLevel(1);



    }

}
