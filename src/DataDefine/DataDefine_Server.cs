/*
 * Defines server error codes and the value-type records the server returns for world map cells,
 * map grid contents and items.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DataDefine
{
    /// <summary>
    /// 服务器返回错误
    /// </summary>
    public enum Enum_ServerError
    {
        /// <summary>
        /// 创建世界地图表单失败
        /// </summary>
        Map_CreateFild = 101,

        /// <summary>
        /// It has no initializer, so it takes 102, one past Map_CreateFild.
        /// </summary>
        Map_NotFoundData,
    }

    /// <summary>
    /// 总世界地图数据
    /// </summary>
    public struct SWorldMapData
    {
        /// <summary>
        /// byte coordinates limit the world grid to 0–255 on each axis.
        /// </summary>
        public byte worldX;
        public byte worldY;
        public ushort topograghicID;
        public byte isCreated;
    }

    /// <summary>
    /// 博览地图数据
    /// </summary>
    public struct SBigMapGridData
    {
        public byte worldX;
        public byte worldY;
        /// <summary>
        /// A copy of the struct shares this List, so edits made through one copy show in the other.
        /// </summary>
        public List<SMapData> mapData;
    }

    /// <summary>
    /// 单个数据
    /// </summary>
    public struct SMapData
    {
        public byte indexX;
        public byte indexY;
        public ushort LandformsID;
        public ushort BuildID;
        public byte BuildType;
    }

    /// <summary>
    /// 道具属性
    /// </summary>
    public struct SItemInfo
    {
        public ulong uuid;          //道具UUID
        public uint tabid;          //道具ID
        public byte num;            //道具数量
        public byte usingCount;     //使用次数
        public double time;         //时效性道具截至时间
    }
}
