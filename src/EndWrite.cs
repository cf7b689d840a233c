/*
 * Saves the account list to disk once after each enable. OnEnable clears the static m_startLod
 * flag, and the next Update calls GoInWrite and sets the flag again. GoInWrite first deletes and
 * rewrites stored info through PeopleData, based on the current account's flags. It then writes
 * each flagged account as a brace-delimited record to count.yy in the persistent data path.
 * SetEnCode and SetDeCode are a matching RSA string pair that share one named key container.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class EndWrite : MonoBehaviour {

    private char[,] addCodes =new char[,] { {'A','0','K','a','U','y','o','0','0','&'},{ 'B', '1', 'L', 'b', 'V', 'z', 'p', '0', '0', '#' }, { 'C', '2', 'M', 'c', 'W', '0', 'q', '0', '0', '%' }, { 'D', '3', 'N', 'd', 'X', '0', 'r', '0', '0', '*' }, { 'E', '4', 'O', 'e', 'Y', '0', 's', '0', '0', '0' }, { 'F', '5', 'P', 'f', 'Z', '0', 't', '0', '0', '0' }, { 'G', '6', 'Q', 'g', 'h', '0', 'u', '0', '0', '0' }, { 'H', '7', 'R', 'i', 'j', '0', 'v', '0', '0', '0' }, { 'I', '8', 'S', 'k', 'l', '0', 'w', '0', '0', '0' }, { 'J', '9', 'T', 'm', 'n', '0', 'x', '0', '0', '0' } };

    public static CspParameters param;

    /// <summary>
    /// Static, so it is shared by all instances: after an enable, only the first Update to see
    /// false performs the write.
    /// </summary>
    public static bool m_startLod;

    // Use this for initialization
    void Start () {
		
	}

    private void OnEnable()
    {
        m_startLod = false;
    }


    // Update is called once per frame
    void Update () {
        if (!m_startLod)
        {
            GoInWrite();
            m_startLod = true;
        }
	}

    /// <summary>
    /// Encrypts the Default-encoding bytes of str with the RSA key kept in the named container,
    /// using PKCS#1 v1.5 padding (false turns off OAEP), and returns Base64. Input longer than the
    /// key allows throws.
    /// </summary>
    public static string SetEnCode(string str)
    {
        param = new CspParameters();
        param.KeyContainerName = "LightSecond";
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(param))
        {
            byte[] DataToEncrypt = Encoding.Default.GetBytes(str);
            byte[] result = rsa.Encrypt(DataToEncrypt, false);
            return System.Convert.ToBase64String(result);
        }
    }

    /// <summary>
    /// Reverses SetEnCode only because it opens the same container name and so gets the same key
    /// pair.
    /// </summary>
    public static string SetDeCode(string str)
    {
        param = new CspParameters();
        param.KeyContainerName = "LightSecond";
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(param))
        {
            byte[] DataToDeCrypt = System.Convert.FromBase64String(str);
            byte[] result = rsa.Decrypt(DataToDeCrypt, false);
            return Encoding.Default.GetString(result);
        }
    }

    public void GoInWrite()
    {
        // With both flags set everything is rewritten; with only the account flag, only the
        // account is rewritten; with no account flag, stored info is just deleted.
        if (PeopleData.GetInstance().m_curAcc.isSafeAccount > 0)
        {
            if (PeopleData.GetInstance().m_curAcc.isSafePassword > 0)
            {
                PeopleData.GetInstance().DeleteInfo();
                PeopleData.GetInstance().WriteAll();
            }
            else
            {
                PeopleData.GetInstance().DeleteInfo();
                PeopleData.GetInstance().WriteOnlyAccount();
            }
        }
        else
        {
            PeopleData.GetInstance().DeleteInfo();
        }

        string str = string.Empty;
        // Accounts with isSafeAccount 0 are skipped. Account flag 1, password flag 0, length 3 and
        // account abc give the record {1&0&3&abc&0&&}.
        foreach (AccountState acc in PeopleData.GetInstance().m_AccLists)
        {
            if (acc.isSafeAccount == 0) continue;
            str = str + "{" + acc.isSafeAccount.ToString() + "&" + acc.isSafePassword.ToString() + "&";
            // Any nonzero account flag other than 1 writes 0& in place of the length and the name.
            if (acc.isSafeAccount == 1)
            {
                str = str + acc.m_Len_Account + "&" + acc.m_Account;
            }
            else
            {
                str = str + "0" + "&";
            }
            if (acc.isSafePassword == 1)
            {
                str = str + "&" + acc.m_Len_Password + "&" + acc.m_Password + "&" + "}";
            }
            else
            {
                str = str + "&" + "0" + "&" + "&"+"}";
            }
        }
        if (File.Exists(Application.persistentDataPath + "/" + "count" + ".yy"))
        {
            File.Delete(Application.persistentDataPath + "/" + "count" + ".yy");
        }
        StreamWriter file = new StreamWriter(Application.persistentDataPath + "/" + "count" + ".yy");
        
        file.Write(str);
        file.Close();

    }

    

    /// <summary>
    /// Swaps any entry whose account matches the current one with index 0, so the current account
    /// ends up first in the list.
    /// </summary>
    public void WriteAccAgain()
    {
        AccountState acc;
        for (int i = 0; i < PeopleData.GetInstance().m_AccLists.Count; i++)
        {
            if (PeopleData.GetInstance().m_curAcc.m_Account == PeopleData.GetInstance().m_AccLists[i].m_Account)
            {
                acc = PeopleData.GetInstance().m_AccLists[i];
                PeopleData.GetInstance().m_AccLists[i] = PeopleData.GetInstance().m_AccLists[0];
                PeopleData.GetInstance().m_AccLists[0] = acc;
            }
        }
    }

    private void OnDestroy()
    {
    }
}
