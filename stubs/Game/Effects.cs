// Stand-ins for the game's particle and trail effects (the game's effects, not rebuilt): nothing is
// drawn; each effect keeps whether it is playing.
using UnityEngine;

public class MagnetParticleEffect : MonoBehaviour
{
    public bool playing;
    public void PlayEffect() { playing = true; }
    public void StopEffect() { playing = false; }
}

public class PlayerAvatarEffects : MonoBehaviour
{
    public MagnetParticleEffect magnetFX;

    public void Initialize()
    {
        if (magnetFX == null) magnetFX = gameObject.AddComponent<MagnetParticleEffect>();
    }
}

public class StretchableBySpeed : MonoBehaviour
{
    public GameObject trail;
    public void Reset() { if (trail != null) trail.transform.localScale = Vector3.one; }
}

public class ParticleSystemManager : MonoBehaviour
{
    public static ParticleSystemManager Instance;
    public int played;

    void Awake() { Instance = this; }
    public void PlayHitEffect(Transform target, Vector3 direction) { played++; }
    public void PlayItemDestroyedByAvatarEffect(Vector3 position, Avatar avatar) { played++; }
}

public class BorderEffect : MonoBehaviour
{
    public static BorderEffect instanc;
    public bool isLeft;
    public bool playing;

    void Awake() { instanc = this; }
    public void SetEffectSite(bool isLeftVal) { isLeft = isLeftVal; }
    public void PlayEffect(bool isPlay) { playing = isPlay; }
}

public class Bolt : MonoBehaviour
{
    public bool played;
    public void PlayParticles() { played = true; }
}

public class BirdManager : MonoBehaviour
{
    public static BirdManager Instance;
    public int birds;

    void Awake() { Instance = this; }
    public void AddBird(Vector3 position, Quaternion rotation) { birds++; }
}
