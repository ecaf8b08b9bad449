/// <summary>
/// One board: levelStructure holds one digit a cell (CellTypes), row by row, and the best counts
/// are the fewest bombs and steps that solve it.
/// </summary>
public class Level {
	public string levelStructure;
	public int bestBombs;
	public int bestSteps;

	public Level(string levelStructure, int bestBombs, int bestSteps){
		this.levelStructure = levelStructure;
		this.bestBombs = bestBombs;
		this.bestSteps = bestSteps;
	}
}
