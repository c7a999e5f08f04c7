/*
 * Each frame it rotates a chain of bones so that the end object swings toward the target, walking
 * the bones in reverse of their assigned order. Each bone turns by the gap between the end's angle
 * and the target's angle as seen from that bone. The turn is damped by a speed that is scaled per
 * bone. When the end is far from the target, an extra damped pull aims the bone straight at the
 * target. Every resulting angle is then limited around zero before it is written back as a local z
 * rotation.
 */
using UnityEngine;
using Daltevio;

public class InverseKinematics2D : MonoBehaviour {
    public float                initialBoneAngle = 0;
    public GameObject[]         bones;
    public GameObject           end;
    public GameObject           target;
    public float                speed = 3;
    public float                speedDegradeFactor = 1;
    public float                angleSpanLimit = 30;
    
    public float                lengtheningSpeed = .5f;
    public float                lengtheningFactorDistance = 10;
    public float                lengtheningTriggerThreshold = 0.2f;
    public float                lengtheningSpeedDegradeFactor = 0.9f;


    void Start () {
        System.Array.Reverse(bones); // Bones in Hierarchy are sorted downward
    }
    
    void Update () {
        if(target && end)
        {
            float               distance = 0;           
            float               distanceTriggerThreshold = 0;
            float               lengtheningFactor = 0;

            float               bendingSpeed = speed;
            float               bendingLengtheningSpeed = lengtheningSpeed;
            
            if(lengtheningSpeed > 0.0001f) // Is lengthening involved
            {
                // Both sides are squared, so no square root is needed, and the factor also uses
                // the squared distance. With an end 2 units away the factor is 4 / 10 = 0.4; from
                // about 3.17 units it saturates at 1.
                distance = (end.transform.position - target.transform.position).sqrMagnitude;
                distanceTriggerThreshold = lengtheningTriggerThreshold * lengtheningTriggerThreshold;
                if(distance > distanceTriggerThreshold) 
                {
                    lengtheningFactor = Mathf.Clamp (distance / lengtheningFactorDistance, 0, 1);
                }
            }
            
            foreach(GameObject bone in bones)
            {   
                // Bending
                float             endAbsoluteAngle = TBMath.angleBetweenObjects(bone, end);            
                float             targetAbsoluteAngle = TBMath.angleBetweenObjects(bone, target);
                // The difference of the two angles is added to the bone's current local z rotation
                // to form the goal, which is then approached at bendingSpeed per second.
                float             angleDiffrence = targetAbsoluteAngle - endAbsoluteAngle;
                
                float             currentAngle = bone.transform.localRotation.eulerAngles.z;
                float             targetAngle = currentAngle + angleDiffrence;
                float             angle = TBMath.dampenAngleTowards(currentAngle, targetAngle, Time.deltaTime, bendingSpeed);
                
                // Lengthening
                if(lengtheningFactor != 0)
                {
                    // The target is moved into the parent's space relative to the bone, so
                    // angleOfVector gives the local angle that points the bone at it, minus
                    // initialBoneAngle.
                    Vector3         localPosition = target.transform.position;
                    if(bone.transform.parent) localPosition = bone.transform.parent.InverseTransformPoint(localPosition) - bone.transform.localPosition;
                    targetAngle = TBMath.angleOfVector(localPosition) - initialBoneAngle;
                    angle = TBMath.dampenAngleTowards(angle, targetAngle, Time.deltaTime, bendingLengtheningSpeed * lengtheningFactor);
                    
                    // The pull weakens from bone to bone: with the defaults it runs 0.5, then
                    // 0.45, then 0.405, before it is scaled by lengtheningFactor.
                    bendingLengtheningSpeed *= lengtheningSpeedDegradeFactor;
                }
                
                // Limit
                angle = clampAngle(angle);
                
                bone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
                // With the default factor of 1, every bone bends at the same speed.
                bendingSpeed *= speedDegradeFactor;
            }
        }
    }
    
    float clampAngle(float angle)
    {
        // A limit of 360 or more disables clamping. Otherwise a signed difference from zero beyond
        // the limit replaces the angle with minus or plus the limit, for example -30 or 30 by
        // default.
        if(angleSpanLimit < 360)
        {
            float heal = 0;
            float diffrence = TBMath.smallestAngle(angle, heal);
            if(diffrence > angleSpanLimit) {   
                angle = heal - angleSpanLimit;
            } else if(diffrence < -angleSpanLimit) {  
                angle = heal + angleSpanLimit;
            } 
        }
        return angle;
    }
}
