/*
 * Loads game configuration from text assets in AssetLoad.ABXmlFile and keeps the parsed results in
 * static lists that any script reads through the static getters. Awake loads the assets, parses
 * the garage XML into xmldoc and the item and coin JSON with JsonUtility. Start then clears the
 * shared auction index, runs the XML parsers, each of which clears its target list before
 * refilling it, and points the instance fields at the static objects. Most XML names and
 * descriptions are numeric indexes into ParXmlLanguage.LangList, resolved during parsing.
 */
using UnityEngine;
using System.Xml;
using LitJson;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One entry of the item JSON; JsonUtility fills public fields whose names match the JSON keys.
/// </summary>
[System.Serializable]
public class ItemValueUnit
{
    public int ID;
    public string name;
    public int para;
    public int money;
    public int rmb;
    public int effecttime;
    public string desc;
    public int time;
}

[System.Serializable]
public class AvatarIm
{
    public int ID;
    public string name;
}

/// <summary>
/// One goods entry built by GetItemData; value holds the numbers of the bracketed value attribute
/// in order.
/// </summary>
[System.Serializable]
public class GoodsData
{
    public uint ID;
    public string name;
    public System.Collections.Generic.List<float> value;
    public string desc;
    public string sprite;
    public uint capacity;
    public uint quality;
    public string auction_Icon;

    public GoodsData()
    {
        value = new System.Collections.Generic.List<float>();
    }
}

[System.Serializable]
public class GoodsDataList
{
    public System.Collections.Generic.List<GoodsData> GoodsList;
    public GoodsDataList()
    {
        GoodsList = new System.Collections.Generic.List<GoodsData>();
    }
}

[System.Serializable]
public class AvatarImList
{
    public System.Collections.Generic.List<AvatarIm> AvatarList;
    public AvatarImList()
    {
        AvatarList = new System.Collections.Generic.List<AvatarIm>();
    }
}

/// <summary>
/// Root object for IVList; JsonUtility fills ItemList from the key of the same name.
/// </summary>
[System.Serializable]
public class cItemList
{
    public System.Collections.Generic.List<ItemValueUnit> ItemList;
}

/// <summary>
/// One coin entry from the coin JSON; FindCoinByID matches on id.
/// </summary>
[System.Serializable]
public class CoinUnit
{
    public int id;
    public string name;
    public int Coupons;
    public int rmb;
    public float off;
    public int discount;
    public string icon;
    public string desc;
}

[System.Serializable]
public class cCoinList
{
    public System.Collections.Generic.List<CoinUnit> CoinList;
}

[System.Serializable]
public class TankAssetData
{
    /*坦克id,名称,图标,描述，首达加分，次数加分*/
    public int m_id;
    public string m_Name;
    public string m_Icon;
    public string m_Desc;
    /// <summary>
    /// GetGamePointByIDIndex returns this for index 1 or index equal to m_Amount, and
    /// m_normal_point_add otherwise.
    /// </summary>
    public int m_first_point_add;
    public int m_normal_point_add;
    public int m_Amount;//资金
    public string m_smallicon;
    public string m_auctionIcon;
}

[System.Serializable]
public class cTankAssetDataList
{
    public System.Collections.Generic.List<TankAssetData> m_TankAssetList;
    public cTankAssetDataList()
    {
        m_TankAssetList = new System.Collections.Generic.List<TankAssetData>();
    }
}

/// <summary>
/// One child of the acecomeback XML; each of the three lists takes its count from its own
/// attribute.
/// </summary>
[System.Serializable]
public class KRData
{
    public int m_id;
    public string m_name;
    public float m_money;
    public int m_rmb;
    public int m_createTime;
    public string m_desc;
    public System.Collections.Generic.List<int> m_PointList;
    public System.Collections.Generic.List<float> m_AcetList;
    public System.Collections.Generic.List<int> m_IDList;
    public KRData()
    {
        m_PointList = new System.Collections.Generic.List<int>();
        m_AcetList = new System.Collections.Generic.List<float>();
        m_IDList = new System.Collections.Generic.List<int>();
    }
}

