/*
 * Drag-and-drop bomb. Dragging takes each pointer position and moves a target point on the y = 1
 * plane, which Update eases the bomb toward. It also highlights the plus- or X-shaped cell pattern
 * around the hovered NORMAL cell through GameManager.level. Released clears that highlight and
 * either hands the bomb to the cell or destroys it. A static counter tracks live bombs and sends
 * the count to the HUD on creation and destruction.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Draggable bomb that follows the pointer on a floor plane and highlights the cells it would
/// cover. On release it snaps onto a NORMAL cell or is destroyed.
/// </summary>
public class Bomb : MonoBehaviour
{
    // Used to move the bomb towards it's position
    private Vector3 desiredPosition;

    public Cell currentlySelectedCell;

    public bool isRotated;

    public bool hasExploded;

    /// <summary>
    /// Number of Bomb objects currently alive, raised in Awake and lowered in OnDestroy; the
    /// level-clear panel reads it as the player's bomb count.
    /// </summary>
    public static int bombCount = 0;


    void Awake()
    {
        bombCount++;


        // The HUD may not exist yet or at all, so it is updated only when an instance is
        // registered.
        if(SetBombsAndStepsNumbers.instance != null)
            SetBombsAndStepsNumbers.instance.SetBombs(bombCount);
    }

    // Use this for initialization
    void Start () 
    {
      desiredPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 t = desiredPosition - transform.position;

        // Each frame covers 10 × deltaTime of the remaining gap, so at 60 fps about a sixth of the
        // distance closes per frame and the bomb slows as it arrives.
        t.Scale(new Vector3(10.0f, 10.0f, 10.0f));
        transform.position += t * Time.deltaTime;
    }

    public void Rotate()
    {
        // isRotated selects the X pattern instead of the plus pattern for highlighting; each call
        // also turns the model 45° about the vertical axis.
        isRotated = !isRotated;
        transform.Rotate(new Vector3(0,1,0), 45);
    }

    public void StartDrag(Vector3 curScreenPoint)
    {
        
    }

    // Dragging the bomb towards mouse position
    public void Dragging(Vector3 curScreenPoint)
    {
        Ray ray = Camera.main.ScreenPointToRay(curScreenPoint);

        // The bomb follows the pointer on a horizontal plane at height 1; if the ray misses that
        // plane, the target position stays unchanged.
        Plane floor = new Plane(Vector3.up, new Vector3(0.0f, 1.0f, 0.0f));
        float _dist = 0;
        if (floor.Raycast(ray, out _dist))
        {
            desiredPosition = ray.GetPoint(_dist);
        }

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 50))
        {
            Cell hitedCell = hit.collider.gameObject.GetComponent<Cell>();

            if (hitedCell != null)
            {
                // The highlight is redrawn only when the hovered cell changes, and the old pattern
                // is cleared first using the orientation flag.
                if (currentlySelectedCell != hitedCell)
                {
                    if (currentlySelectedCell != null)
                    {
                        if (!isRotated)
                            GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, false, false);
                        else
                            GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, false, false);
                    }
                    // Only NORMAL cells accept a bomb. Hovering any other cell type leaves
                    // nothing selected.
                    if (hitedCell.cellType == CellTypes.NORMAL)
                    {
                        currentlySelectedCell = hitedCell;

                        if (!isRotated)
                            GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, true, false);
                        else
                            GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, true, false);
                    }
                    else
                        currentlySelectedCell = null;
                }
            }
        }
        else
        {
            // The ray hit nothing within 50 units, so any highlight is cleared and the bomb has no
            // target cell. A hit on a collider without a Cell leaves the selection as it was.
            if (currentlySelectedCell != null)
            {
                if(!isRotated)
                    GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, false, false);
                else
                    GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, false, false);
            }
            currentlySelectedCell = null;
        }
    }

    // When is released, if is in a valid Cell, put bomb into the board,
    // if not, erase this bomb.
    public void Released(Vector3 curScreenPoint)
    {
        if (currentlySelectedCell == null)
        {
            DestroyThis();
        }
        else
        {
            if (!isRotated)
                GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, false, false);
            else
                GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, false, false);

            currentlySelectedCell.PutBomb(this);

            // The bomb then eases to this fixed offset above the chosen cell.
            desiredPosition = currentlySelectedCell.transform.position + new Vector3(0.020743f, 0.5f, -0.024042f);
        }
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
        AudioManager.instance.ReproduceSound(GameSounds.BombErase);
    }

    public void DestroyThisSilently()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        bombCount--;
        if (SetBombsAndStepsNumbers.instance != null)
            SetBombsAndStepsNumbers.instance.SetBombs(bombCount);
    }

    public void Explode()
    {
        // hasExploded is set only after the end of the current frame, so code that checks it later
        // in this frame still sees false.
        StartCoroutine(SetExplodedAtEnd());
        GetComponentInChildren<BaseDirt>().FullDirt();
        GetComponentInChildren<BombLight>().TurnOff();
    }

    IEnumerator SetExplodedAtEnd()
    {
        yield return new WaitForEndOfFrame();
        hasExploded = true;
    }

    public void Restore()
    {
        hasExploded = false;
        GetComponentInChildren<BaseDirt>().Clean();
        GetComponentInChildren<BombLight>().TurnOn();
    }
}
