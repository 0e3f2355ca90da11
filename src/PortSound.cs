/*
 * Adapts the sound manager to IPortSound. Awake registers this component in PortMgr.portSound, and
 * each method hands its sound id or volume straight to SoundManager.Instance.
 */
using UnityEngine;
using Code.Common;
public class PortSound : MonoBehaviour, IPortSound {
  void Awake() {
    PortMgr.portSound = this;
  }
  public float GetFxVolume() {
    return SoundManager.Instance.FxVolume;
  }
  public float GetMusicVolume() {
    return SoundManager.Instance.MusicVolume;
  }
  /// <summary>
  /// The sound id keeps its generic type and is passed unchanged to SoundManager.
  /// </summary>
  public void PlayGui<T>(T sndId) {
    SoundManager.Instance.PlayGui(sndId);
  }
  public void SetFxVolume(float val) {
    SoundManager.Instance.FxVolume = val;
  }
  public void SetMusicVolume(float val) {
    SoundManager.Instance.MusicVolume = val;
  }
  public void StopGui<T>(T sndId) {
    SoundManager.Instance.StopGui(sndId);
  }
  public bool IsPlayFx<T>(T sndId) {
    return SoundManager.Instance.IsPlayingFx(sndId);
  }
  public void PlayFx<T>(T sndId) {
    SoundManager.Instance.PlayFx(sndId);
  }
  public void StopFx<T>(T sndId) {
    SoundManager.Instance.StopFx(sndId);
  }
}
