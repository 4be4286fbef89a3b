/*
 * Player contract exposing settable GameObject and Transform references.
 */
using UnityEngine;
namespace HotFix_Project
{
    /// <summary>
    /// 玩家控制器
    /// </summary>
    public interface IGamePlayer
    {
        GameObject gameObject { get; set; }
        Transform transform { get; set; }
    }
}
