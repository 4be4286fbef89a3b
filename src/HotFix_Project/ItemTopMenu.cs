/*
 * Top menu bar. Awake looks up five buttons by name and wires their clicks once. Back runs
 * btnBackCallBack with an empty array when one is set, and otherwise steps back through
 * UIManager.BackUI; the other four buttons only log.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ItemTopMenu :MonoBehaviour
    {
        public  Button btn_role;
        public  Button btn_sprite;
        public  Button btn_achievement;
        public  Button btn_bag;
        public  Button btn_back;


        /// <summary>
        /// When set, it replaces the default back navigation and receives an empty argument array.
        /// </summary>
        public Action<object[]> btnBackCallBack;

        public void Awake()
        {

            btn_role = GameExtra.GetUIObject<Button>(this, "btn_role");
            btn_sprite = GameExtra.GetUIObject<Button>(this, "btn_sprite");
            btn_achievement = GameExtra.GetUIObject<Button>(this, "btn_achievement");
            btn_bag = GameExtra.GetUIObject<Button>(this, "btn_bag");
            btn_back= GameExtra.GetUIObject<Button>(this, "btn_back");
            SetBtnClick();
        }
        void SetBtnClick()
        {

            // A set callback takes over completely: the return skips UIManager.BackUI.
            btn_back.onClick.AddListener(() => {
                 Debug.Log("返回");
                if (btnBackCallBack != null)
                {
                    btnBackCallBack(new object[] { });
                    return;
                }
                UIManager.instance.BackUI();
            });
            btn_role.onClick.AddListener(() => {
                Debug.Log("role");


            });
            btn_sprite.onClick.AddListener(() => {
                Debug.Log("sprite");

            });
            btn_achievement.onClick.AddListener(() => {
                Debug.Log("achievement");


            });
            btn_bag.onClick.AddListener(() => {
                Debug.Log("bag");

            });

        }
        /// <summary>
        /// 显示返回按键状态
        /// </summary>
        /// <param name="showBack">是否显示返回按键，true=显示，false=不显示</param>
        public  void SetRoleOrTitle(bool showBack, Enum_topMenuTitle enumTitle)
        {
            // Only the back button's visibility changes here.
            btn_back.gameObject.SetActive(showBack);
        }
       




    }
}
