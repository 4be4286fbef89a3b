/*
 * Floats a TextMeshPro label upward from a world position. Init loads the label asset
 * asynchronously, and DownCallBack instantiates it, sets its text and position, and starts the
 * rise. Enter reuses the instance and plays a coin-blast effect. When the one-second rise tween is
 * killed, the object goes back to its factory, and Release hides it there.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIHubTextControll:GameStaticPlayer
    {
        /// <summary>
        /// text and target must be set before Init or Enter, because both are applied to the
        /// spawned object.
        /// </summary>
        public string text;
        public Vector3 target;

        private TextMeshPro textMesh;
        protected override void Init()
        {
            ManagerBase<DownLoadManager>.instance.AddDown("effect_biaocheCoin", Enum_abType.Effect, DownCallBack);
        }

        void DownCallBack(object[] obj)
        {
            GameObject go = obj[0] as GameObject;
            gameObject = GameObjectUtils.Instantiate(go);
            transform = gameObject.transform;
            transform.position = target;
            textMesh = gameObject.GetComponent<TextMeshPro>();
            textMesh.text = text;
            
            PlayAnim();
        }
        
        protected override void Release()
        {
            gameObject.SetActive(false);
        }

        public override void Dispose()
        {
            Object.Destroy(gameObject);
        }


        protected override void Enter()
        {
            gameObject.SetActive(true);
            textMesh.text = text;
            transform.position = target;
            ManagerBase<EffectManager>.instance.PlayEffect("effect_CoinBlast", transform.position);
            PlayAnim();
        }

        void PlayAnim()
        {
            // Moves 2 units up over 1 second. With DOTween's default auto-kill, finishing the move
            // also fires onKill, which returns the object to the factory.
            transform.DOMoveY(transform.position.y + 2, 1f)
                .onKill = () => { ReleaseInFactory(); };
        }
    }
}
