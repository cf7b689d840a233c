/*
 * Serializable data holders for the garage configuration: a TankDataClass holds garages, each
 * GarageDataClass holds its vehicles, and each VehicleDataClass holds a list of RewardClass
 * entries. Each constructor creates its list empty, so the parser can Add to it without a null
 * check.
 */
using UnityEngine;

[System.Serializable]
public class RewardClass
{
    public int m_CoinType;
    public int m_Data2;
    public int m_RewardPoint;
}

[System.Serializable]
public class VehicleDataClass
{
    public int m_ID;
    public string m_Name;
    public uint m_CreateTime;
    public string m_PrefabsName;
    public string m_VehicleIcon;
    public string m_RewardIcon;
    /// <summary>
    /// One entry per bracketed group of the reward attribute, in attribute order, so index 0 is the
    /// first group.
    /// </summary>
    public System.Collections.Generic.List<RewardClass> m_Reward;
    public string m_Desc;
    public int m_Rmb;
    public int m_ACET;

    public VehicleDataClass()
    {
        m_Reward = new System.Collections.Generic.List<RewardClass>();
    }
}

[System.Serializable]
public class GarageDataClass
{
    public int m_ID;
    public string m_Name;
    public int m_Money;
    public int m_RMB;
    public string m_Desc;
    public System.Collections.Generic.List<VehicleDataClass> m_ListVehicleData;
    public GarageDataClass()
    {
        m_ListVehicleData = new System.Collections.Generic.List<VehicleDataClass>();
    }
}

[System.Serializable]
public class TankDataClass
{
    public System.Collections.Generic.List<GarageDataClass> m_ListGarage;

    public TankDataClass()
    {
        m_ListGarage = new System.Collections.Generic.List<GarageDataClass>();
    }
}
