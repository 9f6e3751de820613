/*
 * Sets a random world rotation once at start, each axis drawn between min and max, so by default
 * only yaw varies.
 */
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour
{
   public Vector3 min = new Vector3(0F, 0F, 0F);
   public Vector3 max = new Vector3(0F, 360F, 0F);

   void Start ()
   {
      this.transform.eulerAngles = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
   }
}
