using UnityEngine;

/// <summary>
/// Puts the game in EDITOR, so that a tap paints a cell with currentType. Its board is built by
/// PlayLevel.GenerateLevel.
/// </summary>
public class LevelEditor : MonoBehaviour {
	public CellTypes currentType;

	void Awake(){
		GameManager.levelEditor = this;
		GameManager.currentGameStatus = GameStatus.EDITOR;
	}

	/// <summary>
	/// The cells take the current sector's materials, blocked ones the forbidden material.
	/// </summary>
	public void UpdateCellsMaterial(){
		foreach(Cell cell in GameManager.level.Cells){
			if(cell.cellType == CellTypes.BLOCKED){
				cell.GetComponent<Renderer>().sharedMaterial = GameManager.instance.forbiddenCellsMaterials[GameManager.GetMaterialsIndex()];
			}else{
				cell.GetComponent<Renderer>().sharedMaterial = GameManager.instance.cellsMaterials[GameManager.GetMaterialsIndex()];
			}
		}
	}
}
