// Stand-ins for the game's particle and trail effects (the game's effects, not rebuilt): nothing is
// drawn.
using UnityEngine;

public class MagnetParticleEffect : MonoBehaviour
{
    public void PlayEffect() { }
    public void StopEffect() { }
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

    void Awake() { Instance = this; }
    public void PlayHitEffect(Transform target, Vector3 direction) { }
    public void PlayItemDestroyedByAvatarEffect(Vector3 position, Avatar avatar) { }
}

public class BorderEffect : MonoBehaviour
{
    public static BorderEffect instanc;

    void Awake() { instanc = this; }
    public void SetEffectSite(bool isLeftVal) { }
    public void PlayEffect(bool isPlay) { }
}

public class Bolt : MonoBehaviour
{
    public void PlayParticles() { }
}

public class BirdManager : MonoBehaviour
{
    public static BirdManager Instance;

    void Awake() { Instance = this; }
    public void AddBird(Vector3 position, Quaternion rotation) { }
}
