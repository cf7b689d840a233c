/*
 * Fills one vehicle card from the entry at m_curIndex in PeopleData's vehicle list: points, serial
 * number, icon from the loaded asset bundle, name and a corner badge. Start builds the card once.
 * NewTankAssets repeats the same steps when the card is pointed at another entry. The click
 * handlers show a description panel and store the entry's m_MaxId in GetCurID.BagCardIndex, which
 * OnDisable resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAssetDataByID : MonoBehaviour {

    public int m_curIndex = 0;//坦克下标
    public Text m_Number;//编号
    public Text m_Integral;//积分
    public Image m_Im;//图片
    public Text m_TextName;//名字
    public TankAssetData m_curData;
    public UnityEngine.UI.Image m_Set;
    public GameObject m_Hope;

    // Use this for initialization
    void Start () {
        m_curData = StateValueParse.GetAssetData(PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_id);

        m_Integral.text = ParXmlLanguage.LangList[160]+"+" + StateValueParse.GetGamePointByIDIndex(PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_id, PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_index);
        
        m_Number.text = "NO:" + GetNumber();
        m_Im.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_curData.m_Icon);
        m_TextName.text = m_curData.m_Name;

        // With no object tagged TankAsset, m_Hope keeps whatever it held, and ClickOpenHope does
        // nothing while it is null.
        if (GameObject.FindGameObjectWithTag("TankAsset") != null)
        {
            m_Hope = GameObject.FindGameObjectWithTag("TankAsset").GetComponent<TankAssetDataList>().m_HopObj;
        }

        // Serial 1 shows the 创 sprite and a serial equal to the total amount shows the 绝 sprite;
        // any other serial hides the image. When the amount is 1, the first branch wins.
        if (PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_index == 1)
        {
            m_Set.enabled = true;
            m_Set.overrideSprite = Resources.Load("创", typeof(Sprite)) as Sprite;
        }
        else if (PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_index == StateValueParse.GetAmountByID(PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_id))
        {
            m_Set.enabled = true;
            m_Set.overrideSprite = Resources.Load("绝", typeof(Sprite)) as Sprite;
        }
        else
        {
            m_Set.enabled = false;
        }
    }

    public void ClickOpenHope()
    {
        if (m_Hope != null)
        {
            m_Hope.SetActive(true);
            // The description Text must sit at child 0 of child 1 of the hope panel.
            m_Hope.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = m_curData.m_Desc;
            GetCurID.BagCardIndex = PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_MaxId;
        }
    }

    public void ClickOpenBagTankAsset()
    {
        if (GameObject.FindGameObjectWithTag("KnapsackPanel") != null)
        {
            // A DetailTank object must exist under the first child of the KnapsackPanel-tagged
            // object.
            Transform temp = GameObject.FindGameObjectWithTag("KnapsackPanel").transform.GetChild(0).Find("DetailTank");
            temp.gameObject.SetActive(true);
            temp.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = m_curData.m_Desc;
            GetCurID.BagCardIndex = PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_MaxId;
        }
    }

    /// <summary>
    /// Pads the serial to four digits and appends the total: serial 7 of 500 gives 0007/500, shown
    /// as NO:0007/500.
    /// </summary>
    public string GetNumber()
    {
        string str = string.Empty;
        int id = PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_id;
        string index = PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_index.ToString("0000");
        str = str + index;
        str = str + "/" + StateValueParse.GetAmountByID(id);
        return str;
    }

    /// <summary>
    /// Must match Start step for step; call it after changing m_curIndex so every field shows the
    /// new entry.
    /// </summary>
    public void NewTankAssets()
    {
        m_curData = StateValueParse.GetAssetData(PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_id);

        m_Integral.text = ParXmlLanguage.LangList[160] + "+" + StateValueParse.GetGamePointByIDIndex(PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_id, PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_index);

        m_Number.text = "NO:" + GetNumber();
        m_Im.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_curData.m_Icon);
        m_TextName.text = m_curData.m_Name;

        if (GameObject.FindGameObjectWithTag("TankAsset") != null)
        {
            m_Hope = GameObject.FindGameObjectWithTag("TankAsset").GetComponent<TankAssetDataList>().m_HopObj;
        }

        if (PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_index == 1)
        {
            m_Set.enabled = true;
            m_Set.overrideSprite = Resources.Load("创", typeof(Sprite)) as Sprite;
        }
        else if (PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_index == StateValueParse.GetAmountByID(PeopleData.GetInstance().m_VehicleList.m_VehicleList[m_curIndex].m_id))
        {
            m_Set.enabled = true;
            m_Set.overrideSprite = Resources.Load("绝", typeof(Sprite)) as Sprite;
        }
        else
        {
            m_Set.enabled = false;
        }
    }

    /// <summary>
    /// Clears the selection so a hidden card leaves no stale BagCardIndex behind.
    /// </summary>
    private void OnDisable()
    {
        GetCurID.BagCardIndex = 0;
    }

}
