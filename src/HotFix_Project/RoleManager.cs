using LitJson;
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
                localData = JsonMapper.ToObject<LocalData>(str);
            }
            else
            {
                Debug.Log("没有文件");
                localData = new LocalData();
                localData.lastUserName = "";
                localData.lastPassWord = "";
                Save();
            }
        }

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
