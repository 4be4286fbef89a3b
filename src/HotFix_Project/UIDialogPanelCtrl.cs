/*
 * Plays a dialog of up to five text lines, typed out one character run at a time with a tween.
 * Each line can carry an optional picture. SetInfo loads the Dialog_Config and a completion
 * callback. ButtonOpen starts the first line and wires the skip button to ShowNextText. Each
 * finished line starts a cfg.timer countdown that advances the dialog automatically, while tapping
 * either completes the line being typed or moves on. ButtonClose stops the tween and timer, resets
 * the line counter and invokes the callback once.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class UIDialogPanelCtrl : CtrlBase
    {
        private UIDialogPanel panel;
        Dialog_Config cfg;
        /// <summary>
        /// One-based number of the next line to start. After a line begins, textNum - 1 is the line
        /// on screen.
        /// </summary>
        int textNum = 1;
        Tween dotext;
        int textCount;
        /// <summary>
        /// Auto-advance timer. It is cleared before each restart so that only one countdown is
        /// pending.
        /// </summary>
        Timer _timer;
        /// <summary>
        /// Caller's completion callback. ButtonClose invokes it with null and then drops it.
        /// </summary>
        Action<object[]> callback;
        /// <summary>
        /// Uses the order3000 layer with no open or close transition and no mask.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                uiType = Enum_uiType.order3000;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }
        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }

        public override void OnEnter()
        {
            base.OnEnter();
        }
        public override void OnLeave()
        {
            base.OnLeave();
        }
        /// <summary>
        /// Clears the text before typing the first line. It adds the skip listener that ButtonClose
        /// removes again.
        /// </summary>
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            panel.text.text = "";
            ShowText();
            panel.spikBtn.onClick.AddListener(ShowNextText);
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
            if(dotext!=null)
            {
                dotext.onComplete-=DOTextDone;
                dotext.Kill();
                dotext = null;
            }
            if(_timer!=null)
            {
                _timer.Clear();
            }
            textNum = 1;
            panel.spikBtn.onClick.RemoveAllListeners();
            if (callback != null)
            {
                callback.Invoke(null);
                callback = null;
            }
        }

        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIDialogPanel>();
            ui.InitPanel(this);
            panel = ui as UIDialogPanel;

            //显示面板
            ShowUI();

            //按钮点击事件包
            SetBtnClick();

            //文本赋值
            SetTextContent();

            //图片赋值
            SetImgContent();

            //逻辑处理层
            InitLogic();
        }
        public override void InitLogic()
        {
        }

        public void ShowText()
        {
            if (string.IsNullOrEmpty(cfg.text_1) || cfg.text_1 == "0")
            {
                textCount = 0;
                return;
            }
            else if (string.IsNullOrEmpty(cfg.text_2) || cfg.text_2 == "0")
            {
                textCount = 2;
            }
            else if (string.IsNullOrEmpty(cfg.text_3) || cfg.text_3 == "0")
            {
                textCount = 3;
            }
            else if (string.IsNullOrEmpty(cfg.text_4) || cfg.text_4 == "0")
            {
                textCount = 4;
            }
            else if (string.IsNullOrEmpty(cfg.text_5) || cfg.text_5 == "0")
            {
                textCount = 5;
            }
            else
            {
                textCount = 6;
            }
            textNum++;
            // Typing time is the count returned by StringUtils.GetHanNumFromString multiplied by
            // 0.1 s. A count of 12 gives 1.2 s.
            float duration = StringUtils.GetHanNumFromString(cfg.text_1) * 0.1f;
            dotext = panel.text.DOText(cfg.text_1, duration).SetEase(Ease.Linear);

            // When typing ends, DOTextDone starts the countdown that advances to the next line.
            dotext.onComplete += DOTextDone;

            ShowPhoto(1);
        }
        /// <summary>
        /// Advances the dialog. With no tween it closes the panel. While a line is still typing, it
        /// kills the tween, writes that line in full and restarts the countdown. Once a line has
        /// finished, it starts the next line or closes the panel when textNum reaches textCount.
        /// </summary>
        public void ShowNextText()
        {
            panel.text.text = "";
            if (dotext == null && isShow())
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
                return;
            }
            if (dotext != null)
            {
                if (_timer != null)
                {
                    _timer.Clear();
                }

                if (dotext.IsPlaying())
                {
                    dotext.Kill();
                    // textNum - 1 is the line being typed. For example, textNum 3 selects text_2.
                    if (textNum-1 == textCount && isShow())
                    {
                        ManagerBase<UIManager>.instance.CloseUI(this);
                        return;
                    }
                    switch (textNum - 1)
                    {
                        case 1:
                            panel.text.text = cfg.text_1;
                            break;
                        case 2:
                            panel.text.text = cfg.text_2;
                            break;
                        case 3:
                            panel.text.text = cfg.text_3;
                            break;
                        case 4:
                            panel.text.text = cfg.text_4;
                            break;
                        case 5:
                            panel.text.text = cfg.text_5;
                            break;
                        default:
                            break;
                    }
                    DOTextDone();
                }
                else
                {
                    // After the last line, textNum equals textCount. With three lines, textNum
                    // becomes 4 after text_3 and matches textCount 4, so the panel closes.
                    if (textNum == textCount && isShow())
                    {
                        ManagerBase<UIManager>.instance.CloseUI(this);
                        return;
                    }

                    //根据文字数决定时间
                    float duration = 5f;
                    ShowPhoto(textNum);
                    switch (textNum)
                    {
                        case 2:
                            duration = StringUtils.GetHanNumFromString(cfg.text_2) * 0.1f;
                            dotext = panel.text.DOText(cfg.text_2, duration).SetEase(Ease.Linear);
                            break;
                        case 3:
                            duration = StringUtils.GetHanNumFromString(cfg.text_3) * 0.1f;
                            dotext = panel.text.DOText(cfg.text_3, duration).SetEase(Ease.Linear);
                            break;
                        case 4:
                            duration = StringUtils.GetHanNumFromString(cfg.text_4) * 0.1f;
                            dotext = panel.text.DOText(cfg.text_4, duration).SetEase(Ease.Linear);
                            break;
                        case 5:
                            duration = StringUtils.GetHanNumFromString(cfg.text_5) * 0.1f;
                            dotext = panel.text.DOText(cfg.text_5, duration).SetEase(Ease.Linear);
                            break;

                        default:
                            break;
                    }

                    textNum++;
                }

                // Hooks the countdown to the current tween after either branch has run.
                dotext.onComplete += DOTextDone;


            }
        }
        /// <summary>
        /// Loads res_n for line n. An empty or "0" name keeps the current picture.
        /// </summary>
        void ShowPhoto(int index)
        {
            string picName = "";
            switch (index)
            {
                case 1:
                    picName = cfg.res_1;
                    break;
                case 2:
                    picName = cfg.res_2;
                    break;
                case 3:
                    picName = cfg.res_3;
                    break;
                case 4:
                    picName = cfg.res_4;
                    break;
                case 5:
                    picName = cfg.res_5;
                    break;
                default:
                    break;
            }
            if (string.IsNullOrEmpty(picName) || picName == "0")
            {
                return;
            }
            ManagerBase<DownLoadManager>.instance.AddDown(picName, Enum_abType.Texture, ShowPhotoAction);
        }
        /// <summary>
        /// Builds a sprite over the whole downloaded texture, with its pivot at the bottom-left
        /// corner, and puts it on the panel image.
        /// </summary>
        void ShowPhotoAction(object[] objs)
        {
            Texture2D texture = objs[0] as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            if (sprite != null)
            {
                panel.img.sprite = sprite;
            }
        }

        /// <summary>
        /// Replaces any pending countdown with a new one of cfg.timer, after which ShowNextText
        /// advances the dialog.
        /// </summary>
        public void DOTextDone()
        {
            if (_timer != null)
            {
                _timer.Clear();
            }

            _timer = ManagerBase<TimerManager>.instance.AddTimer(cfg.timer, () =>
            {
                ShowNextText();
            });
        }

        public override void SetImgContent()
        {

        }
        public override void SetTextContent()
        {

        }
        public override void SetBtnClick()
        {

        }
        /// <summary>
        /// Reads the dialog id from objs[0] and keeps callBack until the panel closes.
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            int id = (int)objs[0];
            cfg = ManagerBase<XmlManager>.instance.GetConfigData<Dialog_Config>(id);
            callback = callBack;
        }
    }
}
