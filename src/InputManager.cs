using UnityEngine;

/// <summary>
/// The board's touch input. A short tap sends Clicked to the object under the finger. A press that
/// stays on its object for holdTime becomes a hold: HoldStart, then EndClick on release. Leaving
/// the pressed object starts a drag: StartDrag once, then Dragging every frame and Released at the
/// end, all sent to the object that the drag follows.
/// </summary>
public class InputManager : MonoBehaviour
{
    public float holdTime = 0.4f;
    public bool isHolding;

    GameObject gameObjectClicked;
    bool isDragging;
    float pressStartTime;

    void Awake()
    {
        GameManager.inputManager = this;
    }

    void Update()
    {
        // Play goes on once the board takes input again after it was set up or restored.
        if (GameManager.currentGameStatus == GameStatus.SETUP_MODE)
            GameManager.currentGameStatus = GameStatus.STARTED;

        DetectTouch();
    }

    void DetectTouch()
    {
        // Only the first touch is tracked.
        if (Input.touchCount == 0)
            return;

        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            gameObjectClicked = GetObjectInPosition(touch.position);
            pressStartTime = Time.time;
            isDragging = false;
            isHolding = false;
        }

        if (gameObjectClicked == null)
            return;

        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            if (isDragging)
                gameObjectClicked.SendMessage("Released", (Vector3)touch.position, SendMessageOptions.DontRequireReceiver);
            else if (isHolding)
                gameObjectClicked.SendMessage("EndClick", SendMessageOptions.DontRequireReceiver);
            else
                gameObjectClicked.SendMessage("Clicked", SendMessageOptions.DontRequireReceiver);
            gameObjectClicked = null;
            isDragging = false;
            isHolding = false;
        }
        else if (isDragging)
        {
            gameObjectClicked.SendMessage("Dragging", (Vector3)touch.position, SendMessageOptions.DontRequireReceiver);
        }
        else if (GetObjectInPosition(touch.position) != gameObjectClicked)
        {
            // StartDrag may hand the drag on to another object through ChangeGameobject.
            isDragging = true;
            isHolding = false;
            gameObjectClicked.SendMessage("StartDrag", (Vector3)touch.position, SendMessageOptions.DontRequireReceiver);
            if (gameObjectClicked != null)
                gameObjectClicked.SendMessage("Dragging", (Vector3)touch.position, SendMessageOptions.DontRequireReceiver);
        }
        else if (!isHolding && Time.time - pressStartTime >= holdTime)
        {
            isHolding = true;
            gameObjectClicked.SendMessage("HoldStart", SendMessageOptions.DontRequireReceiver);
        }
    }

    GameObject GetObjectInPosition(Vector3 curScreenPoint)
    {
        Ray ray = Camera.main.ScreenPointToRay(curScreenPoint);

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 50))
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    public bool IsPressing()
    {
        return Input.touchCount > 0;
    }

    public void ChangeGameobject(GameObject newGameObject)
    {
        gameObjectClicked = newGameObject;
    }
}
