/*
 * On enabling, fills the placeholder and label text from WalletValue.m_TransactionData, so that
 * data must already be loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalletDataRead : MonoBehaviour
{
    public InputField MinTrans;//最低转账额
    public Text FeeTrans;//转账手续费

    void OnEnable ()
    {
        MinTrans.placeholder.GetComponent<Text>().text = "单笔最低转账数量"+ WalletValue.m_TransactionData.m_MinTransactionACET + ".0000";
        // The fee string is parsed as a fraction and shown as a percentage: "0.01" displays as 1%.
        // double.Parse throws on a malformed value.
        FeeTrans.text = "每次转账收取" + (double.Parse(WalletValue.m_TransactionData.m_TransactionFee)) * 100.00f + "%的手续费";
    }
	
	void Update ()
    {
    }
}
