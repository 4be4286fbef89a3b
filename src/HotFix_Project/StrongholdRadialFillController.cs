/*
 * Shows a radial progress ring two units above pos, driven through the integer _Arc1 property of
 * the loaded sprite's material.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class StrongholdRadialFillController: GameStaticPlayer
    {
        Material _material;
        public Vector2 pos;
        protected override void Release()
        {
            
        }

        public override void Dispose()
        {
            
        }

        protected override void Init()
        {
            // Until this download completes _material is null, so SetValue and the timed fill
            // change nothing visible.
            ManagerBase<DownLoadManager>.instance.AddDown("ProgressBar", Enum_abType.Map,(obj) => {
                GameObject go = obj[0] as GameObject;
                gameObject = GameObjectUtils.Instantiate(go);
                transform = gameObject.transform;
                transform.position =new Vector3(pos.x, pos.y + 2f);
                _material = gameObject.GetComponent<SpriteRenderer>().material;
            });
        }

        protected override void Enter()
        {
        }

        public void SetValue(int value)
        {
            if (_material != null)
            {
                _material.SetInt("_Arc1", value);
            }
        }
        public void SetValueWithTime(float timer, Action callback)
        {
            // The timer reports progress f from 0 to 1, mapped to an arc shrinking from 360 to 0:
            // f = 0.25 gives 270. The callback runs when the timer ends.
            ManagerBase<TimerManager>.instance.AddTimer(timer, callback).OnProgress = (f) => {
                if (_material != null)
                {
                    int x = (int)(f * 360);
                    _material.SetInt("_Arc1", 360-x);
                }
            };
        }
    }
}
