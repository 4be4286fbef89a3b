/*
 * Provides a single per-frame driver under GameRoot. Update relays to OnUpdate subscribers.
 * FixedUpdate ticks GameManager and TimerManager, releases effects about once a second, then runs
 * OnFixedUpdate. Creat also hooks ApplicationExit to both losing focus and quitting, so the exit
 * time is stored in PlayerPrefs.
 */
using HotFix_Project;
using System;
using UnityEngine;

namespace HotFix_Project
{
 /// <summary>
 /// 游戏的帧驱动
 /// </summary>
public class GameCtrl : MonoBehaviour {

    #region 基础属性
    static GameObject m_Instance;

    /// <summary>
    /// 计时器（1秒）
    /// </summary>
    float timer = 0f;
    #endregion


    #region  自定义委托
    /// <summary>
    /// 离开事件
    /// </summary>
    public static Action OnApplicationExit;

    public static Action OnApplicationQuitAction;
    /// <summary>
    /// 需要驱动的帧
    /// </summary>
    public static Action OnFixedUpdate;

    public static Action OnUpdate;

    public static string LastExitTimeStr;
    #endregion
    public static void Creat()
    {
        if (m_Instance != null)
        {
            throw new Exception("GameCtrl 不能重复初始化！"); ;
        }
        GameObject go = new GameObject("GameCtrl");
        go.transform.SetParent(GameRoot.GameRootGo.transform,false);
        go.AddComponent<GameCtrl>();

        OnApplicationExit += ApplicationExit;
        OnApplicationQuitAction += ApplicationExit;
    }

    private void Update()
    {
        if (OnUpdate != null)
        {
            OnUpdate();
        }
    }

    private static void ApplicationExit()
    {
        //存储游戏退出时间戳
        LastExitTimeStr = PlayerPrefs.GetString("ExitTime");

        long ts;
        DateTime dt = DateTime.Now;
        {
            dt = dt.ToUniversalTime();
            // This subtracts the Unix epoch from UTC ticks and divides by 10,000,000 ticks per
            // second, giving whole Unix seconds.
            ts = (dt.Ticks - 621355968000000000) / 10000000;
        }
        Debug.LogFormat("退出时间：{0}", ts);
        PlayerPrefs.SetString("ExitTime", ts.ToString());
    }

    void FixedUpdate ()
    {
        // Inside FixedUpdate, deltaTime is the fixed step. Resetting to 0 drops any overshoot, so
        // a 0.02 step releases effects every 50 steps.
        timer += Time.deltaTime;
        ManagerBase<GameManager>.instance.EnterFrame();
        if (timer >= 1)
        {
            timer = 0;
            ManagerBase<EffectManager>.instance.Release();
         }

        ManagerBase<TimerManager>.instance.EnterFrame();
            

        if (OnFixedUpdate != null)
            OnFixedUpdate();
    }

    private void OnApplicationPause(Boolean pauseStatus)
    {
    }

    private void OnApplicationQuit()
    {
        if (OnApplicationQuitAction != null)
        {
            Debuger.Log(this, Color.yellow, "退出！！！！");
            OnApplicationQuitAction();
        }
    }
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            Debuger.Log(this, Color.yellow, "游戏进入前台！！！！");
        }
        else
        {
            Debuger.Log(this, Color.yellow, "游戏进入后台！！！！");
            // Losing focus and quitting both save the time, so one exit can write it twice.
            if (OnApplicationExit != null)
            {
                OnApplicationExit();
            }
        }
    }
}
}
