/*
 * Shows a cargo sprite from the cargo atlas. The sprite is hidden on release, reactivated on enter
 * and destroyed on dispose. Init and Enter both reset its draw order.
 */
using DG.Tweening.Plugins;
using UnityEngine;

namespace HotFix_Project
{
    public class CargoController : GameStaticPlayer
    {
        public Vector2 endPos;
        public int cargoNum;

        protected override Enum_Altas enumAltas
        {
            get
            {
                return Enum_Altas.altas_cargo;
            }
        }
        protected override void Release()
        {
            this.gameObject.SetActive(false);
        }

        public override void Dispose()
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }

        protected override void Init()
        {
            gameObject.layer = 8;

            //调整货物的大小
            transform.localScale = new Vector3(0.77f, 0.77f);
            //调整排序
            GameObjectUtils.RefreshPos(transform, _spriteRenderer, endPos.y - cargoNum * 0.1f);
        }
        protected override void Enter()
        {
            this.gameObject.SetActive(true);
            //调整排序
            GameObjectUtils.RefreshPos(transform, _spriteRenderer, endPos.y - cargoNum * 0.1f);
        }
    }
}
