/*
 * Controls the main menu. Awake initialises ads, and Start shows a Unity ad on alternate visits,
 * resets time scale and volume, and slides the menu buttons and titles into place. The button
 * handlers start the game scene, open more apps or run an exit dialog. The dialog hides the
 * hideAll objects while open, and ButtonNo restores them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;


public class MainMenuScript : MonoBehaviour
{
	public GameObject[] hideAll;

	public GameObject exitDia;

	public GameObject[] buttons;

	public GameObject manuText;

	public GameObject manutextVS;

	private bool isExitCalled;

	private void Awake()
	{
		AdsTest.Instance.InitializAds();
	}

	private void Start()
	{
		// The flag flips on each visit: a missing key reads 0, so the first visit shows an ad and
		// sets 1, the next sets 0, and so on.
		if (PlayerPrefs.GetInt("LevelFsss") == 0)
		{
			base.StartCoroutine(this.ShowUnityAdWhenReady());
			PlayerPrefs.SetInt("LevelFsss", 1);
		}
		else
		{
			PlayerPrefs.SetInt("LevelFsss", 0);
		}
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		this.isExitCalled = false;
		// The durations of 1, 3 and 5 seconds stagger the arrival of the three buttons.
		iTween.MoveTo(this.buttons[0], iTween.Hash(new object[]
		{
			"y",
			Utils.getY(200f),
			"loopType",
			iTween.LoopType.none,
			"time",
			1f
		}));
		iTween.MoveTo(this.buttons[1], iTween.Hash(new object[]
		{
			"y",
			Utils.getY(125f),
			"loopType",
			iTween.LoopType.none,
			"time",
			3f
		}));
		iTween.MoveTo(this.buttons[2], iTween.Hash(new object[]
		{
			"y",
			Utils.getY(50f),
			"loopType",
			iTween.LoopType.none,
			"time",
			5f
		}));
		iTween.MoveTo(this.manuText, iTween.Hash(new object[]
		{
			"x",
			Utils.getX(490f),
			"loopType",
			iTween.LoopType.none,
			"time",
			0.5f
		}));
		iTween.MoveTo(this.manutextVS, iTween.Hash(new object[]
		{
			"x",
			Utils.getX(400f),
			"loopType",
			iTween.LoopType.none,
			"time",
			1f
		}));
		if (PlayerPrefs.GetInt("RateUs") == 1)
		{
			PlayerPrefs.SetInt("RateUs", 0);
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	public void ButtonPlay()
	{
		UnityEngine.Debug.Log("playyyyy");
		Application.LoadLevel(2);
	}

	public void playButton()
	{
		UnityEngine.Debug.Log("playyyyy");
		Application.LoadLevel(2);
	}

	public void ButtonMore()
	{
		AdsTest.Instance.MoreApps();
	}

	public void ButtonYes()
	{
		Application.Quit();
	}

	public void ButtonNo()
	{
		this.isExitCalled = false;
		this.exitDia.SetActive(false);
		for (int i = 0; i < this.hideAll.Length; i++)
		{
			this.hideAll[i].SetActive(true);
		}
	}

	public void ButtonExit()
	{
		// The flag stops a repeated exit press from showing the interstitial again while the
		// dialog is open.
		if (!this.isExitCalled)
		{
			AdsTest.Instance._ShowChartboostIntertitial();
			this.isExitCalled = true;
			this.exitDia.SetActive(true);
			for (int i = 0; i < this.hideAll.Length; i++)
			{
				this.hideAll[i].SetActive(false);
			}
		}
	}

	private IEnumerator ShowUnityAdWhenReady()
	{
		// Polls every half second until an ad is ready.
		while (!Advertisement.IsReady())
		{
			yield return new WaitForSeconds(0.5f);
		}
		Advertisement.Show();
	}
}
