/*
 * Loads a mouse-click particle effect and keeps a pool of its instances under this panel.
 * InitLogic asks DownLoadManager for the effect, and OnCallBack creates the first pooled copy when
 * it arrives. GetMouseEffect hands out a stopped instance or clones a new one into the pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class UIMouseEffectPanelCtrl : CtrlBase
    {
        private UIMouseEffectPanel panel;
        public List<GameObject> list_effect;
        /// <summary>
        /// Each Instantiate call stores the new copy's MainModule here, and it is used right away
        /// to set the stop action.
        /// </summary>
        private ParticleSystem.MainModule mainModule;


        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                uiType = Enum_uiType.order3000;
                hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else if (go == null)
            {
                base.Init(_uiOpenApi);
            }
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();

        }


        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }


        public override void ButtonClose()
        {
            base.ButtonClose();
        }

        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIMouseEffectPanel>();
            ui.InitPanel(this);
            panel = ui as UIMouseEffectPanel;
            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }

        private void OnCallBack(params object[] objs)
        {
            if (list_effect == null)
            {
                // The list is created lazily, because the download callback may be the first code
                // to touch it.
                list_effect = new List<GameObject>();
            }
            Debug.Log("特效下载好了");
            GameObject effect = GameObject.Instantiate(objs[0] as GameObject);
            effect.SetActive(false);
            GameExtra.Identity(effect.transform, trs);
            mainModule = effect.GetComponent<ParticleSystem>().main;
            // With stopAction set to Disable, a finished effect deactivates its own GameObject,
            // which is what makes it reusable.
            mainModule.stopAction = ParticleSystemStopAction.Disable;
            list_effect.Add(effect);
        }

        public void Update()
        {
            if (Input.GetMouseButtonUp(0))
            {

            }
        }

        private GameObject GetMouseEffect()
        {
            // The first stopped system is reused. If none is stopped, a new copy is cloned from
            // list_effect[0] and added to the pool, so the pool only grows.
            for (int i = 0; i < list_effect.Count; i++)
            {
                if (list_effect[i].GetComponent<ParticleSystem>().isStopped)
                {
                    return list_effect[i];
                }
            }
            // Cloning list_effect[0] means at least one effect must have come through OnCallBack
            // before this method is called.
            GameObject effect = GameObject.Instantiate(list_effect[0]);
            effect.SetActive(false);
            GameExtra.Identity(effect.transform, trs);
            mainModule = effect.GetComponent<ParticleSystem>().main;
            mainModule.stopAction = ParticleSystemStopAction.Disable;
            list_effect.Add(effect);
            return effect;
        }

        public override void InitLogic()
        {
            Debug.Log(11111111111111L);
            // Download is asynchronous, so the pool stays empty until OnCallBack runs.
            ManagerBase<DownLoadManager>.instance.AddDown(Enum_effect.effect_mouseClick.ToString(), Enum_abType.Effect, OnCallBack);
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
