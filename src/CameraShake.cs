using System;
using UnityEngine;

/// <summary>
/// Update, FixedUpdate and LateUpdate each add a new random offset of up to shake_intensity degrees
/// to the current angles, so the offsets add up every frame.
/// </summary>
public class CameraShake : MonoBehaviour

{
    Vector3 originPosition;
    Vector3 originRotation;
    public float shake_decay;
    public float shake_intensity;

   

    void Start()
    {
        originRotation = transform.localEulerAngles;
    }

    void Update()
    {
        

         transform.localEulerAngles = transform.localEulerAngles + UnityEngine.Random.insideUnitSphere * shake_intensity;
      

    }

    private void FixedUpdate()
    {
        

       
        transform.localEulerAngles = transform.localEulerAngles + UnityEngine.Random.insideUnitSphere * shake_intensity;
       
    }

    private void LateUpdate()
    {



        transform.localEulerAngles = transform.localEulerAngles + UnityEngine.Random.insideUnitSphere * shake_intensity;
       
    }


    void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.localEulerAngles;
        shake_intensity = .3f;
        shake_decay = 0.002f;
    }
}
