/*
 * Counts down effectDuration seconds from each enable, then stops this particle system and its
 * children and disables any CFX3_Demo_Translate on the same object so the effect stops moving.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    private float increments;

    void OnEnable()
    {
        increments = effectDuration;
    }

    void Update()
    {
        // Once the countdown passes zero it stays there, so the stop runs once per enable; a
        // duration of zero or less never stops the effect.
        if (increments > 0)
        {
            increments -= Time.deltaTime;
            if (increments <= 0)
            {
                gameObject.GetComponent<ParticleSystem>().Stop(true);
                CFX3_Demo_Translate cfx3_Demo_Translate = this.gameObject.GetComponent<CFX3_Demo_Translate>();
                if (cfx3_Demo_Translate != null)
                    cfx3_Demo_Translate.enabled = false;
            }
        }
    }
}
