/*
 * Each frame, shifts every background horizontally by an amount taken from the x component of the
 * camera's rotation quaternion, with later entries in backgrounds moving further.
 */
using UnityEngine;

public class BackgroundParallaxCamera : MonoBehaviour
{
    public Transform[] backgrounds;             
    public float parallaxScale;                  
    public float parallaxReductionFactor;        
    public float smoothing;                      

    public Transform cam;                       
    float previousCamRot;                  

    void Awake()
    {
    }

    void Start()
    {
        previousCamRot = cam.rotation.x;
    }

    void Update ()
    {
        float parallax = ((cam.rotation.x) * -1) * parallaxScale;
        Debug.Log(parallax);
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // Layer i is scaled by (i * parallaxReductionFactor + 1); with a factor of 0.5, layers
            // 0, 1 and 2 take 1, 1.5 and 2 times the parallax. Lerp with smoothing * deltaTime
            // eases each layer toward its target.
            float backgroundTargetPosX = backgrounds[i].position.x + parallax * (i * parallaxReductionFactor + 1);
            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);           
        }
        previousCamRot = cam.rotation.x;
}
}
