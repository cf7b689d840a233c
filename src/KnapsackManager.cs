/*
 * Loads the item table from the ItemData XML in the asset bundle when the component awakes and
 * builds one KnapsackGoods per child of the goods root. It serves lookups by ID through a lazily
 * found singleton. Names and descriptions are taken from ParXmlLanguage.LangList, so that list
 * must be filled before Awake runs.
 */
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
            // The instance is found once on the object named Main Camera and cached; later calls
            // reuse it.
            if (_ins == null)
            {
                _ins = GameObject.Find("Main Camera").GetComponent<KnapsackManager>();
            }

            return _ins;
        }
    }
    void Awake()
    {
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
        // This is a linear scan in table order: with duplicate IDs the first entry wins, and an
        // unknown ID returns null.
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
        // With no resolver, external entities and DTDs referenced by the XML are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(GoodsXml.text);
        XmlNodeList Nodelist = xmlDoc.SelectSingleNode("goods").ChildNodes;
        for (int i = 0; i < Nodelist.Count; i++)
        {
            BaseProperty bp = new BaseProperty();

            int id;
            // Every child node must carry all eight attributes, because a missing one makes
            // Attributes[...] null. A value TryParse rejects becomes 0, so a bad name index reads
            // LangList[0].
            int.TryParse(Nodelist[i].Attributes["id"].Value, out id);
            bp.ID = id;
            int nameIndex;
            int.TryParse(Nodelist[i].Attributes["name"].Value, out nameIndex);
            bp.name = ParXmlLanguage.LangList[nameIndex];

            bp.value = Nodelist[i].Attributes["value"].Value;

            int descIndex;
            int.TryParse(Nodelist[i].Attributes["desc"].Value,out descIndex);
            bp.description = ParXmlLanguage.LangList[descIndex];

            bp.sprite = Nodelist[i].Attributes["sprite"].Value;

            int capacity;
            int.TryParse(Nodelist[i].Attributes["capacity"].Value, out capacity);
            bp.capacity = capacity;

            int type;
            int.TryParse(Nodelist[i].Attributes["type"].Value, out type);
            // Integers are cast without range checks, e.g. quality 2 becomes Epic.
            bp.type = (KnapsackGoods.ObjectType)type;

            int quality;
            int.TryParse(Nodelist[i].Attributes["quality"].Value, out quality);
            bp.ObjQuality = (KnapsackGoods.ObjectQuality)quality;

            KnapsackGoods Goods = new KnapsackGoods(bp);
            GoodsList.Add(Goods);
        }
    }
}
