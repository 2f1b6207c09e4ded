/*
 * Plays a random hit sound for a guard on the first AudioSource and for the player on the second,
 * so the two sounds never cut each other off.
 */
using UnityEngine;
using System.Collections;

public class CharacterAudioManager : MonoBehaviour
{
  public AudioClip[] guardGotHitSounds;
  public AudioClip[] playerGotHitSounds;

  public bool guardAudioPlaying;
  public bool playerAudioPlaying;

  public AudioSource audioSource1;
  public AudioSource audioSource2;

  /// <summary>
  /// Needs at least two AudioSource components on this object; their order in GetComponents decides
  /// which source plays which sound.
  /// </summary>
  void Start()
  {
    AudioSource[] allAudioSources = GetComponents<AudioSource>();
    audioSource1 = allAudioSources[0];
    audioSource2 = allAudioSources[1];
  }

  public void GuardGotHitAudio()
  {
    if (guardAudioPlaying == false)
    {
      guardAudioPlaying = true;
      audioSource1.clip = guardGotHitSounds[Random.Range(0, guardGotHitSounds.Length)];
      audioSource1.Play();
      guardAudioPlaying = false;
    }
  }

  /// <summary>
  /// Must be run with StartCoroutine. The flag stays set for the clip's length, so further player
  /// hits during playback are ignored.
  /// </summary>
  public IEnumerator PlayerGotHitAudio()
  {
    if (playerAudioPlaying == false)
    {
      playerAudioPlaying = true;
      audioSource2.clip = playerGotHitSounds[Random.Range(0, playerGotHitSounds.Length)];
      audioSource2.Play();
      yield return new WaitForSeconds(audioSource2.clip.length);
      playerAudioPlaying = false;
    }
  }
}
