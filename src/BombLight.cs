/*
 * Enables or disables this object's MeshRenderer, fetching and caching it on first use so either
 * method can be called first.
 */
using UnityEngine;

public class BombLight : MonoBehaviour {

    MeshRenderer mr;

    public void TurnOn()
    {
        if (mr == null)
        {
            mr = GetComponent<MeshRenderer>();
        }

        mr.enabled = true;
    }

    public void TurnOff()
    {
        if (mr == null)
        {
            mr = GetComponent<MeshRenderer>();
        }

        mr.enabled = false;
    }
}
