/*
 * Turns pointer input into messages for the object under it. A raycast from this camera finds the
 * collider at press, which receives MouseDown, then MouseOut if the pointer leaves it while held,
 * or Clicked on release over it. Start selects the touch path, which reads only the first touch.
 * Input is ignored while the transition camera is active unless activeWhileTransition is set.
 */
using UnityEngine;

public class GUIInputManager : MonoBehaviour {

    bool onMobile;
    /// <summary>
    /// Object hit at press; it is cleared on MouseOut or Clicked, so each press sends at most one
    /// of them.
    /// </summary>
    GameObject gameObjectClicked;

    public bool activeWhileTransition;

    // Use this for initialization
    void Start()
    {
        onMobile = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (TransitionCamera.instance.isActiveAndEnabled && activeWhileTransition == false)
            return;

        if (onMobile)
            DetectTouch();
        else
            DetectMouse();
	}

    void DetectMouse()
    {
        if(Input.GetMouseButtonDown(0))
        {
            gameObjectClicked = GetObjectInPosition(Input.mousePosition);
            if(gameObjectClicked != null)
                MouseDown();
        }

        if(gameObjectClicked!= null)
        {
            // Dragging off the object cancels the press, so releasing elsewhere sends no Clicked.
            if(Input.GetMouseButton(0))
                if(GetObjectInPosition(Input.mousePosition) != gameObjectClicked)
                {
                    MouseOut();
                    gameObjectClicked = null;
                }  
        
            if(Input.GetMouseButtonUp(0))
            {
                ClickedObject();
                gameObjectClicked = null;
            }
        }
    }

    void DetectTouch()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                gameObjectClicked = GetObjectInPosition(Input.GetTouch(0).position);
                if (gameObjectClicked != null)
                    MouseDown();
            }
        }

        if (gameObjectClicked != null)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                  // A moved touch that leaves the pressed object cancels it the same way.
                  if (GetObjectInPosition(Input.GetTouch(0).position) != gameObjectClicked)
                  {
                    MouseOut();
                    gameObjectClicked = null;
                  }
                }
            }

            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    ClickedObject();
                    gameObjectClicked = null;
                }
            }
        }
    }

    GameObject GetObjectInPosition(Vector3 curScreenPoint)
    {
        // Casts from this object's Camera up to 50 units and returns the hit collider's
        // GameObject, or null if nothing is hit.
        Ray ray = GetComponent<Camera>().ScreenPointToRay(curScreenPoint);

        RaycastHit hit;

        if(Physics.Raycast(ray, out hit, 50))
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    private void MouseDown()
    {
        // DontRequireReceiver lets objects without a matching method ignore the message.
        gameObjectClicked.SendMessage("MouseDown", SendMessageOptions.DontRequireReceiver);
    }

    void MouseOut()
    {
        gameObjectClicked.SendMessage("MouseOut", SendMessageOptions.DontRequireReceiver);
    }

    void ClickedObject()
    {
        gameObjectClicked.SendMessage("Clicked", SendMessageOptions.DontRequireReceiver);
    }
}
