/*
 * Plays the assigned particle system when pooled in and stops it when pooled out; Setup sets start
 * rotation to the negated z of _right.
 */
using UnityEngine;

public class EffectParticlePlay : MonoBehaviour
{
    public ParticleSystem particle;

    public void Setup(Vector3 _right)
    {
        var particleMain = particle.main;
        particleMain.startRotation = new ParticleSystem.MinMaxCurve(-_right.z);
    }
    public void OnSpawned()
    {
        particle.Play();
    }
    public void OnDespawned()
    {
        particle.Stop();
    }
}
