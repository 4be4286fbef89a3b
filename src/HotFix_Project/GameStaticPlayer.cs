/*
 * Base for non-moving scene objects, built either as a sprite from an atlas or from a downloaded
 * Spine prefab. Each Create overload builds the object on first use and calls Init. On later calls
 * it reuses the existing object, swaps its sprite and transform and calls Enter. CreateSpine
 * stores pose and name for DownDone, which builds the object when the download returns.
 */
using ILRuntimeDemo.Hotfix.Factory;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 游戏静态对象父类
    /// </summary>
    public abstract class GameStaticPlayer : EntityObject, IGamePlayer
    {
        protected SpriteRenderer _spriteRenderer;
        private Vector2 pos;
        private Quaternion rot;
        private string goName;

        #region 

        protected abstract void Init();

        protected abstract void Enter();

        /// <summary>
        /// Atlas the sprites are taken from; the base getter returns the enum's default value, so
        /// subclasses using the sprite overloads override it.
        /// </summary>
        protected virtual Enum_Altas enumAltas { get; }

        #endregion

        #region

        public GameObject gameObject { get; set; }
        public Transform transform { get; set; }

        #endregion

        #region

        public void Create(string res, Vector2 pos)
        {
            if (gameObject != null)
            {
                // Reuse keeps the same renderer and only changes its sprite, position and name;
                // RefreshPos sets the depth of the new position again.
                ManagerBase<SpriteManager>.instance.SetSpriteRenderer(_spriteRenderer, enumAltas.ToString(), res);
                this.transform.position = pos;
                GameObjectUtils.RefreshPos(transform, _spriteRenderer);
                this.transform.name = res;
                Enter();
                return;
            }

            _spriteRenderer = GameObjectUtils.CreateSprite(res, pos, res, enumAltas);
            gameObject = _spriteRenderer.gameObject;
            transform = _spriteRenderer.transform;
            GameObjectUtils.RefreshPos(transform, _spriteRenderer);
            Init();
        }

        public void Create(string res, Vector2 pos, Quaternion rot)
        {
            if (gameObject != null)
            {
                ManagerBase<SpriteManager>.instance.SetSpriteRenderer(_spriteRenderer, enumAltas.ToString(), res);
                this.transform.position = pos;
                GameObjectUtils.RefreshPos(transform, _spriteRenderer);
                this.transform.rotation = rot;
                this.transform.name = res;
                Enter();
                return;
            }

            _spriteRenderer = GameObjectUtils.CreateSprite(res, pos, res, enumAltas);
            gameObject = _spriteRenderer.gameObject;
            transform = _spriteRenderer.transform;
            GameObjectUtils.RefreshPos(transform, _spriteRenderer);
            transform.rotation = rot;
            Init();
        }

        public void Create()
        {
            if (gameObject != null)
            {
                Enter();
                return;
            }

            Init();
        }

        public void CreateSpine(string res, Vector2 pos, Quaternion rot, string goName)
        {
            this.pos = pos;
            this.rot = rot;
            this.goName = goName;
            ManagerBase<DownLoadManager>.instance.AddDown(res, Enum_abType.Spine, DownDone);
        }

        private void DownDone(object[] obj)
        {
            // A null or empty result leaves gameObject unset, so Init does not run.
            if (obj == null || obj.Length < 1) return;
            var go = obj[0] as GameObject;
            gameObject = GameObjectUtils.Instantiate(go);
            if (gameObject == null) return;
            transform = gameObject.transform;
            transform.position = pos;
            transform.rotation = rot;
            gameObject.name = goName;
            // The Spine mesh sits on the first child; its bounds drive both RefreshPos and a
            // BoxCollider with the mesh's width and height and a depth of 1.
            var mesh = transform.GetChild(0).GetComponent<MeshFilter>();
            GameObjectUtils.RefreshPos(transform, mesh);
            gameObject.AddComponent<BoxCollider>().size = new Vector3(mesh.mesh.bounds.size.x, mesh.mesh.bounds.size.y, 1);
            Init();
        }

        #endregion
    }
}
