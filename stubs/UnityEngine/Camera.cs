// Stand-in for Unity's UnityEngine.Camera and Canvas (with CameraClearFlags and RenderMode):
// settings are recorded; Camera.main is the camera tagged MainCamera; a Canvas marks the
// GameObject that stands for the screen (Stubs.Runtime draws and raycasts under it).
using Stubs;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        SolidColor
    }

    public enum RenderMode
    {
        ScreenSpaceCamera
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var gameObject in Runtime.GameObjects)
                {
                    if (!gameObject.Destroyed && gameObject.tag == "MainCamera")
                    {
                        var camera = gameObject.GetComponent<Camera>();
                        if (camera != null)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        public CameraClearFlags clearFlags { get; set; }

        public Color backgroundColor { get; set; }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }

        public float planeDistance { get; set; }

        public int sortingOrder { get; set; }
    }
}
