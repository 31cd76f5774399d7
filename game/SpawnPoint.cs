/*
 * Runs one battle level. Awake reads the player's team from PlayerPrefs, creates the player and
 * picks the enemy prefabs for the other side. Start then loads either the saved per-level unit
 * stats or the level's starting stats from Global. Update drives a state machine held in a string:
 * STARTINGWAVES, WAVES, FINISHINGWAVE, WAITFORNEXTWAVE, SHOWINGUPGRADESCREEN and STARTNEXTWAVE
 * repeat until LEVELWON, LEVELLOST or SURRENDER, each of which ends in END. Each spawn that
 * creates units adds their number to killTarget, and the kill-counting methods raise killAmount,
 * so a wave finishes once the two meet. LateUpdate turns the kills counted in one frame into combo
 * bonuses, while coins, progress and achievement counters persist through PlayerPrefs and level
 * events go through Analyse.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpawnPoint : MonoBehaviour {
	/// <summary>
	/// Scratch attribute map shared by every analytics event in this class. Each use fills it,
	/// passes it to Analyse and then clears it. The clear matters because Dictionary.Add throws on
	/// a key that is already present, and every event reuses keys such as "type" and "Level".
	/// </summary>
	Dictionary<string, string> customAttributes = new Dictionary<string,string>();
	/// <summary>
	/// Sends one analytics event: the attribute map is recorded with Pingflux, then Upload and
	/// FlushBuffer run in that order. Every caller here clears the map as soon as this returns, so
	/// the map's contents are only valid during this call.
	/// </summary>
	public virtual void Analyse(Dictionary<string, string> dict)
    {
        Pingflux.UserRecord(dict);
        Pingflux.Upload();
        Pingflux.FlushBuffer();
    }

	public GameObject global;
	/// <summary>
	/// mainCamera is switched off whenever the between-wave menu, the shop, the win screen or the
	/// lose screen is showing. cameraWin and cameraLoose start disabled in Awake and are enabled
	/// only by the matching end state.
	/// </summary>
	public Camera mainCamera;
	public Camera cameraWin;
	public Camera cameraLoose;
	//Options associated with Union and Confederate Infantry
	public GameObject unionOfficer; 
	public GameObject unionFlagOfficer;
	public GameObject confedOfficer;
	public GameObject confedFlagOfficer;
	public GameObject unionSquadMember;
	public GameObject confedSquadMember;
	
	/// <summary>
	/// Enemy prefabs for the side opposing the player, chosen in Awake. The spawn methods
	/// instantiate these fields, never the union or confed fields directly, so switching sides
	/// needs no change in the spawn code.
	/// </summary>
	GameObject officer;
	GameObject flagOfficer;
	GameObject squadMember;
	/// <summary>
	/// Sizes of the waypoint arrays allocated in Awake. The Grab methods and SpawnSquad write
	/// indices 0 to 5 into these arrays, so each size must be at least 6 or those writes go out of
	/// range.
	/// </summary>
	public int noOfSquadWayPoints = 6;
	
	
	//Options associated with Union and Confederate Cannons
	public GameObject unionEnemyCannon;
	public GameObject confedEnemyCannon;
	public int noOfCannonWayPoints = 6;
	
	//Options associated with Union and Confederate Boat + Guys
	public GameObject unionBoat;
	public GameObject confedBoat;
	public int noOfBoatWayPoints = 6;
	public GameObject unionBoatGuy;
	public GameObject confedBoatGuy;
	public int noOfBoatGuyWayPoints = 6;
	/// <summary>
	/// Prefab that SpawnShip places at the scene object shipwaypoint1 on the harbour level.
	/// SpawnShip builds its own five-entry route, so the route length does not come from an
	/// inspector field.
	/// </summary>
	public GameObject ship;
	public int noOfShipWayPoints = 6;
	
	GameObject boat;
	GameObject boatGuy;
	GameObject enemyCannon;
	
	public GameObject unionSharkBoat;
	public GameObject confedSharkBoat;
	GameObject sharkBoat;
	
	public GameObject unionSharkBoatGuy;
	public GameObject confedSharkBoatGuy;
	GameObject sharkBoatGuy;
	
	/// <summary>
	/// Two shark-level ship prefabs, each with its own spawn point. SpawnSharkShip picks one of the
	/// two pairs at random for every group.
	/// </summary>
	public GameObject sharkShip;
	public Transform sharkShipSpawnPos;
	
	public GameObject sharkShip2;
	public Transform sharkShipSpawnPos2;
	
	GameObject cavalryLead;
	public int noOfCavWaypoints = 6;
	public GameObject unionCavalryLead;
	public GameObject confedCavalryLead;
	GameObject cavalry;
	public GameObject unionCavalry;
	public GameObject confedCavalry;
	
	/// <summary>
	/// Four positions where Start places the opening shark boats on the shark level, before any
	/// wave begins.
	/// </summary>
	public Transform initBoat1;
	public Transform initBoat2;
	public Transform initBoat3;
	public Transform initBoat4;
	
	/// <summary>
	/// Start points for squads spawned with SpawnSquad(true, ...). A fresh game uses initSquad1 and
	/// initSquad2, and each STARTNEXTWAVE uses initSquad1 and initSquad4. A null initSquad1
	/// switches these opening squads off entirely.
	/// </summary>
	public Transform initSquad1;
	public Transform initSquad2;
	public Transform initSquad3;
	public Transform initSquad4;
	
	public GameObject unionPlayer;
	public GameObject confedPlayer;
	public Transform flagPos;
	
	public GameObject confedFlag;
	public GameObject unionFlag;
	
	/// <summary>
	/// Defense-mode tables indexed by currentWave. noInWaves gives how many groups SpawnWave spawns
	/// in that wave, and waveTimes gives the seconds between groups. Both need an entry for every
	/// index from 0 up to noInWavesSize.
	/// </summary>
	public int[] noInWaves;
	public int[] waveTimes;
	
	/// <summary>
	/// Last valid index into noInWaves. A defense game is won as soon as currentWave passes this
	/// value.
	/// </summary>
	int noInWavesSize;
	int score;
	/// <summary>
	/// currentWave is the zero-based index of the wave being played and is incremented when a wave
	/// is cleared. waveCount counts the groups spawned so far in this wave. spawnTime is the
	/// countdown to the next group.
	/// </summary>
	int currentWave;
	int waveCount;
	float spawnTime;
	
	private int startingAmmo = 0;
	public int ammoFillUP = 0;
	
	public float playerHealth = 0;
	public float guiTimeOut = 0; //Time that messages appear on the screen before they disapear
	/// <summary>
	/// Shared countdown for both message timeouts. It is reset to guiTimeOut each time a message is
	/// put on screen.
	/// </summary>
	float guiTime;
	/// <summary>
	/// isPlayer stays true until PlayerDead is called. isCannon and isShip stop SpawnCannon and
	/// SpawnShip from adding another unit until SpawnWave clears the flag.
	/// </summary>
	bool isPlayer;
	bool isCannon;
	bool isShip;
	bool isBoat;
	bool isBoatGuy;
	/// <summary>
	/// Current step of the state machine in Update. Comparisons are exact string matches, so a
	/// state that matches no branch makes Update do nothing beyond the message timers.
	/// </summary>
	string gameState;
	
	/// <summary>
	/// killTarget sums the units spawned in the current wave. killAmount counts kills reported
	/// through IncreaseScore and UpKillAmount. FINISHINGWAVE waits for killAmount to reach
	/// killTarget, and both are reset to 0 when it does.
	/// </summary>
	int killTarget;
	int killAmount;
	/// <summary>
	/// startWaveTimeout means an "incoming" message is on screen and will be hidden when guiTime
	/// runs out. endWaveTimeout holds STARTINGWAVES and WAITFORNEXTWAVE until guiTime runs out.
	/// </summary>
	bool startWaveTimeout;
	bool endWaveTimeout;
	public string level; //Current level.
	/// <summary>
	/// Route arrays handed to spawned units. The same array instances are refilled on every Grab
	/// call and passed again to each new unit.
	/// </summary>
	GameObject[] squadWaypoints;
	/// <summary>
	/// First point of the route picked last for each unit type. It also serves as that unit's spawn
	/// position.
	/// </summary>
	GameObject squadWaypointPos;
	GameObject[] boatWayPoints;
	GameObject boatWayPointPos;
	GameObject[] boatguyWayPoints;
	GameObject boatguyWayPointPos;
	GameObject[] cannonWayPoints;
	GameObject cannonWayPointPos;
	GameObject[] cavalryWayPoints;
	GameObject cavalryWayPointPos;
	/// <summary>
	/// Scene object named "Camera", found in Awake. Every message, HUD and end-screen call goes
	/// through its InGameGUI component.
	/// </summary>
	GameObject playerCamera;
	/// <summary>
	/// Player instance created in Awake. Start reads its PlayerGun, Surrender detonates it, and
	/// init squads use it as their route points.
	/// </summary>
	GameObject player;
	public Transform playerPos;
	public Quaternion playerRot;
	
	public GameObject doubleKillCombo;
	public GameObject tripleKillCombo;
	public GameObject quadKillCombo;
	public GameObject epicKillCombo;
	public GameObject legKillCombo;
	
	public GameObject plusAmmo;
	
	/// <summary>
	/// comboKillCount rises with every IncreaseScore and JustScore call. LateUpdate compares it
	/// with previousComboKillCount to find how many kills arrived in one frame.
	/// </summary>
	int comboKillCount;
	int previousComboKillCount;
	/// <summary>
	/// Position where combo and coin popups are spawned, set through SetLastImpactPoint.
	/// </summary>
	Vector3 lastImpactPoint;
	
	/// <summary>
	/// Popup prefabs, one for each coin amount that LateUpdate, ShipMoney and BoatMoney can add to
	/// the balance.
	/// </summary>
	public GameObject oneDollar;
	public GameObject twoDollar;
	public GameObject threeDollar;
	public GameObject fourDollar;
	public GameObject fiveDollar;
	public GameObject sixDollar;
	public GameObject tenDollar;
	public GameObject twelveDollar;
	public GameObject fifteenDollar;
	public GameObject thirtyDollar;
	
	/// <summary>
	/// menuCamera is the object switched on for the between-wave menu and the shop. nextWaveButton
	/// and backButton are swapped between those two views.
	/// </summary>
	public GameObject menuCamera;
	public GameObject nextWaveButton;
	public GameObject backButton;
	
	/// <summary>
	/// Set to "union" when the player is confederate and to "confed" otherwise. The end states use
	/// it to pick which side's win or loss tune plays.
	/// </summary>
	string enemyTeam;
	
	public AudioClip confederateLooseTune;
	public AudioClip confederateWinTune;
	public AudioClip unionLooseTune;
	public AudioClip unionWinTune;
	public AudioClip nextWaveTune;
	
	bool isPaused;
	bool isDisabled;
	bool isGameOver;
	
	int gameMode; //0 - Defense 1 - Skrimish
	/// <summary>
	/// Skirmish group counts and spawn interval. They start at these inspector values and Update
	/// raises them after every skirmish wave. skirmishFreqNumber is the spawn interval for shark
	/// skirmish waves as well.
	/// </summary>
	public int skirmishGroupNumber = 10;
	public int skirmishFreqNumber = 7;
	public int sharkGroupNumber = 2;
	public int sharkFreqNumber = 10;
	/// <summary>
	/// One-based skirmish wave number. It is shown in skirmish messages and in the final "you
	/// survived" text.
	/// </summary>
	int skirmishWaveCount = 1;
	
	/// <summary>
	/// Bounds of the distance handed to each squad's soldiers through SetOfficer. One value is
	/// drawn per squad and shared by all of its soldiers.
	/// </summary>
	public float minRange = 25;
	public float maxRange = 40;
	
	/// <summary>
	/// Copy of level, made in Start, used to build PlayerPrefs keys and analytics attributes.
	/// </summary>
	string logLevel;
	
	/// <summary>
	/// Coin balance when the level loads. It is subtracted from the final balance to report
	/// CoinsEarned in the end events.
	/// </summary>
	int startingMoney; //players starting money
	
	/// <summary>
	/// Combo tallies for this run only. They are reported in the end-of-level event, while lifetime
	/// counts live in PlayerPrefs.
	/// </summary>
	int totalDoubleKills;
	int totalTripleKills;
	int totalQuadKills;
	int totalEpicKills;
	int totalLegendKills;
	
		
	// Use this for initialization
	public virtual void Awake () {
		
		// Global's setup runs before anything in this method reads Global, including the coin
		// balance taken next.
		Global.OnAwake();
		
		startingMoney = Global.player_cannon_coins;
		
		totalDoubleKills = 0;
		totalTripleKills = 0;
		totalQuadKills = 0;
		totalEpicKills = 0;
		totalLegendKills = 0;
		
		// ballsFired is reset for each level, so the end events report BallsFired for this run
		// only.
		Global.ballsFired = 0;
		
		// Removes the menu music object if it carried over into this scene.
		if(GameObject.Find ("MenuMusic(Clone)"))
		Destroy(GameObject.Find ("MenuMusic(Clone)"));
		
		// The arrays are created here, so their sizes come from the inspector values at load time.
		squadWaypoints = new GameObject[noOfSquadWayPoints];
		cannonWayPoints = new GameObject[noOfCannonWayPoints];
		boatWayPoints = new GameObject[noOfBoatWayPoints];
		boatguyWayPoints = new GameObject[noOfBoatGuyWayPoints];
		cavalryWayPoints = new GameObject[noOfCavWaypoints];
		skirmishWaveCount = 1;
		
		
		// The first group of a wave comes about one second after WAVES begins, since spawnTime
		// only counts down in that state.
		spawnTime = 1.0f;
		currentWave = 0;
		waveCount = 0;
		killAmount = 0;
		killTarget = 0;
		isPlayer = true;
		isCannon = false;
		isShip = false;
		isBoat = false;
		isBoatGuy = false;
		// Both flags start true so guiTime counts down at once, and STARTINGWAVES waits one
		// guiTimeOut before announcing wave 1.
		startWaveTimeout = true;
		isGameOver = false;
		
		comboKillCount = 0;
		previousComboKillCount = 0;
		// Example: 20 entries give 19, and after the wave at index 19 is cleared currentWave
		// becomes 20 and the level is won. An empty noInWaves gives -1, and defense mode then
		// fails when it reads noInWaves[0].
		noInWavesSize = noInWaves.Length - 1;
		guiTime = guiTimeOut;
		endWaveTimeout = true;
		
		// A team of "confederate" faces union enemies and "union" faces confederate ones. Any
		// other value, including the empty string GetString returns when nothing is stored, is
		// treated as union and written back so later reads agree.
		if(PlayerPrefs.GetString("team") == "confederate"){
			player = Instantiate(confedPlayer,playerPos.position, playerRot)  as GameObject;
			enemyTeam = "union";
			officer = unionOfficer;
			flagOfficer = unionFlagOfficer;
			squadMember = unionSquadMember;
			boat = unionBoat;
			boatGuy = unionBoatGuy;
			enemyCannon = unionEnemyCannon;
			sharkBoat = unionSharkBoat;
			sharkBoatGuy = unionSharkBoatGuy;
			cavalryLead = unionCavalryLead;
			cavalry = unionCavalry;
		}
		else if(PlayerPrefs.GetString("team") == "union"){
			player = Instantiate(unionPlayer,playerPos.position, playerRot)  as GameObject;
			enemyTeam = "confed";
			officer = confedOfficer;
			flagOfficer = confedFlagOfficer;
			squadMember = confedSquadMember;
			boat = confedBoat;
			boatGuy = confedBoatGuy;
			enemyCannon = confedEnemyCannon;
			sharkBoat = confedSharkBoat;
			sharkBoatGuy = confedSharkBoatGuy;
			cavalry = confedCavalry;
			cavalryLead = confedCavalryLead;
		}
		else{
			player = Instantiate(unionPlayer,playerPos.position, playerRot)  as GameObject;
			enemyTeam = "confed";
			officer = confedOfficer;
			flagOfficer = confedFlagOfficer;
			squadMember = confedSquadMember;
			boat = confedBoat;
			boatGuy = confedBoatGuy;
			enemyCannon = confedEnemyCannon;
			sharkBoat = confedSharkBoat;
			sharkBoatGuy = confedSharkBoatGuy;
			cavalry = confedCavalry;
			cavalryLead = confedCavalryLead;
			
			PlayerPrefs.SetString("team","union");
		}
	
		// Found by name, so the scene must contain an object called "Camera" carrying InGameGUI.
		playerCamera = GameObject.Find("Camera");
		// The win and lose cameras stay off until an end state, and the menu stays off until the
		// first between-wave menu.
		cameraWin.enabled = false;
		cameraLoose.enabled = false;
		menuCamera.active = false;
		
		isDisabled = false;
	}
	// Use this for initialization
	public virtual void Start () {
		
		// When triplegains is set, every coin award in LateUpdate, ShipMoney and BoatMoney is
		// tripled, e.g. 1 becomes 3 and 10 becomes 30. Start runs after Awake, so the player used
		// below already exists.
		if(PlayerPrefs.GetInt("triplegains") == 1)
			Global.triplegains = true;
		else
			Global.triplegains = false;
		
		Global.StartGame();
		
		// A stored gamemode of 1 selects skirmish, and any other value, including none, selects
		// defense (0). The player's PlayerGun is told the mode before play begins.
		if(PlayerPrefs.GetInt("gamemode") == 1)
			gameMode = 1;
		else
			gameMode = 0;	
		
		((PlayerGun)player.GetComponent(typeof(PlayerGun))).SetMode(gameMode);
		
		// On the shark level four shark boats are placed before the saved-run check, so both a
		// fresh and a resumed first wave also need these four killed (killTarget += 4).
		logLevel = level;
		if(level == "shark"){
			GameObject clone;
			clone = Instantiate(sharkBoat,initBoat1.position,Quaternion.identity) as GameObject;
			clone = Instantiate(sharkBoat,initBoat2.position,Quaternion.identity) as GameObject;
			clone = Instantiate(sharkBoat,initBoat3.position,Quaternion.identity) as GameObject;
			clone = Instantiate(sharkBoat,initBoat4.position,Quaternion.identity) as GameObject;
			
			killTarget += 4;
		}
		
		// A positive "cont"+level value, written by SaveCurrentWave, marks a saved run. In that
		// case the score, the wave index and this level's unit stats are loaded, and Update starts
		// at STARTNEXTWAVE instead of the opening countdown. The keys are stat name plus level
		// name, matching SaveCurrentWave.
		if(PlayerPrefs.GetInt("cont"+logLevel) > 0){
			// The score resumes from the level's stored score, which WAITFORNEXTWAVE only ever
			// replaces with a higher value.
			score = PlayerPrefs.GetInt(logLevel+"currentscore");
		
			// Each level loads only the unit types it spawns. The infantry levels load officer,
			// soldier, cannon and cavalry stats, harbour loads officer, soldier, ship and boat,
			// and shark loads soldier, ship and boat. Stats a branch does not list keep whatever
			// Global already held.
			if(logLevel == "mine"){
				Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
				Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
				Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
				Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
				Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
				Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
				Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
				Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
				Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
				Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
				Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
				Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
				Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
				
				Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
				Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
				Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
			}
			else if(logLevel == "valley"){
				Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
				Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
				Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
				Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
				Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
				Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
				Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
				Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
				Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
				Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
				Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
				Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
				Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
				
				Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
				Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
				Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
			}
			else if(logLevel == "china"){
				Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
				Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
				Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
				Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
				Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
				Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
				Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
				Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
				Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
				Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
				Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
				Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
				Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
				
				Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
				Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
				Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
			}
			else if(logLevel == "harbour"){
				Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
				Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
				Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
				Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
				Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
				Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
				Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
				Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
				Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
				Global.ship_current_health = PlayerPrefs.GetFloat("ship_current_health"+logLevel);
				Global.ship_current_damage = PlayerPrefs.GetFloat("ship_current_damage"+logLevel);
				Global.ship_current_walkspeed = PlayerPrefs.GetFloat("ship_current_walkspeed"+logLevel);
				Global.ship_current_ROF = PlayerPrefs.GetFloat("ship_current_ROF"+logLevel);
				Global.ship_current_droprate = PlayerPrefs.GetFloat("ship_current_droprate"+logLevel);
				Global.boat_current_health = PlayerPrefs.GetFloat("boat_current_health"+logLevel);
				Global.boat_current_walkspeed = PlayerPrefs.GetFloat("boat_current_walkspeed"+logLevel);
			}
			else if(logLevel == "shark"){
				Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
				Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
				Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
				Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
				Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
				Global.ship_current_health = PlayerPrefs.GetFloat("ship_current_health"+logLevel);
				Global.ship_current_damage = PlayerPrefs.GetFloat("ship_current_damage"+logLevel);
				Global.ship_current_walkspeed = PlayerPrefs.GetFloat("ship_current_walkspeed"+logLevel);
				Global.ship_current_ROF = PlayerPrefs.GetFloat("ship_current_ROF"+logLevel);
				Global.ship_current_droprate = PlayerPrefs.GetFloat("ship_current_droprate"+logLevel);
				Global.boat_current_health = PlayerPrefs.GetFloat("boat_current_health"+logLevel);
				Global.boat_current_walkspeed = PlayerPrefs.GetFloat("boat_current_walkspeed"+logLevel);
			}
			
			// Resuming jumps straight to announcing the saved wave. currentWave is the saved
			// index, so the message shows index plus one.
			gameState = "STARTNEXTWAVE";
			currentWave = PlayerPrefs.GetInt("cont"+logLevel);
		}
		else{
			// A fresh run starts at STARTINGWAVES with score 0 and this level's starting stats
			// from Global. A level name not listed here leaves Global's current stats unchanged.
			gameState = "STARTINGWAVES";
			score = 0;
			
			if(logLevel == "mine"){
				Global.officer_current_health = Global.mine_officer_starting_health;
				Global.officer_current_damage = Global.mine_officer_starting_damage;
				Global.officer_current_walkspeed = Global.mine_officer_starting_walkspeed;
				Global.officer_current_ROF = Global.mine_officer_starting_ROF;
				Global.soldier_current_health = Global.mine_soldier_starting_health;
				Global.soldier_current_damage = Global.mine_soldier_starting_damage;
				Global.soldier_current_walkspeed = Global.mine_soldier_starting_walkspeed;
				Global.soldier_current_ROF = Global.mine_soldier_starting_ROF;
				Global.soldier_current_runspeed = Global.mine_soldier_starting_runspeed;
				Global.cannon_current_health = Global.mine_cannon_starting_health;
				Global.cannon_current_damage = Global.mine_cannon_starting_damage;
				Global.cannon_current_walkspeed = Global.mine_cannon_starting_walkspeed;
				Global.cannon_current_ROF = Global.mine_cannon_starting_ROF;
				
				Global.cavalry_current_health = Global.mine_cavalry_starting_health;
				Global.cavalry_current_damage = Global.mine_cavalry_starting_damage;
				Global.cavalry_current_walkspeed = Global.mine_cavalry_starting_walkspeed;
				Global.cavalry_current_ROF = Global.mine_cavalry_starting_ROF;
			}
			else if(logLevel == "valley"){
				Global.officer_current_health = Global.valley_officer_starting_health;
				Global.officer_current_damage = Global.valley_officer_starting_damage;
				Global.officer_current_walkspeed = Global.valley_officer_starting_walkspeed;
				Global.officer_current_ROF = Global.valley_officer_starting_ROF;
				Global.soldier_current_health = Global.valley_soldier_starting_health;
				Global.soldier_current_damage = Global.valley_soldier_starting_damage;
				Global.soldier_current_walkspeed = Global.valley_soldier_starting_walkspeed;
				Global.soldier_current_ROF = Global.valley_soldier_starting_ROF;
				Global.soldier_current_runspeed = Global.valley_soldier_starting_runspeed;
				
				Global.cannon_current_health = Global.valley_cannon_starting_health;
				Global.cannon_current_damage = Global.valley_cannon_starting_damage;
				Global.cannon_current_walkspeed = Global.valley_cannon_starting_walkspeed;
				Global.cannon_current_ROF = Global.valley_cannon_starting_ROF;
				
				Global.cavalry_current_health = Global.valley_cavalry_starting_health;
				Global.cavalry_current_damage = Global.valley_cavalry_starting_damage;
				Global.cavalry_current_walkspeed = Global.valley_cavalry_starting_walkspeed;
				Global.cavalry_current_ROF = Global.valley_cavalry_starting_ROF;
			}
			else if(logLevel == "china"){
				// The china level reads the cross_ starting values from Global.
				Global.officer_current_health = Global.cross_officer_starting_health;
				Global.officer_current_damage = Global.cross_officer_starting_damage;
				Global.officer_current_walkspeed = Global.cross_officer_starting_walkspeed;
				Global.officer_current_ROF = Global.cross_officer_starting_ROF;
				Global.soldier_current_health = Global.cross_soldier_starting_health;
				Global.soldier_current_damage = Global.cross_soldier_starting_damage;
				Global.soldier_current_walkspeed = Global.cross_soldier_starting_walkspeed;
				Global.soldier_current_ROF = Global.cross_soldier_starting_ROF;
				Global.soldier_current_runspeed = Global.cross_soldier_starting_runspeed;
				Global.cannon_current_health = Global.cross_cannon_starting_health;
				Global.cannon_current_damage = Global.cross_cannon_starting_damage;
				Global.cannon_current_walkspeed = Global.cross_cannon_starting_walkspeed;
				Global.cannon_current_ROF = Global.cross_cannon_starting_ROF;
				
				Global.cavalry_current_health = Global.cross_cavalry_starting_health;
				Global.cavalry_current_damage = Global.cross_cavalry_starting_damage;
				Global.cavalry_current_walkspeed = Global.cross_cavalry_starting_walkspeed;
			}
			else if(logLevel == "harbour"){
				Global.officer_current_health = Global.harb_officer_starting_health;
				Global.officer_current_damage = Global.harb_officer_starting_damage;
				Global.officer_current_walkspeed = Global.harb_officer_starting_walkspeed;
				Global.officer_current_ROF = Global.harb_officer_starting_ROF;
				Global.soldier_current_health = Global.harb_soldier_starting_health;
				Global.soldier_current_damage = Global.harb_soldier_starting_damage;
				Global.soldier_current_walkspeed = Global.harb_soldier_starting_walkspeed;
				Global.soldier_current_ROF = Global.harb_soldier_starting_ROF;
				Global.soldier_current_runspeed = Global.harb_soldier_starting_runspeed;
				Global.ship_current_health = Global.harb_ship_starting_health;
				Global.ship_current_damage = Global.harb_ship_starting_damage;
				Global.ship_current_walkspeed = Global.harb_ship_starting_walkspeed;
				Global.ship_current_ROF = Global.harb_ship_starting_ROF;
				Global.ship_current_droprate = Global.harb_ship_starting_droprate;
				Global.boat_current_health = Global.harb_boat_starting_health;
				Global.boat_current_walkspeed = Global.harb_boat_starting_walkspeed;
			}
			else if(logLevel == "shark"){
				Global.soldier_current_health = Global.shark_soldier_starting_health;
				Global.soldier_current_damage = Global.shark_soldier_starting_damage;
				Global.soldier_current_walkspeed = Global.shark_soldier_starting_walkspeed;
				Global.soldier_current_ROF = Global.shark_soldier_starting_ROF;
				Global.soldier_current_runspeed = Global.shark_soldier_starting_runspeed;
				
				Global.ship_current_health = Global.shark_ship_starting_health;
				Global.ship_current_damage = Global.shark_ship_starting_damage;
				Global.ship_current_walkspeed = Global.shark_ship_starting_walkspeed;
				Global.ship_current_ROF = Global.shark_ship_starting_ROF;
				Global.ship_current_droprate = Global.shark_ship_starting_droprate;
				
				Global.boat_current_health = Global.shark_boat_starting_health;
				Global.boat_current_walkspeed = Global.shark_boat_starting_walkspeed;
			}
			
			
			// Two opening squads at initSquad1 and initSquad2 when the scene provides them. Their
			// routes are the player object for every point but the last.
			if(initSquad1 != null){
				SpawnSquad(true, initSquad1);
				SpawnSquad(true, initSquad2);
			}
		}
		
		// LevelStarted event with level and team. The map is cleared afterwards so later events
		// can add the same keys.
		customAttributes.Add ("type", "LevelStarted");
		customAttributes.Add("Level", logLevel);
		customAttributes.Add("Team", PlayerPrefs.GetString("team"));
		
		Analyse(customAttributes);
		
		customAttributes.Clear ();
	}
	
	/// <summary>
	/// Returns 0 for defense and 1 for skirmish, as read from PlayerPrefs in Start.
	/// </summary>
	public virtual int GetMode(){
		return gameMode;
	}
	
	/// <summary>
	/// Stores the pause flag for GetPause. Nothing in this class reads the flag itself.
	/// </summary>
	public virtual void Pause(){
		isPaused = true;
	}

	public virtual void UnPause(){
		isPaused = false;
	}
	
	public virtual bool GetPause(){
		return isPaused;
	}
	
	public virtual GameObject GetPlayerObject(){
		return player;
	}
	
	/// <summary>
	/// Returns isDisabled, which is set true after a win and left false after a loss or surrender.
	/// </summary>
	public virtual bool CheckState(){
		return isDisabled;
	}
	
	/// <summary>
	/// Only changes the state. The next Update logs the event, shows the lose screen, detonates the
	/// player and moves to END.
	/// </summary>
	public virtual void Surrender(){
		gameState = "SURRENDER";
	}
	
	/// <summary>
	/// isGameOver becomes true in any of the three end states.
	/// </summary>
	public virtual bool GetState(){
		return isGameOver;
	}
	
	/// <summary>
	/// Opens the shop from the between-wave menu: shows the back button, swaps to the menu camera
	/// and pauses. ShopCameraOff reverses each step and then tells InGameGUI through ShopReturn.
	/// </summary>
	public virtual void ShopCameraOn(){
		nextWaveButton.SetActiveRecursively(false);
		backButton.SetActiveRecursively(true);
		mainCamera.enabled = false;
		menuCamera.active = true;
		Pause();
	}
	
	public virtual void ShopCameraOff(){
		nextWaveButton.SetActiveRecursively(true);
		backButton.SetActiveRecursively(false);
		mainCamera.enabled = true;
		menuCamera.active = false;
		UnPause();
		((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShopReturn();	
	}
	
	/// <summary>
	/// Leaves SHOWINGUPGRADESCREEN. Update then announces and starts the wave at currentWave on its
	/// next call.
	/// </summary>
	public virtual void StartNextWave(){
		gameState = "STARTNEXTWAVE";
	}
	
	/// <summary>
	/// Stores a resume point: the wave index under "cont"+level and this level's unit stats under
	/// stat-plus-level keys that Start reads back. Start only resumes when the stored index is
	/// above 0, so a save made before the first wave is cleared gives a fresh start.
	/// </summary>
	public virtual void SaveCurrentWave(){
		
		// Example: on level "mine" with currentWave 5, the key "contmine" is set to 5.
		PlayerPrefs.SetInt("cont"+logLevel, currentWave);
		
		if(logLevel == "mine"){
			PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
			PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
			PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
			PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
			PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
			PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
			PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
			PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
			PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
			PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
			PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
			PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
			PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
			
			PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
			PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
			PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
		}
		else if(logLevel == "valley"){
			PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
			PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
			PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
			PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
			PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
			PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
			PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
			PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
			PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
			
			PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
			PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
			PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
			PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
			
			PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
			PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
			PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
			
		}
		else if(logLevel == "china"){
			PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
			PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
			PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
			PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
			PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
			PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
			PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
			PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
			PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
			
			PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
			PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
			PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
			PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
			
			PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
			PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
			PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
		}
		else if(logLevel == "harbour"){
			PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
			PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
			PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
			PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
			PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
			PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
			PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
			PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
			PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
			PlayerPrefs.SetFloat("ship_current_health"+logLevel, Global.ship_current_health);
			PlayerPrefs.SetFloat("ship_current_damage"+logLevel, Global.ship_current_damage );
			PlayerPrefs.SetFloat("ship_current_walkspeed"+logLevel, Global.ship_current_walkspeed);
			PlayerPrefs.SetFloat("ship_current_ROF"+logLevel, Global.ship_current_ROF);
			PlayerPrefs.SetFloat("ship_current_droprate"+logLevel, Global.ship_current_droprate);
			PlayerPrefs.SetFloat("boat_current_health"+logLevel, Global.boat_current_health);
			PlayerPrefs.SetFloat("boat_current_walkspeed"+logLevel, Global.boat_current_walkspeed);
		}
		else if(logLevel == "shark"){
			PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
			PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
			PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
			PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
			PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
			PlayerPrefs.SetFloat("ship_current_health"+logLevel, Global.ship_current_health);
			PlayerPrefs.SetFloat("ship_current_damage"+logLevel, Global.ship_current_damage );
			PlayerPrefs.SetFloat("ship_current_walkspeed"+logLevel, Global.ship_current_walkspeed);
			PlayerPrefs.SetFloat("ship_current_ROF"+logLevel, Global.ship_current_ROF);
			PlayerPrefs.SetFloat("ship_current_droprate"+logLevel, Global.ship_current_droprate);
			PlayerPrefs.SetFloat("boat_current_health"+logLevel, Global.boat_current_health);
			PlayerPrefs.SetFloat("boat_current_walkspeed"+logLevel, Global.boat_current_walkspeed);
		}
	}

	/// <summary>
	/// Forwards to the InGameGUI on the "Camera" object.
	/// </summary>
	public virtual void ShowUpgrades(){
		((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowUpgrades();
	}
		
	// Update is called once per frame
	public virtual void Update () {
		// Both message timeouts share guiTime, which counts down only while at least one of them
		// is active.
		if(startWaveTimeout || endWaveTimeout )
			guiTime -= Time.deltaTime;
		
		// Hides an "incoming" message after guiTimeOut and resets the timer. STARTINGWAVES is
		// excluded so the opening countdown, which also runs with startWaveTimeout set, is not
		// consumed here.
		if(startWaveTimeout && guiTime < 0 && gameState != "STARTINGWAVES")
		{
			((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).HideMessage();
			startWaveTimeout = false;
			guiTime = guiTimeOut;
		}

		// After the first guiTimeOut, wave 1 is announced with the group count for the mode:
		// noInWaves[0] in defense, or skirmishGroupNumber or sharkGroupNumber in skirmish. Update
		// then enters WAVES and starts the hide timeout. currentWave is still 0 here.
		if(gameState == "STARTINGWAVES"){
			if( endWaveTimeout && guiTime < 0)
			{
				if(gameMode == 0){
					if(level == "shark")
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave 1 incoming!\n" + " Defeat " + noInWaves[currentWave] + " ships");
					else{
						((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave 1 incoming!\n" + " Defeat " + noInWaves[currentWave] +" groups");
						
						// The WavesBegan event is sent only in defense mode on non-shark levels.
						customAttributes.Add("type", "WavesBegan");
                        customAttributes.Add("Wave", "FirstWave");

                        Analyse(customAttributes);

                        customAttributes.Clear();
					}
					
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
				else if(gameMode == 1){
					if(level == "shark")
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave 1 incoming!\n" + " Defeat " + sharkGroupNumber  + " ships");
					else
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave 1 incoming!\n" + " Defeat " + skirmishGroupNumber  + " groups");
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
				// The opening countdown is done. startWaveTimeout now times the "incoming"
				// message, which the check above hides.
				endWaveTimeout = false;
				gameState = "WAVES";
				
				guiTime = guiTimeOut;
				startWaveTimeout = true;
			}
		}
		else if(gameState == "WAVES"){
			
			// When spawnTime drops below zero it is reset to the interval and one group spawns.
			// Example: with waveTimes[2] = 4, the third wave gets a group every 4 seconds.
			// SpawnWave switches to FINISHINGWAVE after the last group.
			spawnTime -= Time.deltaTime;
			if(spawnTime < 0)
			{
				if(gameMode == 0)
					spawnTime = waveTimes[currentWave];
				else if(gameMode == 1){
					spawnTime = skirmishFreqNumber;
				}
				SpawnWave();
			}
			
		}
		else if(gameState == "FINISHINGWAVE"){
			// A wave ends only when reported kills reach the units spawned. JustScore does not add
			// to killAmount, so its kills alone never end a wave.
			if(killAmount >= killTarget)
			{
				if(gameMode == 0){
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave " + (currentWave+1) + "\ncomplete");
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
				else if(gameMode == 1)
				{
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave " + skirmishWaveCount + "\ncomplete");
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
				
				// Per-wave counters are reset. currentWave now points at the next wave, and both
				// the coin award and a later save use that value.
				currentWave++;
				endWaveTimeout = true;
				spawnTime = 1.0f;
				guiTime = guiTimeOut;
				waveCount = 0;
				killTarget = 0;
				killAmount = 0;
				
				if(gameMode == 0){
					// Defense is won when the next index would pass the end of noInWaves.
					// Otherwise enemy stats are scaled for the next wave.
					if(currentWave > noInWavesSize )
						gameState = "LEVELWON";
					else{
					
						gameState = "WAITFORNEXTWAVE";
						// Scaling compounds each wave: a stat with an increase of 0.1 goes 100,
						// 110, 121. Officer and soldier ROF are multiplied by their factor, cannon
						// ROF and ship drop rate are reduced by their fraction, and ship ROF is
						// raised by its fraction.
						if(logLevel == "mine"){
							Global.officer_current_health += Global.officer_current_health * Global.mine_officer_health_increase;
							Global.officer_current_damage += Global.officer_current_damage * Global.mine_officer_damage_increase;
							Global.officer_current_walkspeed += Global.officer_current_walkspeed * Global.mine_officer_walkspeed_increase;
							Global.officer_current_ROF *= Global.mine_officer_ROF_increase;
							Global.soldier_current_health += Global.soldier_current_health * Global.mine_soldier_health_increase;
							Global.soldier_current_damage += Global.soldier_current_damage * Global.mine_soldier_damage_increase;
							Global.soldier_current_walkspeed += Global.soldier_current_walkspeed * Global.mine_soldier_walkspeed_increase;
							Global.soldier_current_runspeed += Global.soldier_current_runspeed * Global.mine_soldier_runspeed_increase;
							Global.soldier_current_ROF *= Global.mine_soldier_ROF_increase;
							Global.cannon_current_health += Global.cannon_current_health * Global.mine_cannon_health_increase;
							Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.mine_cannon_damage_increase;
							Global.cannon_current_walkspeed += Global.cannon_current_walkspeed * Global.mine_cannon_walkspeed_increase;
							Global.cannon_current_ROF -= Global.cannon_current_ROF * Global.mine_cannon_ROF_increase;
							Global.cavalry_current_health += Global.cavalry_current_health * Global.mine_cavalry_health_increase;
							Global.cavalry_current_damage += Global.cavalry_current_damage * Global.mine_cavalry_damage_increase;
							Global.cavalry_current_walkspeed += Global.cavalry_current_walkspeed * Global.mine_cavalry_walkspeed_increase;
						}
						else if(logLevel == "valley"){
							Global.officer_current_health += Global.officer_current_health * Global.valley_officer_health_increase;
							Global.officer_current_damage += Global.officer_current_damage * Global.valley_officer_damage_increase;
							Global.officer_current_walkspeed += Global.officer_current_walkspeed * Global.valley_officer_walkspeed_increase;
							Global.officer_current_ROF *= Global.valley_officer_ROF_increase;
							Global.soldier_current_health += Global.soldier_current_health * Global.valley_soldier_health_increase;
							Global.soldier_current_damage += Global.soldier_current_damage * Global.valley_soldier_damage_increase;
							Global.soldier_current_walkspeed += Global.soldier_current_walkspeed * Global.valley_soldier_walkspeed_increase;
							Global.soldier_current_runspeed += Global.soldier_current_runspeed * Global.valley_soldier_runspeed_increase;
							Global.soldier_current_ROF *= Global.valley_soldier_ROF_increase;
							Global.cannon_current_health += Global.cannon_current_health * Global.valley_cannon_health_increase;
							Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.valley_cannon_damage_increase;
							Global.cannon_current_walkspeed += Global.cannon_current_walkspeed * Global.valley_cannon_walkspeed_increase;
							Global.cannon_current_ROF -= Global.cannon_current_ROF * Global.valley_cannon_ROF_increase;
							Global.cavalry_current_health += Global.cavalry_current_health * Global.valley_cavalry_health_increase;
							Global.cavalry_current_damage += Global.cavalry_current_damage * Global.valley_cavalry_damage_increase;
							Global.cavalry_current_walkspeed += Global.cavalry_current_walkspeed * Global.valley_cavalry_walkspeed_increase;
						}
						else if(logLevel == "china"){
							Global.officer_current_health += Global.officer_current_health * Global.cross_officer_health_increase;
							Global.officer_current_damage += Global.officer_current_damage * Global.cross_officer_damage_increase;
							Global.officer_current_walkspeed += Global.officer_current_walkspeed * Global.cross_officer_walkspeed_increase;
							Global.officer_current_ROF *= Global.cross_officer_ROF_increase;
							Global.soldier_current_health += Global.soldier_current_health * Global.cross_soldier_health_increase;
							Global.soldier_current_damage += Global.soldier_current_damage * Global.cross_soldier_damage_increase;
							Global.soldier_current_walkspeed += Global.soldier_current_walkspeed * Global.cross_soldier_walkspeed_increase;
							Global.soldier_current_runspeed += Global.soldier_current_runspeed * Global.cross_soldier_runspeed_increase;
							Global.soldier_current_ROF *= Global.cross_soldier_ROF_increase;
							Global.cannon_current_health += Global.cannon_current_health * Global.cross_cannon_health_increase;
							Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.cross_cannon_damage_increase;
							Global.cannon_current_walkspeed += Global.cannon_current_walkspeed * Global.cross_cannon_walkspeed_increase;
							Global.cannon_current_ROF -= Global.cannon_current_ROF * Global.cross_cannon_ROF_increase;
							Global.cavalry_current_health += Global.cavalry_current_health * Global.cross_cavalry_health_increase;
							Global.cavalry_current_damage += Global.cavalry_current_damage * Global.cross_cavalry_damage_increase;
							Global.cavalry_current_walkspeed += Global.cavalry_current_walkspeed * Global.cross_cavalry_walkspeed_increase;
						}
						else if(logLevel == "harbour"){
							Global.officer_current_health += Global.officer_current_health * Global.harb_officer_health_increase;
							Global.officer_current_damage += Global.officer_current_damage * Global.harb_officer_damage_increase;
							Global.officer_current_walkspeed += Global.officer_current_walkspeed * Global.harb_officer_walkspeed_increase;
							Global.officer_current_ROF *= Global.harb_officer_ROF_increase;
							Global.soldier_current_health += Global.soldier_current_health * Global.harb_soldier_health_increase;
							Global.soldier_current_damage += Global.soldier_current_damage * Global.harb_soldier_damage_increase;
							Global.soldier_current_walkspeed += Global.soldier_current_walkspeed * Global.harb_soldier_walkspeed_increase;
							Global.soldier_current_runspeed += Global.soldier_current_runspeed * Global.harb_soldier_runspeed_increase;
							Global.soldier_current_ROF *= Global.harb_soldier_ROF_increase;
							Global.ship_current_health += Global.ship_current_health * Global.harb_ship_health_increase;
							Global.ship_current_damage += Global.ship_current_damage * Global.harb_ship_damage_increase;
							Global.ship_current_walkspeed += Global.ship_current_walkspeed * Global.harb_ship_walkspeed_increase;
							Global.ship_current_ROF += Global.ship_current_ROF * Global.harb_ship_ROF_increase;
							Global.ship_current_droprate -= Global.ship_current_droprate * Global.harb_ship_droprate_increase;
							Global.boat_current_health += Global.boat_current_health * Global.harb_boat_health_increase;
							Global.boat_current_walkspeed += Global.boat_current_walkspeed * Global.harb_boat_walkspeed_increase;
						}
						else if(logLevel == "shark"){
							Global.soldier_current_health += Global.soldier_current_health * Global.shark_soldier_health_increase;
							Global.soldier_current_damage += Global.soldier_current_damage * Global.shark_soldier_damage_increase;
							Global.soldier_current_walkspeed += Global.soldier_current_walkspeed * Global.shark_soldier_walkspeed_increase;
							Global.soldier_current_runspeed += Global.soldier_current_runspeed * Global.shark_soldier_runspeed_increase;
							Global.soldier_current_ROF *= Global.shark_soldier_ROF_increase;
							Global.ship_current_health += Global.ship_current_health * Global.shark_ship_health_increase;
							Global.ship_current_damage += Global.ship_current_damage * Global.shark_ship_damage_increase;
							Global.ship_current_walkspeed += Global.ship_current_walkspeed * Global.shark_ship_walkspeed_increase;
							Global.ship_current_ROF += Global.ship_current_ROF * Global.shark_ship_ROF_increase;
							Global.ship_current_droprate -= Global.ship_current_droprate * Global.shark_ship_droprate_increase;
							Global.boat_current_health += Global.boat_current_health * Global.shark_boat_health_increase;
							Global.boat_current_walkspeed += Global.boat_current_walkspeed * Global.shark_boat_walkspeed_increase;
						}
					}
				}
				else if(gameMode == 1){
					// Skirmish has no winning wave, and its group count grows after each one.
					// Ground trace from 10: 12, 14, 16, then 16 sets 20 with interval 5. Then 20
					// becomes 22 because no band matches exactly 20, and 22 sets 25 with interval
					// 3, where it stays.
					gameState = "WAITFORNEXTWAVE";
					skirmishWaveCount++;
					
					// Shark trace from 2: 4, 6, then 6 becomes 9 and 9 becomes 12, both with
					// interval 15. Then 12 sets 10 with interval 10, and it stays at 10 after
					// that.
					if(level == "shark")
					{
						if(sharkGroupNumber >= 5 && sharkGroupNumber < 10){
							skirmishFreqNumber = 15;
							sharkGroupNumber += 3;
						}
						else if(sharkGroupNumber >= 10 && sharkGroupNumber < 20){
							skirmishFreqNumber = 10;
							sharkGroupNumber = 10;
						}
						else
							sharkGroupNumber +=  2;
					}	
					else
					{
						if(skirmishGroupNumber >= 6 && skirmishGroupNumber < 10){
							skirmishFreqNumber = 7;
							skirmishGroupNumber += 3;
						}
						else if(skirmishGroupNumber >= 15 && skirmishGroupNumber < 20){
							skirmishFreqNumber = 5;
							skirmishGroupNumber = 20;
						}
						else if (skirmishGroupNumber > 20){
							skirmishFreqNumber = 3;
							skirmishGroupNumber = 25;
						}
						else
							skirmishGroupNumber += 2;
					}
				}
			}
		} 
		else if(gameState == "SHOWINGUPGRADESCREEN") {
			//do nothing wait for menu scene to pass game state
		}
		else if(gameState == "STARTNEXTWAVE"){
			// STARTNEXTWAVE lasts one frame: it plays the tune, announces wave currentWave+1 (or
			// skirmishWaveCount), spawns opening squads and enters WAVES with the hide timeout
			// started. spawnTime was set to 1 when the previous wave finished, or in Awake on a
			// resumed run.
			audio.PlayOneShot(nextWaveTune);
			
			if(gameMode == 0){
				if(level == "shark"){
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave " + (currentWave + 1) + " incoming!\n" + " Defeat " + noInWaves[currentWave] + " ships");
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
				else{
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave " + (currentWave + 1) + " incoming!\n" + " Defeat " + noInWaves[currentWave]+ " groups");
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
			}
			else if(gameMode == 1){
				if(level == "shark"){
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave " + skirmishWaveCount + " incoming!\n" + " Defeat " + sharkGroupNumber +  " ships");
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
				else{
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Wave " + skirmishWaveCount + " incoming!\n" + " Defeat " + skirmishGroupNumber+ " groups");
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				}
			}
			
			// Opening squads at initSquad1 and initSquad4, aimed at the player like those in
			// Start. Their units add to this wave's killTarget.
			if(initSquad1 != null){
				SpawnSquad(true, initSquad1);
				SpawnSquad(true, initSquad4);
			}
			
			endWaveTimeout = false;
			startWaveTimeout = true;
			gameState = "WAVES";
			guiTime = guiTimeOut;
		}
		else if(gameState == "WAITFORNEXTWAVE"){
			// Once the "complete" message has timed out, this step hides the HUD and opens the
			// between-wave menu. It then pauses and moves to SHOWINGUPGRADESCREEN, which waits for
			// StartNextWave.
			if( endWaveTimeout && guiTime < 0) 
			{
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).HideMessage();
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).HideGUI();
				nextWaveButton.SetActiveRecursively(true);
				backButton.SetActiveRecursively(false);
				gameState = "SHOWINGUPGRADESCREEN";
				
				mainCamera.enabled = false;
				menuCamera.active = true;
				Pause();
				
				// The award grows with the index of the next wave: after the third wave is cleared
				// currentWave is 3 and 75 coins are added. The new balance is saved straight away
				// under "cannonCoins".
				Global.player_cannon_coins += (currentWave*25);
				PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
				
				// The stored per-level score works as a best score: it is reported and replaced
				// only when this run's score beats it. China reports to the cross leaderboard id
				// and shark to the fort id.
				if(score > PlayerPrefs.GetInt(logLevel+"currentscore")){
					if(logLevel == "mine"){
						GameCenterBinding.reportScore(score,"mine_highscore");
					}
					else if(logLevel == "china"){
						GameCenterBinding.reportScore(score,"cross_highscore");
						
					}
					else if(logLevel == "harbour"){
						GameCenterBinding.reportScore(score,"harbour_highscore");
					}
					else if(logLevel == "valley"){
						GameCenterBinding.reportScore(score,"valley_highscore");
					}
					else if(logLevel == "shark"){
						GameCenterBinding.reportScore(score,"fort_highscore");
					}
					PlayerPrefs.SetInt(logLevel+"currentscore", score);
				}
				
				// The first-wave achievement is reported once. The PlayerPrefs flag stops repeats
				// in later runs.
				if(PlayerPrefs.GetInt("firstwave") != 1)
				{
					GameCenterBinding.reportAchievement("first_wave", 100);
					PlayerPrefs.SetInt("firstwave",1);
				}
				
				// Best wave per level. The ten-wave achievement for a level is checked only when
				// this best rises and is at least 10, and each level has its own once-only flag.
				if(currentWave > PlayerPrefs.GetInt(logLevel+"wavecount"))
				{
					PlayerPrefs.SetInt(logLevel+"wavecount", currentWave);
					
					if(currentWave >= 10)
					{
						if(logLevel == "mine")
						{
							if(PlayerPrefs.GetInt("10minewavescomplete") != 1)
							{
								GameCenterBinding.reportAchievement("10_waves_mine", 100);
								PlayerPrefs.SetInt("10minewavescomplete",1);
							}
						}
						else if(logLevel == "china"){
							if(PlayerPrefs.GetInt("10chinawavescomplete") != 1)
							{
								GameCenterBinding.reportAchievement("10_waves_cross", 100);
								PlayerPrefs.SetInt("10chinawavescomplete",1);
							}
						}
						else if(logLevel == "harbour"){
							if(PlayerPrefs.GetInt("10harbourwavescomplete") != 1)
							{
								GameCenterBinding.reportAchievement("10_waves_harbour", 100);
								PlayerPrefs.SetInt("10harbourwavescomplete",1);
							}
						}
						else if(logLevel == "valley"){
							if(PlayerPrefs.GetInt("10valleywavescomplete") != 1)
							{
								GameCenterBinding.reportAchievement("10_waves_valley", 100);
								PlayerPrefs.SetInt("10valleywavescomplete",1);
							}
						}
						else if(logLevel == "shark"){
							if(PlayerPrefs.GetInt("10fortwavescomplete") != 1)
							{
								GameCenterBinding.reportAchievement("10_waves_fort", 100);
								PlayerPrefs.SetInt("10fortwavescomplete",1);
							}
						}
					}
				}
			}
		}
		else if(gameState == "LEVELWON"){
			
			// LEVELWON runs for one frame and starts with a LevelEnded event. CoinsEarned is the
			// balance change since Awake, including combo and wave awards but not the win bonus
			// added below.
			customAttributes.Add("type","LevelEnded");
			customAttributes.Add("Level",logLevel);
			customAttributes.Add("Outcome","LevelWon");
		
			customAttributes.Add("DoubleKills",totalDoubleKills.ToString());
			customAttributes.Add("TripleKills",totalTripleKills.ToString());
			customAttributes.Add("QuadKills",totalQuadKills.ToString());
			customAttributes.Add("EpicKills",totalEpicKills.ToString());
			customAttributes.Add("LegendKills",totalLegendKills.ToString());
			
			int coinsEarned = Global.player_cannon_coins - startingMoney;
			customAttributes.Add("CoinsEarned",coinsEarned.ToString());
			customAttributes.Add("BallsFired",Global.ballsFired.ToString());
			
			Analyse(customAttributes);
			
			customAttributes.Clear();
				
			// Reports the stored best score rather than this run's score. The per-level finish
			// achievement is sent once thanks to its flag.
			if(logLevel == "mine"){
				GameCenterBinding.reportScore(PlayerPrefs.GetInt(logLevel+"currentscore"),"mine_highscore");
				
				if(PlayerPrefs.GetInt("20minewavescomplete") != 1)
				{
					GameCenterBinding.reportAchievement("finish_mine", 100);
					PlayerPrefs.SetInt("20minewavescomplete",1);
				}
				
			}
			else if(logLevel == "china"){
				GameCenterBinding.reportScore(PlayerPrefs.GetInt(logLevel+"currentscore"),"cross_highscore");
				
				if(PlayerPrefs.GetInt("20crosswavescomplete") != 1)
				{
					GameCenterBinding.reportAchievement("finish_cross", 100);
					PlayerPrefs.SetInt("20crosswavescomplete",1);
				}
			}
			else if(logLevel == "harbour"){
				GameCenterBinding.reportScore(PlayerPrefs.GetInt(logLevel+"currentscore"),"harbour_highscore");
				
				if(PlayerPrefs.GetInt("20harbourwavescomplete") != 1)
				{
					GameCenterBinding.reportAchievement("finish_harbour", 100);
					PlayerPrefs.SetInt("20harbourwavescomplete",1);
				}
			}
			else if(logLevel == "valley"){
				GameCenterBinding.reportScore(PlayerPrefs.GetInt(logLevel+"currentscore"),"valley_highscore");
				
				if(PlayerPrefs.GetInt("20valleywavescomplete") != 1)
				{
					GameCenterBinding.reportAchievement("finish_bridge", 100);
					PlayerPrefs.SetInt("20valleywavescomplete",1);
				}
			}
			else if(logLevel == "shark"){
				GameCenterBinding.reportScore(PlayerPrefs.GetInt(logLevel+"currentscore"),"fort_highscore");
				
				if(PlayerPrefs.GetInt("20fortwavescomplete") != 1)
				{
					GameCenterBinding.reportAchievement("finish_fort", 100);
					PlayerPrefs.SetInt("20fortwavescomplete",1);
				}
			}
			
			isGameOver = true;
			
			// enemyTeam "union" means the player is confederate, so the confederate win tune
			// plays.
			if(enemyTeam == "union")
				audio.PlayOneShot(confederateWinTune);
			else
				audio.PlayOneShot(unionWinTune);
			mainCamera.enabled = false;
			cameraWin.enabled = true;
			cameraLoose.enabled = false;
			((InGameGUI) GameObject.Find("Camera").GetComponent(typeof(InGameGUI))).ShowWinScreen();
			((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("victory!\nYou beat all waves");
			((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
			((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowGold();
			
			// A 1000-coin win bonus is added and saved. The resume index is reset to 0 so the next
			// Start on this level begins fresh.
			Global.player_cannon_coins += 1000;
			PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
			PlayerPrefs.SetInt("cont"+logLevel,0);
			
			// Frees and shows the cursor for the end screen.
			Screen.showCursor = true;
			Screen.lockCursor = false;
			
			isDisabled = true;
			
			// Unlocks: mine unlocks china, and valley unlocks harbour. Harbour and china each mark
			// themselves done and unlock shark once both are done, in either order. These flags
			// are set again on every win.
			if(level == "mine"){
				PlayerPrefs.SetInt("dipdone",1);
				PlayerPrefs.SetInt("chinalock",1);
			}
			else if(level == "valley"){
				PlayerPrefs.SetInt("valdone",1);
				PlayerPrefs.SetInt("harblock",1);
			}
			else if(level == "harbour"){
				PlayerPrefs.SetInt("harbdone",1);
				if(PlayerPrefs.GetInt("chinadone") == 1)
					PlayerPrefs.SetInt("sharklock",1);
			}
			else if(level == "china"){
				PlayerPrefs.SetInt("chinadone",1);
				if(PlayerPrefs.GetInt("harbdone") == 1)
					PlayerPrefs.SetInt("sharklock",1);
			}
			gameState = "END";
		}
		else if(gameState == "LEVELLOST"){
			
			// Loss event. WaveReached is currentWave, which counts the waves fully cleared.
			customAttributes.Add("type","LevelEnded");
			customAttributes.Add("Level",logLevel);
			customAttributes.Add("Outcome","LevelLost");
			
			customAttributes.Add("WaveReached",currentWave.ToString());
			
			customAttributes.Add("DoubleKills",totalDoubleKills.ToString());
			customAttributes.Add("TripleKills",totalTripleKills.ToString());
			customAttributes.Add("QuadKills",totalQuadKills.ToString());
			customAttributes.Add("EpicKills",totalEpicKills.ToString());
			customAttributes.Add("LegendKills",totalLegendKills.ToString());
			
			int coinsEarned = Global.player_cannon_coins - startingMoney;
			customAttributes.Add("CoinsEarned",coinsEarned.ToString());
			customAttributes.Add("BallsFired",Global.ballsFired.ToString());
			
			Analyse(customAttributes);
			
			customAttributes.Clear();
			
			isGameOver = true;
			if(enemyTeam == "union")
				audio.PlayOneShot(confederateLooseTune);
			else
				audio.PlayOneShot(unionLooseTune);
			mainCamera.enabled = false;
			cameraWin.enabled = false;
			cameraLoose.enabled = true;
			((InGameGUI) GameObject.Find("Camera").GetComponent(typeof (InGameGUI))).ShowLooseScreen();
			Screen.showCursor = true;
			Screen.lockCursor = false;
			
			if(gameMode == 0){
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("defeat!\nYou reached " + currentWave + " waves");
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
				// Defense reward by waves cleared: 14 or more gives silver and 400 coins, 8 to 13
				// gives bronze and 200, and fewer gives nothing. Example: losing during the ninth
				// wave leaves currentWave at 8, so bronze.
				if(currentWave >= 14){
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowSilver();
					Global.player_cannon_coins += 400;
					PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
				}
				else if(currentWave >= 8){
					((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowBronze();
					Global.player_cannon_coins += 200;
					PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
				}
			}
			else if(gameMode == 1){
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("you survived " + skirmishWaveCount + " waves");
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
			}
			isDisabled = false;
			
			gameState = "END";
		}
		else if(gameState == "SURRENDER"){
			
			// Surrender is logged like a loss, with the outcome "Surrendered". In defense mode it
			// shows the out-of-ammo message, and then the player's PlayerDamageReceiver.Detonate
			// is called before END.
			customAttributes.Add("type","LevelEnded");
			customAttributes.Add("Level",logLevel);
			customAttributes.Add("Outcome","Surrendered");
			
			customAttributes.Add("WaveReached",currentWave.ToString());
			
			customAttributes.Add("DoubleKills",totalDoubleKills.ToString());
			customAttributes.Add("TripleKills",totalTripleKills.ToString());
			customAttributes.Add("QuadKills",totalQuadKills.ToString());
			customAttributes.Add("EpicKills",totalEpicKills.ToString());
			customAttributes.Add("LegendKills",totalLegendKills.ToString());
			
			int coinsEarned = Global.player_cannon_coins - startingMoney;
			customAttributes.Add("CoinsEarned",coinsEarned.ToString());
			customAttributes.Add("BallsFired",Global.ballsFired.ToString());
			
			Analyse(customAttributes);
			
			customAttributes.Clear();
			
			isGameOver = true;
			if(enemyTeam == "union")
				audio.PlayOneShot(confederateLooseTune);
			else
				audio.PlayOneShot(unionLooseTune);
			mainCamera.enabled = false;
			cameraWin.enabled = false;
			cameraLoose.enabled = true;
			((InGameGUI) GameObject.Find("Camera").GetComponent(typeof (InGameGUI))).ShowLooseScreen();
			Screen.showCursor = true;
			Screen.lockCursor = false;
			
			if(gameMode == 0){
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).SetMessage("Surrended!\nOut Of Ammo");
				((InGameGUI)playerCamera.GetComponent(typeof(InGameGUI))).ShowMessage();
			}
			else if(gameMode == 1){
				
			}
			isDisabled = false;
			
			((PlayerDamageReceiver)player.GetComponent(typeof(PlayerDamageReceiver))).Detonate();
			
			// END matches no branch, so Update idles after any end state. PlayerDead also leaves
			// END in place.
			gameState = "END";
		}	
		
	}
	
	/// <summary>
	/// Runs after every Update of the frame, so all kills counted during the frame are judged
	/// together. The gain since the last frame picks the tier: 2 is a double, 3 a triple, 4 a quad,
	/// 5 to 8 an epic and 9 or more a legend, while 0 or 1 give nothing. Each tier adds score,
	/// coins, popups at lastImpactPoint, a run tally and lifetime achievement progress.
	/// </summary>
	public virtual void LateUpdate(){
		
		GameObject coinPopup;
		
		// Example: three IncreaseScore calls in one frame give a gain of 3, so +300 score and +2
		// coins (6 with triplegains).
		switch(comboKillCount - previousComboKillCount){
			case 0:
				break;
			case 1:
				break;
			case 2:
				GameObject doubleKillPopup;
				doubleKillPopup = Instantiate(doubleKillCombo,lastImpactPoint,Quaternion.identity) as GameObject;
				// Combo and coin popups remove themselves after 3 seconds.
				Destroy(doubleKillPopup,3);
				score += 200;
				if(Global.triplegains){
					Global.player_cannon_coins += 3;
					 coinPopup = (GameObject) Instantiate (threeDollar, lastImpactPoint, Quaternion.identity);
					Destroy (coinPopup, 3);
				}
				else{
					Global.player_cannon_coins += 1;
					coinPopup = (GameObject) Instantiate (oneDollar, lastImpactPoint, Quaternion.identity);
					Destroy (coinPopup, 3);
					
				}
				
				totalDoubleKills++;
				
				// The first-double achievement is reported once, guarded by its own flag.
				if(PlayerPrefs.GetInt("firstdouble") != 1)
				{
					GameCenterBinding.reportAchievement("first_double", 100);
					PlayerPrefs.SetInt("firstdouble",1);
				}
				
				// Progress is reported as a percentage of count times 2, so 50 doubles reach 100.
				// The count is kept across runs and stops updating once the done flag is set.
				if(PlayerPrefs.GetInt("fiftydoubles") != 1)
				{
					int doubleCount = PlayerPrefs.GetInt("fiftydoublescount");
					
					doubleCount++;
					
					if(doubleCount < 50)
						GameCenterBinding.reportAchievement("fifty_doubles", doubleCount * 2);
					else if(doubleCount == 50)
					{
						GameCenterBinding.reportAchievement("fifty_doubles", 100);
						PlayerPrefs.SetInt("fiftydoubles",1);
					}
					PlayerPrefs.SetInt("fiftydoublescount",doubleCount);
				}
				break;
			case 3:
				GameObject tripleKillPopup;
				tripleKillPopup = Instantiate(tripleKillCombo,lastImpactPoint,Quaternion.identity) as GameObject;
				Destroy(tripleKillPopup,3);
				score += 300;
				if(Global.triplegains){
					Global.player_cannon_coins += 6;
					coinPopup = (GameObject) Instantiate (sixDollar, lastImpactPoint, Quaternion.identity);
					Destroy (coinPopup, 3);
				}
				else{
					Global.player_cannon_coins += 2;
					coinPopup = (GameObject) Instantiate (twoDollar, lastImpactPoint, Quaternion.identity);
					Destroy (coinPopup, 3);
				}
				
				totalTripleKills++;
				
				if(PlayerPrefs.GetInt("firsttriple") != 1)
				{
					GameCenterBinding.reportAchievement("first_triple", 100);
					PlayerPrefs.SetInt("firsttriple",1);
				}
				
				// Triple progress rises 2.5 percent per triple, so 40 triples reach 100.
				if(PlayerPrefs.GetInt("fortytriples") != 1)
				{
					int tripleCount = PlayerPrefs.GetInt("fortytriplesscount");
					
					tripleCount++;
					
					if(tripleCount < 40)
						GameCenterBinding.reportAchievement("forty_triples", tripleCount * 2.5f);
					else if(tripleCount == 40)
					{
						GameCenterBinding.reportAchievement("forty_triples", 100);
						PlayerPrefs.SetInt("fortytriples",1);
					}
					PlayerPrefs.SetInt("fortytriplesscount",tripleCount);
				}
				break;
			case 4:
				GameObject quadKillPopup;
				quadKillPopup = Instantiate(quadKillCombo,lastImpactPoint,Quaternion.identity) as GameObject;
				Destroy(quadKillPopup,3);
				score += 400;
				if(Global.triplegains){
					Global.player_cannon_coins += 12;
					coinPopup = (GameObject) Instantiate (twelveDollar, lastImpactPoint, Quaternion.identity);
					Destroy (coinPopup, 3);
				}
				else{
					Global.player_cannon_coins += 4;
					coinPopup = (GameObject) Instantiate (fourDollar, lastImpactPoint, Quaternion.identity);
					Destroy (coinPopup, 3);
				}
				
				totalQuadKills++;
				
				if(PlayerPrefs.GetInt("firstquad") != 1)
				{
					GameCenterBinding.reportAchievement("first_quad", 100);
					PlayerPrefs.SetInt("firstquad",1);
				}
				
				// Quad progress rises 4 percent per quad, so 25 quads reach 100.
				if(PlayerPrefs.GetInt("25quads") != 1)
				{
					int quadCount = PlayerPrefs.GetInt("25quadscount");
					
					quadCount++;
					
					if(quadCount < 25)
						GameCenterBinding.reportAchievement("25_quads", quadCount * 4);
					else if(quadCount == 25)
					{
						GameCenterBinding.reportAchievement("25_quads", 100);
						PlayerPrefs.SetInt("25quads",1);
					}
					PlayerPrefs.SetInt("25quadscount",quadCount);
				}
				break;
			// Gains of 5 to 8 in one frame all count as a single epic combo.
			case 5:
			case 6:
			case 7:
			case 8:
				
				GameObject epicKillPopup;
				epicKillPopup = Instantiate(epicKillCombo,lastImpactPoint,Quaternion.identity) as GameObject;
				Destroy(epicKillPopup,3);
				score += 500;
				if(Global.triplegains){
					Global.player_cannon_coins += 15;
					coinPopup = (GameObject) Instantiate(fifteenDollar, lastImpactPoint, Quaternion.identity);
					Destroy(coinPopup, 3);
				}
				else{
					Global.player_cannon_coins += 5;
					coinPopup = (GameObject) Instantiate(fiveDollar, lastImpactPoint, Quaternion.identity);
					Destroy(coinPopup, 3);
				}
				totalEpicKills++;
				
				if(PlayerPrefs.GetInt("firstepic") != 1)
				{
					GameCenterBinding.reportAchievement("first_epic", 100);
					PlayerPrefs.SetInt("firstepic",1);
				}
				
				if(PlayerPrefs.GetInt("10epics") != 1)
				{
					int epicCount = PlayerPrefs.GetInt("10epicscount");
					
					epicCount++;
					
					// Epic progress rises 10 percent per epic, so 10 epics reach 100.
					if(epicCount < 10)
						GameCenterBinding.reportAchievement("10_epics", epicCount * 10);
					else if(epicCount == 10)
					{
						GameCenterBinding.reportAchievement("10_epics", 100);
						PlayerPrefs.SetInt("10epics",1);
					}
					PlayerPrefs.SetInt("10epicscount",epicCount);
				}
				break;
		}

		// Gains of 9 or more are handled outside the switch, whose cases stop at 8.
		if(comboKillCount - previousComboKillCount >= 9)
		{
			GameObject legendKillPopup;
			legendKillPopup = Instantiate(legKillCombo,lastImpactPoint,Quaternion.identity) as GameObject;
			Destroy(legendKillPopup,3);
			score += 1000;
			if(Global.triplegains){
				Global.player_cannon_coins += 30;
				coinPopup = (GameObject) Instantiate(thirtyDollar, lastImpactPoint, Quaternion.identity);
				Destroy(coinPopup, 3);
			}
			else{
				Global.player_cannon_coins += 10;
				coinPopup = (GameObject) Instantiate(tenDollar, lastImpactPoint, Quaternion.identity);
				Destroy(coinPopup, 3);
			}
				
				totalLegendKills++;
			
				if(PlayerPrefs.GetInt("firstlegend") != 1)
				{
					GameCenterBinding.reportAchievement("first_legend", 100);
					PlayerPrefs.SetInt("firstlegend",1);
				}
				
				if(PlayerPrefs.GetInt("5legends") != 1)
				{
					int legendCount = PlayerPrefs.GetInt("5legendscount");
					
					legendCount++;
					
					// Legend progress rises 20 percent per legend, so 5 legends reach 100.
					if(legendCount < 5)
						GameCenterBinding.reportAchievement("5_legends", legendCount * 20);
					else if(legendCount == 5)
					{
						GameCenterBinding.reportAchievement("5_legends", 100);
						PlayerPrefs.SetInt("5legends",1);
					}
					PlayerPrefs.SetInt("5legendscount",legendCount);
				}
		}
		// Recording the count here makes each kill count toward only one frame's combo.
		previousComboKillCount = comboKillCount;
	}
	
	/// <summary>
	/// Ship kill bonus of 10 coins (30 with triplegains) with a popup at lastImpactPoint. It is not
	/// written to PlayerPrefs here; a later wave or level step that saves "cannonCoins" stores it.
	/// </summary>
	public virtual void ShipMoney(){
		GameObject coinPopup;
		
		if(Global.triplegains){
			Global.player_cannon_coins += 30;
			coinPopup = (GameObject) Instantiate(thirtyDollar, lastImpactPoint, Quaternion.identity);
			Destroy(coinPopup, 3);
		}
		else{
			Global.player_cannon_coins += 10;
			coinPopup = (GameObject) Instantiate(tenDollar, lastImpactPoint, Quaternion.identity);
			Destroy(coinPopup, 3);
		}
	}
	
	/// <summary>
	/// Boat kill bonus of 4 coins (12 with triplegains), handled the same way as ShipMoney.
	/// </summary>
	public virtual void BoatMoney(){
		GameObject coinPopup;
		
		if(Global.triplegains){
			Global.player_cannon_coins += 12;
			coinPopup = (GameObject) Instantiate(twelveDollar, lastImpactPoint, Quaternion.identity);
			Destroy(coinPopup, 3);
		}
		else{
			Global.player_cannon_coins += 4;
			coinPopup = (GameObject) Instantiate(fourDollar, lastImpactPoint, Quaternion.identity);
			Destroy(coinPopup, 3);
		}
	}
	
	/// <summary>
	/// Each call spawns one group for the current level type and counts it in waveCount. Once
	/// waveCount reaches the wave's group count (noInWaves[currentWave] in defense, the skirmish
	/// number otherwise), the state becomes FINISHINGWAVE and spawning stops.
	/// </summary>
	public virtual void SpawnWave(){
		// Mine and china spawn a squad each group, plus a cannon if none has come this wave. Every
		// third group of every third wave also brings cavalry. Example: wave index 3 with 9 groups
		// gets cavalry with groups 3, 6 and 9.
		if(level == "mine" || level == "china")
		{
			waveCount++;
			
			SpawnCannon();
			SpawnSquad(false, null);
			
			if(currentWave % 3 == 0 && waveCount % 3 == 0)
				SpawnCavalry();
			
			if(gameMode == 0){
				if(waveCount >= noInWaves[currentWave]) {
					gameState = "FINISHINGWAVE";
					// Clearing isCannon when the last group spawns lets the next wave have its own
					// cannon.
					isCannon = false;
				}
			}
			else if(gameMode == 1)
				if(waveCount >= skirmishGroupNumber){
					gameState = "FINISHINGWAVE";
					isCannon = false;
				}
		}		
		else if(level == "valley")
		{
			// Valley clears isCannon after every group, so each group brings a cannon along with
			// its squad.
			waveCount++;
			Debug.Log("waves: " + waveCount + "    " + skirmishGroupNumber);
			SpawnCannon();
			SpawnSquad(false, null);
			
			isCannon = false;
			
			if(gameMode == 0){
				if(waveCount >= noInWaves[currentWave])
					gameState = "FINISHINGWAVE";
			}
			else if(gameMode == 1)
				if(waveCount >= skirmishGroupNumber){
					gameState = "FINISHINGWAVE";
					Debug.Log("waves ending");
				}
		}
		else if(level == "harbour")
		{
			// Harbour adds one ship per wave, held back by isShip, plus a squad every group.
			waveCount++;
			
			SpawnShip();
			SpawnSquad(false, null);
			
			Debug.Log("Kill target: " + killTarget);
			
			if(gameMode == 0){
				if(waveCount >= noInWaves[currentWave]){
					
					gameState = "FINISHINGWAVE";
					
					isShip = false;
				}
			}
			else if(gameMode == 1)
				if(waveCount >= skirmishGroupNumber){
					
					gameState = "FINISHINGWAVE";
					
					isShip = false;
				}
		}
		else if(level == "shark"){
			// Shark spawns one ship per group. Its skirmish wave length is sharkGroupNumber rather
			// than skirmishGroupNumber.
			waveCount++;
			
			SpawnSharkShip();
			
			Debug.Log("Kill target: " + killTarget);
			
			if(gameMode == 0){
				if(waveCount >= noInWaves[currentWave])
					gameState = "FINISHINGWAVE";
			}
			else if(gameMode == 1)
				if(waveCount >= sharkGroupNumber)
					gameState = "FINISHINGWAVE";
		}
	}
	
	/// <summary>
	/// Spawns a cavalry lead on the fixed horse route and three riders placed at the lead's child
	/// slots. All four use the current cavalry speed and health and add 4 to killTarget.
	/// </summary>
	public virtual void SpawnCavalry(){
		
		GrabCavalryWayPoints();
		
		GameObject lead = null;
		GameObject rider = null;
		
		lead = Instantiate(cavalryLead, cavalryWayPointPos.transform.position, Quaternion.identity) as GameObject;
		((SeekerLoopingCavLead)lead.GetComponent(typeof(SeekerLoopingCavLead))).SetWaypoint(cavalryWayPoints);
		((SeekerLoopingCavLead)lead.GetComponent(typeof(SeekerLoopingCavLead))).SetSpeed(Global.cavalry_current_walkspeed);
		((CavDamageReceiver)lead.GetComponent(typeof(CavDamageReceiver))).SetHitPoints(Global.cavalry_current_health);
		
		// Riders are placed by child transforms of the lead found by name. The cavalry lead prefab
		// must contain cloneSpaceMid, cloneSpaceLeft_03 and cloneSpaceRight_02, or Find returns
		// null and reading its position throws.
		rider = Instantiate(cavalry, lead.transform.Find("cloneSpaceMid").position, Quaternion.identity) as GameObject;
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetWaypointClone(lead.transform.Find("cloneSpaceMid"));
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetOfficer(lead, 0);
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetSpeed(Global.cavalry_current_walkspeed);
		((CavDamageReceiver)rider.GetComponent(typeof(CavDamageReceiver))).SetHitPoints(Global.cavalry_current_health);
		
		
		rider = Instantiate(cavalry, lead.transform.Find("cloneSpaceLeft_03").position, Quaternion.identity) as GameObject;
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetWaypointClone(lead.transform.Find("cloneSpaceLeft_03"));
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetOfficer(lead, 0);
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetSpeed(Global.cavalry_current_walkspeed);
		((CavDamageReceiver)rider.GetComponent(typeof(CavDamageReceiver))).SetHitPoints(Global.cavalry_current_health);
		
		
		rider = Instantiate(cavalry, lead.transform.Find("cloneSpaceRight_02").position, Quaternion.identity) as GameObject;
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetWaypointClone(lead.transform.Find("cloneSpaceRight_02"));
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetOfficer(lead, 0);
		((SeekerLoopingCav)rider.GetComponent(typeof(SeekerLoopingCav))).SetSpeed(Global.cavalry_current_walkspeed);
		((CavDamageReceiver)rider.GetComponent(typeof(CavDamageReceiver))).SetHitPoints(Global.cavalry_current_health);
		
		killTarget += 4;
	}
	
	/// <summary>
	/// With init set, the squad spawns at pos and its route points to the player, so pos must not
	/// be null. Otherwise a random route is picked and the squad spawns at its first point. An
	/// officer is created first, then soldiers at the officer's child slots.
	/// </summary>
	public virtual void SpawnSquad(bool init, Transform pos){
		if(init){
			// The init route holds the player object five times, then the scene object waypoint14
			// as the last point.
			squadWaypoints[0] = player;
			squadWaypoints[1] = player;
			squadWaypoints[2] = player;
			squadWaypoints[3] = player;
			squadWaypoints[4] = player;
			squadWaypoints[5] = GameObject.Find("waypoint14");
		}
		else
			GrabSquadWaypoints();

		
		GameObject squadOfficer = null;
		GameObject squadSoldier = null;
		
		// Rounding a uniform draw from 0 to 2 gives 0 below 0.5, 1 up to 1.5 and 2 above that. So
		// about one squad in four gets a flag officer, and 1 and 2 both give a regular officer.
		float luk = Mathf.Round(Random.Range(0.0f, 2.0f));
		// Reseeds with the whole seconds of Time.time after the draw, and later draws follow from
		// that seed.
		Random.seed = (int)Time.time;
		switch ((int)luk){
		case 0:
			if(init)
				squadOfficer = Instantiate(flagOfficer, pos.position, Quaternion.identity) as GameObject;
			else
				squadOfficer = Instantiate(flagOfficer, squadWaypointPos.transform.position, Quaternion.identity) as GameObject;
			break;
		case 1:
		case 2:
			if(init){
				// Only regular officers get damage and rate of fire from Global here. No damage or
				// ROF is set for a flag officer.
				squadOfficer = Instantiate(officer, pos.position, Quaternion.identity) as GameObject;
				((MachineGun)squadOfficer.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.officer_current_damage);
				((MachineGun)squadOfficer.GetComponent(typeof(MachineGun))).SetROF(Global.officer_current_ROF);
			}
			else{
				squadOfficer = Instantiate(officer, squadWaypointPos.transform.position, Quaternion.identity) as GameObject;
				((MachineGun)squadOfficer.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.officer_current_damage);
				((MachineGun)squadOfficer.GetComponent(typeof(MachineGun))).SetROF(Global.officer_current_ROF);
			}
			break;
		}

		
		
		((SeekerLoopingOfficer)squadOfficer.GetComponent(typeof(SeekerLoopingOfficer))).SetWaypoint(squadWaypoints);
		((SeekerLoopingOfficer)squadOfficer.GetComponent(typeof(SeekerLoopingOfficer))).SetSpeed(Global.officer_current_walkspeed);
		// The officer is turned 180 degrees about Y after spawning.
		squadOfficer.transform.Rotate(0,180,0);
		((OfficerDamageReceiver)squadOfficer.GetComponent(typeof(OfficerDamageReceiver))).SetHitPoints(Global.officer_current_health);
		
		
		
		// One distance is drawn per squad and shared by all its soldiers.
		float range = Random.Range(minRange, maxRange);
		Random.seed = (int)Time.time;
		
		// Screens 480 pixels wide or less get two soldiers, so the squad is 3 units. Wider screens
		// get four soldiers, so 5 units.
		if(Screen.width <= 480){
			squadSoldier = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceLeft_01").position, Quaternion.identity) as GameObject;
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_01"));
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetOfficer(squadOfficer, range);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetSpeed(Global.soldier_current_walkspeed);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetRunSpeed(Global.soldier_current_runspeed);
			((DamageReceiver)squadSoldier.GetComponent(typeof(DamageReceiver))).SetHitPoints(Global.soldier_current_health);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
			
			squadSoldier = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceRight_01").position, Quaternion.identity) as GameObject;
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetWaypointClone(squadOfficer.transform.Find("cloneSpaceRight_01"));
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetOfficer(squadOfficer, range);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetSpeed(Global.soldier_current_walkspeed);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetRunSpeed(Global.soldier_current_runspeed);
			((DamageReceiver)squadSoldier.GetComponent(typeof(DamageReceiver))).SetHitPoints(Global.soldier_current_health);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
			
			// Officer plus two soldiers.
			killTarget += 3;
		}
		else{
			squadSoldier = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceMid").position, Quaternion.identity) as GameObject;
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetWaypointClone(squadOfficer.transform.Find("cloneSpaceMid"));
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetOfficer(squadOfficer, range);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetSpeed(Global.soldier_current_walkspeed);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetRunSpeed(Global.soldier_current_runspeed);
			((DamageReceiver)squadSoldier.GetComponent(typeof(DamageReceiver))).SetHitPoints(Global.soldier_current_health);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
			
			squadSoldier = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceRight_01").position, Quaternion.identity) as GameObject;
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetWaypointClone(squadOfficer.transform.Find("cloneSpaceRight_01"));
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetOfficer(squadOfficer, range);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetSpeed(Global.soldier_current_walkspeed);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetRunSpeed(Global.soldier_current_runspeed);
			((DamageReceiver)squadSoldier.GetComponent(typeof(DamageReceiver))).SetHitPoints(Global.soldier_current_health);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
			
			squadSoldier = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceLeft_01").position, Quaternion.identity) as GameObject;
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_01"));
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetOfficer(squadOfficer, range);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetSpeed(Global.soldier_current_walkspeed);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetRunSpeed(Global.soldier_current_runspeed);
			((DamageReceiver)squadSoldier.GetComponent(typeof(DamageReceiver))).SetHitPoints(Global.soldier_current_health);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
			
			squadSoldier = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceLeft_02").position, Quaternion.identity) as GameObject;
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_02"));
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetOfficer(squadOfficer, range);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetSpeed(Global.soldier_current_walkspeed);
			((SeekerLoopingClone)squadSoldier.GetComponent(typeof(SeekerLoopingClone))).SetRunSpeed(Global.soldier_current_runspeed);
			((DamageReceiver)squadSoldier.GetComponent(typeof(DamageReceiver))).SetHitPoints(Global.soldier_current_health);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
			((MachineGun)squadSoldier.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
			
			// Officer plus four soldiers.
			killTarget += 5;
		}
	}
	
	/// <summary>
	/// Spawns only when no cannon has come this wave and an enemy cannon prefab is assigned, so a
	/// level without one never spawns cannons. The route is picked at random and each spawn adds 1
	/// to killTarget.
	/// </summary>
	public virtual void SpawnCannon(){
		
		if(!isCannon && enemyCannon){
			
			GrabCannonWayPoints();
			
			GameObject clone = null;
			
			clone = Instantiate(enemyCannon, cannonWayPointPos.transform.position, Quaternion.identity) as GameObject;
			((SeekerLoopingCannon)clone.GetComponent(typeof(SeekerLoopingCannon))).SetWaypoint(cannonWayPoints);
			((SeekerLoopingCannon)clone.GetComponent(typeof(SeekerLoopingCannon))).SetSpeed(Global.cannon_current_walkspeed);
			((SeekerLoopingCannon)clone.GetComponent(typeof(SeekerLoopingCannon))).SetROF(Global.cannon_current_ROF);
			((CannonDamageReceiver)clone.GetComponent(typeof(CannonDamageReceiver))).SetHitPoints(Global.cannon_current_health);
			((EnemyCannonLauncher)clone.GetComponent(typeof(EnemyCannonLauncher))).SetDamage(Global.cannon_current_damage);
			
			isCannon = true;
			killTarget++;
		}
	}
	
	public virtual void SpawnShip(){
		
		if(isShip == false)
		{
			// The ship route has five points from named scene objects, and its first point is also
			// the spawn position.
			GameObject[] wayPoints = new GameObject[5];
			GameObject shipStart = GameObject.Find("shipwaypoint1");
			wayPoints[0] = shipStart;
			wayPoints[1] = GameObject.Find("shipwaypoint11");
			wayPoints[2] = GameObject.Find("shipwaypoint12");
			wayPoints[3] = GameObject.Find("shipwaypoint13");
			wayPoints[4] = GameObject.Find("shipwaypoint14");
			
			GameObject clone;
			
			clone = Instantiate(ship, shipStart.transform.position, Quaternion.identity) as GameObject;
			 ((SeekerLoopingShip)clone.GetComponent(typeof(SeekerLoopingShip))).SetWaypoint(wayPoints);
			((EnemyShipLauncher)clone.GetComponent(typeof(EnemyShipLauncher))).SetDamage(Global.ship_current_damage);
			((SeekerLoopingShip)clone.GetComponent(typeof(SeekerLoopingShip))).SetSpeed(Global.ship_current_walkspeed);
			((ShipDamageReceiver)clone.GetComponent(typeof(ShipDamageReceiver))).SetHitPoints(Global.ship_current_health);
			
			killTarget++;
			isShip = true;
		}
	}
	
	/// <summary>
	/// Rounding a draw from 0 to 1 picks the first ship for draws below 0.5 and the second
	/// otherwise, about half each. Both get the same damage, speed, health and drop interval from
	/// Global.
	/// </summary>
	public virtual void SpawnSharkShip(){
		
		float shipChoice = Mathf.Round(Random.Range(0.0f, 1.0f));
		
		switch((int)shipChoice)
		{
		case 0:
			GameObject sharkShipClone = Instantiate(sharkShip, sharkShipSpawnPos.position, Quaternion.identity) as GameObject;
			((EnemyShipLauncher)sharkShipClone.GetComponent(typeof(EnemyShipLauncher))).SetDamage(Global.ship_current_damage);
			((SharkShip)sharkShipClone.GetComponent(typeof(SharkShip))).SetSpeed(Global.ship_current_walkspeed);
			((SharkShip)sharkShipClone.GetComponent(typeof(SharkShip))).SetInterval(Global.ship_current_droprate);
			((ShipDamageReceiver)sharkShipClone.GetComponent(typeof(ShipDamageReceiver))).SetHitPoints(Global.ship_current_health);
			break;
		case 1:
			GameObject sharkShip2Clone = Instantiate(sharkShip2, sharkShipSpawnPos2.position, Quaternion.identity) as GameObject;
			((EnemyShipLauncher)sharkShip2Clone.GetComponent(typeof(EnemyShipLauncher))).SetDamage(Global.ship_current_damage);
			((SharkShip)sharkShip2Clone.GetComponent(typeof(SharkShip))).SetSpeed(Global.ship_current_walkspeed);
			((SharkShip)sharkShip2Clone.GetComponent(typeof(SharkShip))).SetInterval(Global.ship_current_droprate);
			((ShipDamageReceiver)sharkShip2Clone.GetComponent(typeof(ShipDamageReceiver))).SetHitPoints(Global.ship_current_health);
			break;
		}
		

		
		killTarget++;
	}
	
	/// <summary>
	/// Picks paired boat and boat-guy routes and hands both to the boat. The boat spawns at the
	/// boat route's first point and adds 1 to killTarget.
	/// </summary>
	public virtual void SpawnBoat(){
		
		GrabBoatWaypoints();
		
		GameObject clone = null;
		
		clone = Instantiate(boat, boatWayPointPos.transform.position, Quaternion.identity) as GameObject;
		((SeekerLoopingBoat)clone.GetComponent(typeof(SeekerLoopingBoat))).SetWaypoint(boatWayPoints, boatguyWayPoints);
		((SeekerLoopingBoat)clone.GetComponent(typeof(SeekerLoopingBoat))).SetSpeed(Global.boat_current_walkspeed);
		((BoatDamageReceiver)clone.GetComponent(typeof(BoatDamageReceiver))).SetHitPoints(Global.boat_current_health);
		
		killTarget++;
	}
	
	/// <summary>
	/// Spawns a shark boat at the given transform with boat speed and health, adding 1 to
	/// killTarget.
	/// </summary>
	public virtual void SpawnSharkBoat(Transform sharkPoint){
		
		GameObject clone = null;
		
		clone = Instantiate(sharkBoat, sharkPoint.position, Quaternion.identity) as GameObject;
		
		killTarget++;
		((SharkBoat)clone.GetComponent(typeof(SharkBoat))).SetSpeed(Global.boat_current_walkspeed);
		((SharkBoatDamageReceiver)clone.GetComponent(typeof(SharkBoatDamageReceiver))).SetHitPoints(Global.boat_current_health);
	}
	
	/// <summary>
	/// The boat guy starts at points[0], so the array needs at least one entry. It uses soldier
	/// stats and adds 1 to killTarget.
	/// </summary>
	public virtual void SpawnBoatGuy(Transform[] points){
		GameObject clone = null;
		
		clone = Instantiate(boatGuy, points[0].transform.position, Quaternion.identity) as GameObject;
		((SeekerLoopingBoatGuy)clone.GetComponent(typeof(SeekerLoopingBoatGuy))).SetWaypoint(points);
		((SeekerLoopingBoatGuy)clone.GetComponent(typeof(SeekerLoopingBoatGuy))).SetSpeed(Global.soldier_current_walkspeed);
		((DamageReceiverBoatGuy)clone.GetComponent(typeof(DamageReceiverBoatGuy))).SetHitPoints(Global.soldier_current_health);
		((MachineGun)clone.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
		((MachineGun)clone.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
		
		killTarget++;
	}
		
	/// <summary>
	/// Spawns a shark boat guy at a world position with soldier stats, adding 1 to killTarget.
	/// </summary>
	public virtual void SpawnSharkBoatGuy(Vector3 pos){
		GameObject clone = null;
		
		clone = Instantiate(sharkBoatGuy, pos, Quaternion.identity) as GameObject;
		 ((SharkBoatGuy)clone.GetComponent(typeof(SharkBoatGuy))).SetSpeed(Global.soldier_current_walkspeed);
		((DamageReceiverBoatGuy)clone.GetComponent(typeof(DamageReceiverBoatGuy))).SetHitPoints(Global.soldier_current_health);
		((MachineGun)clone.GetComponent(typeof(MachineGun))).IncreaseDamage(Global.soldier_current_damage);
		((MachineGun)clone.GetComponent(typeof(MachineGun))).SetROF(Global.soldier_current_ROF);
		
		killTarget++;
	}
	
	/// <summary>
	/// Fixed cavalry route, with the start listed at both index 0 and index 1 like the other routes
	/// here.
	/// </summary>
	public virtual void GrabCavalryWayPoints(){
		cavalryWayPointPos = GameObject.Find("horseWaypoint1");
		cavalryWayPoints[0] = cavalryWayPointPos;
		cavalryWayPoints[1] = cavalryWayPointPos;
		cavalryWayPoints[2] = GameObject.Find("horseWaypoint11");
		cavalryWayPoints[3] = GameObject.Find("horseWaypoint12");
		cavalryWayPoints[4] = GameObject.Find("horseWaypoint13");
		cavalryWayPoints[5] = GameObject.Find("horseWaypoint14");
	}
	
	/// <summary>
	/// Valley picks among six cannon routes and other levels among three. Each route's start is
	/// also where the cannon spawns.
	/// </summary>
	public virtual void GrabCannonWayPoints(){
		float luk;
		
		// Rounding a draw from 0 to 5 gives 0 and 5 about one time in ten each, and 1 to 4 about
		// one time in five each.
		if(level == "valley"){
			luk = Mathf.Round(Random.Range(0.0f, 5.0f));
			Random.seed = (int)Time.time;
			switch ((int)luk){
				case 0:
					cannonWayPointPos = GameObject.Find("cannonWaypoint1");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint11");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint12");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint13");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint14");
					break;
				case 1:
					cannonWayPointPos = GameObject.Find("cannonWaypoint2");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint21");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint22");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint23");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint24");
					break;
				case 2:
					cannonWayPointPos = GameObject.Find("cannonWaypoint3");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint31");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint32");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint33");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint34");
			break;
		case 3:
					cannonWayPointPos = GameObject.Find("cannonWaypoint4");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint41");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint42");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint43");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint44");
					break;
				case 4:
					cannonWayPointPos = GameObject.Find("cannonWaypoint5");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint51");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint52");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint53");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint54");
					break;
				case 5:
					cannonWayPointPos = GameObject.Find("cannonWaypoint6");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint61");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint62");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint63");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint64");
					break;
			}
		}
		else{
			// Rounding a draw from 0 to 2 gives route 0 and route 2 about a quarter each, and
			// route 1 about half.
			luk = Mathf.Round(Random.Range(0.0f, 2.0f));
			Random.seed = (int)Time.time;
			switch ((int)luk){
				case 0:
					cannonWayPointPos = GameObject.Find("cannonWaypoint1");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint11");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint12");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint13");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint14");
					break;
				case 1:
					cannonWayPointPos = GameObject.Find("cannonWaypoint2");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint21");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint22");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint23");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint24");
					break;
				case 2:
					cannonWayPointPos = GameObject.Find("cannonWaypoint3");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint31");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint32");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint33");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint34");
					break;
			}
		}
	}
	
	/// <summary>
	/// The boat route and the boat-guy route share the same index, so a boat always gets its
	/// matching boat-guy route.
	/// </summary>
	public virtual void GrabBoatWaypoints(){
		float luk = Mathf.Round(Random.Range(0.0f, 2.0f));
		Random.seed = (int)Time.time;
		switch ((int)luk){
			case 0:
				boatWayPointPos = GameObject.Find("boatwaypoint1");
				boatWayPoints[0] = boatWayPointPos;
				boatWayPoints[1] = boatWayPointPos;
				boatWayPoints[2] = GameObject.Find("boatwaypoint11");
				boatWayPoints[3] = GameObject.Find("boatwaypoint12");
				boatWayPoints[4] = GameObject.Find("boatwaypoint13");
				boatWayPoints[5] = GameObject.Find("boatwaypoint14");
				
				boatguyWayPointPos = GameObject.Find("boatguywaypoint1");
				boatguyWayPoints[0] = boatguyWayPointPos;
				boatguyWayPoints[1] = boatguyWayPointPos;
				boatguyWayPoints[2] = GameObject.Find("boatguywaypoint11");
				boatguyWayPoints[3] = GameObject.Find("boatguywaypoint12");
				boatguyWayPoints[4] = GameObject.Find("boatguywaypoint13");
				boatguyWayPoints[5] = GameObject.Find("boatguywaypoint14");
				break;
			case 1:
				boatWayPointPos = GameObject.Find("boatwaypoint2");
				boatWayPoints[0] = boatWayPointPos;
				boatWayPoints[1] = boatWayPointPos;
				boatWayPoints[2] = GameObject.Find("boatwaypoint21");
				boatWayPoints[3] = GameObject.Find("boatwaypoint22");
				boatWayPoints[4] = GameObject.Find("boatwaypoint23");
				boatWayPoints[5] = GameObject.Find("boatwaypoint24");
				
				boatguyWayPointPos = GameObject.Find("boatguywaypoint2");
				boatguyWayPoints[0] = boatguyWayPointPos;
				boatguyWayPoints[1] = boatguyWayPointPos;
				boatguyWayPoints[2] = GameObject.Find("boatguywaypoint21");
				boatguyWayPoints[3] = GameObject.Find("boatguywaypoint22");
				boatguyWayPoints[4] = GameObject.Find("boatguywaypoint23");
				boatguyWayPoints[5] = GameObject.Find("boatguywaypoint24");
				break;
			case 2:
				boatWayPointPos = GameObject.Find("boatwaypoint3");
				boatWayPoints[0] = boatWayPointPos;
				boatWayPoints[1] = boatWayPointPos;
				boatWayPoints[2] = GameObject.Find("boatwaypoint31");
				boatWayPoints[3] = GameObject.Find("boatwaypoint32");
				boatWayPoints[4] = GameObject.Find("boatwaypoint33");
				boatWayPoints[5] = GameObject.Find("boatwaypoint34");
				
				boatguyWayPointPos = GameObject.Find("boatguywaypoint3");
				boatguyWayPoints[0] = boatguyWayPointPos;
				boatguyWayPoints[1] = boatguyWayPointPos;
				boatguyWayPoints[2] = GameObject.Find("boatguywaypoint31");
				boatguyWayPoints[3] = GameObject.Find("boatguywaypoint32");
				boatguyWayPoints[4] = GameObject.Find("boatguywaypoint33");
				boatguyWayPoints[5] = GameObject.Find("boatguywaypoint34");
				break;
		}
	}
	
	/// <summary>
	/// Rounding a draw from 0 to 3 gives routes 0 and 3 about one time in six each, and routes 1
	/// and 2 about one time in three each.
	/// </summary>
	public virtual void GrabSquadWaypoints()
	{
		float luk = Mathf.Round(Random.Range(0.0f, 3.0f));
		
		Random.seed = (int)Time.time;
		
		switch ((int)luk){
		case 0:
			squadWaypointPos = GameObject.Find("waypoint1");
			squadWaypoints[0] = squadWaypointPos;
			squadWaypoints[1] = squadWaypointPos;
			squadWaypoints[2] = GameObject.Find("waypoint11");
			squadWaypoints[3] = GameObject.Find("waypoint12");
			squadWaypoints[4] = GameObject.Find("waypoint13");
			squadWaypoints[5] = GameObject.Find("waypoint14");
			break;
		case 1:
			squadWaypointPos = GameObject.Find("waypoint2");
			squadWaypoints[0] = squadWaypointPos;
			squadWaypoints[1] = squadWaypointPos;
			squadWaypoints[2] = GameObject.Find("waypoint21");
			squadWaypoints[3] = GameObject.Find("waypoint22");
			squadWaypoints[4] = GameObject.Find("waypoint23");
			squadWaypoints[5] = GameObject.Find("waypoint24");
			break;
		case 2:
			squadWaypointPos = GameObject.Find("waypoint3");
			squadWaypoints[0] = squadWaypointPos;
			squadWaypoints[1] = squadWaypointPos;
			squadWaypoints[2] = GameObject.Find("waypoint31");
			squadWaypoints[3] = GameObject.Find("waypoint32");
			squadWaypoints[4] = GameObject.Find("waypoint33");
			squadWaypoints[5] = GameObject.Find("waypoint34");
			break;
		case 3:
			squadWaypointPos = GameObject.Find("waypoint4");
			squadWaypoints[0] = squadWaypointPos;
			squadWaypoints[1] = squadWaypointPos;
			squadWaypoints[2] = GameObject.Find("waypoint41");
			squadWaypoints[3] = GameObject.Find("waypoint42");
			squadWaypoints[4] = GameObject.Find("waypoint43");
			squadWaypoints[5] = GameObject.Find("waypoint44");
			break;
		default:
			squadWaypointPos = GameObject.Find("waypoint1");
			squadWaypoints[0] = squadWaypointPos;
			squadWaypoints[1] = squadWaypointPos;
			squadWaypoints[2] = GameObject.Find("waypoint11");
			squadWaypoints[3] = GameObject.Find("waypoint12");
			squadWaypoints[4] = GameObject.Find("waypoint13");
			squadWaypoints[5] = GameObject.Find("waypoint14");
			break;
		}
	}
		
	
	/// <summary>
	/// Marks the player dead and moves to LEVELLOST unless the level is already at END. So a death
	/// after the level has finished does not replay the loss.
	/// </summary>
	public virtual void PlayerDead(){
		isPlayer = false;
		
		if(gameState != "END")
			gameState = "LEVELLOST";
	}
	
	public virtual bool CheckPlayer(){
		return isPlayer;
	}
	
	/// <summary>
	/// A kill that counts toward both ending the wave (killAmount) and the frame's combo.
	/// </summary>
	public virtual void IncreaseScore(int amount){
		score += amount;
		killAmount++;
		comboKillCount++;
	}
	
	/// <summary>
	/// Adds score and combo but not killAmount, so it never moves a wave toward its end. It also
	/// reports the first-kill achievement once.
	/// </summary>
	public virtual void JustScore(int amount){
		score += amount;
		comboKillCount++;
		
		if(PlayerPrefs.GetInt("firstkill") != 1)
		{
			GameCenterBinding.reportAchievement("first_kill", 100);
			PlayerPrefs.SetInt("firstkill",1);
		}
	}
	
	/// <summary>
	/// Counts a kill toward ending the wave without adding score or combo.
	/// </summary>
	public virtual void UpKillAmount(){
		killAmount++;
	}
	
	public virtual int GetScore(){
		return score;
	}
	
	/// <summary>
	/// LateUpdate, ShipMoney and BoatMoney place their popups at the last point set here.
	/// </summary>
	public virtual void SetLastImpactPoint(Vector3 point){
		lastImpactPoint = point;
	}
}
