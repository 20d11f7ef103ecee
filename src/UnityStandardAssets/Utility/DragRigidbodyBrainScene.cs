using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Drags organs and tools with the pointer: a press grabs the free body under it, its velocity
    /// pulls it to the pointer at the grab distance, and a release lets the organ place itself.
    /// </summary>
    public class DragRigidbodyBrainScene : MonoBehaviour
    {
        public GameObject touchObj;
        private const float pull = 10f;
        private float distance;

        private void Update()
        {
            if (!GameManager.Instance.gameIsPlay)
                return;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray.origin, ray.direction, out hit, 100, Physics.DefaultRaycastLayers)
                    && hit.rigidbody != null && !hit.rigidbody.isKinematic)
                {
                    touchObj = hit.rigidbody.gameObject;
                    distance = (hit.rigidbody.position - ray.origin).magnitude;
                }
            }

            if (touchObj == null)
                return;

            if (Input.GetMouseButton(0))
            {
                Rigidbody body = touchObj.GetComponent<Rigidbody>();
                body.velocity = (ray.origin + ray.direction * distance - body.position) * pull;
            }
            else
            {
                OrganAutoPlacer placer = touchObj.GetComponent<OrganAutoPlacer>();
                if (placer != null)
                    placer.TouchRelease();
                touchObj = null;
            }
        }
    }
}
