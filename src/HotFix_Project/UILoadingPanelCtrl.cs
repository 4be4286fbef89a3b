/*
 * Controls the loading screen. Each opening resets the progress slider and percentage to zero and
 * clears GameData.isFirstLoading, and SetLoadingPercentage forwards progress to the view once it
 * exists. A downloaded background texture is placed on the view and its name added to the
 * UIManager exception list; ButtonClose removes it again.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class UILoadingPanelCtrl:CtrlBase
    {

        #region override
        private UILoadingPanel panel;
        /// <summary>
        /// Screen options and base.Init run once; later calls rebuild only when go is gone.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            if (!isInit)
            {
                //这里做初始化
                this.uiType = Enum_uiType.ui;
                this.uiOpenWith = Enum_uiSwitchType.none;
                this.hasMask = true;

                base.Init(_uiOpenApi);
                this.isInit = true;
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
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            // Reset before Logic, so a reopened screen starts from zero rather than the last run's
            // progress.
            this.panel.slider.value = 0;
            this.SetLoadingPercentage(0);
            Logic();
        }
        public override void ButtonClose()
        {
            base.ButtonClose();
            // Only a background name that was set is removed from the exception list, pairing with
            // OnImgDown.
            if (!string.IsNullOrEmpty(this.nowLoadingBG))
            {
                ManagerBase<UIManager>.instance.RemoveFromExceptList(nowLoadingBG);
            }
            Debug.Log("loading关闭了------------------");
        }
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            this.ui = go.AddComponent<UILoadingPanel>();
            ui.InitPanel(this);

            this.panel = this.ui as UILoadingPanel;
            this.ShowUI();
            this.SetBtnClick();
            this.SetTextContent();
            this.SetImgContent();
            InitLogic();
        }
        private string nowLoadingBG;
        private void Logic()
        {
            Debug.Log(GameData.isFirstLoading);
            // Cleared on the first opening, so later openings read false.
            GameData.isFirstLoading = false;
        }

        /// <summary>
        /// Callback for the background download; objs[0] is the texture.
        /// </summary>
        private void OnImgDown(object[] objs)
        {
            Texture texture = objs[0] as Texture;
            this.panel.rImg_bg.texture = texture;
            ManagerBase<UIManager>.instance.Add2ExceptList(nowLoadingBG);
        }
        #endregion

        #region public method
        public void SetLoadingPercentage(int val)
        {
            // Before OnCreat attaches the view, this call does nothing.
            if (this.ui != null)
            {
                (this.ui as UILoadingPanel).SetLoadingPercentage(val);
            }
        }
        #endregion

        public override void InitLogic() { }
        public override void SetImgContent() { }
        public override void SetTextContent() { }
        public override void SetBtnClick() { }
    }
}
