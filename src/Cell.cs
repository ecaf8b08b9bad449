/*
 * Handles one board cell for both the level editor and play. The cell's type, set through the
 * SetType overloads, decides its material, whether it is shown and whether a virus object sits on
 * it. In play, input calls arrive in pairs: a tap goes through Clicked, a hold through HoldStart
 * then EndClick, and a drag through StartDrag. These create, rotate, detonate or pick up the
 * cell's bomb. The `bomb` field and the bomb's `currentlySelectedCell` point at each other, and
 * PutBomb, RemoveBomb and RemoveAndDestroyBomb keep both sides in step.
 */
using UnityEngine;

public class Cell : MonoBehaviour {

	public GameObject selectObject;
	public GameObject explosion;
	public CellTypes cellType;
	public Vector2 coordinates;


	bool selected;
	public Bomb bomb;
	public Virus virus;

	BaseDirt baseDirt;
	/// <summary>
	/// Time.time when a hold on a bomb began; 0 means no hold is in progress, and EndClick and
	/// StartDrag test for that.
	/// </summary>
	float preparingToExplodeTime;

	public Material normalCellMaterial;
	public Material blockedCellMaterial;

	void Start(){
		// Cached here because DamageCell and the play-mode branch of RestoreCell use it without a
		// null check.
		baseDirt = GetComponent<BaseDirt>();

	}
	public void SetType(string cellType){
		// int.Parse throws on text that is not a whole number, so the level string must hold
		// numeric type codes.
		SetType (int.Parse (cellType));
	}
	public void SetType(int cellType){
		SetType ((CellTypes)cellType);
	}
	/// <summary>
	/// Only this overload does the work; the string and int overloads funnel into it. In play mode
	/// NORMAL and BOMB leave the material as it is.
	/// </summary>
	public void SetType(CellTypes cellType){
		this.cellType = cellType;
		switch(cellType){
		case CellTypes.NORMAL:
			if(GameManager.currentGameStatus == GameStatus.EDITOR){
				GetComponent<Renderer>().sharedMaterial = GameManager.instance.cellsMaterials[GameManager.GetMaterialsIndex()];
			}
			break;
		case CellTypes.VIRUS:
			// Reuses an existing virus so calling this again on the same cell does not stack a
			// second one.
			if(virus == null){
				virus = Instantiate(GameManager.instance.virusPrefab, transform.position + new Vector3(0,0.7f,0), Quaternion.identity);
			}
			if(GameManager.currentGameStatus == GameStatus.EDITOR){
				virus.transform.parent = GameManager.levelEditor.transform;
				GetComponent<Renderer>().sharedMaterial = GameManager.instance.cellsMaterials[GameManager.GetMaterialsIndex()];
			}else{
				virus.transform.parent = GameManager.level.transform;
			}
			break;
		case CellTypes.HOLE:
			if(GameManager.currentGameStatus == GameStatus.EDITOR){
				// In the editor only the renderer is hidden, so the cell can still be clicked and
				// changed; in play the whole object is switched off.
				GetComponent<Renderer>().enabled = false;
			}else{
				gameObject.SetActive(false);	
			}

			break;
		case CellTypes.BOMB:
			break;
		case CellTypes.BLOCKED:
			GetComponent<Renderer>().sharedMaterial = GameManager.instance.forbiddenCellsMaterials[GameManager.GetMaterialsIndex()];
			break;
		case CellTypes.FINALBOSS:
			virus = Instantiate(GameManager.instance.virusPrefab);
			virus.transform.position = transform.position + new Vector3(0.08419f, 0.1f, -0.38f);
			virus.transform.parent = GameManager.level.transform;
			// The boss virus is placed with its own offset, and the cell is then recorded as VIRUS
			// so explosions and RestoreCell treat it like any virus cell.
			this.cellType = CellTypes.VIRUS;
			break;
		}
	}

	void CreateBomb(){
		// Does nothing if the cell already holds a bomb. PutBomb then links the new bomb and
		// switches the type to BOMB.
		if(bomb == null){
			bomb = Instantiate(GameManager.instance.bombPrefab);
			bomb.transform.position = transform.position + new Vector3(0.020743f, 0.5f, -0.024042f);
			bomb.transform.parent = GameManager.level.transform;
			PutBomb(bomb);
		}
	}

	public void Clicked(){
		if(GameManager.currentGameStatus == GameStatus.EDITOR){
			// RestoreCell first removes any virus and resets the material, so the editor's chosen
			// type is applied to a clean cell.
			RestoreCell();
			SetType(GameManager.levelEditor.currentType);
		}else if(GameManager.currentGameStatus == GameStatus.STARTED){
			if(cellType == CellTypes.NORMAL){
				CreateBomb();
			}else if(cellType == CellTypes.BOMB){
				// In the tutorial, rotating is ignored before step 27; at step 27 the tutorial is
				// told the bomb was rotated.
				if(GameManager.instance as TutorialManager){
					if((GameManager.instance as TutorialManager).currentStep<27){
						return;
					}else if((GameManager.instance as TutorialManager).currentStep == 27){
						(GameManager.instance as TutorialManager).BombRotated();
					}
				}
				bomb.Rotate();
				GameManager.level.OneTimeSelection(coordinates);
				// isRotated is read after Rotate, so the sound matches the new orientation.
				if(!bomb.isRotated){
					AudioManager.instance.ReproduceSound(GameSounds.BombSpin);
				}else{
					AudioManager.instance.ReproduceSound(GameSounds.BombSpin2);
				}
			}
		}
	}

