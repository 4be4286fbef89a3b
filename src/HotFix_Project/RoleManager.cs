/*
 * Keeps the player's local save data (a LocalData object) in a JSON text file and loads it when
 * the manager starts. Init picks the file path, then Read either deserializes the file or creates
 * a fresh LocalData and writes it out through Save. Read pulls each role's enemy-mask table out of
 * the JSON, deserializes the rest, and then copies the table back into the object. Two helpers
 * apply a repeating-key XOR to a string.
 */
using LitJson;
using System.Collections;
using System.IO;
using UnityEngine;
namespace HotFix_Project
{
    public class RoleManager : ManagerBase<RoleManager>
    {
        public LocalData localData;
        public Role role;
        private string filePath;

        public override void Init()
        {
            base.Init();
            // With asset bundles the file goes under the writable persistent data folder;
            // otherwise it sits under the project's StreamingFile folder.
            if (GameRoot.uiroot.useAssetBundle)
            {
                filePath = Application.persistentDataPath + "/LocalData.txt";
            }
            else
            {
                filePath = Application.dataPath + "/StreamingFile/LocalData.txt";
            }
            Read();
        }

        public void Save()
        {
            if (!File.Exists(filePath))
            {
                // File.Create returns an open stream, and closing it lets WriteAllText open the
                // same file.
                File.Create(filePath).Close();
            }
            string str = JsonMapper.ToJson(localData);
            File.WriteAllText(filePath, str);
        }

        public void Read()
        {
            if (File.Exists(filePath))
            {
                string str = File.ReadAllText(filePath);
                Debug.Log("--- 本地存档数据已读取");
                // LitJson reads no dictionary with int keys: the enemy-mask scales are taken out and put back by hand
                JsonData json = JsonMapper.ToObject(str), masks = new JsonData();
                // Read expects a "dictRole" object whose entries each contain "roleOperateData".
                foreach (string name in json["dictRole"].Keys)
                    if (((IDictionary)json["dictRole"][name]["roleOperateData"]).Contains("expansionEnemyMaskDictionary"))
                    {
                        masks[name] = json["dictRole"][name]["roleOperateData"]["expansionEnemyMaskDictionary"];
                        ((IDictionary)json["dictRole"][name]["roleOperateData"]).Remove("expansionEnemyMaskDictionary");
                    }
                localData = JsonMapper.ToObject<LocalData>(json.ToJson());
                foreach (string name in masks.Keys)
                    foreach (string id in masks[name].Keys)
                        localData.dictRole[name].roleOperateData.expansionEnemyMaskDictionary[int.Parse(id)] = double.Parse(masks[name][id].ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                Debug.Log("没有文件");
                // With no file, an empty save with blank login fields is written at once, so the
                // next Read finds a file.
                localData = new LocalData();
                localData.lastUserName = "";
                localData.lastPassWord = "";
                Save();
            }
        }

        /// <summary>
        /// Each char is XORed with the key char at i % key length, so with a 3-char key the char at
        /// index 4 uses key[1]. An empty key throws DivideByZeroException when the content is
        /// non-empty.
        /// </summary>
        public string StrEncryption(string conten, string ckey)
        {
            char[] tmpchar = conten.ToCharArray();
            char[] tmpkey = ckey.ToCharArray();
            for (int i = 0; i < tmpchar.Length; i++)
            {
                tmpchar[i] = (char)(tmpchar[i] ^ tmpkey[i % tmpkey.Length]);
            }
            string tmpcss = new string(tmpchar);
            return tmpcss;
        }

        /// <summary>
        /// Does the same XOR as StrEncryption, so running it with the same key restores the
        /// original string.
        /// </summary>
        public string ReStrEncryption(string conten, string ckey)
        {
            char[] tmpchar = conten.ToCharArray();
            char[] tmpkey = ckey.ToCharArray();
            for (int i = 0; i < tmpchar.Length; i++)
            {
                tmpchar[i] = (char)(tmpchar[i] ^ tmpkey[i % tmpkey.Length]);
            }
            string tmpcss = new string(tmpchar);
            return tmpcss;
        }

        public override void Clear()
        {
            base.Clear();
        }
    }
}
