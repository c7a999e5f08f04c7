/*
 * Handles mail dropped into a mail area. Two seconds after a drag starts, it moves the object's
 * physics data to the OnlyCollideWithSelf layer. When the dragged object overlaps the MailArea, it
 * freezes its rigidbody and runs a tween sequence in which each step's iTween oncomplete starts
 * the next: RotateX, RotateZ, ScaleDown and PlaySounds. The object is destroyed two seconds after
 * its sound starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Quaternion = UnityEngine.Quaternion;
using Random = System.Random;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

[RequireComponent(typeof(SCR_InGameObject))]
public class CUSTOM_Mail : TRIGGER_OnOverlapPhysicsStart, IOnDragStart
{
    private const string newLayer = "OnlyCollideWithSelf";
    private AudioSource audioSource;
    public AudioClip mailSound;
    
    
    private void Start()
    {
        FilterByName = "MailArea";
        
        audioSource = gameObject.GetComponent<AudioSource>();
        // An AudioSource must already be on this object, and looping is cleared so the mail sound
        // plays once.
        audioSource.loop = false;
    }

    public void OnDragStart()
    {
        StartCoroutine(ChangeLayer());

    }

    private IEnumerator ChangeLayer()
    {
        yield return new WaitForSeconds(2);

        // The physics data is removed and then added again with the new layer index, and
        // NameToLayer returns -1 if no layer has that name.
        GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
        GetComponent<SCR_InGameObject>().AddPhysicsData(this, null, null, LayerMask.NameToLayer(newLayer));
    }
    
    public override void OnPhysicsOverlapStart(SCR_InGameObject overlapObject)
    {
       
        if(this.name.Contains("Dragged"))
        {
            base.OnPhysicsOverlapStart(overlapObject);
            // Kinematic mode stops gravity and collisions from moving the object while the tweens
            // run.
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            
            RotateX();
        }
        
    }
   
    private void MoveTo()
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("y", -0.2, "easeType", "linear", "time", .1,"oncomplete", "RotateX"));   
    }
    
    private void RotateX()
    {
        // Each oncomplete string names a method on this object that iTween calls when the tween
        // ends, so renaming any of these methods breaks the chain.
        iTween.RotateTo(this.gameObject, iTween.Hash("x",70,"easeType",iTween.EaseType.easeInExpo,"time",.3,"oncomplete", "RotateZ")); 
    }

    private void RotateZ()
    {
        iTween.RotateTo(this.gameObject, iTween.Hash("z",-82,"easeType","linear","time",.48,"oncomplete", "ScaleDown")); 
    }
    private void ScaleDown()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x",0.0,"easeType","linear","time",.3,"oncomplete", "PlaySounds")); 
    }

    private void PlaySounds()
    {
        audioSource.clip = mailSound;
        audioSource.PlayOneShot(mailSound);
        // The delay gives the one-shot sound two seconds to play before the object and its
        // AudioSource are destroyed.
        StartCoroutine(DestroySelf());
    }

    private IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(2);
        
       Destroy(this.gameObject);
    }


}
