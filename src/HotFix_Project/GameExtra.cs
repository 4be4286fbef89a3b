/*
 * Extension helpers for transforms, UI graphics and lists: reparenting, child lookups, alpha
 * fades, attaching helper components, screen-size scaling, recursive component collection,
 * renderer ordering, shuffling and hiding children. The language, scale-trigger and depth helpers
 * reuse a component that is already on the object. AddTopMenuTrigger and AddTopRoleData always add
 * a new component and hand it back for further setup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;

namespace HotFix_Project
{
public static class GameExtra//扩展方法的类，必须是静态的
{
    /// <summary>
    /// 更改transform  父类 和 位置
    /// </summary>
    /// <param name="parent"></param>
    public static void Identity(this Transform trs, Transform parent)
    {
        // SetParent keeps the world pose by default, so the next three lines reset the local pose
        // to place trs exactly at the parent's origin.
        trs.SetParent(parent);
        trs.localPosition = Vector3.zero;
        trs.localScale = Vector3.one;
        trs.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }
    public static T GetUIObject<T>(this MonoBehaviour go, string path)
    {
        // The path must exist under the object, because Find returns null for a missing child.
        return go.transform.Find(path).GetComponent<T>();
    }
    //渐变Color的值组件
    public static void GraphicDoColor(this Transform trs, float delayTime, float alpha1, float alpha2, Action<object[]> callBack = null)
    {
        // The search includes inactive children and trs itself. Each graphic keeps its RGB, jumps
        // to alpha1, then tweens to alpha2 over delayTime.
        Graphic[] gs = trs.GetComponentsInChildren<Graphic>(true);
        Color cColor = Color.white;
        Color cColor2 = Color.white;
        for (int i = 0; i < gs.Length; i++)
        {
            Graphic g = gs[i];
            cColor = new Color(gs[i].color.r, gs[i].color.g, gs[i].color.b, alpha1);
            cColor2 = new Color(gs[i].color.r, gs[i].color.g, gs[i].color.b, alpha2);
            g.color = cColor;
            // The callback is attached per graphic, so three graphics make it run three times, and
            // a tree with no graphics never runs it.
            gs[i].DOColor(cColor2, delayTime).onComplete = () =>
            {
                if (callBack != null)
                    callBack(new object[] { });
            };

        }
    }
    public static void SetTextDefaultID(this Text text, int id)
    {
        TextLanguage scr = text.GetComponent<TextLanguage>();
        if (scr == null)
        {
            scr = text.gameObject.AddComponent<TextLanguage>();
        }
        scr.SetInfo(id);
    }
    public static void AddScaleTrigger(this GameObject _go, float scaleEnter = 1.1f, float scaleExit = 1f)
    {
        // An existing ScaleTrigger keeps its settings; the new scale values apply only when the
        // component is first added.
        if (_go.GetComponent<ScaleTrigger>() == null)
        {
            ScaleTrigger tri = _go.AddComponent<ScaleTrigger>();
            tri.SetInfo(scaleEnter, scaleExit);
        }
    }
    public static TopMenuTrigger AddTopMenuTrigger(this Transform trs, Action<object[]> downCallBack = null, Action<object[]> btnBackCallBack = null,
        bool showBack = false, Enum_topMenuTitle title = Enum_topMenuTitle.none)
    {
        TopMenuTrigger trigger = trs.gameObject.AddComponent<TopMenuTrigger>();
        trigger.showBack = showBack;
        trigger.enum_topMenuTitle = title;
        trigger.downCallBack = downCallBack;
        trigger.btnBackCallBack = btnBackCallBack;
        return trigger;
    }
    public static TopRoleData AddTopRoleData(this Transform trs, Action<object[]> downCallBack = null)
    {
        TopRoleData trigger = trs.gameObject.AddComponent<TopRoleData>();
        trigger.downCallBack = downCallBack;
        return trigger;
    }
    /// <summary>
    /// UI depth添加，以及确保有射线检测
    /// </summary>
    /// <param name="trs"></param>
    /// <param name="order"></param>
    /// <param name="isUI"></param>
    public static void AddUIDepth(this Transform trs, int order, bool isUI = true)
    {
        UIDepth uiDepth = trs.GetComponent<UIDepth>();
        if (uiDepth == null)
        {
            uiDepth = trs.gameObject.AddComponent<UIDepth>();
        }
        uiDepth.SetDepth(order, isUI);
        // The GraphicRaycaster lets UI under this object receive pointer raycasts once it has its
        // own depth.
        if (trs.GetComponent<GraphicRaycaster>() == null)
        {
            trs.gameObject.AddComponent<GraphicRaycaster>();
        }
    }
    /// <summary>
    /// 自动根据屏幕大小调整UI尺寸
    /// </summary>
    /// <param name="trs"></param>
    /// <param name="scaleWith"></param>
    public static void AutoScaleWithScreen(this Transform trs, Enum_uiAutoScaleWith scaleWith = Enum_uiAutoScaleWith.all)
    {
        // Any value not handled below leaves the scale unchanged.
        switch (scaleWith)
        {
            default:
                break;
            case Enum_uiAutoScaleWith.all:
                // The "all" case scales both axes uniformly. It uses the height scale when the
                // width scale is exactly 1, and the width scale otherwise; for example, a width
                // scale of 0.8 gives (0.8, 0.8, 1).
                if (GameRoot.uiroot.showWidthScale == 1)
                {
                    trs.localScale = new Vector3(GameRoot.uiroot.showHeightScale, GameRoot.uiroot.showHeightScale, 1);
                }
                else
                {
                    trs.localScale = new Vector3(GameRoot.uiroot.showWidthScale, GameRoot.uiroot.showWidthScale, 1);
                }
                break;
            case Enum_uiAutoScaleWith.width:
                trs.localScale = new Vector3(GameRoot.uiroot.showWidthScale, 1, 1);
                break;
            case Enum_uiAutoScaleWith.height:
                trs.localScale = new Vector3(1, GameRoot.uiroot.showHeightScale, 1);
                break;
        }
    }

    public static List<T> GetComponentListInChildren<T>(this Transform trs, bool includeInactive = false)
    {
        List<T> list = new List<T>();
        GetComsInChildrens<T>(trs, list, includeInactive);
        return list;
    }
    private static void GetComsInChildrens<T>(Transform trs, List<T> listT, bool includeInactive = false)
    {
        // This differs from GetComponentsInChildren because an object whose activeSelf is false
        // stops the walk into its whole subtree, unless includeInactive is set. Results come in
        // depth-first order, parent before children.
        if (!trs.gameObject.activeSelf && !includeInactive)
        {
            return;
        }
        else
        {
            T t = trs.GetComponent<T>();
            if (t != null)
            {
                listT.Add(t);
            }

            for (var i = 0; i < trs.childCount; i++)
            {
                GetComsInChildrens<T>(trs.GetChild(i), listT, includeInactive);
            }
        }
    }
    public static void SetChildrenRendererOrder(this Transform trs,int _order)
    {
        // Inactive objects are skipped by default, so renderers under them keep their old sorting
        // order.
        List<Renderer> listRender = trs.GetComponentListInChildren<Renderer>();
        for(int i=0;i< listRender.Count; i++)
        {
            listRender[i].sortingOrder = _order;
        }
    }
    public static void Shuffle<T>(this List<T> list)
    {
        int count = list.Count;
        int last = 0;
        for (int i = 0; i < count - 1; ++i)
        {
            // last is always i and Random.Range excludes its upper bound, so each element swaps
            // with itself or a later one, and every order is equally likely. For a list of 3,
            // i = 0 picks 0, 1 or 2, then i = 1 picks 1 or 2. Lists of 0 or 1 items are left as
            // they are.
            int index = UnityEngine.Random.Range(last, count);
            T temp = list[i];
            list[i] = list[index];
            list[index] = temp;
            last += 1;
        }
    }

    public static void HideAllChilds(this Transform trs)
    {
        // The count is read once; deactivating a child does not change childCount, so every child
        // is visited.
        var count = trs.childCount;
        for(var i = 0;i < count;i++)
        {
            trs.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The component's transform as the RectTransform that UI objects have
    /// </summary>
    public static RectTransform rectTransform(this Component c)
    {
        return c.transform as RectTransform;
    }
}
}
