/*
 * Drives the look of one operation button in a row. Awake caches the child widgets by path and
 * stores the tab badge's starting position. The other methods set selection, level, max-level,
 * lock and badge visuals. The selection frame depends on position: Left and Right share
 * Operate_btn_button_4, with Right mirrored through a negative x scale, and Middle uses
 * Operate_btn_button_5. InitItem applies SetLevel, then ShowLvMax, then HiddenTab, so the explicit
 * _showLvMax flag wins over SetLevel's choice. The badge tween is started by BeginAnimImgTab and
 * undone by PauseAnimImgTab.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;


namespace HotFix_Project
{
    public class ItemOperateUI : MonoBehaviour
    {
        public Image img_selectframe;
        public Image img_lineframe;
        public Button btn_diZi;
        public Image img_btnImage;
        public Image img_zhezhao;
        public Image img_lock;
        public Image img_tab;
        public Image img_lv;
        public Text text_lv;
        public Image img_lvmax;

        /// <summary>
        /// 当前选中的操作类型
        /// </summary>
        public Enum_OperateType itemType;

        /// <summary>
        /// 建筑的最大等级
        /// </summary>
        public int maxLv;
        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool isLock;
        /// <summary>
        /// 当解锁条件为建筑时，解锁需要的建筑数量个数
        /// </summary>
        public int needUnlockBldCount;


        /// <summary>
        /// PauseAnimImgTab restores img_tab to this position, which undoes the offset left by the
        /// relative bobbing tween.
        /// </summary>
        private Vector3 img_tabDefaultPos;

        /// <summary>
        /// Holds the running loop tween, and is null before the first BeginAnimImgTab call; it is
        /// kept only so the tween can be killed.
        /// </summary>
        private Tweener tweener;


        public void Awake()
        {
            img_selectframe = GameExtra.GetUIObject<Image>(this, "img_selectframe");
            img_lineframe = GameExtra.GetUIObject<Image>(this, "img_lineframe");
            btn_diZi = GameExtra.GetUIObject<Button>(this, "btn_diZi");
            img_btnImage = GameExtra.GetUIObject<Image>(this, "btn_diZi/img_btnImage");
            img_zhezhao = GameExtra.GetUIObject<Image>(this, "img_zhezhao");
            img_lock = GameExtra.GetUIObject<Image>(this, "img_zhezhao/img_lock");
            img_tab = GameExtra.GetUIObject<Image>(this, "img_tab");
            img_lv = GameExtra.GetUIObject<Image>(this, "img_lv");
            text_lv = GameExtra.GetUIObject<Text>(this, "img_lv/text_lv");
            img_lvmax = GameExtra.GetUIObject<Image>(this, "img_lvmax");

            // Captured before any tween runs, so it records the layout position rather than a
            // point in mid-bob.
            img_tabDefaultPos = img_tab.transform.localPosition;
        }

        /// <summary>
        /// 显示建筑选中框
        /// </summary>
        /// <param name="isActive"></param>
        public void ShowSelectFrame(bool isShow, EItemOperateUIPos pos)
        {
            switch (pos)
            {
                // Left and Right share one sprite. Right flips it with an x scale of -1, so the
                // frame faces the other way without a separate asset.
                case EItemOperateUIPos.Left://positionList 0123中的0
                    ManagerBase<SpriteManager>.instance.SetImgSprite(img_selectframe, Enum_Altas.altas_Operate.ToString(), Enum_Operate.Operate_btn_button_4.ToString());
                    img_selectframe.transform.localScale = Vector3.one;

                    break;
                case EItemOperateUIPos.Middle:
                    ManagerBase<SpriteManager>.instance.SetImgSprite(img_selectframe, Enum_Altas.altas_Operate.ToString(), Enum_Operate.Operate_btn_button_5.ToString());
                    img_selectframe.transform.localScale = Vector3.one;
                    break;
                case EItemOperateUIPos.Right:
                    ManagerBase<SpriteManager>.instance.SetImgSprite(img_selectframe, Enum_Altas.altas_Operate.ToString(), Enum_Operate.Operate_btn_button_4.ToString());
                    // Each case sets the scale explicitly, because a reused cell could otherwise
                    // keep the mirrored scale from an earlier Right selection.
                    img_selectframe.transform.localScale = new Vector3(-1, 1, 1);
                    break;
            }

            // Called after the sprite change so the frame matches the new sprite's native size; a
            // pos outside the three cases keeps the previous sprite.
            img_selectframe.SetNativeSize();
            img_selectframe.gameObject.SetActive(isShow);


            // The level badge sprite follows the selection: Common_img_lv_1 when selected and
            // Common_img_lv_2 otherwise. Its visibility is controlled separately by ShowLv.
            string spriteName_lv = isShow ? Enum_Common.Common_img_lv_1.ToString() : Enum_Common.Common_img_lv_2.ToString();
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_lv, Enum_Altas.altas_Common.ToString(), spriteName_lv);
            img_lv.SetNativeSize();
        }

        /// <summary>
        /// 显示等级
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowLv(bool isShow)
        {
            img_lv.gameObject.SetActive(isShow);
        }

        public void HiddenTab()
        {
            img_tab.gameObject.SetActive(false);

            // Also stops any bobbing and resets the badge, so the next shown badge starts from its
            // default position.
            PauseAnimImgTab();
        }

        public void ShowLvUp()
        {
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_tab, Enum_Altas.altas_Common.ToString(), Enum_Common.Common_img_lvup.ToString());
            img_tab.gameObject.SetActive(true);
            img_tab.SetNativeSize();

            // Only the level-up badge animates; the tween restarts from the default position each
            // time.
            BeginAnimImgTab();
        }

        public void ShowAdd()
        {
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_tab, Enum_Altas.altas_Common.ToString(), Enum_Common.Common_img_plus.ToString());
            img_tab.gameObject.SetActive(true);
            img_tab.SetNativeSize();

            // The plus badge is static; this stops a tween that ShowLvUp may have left running.
            PauseAnimImgTab();
        }

        public void ShowLvMax(bool isShow)
        {
            img_lvmax.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 设置等级
        /// </summary>
        /// <param name="level"></param>
        public void SetLevel(int level)
        {
            // Three cases. Level 0 shows the plus badge and the Operate_btn_button_6 frame. A
            // level at or above maxLv shows the max badge. Anything else shows the number. For
            // example, with maxLv 3, level 2 shows "2", while level 3 or 4 shows the max badge.
            if (level == 0)//显示+号
            {
                ShowLv(false);
                ShowLvMax(false);
                ShowAdd();
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_lineframe, Enum_Altas.altas_Operate.ToString(), Enum_Operate.Operate_btn_button_6.ToString());
            }
            else if (level >= maxLv)//是否已经达到最大等级，显示lvmax.或者锁着的都显示add
            {
                ShowLv(false);
                ShowLvMax(true);
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_lineframe, Enum_Altas.altas_Operate.ToString(), Enum_Operate.Operate_btn_button_3.ToString());
            }
            else
            {
                text_lv.text = level.ToString();
                ShowLv(true);
                ShowLvMax(false);
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_lineframe, Enum_Altas.altas_Operate.ToString(), Enum_Operate.Operate_btn_button_3.ToString());
            }

            // Resizes the frame to the sprite the chosen branch assigned.
            img_lineframe.SetNativeSize();
        }

        /// <summary>
        /// 设置按钮图标
        /// </summary>
        /// <param name="spriteName"></param>
        /// <param name="altasName"></param>
        public void SetBtnIcon(string spriteName, string altasName = "altas_Operate")
        {
            // Changes only the icon image inside btn_diZi. The default atlas name is the literal
            // "altas_Operate".
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_btnImage, altasName, spriteName);
        }

        /// <summary>
        /// 初始化条目ui
        /// </summary>
        /// <param name="_type"></param>
        /// <param name="_maxLv"></param>
        /// <param name="_spriteName"></param>
        /// <param name="_altasName"></param>
        /// <param name="_level"></param>
        /// <param name="_showLvMax"></param>
        public void InitItem(Enum_OperateType _type, int _maxLv,
            string _spriteName, string _altasName = "altas_Operate", int _level = 1, bool _showLvMax = false)
        {
            //item类型
            itemType = _type;
            //建筑最大等级
            maxLv = _maxLv;

            //按钮等级
            SetLevel(_level);
            //是否显示满级
            ShowLvMax(_showLvMax);
            //隐藏添加按钮或者升级按钮
            HiddenTab();

            //按钮图标
            SetBtnIcon(_spriteName, _altasName);
        }

        /// <summary>
        /// 锁定按钮
        /// </summary>
        public void LockItem(bool _isLock, int _needUnlockBldCount)
        {
            // Stored for callers to read later; the mask image is the only visible change made
            // here.
            isLock = _isLock;


            needUnlockBldCount = _needUnlockBldCount;

            // Locking shows the mask and switches to the plus badge. Unlocking hides the mask
            // without restoring the level or max-level badges.
            img_zhezhao.gameObject.SetActive(_isLock);
            {
                //如果是锁，则显示+
                if (_isLock)
                {
                    ShowLvMax(false);
                    ShowAdd();
                }
            }
        }

        private void PauseAnimImgTab()
        {
            // The null-conditional call lets this run before any tween has been created, for
            // example from HiddenTab during InitItem.
            tweener?.Kill();
            img_tab.transform.localPosition = img_tabDefaultPos;
        }

        public void BeginAnimImgTab()
        {
            PauseAnimImgTab();

            // Bobs the badge 5 local units up and back every 0.5 s, linearly and without end.
            // Because the move is relative, the preceding reset keeps the bob anchored to the
            // saved default position.
            tweener = img_tab.transform.DOBlendableLocalMoveBy(new Vector3(0, 5, 0), 0.5f)
                .SetEase(Ease.Linear)
                .SetLoops(-1,LoopType.Yoyo);
        }


    }
}