[System.Serializable]
public class KRDataList
{
    public System.Collections.Generic.List<KRData> m_KRDataList;
    public KRDataList()
    {
        m_KRDataList = new System.Collections.Generic.List<KRData>();
    }
}

[System.Serializable]
public class AppCost
{
    public string name;
    public int type;
    public float cost;

    /// <summary>
    /// Placeholder values; GetTransaction overwrites all three fields for every node it parses.
    /// </summary>
    public AppCost()
    {
        name                = "Error";
        type                = 0;
        cost                = 0;
    }
}
/// <summary>
/// Search entry linking a display name to an ID and to whether it came from goods or tank assets.
/// </summary>
[System.Serializable]
public class AuctionIndex
{
    public uint m_Id;
    public string m_Name;
    public AuctionType m_AT;
}

[System.Serializable]
public class AuctionIndexList
{
    public System.Collections.Generic.List<AuctionIndex> m_List;
    /// <summary>
    /// IDs matched by the last FindAuctionByStr call; rebuilt on each call.
    /// </summary>
    public System.Collections.Generic.List<uint> m_curList;

    public AuctionIndexList()
    {
        m_List              = new System.Collections.Generic.List<AuctionIndex>();
        m_curList           = new System.Collections.Generic.List<uint>();
    }

    public void ClearAll()
    {
        m_List.Clear();
        m_curList.Clear();
    }

    /// <summary>
    /// Appends without a duplicate check, so parsing twice without ClearAll lists each name twice.
    /// </summary>
    public void AddByTwoAttri(string name, uint id, AuctionType AT)
    {
        AuctionIndex ai = new AuctionIndex();
        ai.m_Id = id;
        ai.m_Name = name;
        ai.m_AT = AT;
        m_List.Add(ai);
    }

    /// <summary>
    /// Case-sensitive substring match through IndexOf. An empty str matches every entry, since
    /// IndexOf returns 0 for it. Example: names Alpha and Beta with str "ta" leave only Beta's ID
    /// in m_curList.
    /// </summary>
    public void FindAuctionByStr(string str)
    {
        m_curList.Clear();
        for (int i = 0; i < m_List.Count; i++)
        {
            if (m_List[i].m_Name.IndexOf(str) >= 0)
            {
                m_curList.Add(m_List[i].m_Id);
            }
        }
    }
}


public class StateValueParse : MonoBehaviour {

    public TextAsset Car_TA;
    public TextAsset Item_TA;
    public TextAsset Coin_TA;
    public TextAsset Tank_TA;
    public TextAsset KR_TA;
    public TextAsset KR_TA_77;
    public TextAsset Head_Im;
    public TextAsset AssText;
    public TextAsset TransTex;
    /// <summary>
    /// Static so other scripts read the parsed data without a reference to this component; they
    /// outlive the component, and a later instance's Start overwrites them.
    /// </summary>
    public static cItemList IVList;
    public static cCoinList CVList;
    public static XmlDocument xmldoc;
    /// <summary>
    /// These instance fields reference the same objects as the statics, assigned in Awake and
    /// Start, so a change through one shows in the other.
    /// </summary>
    public cItemList _Iv;
    public cCoinList _Cv;
    public static TankDataClass m_TankData = new TankDataClass();
    public static cTankAssetDataList m_TankAsset = new cTankAssetDataList();
    public static KRDataList m_KRData = new KRDataList();
    public static AvatarImList m_AvatarList = new AvatarImList();
    public static GoodsDataList m_GoodsList = new GoodsDataList();
    public static CostList m_CostList = new CostList();
    public static AuctionIndexList m_IndexList = new AuctionIndexList();
    public TankDataClass _TDC;
    public cTankAssetDataList _TADL;
    public KRDataList _KRDL;
    public AvatarImList _AIL;
    public GoodsDataList _GDL;
    public CostList _CL;
    public AuctionIndexList _IL;

