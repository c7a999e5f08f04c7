/*
 * On each event, pushes every distinct rigidbody whose non-trigger collider lies within Radius of
 * this object. The push points away from this object's position and grows weaker with distance.
 * Colliders found by the overlap query are reduced to unique bodies, and each body is woken. A
 * coroutine then waits two fixed steps before pushing the body and giving it a random spin.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using System.Collections;
using GlobalsExtensions;

    public class ACTION_ExplosionForce : ActionEvent
    {
        public float Radius = 3.0f;

        public float Force = 1.0f;
        public float Torque = 1.0f;

        public void Awake()
        {
        }

        public override void OnEvent()
        {
            int outCount;
            var colliders = OverlapGlobals.GetOverlapCircleIgnoreTriggers(transform.position, Radius, -1, out outCount);

            List<Rigidbody2D> list = new List<Rigidbody2D>();

            for (int i = 0; i < outCount; i++)
            {
                var coll = colliders[i];

                if (coll.GetComponent<Rigidbody2D>() == null)
                    continue;

                // A body with several colliders in range appears only once in the list, so it is
                // pushed only once.
                if (list.Contains(coll.GetComponent<Rigidbody2D>()) == false)
                {
                    list.Add(coll.GetComponent<Rigidbody2D>());
                }
            }

            foreach (var rigid in list)
            {
                rigid.GetComponent<SCR_InGameObject>().IfNotNull(a => a.ForceWakeUp());
                StartCoroutine(AddForceDelay(rigid));
            }
        }

        public IEnumerator AddForceDelay(Rigidbody2D r)
        {
            // Read before the first yield, so it is the position at the moment of the event, not
            // after the wait.
            Vector3 pos = transform.position;

            yield return new WaitForFixedUpdate();
            yield return new WaitForFixedUpdate();

            // Skips bodies destroyed during the wait and skips this object's own rigidbody.
            if (r != null && r != GetComponent<Rigidbody2D>())
            {
                Vector2 diff = new Vector2(r.position.x - pos.x, r.position.y - pos.y);
                float dist = diff.magnitude;
                // Strength falls linearly from 1 at the centre to 0 at Radius. For example, Radius
                // 3 and dist 1.5 give 0.5, and anything beyond Radius is clamped to 0.
                float scalar = 1 - (dist / Radius);
                scalar = Mathf.Clamp(scalar, 0, 1);

                // Normalizes the direction. A body exactly at the centre keeps a zero direction,
                // which avoids a division by zero, and gets no push.
                if (dist > 0)
                    diff = diff / dist;
                diff = diff * scalar;

                r.AddForce(diff * Force * r.mass * 100);

                // The random range is skewed toward one direction. For example, Torque 1 gives a
                // value from -0.5 to 2, which is then flipped and scaled by mass.
                float torque = UnityEngine.Random.Range(-Torque / 2, Torque * 2);
                r.AddTorque(torque * r.mass * -20);
            }
        }
    }
