/*
 * Loads a circular sprite-mask prefab (MainMask for type 1, EnemyMask otherwise), places it at pos
 * and grows it with a two-second scale tween. Calls that arrive before the asset has loaded are
 * queued on DownLoadDoneAction and run once, right after DownLoadDone has set up the object. The
 * radius used for hit tests and overlap checks is the sprite width times the last requested scale,
 * so Expand must run before isClick or ShowEnemyMask give a useful answer. For type 1 the second
 * child starts hidden, and ShowEnemyMask reveals it when this mask and another circle overlap.
 */
using DG.Tweening;
using ILRuntime.Runtime.Enviorment;
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class MapMask : GameDynamicPlayer
    {
        /// <summary>
        /// World position the mask is placed at on load; isClick measures distance from this stored
        /// value, not from the transform.
        /// </summary>
        public Vector2 pos;
        SpriteMask mask;
        /// <summary>
        /// Left at its default, which equals Color.clear, the child sprite keeps its own color.
        /// </summary>
        public Color color;
        int _order;
        /// <summary>
        /// Target scale of the last Expand call, stored at once rather than tweened, so GetMaskR
        /// reports the final radius while the tween is still running; zero until Expand runs.
        /// </summary>
        float scale;
        public int type;
        public bool isDownLoadDone = false;
        /// <summary>
        /// Work queued before the download finishes; invoked once and then set to null.
        /// </summary>
        public Action DownLoadDoneAction;
        protected override void Release()
        {
            GameObject.Destroy(gameObject);
        }

        public override void Dispose()
        {
            GameObject.Destroy(gameObject);
        }
        /// <summary>
        /// Always stores the value so DownLoadDone can apply it later; it only reaches the
        /// SpriteMask once that exists.
        /// </summary>
        public int order
        {
            set
            {
                this._order = value;
                if (mask != null)
                {
                    mask.frontSortingOrder = value;
                }
            }
        }
        Material _material;
        protected override void Init()
        {
            if (type==1)
            {
                ManagerBase<DownLoadManager>.instance.AddDown("MainMask", Enum_abType.Map, DownLoadDone);
            }
            else
            {
                ManagerBase<DownLoadManager>.instance.AddDown("EnemyMask", Enum_abType.Map, DownLoadDone);
            }
        }
        void DownLoadDone(object[] objs)
        {
            GameObject go = objs[0] as GameObject;
            gameObject = GameObjectUtils.Instantiate(go);
            transform = gameObject.transform;
            transform.position = pos;
            // Starts at zero scale so the mask is invisible until Expand tweens it open.
            transform.localScale = Vector3.zero;
            mask = gameObject.GetComponent<SpriteMask>();
            if (type==1)
            {
                // Only type 1 masks receive the stored order on load; other types keep the prefab
                // order until the order setter runs again.
                mask.frontSortingOrder = _order;
            }
            if (color!=Color.clear)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = color;
            }
            // Set before the queued actions run, so any Expand or ShowEnemyMask issued from inside
            // them takes the immediate path.
            this.isDownLoadDone = true;
            if (DownLoadDoneAction != null)
            {
                DownLoadDoneAction.Invoke();
                DownLoadDoneAction = null;
            }
            if (type == 1)
            {
                if(transform.childCount > 1)
                {
                    Transform child = transform.GetChild(1);
                    if(child!=null)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
            
        }
        protected override void Enter()
        {
        }

        protected override void EnterFrame()
        {
        }
        public void Expand(float scale, TweenCallback callback = null)
        {
            if (this.isDownLoadDone)
            {
                this.scale = scale;
                if (callback != null)
                    transform.DOScale(scale, 2f).onComplete = callback;
                else
                    transform.DOScale(scale, 2f);
            }
            else
            {
                // Same work as the branch above, deferred until the prefab is ready.
                DownLoadDoneAction += () =>
                {
                    this.scale = scale;
                    if (callback != null)
                        transform.DOScale(scale, 2f).onComplete = callback;
                    else
                        transform.DOScale(scale, 2f);
                };
            }
        }
        public bool isClick(Vector2 pos)
        {
            float maskR = GetMaskR();
            float dis = Vector2.Distance(this.pos, pos);
            if (dis <= maskR)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public float GetMaskR()
        {
            // Half the sprite's world width times the stored scale; width 2 and scale 3 give
            // radius 3. Needs the download to have finished, because mask is only assigned in
            // DownLoadDone.
            return (mask.sprite.bounds.size.x * scale) / 2;
        }
        public void ShowEnemyMask(float mapMaskR, Vector3 mapMaskPos)
        {
            if (this.isDownLoadDone)
            {
                order = 3;
                float maskR = GetMaskR();
                float dis = Vector3.Distance(transform.position, mapMaskPos);
                // The circles overlap when the radii sum reaches the centre distance: radii 2 and
                // 3 at distance 4.5 give 5 >= 4.5, so the hidden child is shown.
                if (maskR + mapMaskR >= dis)
                {
                    Transform child = transform.GetChild(1);
                    if (child != null)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                DownLoadDoneAction += () =>
                {
                    order = 3;
                    float maskR = GetMaskR();
                    float dis = Vector3.Distance(transform.position, mapMaskPos);
                    if (maskR + mapMaskR >= dis)
                    {
                        Transform child = transform.GetChild(1);
                        if (child != null)
                        {
                            child.gameObject.SetActive(true);
                        }
                    }
                    
                };
            }
            
        }
    }
}