    /// <summary>
    /// Must run before Start, because GetXMLData reads the xmldoc built here. Car_TA, Item_TA and
    /// Coin_TA are used at once, while Start checks Head_Im, AssText and TransTex for null before
    /// parsing them.
    /// </summary>
    void Awake()
    {
        Car_TA = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("appgarage");
        Item_TA = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("vehicleitem");
        Coin_TA = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("GetCoin");
        Tank_TA = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("tank");
        KR_TA = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("acecomeback");
        KR_TA_77 = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("acecomeback77");
        Head_Im = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("AvatarImage");
        AssText = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("ItemData");
        TransTex = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("Transaction");
        xmldoc = new XmlDocument();
        // A null XmlResolver stops the parser from fetching external DTDs or entities that the XML
        // refers to.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(Car_TA.text);
        IVList = JsonUtility.FromJson<cItemList>(Item_TA.text);
        _Iv = IVList;
        CVList = JsonUtility.FromJson<cCoinList>(Coin_TA.text);
        _Cv = CVList;
    }

    /// <summary>
    /// ClearAll comes first because GetTankAssetXMLData and GetItemData append to m_IndexList, so
    /// each Start rebuilds the index instead of adding duplicates. When an optional asset is null
    /// its parser is skipped and that static list keeps whatever it held before.
    /// </summary>
    void Start()
    {
        _IL = StateValueParse.m_IndexList;
        StateValueParse.m_IndexList.ClearAll();
        GetXMLData();
        GetTankAssetXMLData();
        GetKRData();
        if (Head_Im != null)
        {
            GetHeadName();
            _AIL = StateValueParse.m_AvatarList;
        }
        if (AssText != null)
        {
            GetItemData();
            _GDL = StateValueParse.m_GoodsList;
        }
        if (TransTex != null)
        {
            GetTransaction();
            _CL = m_CostList;
        }
        _TDC = StateValueParse.m_TankData;
        _TADL = StateValueParse.m_TankAsset;
        _KRDL = StateValueParse.m_KRData;
    }

    /// <summary>
    /// Turns each child of the Transaction root into an AppCost from its type, name and cost
    /// attributes. An unparsable number becomes 0. A missing attribute makes the indexer return
    /// null, and the Value access then throws.
    /// </summary>
    public void GetTransaction()
    {
        m_CostList.m_CostList.Clear();
        XmlDocument tD = new XmlDocument();
        tD.XmlResolver = null;
        tD.LoadXml(TransTex.text);
        XmlNodeList doc = tD.SelectSingleNode("Transaction").ChildNodes;
        for (int i = 0; i < doc.Count; ++i)
        {
            AppCost ac = new AppCost();
            int     tmpValue;
            int.TryParse(doc[i].Attributes["type"].Value, out tmpValue);
            ac.type = tmpValue;
            ac.name = doc[i].Attributes["name"].Value;
            float cost;
            float.TryParse(doc[i].Attributes["cost"].Value, out cost);
            ac.cost = cost;
            m_CostList.m_CostList.Add(ac);
        }
    }

    /// <summary>
    /// One GoodsData per child of the goods root, with name and desc resolved through LangList and
    /// each name registered in m_IndexList as Goods.
    /// </summary>
    public void GetItemData()
    {
        m_GoodsList.GoodsList.Clear();
        XmlDocument tD = new XmlDocument();
        tD.XmlResolver = null;
        tD.LoadXml(AssText.text);
        XmlNodeList doc = tD.SelectSingleNode("goods").ChildNodes;
        for (int i = 0; i < doc.Count; ++i)
        {
            GoodsData gd = new GoodsData();
            uint tmpValue;
            uint.TryParse(doc[i].Attributes["id"].Value, out tmpValue);
            gd.ID = tmpValue;
            int tmpValue2;
            // The name attribute is a numeric index; if it does not parse, TryParse yields 0 and
            // the name becomes LangList[0].
            int.TryParse(doc[i].Attributes["name"].Value, out tmpValue2);
            gd.name = ParXmlLanguage.LangList[tmpValue2];
            m_IndexList.AddByTwoAttri(gd.name,gd.ID,AuctionType.Goods);
            // Brackets are stripped, then the rest is split on commas: "[1.5,2,x]" gives 1.5, 2
            // and 0, because a failed TryParse yields 0.
            string result = doc[i].Attributes["value"].Value;
            result = result.Replace("[", string.Empty);
            result = result.Replace("]", string.Empty);
            string[] strs = result.Split(',');
            for (int j = 0; j < strs.Length; j++)
            {
                float val;
                float.TryParse(strs[j], out val);
                gd.value.Add(val);
            }
            int tmpValue3;
            int.TryParse(doc[i].Attributes["desc"].Value, out tmpValue3);
            gd.desc = ParXmlLanguage.LangList[tmpValue3];
            gd.sprite =doc[i].Attributes["sprite"].Value;
            uint tmpValue4;
            uint.TryParse(doc[i].Attributes["capacity"].Value, out tmpValue4);
            gd.capacity = tmpValue4;
            uint textVal;
            uint.TryParse(doc[i].Attributes["quality"].Value, out textVal);
            gd.quality = textVal;
            gd.auction_Icon = doc[i].Attributes["auction_Icon"].Value;
            m_GoodsList.GoodsList.Add(gd);
        }
    }

