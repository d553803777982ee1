// A plain stand-in for the DOTween library, written for this project from the scripts' own calls.
// It is not DOTween's code: its tweens run in the stand-in's frame loop (UnityEngine.Player).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves fillAmount from its value now to endValue over duration, ending exactly
        /// at endValue.</summary>
        public static void DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = target.fillAmount;
            Player.tween(target, duration, f => target.fillAmount = f >= 1 ? endValue : from + (endValue - from) * f);
        }

        /// <summary>Shakes localScale by up to strength, fading out over duration, then restores
        /// it.</summary>
        public static void DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 scale = target.localScale;
            Player.tween(target, duration, f => target.localScale = f >= 1 ? scale
                : scale + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * (strength * (1 - f)));
        }
    }
}
