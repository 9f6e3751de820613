/*
 * Gives the object a random starting orientation and then moves it each frame along its own axis
 * at speed units per second.
 */
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour
{
   public bool gravity = false;
   public float speed = 30F;
   public Vector3 rotation = Vector3.forward;
   public Vector3 axis = Vector3.forward;

   private Vector3 dir;

   void Start ()
   {
      dir = new Vector3(Random.Range(0.0F, 360F), Random.Range(0.0F, 360F), Random.Range(0.0F, 360F));
      // Each random angle is multiplied by the matching rotation component, so the default forward
      // keeps only a random z angle.
      dir.Scale(rotation);
      transform.localEulerAngles = dir;
   }

   void Update ()
   {
      transform.Translate(axis * speed * Time.deltaTime, Space.Self);
   }
}
