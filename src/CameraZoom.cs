/*
 * AdjustToBounds moves the camera over a level's bounds and then backs it away until those bounds
 * fit in view.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    private Vector3 TruncateToLevelBoundary(Vector3 pos, Bounds boundaries)
    {
        float marginX = 1.0f;
        float marginZ = 5.0f;
        if (pos.x > boundaries.max.x - marginX)
        {
            pos.x = boundaries.max.x - marginX;
        }
        else if (pos.x < boundaries.min.x + marginX)
        {
            pos.x = boundaries.min.x + marginX;
        }

        if (pos.z > boundaries.max.z - marginZ)
        {
            pos.z = boundaries.max.z - marginZ;
        }
        else if (pos.z < boundaries.min.z - marginZ)
        {
            pos.z = boundaries.min.z - marginZ;
        }

        return pos;
    }

    public void AdjustToBounds(Bounds bounds)
    {
        Camera cam = GetComponent<Camera>();
        // The camera aims at the world origin before shifting, so its view direction is kept while
        // it moves by the bounds' horizontal center and then 5 units forward along that direction.
        transform.LookAt(Vector3.zero);
        Vector3 newpos = bounds.center;
        newpos.y = 0;
        transform.position += newpos;
        transform.Translate(Vector3.forward * 5);

        bool enclosed = false;
        while (enclosed == false)
        {
            Plane[] cameraFrustrum = GeometryUtility.CalculateFrustumPlanes(cam);

            // A plane passes only when both floor corners (min x, min z) and (max x, max z) at y =
            // 0 lie on its inner side. The first failing plane moves the camera back 1 unit and
            // the frustum is recomputed; the loop ends once every plane passes.
            foreach (Plane plane in cameraFrustrum)
            {
                if (plane.GetSide(new Vector3(bounds.min.x, 0, bounds.min.z)))
                {
                    if (plane.GetSide(new Vector3(bounds.max.x, 0, bounds.max.z)))
                    {
                        enclosed = true;
                        continue;
                    }
                }

                enclosed = false;
                transform.Translate(Vector3.forward * -1);
                break;
            }
        }
    }
}
