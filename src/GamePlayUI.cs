/*
 * Handles the in-game UI buttons: the objective, pause, result and rate-us panels, scene switches
 * and Time.timeScale. Other scripts reach it through the static _instance set in Awake. It writes
 * isStopTime and the minimap target on GamePlaymanager._instance, so that manager must exist
 * before these handlers run. Every handler that loads a scene sets timeScale back to 1, so a
 * paused game does not carry over into the next scene. Each button handler first plays a click
 * through SoundManager.instance when one is present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUI : MonoBehaviour
{
	/// <summary>
	/// Points at the last instance to run Awake; nothing here clears it when the object is
	/// destroyed.
	/// </summary>
	public static GamePlayUI _instance;

	public GameObject pauseBtn;
	public GameObject timer;
	public GameObject timerPanal;
	public GameObject spirel;
	public GameObject successPanel;
	public GameObject failPanel;
	public GameObject pausePanel;
	public GameObject objectivPanel;
	public GameObject  rateUsPanel;
	public GameObject limitPanel;

	// Use this for initialization
	void Awake()
	{
		_instance = this;
	}

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void showObjective()
	{
		objectivPanel.SetActive(true);
		timerPanal.SetActive(false);
		// isStopTime goes false here, as in pause, and true again in skipObjective and resume.
		GamePlaymanager._instance.isStopTime = false;
		GamePlaymanager._instance.minimapTarget.SetActive(false);

	}
	public void pause()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		// A tiny but nonzero scale nearly freezes gameplay; resume sets it back to 1.
		Time.timeScale = 0.000001f;
		GamePlaymanager._instance.isStopTime = false;
		GamePlaymanager._instance.minimapTarget.SetActive(false);
		pausePanel.SetActive(true);

	}

	public void resume()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		Time.timeScale = 1; 
		GamePlaymanager._instance.minimapTarget.SetActive(true);
		GamePlaymanager._instance.isStopTime = true;
		pausePanel.SetActive(false);
	}

	public void pauseRestart()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		Time.timeScale = 1;
		// The ad call comes before the scene load, with time already restored.
		AdsNetwork.ShowNonIncentiveAd("admob");
		SceneManager.LoadScene(1);
	}

	public void pauseMainMenu()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		AdsNetwork.ShowNonIncentiveAd("unity");
		Time.timeScale = 1;
		SceneManager.LoadScene(0);
	}


	public void levelEndMainMenu()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		Time.timeScale = 1;
		SceneManager.LoadScene(0);
	}

	

	public void levelCompRestart()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		Time.timeScale = 1;
		// Stores levelno minus one before reloading scene 1, e.g. 5 becomes 4 and a stored 0
		// becomes -1.
		int backLevel = PlayerPrefs.GetInt("levelno");
		backLevel--;
		PlayerPrefs.SetInt("levelno", backLevel);
		SceneManager.LoadScene(1);
	}

	public void levelFailRestart()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		Time.timeScale = 1;
		SceneManager.LoadScene(1);
	}

	public void next()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		Time.timeScale = 1;
		// Writes levelselection as 1 before returning to scene 0.
		PlayerPrefs.SetInt("levelselection", 1);
		SceneManager.LoadScene(0);
	}

	public void skipObjective()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		objectivPanel.SetActive(false);
		GamePlaymanager._instance.isStopTime = true;
		GamePlaymanager._instance.minimapTarget.SetActive(true);
		timerPanal.SetActive(true);
		timer.SetActive(true);
		// Time runs at normal speed after this, even if it was slowed before.
		Time.timeScale = 1;
		spirel.SetActive(true);
		limitPanel.SetActive(true);
	}

	public void rateUS()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
	 // Opens the shared UserPreferences.rateUsLink, then hides the prompt.
	 Application.OpenURL(UserPreferences.rateUsLink);
		rateUsPanel.SetActive(false);
	}

	public void no()
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		rateUsPanel.SetActive(false);
	}

	public void gamesPromotion(string storeLink)
	{
		if (SoundManager.instance != null)
			SoundManager.instance.playGenralButtonSound();
		Application.OpenURL(storeLink);
	}

	private void OnApplicationQuit()
	{
		// Writes 0 to AAMDA each time the application quits.
		PlayerPrefs.SetInt("AAMDA", 0);
	}
}
