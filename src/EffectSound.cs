using UnityEngine;

/// <summary>
/// Short effects on the object tagged EffectSound; silent while sound is off.
/// </summary>
public class EffectSound : MonoBehaviour
{
    public AudioClip bgmEffect;
    public AudioClip addCoins;

    public void BGMEffect()
    {
        Play(bgmEffect);
    }

    public void AddCoins()
    {
        Play(addCoins);
    }

    private void Play(AudioClip clip)
    {
        if (Common.isSound)
        {
            audio.clip = clip;
            audio.Play();
        }
    }
}
