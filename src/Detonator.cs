/*
 * Moves the detonator that the player drags from the HUD onto a bomb cell. Update eases the object
 * toward `desiredPosition` every frame. Dragging moves that target and highlights the bomb cell
 * under the pointer, and Released either detonates the highlighted bomb or sends the detonator
 * back.
 */
using UnityEngine;

public class Detonator : MonoBehaviour {

	Vector3 desiredPosition;
	public Cell currentlySelectedCell;

	void Start(){
		// The resting target is 10 units along x from the HUD point.
		desiredPosition = DetonatorHUD.detonatorHUDposition + new Vector3(10, 0, 0);
	}
	void Update () {
		Vector3 disPosToDestination = desiredPosition - transform.position;
		// The object covers 10 × deltaTime of the remaining gap each frame; at 60 fps that is
		// about a sixth, so it slows as it nears the target.
		disPosToDestination.Scale(new Vector3(10,10,10));

		transform.position += disPosToDestination * Time.deltaTime;
		

	}

	public void Dragging(Vector3 curScreenPoint){
		Ray mouseCast =  Camera.main.ScreenPointToRay(curScreenPoint);
		// The target follows the pointer on the horizontal plane at height 1.
		Plane desiredPlanePosition = new Plane(Vector3.up, new Vector3(0,1,0));
		float dist = 0;
		if(desiredPlanePosition.Raycast(mouseCast, out dist)){
			desiredPosition = mouseCast.GetPoint(dist);
		}

		RaycastHit hit; 
		// Only colliders within 15 units count; a miss clears the highlight.
		if( Physics.Raycast(mouseCast, out hit, 15)){
			Cell cell = hit.collider.gameObject.GetComponent<Cell>();
			if(cell!=null && currentlySelectedCell!=cell){
				if(currentlySelectedCell!=null){
					GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, false);
				}
				// Only bomb cells are kept as targets; any other cell clears the current target.
				if(cell.cellType == CellTypes.BOMB){
					currentlySelectedCell = cell;
					GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, true);

				}else{
					currentlySelectedCell = null;
				}
			}
		}else{
			if(currentlySelectedCell!=null){
				GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, false);
			}
			currentlySelectedCell = null;
			
		}



	}

	public void Released(Vector3 curScreenPoint){
		if(currentlySelectedCell == null){
			desiredPosition = DetonatorHUD.detonatorHUDposition + new Vector3(10, 0, 0);
			

		}else{
			GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, false);
			GameManager.level.StartExplosion(currentlySelectedCell.bomb);
			desiredPosition = DetonatorHUD.detonatorHUDposition;
			// After a detonation the detonator snaps straight to the HUD point instead of easing
			// there.
			transform.position = DetonatorHUD.detonatorHUDposition;
		}

	}
	
}