    /// <summary>
    /// Fills m_AvatarList from the ID and name attributes of each child of AvatarImage;
    /// FindAvatarImageByID reads it.
    /// </summary>
    public void GetHeadName()
    {
        m_AvatarList.AvatarList.Clear();
        XmlDocument tD = new XmlDocument();
        tD.XmlResolver = null;
        tD.LoadXml(Head_Im.text);
        XmlNodeList doc = tD.SelectSingleNode("AvatarImage").ChildNodes;
        for (int i = 0; i < doc.Count; ++i)
        {
            AvatarIm ai = new AvatarIm();
            int tmpValue;
            int.TryParse(doc[i].Attributes["ID"].Value, out tmpValue);
            ai.ID = tmpValue;
            ai.name = doc[i].Attributes["name"].Value;
            m_AvatarList.AvatarList.Add(ai);
        }
    }

    /// <summary>
    /// The result depends on GetTransaction having filled m_CostList.
    /// </summary>
    public static AppCost GetCostByName(string curName)
    {
        return m_CostList.FindCostByName(curName);
    }

    /// <summary>
    /// Linear search on the uint ID. An unknown id returns a new GoodsData with zero numbers, null
    /// strings and an empty value list instead of null.
    /// </summary>
    public static GoodsData GetGoodsDataByID(int id)
    {
        foreach (GoodsData item in m_GoodsList.GoodsList)
        {
            if(item.ID == id)
            {
                return item;
            }
        }
        return new GoodsData();
    }

    /// <summary>
    /// Returns the first matching avatar's name, or a fixed default name when none matches,
    /// including when the list was never filled.
    /// </summary>
    public static string FindAvatarImageByID(int id)
    {
        foreach (AvatarIm item in m_AvatarList.AvatarList)
        {
            if (item.ID == id)
                return item.name;
        }
        return "ACE_001";
    }

    /**========================获取单个车库数据========================**/
    public static GarageDataClass GetGarageDataClass(int garage)
    {
        // Direct index, so garage must be below the garage count, which GetXMLData sets to five;
        // otherwise the list indexer throws.
        return m_TankData.m_ListGarage[garage];
    }

