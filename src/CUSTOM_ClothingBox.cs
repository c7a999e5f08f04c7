/*
 * Pulls objects that enter its area toward its centre of mass, with the vertical pull weighted by
 * 0.3. When an object comes to rest relative to the box, it is taken out of inArea, recorded in
 * disabled with its position in the parent's local space, and faded out. An event ejects every
 * stored object: it fires OnActivate, turns off the collider, shoves Parent with a random force
 * and torque, and reactivates each object at its stored position with a short upward thruster.
 * Three seconds later the collider turns back on. inArea and disabled are the state shared between
 * the gathering and ejecting phases.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

[RequireComponent(typeof(BoxCollider2D))]
public class CUSTOM_ClothingBox : PhysicsArea, IAction, IActionTrigger
  {
  public SCR_InGameObject Parent;
  public TRIGGER_OnDirectEvent OnActivate;
  
  /// <summary>
  /// No pull is applied closer than about 0.1 units, since this is a squared distance.
  /// </summary>
  private const float sqrThreshold = 0.010000001f;
  /// <summary>
  /// Relative speed under 0.25 units per second (squared here), together with angular speed under
  /// 0.2, counts as settled.
  /// </summary>
  private const float sqrVelocityThreshold = 0.0625f;
  private const float AngularVelocityThreshold = 0.2f;
  
  private const float LinearStrength = 100f;
  
  public List<SCR_InGameObject> inArea = new List<SCR_InGameObject>();
  public List<ToyBoxData> disabled = new List<ToyBoxData>();
  
  public void Start ()
    {
    GetComponent<SCR_InGameObject>().IsMouseInteract = true;
    }
  
  protected override void OverlapStart (SCR_InGameObject overlapObject)
    {
    // The Parent's own body is never pulled in or tracked.
    if (overlapObject.GetComponent <Rigidbody2D>() != Parent.GetComponent <Rigidbody2D>())
      {
      overlapObject.AddPhysicsData (this, 5f, 5f);
      inArea.Add (overlapObject);
      }
    }
  
  protected override void OverlapEnd (SCR_InGameObject overlapObject)
    {
    overlapObject.RemovePhysicsData (this);
    // Removes every entry for the object, including duplicates.
    inArea.RemoveAll (delegate(SCR_InGameObject a) { return a == overlapObject;  });
    }
  
  public void FixedUpdate ()
    {
    foreach (var item in inArea)
      {
      if (item.gameObject.activeSelf)
        {
        // This vector points from the item to the box, with y scaled by 0.3 so the horizontal pull
        // dominates. For example, an offset of (1,1) gives (1,0.3).
        var directionSqr = new Vector2 (GetComponent <Rigidbody2D>().worldCenterOfMass.x - item.GetComponent <Rigidbody2D>().worldCenterOfMass.x, (GetComponent <Rigidbody2D>().worldCenterOfMass.y - item.GetComponent <Rigidbody2D>().worldCenterOfMass.y) * 0.3f);
        
        if (directionSqr.sqrMagnitude > sqrThreshold)
          {
          // Scaled by the physics step. At the default 0.02 s step, this is 2 units of force per
          // unit of offset.
          float strength = LinearStrength * Time.fixedDeltaTime;
          
          item.GetComponent <Rigidbody2D>().AddForce (directionSqr * strength);
          }
        
        // Removal is deferred to a coroutine because inArea can't be changed while this foreach is
        // iterating over it.
        if ((item.GetComponent <Rigidbody2D>().velocity - GetComponent <Rigidbody2D>().velocity).sqrMagnitude < sqrVelocityThreshold &&
            Mathf.Abs (item.GetComponent <Rigidbody2D>().angularVelocity) < AngularVelocityThreshold)
          StartCoroutine (DisableObject (item));
        }
      }
    }
  
  private IEnumerator DisableObject (SCR_InGameObject item)
    {
    // Waiting until after the physics step keeps the list change outside the FixedUpdate loop.
    yield return new WaitForFixedUpdate();
    
    inArea.RemoveAll (delegate(SCR_InGameObject a) { return a == item;  });
    // Stored relative to the box's parent so it can be restored correctly even if the box moves.
    disabled.Add (new ToyBoxData (item, transform.parent.InverseTransformPoint (item.transform.position)));
    item.RemovePhysicsData (this);
    
    SCR_DisableWithFadeOut fade = item.gameObject.AddComponent <SCR_DisableWithFadeOut>();
    
    fade.SortingOrderMoveForward = false;
    }
  
  public void OnEvent ()
    {
    // Does nothing when nothing is stored, so OnActivate never fires for an empty box.
    if (disabled.Count > 0)
      StartCoroutine (EnableObjects());
    }
  
  private IEnumerator EnableObjects ()
    {
    if (OnActivate != null)
      OnActivate.ExternalActivate ();
    
    // Turned off so the ejected objects aren't pulled straight back in.
    GetComponent<Collider2D>().enabled = false;
    
    yield return new WaitForSeconds (0.05f);
    
    // A random shove of Parent, with a y component between -700 and -300.
    Parent.GetComponent <Rigidbody2D>().AddForce (
        new Vector2 (
            UnityEngine.Random.Range (-200, 200),
            UnityEngine.Random.Range (-300, -700)));
    Parent.GetComponent <Rigidbody2D>().AddTorque (UnityEngine.Random.Range (-300, 300));
    
    foreach (ToyBoxData item in disabled)
      {
      item.InGame.gameObject.SetActive (true);
      item.InGame.transform.position = transform.parent.TransformPoint (item.LocalPosition);
      
      var thruster = item.InGame.gameObject.AddComponent <Custom_Thruster>();
      // Applied at a random offset of up to 1.3 units from the object's origin.
      thruster.LocalPosition = UnityEngine.Random.onUnitSphere * UnityEngine.Random.Range (-0.7f, 1.3f);
      // x ranges from -150 to 25 and y from 400 to 450, both scaled by 1.2. For example,
      // (-100,420) becomes (-120,504).
      thruster.ThrustForce = new Vector2 (
          UnityEngine.Random.Range (-150, 25),
          UnityEngine.Random.Range (400, 450)) * 1.2f;

      //force upwards
      if (thruster.ThrustForce.y < 0)
        thruster.ThrustForce.y *= -1;
      
      thruster.TotalTime = 0.4f;
      }
    
    foreach (var item in disabled)
      item.InGame.OverlapIgnore();

    Parent.OverlapIgnore ();
    
    // Cleared so that a later event ejects only objects stored after this one.
    disabled.Clear();
    
    yield return new WaitForSeconds (3f);
    
    GetComponent<Collider2D>().enabled = true;
    }
  }
