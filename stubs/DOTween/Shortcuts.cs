// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and DOTweenModuleUI):
// the Transform, Camera and UI tweens the game starts, each on its target (a destroyed target drops it).
using System;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Vector3To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, bool snapping, object target)
        {
            var options = new VectorOptions { snapping = snapping };
            return DOTween.Make(() => getter(), v => setter(v), endValue, duration, (a, b, t) => Vector3Plugin.Evaluate(options, a, b, t), target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Make(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, Mathf.LerpUnclamped, target);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Make(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, Mathf.LerpUnclamped, target);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector3To(() => target.localPosition, v => target.localPosition = v, endValue, duration, snapping, target);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Make(() => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration, Mathf.LerpUnclamped, target);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Make(() => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration, Mathf.LerpUnclamped, target);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector3To(() => target.localScale, v => target.localScale = v, endValue, duration, false, target);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(() => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration, Quaternion.Slerp, target);

        /// <summary>Moves by byValue, adding each frame's change to the position, so that it adds up with other tweens.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 applied = Vector3.zero;
            return Vector3To(() => Vector3.zero, v => { target.localPosition += v - applied; applied = v; }, byValue, duration, false, target);
        }

        /// <summary>Moves the local position from where it is through the waypoints, straight from one to the next.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration)
        {
            Path p = null;
            return DOTween.Make(duration, target, () =>
            {
                var wps = new Vector3[path.Length + 1];
                wps[0] = target.localPosition;
                path.CopyTo(wps, 1);
                p = new Path(wps);
            }, t => target.localPosition = PathPlugin.GetPoint(p, t));
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
            DOTween.Make(() => target.orthographicSize, s => target.orthographicSize = s, endValue, duration, Mathf.LerpUnclamped, target);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.Make(() => target.color, c => target.color = c, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t), target);

        /// <summary>Writes endValue over the text one character after another.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration) =>
            DOTween.Make(() => target.text ?? "", s => target.text = s, endValue ?? "", duration, (a, b, t) =>
            {
                int n = Mathf.Clamp(Mathf.RoundToInt(b.Length * t), 0, b.Length);
                return b.Substring(0, n) + (a.Length > n ? a.Substring(n) : "");
            }, target);
    }
}
