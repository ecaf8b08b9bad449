/*
 * Builds the boss board as a 9×9 grid from a fixed layout and reports completion to
 * FinalLevelManager.
 */
using UnityEngine;

public class FinalLevel : PlayLevel {
	
	protected override void GenerateLevel(string levelInfo){
		// The levelInfo passed in is replaced by this fixed 81-character layout.
		levelInfo = "000000000000000000000000000000000000000010000000000000000000000000000000000000000";
		Cells = new Cell[9,9];
		for(int i = 0; i<9; i++){
			for(int j = 0; j<9; j++){
				string type = levelInfo.Substring(0,1);
				levelInfo = levelInfo.Substring(1);
				Cells[j,i] = Instantiate(GameManager.instance.cellPrefab, new Vector3(j-4,0,-i+4), Quaternion.identity);
				Cells[j,i].name = "Cell-"+(j+1)+"-"+(i+1);
				Cells[j,i].gameObject.transform.parent = transform;
				if(type == "1"){
					// Every "1" in the layout is turned into type 5 before SetType.
					type="5";
				}
				Cells[j,i].SetType(type);
				Cells[j,i].coordinates = new Vector2(j,i);
				Cells[j,i].transform.Rotate(Vector3.left,90f);

				if(Cells[j,i].cellType!=CellTypes.HOLE){
					// The first non-hole cell seeds the bounds with size 1; later cells grow them
					// with boxes 1.5 units wide.
					if(levelBoundaries.size == Vector3.zero){
						levelBoundaries = new Bounds(Cells[j,i].transform.position, Vector3.one);
					}else{
						levelBoundaries.Encapsulate(new Bounds(Cells[j,i].transform.position, Vector3.one*1.5f));
					}
				}
			}
		}
	}

	protected override void LevelCompleted ()
	{
		(GameManager.instance as FinalLevelManager).LevelCompleted(Bomb.bombCount, steps);
	}

}
