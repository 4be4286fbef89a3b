/*
 * Loads asset bundles from GameData.ABPath, always loading each bundle's dependencies first; those
 * dependencies come from the manifest read in Init. AddDown turns a resource type plus a name into
 * a lower-case bundle path and passes it to AddDownFull. AddDownFull then does one of three
 * things: it answers from saveList, it appends the callback to an entry already queued or loading,
 * or it queues the bundle and starts a Download coroutine when no dependency is pending and fewer
 * than DOWNCOUNT_MAX loads are running. A finished Download stores the bundle, registers its atlas
 * sprites and textures, runs its callbacks, and then either hands its slot to the next queued
 * bundle whose dependencies are done or, when the queue and in-flight list are both empty, fires
 * EVENT_DOWNLOAD_COMPLETE.
 * Clear unloads everything except the bundles UIManager asks to keep, plus their dependencies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Linq;

namespace HotFix_Project {
    public class DownLoadManager:ManagerBase<DownLoadManager> {
        /// <summary>
        /// The manifest bundle and its manifest are loaded only when useAssetBundle is on. In the
        /// other mode they stay null, and AddDown and Clear return before they would read them.
        /// </summary>
        private AssetBundle manAB;
        private AssetBundleManifest manifest;

        /// <summary>
        /// Bundles waiting for a free slot, keyed by full lower-case path. The value is the
        /// combined callback to run once the bundle is loaded. These fields are static, so every
        /// instance shares them, and Init replaces them.
        /// </summary>
        private static Dictionary<string,Action<object[]>> downloadList;
        /// <summary>
        /// Bundles whose Download coroutine is running. Download moves an entry here from
        /// downloadList when it starts and removes it after the callbacks have run.
        /// </summary>
        private static Dictionary<string,Action<object[]>> downloadingList;
        /// <summary>
        /// Loaded bundles by full path. AddDownFull treats the presence of a key as "already
        /// loaded" and returns true.
        /// </summary>
        public static Dictionary<string,AssetBundle> saveList;

        /// <summary>
        /// 存储下载错误的列表
        /// </summary>
        public List<string> errorList;

        /// <summary>
        /// Slots in use. A slot is released only when a Download ends with no queued bundle ready
        /// to start; otherwise the slot passes straight to that bundle and the count stays the
        /// same.
        /// </summary>
        private int _nowDownCount;
        /// <summary>
        /// Counts the bundles whose load has finished.
        /// </summary>
        public int NowDown=0;

        public int nowDownCount {
            get { return _nowDownCount; }
            set { this._nowDownCount=value; }
        }

        /// <summary>
        /// Counts the AddDown calls that get past the Spine case, including calls answered from
        /// saveList.
        /// </summary>
        private int _downCount=0;

        public int DownCount {
            get { return _downCount; }
            set { this._downCount=value; }
        }


        public int DOWNCOUNT_MAX;//最多同时下载次数

        public override void Init() {
            base.Init();

            if(GameRoot.uiroot.useAssetBundle) {
                Debug.Log(11111);
                // The manifest bundle is named after the platform and sits directly under ABPath.
                // It is loaded before the lists are set up, so that dependency lookups work as
                // soon as AddDown is called.
                manAB=AssetBundle.LoadFromFile(GameData.ABPath+GameRoot.uiroot.platForm);
                manifest=manAB.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            }

            downloadList=new Dictionary<string,Action<object[]>>();
            downloadingList=new Dictionary<string,Action<object[]>>();
            saveList=new Dictionary<string,AssetBundle>();
            errorList=new List<string>();
            nowDownCount=0;
            // With 10 slots, an eleventh new bundle whose dependencies are all loaded waits in
            // downloadList until a running Download finishes.
            DOWNCOUNT_MAX=10;
        }



        /// <summary>
        /// 查看之前的下载资源是否需要卸载销毁
        /// </summary>
        /// <param name="dn"></param>
        public void Clear(string dn = null,bool deep = true) {
            //指定的Ab包进行卸载
            if(dn != null) {
                // With a name given, only that one bundle is unloaded and dropped. Queues,
                // coroutines and the slot counter are left untouched. With deep set to true,
                // Unload also destroys objects already loaded from the bundle.
                if(saveList.ContainsKey(dn)) {
                    saveList[dn].Unload(deep);
                    saveList.Remove(dn);
                }

                return;
            }

            //抛下所有Ab包
            StopAllCoroutines();
            // StopAllCoroutines ends every Download without letting any of them decrement, so the
            // counter is reset by hand.
            nowDownCount=0;
            // Without asset bundles there is no manifest. The method returns here, and saveList
            // and both queues keep their entries.
            if(!GameRoot.uiroot.useAssetBundle) return;


            //获得从面板管理器传来需要特殊处理的AB包
            List<string> exceptList = new List<string>();
            //获得依赖项
            for(int i = 0;i < UIManager.instance.exceptList.Count;i++) {
                // A bundle UIManager keeps is kept together with all of its dependencies. For
                // example, keeping a panel bundle that depends on an atlas bundle keeps both.
                string keptName = UIManager.instance.exceptList[i];
                exceptList.Add(keptName);
                string[] deps = manifest.GetAllDependencies(keptName);
                for(int k = 0;k < deps.Length;k++) {
                    if(!exceptList.Contains(deps[k])) exceptList.Add(deps[k]);
                }
            }


            // Names are gathered first and removed in a second loop, because removing from
            // saveList while enumerating its Keys throws InvalidOperationException.
            List<string> cache = new List<string>();
            //需要提前释放掉无用Ab包
            string log = "卸载AB:";
            foreach(var item in saveList.Keys) {
                if(!exceptList.Contains(item)) {
                    if(saveList[item]!=null) saveList[item].Unload(deep);
                    cache.Add(item);
                    log+=item+"\r\n           ";
                }
            }
            Debug.Log(log);


            for(int i = 0;i < cache.Count;i++) {
                if(saveList.ContainsKey(cache[i])) {
                    saveList.Remove(cache[i]);
                }
            }

            // Queued and in-flight entries are dropped along with their callbacks, because their
            // coroutines were stopped above. Completion listeners are removed too, so finish
            // callbacks registered earlier through AddFinishEvent will not run.
            downloadList.Clear();
            downloadingList.Clear();
            EventManager.instance.RemoveEvent(Enum_eventID.EVENT_DOWNLOAD_COMPLETE);
        }

        /// <summary>
        /// 添加下载，在到达下载数量上限时，自动加入等待队列
        /// </summary>
        /// <param name="dn">资源相对路径 assets\...</param>
        /// <param name="dh">完成回调，返回资源加载</param>
        public void AddDown(string dn,Enum_abType _type,Action<object[]> dh = null) {
            // For a null or empty name the method returns without ever calling dh.
            if(dn==null||dn=="") {
                return;
            }
            string abPath="";

            switch(_type) {
                case Enum_abType.audio:
                    abPath= "assets/hotupdateresources/audio/";
                break;
                case Enum_abType.Config:
                    abPath="assets/hotupdateresources/config/";
                break;
                case Enum_abType.Effect:
                    abPath="assets/hotupdateresources/prefab/effect/"+dn+"/";
                break;
                case Enum_abType.UIPanel:
                    abPath="assets/hotupdateresources/prefab/uipanel/";
                break;
                case Enum_abType.Texture:
                    abPath="assets/hotupdateresources/texture/";
                break;
                case Enum_abType.Altas:
                    abPath="assets/hotupdateresources/Altas/";
                break;
                case Enum_abType.Model:
                    abPath="assets/hotupdateresources/model/"+dn+"/";
                break;
                case Enum_abType.Video:
                    abPath="assets/hotupdateresources/Video/";
                break;
                case Enum_abType.Spine:
                    // Spine resources never use bundles. They are loaded synchronously from
                    // Resources at Spine/dn/dn and handed to dh at once. This case neither counts
                    // toward DownCount nor touches the queues.
                    if(dh != null) {
                        GameObject go = Resources.Load<GameObject>(Path.Combine("Spine",dn,dn));
                        dh(new object[]{ go });
                    }
                return;
                case Enum_abType.Item:
                    abPath="assets/hotupdateresources/prefab/item/";
                break;
                case Enum_abType.Map:
                    abPath="assets/hotupdateresources/prefab/Map/";
                break;
                case Enum_abType.Material:
                    abPath="assets/hotupdateresources/Materials/";
                break;
            }
            DownCount++;
            // With asset bundles off, nothing is loaded here and dh is never called.
            if(GameRoot.uiroot.useAssetBundle) {
                AddDownFull((abPath+dn+".ab").ToLower(),dh);
            }

        }
        /// <summary>
        /// Returns true only when the bundle is already in saveList. The dependency loop below
        /// relies on this: false means the dependency is still queued or loading.
        /// </summary>
        private bool AddDownFull(string dn,Action<object[]> dh) {
            
            //之前下载过
            if(saveList.ContainsKey(dn)) {
                if(dh != null) {
                    dh(new object[] { GetDownloaded(dn) });
                }
                return true;
            }

            //正在队列等待下载，增加完成回调
            if(downloadList.ContainsKey(dn)) {
                if(dh != null) {
                    // Delegates combine with +=, so every caller that asks for the same bundle
                    // before it loads is called once it finishes.
                    downloadList[dn]+=dh;
                }
                return false;
            }
            //正在下载：增加完成回调
            if(downloadingList.ContainsKey(dn)) {
                if(dh != null) {
                    downloadingList[dn]+=dh;
                }
                return false;
            }

            //准备下载一个尚未下载的新资源

            //下载当前资源时要先确保依赖资源的下载
            bool dependencyPending = false;
            // Dependencies are requested recursively with no callback of their own. Each of them
            // is loaded, or queued, before this bundle is queued.
            string[] dependencies=manifest.GetAllDependencies(dn);
            for(int i = 0;i < dependencies.Length;i++) {
                if(!AddDownFull(dependencies[i],null)) {
                    // A dependency that is not yet loaded keeps this bundle from starting here. It
                    // then waits in downloadList until a finishing Download picks it up.
                    dependencyPending=true;
                }
            }
            //进入下载队列
            downloadList.Add(dn,dh);

            // The bundle starts right away only when every dependency is already in saveList and a
            // slot is free. Otherwise it stays queued.
            if(!dependencyPending&&nowDownCount<DOWNCOUNT_MAX) {
                nowDownCount++;
                StartCoroutine(Download(dn,dh));
            }

            return false;
        }
        /// <summary>
        /// 按下载等待队列顺序进行下载，
        /// </summary>
        /// <returns>The download.</returns>
        public int IEnumeratorCount;
        IEnumerator Download(string dn,Action<object[]> dh) {
            IEnumeratorCount++;
            Debuger.Log(this,Color.green,"携程开启次数:{0}",IEnumeratorCount);
            // Moves the entry from the waiting queue to the in-flight list. Callbacks added later
            // through AddDownFull are appended to the in-flight entry, but they do not change the
            // dh parameter.
            downloadList.Remove(dn);
            downloadingList.Add(dn,dh);         

            // Waits for Unity's Caching system to report ready before reading from disk.
            while(!Caching.ready) {
                yield return null;
            }
            Debug.Log("加载的完全路径:"+dn);
            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(GameData.ABPath+dn);
            yield return request;

            if(request.assetBundle != null) {
                NowDown++;
                AssetBundle assetBundle = request.assetBundle;
                // Sprites and textures are registered before the bundle is saved and before any
                // callback runs, so callbacks can already find them in the sprite and texture
                // managers.
                Add2SpritesManager(dn,assetBundle);
                AddTextureManager(dn,assetBundle);
                saveList.Add(dn,assetBundle);
            } else {
                Debug.LogError("没有加进去");
            }
            

            // Callbacks receive the bundle's main asset, meaning the asset named after the bundle
            // file, as found by GetDownloaded.
            if(downloadingList[dn] != null) {
                downloadingList[dn](new object[] { GetDownloaded(dn) });//载入一个完成回调
            }
            downloadingList.Remove(dn);//结束下载


            // Starts only the first queued bundle, in dictionary enumeration order, that has no
            // dependency still queued or loading, and gives it this coroutine's slot.
            string next = downloadList.Keys.FirstOrDefault(item => !manifest.GetAllDependencies(item).Any(d => downloadList.ContainsKey(d) || downloadingList.ContainsKey(d)));
            if(next != null) {
                StartCoroutine(Download(next,downloadList[next]));//开启下一个下载
            } else {
                nowDownCount--;//队列下载数减少
                // The event fires only when no other load is still in flight. It then logs the
                // time elapsed since the "gamestart" timestamp stored in PlayerPrefs.
                if(downloadingList.Count == 0) {
                    EventManager.instance.DoEvent(Enum_eventID.EVENT_DOWNLOAD_COMPLETE);
                    long starttime = long.Parse(PlayerPrefs.GetString("gamestart"));
                    long spendtime = TimeUtils.CurrentTimeStamp(false)-starttime;
                    Debuger.Log(this,Color.green,"游戏初始资源加载后时间:{0}",spendtime);

                }
            }
        }

        /// <summary>
        /// Acts only on paths containing "altas/altas_"; AddDown lower-cases "Altas/", so those
        /// paths match. For example, ".../altas/altas_main.ab" loads the sub-asset sprites of
        /// "altas_main" and stores them by sprite name under the full bundle path. Download never
        /// passes objs, so only the bundle branch runs from there.
        /// </summary>
        void Add2SpritesManager(string fullABName,UnityEngine.Object obj,UnityEngine.Object[] objs = null) {


            if(fullABName.Contains("altas/altas_")) {
                if(!ManagerBase<SpriteManager>.instance.dict_sprite.ContainsKey(fullABName)) {
                    if(GameRoot.uiroot.useAssetBundle) {
                        string[] strs = fullABName.Split('/');
                        string assetName = strs[strs.Length-1].Split('.')[0];
                        Sprite[] sprites = (obj as AssetBundle).LoadAssetWithSubAssets<Sprite>(assetName);
                        Dictionary<string,Sprite> dict = new Dictionary<string,Sprite>();
                        for(int i = 0;i < sprites.Length;i++) {
                            Sprite sprite = sprites[i];
                            // Dictionary.Add throws if two sprites in one atlas share a name.
                            dict.Add(sprite.name,sprite);
                        }
                        ManagerBase<SpriteManager>.instance.dict_sprite.Add(fullABName,dict);
                    } else {
                        Dictionary<string,Sprite> dict = new Dictionary<string,Sprite>();
                        for(int i = 0;i < objs.Length;i++) {
                            if(objs[i] as Sprite) {
                                Sprite sprite = objs[i] as Sprite;
                                dict.Add(sprite.name,sprite);
                            }
                        }
                        ManagerBase<SpriteManager>.instance.dict_sprite.Add(fullABName,dict);
                    }
                }
            }


        }
        /// <summary>
        /// Acts on paths containing "texture/" and stores the texture under the file name without
        /// its extension. For example, ".../texture/bg.ab" is stored as "bg". Because entries use
        /// that short name, the inner check on it is what refuses a second load: it logs an
        /// exception and keeps the first texture.
        /// </summary>
        void AddTextureManager(string fullABName,UnityEngine.Object obj,UnityEngine.Object[] objs = null) {
            if(fullABName.Contains("texture/")) {
                if(!ManagerBase<TextureManager>.instance.dict_texture.ContainsKey(fullABName)) {
                    if(GameRoot.uiroot.useAssetBundle) {
                        string[] strs = fullABName.Split('/');
                        string assetName = strs[strs.Length-1].Split('.')[0];
                        Texture texture = (obj as AssetBundle).LoadAsset<Texture>(assetName);
                        if(ManagerBase<TextureManager>.instance.dict_texture.ContainsKey(assetName)) {
                            Debug.LogException(new Exception(string.Format("{0}多次加载",assetName)));
                            return;
                        }
                        ManagerBase<TextureManager>.instance.dict_texture.Add(assetName,texture);
                    } else {
                        string[] strs = fullABName.Split('/');
                        string assetName = strs[strs.Length-1].Split('.')[0];
                        if(ManagerBase<TextureManager>.instance.dict_texture.ContainsKey(assetName)) {
                            Debug.LogException(new Exception(string.Format("{0}多次加载",assetName)));
                            return;
                        }
                        ManagerBase<TextureManager>.instance.dict_texture.Add(assetName,obj as Texture);
                    }
                }
            }
        }
        /// <summary>
        /// Loads the asset named after the bundle file. For example, ".../uipanel/uimainpanel.ab"
        /// loads "uimainpanel". It returns null when the bundle is not in saveList.
        /// </summary>
        public static UnityEngine.Object GetDownloaded(string dn) {
            if(saveList.ContainsKey(dn)) {
                var assetName = dn.Split('/').Last().Split('.')[0];
                return saveList[dn].LoadAsset(assetName);
            } else {
                return null;
            }
        }

        /// <summary>
        /// 是否正在下载中
        /// </summary>
        /// <returns></returns>
        public bool isDownloading() {
            // True while any load slot is held. Bundles that are only queued do not count on their
            // own.
            return (nowDownCount!=0)?true:false;
        }


        /// <summary>
        /// 在所有资源全部下载完成之后执行
        /// </summary>
        /// <param name="eh"></param>
        public void AddFinishEvent(Action<object[]> eh) {
            // When nothing is loading, eh runs at once with an empty array. Otherwise it waits for
            // EVENT_DOWNLOAD_COMPLETE and stays registered there, so later completions call it
            // again until Clear or RemoveEvent drops it. EventManager also replays the arguments
            // of an event that fired while nobody was listening, so a completion that fired
            // earlier with no listener makes eh run at once.
            if(isDownloading()) {
                EventManager.instance.AddEvent(Enum_eventID.EVENT_DOWNLOAD_COMPLETE,eh);
            } else {
                eh(new object[] { });
            }
        }
    }
}
