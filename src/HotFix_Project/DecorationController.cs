/*
 * Clickable map decoration driven by a MapClick_Config. On Enter it plays a waiting animation, and
 * after cfg.showTime it plays an effect and starts accepting clicks. Each click pays out a
 * resource, either a fixed amount or a share of total building capacity. After cfg.clickNum clicks
 * the decoration stays unclickable for cfg.intervalTime and then resets.
 */
using Spine.Unity;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 装饰
    /// </summary>
    public class DecorationController : GameStaticPlayer
    {
        public MapClick_Config cfg;
        protected override Enum_Altas enumAltas => Enum_Altas.altas_Building;
        private int clickNum;
        private bool isClick = true;
        private EffectController _effectController;
        public float alpha
        {
            // Keeps the sprite's colour channels and replaces only the transparency.
            set
            {
                _spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, value);
            }
        }
        private SkeletonAnimation skeletonAnimation;
        private Vector3 tipTarget;
        protected override void Init()
        {
            // Enter runs from Init as well as on pool reuse; with no cfg it only activates the
            // object and leaves it on this layer.
            gameObject.layer = 8;
            Enter();
        }
        protected override void Enter()
        {
            gameObject.SetActive(true);
            if(cfg == null)
            {
                return;
            }
            tipTarget = new Vector3(transform.position.x, transform.position.y + 3);
            // The first child must carry the SkeletonAnimation; it is fetched on each Enter that
            // has a cfg.
            skeletonAnimation = transform.GetChild(0).GetComponent<SkeletonAnimation>();
            clickNum = 0;
            gameObject.layer = 10;
            // Clicks stay off while animation "3" loops, until the showTime timer plays the effect
            // and switches to "1".
            isClick = false;
            skeletonAnimation.state.SetAnimation(0, "3", true);
            ManagerBase<TimerManager>.instance.AddTimer(cfg.showTime, () =>
            {
                _effectController = ManagerBase<EffectManager>.instance.PlayEffect(cfg.effectName, transform.position);
                isClick = true;
                skeletonAnimation.state.SetAnimation(0, "1", true);
            });
        }
        public void OnClick()
        {
            if (!isClick)
            {
                return;
            }
            skeletonAnimation.state.SetAnimation(0, "2", false);
            clickNum++;
            // Type 1 pays cfg.num truncated to an int. Type 2 pays total capacity times cfg.num;
            // for example, 200 × 0.5 = 100. Other types pay nothing but still count toward the
            // limit.
            if (cfg.type == 1)
            {
                ManagerBase<PropManager>.instance.Add(cfg.money, (int)cfg.num);
                ManagerBase<UIManager>.instance.Show3DTip(string.Format("+{0}", (int)cfg.num), tipTarget);
            }
            else if (cfg.type == 2)
            {
                float amount = ManagerBase<StrongholdManager>.instance.GetAllBuildingCapacity() * cfg.num;
                ManagerBase<PropManager>.instance.Add(cfg.money, (int)amount);
                ManagerBase<UIManager>.instance.Show3DTip(string.Format("+{0}", (int)amount), tipTarget);
            }

            // At the limit, clicks stop and the effect hides. The timer later restores both,
            // clears the count and loops "1" again.
            if (clickNum >= cfg.clickNum)
            {
                isClick = false;
                if (_effectController != null)
                {
                    _effectController.gameObject.SetActive(false);
                }
                ManagerBase<TimerManager>.instance.AddTimer(cfg.intervalTime, () =>
                {
                    isClick = true;
                    clickNum = 0;
                    if (_effectController != null)
                    {
                        _effectController.gameObject.SetActive(true);
                    }
                    skeletonAnimation.state.SetAnimation(0, "1", true);
                });
            }
        }
        protected override void Release()
        {
            gameObject.SetActive(false);
        }
        public override void Dispose()
        {
            UnityEngine.Object.Destroy(gameObject);//回收的时候，如果不删除物体就避免一次性读了大量图集
        }
    }
}
