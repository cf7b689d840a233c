/*
 * Loads transfer settings from an XML TextAsset into the static m_TransactionData that other
 * scripts read. Awake parses the text and Start copies the attributes, so a reader running in
 * another object's Awake or Start may still see null fields.
 */
using UnityEngine;
using System;
using System.Xml;

public class WalletValue : MonoBehaviour
{
    public TextAsset Transaction;//读取配置数据
    private XmlDocument xmldoc;

    public static TransactionClassData m_TransactionData = new TransactionClassData();//全局交易信息

    void Awake ()
    {
        xmldoc = new XmlDocument();
        xmldoc.LoadXml(Transaction.text);
    }

    void Start()
    {
        GetXMLData_Transaction();
    }

    /// <summary>
    /// Reads only the first child of the root Transaction element. A missing root or attribute
    /// yields null and throws when dereferenced, and all values stay strings for readers to parse,
    /// as WalletDataRead does with the fee.
    /// </summary>
    public void GetXMLData_Transaction()
    {
        XmlNodeList list = xmldoc.SelectSingleNode("Transaction").ChildNodes;

        m_TransactionData.m_TransactionOpen = list[0].Attributes["transactionOpen"].Value;
        m_TransactionData.m_MinTransactionACET = list[0].Attributes["minTransactionACET"].Value;
        m_TransactionData.m_TransactionFee = list[0].Attributes["transactionFee"].Value;
        m_TransactionData.m_MaxDayTransactionACET = list[0].Attributes["maxDayTransactionACET"].Value;
        m_TransactionData.m_RMBToACETExchangeRate = list[0].Attributes["rmbToACETExchangeRAte"].Value;
        m_TransactionData.m_renameFee = list[0].Attributes["renameFee"].Value;
    }
}

/// <summary>
/// Holds the raw attribute strings, unparsed.
/// </summary>
[Serializable]
public class TransactionClassData
{
    public string m_TransactionOpen;
    public string m_MinTransactionACET;
    public string m_TransactionFee;
    public string m_MaxDayTransactionACET;
    public string m_RMBToACETExchangeRate;
    public string m_renameFee;
}
