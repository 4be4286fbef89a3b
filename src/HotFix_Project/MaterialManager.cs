/*
 * Caches materials by name. Init asks the download manager for a fixed list of material bundles,
 * and DownloadDone stores each result under its name. GetMaterial reads from that cache, but loads
 * the grey material from Resources instead.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

namespace HotFix_Project
{
    public class MaterialManager : ManagerBase<MaterialManager>
    {
        private List<string> loader;
        private Dictionary<string, Material> materialsDic;
        public override void Init()
        {
            base.Init();
            loader = new List<string>();
            materialsDic = new Dictionary<string, Material>();
            LoadMaterial();
        }
        private void LoadMaterial()
        {
            loader.Add("material_sprite_1");
            for (int i = 0; i < loader.Count; i++)
            {
                string matName= loader[i];
                // Downloads complete asynchronously, and each result arrives in obj[0] of
                // DownloadDone.
                DownLoadManager.instance.AddDown(matName, Enum_abType.Material, DownloadDone);

            }
        }
        private void DownloadDone(object[] obj)
        {
            Material mat = obj[0] as Material;
            Debuger.Log(this, Color.red, "加载材质:{0}", mat);
            // A null or non-material result is logged and skipped. Add throws if two materials
            // share a name.
            if (mat != null)
                materialsDic.Add(mat.name, mat);
        }

        public Material GetMaterial(string name)
        {
            if(name =="material_grey")
            {
                // Bypasses the cache and loads from Resources on every call.
                return Resources.Load<Material>("Mat/material_grey");
            }
            // Returns null until the matching download has finished.
            if (materialsDic.ContainsKey(name))
                return materialsDic[name];
            Debuger.Log(this, Color.yellow, "找不到当前Mat文件:{0}", name);
            return null;
        }

    }
}
