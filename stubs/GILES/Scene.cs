// Stand-in for the GILES level-editor library: the level's scene graph root, the scene camera and object removal.
using UnityEngine;

namespace GILES
{
    public class pb_Scene : pb_MonoBehaviourSingleton<pb_Scene>
    {
        protected override void Awake()
        {
            base.Awake();
            gameObject.name = "Level Editor SceneGraph Root";
        }

        public void Clear()
        {
            foreach (Transform child in transform)
                pb_ObjectUtility.Destroy(child.gameObject);
        }

        // The engine stand-in simulates no physics, so there is nothing to switch on.
        public void EnablePhysics()
        {
        }
    }

    public class pb_SceneCamera : MonoBehaviour
    {
        public static void Focus(Vector3 target, float distance)
        {
            var cam = FindObjectOfType<pb_SceneCamera>();
            if (cam)
                cam.transform.position = target - cam.transform.forward * distance;
        }
    }

    public static class pb_ObjectUtility
    {
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
