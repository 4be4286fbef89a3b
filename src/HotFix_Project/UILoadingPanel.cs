/*
 * Binds the loading background, slider and percent label, and shows an integer percent on both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UILoadingPanel : UIBase
    {
		public RawImage rImg_bg;
		public Slider slider;
		public Text text_percentage;

        public override void InitPanel( CtrlBase _ctrl )
        {
            base.InitPanel(_ctrl);
			rImg_bg = GameExtra.GetUIObject<RawImage>(this,"rImg_bg");
			slider = GameExtra.GetUIObject<Slider>(this,"Slider");
			text_percentage = GameExtra.GetUIObject<Text>(this,"text_percentage");
			
		}

		//设置加载进度条
		public void SetLoadingPercentage(int val)
		{
			// The label shows val with a percent sign; 100 pins the slider to 1, and any other
			// value becomes val/100 because Lerp with t of 1 returns its target, so 45 gives 0.45.
			text_percentage.text = val + "%";
			if (val == 100) {
				slider.value = 1;
			} else {
				slider.value = Mathf.Lerp(slider.value,val/100f,1);
			}

		}
    }
}
