/*
 * Holds the loaded textures by short name (DownLoadManager fills dict_texture) and makes sprites
 * from them for sprite renderers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 已经加载过的单张图片的管理
    /// </summary>
    public class TextureManager : ManagerBase<TextureManager>
    {
        /// <summary>
        /// key:图片名字 value:图片
        /// </summary>
        public Dictionary<string, Texture> dict_texture;

        public override void Init()
        {
            base.Init();
            dict_texture = new Dictionary<string, Texture>();
        }

        /// <summary>
        /// A sprite over the whole texture, pivoted at its centre.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            if (!dict_texture.ContainsKey(name))
            {
                Debug.LogError("图片还没有加载:" + name);
                return null;
            }
            Texture2D texture = dict_texture[name] as Texture2D;
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
