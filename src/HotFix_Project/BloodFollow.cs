/*
 * Keeps a health bar slider over a unit. If no slider was assigned, Start requests the bar asset,
 * and the download callback creates the bar under the main panel and fills it from the unit's HP.
 * Update then pins the bar each frame to a point above the unit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class BloodFollow : MonoBehaviour
    {
        public FSMSystem fsmSystem;
        public Slider bloodUI;

        public bool isEnemy;
        public void Start()
        {
            if (bloodUI == null)
            {
                ManagerBase<DownLoadManager>.instance.AddDown("itemBloodUI", Enum_abType.Item, ItemBloodUIDown);
            }
        }

        /// <summary>
        /// Does nothing when fsmSystem is unset, which leaves bloodUI null so Update skips. The
        /// fill is current HP over full HP, e.g. 30 / 120 = 0.25.
        /// </summary>
        private void ItemBloodUIDown(object[] objs)
        {
            if (fsmSystem != null)
            {
                GameObject bloodUIGo = Object.Instantiate(objs[0] as GameObject);
                GameExtra.Identity(bloodUIGo.transform, (ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMainPanel) as UIMainPanelCtrl).panel.trs_maskBG);
                bloodUI = bloodUIGo.transform.Find("Slider").GetComponent<Slider>();
                bloodUI.value = (float)fsmSystem.hp / (float)fsmSystem.CalculateHP(0);


                if (isEnemy)
                {
                    ManagerBase<SpriteManager>.instance.SetImgSprite(bloodUI.fillRect.GetComponent<Image>(), Enum_Altas.altas_Common.ToString(), "Common_img_bloodRed");
                }
            }

        }

        private void Update()
        {
            if (bloodUI != null && bloodUI.gameObject.activeSelf)
            {

                // Projects a point 1.5 units above the unit through the main camera, then maps it
                // back into the UI camera's space at depth 1.
                Vector3 pos = Camera.main.WorldToScreenPoint(base.transform.position + new Vector3(0, 1.5f, 0));
                bloodUI.transform.position = ManagerBase<UIManager>.instance.Cam2D.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 1));
            }
        }
    }
}
