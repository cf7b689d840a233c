using Devices;
using UnityEngine;

/// <summary>
/// 原生插件桥 (MainCamera 上)：剪贴板、支付宝支付
/// </summary>
public class PluginManager : MonoBehaviour
{
    /// <summary>
    /// 支付后金币变化时置为 true (PeopleData.SetDataByAttribute)
    /// </summary>
    public static bool m_bPayWin;

    /// <summary>
    /// 复制到剪贴板
    /// </summary>
    public void CopyToClipboard(string str)
    {
        GUIUtility.systemCopyBuffer = str;
    }

    /// <summary>
    /// 支付宝购买点券包 index (GetCoin 表)；到账由服务器推送金币变化
    /// </summary>
    public void Alipy_Pay(int index)
    {
        CoinUnit coin = StateValueParse.FindCoinByID(index);
        m_bPayWin = false;
        bool paid = PaymentService.Pay(coin.id, coin.name, coin.discount);
        Debug.Log("Alipay " + coin.name + " ￥" + coin.discount + (paid ? " paid" : " unpaid"));
    }
}
