/*
 * Destroys this GameObject on the first frame its particle system has zero live particles.
 */
using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour
{
    private void Update()
    {
        if ( particleSystem.particleCount == 0 )
        {
            Destroy( gameObject );
        }
    }
}
