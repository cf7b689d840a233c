using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using DG.Tweening;
public class KnapsackManager : MonoBehaviour {

    private static KnapsackManager _ins;

    //物品对应Tips提示栏
    private bool isShowToolTilePanel;
    //物品信息XML文件
    public TextAsset GoodsXml;
    [SerializeField]
    private List<KnapsackGoods> GoodsList;
    public static KnapsackManager GetIns
    {
        get
        {
            if (_ins == null)
            {
                // Found the first time it is asked for, on the object named Main Camera; that
                // object must carry this component.
                _ins = GameObject.Find("Main Camera").GetComponent<KnapsackManager>();
            }

            return _ins;
        }
    }
    void Awake()
    {
        // The item table must be loaded and parsed in Awake so lookups from other Start methods
        // already have data.
        GoodsXml = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("ItemData");
        ParseXml();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 通过ID遍历获取物品信息
    /// </summary>
    public KnapsackGoods GetGoodsWithID(int ID)
    {
        // Linear search; the first item with that ID wins, and null is returned if none matches.
        foreach (var item in GoodsList)
        {
            if (ID == item.m_Property.ID)
            {
                return item;
            }
        }
        return null;
    }

    public void ParseXml()
    {
        GoodsList = new List<KnapsackGoods>();
        XmlDocument xmlDoc = new XmlDocument();
        // Without a resolver no external entities are fetched while parsing.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(GoodsXml.text);
        XmlNodeList Nodelist = xmlDoc.SelectSingleNode("goods").ChildNodes;
        for (int i = 0; i < Nodelist.Count; i++)
        {
            BaseProperty bp = new BaseProperty();

            int SetId;
            // Unparsable numbers become 0, so a bad id, type or quality turns into 0 or the first
            // enum value.
            int.TryParse(Nodelist[i].Attributes["id"].Value, out SetId);
            bp.ID = SetId;
            int SetName;
            int.TryParse(Nodelist[i].Attributes["name"].Value, out SetName);
            // The name and description attributes are indices into the language table, not the
            // text itself.
            bp.name = ParXmlLanguage.LangList[SetName];

            bp.value = Nodelist[i].Attributes["value"].Value;

            int SetDesc;
            int.TryParse(Nodelist[i].Attributes["desc"].Value,out SetDesc);
            bp.description = ParXmlLanguage.LangList[SetDesc];

            bp.sprite = Nodelist[i].Attributes["sprite"].Value;

            int Setcapacity;
            int.TryParse(Nodelist[i].Attributes["capacity"].Value, out Setcapacity);
            bp.capacity = Setcapacity;

            int Setty;
            int.TryParse(Nodelist[i].Attributes["type"].Value, out Setty);
            bp.type = (KnapsackGoods.ObjectType)Setty;

            int SetQuarity;
            int.TryParse(Nodelist[i].Attributes["quality"].Value, out SetQuarity );
            bp.ObjQuality = (KnapsackGoods.ObjectQuality)SetQuarity ;

            KnapsackGoods Goods = new KnapsackGoods(bp);
            GoodsList.Add(Goods);
        }
    }
}
