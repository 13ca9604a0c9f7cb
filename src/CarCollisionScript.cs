/*
 * Stops this object's navMove path movement while it touches an object tagged Player, and restarts
 * it with moveToPath set once that contact ends.
 */
using UnityEngine;
using SWS;

public class CarCollisionScript : MonoBehaviour
{
    navMove obj;
    void Start()
    {
       
    }

    
    void Update()
    {

    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
           this.GetComponent<navMove>().Stop();

        }
    }
   void OnCollisionExit(Collision other)
   {
        if (other.gameObject.tag == "Player")
        {
            this.GetComponent<navMove>().moveToPath = true;
            this.GetComponent<navMove>().StartMove();
        }
   }
    
}