	public void StartDrag(Vector3 curScreenPoint){
		if(GameManager.currentGameStatus == GameStatus.STARTED){
			// In the tutorial, dragging is ignored until step 32.
			if((GameManager.instance as TutorialManager) && (GameManager.instance as TutorialManager).currentStep < 32){
				return;
			}
			if(cellType == CellTypes.BOMB){
				if(preparingToExplodeTime == 0){
				RemoveBomb();
				}else{
					preparingToExplodeTime = 0;
					GameManager.instance.bombFingerExplosion.SetActive(false);
					AudioManager.instance.StopPersistentSound();
					RemoveBomb();
				}
			}
		}
	}

	public void HoldStart(){
		if(GameManager.currentGameStatus == GameStatus.STARTED){
			// Clears the selection marker before a hold begins.
			SetSelected(false);
			if(cellType == CellTypes.NORMAL){
				CreateBomb();
			}else if(cellType == CellTypes.BOMB){
				preparingToExplodeTime = Time.time;
				GameManager.instance.bombFingerExplosion.SetActive(true);
				// Places the finger effect 1 unit from the camera along the line to the bomb,
				// facing the camera.
				Ray ray = new Ray(Camera.main.transform.position, bomb.transform.position-Camera.main.transform.position);
				GameManager.instance.bombFingerExplosion.transform.position = ray.GetPoint(1);
				GameManager.instance.bombFingerExplosion.transform.LookAt(Camera.main.transform);
				GameManager.instance.bombFingerExplosion.transform.Rotate(new Vector3(1,0,0), 90);
				AudioManager.instance.ReproducePersistentSound(GameSounds.ActivateBombStart);
				// Queues the loop to follow the start sound while the hold continues.
				AudioManager.instance.SetNextPersistentSound(GameSounds.ActivateBombLoop);
				
			}
		}
	}
	public void EndClick(){
		if(GameManager.currentGameStatus == GameStatus.STARTED){

			if(cellType == CellTypes.BOMB && preparingToExplodeTime != 0){
				AudioManager.instance.StopPersistentSound();
				// For example, a hold that starts at 5.0 s and ends at 6.2 s lasts 1.2 s, so it
				// detonates; ending at 5.8 s only cancels.
				if((Time.time - preparingToExplodeTime) > 1f){
					GameManager.level.StartExplosion(bomb);
				}
				GameManager.instance.bombFingerExplosion.SetActive(false);
				preparingToExplodeTime = 0;
			}
		}

	}

	public void SetSelected(bool value, bool isTemp = false){
		// A temporary selection plays the one-shot animation and leaves the `selected` flag
		// unchanged.
		if(value && isTemp){
			TempSelection();
		return;
		}
		selected = value;
		if(selected){
			selectObject.SetActive(true);
			selectObject.GetComponent<Animator>().Play("SelectSpriteAnimation");
		}else{
			selectObject.SetActive(false);
		}

	}

	public void PutBomb(Bomb bomb){
		this.bomb = bomb;
		// The level's one-time selection only plays when the bomb comes from another cell or is
		// new; in both branches the bomb ends up linked here and the type becomes BOMB.
		if(this.bomb.currentlySelectedCell != this){
			this.bomb.currentlySelectedCell = this;
			SetType(CellTypes.BOMB);
			GameManager.level.OneTimeSelection(coordinates);
		}else{
			this.bomb.currentlySelectedCell = this;
			SetType(CellTypes.BOMB);
		}

			AudioManager.instance.StopPersistentSound();
			AudioManager.instance.ReproduceSound(GameSounds.BombON);


	}

	public void RemoveBomb(){
		if(bomb!=null){
			// Gives the bomb to the input manager as the object being dragged, then unlinks both
			// sides and returns the cell to NORMAL.
			bomb.StartDrag(Vector3.zero);
			GameManager.inputManager.ChangeGameobject(bomb.gameObject);
			bomb.currentlySelectedCell = null;
			bomb = null;
			SetType(CellTypes.NORMAL);
		}
	}
	public void RemoveAndDestroyBomb(){
		if(bomb!=null){
			bomb.DestroyThisSilently();
			bomb.currentlySelectedCell = null;
			bomb = null;
			SetType(CellTypes.NORMAL);
		}
	}

	public void Explode(){
		// If the effect is already active, its animation restarts from frame 0 so that
		// back-to-back hits each show it again.
		if(!explosion.activeSelf){
			explosion.SetActive(true);
		}else{
			explosion.GetComponent<Animator>().Play("Explosion", 0, 0);
		}
		DamageCell();			
	}

	void DamageCell(){
		baseDirt.Dirt();
	}

	public void RestoreCell(){

		// The editor branch resets the cell to a plain NORMAL cell. The play branch keeps the type
		// and only undoes damage and resets the virus or bomb on it.
		if(GameManager.currentGameStatus == GameStatus.EDITOR){
			if(virus!=null){
				Destroy(virus.gameObject);
				virus = null;
			}
			GetComponent<Renderer>().enabled = true;
			GetComponent<Renderer>().sharedMaterial = normalCellMaterial;
			cellType = CellTypes.NORMAL;
		}else{
		if(cellType != CellTypes.HOLE){
			baseDirt.Clean();
		}

		if(cellType == CellTypes.VIRUS){
			virus.Restore();
		}
		if(cellType == CellTypes.BOMB){
			bomb.Restore();
		}
		}
	}


	public void TempSelection(){

		selectObject.SetActive(true);
		selectObject.GetComponent<Animator>().Play("SelectSpriteAnimationOnce", -1, 0);
	}
}
