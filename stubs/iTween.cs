// Stand-in for iTween, an asset-store tweening script: only Hash, MoveTo and LoopType.none, which the game
// calls. MoveTo slides the target's "x" or "y" linearly to the value over "time" seconds of scaled time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none }

	bool alongX;
	float from, to, time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.alongX = args.ContainsKey("x");
		tween.to = (float)args[tween.alongX ? "x" : "y"];
		tween.from = tween.alongX ? target.transform.position.x : target.transform.position.y;
		tween.time = (float)args["time"];
	}

	void Update()
	{
		elapsed = System.Math.Min(elapsed + Time.deltaTime, time);
		float value = from + (to - from) * elapsed / time;
		if (alongX)
			transform.position.x = value;
		else
			transform.position.y = value;
	}
}
