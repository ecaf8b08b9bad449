// Stand-in for Unity's camera, screen, physics raycasts, input and time: part of the plain
// UnityEngine stand-in in stubs/, as Unity can't run here. The host sets the screen's size and the
// touches of each frame.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Here the screen size is a settable field that starts at 1920 by 1080, while Unity's
        /// Screen.width and Screen.height are read-only properties of the real display.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>A perspective camera looking along its transform's forward.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.InScene)
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.isActiveAndEnabled) return cam;
                    }
                return null;
            }
        }

        float HalfHeight { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / Screen.width * 2 - 1) * HalfHeight * Aspect;
            float y = (position.y / Screen.height * 2 - 1) * HalfHeight;
            // The ray starts at the camera's own position, whereas Unity's ScreenPointToRay starts
            // it on the near clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / (local.z * HalfHeight * Aspect) + 1) / 2 * Screen.width,
                (local.y / (local.z * HalfHeight) + 1) / 2 * Screen.height,
                local.z);
        }

        // The six planes of the view frustum, normals pointing inward: left, right, bottom, top, near, far.
        internal Plane[] FrustumPlanes()
        {
            Quaternion r = transform.rotation;
            Vector3 p = transform.position;
            float h = HalfHeight, w = HalfHeight * Aspect;
            return new Plane[] {
                new Plane(r * new Vector3(1, 0, w), p),
                new Plane(r * new Vector3(-1, 0, w), p),
                new Plane(r * new Vector3(0, 1, h), p),
                new Plane(r * new Vector3(0, -1, h), p),
                new Plane(r * Vector3.forward, p + transform.forward * nearClipPlane),
                new Plane(r * -Vector3.forward, p + transform.forward * farClipPlane),
            };
        }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A box around the transform's position, turned with its rotation.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal bool Intersect(Ray ray, out float distance)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (ray.origin - (transform.position + transform.rotation * center));
            Vector3 d = inverse * ray.direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-7f)
                {
                    if (Math.Abs(origin[i]) > half[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside the box still hits it, at the exit distance, whereas
            // Unity's Physics.Raycast ignores a collider that contains the ray's origin.
            distance = near >= 0 ? near : far;
            return near <= far && far >= 0;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active scene object within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (GameObject go in Engine.objects)
            {
                if (!go.InScene || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    // Only BoxCollider components are tested, so an object that carries any other
                    // kind of collider is never hit, unlike in Unity.
                    BoxCollider box = c as BoxCollider;
                    float distance;
                    if (box != null && box.enabled && box.Intersect(ray, out distance) && distance <= maxDistance && distance < hit.distance)
                        hit = new RaycastHit { collider = box, distance = distance };
                }
            }
            return hit.collider != null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The touches and mouse of the current frame, as the host sets them.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseButton, mouseButtonDown, mouseButtonUp;

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Any button other than 0 gives false in this stub, whereas Unity also reports the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }
}
