/*
 * Places a particle effect at pos whenever it is initialised or re-entered, hides it on release
 * and destroys it on dispose. isEffectStop reports whether its particle system has finished
 * playing.
 */
using DG.Tweening;
using ILRuntimeDemo.Hotfix;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class EffectController : SceneObjectController
    {
        private ParticleSystem _particleSystem;
        public Vector2 pos;
        protected override Enum_abType enumAbType
        {
            get
            {
                return Enum_abType.Effect;
            }
        }

        protected override void Init()
        {
            transform.position = pos;
            _particleSystem = gameObject.GetComponent<ParticleSystem>();
        }
        /// <summary>
        /// Returns false when the object has no ParticleSystem, so a caller waiting for a stop
        /// never sees one.
        /// </summary>
        public bool isEffectStop()
        {
            if (_particleSystem == null)
                return false;
            return _particleSystem.isStopped;
        }

        protected override void Enter()
        {
            gameObject.SetActive(true);
            transform.position = pos;           
        }

        protected override void Release()
        {
            gameObject.SetActive(false);
        }

        public override void Dispose()
        {
            GameObject.Destroy(gameObject);
        }
    }
}
