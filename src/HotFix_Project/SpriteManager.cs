/*
 * Caches loaded sprites, keyed first by atlas bundle path and then by sprite name. dict_sprite is
 * public and is filled outside this class. Each lookup turns an atlas name into a lowercase path,
 * so "altas_Common" becomes "assets/hotupdateresources/altas/altas_common.ab". SceneLoadManager
 * empties the cache through ClearAllSprites before each async scene load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 已经加载过的图片的管理
    /// </summary>
    public class SpriteManager : ManagerBase<SpriteManager>
    {
        /// <summary>
        /// key:图集名字
        /// value:一个图集已经加载的图片 key:图片名字 value:具体图片
        /// </summary>
        public Dictionary<string, Dictionary<string, Sprite>> dict_sprite;
        public override void Init()
        {
            base.Init();
            dict_sprite = new Dictionary<string, Dictionary<string, Sprite>>();
        }
        /// <summary>
        /// 将预制体上的的图片替换为我们需要的
        /// </summary>
        public void SetImgSprite(Image img, string altasName, string spriteName)
        {
            altasName = ("assets/hotupdateresources/altas/" + altasName + ".ab").ToLower();
            if (!dict_sprite.ContainsKey(altasName))
            {
                Debug.LogError("图集还没有加载:" + altasName + "图片名:" + spriteName);
                return;
            }

            // A sprite name missing from a loaded atlas makes the dictionary indexer throw
            // KeyNotFoundException, which is not caught here.
            img.overrideSprite = dict_sprite[altasName][spriteName];
        }

        /// <summary>
        /// 将预制体上的的图片替换为我们需要的
        /// </summary>
        public void SetSpriteRenderer(SpriteRenderer img, string altasName, string spriteName)
        {
            // The catch turns a missing sprite name or a null renderer into a log line instead of
            // an exception.
            try
            {
                string altasPath = ("assets/hotupdateresources/altas/" + altasName + ".ab").ToLower();
                if (!dict_sprite.ContainsKey(altasPath))
                {
                    Debug.LogError("图集还没有加载:" + altasPath + "图片名:" + spriteName);
                    return;
                }

                img.sprite = dict_sprite[altasPath][spriteName];
                // Sizes the renderer to the sprite's bounds, which are in world units.
                img.size = dict_sprite[altasPath][spriteName].bounds.size;
            }
            catch (System.Exception)
            {
                altasName = ("assets/hotupdateresources/altas/" + altasName + ".ab").ToLower();
                Debug.Log(string.Format("图片缺失:{0}:{1}", altasName, spriteName));
            }
        }

        public Dictionary<string, Sprite> GetSprites(string altas)
        {
            altas = ("assets/hotupdateresources/altas/" + altas + ".ab").ToLower();
            if (!dict_sprite.ContainsKey(altas))
            {
                // Returns null when the atlas is not loaded, so callers must check for null.
                return null;
            }

            return dict_sprite[altas];
        }

        public void ClearAllSprites()
        {
            dict_sprite.Clear();
        }
    }
}
