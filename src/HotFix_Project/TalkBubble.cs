/*
 * Speech bubble above parentTf that shows random lines from the BubbleTalk configs. Enter waits a
 * random delay, then starts a loop that every checkTime seconds may show a line for the config's
 * duration, limited by a shared count of five and by GameData.isFire. While subscribed, Update
 * keeps the bubble over its parent and releases it to the factory once the parent is gone. Play
 * shows a given text at once instead.
 */
using ILRuntimeDemo.Hotfix.Factory;
using TMPro;
using UnityEngine;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class TalkBubble : SceneObjectController
    {
		protected override Enum_abType enumAbType
		{
			get
			{
				return Enum_abType.Map;
			}
		}

		TextMeshPro textMeshPro;

        List<IConfig> cfgs;

        public Transform parentTf;

	    bool isPlaying;

	    /// <summary>
	    /// Shared by every bubble; BubbleCount resets it once Timer reaches 60.
	    /// </summary>
	    static int bubbleCount;

        static float Timer;

        public float interval = 2f;
		protected override void Release()
		{
			GameCtrl.OnUpdate -= Update;
			gameObject.SetActive(false);
			isPlaying = false;
		}

		public override void Dispose()
		{
			GameObject.Destroy(gameObject);
			GameCtrl.OnUpdate -= Update;
			isPlaying = false;
		}
		SpriteRenderer _bg;

		SpriteRenderer bg
		{
			get
			{
				if (_bg == null)
				{
					_bg = transform.GetChild(1).GetComponent<SpriteRenderer>();
				}
				return _bg;
			}
		}

		protected override void Init()
		{
            gameObject.SetActive(false);

			cfgs = ManagerBase<XmlManager>.instance.GetConfigList<BubbleTalk_Config>();

			textMeshPro = gameObject.transform.Find("Text").GetComponent<TextMeshPro>();

			Enter();
		}

        void Update()
        {
            BubbleCount();
			if (parentTf == null)
			{
				this.ReleaseInFactory();
				return;
			}
            if (!isPlaying)
            {
                return;
            }
            if (parentTf != null && gameObject.activeSelf)
            {
                transform.position = new Vector3(parentTf.position.x, parentTf.position.y + interval);

                if (bg != null)
                    GameObjectUtils.RefreshPos(transform, bg);
            }
        }

		TimerLoop _loop;
        /// <summary>
        /// 播放泡泡
        /// </summary>
        /// <param name="str"></param>
		public void Play(string str)
		{
			// Only works after Enter's first delay has created _loop; the random loop is released
			// and Enter runs again after the two-second display. Text shown here does not add to
			// bubbleCount.
			if(_loop != null)
			{
				// Removing before adding keeps Update subscribed only once, however often the
				// bubble is shown.
				GameCtrl.OnUpdate -= Update;
				GameCtrl.OnUpdate += Update;
				isPlaying = true;
				_loop.ReleaseInFactory();

				gameObject.SetActive(true);
				
				textMeshPro.text = str;

				ManagerBase<TimerManager>.instance.AddTimer(2f, () =>
				{
					gameObject.SetActive(false);
					isPlaying = false;
					Enter();
				});
			}
		}
		protected override void Enter()
		{
			BubbleTalk_Config _cfg = cfgs[0] as BubbleTalk_Config;
			// checkTime is an int here, so the start delay is 0 to checkTime-1 seconds and bubbles
			// created together do not all check at the same moment.
			int duration = UnityEngine.Random.Range(0, _cfg.checkTime);
			ManagerBase<TimerManager>.instance.AddTimer(duration, () =>
			{
				_loop = ManagerBase<TimerManager>.instance.AddTimerLoop(_cfg.checkTime, () =>
				{
					// Returning false keeps the loop running; only the missing-parent case returns
					// true and ends it.
					if (isPlaying)
                    {
                        return false;
                    }
					if(bubbleCount >= 5)
					{
						return false;
					}
					//定时查询概率释放
					int index = UnityEngine.Random.Range(0, cfgs.Count);

					BubbleTalk_Config cfg = cfgs[index] as BubbleTalk_Config;

					// Type 0 lines are used only when GameData.isFire is false and type 1 lines
					// only when it is true; a mismatch skips this round.
					if (GameData.isFire && cfg.Type == 0)
						return false;
					if (!GameData.isFire && cfg.Type == 1)
						return false;

					// Roll of 0 to 10 inclusive; probability 3 accepts rolls 0 to 3, a 4-in-11
					// chance.
					index = UnityEngine.Random.Range(0, 11);

					if (index <= cfg.probability)
					{
						if (parentTf == null)
						{
							this.ReleaseInFactory();
							return true;
						}
						GameCtrl.OnUpdate -= Update;
						GameCtrl.OnUpdate += Update;
						isPlaying = true;

						gameObject.SetActive(true);

						textMeshPro.text = cfg.bubbleText;
						bubbleCount += 1;
						ManagerBase<TimerManager>.instance.AddTimer(cfg.duration, () =>
						{
							gameObject.SetActive(false);
							isPlaying = false;
						});
					}

					return false;
				});
			});
		}
        /// <summary>
        /// 全局泡泡上限计数
        /// </summary>
		static void BubbleCount()
        {
			// Advanced on every call, and each subscribed bubble calls this from its Update, so
			// the 60-second window passes faster as more bubbles are subscribed.
			Timer += Time.deltaTime;
			if (Timer >= 60)
			{
				bubbleCount = 0;
				Timer = 0;
			}
        }
	}
}
