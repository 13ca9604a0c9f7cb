using System;
using UnityEngine;

/// <summary>
/// Update, FixedUpdate and LateUpdate each set the angles to a new random offset of up to
/// shake_intensity degrees from the starting angles.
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
        

         transform.localEulerAngles = originRotation + UnityEngine.Random.insideUnitSphere * shake_intensity;
      

    }

    private void FixedUpdate()
    {
        

       
        transform.localEulerAngles = originRotation + UnityEngine.Random.insideUnitSphere * shake_intensity;
       
    }

    private void LateUpdate()
    {



        transform.localEulerAngles = originRotation + UnityEngine.Random.insideUnitSphere * shake_intensity;
       
    }


    void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.localEulerAngles;
        shake_intensity = .3f;
        shake_decay = 0.002f;
    }
}
