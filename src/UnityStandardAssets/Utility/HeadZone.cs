/*
 * Each physics step, lifts the object the dragger holds when it is within 5 units of this zone and
 * tagged "mashinka" or "inst". The object rises toward a height cap and its velocities are
 * cleared, so it hovers instead of falling or drifting.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class HeadZone : MonoBehaviour
    {
        public DragRigidbodyBrainScene dragger;

        private void FixedUpdate()
        {
            if (dragger.touchObj != null)
            {
                float distance = (dragger.touchObj.transform.position - transform.position).magnitude;


                if (distance < 5)
                {
                    Rigidbody body = dragger.touchObj.GetComponent<Rigidbody>();
                    if (body.tag == "mashinka")
                    {
                        // The cap is checked before moving, so the object can overshoot by one
                        // step: with a 0.02 s step, 12 units/s adds 0.24, taking y from 4.2 to
                        // 4.44.
                        if (body.position.y < 4.25f)
                        body.position += new Vector3(0, 12f * Time.deltaTime, 0);

                        body.velocity = Vector3.zero;
                        body.angularVelocity = Vector3.zero;
                    }

                    if (body.tag == "inst")
                    {
                        if(body.position.y< 4.15f)
                        body.position += new Vector3(0, 12f * Time.deltaTime, 0);

                        body.velocity = Vector3.zero;
                        body.angularVelocity = Vector3.zero;
                    }
                }
            }
        }
    }
}