    /// <summary>
    /// Chooses between the two acecomeback assets with PayTimeCtrl.CheckTime(); both need an
    /// acecomeback root element. Each child becomes a KRData with LangList-resolved name and desc
    /// and three parsed lists.
    /// </summary>
    public void GetKRData()
    {
         m_KRData.m_KRDataList.Clear();
        XmlDocument tD = new XmlDocument();
        tD.XmlResolver = null;
        if(PayTimeCtrl.CheckTime())
        {
            tD.LoadXml(KR_TA_77.text);
        }
        else
        {
            tD.LoadXml(KR_TA.text);
        }
        
        XmlNodeList doc = tD.SelectSingleNode("acecomeback").ChildNodes;
        for (int i = 0; i < doc.Count; ++i)
        {
            KRData vd = new KRData();
            int tmpValue;
            int.TryParse(doc[i].Attributes["id"].Value, out tmpValue);
            vd.m_id = tmpValue;
            int tmpValue2;
            int.TryParse(doc[i].Attributes["createtime"].Value, out tmpValue2);
            vd.m_createTime = tmpValue2;
            float tmpValue3;
            float.TryParse(doc[i].Attributes["money"].Value, out tmpValue3);
            vd.m_money = tmpValue3;
            int tmpValue4;
            int.TryParse(doc[i].Attributes["rmb"].Value, out tmpValue4);
            vd.m_rmb = tmpValue4;

            int tmpValue5;
            int.TryParse(doc[i].Attributes["name"].Value, out tmpValue5);
            vd.m_name = ParXmlLanguage.LangList[tmpValue5];

            int tmpValue6;
            int.TryParse(doc[i].Attributes["desc"].Value, out tmpValue6);
            vd.m_desc = ParXmlLanguage.LangList[tmpValue6];

            // Same strip-and-split pattern for all three lists: "[10,20]" gives 10 and 20. An
            // empty attribute still adds one 0, because Split returns one empty string.
            string result = doc[i].Attributes["point"].Value;
            result = result.Replace("[", string.Empty);
            result = result.Replace("]", string.Empty);
            string[] strs = result.Split(',');
            for (int j = 0; j < strs.Length; j++)
            {
                int value;
                int.TryParse(strs[j], out value);
                vd.m_PointList.Add(value);
            }

            string result2 = doc[i].Attributes["acet"].Value;
            result2 = result2.Replace("[", string.Empty);
            result2 = result2.Replace("]", string.Empty);
            string[] strs2 = result2.Split(',');
            for (int j = 0; j < strs2.Length; j++)
            {
                float val;
                float.TryParse(strs2[j], out val);
                vd.m_AcetList.Add(val);
            }

            string result3 = doc[i].Attributes["tankid"].Value;
            result3 = result3.Replace("[", string.Empty);
            result3 = result3.Replace("]", string.Empty);
            string[] strs3 = result3.Split(',');
            for (int j = 0; j < strs3.Length; j++)
            {
                int value;
                int.TryParse(strs3[j], out value);
                vd.m_IDList.Add(value);
            }
            m_KRData.m_KRDataList.Add(vd);
        }
    }

    /// <summary>
    /// Parses the tank root's children into m_TankAssetList and registers each resolved name in
    /// m_IndexList as Assets. The int id is cast to uint, so a negative id becomes a large value.
    /// </summary>
    public void GetTankAssetXMLData()
    {
        m_TankAsset.m_TankAssetList.Clear();
        XmlDocument tD = new XmlDocument();
        tD.XmlResolver = null;
        tD.LoadXml(Tank_TA.text);
        XmlNodeList doc = tD.SelectSingleNode("tank").ChildNodes;
        for (int i = 0; i < doc.Count; ++i)
        {
            TankAssetData vd = new TankAssetData();
            int tmpValue;
            int.TryParse(doc[i].Attributes["id"].Value, out tmpValue);
            vd.m_id = tmpValue;
            int tmpValue2;
            int.TryParse(doc[i].Attributes["desc"].Value, out tmpValue2);
            vd.m_Desc = ParXmlLanguage.LangList[tmpValue2];
            vd.m_Icon = doc[i].Attributes["icon"].Value;
            int tmpValue3;
            int.TryParse(doc[i].Attributes["name"].Value, out tmpValue3);
            vd.m_Name = ParXmlLanguage.LangList[tmpValue3];
            m_IndexList.AddByTwoAttri(vd.m_Name,(uint)vd.m_id,AuctionType.Assets);
            int tmpValue4;
            int.TryParse(doc[i].Attributes["firstpointadd"].Value, out tmpValue4);
            vd.m_first_point_add = tmpValue4;
            int tmpValue5;
            int.TryParse(doc[i].Attributes["normalpointadd"].Value, out tmpValue5);
            vd.m_normal_point_add = tmpValue5;
            int tmpValue6;
            int.TryParse(doc[i].Attributes["amount"].Value, out tmpValue6);
            vd.m_Amount = tmpValue6;
            vd.m_smallicon = doc[i].Attributes["smallicon"].Value;
            vd.m_auctionIcon = doc[i].Attributes["auction_Icon"].Value;
            m_TankAsset.m_TankAssetList.Add(vd);
        }
    }

