/*
 * Declares shared enums, interfaces and delegates for the UI extension controls. They cover
 * search, movement, navigation, resolution and scroll direction choices, plus the contexts that
 * scroll, cell group and grid views supply through delegates. They also cover a page-snapping
 * contract, color picker channels and easing curves.
 */
using System;
namespace UnityEngine.UI.Extensions
{
    public enum AutoCompleteSearchType
    {
        ArraySort,
        Linq
    }

    public enum MovementDirection
    {
        Left,
        Right,
        Up,
        Down
    }

    public enum MovementType
    {
        Unrestricted,
        Elastic,
        Clamped
    }

    public enum NavigationMode
    {
        Auto,
        Manual
    }

    public enum ResolutionMode
    {
        None,
        PerSegment,
        PerLine
    }

    public enum ScrollDirection
    {
        Vertical,
        Horizontal
    }

    public interface IBoxSelectable
    {
        bool selected { get; set; }
        bool preSelected { get; set; }
        /// <summary>
        /// transform is get-only, unlike the two settable selection flags.
        /// </summary>
        Transform transform { get; }
    }

    public interface IFancyCellGroupContext
    {
        GameObject CellTemplate { get; set; }
        Func<int> GetGroupCount { get; set; }
    }

    public interface IFancyScrollRectContext
    {
        ScrollDirection ScrollDirection { get; set; }
        /// <summary>
        /// A Func returning a (float, float) value tuple, so both sizes come back from a single
        /// call.
        /// </summary>
        Func<(float, float)> CalculateScrollSize { get; set; }
    }

    /// <summary>
    /// Combines both contexts, so an implementer supplies six members: two inherited from each
    /// parent plus the spacing and size delegates.
    /// </summary>
    public interface IFancyGridViewContext : IFancyScrollRectContext, IFancyCellGroupContext
    {
        Func<float> GetStartAxisSpacing { get; set; }
        Func<float> GetCellSize { get; set; }
    }

    /// <summary>
    /// It is internal, so only code in this assembly can implement or call it.
    /// </summary>
    internal interface IScrollSnap
    {
        void ChangePage(int page);
        void SetLerp(bool value);
        int CurrentPage();
        void StartScreenChange();
    }
}

namespace UnityEngine.UI.Extensions.ColorPicker
{
    public enum ColorValues
    {
        R,
        G,
        B,
        A,
        Hue,
        Saturation,
        Value
    }
}

namespace UnityEngine.UI.Extensions.EasingCore
{
    /// <summary>
    /// Linear is 0 and is the default.
    /// </summary>
    public enum Ease
    {
        Linear,
        InBack,
        InBounce,
        InCirc,
        InCubic,
        InElastic,
        InExpo,
        InQuad,
        InQuart,
        InQuint,
        InSine,
        OutBack,
        OutBounce,
        OutCirc,
        OutCubic,
        OutElastic,
        OutExpo,
        OutQuad,
        OutQuart,
        OutQuint,
        OutSine,
        InOutBack,
        InOutBounce,
        InOutCirc,
        InOutCubic,
        InOutElastic,
        InOutExpo,
        InOutQuad,
        InOutQuart,
        InOutQuint,
        InOutSine,
    }

    public delegate float EasingFunction(float t);
}

namespace UnityEngine.UI.Extensions.Examples.FancyScrollViewExample07
{
    /// <summary>
    /// Both Alignment enums share a name and members but live in separate namespaces with default
    /// internal access, so they are distinct types.
    /// </summary>
    enum Alignment
    {
        Upper,
        Middle,
        Lower,
    }
}

namespace UnityEngine.UI.Extensions.Examples.FancyScrollViewExample08
{
    enum Alignment
    {
        Upper,
        Middle,
        Lower,
    }
}
