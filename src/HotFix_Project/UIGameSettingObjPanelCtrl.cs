/*
 * Runs a settings panel whose on/off switch turns the MainCamera AudioListener on or off. OnCreat
 * attaches the view component, wires both close buttons and the two switch labels, and then
 * InitLogic reads the saved "MusicEvent" value to restore the switch. Choosing "on" saves 0 and
 * enables the listener, while "off" saves 1 and disables it. PlayerPrefs keeps the choice, so the
 * next opening shows the same state. Every helper reads fields of panel, so each one must run
 * after OnCreat has assigned it.
 */
using System;
using ILRuntime.Runtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace HotFix_Project
{
    /// <summary>
    ///  UIGameSettingObjPanel
    /// </summary> 
    public class UIGameSettingObjPanelCtrl : CtrlBase
    {

        /// <summary>
        /// Panel
        /// </summary>
        UIGameSettingObjPanel panel;

        private AudioSource _source; //声音源
        private AudioListener _listener; //监听源

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            // Stored on every call, so a reopened panel records how it was opened this time.
            uiOpenApi = _uiOpenApi;

            // The first call sets this up as a masked plain UI with no open or close transition.
            // Later calls only rebuild the UI object if go has been destroyed.
            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = true;

                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)
                    base.Init(_uiOpenApi); //调用一下父类的初始化去创建UI
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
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

        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
        }
        /// <summary>
        ///ui初始化完成
        /// </summary>
        /// <param name="objs"></param>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            // The view component is added at runtime to the created object. panel keeps the typed
            // reference that every other method reads.
            ui = go.AddComponent<UIGameSettingObjPanel>();
            ui.InitPanel(this);
            panel = ui as UIGameSettingObjPanel;

            // Order matters here: the view is shown and the buttons are wired before InitLogic
            // reads the saved switch state.
            ShowUI();

            SetBtnClick();

            SetTextContent();

            SetImgContent();

            InitLogic();
        }
        public override void InitLogic()
        {
            // text_upa is the "on" label and text_upb is the "off" label. The same objects are the
            // click targets wired in TwoButtonAddListenerInfo.
            Text upSwitch = panel.text_upa.transform.GetComponent<Text>();//开
            Text downSwitch = panel.text_upb.transform.GetComponent<Text>();//关
            TwoButtonAddListenerInfo();
            //文字开关切换显示
            if (GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled = PlayerPrefs.GetInt("MusicEvent", 0) == 0)
            {
                

                // A saved 0 means sound on, and 0 is also the default when the key is missing.
                // Handle a is shown, the "on" label is fully opaque and the "off" label is at half
                // opacity.
                panel.Handlea.gameObject.SetActive(true);
                panel.Handleb.gameObject.SetActive(false);
                upSwitch.color = new Color(1, 1, 1, 1);
                downSwitch.color = new Color(1, 1, 1, 0.5f);
           
            }
            else
            {
                // Any other saved value shows handle b and dims the "on" label instead.
                panel.Handlea.gameObject.SetActive(false);
                panel.Handleb.gameObject.SetActive(true);
                upSwitch.color = new Color(1, 1, 1, 0.5f);
                downSwitch.color = new Color(1, 1, 1, 1);
            }
            Debug.Log("MusicEvent" + PlayerPrefs.GetInt("MusicEvent", 0));
        }
        public override void SetImgContent()
        {
        }

        public override void SetTextContent()
        {
        }

        public override void SetBtnClick()
        {
            // Both close buttons do the same thing: they ask the UIManager to close this
            // controller.
            panel.btn_close.onClick.AddListener(()=> 
            {
                 ManagerBase<UIManager>.instance.CloseUI(this);
                
            });
            panel.btn_closeAll.onClick.AddListener(() => 
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
            TwoButtonAddListenerInfo();
            
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }
        //滑动条赋值
        public void AddSliderListener()
        {
            // Each slider change picks its branch from the value saved by the previous change. The
            // new slider value is saved only at the end of the handler.
            panel.Slider.GetComponent<Slider>().onValueChanged.AddListener
            (delegate (float value)
            {
                //开
                Text upText = panel.text_up.transform.GetComponent<Text>();
                //关
                Image downImg = panel.img_down.transform.GetComponent<Image>();
                // A saved 0, or a missing key, enables the listener, draws the image fully opaque
                // and sets the text to half opacity.
                if (PlayerPrefs.GetInt("EventSliderValue", 0) == 0)
                {
                    Debug.Log("777777777777777777777777777777777777");
                    //Event=0 开
                    GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled = PlayerPrefs.GetInt("EventSliderValue", 0) == 0;

                    downImg.color = new Color(1, 1, 1, 1);
                    upText.color = new Color(1, 1, 1, 0.5f);
                }
                else if (PlayerPrefs.GetInt("EventSliderValue", 1) == 1)
                {
                    //Event=1 关
                     Debug.Log("888888888888888888888888888888888888");
                    GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled = PlayerPrefs.GetInt("EventSliderValue", 1) == 1;

                    upText.color = new Color(1, 1, 1, 1);
                    downImg.color = new Color(1, 1, 1, 0.5f);
                }
                // The slider value is converted with ToInt32 before saving. The next change reads
                // this saved number in its branch test.
                PlayerPrefs.SetInt("EventSliderValue", panel.Slider.value.ToInt32());
            });
        }
        private void MusicChangedHandler(bool isOn)
        {
            Debug.Log("MusicChangedHandler value: " + isOn);

            // When isOn is true the slider is disabled, and the flag is saved as 1 or 0. The key
            // is the slider's current value as text, so a value of 1 gives the key "1".
            panel.Slider.enabled = !isOn;

            int value = isOn ? 1 : 0;
            PlayerPrefs.SetInt(panel.Slider.value.ToString(), value);
        }


        public void TwoButtonInfoSwitch()
        {

        }
        public void OneButtonSwitchInfo()
        {

        }
        public void TwoButtonAddListenerInfo()
        {
            //开
            Text upSwitch = panel.text_upa.transform.GetComponent<Text>();
            //关
            Text downSwitch = panel.text_upb.transform.GetComponent<Text>();
            // The "on" label starts fully opaque before anything is clicked.
            upSwitch.color = new Color(1,1,1,1);
            // Clicking "on" saves 0, shows handle a, enables the MainCamera listener and swaps the
            // two labels' opacities. The two Text references found above are captured once and
            // reused on every click.
            panel.text_upa.onClick.AddListener(()=> 
            {
                
                //打开
                PlayerPrefs.SetInt("MusicEvent", 0);
              
                panel.Handlea.gameObject.SetActive(true);
                panel.Handleb.gameObject.SetActive(false);
                GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled = true;
                upSwitch.color = new Color(1,1,1,1);
                downSwitch.color = new Color(1, 1, 1, 0.5f);
            });
            // This handler mirrors the "on" click: it saves 1, shows handle b and disables the
            // listener.
            panel.text_upb.onClick.AddListener(()=> 
            {
               
                //关闭
                PlayerPrefs.SetInt("MusicEvent", 1);
               
                panel.Handleb.gameObject.SetActive(true);
                panel.Handlea.gameObject.SetActive(false);
                GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled = false;
                downSwitch.color = new Color(1, 1, 1, 1);
                upSwitch.color = new Color(1, 1, 1, 0.5f);
            });
        }
    }

}