    /**========================创建坦克数据========================**/
    public void GetXMLData()
    {
        m_TankData.m_ListGarage.Clear();
        XmlNodeList users = xmldoc.SelectSingleNode("garage").ChildNodes;
        for (int i = 0; i < 5; i++)
        {
            GarageDataClass gd = new GarageDataClass();
            int tmpValue;
            int.TryParse(users[i].Attributes["id"].Value, out tmpValue);
            gd.m_ID = tmpValue;
            int tmpValue2;
            int.TryParse(users[i].Attributes["name"].Value, out tmpValue2);
            gd.m_Name = ParXmlLanguage.LangList[tmpValue2];
            int tmpValue3;
            int.TryParse(users[i].Attributes["money"].Value, out tmpValue3);
            gd.m_Money = tmpValue3;
            int tmpValue4;
            int.TryParse(users[i].Attributes["rmb"].Value, out tmpValue4);
            gd.m_RMB = tmpValue4;
            int tmpValue5;
            int.TryParse(users[i].Attributes["desc"].Value, out tmpValue5);
            gd.m_Desc = ParXmlLanguage.LangList[tmpValue5];

            // foreach casts every child node to XmlElement, so a comment or text node inside a
            // garage throws InvalidCastException.
            foreach (System.Xml.XmlElement childNode in users[i])
            {
                VehicleDataClass vd = new VehicleDataClass();
                int tmpValue6;
                int.TryParse(childNode.Attributes["id"].Value, out tmpValue6);
                vd.m_ID = tmpValue6;
                int tmpValue7;
                int.TryParse(childNode.Attributes["name"].Value, out tmpValue7);
                vd.m_Name = ParXmlLanguage.LangList[tmpValue7];
                uint tmpValue8;
                uint.TryParse(childNode.Attributes["createtime"].Value, out tmpValue8);
                vd.m_CreateTime = tmpValue8;
                vd.m_PrefabsName = childNode.Attributes["vehicleshape"].Value;
                vd.m_VehicleIcon = childNode.Attributes["vehicleicon"].Value;
                vd.m_RewardIcon = childNode.Attributes["reward_icon"].Value;

                // Groups are split at each "][" boundary. Example: "[1,2,30|x][4,5,60]" becomes
                // "[1,2,30|x" and "4,5,60]". With brackets stripped and the text after '|'
                // dropped, these give rewards (1,2,30) and (4,5,60).
                string result = childNode.Attributes["reward"].Value;

                result = result.Replace("][", "&");
                string[] strs = result.Split('&');
                for (int j = 0; j < strs.Length; j++)
                {
                    RewardClass rc = new RewardClass();

                    strs[j] = strs[j].Replace("[", string.Empty);
                    strs[j] = strs[j].Replace("]", string.Empty);
                    // Only the part before '|' is used, and it needs at least three
                    // comma-separated values, or strs2[1] or strs2[2] throws.
                    string[] RewardName = strs[j].Split('|');
                    string result2 = RewardName[0];

                    string[] strs2 = result2.Split(',');
                    int tmpValue9;
                    int.TryParse(strs2[0], out tmpValue9);
                    rc.m_CoinType = tmpValue9;
                    int tmpValue10;
                    int.TryParse(strs2[1], out tmpValue10);
                    rc.m_Data2 = tmpValue10;
                    int tmpValue11;
                    int.TryParse(strs2[2], out tmpValue11);
                    rc.m_RewardPoint = tmpValue11;
                    vd.m_Reward.Add(rc);
                }
                int tmpValue12;
                int.TryParse(childNode.Attributes["desc"].Value, out tmpValue12);
                vd.m_Desc = ParXmlLanguage.LangList[tmpValue12];
                int tmpValue13;
                int.TryParse(childNode.Attributes["rmb"].Value, out tmpValue13);
                vd.m_Rmb = tmpValue13;
                int tmpValue14;
                int.TryParse(childNode.Attributes["money"].Value, out tmpValue14);
                // The vehicle's money attribute is stored in m_ACET.
                vd.m_ACET = tmpValue14;
                gd.m_ListVehicleData.Add(vd);
            }
            m_TankData.m_ListGarage.Add(gd);
        }
    }

