/*
 * Describes one item type and how many the player holds. Add, Cut and Change update count, raise
 * OnPropChanged with the new total, then copy it into the player's PropValueData under the ID as a
 * string. The sprite is looked up from the item atlas on first read and cached. Subscribers are
 * managed through the add, remove and clear methods.
 */
using System;
using System.Collections.Generic;
using HotFix_Project;
using UnityEngine;

namespace ILRuntimeDemo {
	public class PropDataBase{ 

        public int ID;
        public string name;
        public string iconName;

        private Sprite _sp;
        public int type;
        public string quality;
        public string text;

        public string attrType;
        public string effect;

        public int count;


        public PropDataBase(){
      
        }

        public Sprite sprite
        {
            get
            {
                if (_sp == null)
                {
                    Dictionary<string, Sprite> dic = SpriteManager.instance.GetSprites(Enum_Altas.altas_Item.ToString());
                    // If the atlas is missing or lacks iconName, the getter returns null and looks
                    // again on the next read.
                    if (dic != null && dic.ContainsKey(iconName))
                    {
                        _sp = dic[iconName];
                    }
                }
                return _sp;
            }
            set
            {
                _sp = value;
            }
        }


        public event Action<int> OnPropChanged;

        public void AddPropChangedEvent(Action<int> changedEvent)
        {
            OnPropChanged += changedEvent;
        }

        public void RemovePropChangedEvent(Action<int> changedEvent)
        {
            // The null check only skips the removal when there are no subscribers.
            if (OnPropChanged != null)
            {
                OnPropChanged -= changedEvent;
            }
        }

        public void ClearChangedEvent()
        {
            // Removes every subscriber at once, including ones added by other callers.
            OnPropChanged = null;
        }


        public PropDataBase(int ID,string name,string iconName,int type,string quality, string text,string attrType, string effect, int count ){        
        
            this.ID = ID;
            this.name = name;
            this.iconName = iconName;
            this.type = type;
            this.quality = quality;
            this.text = text;
            this.attrType = attrType;
            this.effect = effect;
            this.count = count;
        }

        //道具增加
        public virtual void Add(int num){
            count += num;
            if (OnPropChanged != null)
            {
                // Handlers receive the new total, not the change: a count of 3 plus 2 raises 5.
                OnPropChanged(count);
            }

            //这个处理写的不够优雅，专门为道具拖动策划而加的
            Refresh();
        }


        // 道具消耗
        public virtual void Cut(int num){
            // No clamping: a count of 2 cut by 5 becomes -3, and -3 is reported and stored.
            count -= num;
            if (OnPropChanged != null)
            {
                OnPropChanged(count);
            }
            //这个处理写的不够优雅，专门为道具拖动策划而加的
            Refresh();
        }
        //道具改变
        public virtual void Change(int num)
        {
            // The argument is the new total, not a delta.
            count = num;
            if (OnPropChanged != null)
            {
                OnPropChanged(count);
            }

            //这个处理写的不够优雅，专门为道具拖动策划而加的
            Refresh();
        }

        // 获取数量
        public virtual int GetCount(){
            return count;
        }

        //这个处理写的不够优雅，专门为道具拖动策划而加的
        void Refresh(){
            // If PropValueData is null nothing is stored, though the event has already fired.
            if (RoleManager.instance.role.propData.PropValueData != null)
            {
                // Keys are the ID as a string, so item 1001 is written under "1001". An existing
                // entry is updated, otherwise one is added.
                if (RoleManager.instance.role.propData.PropValueData.ContainsKey(ID.ToString()))
                {
                    RoleManager.instance.role.propData.PropValueData[ID.ToString()] = count;
                }
                else
                {
                    RoleManager.instance.role.propData.PropValueData.Add(ID.ToString(), count);
                }
            }
        }
	}
}
