/*
 * Holds app, merchant and key strings as public static fields that any code can read or reassign.
 */
using UnityEngine;
using LitJson;

/// 需要配置
/// 数据櫮設置
public class IOSCommonSetting {

    public static string APPID = "YOUR_WECHAT_APP_ID";
	public static string MCHID = "YOUR_MERCHANT_ID";
    public static string APP_SECRET = "YOUR_APP_SECRET";//密钥  
    public static string APP_Key = "YOUR_APP_KEY";//钥匙密匙

}
