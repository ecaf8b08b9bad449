/*
 * One moving blast front on the board. ExplodeAndMove hits the current cell, then either steps one
 * cell along `dir` or ends. Reaching an unexploded bomb sets it off and adds four new fronts,
 * straight or diagonal depending on the bomb's rotation. Reaching a virus destroys it.
 */
using UnityEngine;

public class Explosion {

	public Cell currentCell;
	public Vector2 dir;

	public Explosion(Cell cell, Vector2 dir){
		currentCell = cell;
		this.dir.x = dir.x;
		this.dir.y = dir.y;
	}

	public void ExplodeAndMove(){
		currentCell.Explode();
		// NORMAL and BLOCKED cells let the front pass through; any other type stops it.
		if(currentCell.cellType!= CellTypes.NORMAL && currentCell.cellType!=CellTypes.BLOCKED){
			ExplosionEnded();
			if(currentCell.cellType ==CellTypes.BOMB && !currentCell.bomb.hasExploded){
				currentCell.bomb.Explode();
				GenerateNewExplosions();
				PreventBackwardsExplosions();
			}

			if(currentCell.cellType == CellTypes.VIRUS){
				currentCell.virus.Explode();
			}

		}else{

			// The front advances one cell along dir only where the level allows it; otherwise it
			// is removed.
			if(GameManager.level.CanExplode(currentCell.coordinates + dir)){
				currentCell = GameManager.level.GetCellIn(currentCell.coordinates + dir);
			}else{
				ExplosionEnded();
			}
		}
	}


	void ExplosionEnded(){
		GameManager.level.RemoveExplosion(this);
	}
	void GenerateNewExplosions(){
		Vector2 direction = new Vector2();
		// An unrotated bomb fires left, right, up and down; a rotated one fires along the four
		// diagonals.
		if(!currentCell.bomb.isRotated){
			direction.Set(-1, 0); 
			CreateExplosionAt(direction);
			direction.Set(1, 0); 
			CreateExplosionAt(direction);
			direction.Set(0, -1); 
			CreateExplosionAt(direction);
			direction.Set(0, 1); 
			CreateExplosionAt(direction);
		}else{

			direction.Set(-1, -1);
			CreateExplosionAt(direction);
			direction.Set(1, 1); 
			CreateExplosionAt(direction);
			direction.Set(1, -1); 
			CreateExplosionAt(direction);
			direction.Set(-1, 1);
			CreateExplosionAt(direction);
		}
	}

	void CreateExplosionAt(Vector2 dir){
		if(GameManager.level.CanExplode(currentCell.coordinates + dir)){
			GameManager.level.AddExplosion(new Explosion(GameManager.level.GetCellIn(currentCell.coordinates + dir), dir));
		}
	}
	void PreventBackwardsExplosions(){
		// Hands the level an explosion for the cell this front came from, heading back along -dir.
		GameManager.level.PreventExplosion(new Explosion(GameManager.level.GetCellIn(currentCell.coordinates - dir), -dir));

	}
}
