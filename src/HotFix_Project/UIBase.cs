/*
 * Base for panels: InitPanel stores the controller, and overrides call it before binding their own
 * widgets.
 */
using UnityEngine;

namespace HotFix_Project
{
	public class UIBase :  MonoBehaviour, IUIBase
	{
		public CtrlBase ctrl { get; set; }

		/// <summary>
		/// 控制器初始化，子类调用该方法后进行组件管理类的初始化
		/// </summary>
		/// <param name="_ctrl">控制器类</param>
		public virtual void InitPanel(CtrlBase _ctrl)
		{
			ctrl = _ctrl;
		}
	}
}
