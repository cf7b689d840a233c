/*
 * Holds one player's client-side data behind a lazily created shared instance: saved accounts, the
 * current account, attributes, rewards, rank lists, battle logs, mail and bag. The account methods
 * match entries in m_AccLists to m_curAcc by m_Account, then copy fields across or append a new
 * entry. Lookup methods read rank and log lists that this class never fills, and throw when those
 * lists are empty. SetDataByAttribute updates one attribute chosen by a numeric type code and
 * raises m_outChange, while the mail methods scan m_BRM.m_vecEmail by ID and type.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PeopleData
{
    public PlayerState m_State;
    public List<AccountState> m_AccLists;
    public AccountState m_curAcc;
    public bool m_isChange;
    public LoginReceviceInfo m_LReceInfo;
    public ReceviceRank m_RR;
    public ReceviceRank m_CoinRR;
    public BattleReceviceAcetLog m_BRAL;
    public bool m_ALRecevice;
    public AssetData m_VehicleList;
    /// <summary>
    /// Set to true by every SetDataByAttribute call, including calls with unknown type codes.
    /// </summary>
    public bool m_outChange;
    public Attri m_Attribute;
    public RewardAll m_Reward;
    public string m_InviteCode;
    public byte m_FriendNum;
    
    public uint m_LockedAcet_U;
    public uint m_LockedAcet_Point;
    public uint m_LockedGold;
    public BattleReceviceMail m_BRM;

    public BagList m_BagItem;

    public bool m_isActive;

    //U链动态数据部分
    public UChainData uChainData;
    /// <summary>
    /// Created on the first GetInstance call. The constructor is public, so separate instances can
    /// still be made that do not share this one's state.
    /// </summary>
    private static PeopleData instance;

    /// <summary>
    /// m_Attribute, m_Reward, m_RR and m_CoinRR are not set here and keep their defaults until
    /// assigned, for example through SetAttri or SetReward.
    /// </summary>
    public PeopleData()
    {
        m_AccLists = new List<AccountState>();
        m_curAcc = new AccountState();
        m_BRAL = new BattleReceviceAcetLog();
        m_BRM = new BattleReceviceMail();
        m_VehicleList = new AssetData();
        m_BagItem = new BagList();
        uChainData = new UChainData();
    }

    public static PeopleData GetInstance()
    {
        if (instance == null)
        {
            instance = new PeopleData();
        }
        return instance;
    }

    /// <summary>
    /// Pads point to seven digits and keeps the leading four as the fraction. For example, (3,
    /// 12345) gives "0012345", then "0012", so the result is "3.0012". With noZero and point 12,
    /// only as many characters as point has digits are kept ("00"), giving "3.00". A zero point
    /// gives "3.0000", or "3." when noZero is set.
    /// </summary>
    public string GetStrBy2Uint(uint intd, uint point, bool noZero = false)
    {
        string vRet;
        if (point == 0)
        {
            if (noZero)
            {
                vRet = string.Empty;
            }
            else
            {
                vRet = "0000";
            }
        }
        else 
        {
            if (noZero)
            {
                vRet = point.ToString().Length >= 4 ? point.ToString("0000000").Substring(0, 4) : point.ToString("0000000").Substring(0, point.ToString().Length);
            }
            else
            {
                vRet = point.ToString("0000000").Substring(0, 4);
            }
        }
        return intd.ToString() + "." + vRet;
    }

    /// <summary>
    /// Every entry whose account matches is overwritten, with its isSafePassword forced to 0. When
    /// no entry matches, m_curAcc.isSafePassword is cleared as well, and the new entry gets no
    /// m_NoMD5_Password.
    /// </summary>
    public void WriteOnlyAccount()
    {
        bool hasAccount = false;
        for (int i = 0; i < m_AccLists.Count; i++)
        {
            if (m_AccLists[i].m_Account == m_curAcc.m_Account)
            {
                hasAccount = true;
                m_AccLists[i].isSafeAccount = m_curAcc.isSafeAccount;
                m_AccLists[i].isSafePassword = 0;
                m_AccLists[i].m_Account = m_curAcc.m_Account;
                m_AccLists[i].m_Len_Account = m_curAcc.m_Len_Account;
                m_AccLists[i].m_Password = m_curAcc.m_Password;
                m_AccLists[i].m_Len_Password = m_curAcc.m_Len_Password;
                m_AccLists[i].m_NoMD5_Password = m_curAcc.m_NoMD5_Password;
            }
        }
        if (!hasAccount)
        {
            //清除验证
            m_curAcc.isSafePassword = 0;

            AccountState temp = new AccountState();
            temp.isSafeAccount = m_curAcc.isSafeAccount;
            temp.isSafePassword = m_curAcc.isSafePassword;
            temp.m_Account = m_curAcc.m_Account;
            temp.m_Len_Account = m_curAcc.m_Len_Account;
            temp.m_Password = m_curAcc.m_Password;
            temp.m_Len_Password = m_curAcc.m_Len_Password;

            m_AccLists.Add(temp);
            Debug.Log("WriteOnly");
        }
    }

    /// <summary>
    /// Works like WriteOnlyAccount, but keeps isSafePassword as it stands and copies
    /// m_NoMD5_Password, both on update and on insert.
    /// </summary>
    public void WriteAll()
    {
        bool hasAccount = false;
        for (int i = 0; i < m_AccLists.Count; i++)
        {
            if (m_AccLists[i].m_Account == m_curAcc.m_Account)
            {
                hasAccount = true;
                m_AccLists[i].isSafeAccount = m_curAcc.isSafeAccount;
                m_AccLists[i].isSafePassword = m_curAcc.isSafePassword;
                m_AccLists[i].m_Account = m_curAcc.m_Account;
                m_AccLists[i].m_Len_Account = m_curAcc.m_Len_Account;
                m_AccLists[i].m_Password = m_curAcc.m_Password;
                m_AccLists[i].m_Len_Password = m_curAcc.m_Len_Password;
                m_AccLists[i].m_NoMD5_Password = m_curAcc.m_NoMD5_Password;
            }
        }
        if (!hasAccount)
        {
            AccountState temp = new AccountState();
            temp.isSafeAccount = m_curAcc.isSafeAccount;
            temp.isSafePassword = m_curAcc.isSafePassword;
            temp.m_Account = m_curAcc.m_Account;
            temp.m_Len_Account = m_curAcc.m_Len_Account;
            temp.m_Password = m_curAcc.m_Password;
            temp.m_Len_Password = m_curAcc.m_Len_Password;
            temp.m_NoMD5_Password = m_curAcc.m_NoMD5_Password;
            m_AccLists.Add(temp);

            Debug.Log("WriteOnly");

        }
    }

    /// <summary>
    /// The loop keeps the last matching index, so only one entry is removed even if the account
    /// appears more than once.
    /// </summary>
    public void DeleteInfo()
    {
        int index = -1;
        for (int i = 0; i < m_AccLists.Count; i++)
        {
            if (m_AccLists[i].m_Account == this.m_curAcc.m_Account)
            {
                index = i;
            }
        }
        if (index >= 0)
        {
            this.m_AccLists.RemoveAt(index);
        }
    }

    /// <summary>
    /// Clears the stored password fields of the last matching entry but leaves the account itself
    /// in the list.
    /// </summary>
    public void DeleteInfoPassWord()
    {
        int index = -1;
        for (int i = 0; i < m_AccLists.Count; i++)
        {
            if (m_AccLists[i].m_Account == this.m_curAcc.m_Account)
            {
                index = i;
            }
        }
        if (index >= 0)
        {
            this.m_AccLists[index].isSafePassword = 0;
            this.m_AccLists[index].m_NoMD5_Password = null;
            this.m_AccLists[index].m_Password = null;
        }
    }

    /// <summary>
    /// Ranks 1 to 3 have fixed rewards, and later ranks fall into bands bounded by the End fields.
    /// With m_fourthEnd 10, m_fivthEnd 50 and m_sixthEnd 100, rank 7 gets the fourth reward, 30 the
    /// fifth, 100 the sixth and 101 returns 0f.
    /// </summary>
    public float GetRewardValue(int index)
    {
        if (index == 1)
        {
            return m_Reward.m_firstReward;
        }
        else if (index == 2)
        {
            return m_Reward.m_secondReward;
        }
        else if (index == 3)
        {
            return m_Reward.m_thirdReward;
        }
        else if (index >= 4 && index <= m_Reward.m_fourthEnd)
        {
            return m_Reward.m_fourthReward;
        }
        else if (index > m_Reward.m_fourthEnd && index <= m_Reward.m_fivthEnd)
        {
            return m_Reward.m_fivthReward;
        }
        else if (index > m_Reward.m_fivthEnd && index <= m_Reward.m_sixthEnd)
        {
            return m_Reward.m_sixthReward;
        }

        return 0f;
    }

    public void SetAttri(Attri attri)
    {
        this.m_Attribute = attri;
    }
    public void SetReward(RewardAll reward)
    {
        this.m_Reward = reward;
    }

    /// <summary>
    /// Matches on each item's m_dwRank value, not on its position in the list. It throws both when
    /// the list is empty and when no item has that rank.
    /// </summary>
    public PlayerRankItem GetPlayerItemByIndex(int index)
    {
        if (m_RR.m_listRank.Count != 0)
        {
            foreach (PlayerRankItem item in m_RR.m_listRank)
            {
                if (item.m_dwRank == index)
                {
                    return item;
                }
            }
            throw new System.Exception("The Rank Index Error" + index.ToString());
        }
        else
        {
            throw new System.Exception("Get Rank Error");
        }
    }
    /// <summary>
    /// Same search as GetPlayerItemByIndex, but over the coin ranking in m_CoinRR.
    /// </summary>
    public PlayerRankItem GetCoinItemByIndex(int index)
    {
        if (m_CoinRR.m_listRank.Count != 0)
        {
            foreach (PlayerRankItem item in m_CoinRR.m_listRank)
            {
                if (item.m_dwRank == index)
                {
                    return item;
                }
            }
            throw new System.Exception("The Rank Index Error" + index.ToString());
        }
        else
        {
            throw new System.Exception("Get Rank Error");
        }
    }
    /// <summary>
    /// Here index is a list position, unlike the rank lookups, so an out-of-range value throws from
    /// the List indexer.
    /// </summary>
    public strRoleLog GetRoleByIndex(int index)
    {
        if (m_BRAL.m_vecRoleLog.Count != 0)
        {
            return m_BRAL.m_vecRoleLog[index];
        }
        else
        {
            throw new System.Exception("Get Role Error");
        }
    }

    public string GetRoleTop()
    {
        if (m_BRAL.m_vecRoleLog.Count != 0)
        {
            UInt32 lastDate = m_BRAL.m_vecRoleLog[m_BRAL.m_vecRoleLog.Count - 1].m_changeDate;
            // Encodes today's UTC date as year*10000 + month*100 + day, so it can be compared with
            // m_changeDate as a plain integer.
            UInt32 current = (uint)(DateTime.UtcNow.Year * 10000 + DateTime.UtcNow.Month * 100 + DateTime.UtcNow.Day);
            // If the last entry is more than one encoded step old, the fallback text is returned.
            // A last date later than today wraps the unsigned difference and also yields the
            // fallback.
            if (current - lastDate > 1)
            {
                return "< 500";
            }

            return m_BRAL.m_vecRoleLog[m_BRAL.m_vecRoleLog.Count - 1].m_gamePointEveryDay + string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Position-based like GetRoleByIndex, and throws only when the day log is empty.
    /// </summary>
    public strDayLog GetDayLogByIndex(int index)
    {
        if (m_BRAL.m_vecDayLog.Count != 0)
        {
            return m_BRAL.m_vecDayLog[index];
        }
        else
        {
            throw new System.Exception("Get Day Error");
        }
    }

    public void LinePack()
    {
        // Sorts with the default comparer of the mail element type.
        this.m_BRM.m_vecEmail.Sort();
    }

    /// <summary>
    /// Type codes: 1 sets level (truncated to a byte), 5 sets ACET, 6 sets ACET point, 7 sets gold
    /// and flags PluginManager.m_bPayWin, 62 sets game point and 1000 sets ID card verification.
    /// Any other code is only logged.
    /// </summary>
    public void SetDataByAttribute(uint type, uint tvalue)
    {
        switch (type)
        {
            case 1:
                this.m_Attribute.m_btLevel = (byte)tvalue;
                break;
            case 5:
                this.m_Attribute.m_dwACET = tvalue;
                break;
            case 6:
                this.m_Attribute.m_dwACETPoint = tvalue;
                break;
            case 7:
                this.m_Attribute.m_dwGold = tvalue;
                PluginManager.m_bPayWin = true;
                break;
            case 62:
                this.m_Attribute.m_dwGamePoint = tvalue;
                break;
            case 1000:
                this.m_Attribute.m_btIDCardVerify = (byte)tvalue;
                break;
            default:
                Debug.Log("Unknow Msg");
                break;
        }

        this.m_outChange = true;
        Debug.Log(type + "-level-" + m_Attribute.m_btLevel + "-ACET-" + m_Attribute.m_dwACET + "-ACP-" + this.m_Attribute.m_dwACETPoint + "-GamePoint-" + m_Attribute.m_dwGamePoint + "-Gold-" + m_Attribute.m_dwGold + "-name-" + m_Attribute.m_strRoleName);
    }

    /// <summary>
    /// Returns true when any mail has status 1, or has status 2 while still flagged with an
    /// accessory. A null m_BRM or mail list counts as no active mail.
    /// </summary>
    public bool GetEmailActive()
    {
        if (m_BRM != null && m_BRM.m_vecEmail != null)
        {
            foreach (SimpleEmialInfo info in this.m_BRM.m_vecEmail)
            {
                if ((info.m_bStatus == 1) || (info.m_bAccessory && info.m_bStatus == 2))
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Clears the accessory flag on the first mail whose ID and type both match. Unlike
    /// GetEmailActive, it has no null check on m_BRM or its list.
    /// </summary>
    public bool SetEmailAccessoryStatus(EmailID index)
    {
        foreach (SimpleEmialInfo info in this.m_BRM.m_vecEmail)
        {
            if ((info.m_objID.m_dwID == index.m_dwID) && (info.m_objID.m_btType == index.m_btType))
            {
                info.m_bAccessory = false;
                return true;
            }
        }
        return false;
    }
    public bool SetEmailToOpen(EmailID eid, byte status)
    {
        // Locks the list object during the scan, which only excludes other code that locks the
        // same list. The status is then set on the first match only.
        lock (this.m_BRM.m_vecEmail)
        foreach (SimpleEmialInfo info in this.m_BRM.m_vecEmail)
        {
            if ((info.m_objID.m_dwID == eid.m_dwID) && (info.m_objID.m_btType == eid.m_btType))
            {
                info.m_bStatus = status;
                return true;
            }
        }
        return false;
    }
}
