/*
 * Runs a level's state and dialogs. Start freezes time, shows the objective panel and enables the
 * vehicle whose index matches the saved "SelectedTruck". BtnOk starts play. The success, failure
 * and pause dialogs each act only while the game is started, unpaused and not over. When they act,
 * they stop time, mute audio, show their dialog and hide the hideAll objects. The navigation
 * buttons load scenes and restore audio, and most of them restore time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIScript : MonoBehaviour {
		public int score;
		public int targetCoins;
		int gameTime;
		public Text mainTimeText;
		public Text TotalScorSucces;
		public Text TotalScorFailed;
		public Text scoreSuccess;
		public Text diamondScoreSuccess;
		public GameObject objective;
		public GameObject dia_pause;
		public GameObject dia_success;
		public GameObject dia_failed;
		public GameObject loading;
		public GameObject btn_pause;
		public GameObject[] hideAll;
		/// <summary>
		/// These static flags are reset in Start because static fields keep their values across
		/// scene loads.
		/// </summary>
		public static bool isGameStart;
		public static bool isGameOver;
		public static bool isGamePuased;
		public static bool isBulletHit;
		public bool checktotalscore;
		
		public GameObject[] activeVehicle;
		public bool chkactive=false;
		
		void Start () {
				chkactive=false;
				isBulletHit=false;
				Time.timeScale = 0;
				isGamePuased=false;
				isGameOver=false;
				isGameStart=false;
				objective.SetActive(true);
				checktotalscore=false;
				// Only the element whose index equals the saved index is switched on. If the saved
				// index is out of range, none is.
				for(int i=0;i<activeVehicle.Length;i++)
				{
					if (i==PlayerPrefs.GetInt("SelectedTruck"))
					{
						activeVehicle[i].SetActive(true);	
					}
				}
	}
	
	void Update () {
		// Score texts are refreshed every frame from PlayerPrefs, not from the score field.
		scoreSuccess.text=PlayerPrefs.GetInt("score").ToString();
		diamondScoreSuccess.text=PlayerPrefs.GetInt("diamondscore").ToString();
		TotalScorSucces.text=PlayerPrefs.GetInt("totalScore").ToString();
		TotalScorFailed.text=PlayerPrefs.GetInt("totalScore").ToString();
	}
	
	
		
		public void Dia_Success(){
		// Levels are counted from scene index minus 3, so loading scene 7 records 4. The stored
		// value is only ever raised.
		if (PlayerPrefs.GetInt("unlockedLevels")<Application.loadedLevel-3)
		{
			PlayerPrefs.SetInt("unlockedLevels",Application.loadedLevel-3);
		}
            if (!isGamePuased && !isGameOver && isGameStart)
            {
                Time.timeScale = 0;
                dia_success.SetActive(true);
                AdsTest.Instance._ShowAdmobIntertitial();
                isGameOver = true;
                DeactiveActiveAll(false);
                // The total grows by score times diamondscore. For example, a score of 30 and a
                // diamond score of 2 add 60, and a diamond score of 0 adds nothing.
                PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") + PlayerPrefs.GetInt("score") * PlayerPrefs.GetInt("diamondscore"));
                AudioListener.volume = 0;  
            }
        }

        
        public void Dia_Failed(){
            if (!isGamePuased && !isGameOver && isGameStart)
            {
                Time.timeScale = 0;
                AudioListener.volume = 0;
                isGameOver = true;
                AdsTest.Instance._ShowAdmobIntertitial();
                dia_failed.SetActive(true);
                DeactiveActiveAll(false);
            }
		}
        
        public void Dia_Paused(){
            if (!isGamePuased && !isGameOver && isGameStart)
            {
                StartCoroutine(ShowUnityAdWhenReady());
                AudioListener.volume = 0;
                isGamePuased = true;
                Time.timeScale = 0;
                dia_pause.SetActive(true);
                DeactiveActiveAll(false);
            }
		}
		
		/// <summary>
		/// Readiness is checked at once, then every half second of scaled game time, and the ad is
		/// shown when ready.
		/// </summary>
		private IEnumerator ShowUnityAdWhenReady()
     {
     while (!UnityEngine.Advertisements.Advertisement.IsReady())
     yield return new WaitForSeconds(0.5f);
        UnityEngine.Advertisements.Advertisement.Show();
	}
		
        
		public void Btn_MainMenu(){
                loading.SetActive(true);
                Application.LoadLevel(1);
		}
        
		public void Btn_Paused(){
			Dia_Paused();
		}
        
		public void Btn_Restart(){
		    // Time scale and audio volume persist across scene loads, so they are restored before
		    // reloading.
		    Time.timeScale = 1;
                loading.SetActive(true);
                AudioListener.volume = 1;
		    Application.LoadLevel(Application.loadedLevel);
		}
        
        public void Btn_Resume(){
		    isGamePuased=false;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            dia_pause.SetActive(false);
            DeactiveActiveAll(true);
        }
        
		public void Btn_Next(){
                loading.SetActive(true);
                AudioListener.volume = 1;
                Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel + 1);
		}
        /// <summary>
        /// Passing true shows and false hides every object in hideAll, such as controls that should
        /// vanish behind dialogs.
        /// </summary>
        private void DeactiveActiveAll(bool a) {
            for (int i = 0; i < hideAll.Length; i++) {
                hideAll[i].SetActive(a);
            }
        }
	
	
	/// <summary>
	/// Each call adds a fixed 10 to the field, which Update does not display.
	/// </summary>
	public void SetScore()
    {
        score = score + 10;
    }

    /// <summary>
    /// This is the only place isGameStart becomes true, which unlocks the three dialog methods.
    /// </summary>
    public void BtnOk() {
        objective.SetActive(false);
        isGameStart=true;
        DeactiveActiveAll(true);
        Time.timeScale = 1;
    }
    public void BtnLevels()
    {
        loading.SetActive(true);
        AudioListener.volume = 1;
        Application.LoadLevel(3);
    }

    public void btn_NextLevel()
    {
        AudioListener.volume = 1;
        Application.LoadLevel(Application.loadedLevel + 1);
    }

}
