/*
 * Runs the level: it hides on-screen controls when showOnscreenControls is off and spawns enemy
 * waves every 3 seconds, with wave size growing over play time. It tracks live and killed counts
 * and shows a minutes:seconds timer. Enemies report back through AddDevil and RemoveDevil, and
 * every countForExtraExplosion kills gives the character explosion ammo. GameEnd saves the kill
 * count as the high score when it beats the stored value, sends GameHasEnded to components on this
 * object and freezes time.
 */
using UnityEngine;

[System.Serializable]
public class LevelController : MonoBehaviour {
	
	
	public bool showOnscreenControls;
	public GameObject[] devilObj;
	public GameObject characterObj;
	public GameObject wellObj;
	public Transform playerSpawn;
	public Transform[] enemySpawnPoints;
	public int minionsKilled;
	public UILabel killCountText;
	public UILabel timerText;
	public int countForExtraExplosion;
	
	//define devil types
	GameObject[] devil;
	float[] devilScale;
	int devilSlot;
	public int maxDevilCount;
	public int devilCount;
	
	GameObject character;
	bool characterAlive;
	
	int devilType;
	string[] devilTypeStr;
	
	float spawnDir;
	bool haveSpawned;
	
	public LevelController () {
		countForExtraExplosion = 100;
		maxDevilCount = 50;
	}
		
	
	public virtual void Start () {
		//check for piracy first of all
		var pirCheck = true;
		// When the check returns true, time is frozen and the hosting browser page is navigated
		// away through JavaScript, so play never starts.
		if (detectPiracy()==pirCheck)
		{
			Time.timeScale = 0;
			Application.ExternalEval("document.location='http://www.game-studio.example/minionplayer';");
		}
		
		if (!showOnscreenControls)
		{
			GameObject.Find("BasicSpellButton").GetComponent<EasyButton>().enabled = false;
			GameObject.Find("JumpButton").GetComponent<EasyButton>().enabled = false;
			GameObject.Find("Joystick").GetComponent<EasyJoystick>().enabled = false;
			GameObject.Find("PauseButton").GetComponent<EasyButton>().enabled = false;
		}
		
		devil = new GameObject[30];
		// Names for the five enemy types, indexed 0 to 4 like the types SpawnRandomDevils picks.
		devilTypeStr = new string[5];
		
		devilTypeStr[0] = "Imp";
		devilTypeStr[1] = "Legion Devil";
		devilTypeStr[2] = "Spinagon";
		devilTypeStr[3] = "Cornugon";
		devilTypeStr[4] = "ImpPoison";
		characterAlive = true;
		// The first wave spawns at once and then every 3 seconds; InvokeRepeating runs on scaled
		// time, so no waves spawn while timeScale is 0.
		InvokeRepeating("SpawnRandomDevils",0,3);
	}
	
	public virtual bool detectPiracy () {
		// Outside the web player this returns false. Inside it, an unexpected source file name
		// returns true at once; otherwise only two exact lowercase page URLs return false.
		if (Application.isWebPlayer) 
		{
			string url = Application.absoluteURL.ToLower();
			string src = Application.srcValue.ToLower();
			if (src!="staybackminions.unity3d" )
				return true;
			if (url == "http://game-studio.example/minionplayer/staybackminions.unity3d")
				return false;
			if (url == "http://www.game-studio.example/minionplayer/staybackminions.unity3d") 
				return false;
			
			return true;
		}
		return false;
	}

	
	public virtual void showEndMenu () {
		Debug.Log("showEndMenu");
		// SendMessage reaches a GameHasEnded method on any component attached to this same game
		// object.
		gameObject.SendMessage("GameHasEnded");
	}
	
	//GAME ENDS WHEN CHARACTERS DIES - Score override
	public virtual void GameEnd () {
		Debug.Log("GAME END");
		// GetInt returns 0 when no high score is saved, so any positive kill count gets stored.
		int highScore = PlayerPrefs.GetInt("highscore");
       
        if (minionsKilled > highScore)
            PlayerPrefs.SetInt("highscore", minionsKilled);
		
		showEndMenu();
		// Freezing time also stops the wave InvokeRepeating and the timer, since
		// timeSinceLevelLoad no longer advances.
		Time.timeScale=0;
	}
	

