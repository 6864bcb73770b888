// Part of a stand-in for the Unity engine, not the engine: an orthographic camera that renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on the first live object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        /// <summary>Width over height of the part of the screen the camera draws to.</summary>
        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

        /// <summary>(0, 0) at the bottom left of the view, (1, 1) at the top right; z is the distance along z.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3(p.x / (2f * orthographicSize * aspect) + 0.5f, p.y / (2f * orthographicSize) + 0.5f, p.z);
        }
    }
}
