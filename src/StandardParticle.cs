/*
 * Pooled effect that replays its main particle system whenever it is enabled.
 */
using UnityEngine;

public class StandardParticle : PooledObject 
{
  public ParticleSystem mainSystem;
  public ParticleSystem secondarySystem;

  public void OnEnable()
  {
    mainSystem.Play();
  }
}
