// Stand-in for the DOTween tweening library (namespace DG.Tweening): only Image.DOFade, which fades
// the image's alpha to the end value over the given seconds of game time, on the frame loop.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tweener { }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            var fade = target.gameObject.AddComponent<Fade>();
            fade.Begin(target, endValue, duration);
            return new Tweener();
        }

        internal class Fade : MonoBehaviour
        {
            Image image;
            float from, to, start, duration;

            public void Begin(Image target, float endValue, float seconds)
            {
                image = target;
                from = target.color.a;
                to = endValue;
                start = Time.time;
                duration = seconds;
            }

            void Update()
            {
                float t = duration <= 0 ? 1 : Mathf.Abs((Time.time - start) / duration);
                if (t > 1) t = 1;
                Color c = image.color;
                image.color = new Color(c.r, c.g, c.b, from + (to - from) * t);
                if (t >= 1) Destroy(this);
            }
        }
    }
}
