/*
 * Holds the item table's data types. BaseProperty carries one item's ID, texts, sprite path,
 * capacity, type and quality, and TankAsset derives from it without adding members. KnapsackGoods
 * wraps a BaseProperty and defines the quality and type enums. KnapsackManager fills these from
 * XML through the parameterless BaseProperty constructor and the property setters.
 */
using UnityEngine;

/// <summary>
/// 基础信息
/// </summary>
[System.Serializable]
public class BaseProperty
{
    public BaseProperty()
    {
    }
    /// <summary>
    /// This constructor leaves value unset.
    /// </summary>
    public BaseProperty(int _id, string _name, string _desc, string _sprite, KnapsackGoods.ObjectType _type, KnapsackGoods.ObjectQuality _quality, int _capacity)
    {
        ID = _id;
        name = _name;
        description = _desc;
        sprite = _sprite;
        type = _type;
        ObjQuality = _quality;
        capacity = _capacity;
    }

    ///<summary>
    ///道具ID
    ///</summary>
    public int ID { get; set; }

    /// <summary>
    /// 道具名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 道具对应值
    /// </summary>
    public string value { get; set; }
    /// <summary>
    /// 道具描述
    /// </summary>
    public string description { get; set; }
    /// <summary>
    /// 道具图片路径
    /// </summary>
    public string sprite { get; set; }
    /// <summary>
    /// 物品容量
    /// </summary>
    public int capacity { get; set; }
    /// <summary>
    /// 道具类型
    /// </summary>
    public KnapsackGoods.ObjectType type { get; set; }
    /// <summary>
    /// 物品品质
    /// </summary>
    public KnapsackGoods.ObjectQuality ObjQuality { get; set; }
}

[System.Serializable]
public class TankAsset : BaseProperty
{
}

[System.Serializable]
public class KnapsackGoods
{
    public BaseProperty m_Property;

    //物品品质
    public enum ObjectQuality
    {
        /// <summary>
        /// The parser casts XML integers straight to this enum, so 0 is Common and 3 Legendary;
        /// other integers are kept unchecked.
        /// </summary>
        Common,
        Rare,
        Epic,
        Legendary
    };

    public enum ObjectType
    {
        /// <summary>
        /// XML type 0 maps to Consumable and 1 to Meterial.
        /// </summary>
        Consumable,
        Meterial
    };

    public KnapsackGoods()
    {
    }

    public KnapsackGoods(BaseProperty _Property)
    {
        m_Property = _Property;
    }
}
