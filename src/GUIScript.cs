using UnityEngine;

[System.Serializable]
public class GUIScript : MonoBehaviour {

	public GameObject startMenu;
	public GameObject pauseMenu;
	public GameObject howToPlay;
	public GameObject endMenu;
	public GameObject controls;
	float startTime;
	ThirdPersonCamera classicScript;
	AlternateCameraScript fixedScript;
	bool gameRunning;
	public UILabel highScoreLabel;
	
	public GUIScript () {
		// Escape is ignored for the first 0.1 seconds after a level load; see IsBeginning.
		startTime = 0.1f;
	}

	public virtual void Start () {
		//Set the HIGH SCORE
		highScoreLabel.text = GetHighScore();
		//Setup the camera
		classicScript = (ThirdPersonCamera) GameObject.Find("Character").GetComponent("ThirdPersonCamera");
		fixedScript = (AlternateCameraScript) GameObject.Find("Main Camera").GetComponent("AlternateCameraScript");
		
		//Setup time scale
		Time.timeScale = 1; //game is running
		// The level opens paused. Continue or a mode button unpauses it.
		PauseGame();
		
	}
	
	public virtual void Update () {
	}
	
	//Show the start menu
	public virtual void showStartMenu () {
		startMenu.active = true;
		controls.active = false;
	}
	
	//Hide the start menu
	public virtual void hideStartMenu () {
		startMenu.active = false;
		controls.active = true;
	}
	
	//Show the pause menu
	public virtual void showPauseMenu () {
		pauseMenu.active = true;
		controls.active = false;
	}
	
	//Hide the pause menu
	public virtual void hidePauseMenu () {
		pauseMenu.active = false;
		controls.active = true;
	}
	
	//Show the end menu
	public virtual void showEndMenu () {
		endMenu.active = true;
		controls.active = false;
	}
	
	//Click the Continue Game button
	public virtual void continueButtonPressed () {
		UnPauseGame();
	}
	
	//Click the Classic Mode button
	public virtual void classicButtonPressed () {
		// Exactly one of the two camera scripts is left enabled.
		classicScript.enabled = true;
		fixedScript.enabled = false;
		hideStartMenu();
		UnPauseGame();
	}
	
	//Click the Fixed Mode button
	public virtual void fixedButtonPressed () {
		classicScript.enabled = false;
		fixedScript.enabled = true;
		hideStartMenu();
		UnPauseGame();
	}
	
	//Click the How To Play button
	public virtual void howToButtonPressed () {
		howToPlay.active = true;
	}
	
	//Click the Back button
	public virtual void backButtonPressed () {
		howToPlay.active = false;
	}
	
	
	public virtual void LateUpdate () {
        if (Input.GetKeyDown ("escape"))
			EscapePressed();
	}
	
	//Call this when the game has ended (when the character dies/health is 0)
	public virtual void GameHasEnded () {
		showEndMenu();
	}

	
	public virtual void PauseGame () {
		// A zero time scale freezes deltaTime-based motion and WaitForSeconds, but Update still
		// runs.
		Time.timeScale = 0; //stop time
		AudioListener.pause = true;
		gameRunning = false;
		showPauseMenu();
	}
	

	public virtual void UnPauseGame () {
		Time.timeScale = 1; //start time
		AudioListener.pause = false;
		gameRunning = true;
		hidePauseMenu();
	}
	
	public virtual void RestartGame () {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void EscapePressed () {
		// Escape does nothing at level start or once the end menu is shown, so a finished game
		// cannot be unpaused.
		if (IsBeginning() || endMenu.active)
			return;
		if (gameRunning==false)
		{
			Debug.Log("GAME PAUSED SO UNPAUSE");
			UnPauseGame();
		}
		else
		{
			Debug.Log("GAME RUNNING SO PAUSE");
			PauseGame();
		}
	}
	
	public virtual string GetHighScore () {
		int highScore = PlayerPrefs.GetInt("highscore");
		// GetInt returns 0 for a missing key, so having no saved score shows 0.
		if (highScore == 0)
			return "0";
		else
			return highScore.ToString();
		
	}
	

	public virtual bool IsBeginning () {
		return Time.timeSinceLevelLoad < startTime;
	}
	
	public virtual void OnApplicationPause (bool pause) {
		// Runs on both pause and resume, so audio stays muted while the game is paused.
		if (gameRunning==false)
		{
			AudioListener.pause = true;
		}
	}
}