    public static int GetCarToCreateTime(int garage,int index)
    {
        // The uint create time is cast to int, so values above int.MaxValue come out negative.
        return (int)m_TankData.m_ListGarage[garage].m_ListVehicleData[index].m_CreateTime;
    }

    public static string GetCarNameByID(int carId)
    {
        foreach (TankAssetData item in m_TankAsset.m_TankAssetList)
        {
            if(item.m_id == carId)
            {
                return item.m_Name;
            }
        }
        // With no matching asset the id itself is returned as text, e.g. 42 gives "42".
        return "" + carId;
    }

    public static string GetCarToReward(int garage, int index)
    {
        // Returns only the first reward group's points, as text. Every parsed vehicle has at least
        // one group, because Split returns at least one string.
        int cost = m_TankData.m_ListGarage[garage].m_ListVehicleData[index].m_Reward[0].m_RewardPoint;
        return "" + cost;
    }

    public static int GetCarRMB(int garage, int index)
    {
        return m_TankData.m_ListGarage[garage].m_ListVehicleData[index].m_Rmb;
    }

    /**========================获取车库描述========================**/
    public static string GetGarageDesc(int garage)
    {
        return m_TankData.m_ListGarage[garage].m_Desc;
    }

    /**========================获取坦克描述========================**/
    public static string GetCarToDesc(int garage, int index)
    {
        return m_TankData.m_ListGarage[garage].m_ListVehicleData[index].m_Desc;
    }

    /**========================获取坦克名称========================**/
    public static string GetCarToName(int garage, int index)
    {
        return m_TankData.m_ListGarage[garage].m_ListVehicleData[index].m_Name;
    }

    /**========================获取还车宝箱中坦克名称========================**/
    public static string GetKR_CarName(int index)
    {
        // index follows the order of children in the loaded acecomeback XML.
        return m_KRData.m_KRDataList[index].m_name;
    }

    /**========================获取游戏中奖励数据========================**/
    public static RewardClass GetTG_RewardData(int garage, int index, int reward)
    {
        // reward indexes the parsed groups in attribute order; GetTG_RewardCount gives the bound.
        return m_TankData.m_ListGarage[garage].m_ListVehicleData[index].m_Reward[reward];
    }

    /**========================获取游戏中奖励次数========================**/
    public static int GetTG_RewardCount(int garage, int index)
    {
        return m_TankData.m_ListGarage[garage].m_ListVehicleData[index].m_Reward.Count;
    }

    public static int GetGamePointByIDIndex(int id,int index)
    {
        foreach (TankAssetData item in m_TankAsset.m_TankAssetList) 
        {
            if(item.m_id == id) 
            {
                // Example: with m_Amount 5, index 1 and index 5 return m_first_point_add and index
                // 3 returns m_normal_point_add. An unknown id throws, unlike GetAmountByID, which
                // returns 0.
                if(index == 1 || index == item.m_Amount)
                {
                    return item.m_first_point_add;
                }
                return item.m_normal_point_add;
            }
        }
        throw new System.Exception("Error ID");
    }

    public static TankAssetData GetAssetData(int id)
    {
        foreach (TankAssetData item in m_TankAsset.m_TankAssetList)
        {
            if (item.m_id == id)
            {
                return item;
            }
        }
        // No matching asset gives null, unlike GetCarNameByID, which falls back to text.
        return null;
    }

    public static int GetAmountByID(int id)
    {
        foreach (TankAssetData item in m_TankAsset.m_TankAssetList)
        {
            if (item.m_id == id)
            {
                return item.m_Amount;
            }
        }
        return 0;
    }

    public static CoinUnit FindCoinByID(int ID)
    {
        // Searches the JSON-loaded CVList, so Awake must have run. Throws when no coin has the ID.
        foreach (CoinUnit item in CVList.CoinList)
        {
            if (item.id == ID)
                return item;
        }
        throw new System.Exception("No ID In CoinList");
    }

    void Update()
    {
    }


}
