/*
 * Runs a stacking game. Each stage adds a floor above the last at a random offset and places
 * numbered flags whose numbers sum to goalNum. Players then launch cars onto the floor from its
 * edges. The gameSt and modeSt setters switch the UI, reset the board and trigger ads. Crash
 * events from car and flag-change events from flagg feed handleCarCrash and HandleOnFlagChage,
 * which start checkClear to advance, reset or end the game. Spawned objects live in static lists.
 * In vs mode two players alternate, and a game ends when either score reaches 3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Android.App;

[RequireComponent(typeof(AudioSource))]
public partial class game : MonoBehaviour {

    public static game instance;

    public menuManager mm_pause;
    public GameObject ui_pauseOpen;
    public ui ui;
    /// <summary>
    /// These lists are static, so they outlive this instance; each remove method replaces its list
    /// with a new empty one.
    /// </summary>
    public static List<GameObject> ar_car = new List<GameObject>();
    public static List<GameObject> ar_btCar = new List<GameObject>();

    public static List<GameObject> ar_floor = new List<GameObject>();
	public static List<GameObject> ar_coin = new List<GameObject>();
	public static List<GameObject> ar_trap = new List<GameObject>();
	public static List<GameObject> ar_flag = new List<GameObject>();
    public static List<GameObject> ar_gline = new List<GameObject>();

    public GameObject[] ar_pfFloor;
    private static int _conceptNum;

	public static int goalNum;
	public static int currentFlagNum;
	public int maxFlagNum = 5;
    public static int currentStage = 1;
    public static int vs1pScore = 0;
    public static int vs2pScore = 0;

	public GameObject uiCam;
	public GameObject guideLine;
	public GameObject coin;
	public GameObject trap;
	public GameObject flag;
	public GameObject carMaker;
	public carManager cm;
	public camCenter camCenter;
	/// <summary>
	/// Vertical spacing of floors: stage n is placed at y = 3n.
	/// </summary>
	private float floorHeight = 3f;
	/// <summary>
	/// Distance from the floor centre, along the launch axis, at which a car spawns.
	/// </summary>
	private float startDistance = 2.5f;
    public static Vector3 origin = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// FixedUpdate cycles the timer over this period; the modeSt setter sets it to 2 s for basic
    /// and 3 s for vs.
    /// </summary>
    public static float cycleTime = 2f;
    public static float cycleTimer = 0f;

    /// <summary>
    /// playerTurn is 0 or 1. In vs, lastPlayer records who launched the most recent car, so a crash
    /// is credited to the other player.
    /// </summary>
    public static int playerTurn = 0;
    public static int lastPlayer = 0;

    /// <summary>
    /// Cars launched since turnSt last advanced; after 3 the launch side rotates.
    /// </summary>
    private int turnCount;
    private int _turnSt;

    public delegate void OnCarMadeEvent();
    public static event OnCarMadeEvent OnCarMade;

    public delegate void OnGameStateEvent(gameEn gameSt);
    public static event OnGameStateEvent OnGameState;

    public delegate void OnModeChageEvent();
    public static event OnModeChageEvent OnModeChage ;

    public delegate void OnStageStartEvent();
    public static event OnStageStartEvent OnStageStart;

    public delegate void OnStartNewGameEvent();
    public static event OnStartNewGameEvent OnStartNewGame;

    public delegate void OnConceptChageEvent();
    public static event OnConceptChageEvent OnConceptChage;

    public delegate void OnGameCheckClearEvent();
    public static event OnGameCheckClearEvent OnGameCheckClear;

	public delegate void OnPlayTurnEvent();
    public static event OnPlayTurnEvent OnPlayTurn;

    /// <summary>
    /// Assigning raises OnConceptChage directly, so at least one handler must be subscribed before
    /// any assignment.
    /// </summary>
    public static int conceptNum{
        set {
            _conceptNum = value;
            OnConceptChage();
        }
        get { return _conceptNum; }
    }

	/// <summary>
	/// Each step turns the camera target by 90°, and makeCar uses turnSt % 4 to launch from the
	/// matching side.
	/// </summary>
	private int turnSt {

		set {
			_turnSt = value;

			camCenter.targetAngleY = value * 90;
		}
		get {
			return _turnSt;
		}
	}

    public static modeEn _modeSt = modeEn.basic;
	public modeEn modeSt{
		set {
			switch (value) {
			case modeEn.basic :
				camCenter.innerCam.transform.localEulerAngles = new Vector3(63.6f,0,0);
				camCenter.innerCam.transform.localPosition = new Vector3(0,4.97f,-5.96f);
                ui_coin.SetActive(true);
                cycleTime = 2f;
				break;
			case modeEn.vs :
				camCenter.innerCam.transform.localEulerAngles = new Vector3(90,0,0);
				camCenter.innerCam.transform.localPosition = new Vector3(0,6f,0);
                ui_coin.SetActive(false);
                cycleTime = 3f;
				break;
			}

			// _modeSt must be stored before gameSt is set to ready, because the ready branch reads
			// modeSt to choose which buttons to show.
			_modeSt = value;
			gameSt = gameEn.ready;

			ui.modeSt = value;

			OnModeChage();
		}
		get {
			return _modeSt;
		}
	}

	public gameEn _gameSt;
	/// <summary>
	/// Branches run before _gameSt is stored, so inside them gameSt still returns the previous
	/// state.
	/// </summary>
	public gameEn gameSt{

		set {
			switch (value) {
			case gameEn.ready :
				vs1pScore = 0;
                vs2pScore = 0;
                uiCam.SetActive (false);

                if(modeSt == modeEn.basic){
                    playerTurn = 0;
                    ui_buttonSet.SetActive(true);
                    ui_buttonSet2.SetActive(false);
                }
                
				randomConcept();
				origin = Vector3.zero;
				// Stage 0 here becomes stage 1 once setNewStage increments it.
				currentStage = 0;
				removeAllFloor();
				removeAllCar();
				setNewStage();
                
				mm_main.setSt(ui_play);
                mm_play.setSt(ui_ready);

				// Whether an ad actually appears depends on ad_manager's counter reaching its
				// threshold.
				ad_manager.instance.showInterstitialAd();
                
				if (modeSt == modeEn.vs){
                    ui.setVsSCore(vs1pScore.ToString() + " : " + vs2pScore.ToString());

                }
				break;
			case gameEn.play : 
                uiCam.SetActive (true);
				// Removes the guide lines placed on stage 1 once play begins.
				foreach (GameObject gl in ar_gline)
				{
					if(gl != null){
						Destroy(gl);
					}
				}
				
				mm_main.setSt(ui_play);
				mm_play.setSt(ui_playing);

				if (modeSt == modeEn.vs){
                    ui.setVsSCore(vs1pScore.ToString() + " : " + vs2pScore.ToString());

                }
				break;
			case gameEn.result : 
				for (int i=0; i<ar_flag.Count; i++) {
					if(ar_flag[i] != null){
						Destroy(ar_flag[i]);
					}
				}
				ar_flag = new List<GameObject>();
				// Floors and cars are flung by physics, and an interstitial is preloaded for the
				// next ready state.
				deadAniAll();
				mm_main.setSt(ui_result);
				ad_manager.instance.loadInterstitialAd();
				break;
			case gameEn.shop : 
				break;
			}

			_gameSt = value;
		}
		get{
			return _gameSt;
		}
	}

    public bool nowCheckingClear = false;
	/// <summary>
	/// Bit 8 set selects only physics layer 8.
	/// </summary>
	int layermask = 1 << 8;
	private Ray ray;
	private RaycastHit hit;

    void Awake() {
        instance = GetComponent<game>();
        car.OnCarCrash += handleCarCrash;
		flagg.OnFlagChage += HandleOnFlagChage;

    }

	void Start () {
		// Goes through the modeSt setter to run the first full reset. The ready branch calls
		// ad_manager.instance, which that component's Awake sets.
		modeSt = modeEn.basic;
	}

    /// <summary>
    /// Same board reset as the ready state, but without touching UI, scores or ads; vs mode uses it
    /// after a crash.
    /// </summary>
    private void justReset() {
        randomConcept();
        origin = Vector3.zero;
        currentStage = 0;
        removeAllFloor();
        removeAllCar();
        setNewStage();
    }


    /// <summary>
    /// Counts up to cycleTime, then subtracts cycleTime, keeping the timer roughly between 0 and
    /// cycleTime.
    /// </summary>
    void FixedUpdate() {
        if( cycleTimer <= cycleTime )
            cycleTimer+=Time.fixedDeltaTime;
        else cycleTimer-= cycleTime;
    }

	public void setNewStage(){

        // currentStage is still the stage just finished, so for example leaving stage 10 unlocks
        // "f1".
        switch (currentStage)
        {
            case 10:
                SA.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("f1");
                break;
            case 20:
                SA.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("f2");
                break;
            case 30:
                SA.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("f3");
                break;
            case 50:
                SA.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("f5");
                break;
        }

        currentStage++;
        checkBonus();

        // The new floor lands within ±4 units of the previous floor on x and z and is turned by a
        // multiple of 90°.
        float randomRange = 4;
        GameObject getGameObj = Instantiate(ar_pfFloor[conceptNum] ,new Vector3(Random.Range(origin.x - randomRange, origin.x + randomRange) ,currentStage * floorHeight,Random.Range(origin.z - randomRange, origin.z + randomRange)),Quaternion.identity) as GameObject;
        getGameObj.transform.eulerAngles = new Vector3(0, 90 * Random.Range(0, 4), 0);
        ar_floor.Add(getGameObj);

        // Keeps about six live floors. At Count 7 index 0 is destroyed, at Count 8 index 1.
        // Destroyed entries stay in the list, which is why the loops below test each entry.
        if (ar_floor.Count >= 7) {
            Destroy(ar_floor[ar_floor.Count - 7]);
        }

        if (ar_floor.Count > 1) {
            // Only the top floor keeps decorations; the one below loses them.
            ar_floor[ar_floor.Count - 2].GetComponent<floor>().removeAllDeco();
        }

        origin = camCenter.tPos = getGameObj.transform.position;
        
		if(modeSt == modeEn.basic)
			ui_buttonSet.SetActive(true);
		else{
			// In vs mode a random player starts each stage.
			int turn = Random.Range(0,2);
            if (turn == 0){
				playerTurn = 0;
                ui_buttonSet.SetActive(true);
                ui_buttonSet2.SetActive(false);
            }else{
				playerTurn = 1;
                ui_buttonSet2.SetActive(true);
                ui_buttonSet.SetActive(false);
            }
		}

		removeAllCar();
		
		// Sets the flag-sum goal. In basic mode every 10th stage draws 5–7, plus 1, plus stage/10;
		// stage 20 gives 8–10. Other 5th stages draw 4–6, plus 1, plus stage/10; stage 15 gives
		// 6–8. Remaining stages draw 1–3, plus 1, plus stage/15; stage 7 gives 2–4. Both special
		// cases also advance the concept. In vs mode the goal is 1–3.
		int getRandom = 0;
		if (modeSt == modeEn.basic) {
			if(currentStage%10 == 0){
				getRandom = Random.Range(5,8) + 1 + Mathf.FloorToInt(currentStage/10);
				nextConcept();
			}else  if(currentStage%5 == 0){
				getRandom = Random.Range(4,7) + 1 + Mathf.FloorToInt(currentStage/10);
				nextConcept();
			}else{
				getRandom = Random.Range(1,4) + 1 + Mathf.FloorToInt(currentStage/15);
			}
		}else  if (modeSt == modeEn.vs) {
			getRandom = Random.Range(1,4);
		}

		// From stage 40 on, no branch matches, so maxFlagNum keeps the value set at an earlier
		// stage.
		if (currentStage < 10) {
			maxFlagNum = 3;
		}else  if (currentStage < 20) {
			maxFlagNum = 4;
		}else if (currentStage < 30) {
			maxFlagNum = 5;
		}else if (currentStage < 40) {
			maxFlagNum = 6;
		}

		resetFlag(getRandom);
		goalNum = getRandom;
		turnCount = 0;
		HandleOnFlagChage();

		OnStageStart();
    }

    /// <summary>
    /// Draws flag values from 1 to maxFlagNum and keeps only those that fit the remaining sum. Each
    /// kept flag goes on a free cell of a 4×4 grid, at offsets −2 to 1 around origin. This repeats
    /// until the sum equals goalNum. Example, goal 5 with max 3: 3 is placed; a second 3 is
    /// rejected; 2 is placed; done. A goal of 0 places nothing.
    /// </summary>
    public void resetFlag(int goalNum) {
		
		// Guide lines are created only for basic stage 1, so they are cleared when stage 1 is
		// rebuilt.
		if (currentStage == 1) {
			foreach (GameObject gl in ar_gline)
			{
				if(gl != null){
					Destroy(gl);
				}
			}
			ar_gline = new List<GameObject>();
		}

		for (int i = 0; i < ar_flag.Count; i++) {
			if (ar_flag [i] != null) {
				Destroy (ar_flag [i]);
			}
		}
		ar_flag = new List<GameObject>();

		bool bl_placing = true;
		int checkNum = 0;
		int[,] ar_position = new int[5, 5];
		
		while(bl_placing){
			
			if(goalNum > checkNum){
				int getRandom = Random.Range(1,maxFlagNum + 1);
                
				if(goalNum - checkNum >= getRandom){
					bool bl_seekingCell = true;
					while(bl_seekingCell){
						int positionNumX = Random.Range(0,4);
						int positionNumZ = Random.Range(0,4);
                    
						if(ar_position[positionNumX,positionNumZ] != 1){
							GameObject getGameObj = Instantiate (flag, origin + new Vector3 (positionNumX-2, 0.1f, positionNumZ-2), Quaternion.identity) as GameObject;
							ar_flag.Add(getGameObj);

							getGameObj.GetComponent<flagg>().num = getRandom;
							// Each flag has a 1-in-15 chance of being hidden.
							if(Random.Range(0,15) == 0){
								getGameObj.GetComponent<flagg>().setBlind();
							}

							if(modeSt == modeEn.basic && currentStage == 1)
							{
								GameObject glGameObj = Instantiate (guideLine, getGameObj.transform.position, Quaternion.identity) as GameObject;
								ar_gline.Add(glGameObj);
							}
							
							checkNum += getRandom;
							ar_position[positionNumX,positionNumZ] = 1;
							
							if(goalNum <= checkNum){
								bl_placing = false;
							}
							
							bl_seekingCell = false;
						}
					}
				}
			}else{
				bl_placing = false;
			}
		}
		
		HandleOnFlagChage();
	}

    public void deadAniAll() {
        for (int i = 0; i < ar_floor.Count; i++)
        {
            // A Unity boolean check, so floors already destroyed in setNewStage are skipped.
            if (ar_floor[i])
            {
                ar_floor[i].GetComponent<floor>().dead();
            }
        }

        for (int i = 0; i < ar_car.Count; i++)
        {
            ar_car[i].GetComponent<car>().dead();
        }
    }

    public void removeAllFloor() {
        for (int i = 0; i < ar_floor.Count; i++)
        {
            if (ar_floor[i])
            {
                Destroy(ar_floor[i]);
            }
        }
        ar_floor = new List<GameObject>();
    }

    public void removeAllCar() {
        for (int i = 0; i < ar_car.Count; i++)
        {
			Destroy(ar_car[i]);
        }
        ar_car = new List<GameObject>();
    }

    private bool isCrash = false;
    private bool canPlay;
    /// <summary>
    /// Hides both button sets at once. nowCheckingClear lets only one pending check run, and later
    /// calls just hide the buttons. After the wait, a basic crash ends the game, while a basic
    /// non-crash builds the next stage and rotates. A vs crash resets the board; otherwise vs does
    /// nothing. isCrash is cleared for the next check.
    /// </summary>
    public IEnumerator checkClear(float waitTime) {
        ui_buttonSet.SetActive(false);
        ui_buttonSet2.SetActive(false);

        if (!nowCheckingClear) {
            nowCheckingClear = true;
            yield return new WaitForSeconds(waitTime);
            if (modeSt == modeEn.basic)
            {
                if (isCrash)
                {
                    gameSt = gameEn.result;
                }
                else
                {
                    setNewStage();
                    turnSt++;
                }
            }
            else if (isCrash)
            {
                justReset();
            }
            nowCheckingClear = false;
            isCrash = false;
        }
    }

    /// <summary>
    /// posNum 0–4 spawns on the near side at offsets −2 to 2. posNum 5–9 spawns on the far side,
    /// mirrored and turned 180° to face inward. Example: posNum 6 with turnSt % 4 == 0 gives offset
    /// 1 and distance −2.5, so the car sits at (1, 0, 2.5) + origin facing 180°.
    /// </summary>
    public void makeCar( int posNum, GameObject carType ) {
        if (modeSt == modeEn.vs)
        {
            lastPlayer = playerTurn;
        }

        // The first car of a game switches ready to play and reports the mode played.
        if(gameSt == gameEn.ready){
			gameSt = gameEn.play;

			if(modeSt == modeEn.vs)
            {
                SA.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("2p");
                GoogleAnalytics.Client.SendEventHit("play", "mode", "vs mode", 1, false);
            }
            else
            {
                GoogleAnalytics.Client.SendEventHit("play", "mode", "nomal mode", 1, false);
            }

		}

		
		float positionNumX = 0;

        

		switch (posNum) {
            case 0: positionNumX = -2f; break;
            case 1: positionNumX = -1f; break;
            case 2: positionNumX = 0f; break;
            case 3: positionNumX = 1f; break;
            case 4: positionNumX = 2f; break;

            case 5: positionNumX = 2f; break;
            case 6: positionNumX = 1f; break;
            case 7: positionNumX = 0f; break;
            case 8: positionNumX = -1f; break;
            case 9: positionNumX = -2f; break;
        }

        Vector3 tPosition = Vector3.zero;
        Quaternion tRotation = Quaternion.identity;

        float launchDistance = startDistance;

        if(posNum >= 5){
            launchDistance = -startDistance;
        }

        switch (turnSt % 4) {
            
            case 0:
                tPosition = new Vector3(positionNumX, 0, -launchDistance) + origin;
                tRotation.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 1:
                tPosition = new Vector3(-launchDistance, 0, -positionNumX) + origin;
                tRotation.eulerAngles = new Vector3(0, 90, 0);
                break;
            case 2:
                tPosition = new Vector3(-positionNumX, 0, launchDistance) + origin;
                tRotation.eulerAngles = new Vector3(0, 180, 0);
                break;
            case 3:
                tPosition = new Vector3(launchDistance, 0, positionNumX) + origin;
                tRotation.eulerAngles = new Vector3(0, 270, 0);
                break;      
        }

        if (posNum >= 5)
        {
            tRotation.eulerAngles = tRotation.eulerAngles + new Vector3(0, 180, 0);
        }

		GameObject getGameObj = Instantiate (carType ,tPosition, tRotation) as GameObject;
        getGameObj.transform.parent = transform;
        getGameObj.GetComponent<car>().startPosition = tPosition;
        getGameObj.GetComponent<car>().origin = origin;
        ar_car.Add(getGameObj);

        turnCount++;

        // Every third car rotates the launch side and the camera.
        if(turnCount >= 3){
            turnSt++;
            turnCount = 0;
        }
	}

	public void clearCheck(){
		// Once as many cars as goalNum have been launched, the stage is checked after 1.1 s.
		if (ar_car.Count >= goalNum) {
            

            StartCoroutine("checkClear", 1.1f);

			OnGameCheckClear();
		}
	}

	private void HandleOnFlagChage(){
		// A stage counts as done only when every flag is complete; with no flags bl_allComplete
		// stays true.
		currentFlagNum = 0;
		bool bl_allComplete = true;
		// currentFlagNum becomes the total of all flag numbers; a destroyed flag left in the list
		// would throw here.
		foreach (GameObject flagObj in ar_flag)
		{
			if(flagObj.GetComponent<flagg>().bl_complete == false){
				bl_allComplete = false;
			}
			currentFlagNum += flagObj.GetComponent<flagg>().num;
		}

		if (bl_allComplete) {
			

			// In vs mode, completing all flags disables the current cars' sensing and places a new
			// goal of 2 or 3. The turn then passes to the other player, wrapping from 1 back to 0.
			if (modeSt == modeEn.basic) {
                StartCoroutine("checkClear", 1.1f);

				OnGameCheckClear();
			}else{
				foreach (GameObject cars in ar_car)
				{
					cars.GetComponent<car>().makeNoSens();
				}
				resetFlag(Random.Range(2,4));
                playerTurn++;
                turnSt++;
				turnCount = 0;
				if (playerTurn > 1){

					playerTurn = 0;
                    ui_buttonSet.SetActive(true);
					ui_buttonSet2.SetActive(false);
				
				}else{
					ui_buttonSet2.SetActive(true);
					ui_buttonSet.SetActive(false);
				}
			}
		}
	}

    /// <summary>
    /// Every crash plays the sound, shakes the camera and damages the top floor's decorations. In
    /// basic mode nothing else happens outside the play state. In vs mode the player who did not
    /// launch last scores, but only once per pending check, because isCrash is set after the first
    /// crash.
    /// </summary>
    public void handleCarCrash() {
        GetComponent<AudioSource>().Play();
        camCenter.damageCam();
        ar_floor[ar_floor.Count - 1].GetComponent<floor>().damage();

        if (modeSt == modeEn.basic) {
            if (gameSt != gameEn.play)
            {
                return;
            }
        }

        else {
            

            if(!isCrash){
                if (lastPlayer == 1)
                {     
                    vs1pScore++;
                }
                else {
                    
                    vs2pScore++;
                }
                ui.setVsSCore(vs1pScore.ToString()+" : "+vs2pScore.ToString());
            }

        }

		// Basic mode leaves both scores at the 0 set by the ready state, so a basic crash takes
		// the else branch and ends the game through checkClear.
		if (vs1pScore >= 3 || vs2pScore >= 3) {
			gameSt = gameEn.result;
			print ("gameover");
		} else {
			isCrash = true;
			StartCoroutine ("checkClear", 1.1f);
		}

    }


	public void stateToPlay(){
		gameSt = gameEn.play;
	}

	public void stateToReady(){
		gameSt = gameEn.ready;
	}

	public void stateToShop(){
		gameSt = gameEn.shop;
	}

	public void nextConcept(){
		// Wraps around: with 4 floor prefabs, concept 3 becomes 0.
		int num = conceptNum + 1;
		if(num >= ar_pfFloor.Length){
			
			num = 0;
		}
		conceptNum = num;
	}

	/// <summary>
	/// Swaps each prefab with a randomly chosen index, so the array order changes for the
	/// component's lifetime. It then picks a random starting concept.
	/// </summary>
	public void randomConcept(){
		for (int i=0; i<ar_pfFloor.Length; i++) {
			GameObject tempFloor = ar_pfFloor[i];
			int ranNum = Random.Range(0,ar_pfFloor.Length);
			if( ranNum != i){
				ar_pfFloor[i] = ar_pfFloor[ranNum];
				ar_pfFloor[ranNum] = tempFloor;
			}
		}
		conceptNum = Random.Range(0,ar_pfFloor.Length);
	}

    public bt_shareVideo bt_shareVideo;

    IEnumerator CoStopRecord() {
     
        // The share button is held in its waiting state for 1 s before it is re-enabled and
        // recording stops.
        bt_shareVideo.wait();
        yield return new WaitForSeconds(1f);
        bt_shareVideo.on();

        Everyplay.StopRecording();
        print("stop recording");
    }

	public void modeTo1p(){
		modeSt = modeEn.basic;
	}

	public void modeTo2p(){
		modeSt = modeEn.vs;
	}


    /// <summary>
    /// Runs after currentStage is incremented. Stages 11, 21 and so on up to 81 each map to a
    /// character line letter and a tier; stage 31, for example, gives "a" and tier 2. When the
    /// "char" key for that pair is missing from PlayerPrefs, it stores the tier under
    /// "shopLinePick" plus the letter, tells the UI, reloads cars and flags a new character.
    /// </summary>
    public void checkBonus()
    {
        string line = "x";
        int tier = 0;

        if (currentStage == 11)
        {
            line = "b";
            tier = 1;
        }
        
        if (currentStage == 21)
        {
            line = "c";
            tier = 1;
        }
        
        if (currentStage == 31)
        {
            line = "a";
            tier = 2;
        }

        if (currentStage == 41)
        {
            line = "b";
            tier = 2;
        }

        if (currentStage == 51)
        {
            line = "c";
            tier = 2;
        }

        if (currentStage == 61)
        {
            line = "a";
            tier = 3;
        }
        
        if (currentStage == 71)
        {
            line = "b";
            tier = 3;
        }

        if (currentStage == 81)
        {
            line = "c";
            tier = 3;
        }

        if (line != "x" && !PlayerPrefs.HasKey("char" + line + tier.ToString())) {
            PlayerPrefs.SetInt("shopLinePick" + line, tier);
			ui.getCharTarget("char" + line + tier.ToString());
            cm.loadUseCar();
            ui.bl_getNewChar = true;
        }
    }
    
    
	/// <summary>
	/// Opens the pause menu when the app is sent to the background during play.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus && gameSt == gameEn.play){
			mm_pause.setSt(ui_pauseOpen);
		}
	}
    
}
