/*
 * Runs the in-level rules for a vehicle run. Each frame it shows the coin, diamond and speed
 * counts, then casts rays from this object's transform. The forward ray collects coins and
 * diamonds, arms the minimum-speed check and triggers the finish. A Floor-tagged hit above, behind
 * or to either side calls the failure dialog on showUI, as does a speed under MinspeedLimitValue
 * once checking is armed. Coin and diamond totals are copied into PlayerPrefs, which Start resets
 * to 0.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class GamePlay : MonoBehaviour
{
	private RaycastHit hit;

	public Vector3 fwd;

	public Vector3 upp;

	public Vector3 right;

	public Vector3 left;

	private Vector3 back;

	private int coinScore;

	public Text coinScoreText;

	private int diamondScore;

	public Text diamondScoreText;

	public Text speedText;

	public UIScript showUI;

	public AudioSource ringCatch;

	public GameObject gameEndCamera;

	public GameObject Truck;

	private int truckSpeed;

	public int MinspeedLimitValue;

	public GameObject speedLimitStartText;

	public bool checkSpeed;

	private Vector3 targetPosition;

	public GameObject[] truckSelection;

	private void Start()
	{
		this.Truck = GameObject.Find("Monster_complete physics");
		// Vehicle is stored 1-based, so a saved 1 activates truckSelection[0].
		this.truckSelection[PlayerPrefs.GetInt("Vehicle") - 1].SetActive(true);
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetInt("diamondscore", 0);
		// This is the top-left screen corner (x stays 0) at depth 4, which CoinAnimation converts
		// to world space as the point coins fly to.
		this.targetPosition.y = Screen.height;
		this.targetPosition.z = 4f;
	}

	private void Update()
	{
		this.coinScoreText.text = this.coinScore.ToString();
		this.diamondScoreText.text = this.diamondScore.ToString();
		// Speed is the rigidbody's velocity magnitude truncated, so 12.9 is shown and compared as
		// 12.
		this.truckSpeed = (int)this.Truck.GetComponent<Rigidbody>().velocity.magnitude;
		this.speedText.text = this.truckSpeed.ToString();
		// Once armed, this is tested on every frame, so Dia_Failed can be called on consecutive
		// frames.
		if (this.checkSpeed && this.truckSpeed < this.MinspeedLimitValue)
		{
			this.showUI.Dia_Failed();
		}
		this.fwd = base.transform.TransformDirection(Vector3.forward);
		this.upp = base.transform.TransformDirection(Vector3.up);
		this.right = base.transform.TransformDirection(Vector3.right);
		this.left = base.transform.TransformDirection(Vector3.left);
		this.back = base.transform.TransformDirection(Vector3.back);
		Physics.Raycast(base.transform.position, this.fwd, 10f);
		UnityEngine.Debug.DrawRay(base.transform.position, this.fwd * 10f, Color.green);
		Physics.Raycast(base.transform.position, this.upp, 5f);
		UnityEngine.Debug.DrawRay(base.transform.position, this.upp * 5f, Color.green);
		Physics.Raycast(base.transform.position, this.right, 5f);
		UnityEngine.Debug.DrawRay(base.transform.position, this.right * 5f, Color.green);
		Physics.Raycast(base.transform.position, this.left, 5f);
		UnityEngine.Debug.DrawRay(base.transform.position, this.left * 5f, Color.green);
		Physics.Raycast(base.transform.position, this.back, 5f);
		UnityEngine.Debug.DrawRay(base.transform.position, this.back * 5f, Color.green);
		if (Physics.Raycast(base.transform.position, this.fwd, out this.hit, 10f))
		{
			if (this.hit.transform.gameObject.tag == "Coin")
			{
				this.coinScore++;
				this.ringCatch.Play();
				PlayerPrefs.SetInt("score", this.coinScore);
				// Disabling the collider stops the forward ray from hitting the same coin on later
				// frames while it animates, which would count it again.
				this.hit.transform.gameObject.GetComponent<CapsuleCollider>().enabled = false;
				base.StartCoroutine(this.CoinAnimation(1f, this.hit.transform));
			}
			if (this.hit.transform.gameObject.tag == "finish")
			{
				this.gameEndCamera.SetActive(true);
				base.StartCoroutine(this.waitForLevelComp());
			}
			if (this.hit.transform.gameObject.tag == "checkSpeed")
			{
				this.checkSpeed = true;
				this.speedLimitStartText.SetActive(true);
				base.StartCoroutine(this.disableSpeedChecktext());
			}
			if (this.hit.transform.gameObject.tag == "diamond")
			{
				this.diamondScore++;
				PlayerPrefs.SetInt("diamondscore", this.diamondScore);
				// Diamonds are removed at once instead of being animated.
				UnityEngine.Object.Destroy(this.hit.transform.gameObject);
			}
		}
		// Each side ray reaches 5 units, half the forward reach.
		if (Physics.Raycast(base.transform.position, this.upp, out this.hit, 5f) && this.hit.transform.gameObject.tag == "Floor")
		{
			this.showUI.Dia_Failed();
		}
		if (Physics.Raycast(base.transform.position, this.right, out this.hit, 5f) && this.hit.transform.gameObject.tag == "Floor")
		{
			this.showUI.Dia_Failed();
		}
		if (Physics.Raycast(base.transform.position, this.left, out this.hit, 5f) && this.hit.transform.gameObject.tag == "Floor")
		{
			this.showUI.Dia_Failed();
		}
		if (Physics.Raycast(base.transform.position, this.back, out this.hit, 5f) && this.hit.transform.gameObject.tag == "Floor")
		{
			this.showUI.Dia_Failed();
		}
	}

	private IEnumerator waitForLevelComp()
	{
		yield return new WaitForSeconds(3f);
		this.showUI.Dia_Success();
	}

	private IEnumerator disableSpeedChecktext()
	{
		yield return new WaitForSeconds(1f);
		this.speedLimitStartText.SetActive(false);
	}

	private IEnumerator CoinAnimation(float rate, Transform coin)
	{
		float fracJourney = 0f;
		while (fracJourney < 1f)
		{
			// With rate 1 the loop runs for about one second. Because each Lerp starts from the
			// coin's current position, the coin eases in toward the target.
			fracJourney += Time.deltaTime * rate;
			// The coin may be destroyed elsewhere while the coroutine waits between frames.
			if (coin != null)
			{
				coin.transform.position = Vector3.Lerp(coin.transform.position, Camera.main.ScreenToWorldPoint(this.targetPosition), fracJourney);
				coin.transform.localScale = Vector3.Lerp(coin.transform.localScale, new Vector3(0.1f, 0.1f, 0.1f), fracJourney);
			}
			yield return 0;
		}
		if (coin != null)
		{
			UnityEngine.Object.Destroy(coin.gameObject);
		}
	}
}
