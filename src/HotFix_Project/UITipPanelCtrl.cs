/*
 * Controls a reusable tip panel with three modes, chosen by the type that SetInfo reads from
 * objs[0]. ButtonOpen shows the matching child of panel.list_panel and hides the others. Type 0
 * floats the text up, fades it and closes through the CloseTip coroutine. Type 1 is a dialog whose
 * confirm button calls the stored callback. Type 2 downloads a coin-fly particle prefab once and
 * plays it through PlayCoinFly; ReleaseCoinFly then hides it and closes the panel. The coroutines
 * are started and stopped by name through CoroutineManager.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UITipPanelCtrl : CtrlBase
    {
        private UITipPanel panel;

        //tip type
        private int type;
        /// <summary>
        /// Message text for types 0 and 1. For type 2, the value "Gold" changes the effect's end
        /// point and texture.
        /// </summary>
        private string strTip;
        /// <summary>
        /// The list_panel entry chosen in ButtonOpen. The coin effect is also parented under it.
        /// </summary>
        private Transform trsTip;
        private Text text_tip;
        private Image img_bg;

        //特效预制体
        private GameObject goPrefab;
        //特效
        private GameObject goCoinFly;

        /// <summary>
        /// Uses the tip layer with no mask. The first-call and go-null rules are the same as in the
        /// other controllers.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            this.uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                this.uiType = Enum_uiType.tip;
                this.uiOpenWith = Enum_uiSwitchType.none;
                this.uiCloseWith = Enum_uiSwitchType.none;
                this.hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (this.go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }
        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }
        /// <summary>
        /// Only the list_panel entry whose index equals type is activated, and that entry's
        /// controls are then wired. A type outside the list's range activates none of the entries.
        /// </summary>
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            //打开相应的panel
            for (int i = 0; i < panel.list_panel.Count; i++)
            {
                if (this.type == i)
                {
                    this.trsTip = this.panel.list_panel[i];
                    this.trsTip.gameObject.SetActive(true);
                }
                else
                {
                    this.panel.list_panel[i].gameObject.SetActive(false);
                }
            }
            if (this.trsTip != null)
            {
                //打开tip  出现的时候先这样   
                if (this.type == 0)
                {
                    //设置对应的控件
                    text_tip = trsTip.Find("text_tip").GetComponent<Text>();
                    text_tip.text = this.strTip;
                    img_bg = trsTip.Find("img_bg").GetComponent<Image>();
                    //设置按钮事件
                    Button btn = trsTip.Find("btn_close").GetComponent<Button>();
                    // The panel objects are reused on every open, so old listeners are removed
                    // first. Otherwise one click would also fire the handlers added on earlier
                    // opens.
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        ManagerBase<UIManager>.instance.CloseUI(this);
                    });
                    //启动协程
                    ManagerBase<CoroutineManager>.instance.StartCor("CloseTip", CloseTip());
                }
                else if (this.type == 1)//打开第二个  常驻
                {
                    Text tipText = trsTip.Find("text_tip").GetComponent<Text>();
                    tipText.text = this.strTip;
                    Button btn_cancel = trsTip.Find("btn_cancel").GetComponent<Button>();//取消
                    btn_cancel.onClick.RemoveAllListeners();
                    btn_cancel.onClick.AddListener(() =>
                    {
                        ManagerBase<UIManager>.instance.CloseUI(this);
                    });
                    Button btn_confirm = trsTip.Find("btn_confirm").GetComponent<Button>();//确定
                    btn_confirm.onClick.RemoveAllListeners();
                    btn_confirm.onClick.AddListener(() =>
                    {
                        if (this.m_callBack != null)
                        {
                            // Confirm passes a one-element array holding a fixed integer to the
                            // callback saved by SetInfo, then closes the panel.
                            this.m_callBack(new object[] { 111222 });
                        }
                        ManagerBase<UIManager>.instance.CloseUI(this);
                    });
                    Button btn_close = trsTip.Find("btn_close").GetComponent<Button>();//关闭
                    btn_close.onClick.RemoveAllListeners();
                    btn_close.onClick.AddListener(() =>
                    {
                        ManagerBase<UIManager>.instance.CloseUI(this);
                    });
                }
                else if (this.type == 2)
                {
                    // The prefab is downloaded only once and kept in goPrefab. Later type-2 opens
                    // play the effect at once.
                    if (this.goPrefab == null)
                    {
                        ManagerBase<DownLoadManager>.instance.AddDown("effect_coinFly", Enum_abType.Effect, DownCallBack);
                    }
                    else
                    {
                        PlayCoinFly();
                    }
                }
            }
        }
        /// <summary>
        /// obj[0] is expected to be the effect prefab. A failed cast leaves goPrefab null, which
        /// PlayCoinFly logs and ignores.
        /// </summary>
        private void DownCallBack(params object[] obj)
        {
            this.goPrefab = obj[0] as GameObject;
            PlayCoinFly();
        }


        /// <summary>
        /// Places the effect under trsTip and swaps the particle textures to coin or gold. The
        /// particle lifetime is scaled to the flight distance, then the release coroutine is
        /// started.
        /// </summary>
        private void PlayCoinFly()
        {
            //执行飞金币效果
            if (this.goPrefab == null)
            {
                Debug.Log("+++ 飞金币特效预制体为空！");
                return;
            }
            //播放飞金币特效
            Vector3 vectorBegin = Vector3.zero;
            Vector3 vectorEnd = new Vector3(-262, 530, 0);
            //金币增加的大特效
            if (strTip == "Gold")
            {
                vectorEnd = new Vector3(-120, 532, 0);
            }
            // The instance is created only once and reused afterwards. When it is first created,
            // any running ReleaseCoinFly coroutine is stopped.
            if (this.goCoinFly == null)
            {
                this.goCoinFly = GameObject.Instantiate(this.goPrefab);
                //停止之前的释放协程
                ManagerBase<CoroutineManager>.instance.StopCor("ReleaseCoinFly");
            }
            this.goCoinFly.SetActive(true);
            this.goCoinFly.transform.SetParent(this.trsTip,false);
            this.goCoinFly.transform.localPosition = Vector3.zero;
            this.goCoinFly.transform.localScale = Vector3.one;
            // SetAsLastSibling moves the effect to the end of trsTip's children, so it draws over
            // the tip's other children.
            this.goCoinFly.transform.SetAsLastSibling();
            Transform trsBegin = this.goCoinFly.transform.Find("Begin");
            Transform trsEnd = this.goCoinFly.transform.Find("End");
            trsBegin.localPosition = vectorBegin;
            trsBegin.GetComponent<ParticleSystem>().Stop();
            //设置起始飞机的lifeTime 
            ParticleSystem.MainModule main = trsBegin.transform.Find("lizi").GetComponent<ParticleSystem>().main;
            Material targetMaterial = trsBegin.transform.Find("lizi").GetComponent<Renderer>().material;
            Material targetBoomMaterial = trsBegin.transform.Find("baozha/lizi").GetComponent<Renderer>().material;

            Texture resTexture = this.goCoinFly.transform.Find("textures/coin").GetComponent<RawImage>().texture;

            if (strTip == "Gold")
            {
                resTexture = this.goCoinFly.transform.Find("textures/gold").GetComponent<RawImage>().texture;
            }
            targetMaterial.mainTexture = resTexture;
            targetBoomMaterial.mainTexture = resTexture;
            //根据飞行距离设置粒子时长
            main.startLifetimeMultiplier = Vector2.Distance(vectorBegin, vectorEnd) / 700;
            main.duration = main.startLifetimeMultiplier + 0.1f;
            trsBegin.GetComponent<ParticleSystem>().Play();
            trsEnd.localPosition = vectorEnd;
            //开启协程，释放
            ManagerBase<CoroutineManager>.instance.StartCor("ReleaseCoinFly", ReleaseCoinFly());
        }


        /// <summary>
        /// After one second, hides the effect rather than destroying it so it can be reused, then
        /// closes the panel.
        /// </summary>
        public IEnumerator ReleaseCoinFly()
        {
            yield return new WaitForSeconds(1);
            if (this.goCoinFly != null)
            {
                this.goCoinFly.SetActive(false);
            }
            //直接关闭panel
            ManagerBase<UIManager>.instance.CloseUI(this);
            //关闭该协程
            ManagerBase<CoroutineManager>.instance.StopCor("ReleaseCoinFly");
        }
        /// <summary>
        /// Colours are reset to white first, because an earlier run faded these reused objects to
        /// clear. The tip then rises 300 units over 1 s, fades over 0.5 s and closes.
        /// </summary>
        public IEnumerator CloseTip()
        {
            this.text_tip.color = Color.white;
            this.img_bg.color = Color.white;
            trsTip.localPosition = new Vector3(0, 0, 0);
            trsTip.DOLocalMove(new Vector3(0, 300, 0), 1f);
            yield return new WaitForSeconds(1);
            this.text_tip.DOColor(Color.clear, 0.5f);
            this.img_bg.DOColor(new Color(1, 1, 1, 0), 0.5f);
            yield return new WaitForSeconds(0.5f);
            ManagerBase<UIManager>.instance.CloseUI(this);
            //关闭该协程
            ManagerBase<CoroutineManager>.instance.StopCor("CloseTip");
            yield return null;
        }
        public override void ButtonClose()
        {
            base.ButtonClose();
        }
        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);
            this.ui = go.AddComponent<UITipPanel>();
            this.ui.InitPanel(this);
            this.panel = this.ui as UITipPanel;
            this.ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }
        /// <summary>
        /// Expects objs[0] to be an int type and objs[1] the tip string. An empty array returns
        /// early and keeps the earlier values. A null objs fails when Length is read.
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            if (objs.Length == 0)
            {
                return;
            }
            this.type = (int)objs[0];
            this.strTip = objs[1] as string;
            this.m_callBack = callBack;
        }
        public override void InitLogic()
        {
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
    }
}
