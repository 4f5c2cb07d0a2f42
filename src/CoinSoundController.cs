/*
 * Plays a random clip from coinClips each time the object is enabled.
 */
using UnityEngine;

public class CoinSoundController : MonoBehaviour 
{
  public AudioClip[] coinClips;
  public AudioSource source;

  void OnEnable()
  {
    int ind = Random.Range(0,coinClips.Length);
    source.clip = coinClips[ind];
    source.Play();
  }
}
