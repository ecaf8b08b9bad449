// Stand-in for the game's level server, which can't be had here. It keeps the levels saved to it in
// a file beside PlayerPrefs' (so that a level saved in one run can be played in the next), one a
// line: id, password, structure, sector, best bombs, best steps, plays, completions and ratings.
// Each request is a coroutine that answers a frame later, as a request would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DatabaseManager : MonoBehaviour {
	public delegate void DBDelegate(Dictionary<string, object> dict);

	public static DatabaseManager instance;

	static readonly string[] fields = { "id", "password", "structure", "sector", "bombs", "steps", "plays", "completions", "ratings" };

	void Awake(){
		instance = this;
	}

	static string FilePath {
		get { return Path.Combine(Application.persistentDataPath, "levels.txt"); }
	}

	static List<Dictionary<string, object>> LoadLevels(){
		List<Dictionary<string, object>> levels = new List<Dictionary<string, object>>();
		if(File.Exists(FilePath)){
			foreach(string line in File.ReadAllLines(FilePath)){
				string[] values = line.Split('\t');
				Dictionary<string, object> level = new Dictionary<string, object>();
				for(int i = 0; i < fields.Length; i++){
					level[fields[i]] = values[i];
				}
				levels.Add(level);
			}
		}
		return levels;
	}

	static void StoreLevels(List<Dictionary<string, object>> levels){
		Directory.CreateDirectory(Application.persistentDataPath);
		List<string> lines = new List<string>();
		foreach(Dictionary<string, object> level in levels){
			string[] values = new string[fields.Length];
			for(int i = 0; i < fields.Length; i++){
				values[i] = "" + level[fields[i]];
			}
			lines.Add(string.Join("\t", values));
		}
		File.WriteAllLines(FilePath, lines);
	}

	/// <summary>
	/// The level saved under this id, or null.
	/// </summary>
	public static Dictionary<string, object> FindLevel(string id){
		foreach(Dictionary<string, object> level in LoadLevels()){
			if((string)level["id"] == id){
				return level;
			}
		}
		return null;
	}

	/// <summary>
	/// A structure is a level when it has 81 digits, each a cell type.
	/// </summary>
	public IEnumerator SaveLevel(string levelStructure, int sector, int bombs, int steps, DBDelegate ok, DBDelegate fail){
		yield return null;
		bool isLevel = levelStructure != null && levelStructure.Length == 81;
		for(int i = 0; isLevel && i < 81; i++){
			isLevel = levelStructure[i] >= '0' && levelStructure[i] <= '0' + (int)CellTypes.FINALBOSS;
		}
		if(!isLevel){
			print("Level server: SaveLevel failed, not a level");
			fail(new Dictionary<string, object> { { "error", "not a level" } });
			yield break;
		}
		List<Dictionary<string, object>> levels = LoadLevels();
		Dictionary<string, object> level = new Dictionary<string, object>();
		level["id"] = "" + (levels.Count + 1);
		level["password"] = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
		level["structure"] = levelStructure;
		level["sector"] = "" + sector;
		level["bombs"] = "" + bombs;
		level["steps"] = "" + steps;
		level["plays"] = "0";
		level["completions"] = "0";
		level["ratings"] = "";
		levels.Add(level);
		StoreLevels(levels);
		print("Level server: level " + level["id"] + " saved, password " + level["password"]);
		ok(new Dictionary<string, object> { { "id", level["id"] }, { "password", level["password"] } });
	}

	public IEnumerator PlayedLevel(string id, DBDelegate ok, DBDelegate fail){
		yield return null;
		ChangeLevel(id, ok, fail, level => level["plays"] = "" + (int.Parse((string)level["plays"]) + 1));
	}

	/// <summary>
	/// Counts the completion and keeps the level's fewest bombs and steps.
	/// </summary>
	public IEnumerator LevelCompleted(string id, int bombs, int steps, DBDelegate ok, DBDelegate fail){
		yield return null;
		ChangeLevel(id, ok, fail, level => {
			level["completions"] = "" + (int.Parse((string)level["completions"]) + 1);
			level["bombs"] = "" + Math.Min(bombs, int.Parse((string)level["bombs"]));
			level["steps"] = "" + Math.Min(steps, int.Parse((string)level["steps"]));
		});
	}

	public IEnumerator LevelRated(string id, int stars, DBDelegate ok, DBDelegate fail){
		yield return null;
		ChangeLevel(id, ok, fail, level => level["ratings"] = ((string)level["ratings"] + " " + stars).Trim());
	}

	void ChangeLevel(string id, DBDelegate ok, DBDelegate fail, Action<Dictionary<string, object>> change){
		List<Dictionary<string, object>> levels = LoadLevels();
		foreach(Dictionary<string, object> level in levels){
			if((string)level["id"] == id){
				change(level);
				StoreLevels(levels);
				print("Level server: level " + id + " now " + string.Join(", ", Describe(level)));
				ok(level);
				return;
			}
		}
		print("Level server: no level " + id);
		fail(new Dictionary<string, object> { { "error", "no level " + id } });
	}

	static List<string> Describe(Dictionary<string, object> level){
		List<string> parts = new List<string>();
		foreach(string field in new string[] { "bombs", "steps", "plays", "completions", "ratings" }){
			parts.Add(field + " " + level[field]);
		}
		return parts;
	}
}