	public virtual void SpawnRandomDevils () {
		int numToSpawn;
		int spawnPoint;
		int devilType;
		bool[] spawned;

		
		// Wave size by seconds since load: 1 before 30. Random.Range excludes its upper bound, so
		// a wave has 1 to 2 enemies before 60, 1 to 3 before 90, 1 to 4 before 150, 1 to 5 before
		// 240, and 1 to 6 after that.
		numToSpawn = 1;
		
		//how many devils should we spawn?				
		if (Time.timeSinceLevelLoad<30)
		;
		else
		if (Time.timeSinceLevelLoad<60)
			numToSpawn = Random.Range(1,3);
		else
		if (Time.timeSinceLevelLoad<90)
			numToSpawn = Random.Range(1,4);
		else
		if (Time.timeSinceLevelLoad<150)
			numToSpawn = Random.Range(1,5);
		else
		if (Time.timeSinceLevelLoad<240)
			numToSpawn = Random.Range(1,6);
		else
			numToSpawn = Random.Range(1,7);
		
		// Marks the points used in this wave so no two enemies share one; with at most 6 per wave,
		// the retry loop always finds a free point among the 8.
		spawned = new bool[8];
		spawned[0]=false;
		spawned[1]=false;
		spawned[2]=false;
		spawned[3]=false;
		spawned[4]=false;
		spawned[5]=false;
		spawned[6]=false;
		spawned[7]=false;
		for(int i=0; i<numToSpawn; i++)
		{		
			// Indices 0 to 7 require at least 8 entries in enemySpawnPoints, and types 0 to 4
			// require five devilObj prefabs.
			spawnPoint = Random.Range(0,8);
			devilType = Random.Range(0,5);
			while (spawned[spawnPoint])
			{
				spawnPoint = Random.Range(0,8);
			}
			spawned[spawnPoint]=true;
			SpawnDevil(enemySpawnPoints[spawnPoint], devilType);
		}
	}
	
	public virtual void RemoveDevil () {
		devilCount--;
		minionsKilled++;
		if (minionsKilled==1)
			killCountText.text = minionsKilled+"  Hell Minion Slain!";
		else
			killCountText.text = minionsKilled+"  Hell Minions Slain!";
		// e.g. with the default of 100, kills 100, 200 and 300 each add one explosion charge.
		if (minionsKilled % countForExtraExplosion == 0)
		{
			//add explosion ammo to character
			((CharacterScript) characterObj.GetComponent(typeof(CharacterScript))).AddExplosionAmmo();
		}
	}
	
	public virtual void AddDevil () {
		devilCount++;
	}

	public virtual void SpawnDevil (Transform spawnPoint, int type) {
		
		// Over the cap the spawn is skipped and only logged; devilCount changes only through
		// AddDevil and RemoveDevil, so the cap depends on enemies calling them.
		if(devilCount<maxDevilCount)
		{
		// All five types currently get the same 0.5 scale.
		devilScale = new float[5];
		devilScale[0] = 0.5f;
		devilScale[1] = 0.5f;
		devilScale[2] = 0.5f;
		devilScale[3] = 0.5f;
		devilScale[4] = 0.5f;
		
		
		GameObject clone = (GameObject)Instantiate(devilObj[type], spawnPoint.transform.position, Quaternion.identity);
		((SCR_devil) clone.GetComponent(typeof(SCR_devil))).startUp(devilScale[type]);
		// killAllNearbyMinions finds enemies by this tag.
		clone.tag = "Enemy";
		
		//SEND TO TARGET
		if (characterAlive)
		{
			// Type 0 heads for the well, and every other type goes for the player character.
			if (type==0)
			{
				((SCR_devil) clone.GetComponent(typeof(SCR_devil))).setTarget(wellObj, true);
			}
			else
			{
				((SCR_devil) clone.GetComponent(typeof(SCR_devil))).setTarget(characterObj, true);
			}
		}
		}
		else
		Debug.Log("REACHED MAX DEVIL COUNT");
		
	}
	
	public virtual void killAllNearbyMinions () {
		// Kills every object tagged Enemy, whatever its distance from the character.
		GameObject[] minions = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject minion in minions)
		((SCR_devil) minion.GetComponent(typeof(SCR_devil))).kill();
	}
	
	public virtual void StopDevilsAttacking () {
	}
	
	public virtual void StartDevilsAttacking () {
	}


	
	public virtual void Update () {
		
		float totalTime = Time.timeSinceLevelLoad;
		// The cast truncates before dividing; e.g. 125.7 seconds gives 2 minutes and 5 seconds,
		// shown as 2:05.
		int mins = (int) totalTime/60;
		int secs = (int) totalTime%60;
		string timerStr;
		if (secs<10)
			timerStr = (mins+":0")+secs;
		else
			timerStr = (mins+":")+secs;
		timerText.text = timerStr;
	}
}
