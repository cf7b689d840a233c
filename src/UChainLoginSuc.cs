/*
 * When UToken reports the UChain path, Start replaces UChain.yy under persistentDataPath with the
 * current token key and open ID. The same two values are copied into PeopleData.
 */
using System.IO;
using UnityEngine;

public class UChainLoginSuc : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (UToken.GetIsUChain())
        {
            //删除原有的文件
            if (File.Exists(Application.persistentDataPath + "/UChain.yy"))
            {
                File.Delete(Application.persistentDataPath + "/UChain.yy");
                Write();
            }
            else
            {
                Write();
            }
        }
    }

    /// <summary>
    /// Writes the key, then "@", then the open ID with no newline. For example, key "k" and open ID
    /// "x" give the file content "k@x".
    /// </summary>
    public void Write()
    {
        //在指定地址创建一个新的文本文件
        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/UChain.yy", false);
        //写入文本键
        sw.Write(UToken.m_UCD.m_strTokenKey);
        PeopleData.GetInstance().uChainData.m_strTokenKey = UToken.m_UCD.m_strTokenKey;
        sw.Write("@");
        //写入文本Id
        sw.Write(UToken.m_UCD.m_strTokenOpenID);
        PeopleData.GetInstance().uChainData.m_strTokenOpenID = UToken.m_UCD.m_strTokenOpenID;
        //关闭流
        sw.Close();
    }
}
