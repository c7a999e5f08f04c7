/*
 * Collects objects that come to rest inside the box and releases them all in a burst. Objects
 * entering the area, except Parent's own body, get physics data and are pulled toward the box's
 * centre of mass on each fixed step. Once an object moves with the box and barely spins, it is
 * stored with its position relative to the box's parent and faded out. The event brings the stored
 * objects back at those positions and kicks Parent with a random force. It also gives each object
 * a short random thruster and disables the box collider for about three seconds.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

     [RequireComponent(typeof(BoxCollider2D))]
    public class Custom_ToyBox : PhysicsArea, IAction, IActionTrigger
    {
        const float sqrThreshold = 0.1f * 0.1f;
        const float sqrVelocityThreshold = 0.25f * 0.25f;
        const float AngularVelocityThreshold = 0.2f;
        const float LinearStrength = 100; // how strongly to affect the velocity (multiplier)

        public SCR_InGameObject Parent;
        public List<SCR_InGameObject> inArea = new List<SCR_InGameObject>();
        public List<ToyBoxData> disabled = new List<ToyBoxData>();
        public TRIGGER_OnDirectEvent OnActivate;

        public void Start()
        {
            GetComponent<SCR_InGameObject>().IsMouseInteract = true;
        }

        protected override void OverlapStart(SCR_InGameObject overlapObject)
        {
            // Parent's own body is excluded, so the container is never pulled into itself.
            if (overlapObject.GetComponent<Rigidbody2D>() != Parent.GetComponent<Rigidbody2D>())
            {
                overlapObject.AddPhysicsData(this, 5, 5);
                inArea.Add(overlapObject);
            }
        }

        protected override void OverlapEnd(SCR_InGameObject overlapObject)
        {
            overlapObject.RemovePhysicsData(this);
            inArea.RemoveAll(a => a == overlapObject);
        }

        public void FixedUpdate()
        {
            foreach (var item in inArea)
            {
            if (item.gameObject.activeSelf)
                {
                    // The vertical pull is scaled by 0.3, so objects are drawn mostly sideways
                    // toward the centre.
                    Vector2 diff = new Vector2(GetComponent<Rigidbody2D>().worldCenterOfMass.x - item.GetComponent<Rigidbody2D>().worldCenterOfMass.x, (GetComponent<Rigidbody2D>().worldCenterOfMass.y - item.GetComponent<Rigidbody2D>().worldCenterOfMass.y) * 0.3f);
                    // No pull is applied within 0.1 units of the centre; the distances are
                    // compared squared.
                    if (diff.sqrMagnitude > sqrThreshold)
                    {
                        float mod = LinearStrength * Time.fixedDeltaTime;
                        item.GetComponent<Rigidbody2D>().AddForce(diff * mod);
                    }

                    // An object counts as settled when its speed relative to the box is under 0.25
                    // and its spin is under 0.2.
                    if ((item.GetComponent<Rigidbody2D>().velocity - GetComponent<Rigidbody2D>().velocity).sqrMagnitude < sqrVelocityThreshold && Mathf.Abs(item.GetComponent<Rigidbody2D>().angularVelocity) < AngularVelocityThreshold)
                    {
                        // Removal waits for a fixed step, so inArea is not changed while this
                        // foreach is enumerating it.
                        StartCoroutine(DisableObject(item));
                    }
                }
            }
        }

        IEnumerator DisableObject(SCR_InGameObject item)
        {
            yield return new WaitForFixedUpdate();
            inArea.RemoveAll(a => a == item);
            // Storing the position relative to the box's parent lets released objects reappear in
            // the right place if the box has moved.
            disabled.Add(new ToyBoxData(item, transform.parent.InverseTransformPoint(item.transform.position)));
            item.RemovePhysicsData(this);

            var fade = item.gameObject.AddComponent<SCR_DisableWithFadeOut>();
            fade.SortingOrderMoveForward = false;
        }

        public void OnEvent()
        {
            if (disabled.Count > 0)
                StartCoroutine(EnableObjects());
        }

        IEnumerator EnableObjects()
        {
            if (OnActivate != null)
                OnActivate.ExternalActivate();

            // The box collider is turned off so released objects are not caught again straight
            // away; it comes back three seconds later.
            GetComponent<Collider2D>().enabled = false;

            yield return new WaitForSeconds(0.05f);
            Parent.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-300, -700)));
            Parent.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-300, 300));

            foreach (var item in disabled)
            {
                item.InGame.gameObject.SetActive(true);
                item.InGame.transform.position = transform.parent.TransformPoint(item.LocalPosition);

                Custom_Thruster thruster = item.InGame.gameObject.AddComponent<Custom_Thruster>();
                // onUnitSphere is a Vector3, so assigning it to a Vector2 drops z.
                thruster.LocalPosition = UnityEngine.Random.onUnitSphere * UnityEngine.Random.Range(-0.7f, 1.3f);
                thruster.ThrustForce = new Vector2(UnityEngine.Random.Range(-1200, 1200), UnityEngine.Random.Range(600, 1200)) * 1.2f;

                if (thruster.ThrustForce.y < 0)
                {
                    thruster.ThrustForce.y *= -1;
                }

                thruster.TotalTime = 0.4f;
            }

            foreach (var item in disabled)
            {
                item.InGame.OverlapIgnore();
            }

            Parent.OverlapIgnore();
            // After clearing, later events do nothing until new objects settle in the box.
            disabled.Clear();
            yield return new WaitForSeconds(3f);
            GetComponent<Collider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Pairs a stored object with its position relative to the box's parent.
    /// </summary>
    public class ToyBoxData
    {
        public SCR_InGameObject InGame;
        public Vector2 LocalPosition;

        public ToyBoxData(SCR_InGameObject ingame, Vector2 local)
        {
            InGame = ingame;
            LocalPosition = local;
        }
    }
