/*
 * Runs a level-select screen. On start it shows an interstitial ad, caps the saved unlocked count
 * at totalLevels and makes that many level buttons clickable. The arrow handlers step
 * selectedlevels so that one level button shows at a time, and Update hides the arrow at either
 * end. OpenLevel and ButtonBack show the loading object before changing scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class Exc_LevelSelection : MonoBehaviour
{
	public int totalLevels;

	private int unlockedLevels;

	public GameObject loading;

	public Sprite newImage;

	public Button[] levels;

	public GameObject canvasObj;

	public int selectedlevels;

	public GameObject rightbtn;

	public GameObject leftbtn;

	private void Start()
	{
		AdsTest.Instance._ShowAdmobIntertitial();
		Time.timeScale = 1f;
		// A missing key reads as 0, so only the first button is unlocked; a saved 2 enables
		// buttons 0, 1 and 2.
		if (PlayerPrefs.GetInt("unlockedLevels") <= this.totalLevels)
		{
			this.unlockedLevels = PlayerPrefs.GetInt("unlockedLevels");
		}
		else
		{
			this.unlockedLevels = this.totalLevels;
		}
		UnityEngine.Debug.Log(this.unlockedLevels);
		for (int i = 0; i < this.levels.Length; i++)
		{
			if (i <= this.unlockedLevels)
			{
				this.levels[i].GetComponent<Button>().interactable = true;
			}
		}
	}

	private void Update()
	{
		// The bounds are fixed at 0 and 9 rather than taken from levels.Length.
		if (this.selectedlevels >= 9)
		{
			this.rightbtn.SetActive(false);
		}
		if (this.selectedlevels <= 0)
		{
			this.leftbtn.SetActive(false);
		}
		if (this.selectedlevels > 0 && this.selectedlevels < 9)
		{
			this.leftbtn.SetActive(true);
			this.rightbtn.SetActive(true);
		}
	}

	public void OpenLevel(int a)
	{
		this.loading.SetActive(true);
		Application.LoadLevel(a);
	}

	public void ButtonBack()
	{
		this.loading.SetActive(true);
		Application.LoadLevel("Vehicle Selection");
	}

	public void nextLevel()
	{
		this.selectedlevels++;
		this.setGameObjectFalse(this.levels);
		this.setGameObjectAtive(this.levels, this.selectedlevels);
	}

	public void previousLevel()
	{
		this.selectedlevels--;
		this.setGameObjectFalse(this.levels);
		this.setGameObjectAtive(this.levels, this.selectedlevels);
	}

	public void setGameObjectAtive(Button[] list, int n)
	{
		this.levels[n].gameObject.SetActive(true);
	}

	public void setGameObjectFalse(Button[] mlist)
	{
		for (int i = 0; i < mlist.Length; i++)
		{
			mlist[i].gameObject.SetActive(false);
		}
	}
}
