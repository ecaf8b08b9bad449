/*
 * Holds the scene-wide state the other scripts reach through statics: the instance, input manager,
 * level, editor and game status. It applies the current sector's materials and keeps each level's
 * best results in PlayerPrefs. Saved results live under the key "S{sector}L{level}" as
 * "bombs,steps".
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public int retries;
	public static int sector = 0, levelToLoad;

	public static GameManager instance;
	public static InputManager inputManager;
	public static PlayLevel level;
	public static LevelEditor levelEditor;
	public GameObject scanner;
	public GameObject openPause;
	public GameObject bombFingerExplosion;
	public GameObject clearStage;
	public GameObject background;
	public GameObject backgroundPillar;
	public Cell cellPrefab;
	public Virus virusPrefab;
	public Bomb bombPrefab;
	public static GameStatus currentGameStatus;
	public Material[] cellsMaterials;
	public Material[] forbiddenCellsMaterials;
	public Material[] backgroundMaterial;
	public Material[] backgroundPillarsMaterial;

	void Awake(){
		instance = this;
		currentGameStatus = GameStatus.SETUP_MODE;
		// Sector 4 uses the sector 0 materials; any other sector indexes the arrays directly, so
		// the arrays need an entry for each sector used.
		if(sector == 4){
			cellPrefab.GetComponent<Renderer>().sharedMaterial = cellsMaterials[0];
			background.GetComponent<Renderer>().sharedMaterial = backgroundMaterial[0];
			background.gameObject.GetComponent<BrightMask>().displaceMaterial = backgroundMaterial[0];
			backgroundPillar.GetComponent<Renderer>().sharedMaterial = backgroundPillarsMaterial[0];
			backgroundPillar.gameObject.GetComponent<VertexColorDisplace>().displaceMaterial = backgroundPillarsMaterial[0];
		}else{
			cellPrefab.GetComponent<Renderer>().sharedMaterial = cellsMaterials[sector];
			background.GetComponent<Renderer>().sharedMaterial = backgroundMaterial[sector];
			background.gameObject.GetComponent<BrightMask>().displaceMaterial = backgroundMaterial[sector];
			backgroundPillar.GetComponent<Renderer>().sharedMaterial = backgroundPillarsMaterial[sector];
			backgroundPillar.gameObject.GetComponent<VertexColorDisplace>().displaceMaterial = backgroundPillarsMaterial[sector];
		}

	}

	void Start () {
		LevelMap.lastLevelPlayedS = sector;
		LevelMap.lastLevelPlayedL = levelToLoad;
		PlayerPrefs.SetString("LastLevelPlayed", sector+","+levelToLoad);
		PlayerPrefs.Save();
	}

	void GenerateLevel(){
	}

	/// <summary>
	/// The index of the current sector's materials: sector 4 uses the sector 0 materials, as in Awake.
	/// </summary>
	public static int GetMaterialsIndex(){
		return sector == 4 ? 0 : sector;
	}

	public void ChangeSkin(){
		levelEditor.UpdateCellsMaterial();
		background.GetComponent<Renderer>().sharedMaterial = backgroundMaterial[GetMaterialsIndex()];
		background.gameObject.GetComponent<BrightMask>().displaceMaterial = backgroundMaterial[GetMaterialsIndex()];
		backgroundPillar.GetComponent<Renderer>().sharedMaterial = backgroundPillarsMaterial[GetMaterialsIndex()];
		backgroundPillar.gameObject.GetComponent<VertexColorDisplace>().displaceMaterial = backgroundPillarsMaterial[GetMaterialsIndex()];
		// The enum cast binds before the +1, so this plays the track one enum value past the
		// sector's number.
		AudioManager.instance.ChangeMusic((MusicTracks)sector+1, false);
	}

	public virtual string Load(){
		if(PlayerPrefs.HasKey("S"+sector+"L"+levelToLoad)){
			return PlayerPrefs.GetString("S"+sector+"L"+levelToLoad, "0,0");
		}
		// Save only calls this after checking that the key exists, so it never parses "Error".
		return "Error";
	}

	public virtual bool  hasCompletedTheLevelBefore(){
		return PlayerPrefs.HasKey("S"+sector+"L"+levelToLoad);
	}

	public void Save(int bombCount, int steps){

		if(UnityAnalyticsIntegration.instance!=null){
			UnityAnalyticsIntegration.instance.LevelCompleted(GetLevelID(), !hasCompletedTheLevelBefore(), bombCount, steps, retries, Time.timeSinceLevelLoad);
		}

		if (PlayerPrefs.HasKey("S"+sector+"L"+levelToLoad)) {
			bool isNew = false;
			// Bomb count and steps are kept as separate bests: stored "3,10" followed by a result
			// of 2 bombs and 12 steps becomes "2,10".
			string[] values = Load().Split(new char[]{','});
			if(bombCount < int.Parse(values[0])){
				values[0] = "" + bombCount;
				isNew = true;
			}
			if(steps < int.Parse(values[1])){
				values[1] = "" + steps;
				isNew = true;
			}
			if(isNew){
				PlayerPrefs.SetString("S"+sector+"L"+levelToLoad, values[0]+","+values[1]);
				PlayerPrefs.Save();
			}
		}else{
			PlayerPrefs.SetString("S"+sector+"L"+levelToLoad, bombCount+","+steps);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Builds the same "S{sector}L{level}" string used as the PlayerPrefs key.
	/// </summary>
	public virtual string GetLevelID(){
		return "S"+sector+"L"+levelToLoad;
	}

}
