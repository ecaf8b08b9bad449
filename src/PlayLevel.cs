/*
 * Runs one 9x9 puzzle board: it builds cell objects from a level string, previews bomb patterns by
 * selecting cells, and plays the explosion chain step by step. StartExplosion seeds one explosion
 * and calls Explode, which advances every live explosion, applies the add, remove and prevent
 * requests queued during that pass, then either schedules itself again or ends the chain. A chain
 * ends as soon as any virus is destroyed, or when no explosions remain. Failure calls
 * RestartCells; cells are restored in RestartAllCells, which Scanner.ResetAll calls and which
 * returns the game to setup mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PlayLevel : MonoBehaviour {
	public Level currentLevel;

	/// <summary>
	/// Counts VirusDestoyed calls since StartExplosion. Any nonzero value ends the chain in
	/// Explode, so it holds the viruses hit in the final step.
	/// </summary>
	private int virusDestoyedThisStep;

	/// <summary>
	/// Number of Explode calls in the current chain; StartExplosion resets it to zero and the first
	/// step makes it 1.
	/// </summary>
	public int steps;
	/// <summary>
	/// World-space box around all non-hole cells, grown in GenerateLevel and handed to CameraZoom.
	/// </summary>
	public Bounds levelBoundaries;

	/// <summary>
	/// Board indexed [x, y], each 0..8: x is the column and y the row as read from the level
	/// string.
	/// </summary>
	public Cell[,] Cells;

	/// <summary>
	/// Live explosions, advanced once per step. The three lists below buffer changes requested
	/// during a step and are applied and cleared at its end, since a List cannot be changed inside
	/// its own foreach.
	/// </summary>
	public List<Explosion> explosions;
	public List<Explosion> explosionsToAdd;
	public List<Explosion> explosionsToRemove;
	public List<Explosion> explosionsToPrevent;

	/// <summary>
	/// Set by ResetLevel so the next RestartAllCells also destroys placed bombs; it is cleared
	/// after that pass, so a retry after failure keeps them.
	/// </summary>
	private bool removeBombsOnRestart;

	void Awake() {
		// Registered in Awake, before any Start runs, so other objects can reach the board through
		// GameManager.level.
		GameManager.level = this;

		explosions = new List<Explosion>();
		explosionsToAdd = new List<Explosion>();
		explosionsToRemove = new List<Explosion>();
		explosionsToPrevent = new List<Explosion>();
		levelBoundaries = new Bounds();
	}

	// Use this for initialization
	protected virtual void Start () {
		// Loads the level chosen by GameManager.sector and levelToLoad and builds it. The camera
		// is fitted afterwards because the bounds only exist once GenerateLevel has run.
		currentLevel = LevelsList.GetLevel(GameManager.sector, GameManager.levelToLoad);
		GenerateLevel(currentLevel.levelStructure);
		Camera.main.GetComponent<CameraZoom>().AdjustToBounds(levelBoundaries);
	}

	protected virtual void GenerateLevel(string levelInfo) {
		// Reads one character per cell, row by row, so cell (x, y) takes character y*9+x; for
		// example, (2,1) uses index 11. The string needs at least 81 characters, or Substring
		// throws once the remainder is empty.
		Cells = new Cell[9,9];
		for (int y = 0 ; y < 9 ; y++) {
			for (int x = 0 ; x < 9 ; x++) {
				string c = levelInfo.Substring(0,1);
				levelInfo = levelInfo.Substring(1);

				// Places cell (4,4) at the origin with rows running toward -z: (0,0) sits at
				// (-4,0,4) and (8,8) at (4,0,-4).
				Cells[x,y] = Instantiate(GameManager.instance.cellPrefab, 
				                         new Vector3(x-4,0f,-y+4), Quaternion.identity);
				
				// Names are 1-based, so cell (0,0) becomes Cell-1-1.
				Cells[x,y].gameObject.name = "Cell-"+ (x + 1) + "-" + (y + 1);
				Cells[x,y].gameObject.transform.parent = transform;
				
				Cells[x,y].SetType(c);
				Cells[x,y].coordinates = new Vector2(x, y);

				Cells[x,y].transform.Rotate(Vector3.left,90f);

				if (Cells[x,y].cellType != CellTypes.HOLE) {
					// Default Bounds have zero size, so the first non-hole cell seeds a unit box
					// and each later one adds a 1.5-unit box around its centre.
					if (levelBoundaries.size == Vector3.zero) {
						levelBoundaries = new Bounds(Cells[x,y].transform.position,Vector3.one);
					} else {
						levelBoundaries.Encapsulate(new Bounds(Cells[x,y].transform.position, Vector3.one * 1.5f));
					}
				}
				
			}
		}
	}

	public void PrintLevel() {
		// Builds C# source for a method that returns the current board as nine quoted rows of cell
		// type numbers, and logs it to the console.
		string result = "public static string GetLevelX()\n{\nstring lvl;\nlvl = ";
		for (int y = 0 ; y < 9 ; y++) {
			result += "\"";
			for (int x = 0 ; x < 9 ; x++) {
				result += string.Empty + (int)Cells[x,y].cellType;
			}
			// Rows 0..7 end with a string concatenation and the last row with the statement
			// terminator.
			if (y < 8) {
				result += "\" +\n";
			} else {
				result += "\";\n";
			}

		}
		result += "return lvl;\n}";
		print(result);
	}

	public void OneTimeSelection(Vector2 coordinates)
	{
		// Only bomb cells preview, both as temporary selection: a rotated bomb shows the diagonal
		// pattern, otherwise the plus pattern.
		if(Cells [(int)coordinates.x, (int)coordinates.y].cellType == CellTypes.BOMB) {
			if (Cells [(int)coordinates.x, (int)coordinates.y].bomb.isRotated) {
				SetSelectCellsInX(coordinates, true, true);
			} else {
				SetSelectCellsInPlus(coordinates, true, true);
			}
		}
	}
	
	public void SetSelectCell(Vector2 coordinates, bool selected) {
		Cells[(int)coordinates.x, (int)coordinates.y].SetSelected(selected);
	}

	public void SetSelectCellsInPlus(Vector2 coordinates, bool selected, bool tempSelection = false) {		
		// StartCoroutine by name passes a single object, so the temporary flag rides in z as 1 or
		// 0.
		Vector3 coorAndTemp;
		if (tempSelection) {
			coorAndTemp = new Vector3(coordinates.x, coordinates.y, 1f);
		} else {
			coorAndTemp = new Vector3(coordinates.x, coordinates.y, 0f);
		}

		// Deselecting first stops any running reveal so it cannot select more cells after they are
		// cleared, then clears the whole pattern at once.
		if (!selected) {
			StopCoroutine("SetSelectCellsTrueInPlusEnum");
			SetSelectCellsFalseInPlus(coordinates);
			return;
		}

		StartCoroutine("SetSelectCellsTrueInPlusEnum", coorAndTemp);
	}

	/// <summary>
	/// Grows a plus from the centre one cell per 0.1s on each arm: sL2 left, sR1 right, sN2 up
	/// (lower y), sO1 down. NORMAL and BLOCKED cells are selected and the arm continues. Any other
	/// non-hole type is selected and ends the arm, and a HOLE or the edge ends it without
	/// selecting. An ended arm is pinned to 0 or 8, and the loop stops when all four are pinned.
	/// From (4,4) on an open board this takes four steps.
	/// </summary>
	IEnumerator SetSelectCellsTrueInPlusEnum(Vector3 coordinatesAndTemp) {
		bool isTemp = coordinatesAndTemp.z == 1f ? true : false;
		bool selected = true;

		int x = (int)coordinatesAndTemp.x;		
		int sL2 = x;
		int sR1 = x;
		
		int y = (int)coordinatesAndTemp.y;
		int sN2 = y;
		int sO1 = y;
		
		Cells[x, y].SetSelected(selected, isTemp);
		while (sL2 > 0 || sR1 < 8 || sN2 > 0 || sO1 < 8) {
			if (selected) {
				yield return new WaitForSeconds(0.1f);
			}
			
			sL2--;
			// Range is checked before indexing, so a cursor at -1 falls to the else branch and is
			// pinned back to 0.
			if(sL2 >=0 && (Cells[sL2, y].cellType == CellTypes.NORMAL || Cells[sL2, y].cellType == CellTypes.BLOCKED)) {
				Cells[sL2, y].SetSelected(selected, isTemp);
			} else if (sL2 >= 0 && Cells[sL2, y].cellType != CellTypes.HOLE) {
				Cells[sL2, y].SetSelected(selected, isTemp);
				sL2 = 0;
			} else {
				sL2 = 0;
			}
			
			sR1++;
			if(sR1 <=8 && (Cells[sR1, y].cellType == CellTypes.NORMAL || Cells[sR1, y].cellType == CellTypes.BLOCKED)) {
				Cells[sR1, y].SetSelected(selected, isTemp);
			} else if (sR1<= 8 && Cells[sR1, y].cellType != CellTypes.HOLE) {
				Cells[sR1, y].SetSelected(selected, isTemp);
				sR1 = 8;
			} else {
				sR1 = 8;
			}
			
			
			
			sN2--;
			if(sN2>=0 && (Cells[x, sN2].cellType == CellTypes.NORMAL || Cells[x, sN2].cellType == CellTypes.BLOCKED)) {
				Cells[x, sN2].SetSelected(selected, isTemp);
			} else if (sN2>=0 && Cells[x, sN2].cellType != CellTypes.HOLE) {
				Cells[x, sN2].SetSelected(selected, isTemp);
				sN2 = 0;
			} else {
				sN2 = 0;
			}
			
			sO1++;
			if(sO1 <=8 && (Cells[x, sO1].cellType == CellTypes.NORMAL || Cells[x, sO1].cellType == CellTypes.BLOCKED)) {
				Cells[x, sO1].SetSelected(selected, isTemp);
			} else if (sO1<= 8 && Cells[x, sO1].cellType != CellTypes.HOLE) {
				Cells[x, sO1].SetSelected(selected, isTemp);
				sO1 = 8;
			} else {
				sO1 = 8;
			}
		}
	}

	/// <summary>
	/// Uses the same walk and stopping rules as the reveal, but without delays or the temporary
	/// flag. It therefore clears the same cells in one frame, as long as cell types have not
	/// changed.
	/// </summary>
	void SetSelectCellsFalseInPlus(Vector2 coordinates) {
		bool selected = false;

		int x = (int)coordinates.x;		
		int sL2 = x;
		int sR1 = x;
		
		int y = (int)coordinates.y;
		int sN2 = y;
		int sO1 = y;

		Cells[x, y].SetSelected(selected);
		while (sL2 > 0 || sR1 < 8 || sN2 > 0 || sO1 < 8) {
			sL2--;
			if(sL2 >=0 && (Cells[sL2, y].cellType == CellTypes.NORMAL || Cells[sL2, y].cellType == CellTypes.BLOCKED)) {
				Cells[sL2, y].SetSelected(selected);
			} else if (sL2 >= 0 && Cells[sL2, y].cellType != CellTypes.HOLE) {
				Cells[sL2, y].SetSelected(selected);
				sL2 = 0;
			} else {
				sL2 = 0;
			}
			
			sR1++;
			if(sR1 <=8 && (Cells[sR1, y].cellType == CellTypes.NORMAL || Cells[sR1, y].cellType == CellTypes.BLOCKED)) {
				Cells[sR1, y].SetSelected(selected);
			} else if (sR1<= 8 && Cells[sR1, y].cellType != CellTypes.HOLE) {
				Cells[sR1, y].SetSelected(selected);
				sR1 = 8;
			} else {
				sR1 = 8;
			}
			
			
			
			sN2--;
			if(sN2>=0 && (Cells[x, sN2].cellType == CellTypes.NORMAL || Cells[x, sN2].cellType == CellTypes.BLOCKED)) {
				Cells[x, sN2].SetSelected(selected);
			} else if (sN2>=0 && Cells[x, sN2].cellType != CellTypes.HOLE) {
				Cells[x, sN2].SetSelected(selected);
				sN2 = 0;
			} else {
				sN2 = 0;
			}
			
			sO1++;
			if(sO1 <=8 && (Cells[x, sO1].cellType == CellTypes.NORMAL || Cells[x, sO1].cellType == CellTypes.BLOCKED)) {
				Cells[x, sO1].SetSelected(selected);
			} else if (sO1<= 8 && Cells[x, sO1].cellType != CellTypes.HOLE) {
				Cells[x, sO1].SetSelected(selected);
				sO1 = 8;
			} else {
				sO1 = 8;
			}
		}
	}

	public void SetSelectCellsInX(Vector2 coordinates, bool selected, bool tempSelection = false) {
		Vector3 coorAndTemp;
		if (tempSelection) {
			coorAndTemp = new Vector3(coordinates.x, coordinates.y, 1f);
		} else {
			coorAndTemp = new Vector3(coordinates.x, coordinates.y, 0f);
		}

		if (!selected) {
			StopCoroutine("SetSelectCellsTrueInXEnum");
			SetSelectCellsFalseInX(coordinates);
			return;
		}

		StartCoroutine("SetSelectCellsTrueInXEnum", coorAndTemp);
	}

	/// <summary>
	/// Grows an X one diagonal cell per 0.1s: (sL1,sN1) up-left, (sL2,sO2) down-left, (sR1,sO1)
	/// down-right, (sR2,sN2) up-right. Each arm follows the plus rules and ends when either
	/// coordinate leaves 0..8.
	/// </summary>
	IEnumerator SetSelectCellsTrueInXEnum(Vector3 coordinatesAndTemp) {
		bool isTemp = coordinatesAndTemp.z == 1f ? true : false;
		bool selected = true;
		
		int x = (int)coordinatesAndTemp.x;		
		int sL1 = x, sL2 = x;
		int sR1 = x, sR2 = x;
		
		
		int y = (int)coordinatesAndTemp.y;
		int sN1 = y, sN2 = y;
		int sO1 = y, sO2 = y;
		
		Cells[x, y].SetSelected(selected, isTemp);
		
		while (sL1 > 0 || sL2 > 0 || sR1 < 8 || sR2 < 8 || sN1 > 0 || sO1 < 8 || sO2 < 8 || sN2 > 0) {
			if (selected) {
				yield return new WaitForSeconds(0.1f);
			}
			
			sL1--;
			sN1--;
			if(sL1>=0 && sN1>=0 && (Cells[sL1, sN1].cellType == CellTypes.NORMAL || Cells[sL1, sN1].cellType == CellTypes.BLOCKED)) {
				Cells[sL1, sN1].SetSelected(selected, isTemp);
			} else if (sL1>=0 && sN1>=0 && Cells[sL1, sN1].cellType != CellTypes.HOLE) {
				Cells[sL1, sN1].SetSelected(selected, isTemp);
				// Both coordinates are pinned because the loop waits on every cursor. From (2,6),
				// this arm reaches (0,4) with sN1 still 4, so the next pass goes out of range,
				// lands in the else branch and sets both to 0.
				sN1 = sL1 = 0;
			} else {
				sN1 = sL1 = 0;
			}
			
			sL2--;
			sO2++;
			if(sL2>=0 && sO2<=8 && (Cells[sL2, sO2].cellType == CellTypes.NORMAL || Cells[sL2, sO2].cellType == CellTypes.BLOCKED)) {
				Cells[sL2, sO2].SetSelected(selected, isTemp);
			} else if (sL2>=0 && sO2<=8 && Cells[sL2, sO2].cellType != CellTypes.HOLE) {
				Cells[sL2, sO2].SetSelected(selected, isTemp);
				sL2 = 0;
				sO2 = 8;
			} else {
				sL2 = 0;
				sO2 = 8;
			}
			
			
			sR1++;
			sO1++;
			if(sR1<=8 && sO1<=8 && (Cells[sR1, sO1].cellType == CellTypes.NORMAL || Cells[sR1, sO1].cellType == CellTypes.BLOCKED)) {
				Cells[sR1, sO1].SetSelected(selected, isTemp);
			} else if (sR1<=8 && sO1<=8 && Cells[sR1, sO1].cellType != CellTypes.HOLE) {
				Cells[sR1, sO1].SetSelected(selected, isTemp);
				sR1 = sO1 = 8;
			} else {
				sR1 = sO1 = 8;
			}
			
			sR2++;
			sN2--;
			if(sR2<=8 && sN2>=0 && (Cells[sR2, sN2].cellType == CellTypes.NORMAL || Cells[sR2, sN2].cellType == CellTypes.BLOCKED)) {
				Cells[sR2, sN2].SetSelected(selected, isTemp);
			} else if (sR2<=8 && sN2>=0 && Cells[sR2, sN2].cellType != CellTypes.HOLE) {
				Cells[sR2, sN2].SetSelected(selected, isTemp);
				sR2 = 8;
				sN2 = 0;
			} else {
				sR2 = 8;
				sN2 = 0;
			}
		}
	}

	/// <summary>
	/// Clears the X pattern in one frame using the same diagonal walk as the reveal.
	/// </summary>
	void SetSelectCellsFalseInX(Vector2 coordinates) {
		bool selected = false;
		
		int x = (int)coordinates.x;		
		int sL1 = x, sL2 = x;
		int sR1 = x, sR2 = x;
		
		
		int y = (int)coordinates.y;
		int sN1 = y, sN2 = y;
		int sO1 = y, sO2 = y;
		
		Cells[x, y].SetSelected(selected);
		
		while (sL1 > 0 || sL2 > 0 || sR1 < 8 || sR2 < 8 || sN1 > 0 || sO1 < 8 || sO2 < 8 || sN2 > 0) {
			sL1--;
			sN1--;
			if(sL1>=0 && sN1>=0 && (Cells[sL1, sN1].cellType == CellTypes.NORMAL || Cells[sL1, sN1].cellType == CellTypes.BLOCKED)) {
				Cells[sL1, sN1].SetSelected(selected);
			} else if (sL1>=0 && sN1>=0 && Cells[sL1, sN1].cellType != CellTypes.HOLE) {
				Cells[sL1, sN1].SetSelected(selected);
				sN1 = sL1 = 0;
			} else {
				sN1 = sL1 = 0;
			}
			
			sL2--;
			sO2++;
			if(sL2>=0 && sO2<=8 && (Cells[sL2, sO2].cellType == CellTypes.NORMAL || Cells[sL2, sO2].cellType == CellTypes.BLOCKED)) {
				Cells[sL2, sO2].SetSelected(selected);
			} else if (sL2>=0 && sO2<=8 && Cells[sL2, sO2].cellType != CellTypes.HOLE) {
				Cells[sL2, sO2].SetSelected(selected);
				sL2 = 0;
				sO2 = 8;
			} else {
				sL2 = 0;
				sO2 = 8;
			}
			
			
			sR1++;
			sO1++;
			if(sR1<=8 && sO1<=8 && (Cells[sR1, sO1].cellType == CellTypes.NORMAL || Cells[sR1, sO1].cellType == CellTypes.BLOCKED)) {
				Cells[sR1, sO1].SetSelected(selected);
			} else if (sR1<=8 && sO1<=8 && Cells[sR1, sO1].cellType != CellTypes.HOLE) {
				Cells[sR1, sO1].SetSelected(selected);
				sR1 = sO1 = 8;
			} else {
				sR1 = sO1 = 8;
			}
			
			sR2++;
			sN2--;
			if(sR2<=8 && sN2>=0 && (Cells[sR2, sN2].cellType == CellTypes.NORMAL || Cells[sR2, sN2].cellType == CellTypes.BLOCKED)) {
				Cells[sR2, sN2].SetSelected(selected);
			} else if (sR2<=8 && sN2>=0 && Cells[sR2, sN2].cellType != CellTypes.HOLE) {
				Cells[sR2, sN2].SetSelected(selected);
				sR2 = 8;
				sN2 = 0;
			} else {
				sR2 = 8;
				sN2 = 0;
			}
		}
	}

	public void StartExplosion(Bomb firstBomb) {
		// Enters EXPLODING and hides the pause button. The chain starts from the cell under the
		// first bomb with a zero direction, and the first step runs immediately.
		GameManager.currentGameStatus = GameStatus.EXPLODING;
		GameManager.instance.openPause.SetActive(false);
		steps = 0;
		virusDestoyedThisStep = 0;
		explosions.Add(new Explosion(Cells[(int)firstBomb.currentlySelectedCell.coordinates.x, 
		                                   (int)firstBomb.currentlySelectedCell.coordinates.y], 
		                                   new Vector2(0,0)));

		Explode();
	}

	public void AddExplosion(Explosion exp) {
		explosionsToAdd.Add(exp);
	}

	public void RemoveExplosion(Explosion exp) {
		explosionsToRemove.Add(exp);
	}

	public void PreventExplosion(Explosion exp) {
		explosionsToPrevent.Add(exp);
	}

	void Explode() {
		// Each call is one step; the counter display shows the new step number before the
		// explosions move.
		steps = steps + 1;
		if (SetBombsAndStepsNumbers.instance) {
			SetBombsAndStepsNumbers.instance.SetSteps(steps);
		}
		
		foreach (Explosion exp in explosions) {
			exp.ExplodeAndMove();
		}
		
		// Removals happen first, so an addition matching a just-removed explosion's cell and
		// direction is not rejected as a duplicate.
		foreach (Explosion toRemove in explosionsToRemove) {
			explosions.Remove(toRemove);
		}
		
		// An addition is dropped if a prevent request names the same cell and direction, or if a
		// live explosion already has them. Accepted ones join explosions at once, so duplicates
		// within the same batch are dropped too.
		foreach (Explosion toAdd in explosionsToAdd) {
			bool cancel = false;
			foreach (Explosion toPrevent in explosionsToPrevent) {
				if (toAdd.currentCell == toPrevent.currentCell && 
				    toAdd.dir == toPrevent.dir) {
					cancel = true;
					break;
				}
			}
			if (!cancel) {
				foreach (Explosion exp in explosions) {
					if (exp.currentCell == toAdd.currentCell && 
					    exp.dir == toAdd.dir) {
						cancel = true;
						break;
					}
				}
			}
			if (!cancel) {
				explosions.Add(toAdd);
			}
		}

		
		explosionsToAdd.Clear();
		explosionsToRemove.Clear();
		explosionsToPrevent.Clear();
		
		// Any destroyed virus ends the chain. It completes only when the count equals
		// Virus.totalVirusCount, so every virus must fall in this one step; for example, 2 of 3
		// fails and restarts after 2s.
		if (virusDestoyedThisStep > 0) {
			ExplosionsEnded();
			if (virusDestoyedThisStep == Virus.totalVirusCount) {
				print("LevelCompleted");
				Invoke("LevelCompleted", 2f);
			} else {
				print("LevelFailed");
				Invoke("RestartCells", 2f);
			}
		} else if (explosions.Count > 0) { 
			// Holding input shortens the delay to the next step from 0.5s to 0.15s.
			if (GameManager.inputManager.IsPressing()) {
				Invoke("Explode", 0.15f);
			} else {
				Invoke("Explode", 0.5f);
			}
		} else {
			// No virus was hit and nothing is left moving, so the attempt fails, with a shorter 1s
			// wait before restarting.
			print("LevelFailed");
			ExplosionsEnded();
			Invoke("RestartCells", 1f);
		}
		
		// The sound plays every step, after the next step or the outcome has already been
		// scheduled.
		if (virusDestoyedThisStep == 0) {
			AudioManager.instance.ReproduceSound(GameSounds.Explosion);
		} else {
			AudioManager.instance.ReproduceSound(GameSounds.VirusExplosion);
		}
	}

	/// <summary>
	/// Empties all four lists so no explosion carries into the next attempt; subclasses can
	/// override this.
	/// </summary>
	protected virtual void ExplosionsEnded() {
		print("Explosions Ended with " + Bomb.bombCount + " bombs in " + steps + " steps.");
		explosions.Clear();
		explosionsToAdd.Clear();
		explosionsToRemove.Clear();
		explosionsToPrevent.Clear();
	}

	public bool CanExplode(Vector2 cellCoordinates) {
		// Out-of-range coordinates such as -1 or 9 return false before the array is touched. In
		// range, only NORMAL, BOMB, VIRUS and BLOCKED cells can explode.
		if (cellCoordinates.x < 0 || cellCoordinates.y < 0 || cellCoordinates.x > 8 || cellCoordinates.y > 8) {
			return false;
		}

		if (Cells[(int)cellCoordinates.x,(int)cellCoordinates.y].cellType == CellTypes.NORMAL 
		    || Cells[(int)cellCoordinates.x,(int)cellCoordinates.y].cellType == CellTypes.BOMB
		    || Cells[(int)cellCoordinates.x,(int)cellCoordinates.y].cellType == CellTypes.VIRUS 
		    || Cells[(int)cellCoordinates.x,(int)cellCoordinates.y].cellType == CellTypes.BLOCKED) {
			return true;
		}
		return false;
	}

	public Cell GetCellIn(Vector2 coordinates) {
		// There is no range check here: coordinates outside 0..8 throw IndexOutOfRangeException.
		return Cells[(int)coordinates.x,(int)coordinates.y];
	}

	public void VirusDestoyed() {
		// Called once per destroyed virus; Explode checks the total after each step.
		virusDestoyedThisStep++;
	}

	public void RestartCells() {
		// Counts a retry and enters RESTARTING. Turning the scanner off and on reruns its enable
		// logic, while cell restoration lives in RestartAllCells, which Scanner.ResetAll calls.
		GameManager.instance.retries++;
		GameManager.currentGameStatus = GameStatus.RESTARTING;
		GameManager.instance.scanner.SetActive(false);
		GameManager.instance.scanner.SetActive(true);
		if (SetBombsAndStepsNumbers.instance) {
			SetBombsAndStepsNumbers.instance.TurnOff();
		}
		AudioManager.instance.ReproduceSound(GameSounds.ScreenReset);
	}

	public void RestartAllCells() {
		for (int y = 0 ; y < 9 ; y++) {
			for (int x = 0 ; x < 9 ; x++) {
				// Holes are skipped and bombs are destroyed only on a full reset; every other cell
				// is then restored.
				if (Cells[x,y].cellType == CellTypes.HOLE) {
					continue;
				}
				if (removeBombsOnRestart && Cells[x,y].cellType == CellTypes.BOMB) {
					Cells[x,y].RemoveAndDestroyBomb();
				}
				Cells[x,y].RestoreCell();
			}
		}
		removeBombsOnRestart = false;
		
		// The pause button and counters return 0.4s later, while the state switches to SETUP_MODE
		// immediately.
		Invoke("TurnOnGUI", 0.4f);
		
		GameManager.currentGameStatus = GameStatus.SETUP_MODE;
	}

	private void TurnOnGUI() {
		GameManager.instance.openPause.SetActive(true);
		if (SetBombsAndStepsNumbers.instance) {
			SetBombsAndStepsNumbers.instance.TurnOn();
		}
	}

	public void ResetLevel() {
		// Setting the flag before RestartCells makes the following RestartAllCells pass also
		// destroy bombs.
		removeBombsOnRestart = true;

		RestartCells();
	}

	protected virtual void LevelCompleted() {
		// Saves the bomb and step counts of the winning chain, then blocks input and shows the
		// clear screen; TestLevel and TutorialLevel replace this.
		GameManager.instance.Save(Bomb.bombCount, steps);
		print("Explosions Ended with " + Bomb.bombCount + " bombs in " + steps + " steps.");
		GameManager.inputManager.gameObject.SetActive(false);
		GameManager.instance.clearStage.SetActive(true);
		AudioManager.instance.SilenceMusic(true);
		if (SetBombsAndStepsNumbers.instance) {
			SetBombsAndStepsNumbers.instance.TurnOff();
		}
		AudioManager.instance.ReproduceSound(GameSounds.Fanfare);
	}
}
