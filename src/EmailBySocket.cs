/*
 * Renders one row of the mail list from the player's mail record at index and opens its detail
 * view. Start fills in the title and send time and picks a highlighted or dimmed look from the
 * status and attachment flag. It also fetches both detail panels from the OpenEmail object tagged
 * "Email". Update redraws only when the stored status changes, and SetOpen routes to the
 * attachment panel or the plain one.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailBySocket : MonoBehaviour {
    public int index;
    public Text m_Title;
    public Text m_Time;

    public Image m_im;

    // 底层图层
    public Image m_UpIm;

    // 可切换的图集
    public Sprite[] m_spr;

    public GameObject obj_Detail;
    public GameObject m_Accessory_Detail;
    public SimpleEmialInfo m_SEI;
    protected int m_num;
    public EmailID m_EmailId;
    protected byte m_by;

    // 邮件状态
    private void Start() {
        m_num = index;
        m_SEI = PeopleData.GetInstance().m_BRM.m_vecEmail[index];
        m_Title.text = m_SEI.m_strTittle;
        // m_dwSendTime counts seconds after the epoch built below, so 86400 gives one day later;
        // the DateTime carries no time zone and prints in the current culture's format.
        var span = System.TimeSpan.FromSeconds(m_SEI.m_dwSendTime);
        var epoch = new System.DateTime(1970, 1, 1);
        var sendDate = epoch + span;
        m_Time.text = sendDate.ToString();
        m_UpIm.overrideSprite = m_spr[0];
        // Only the dimming paths disable m_im and none of them re-enables it, so a dimmed row
        // keeps it off.
        m_im.enabled = true;
        m_EmailId = m_SEI.m_objID;
        // As in Update: status 1, or a mail whose attachments are not yet taken (not status 3),
        // keeps the highlight sprite; any other status dims the row.
        if (m_SEI.m_bStatus == 1 || (m_SEI.m_bAccessory && m_SEI.m_bStatus != 3)) {
            m_UpIm.overrideSprite = m_spr[0];
        }
        else {
            m_im.enabled = false;
            m_UpIm.overrideSprite = m_spr[1];
        }

        // Caching the status lets Update skip every frame in which it is unchanged.
        m_by = m_SEI.m_bStatus;
        var osManage = GameObject.FindGameObjectWithTag("Email").GetComponent<OpenEmail>();
        obj_Detail = osManage.EDel;
        m_Accessory_Detail = osManage.EAcc;
    }

    /// 打开邮件

    public void SetOpen() {
        // Attachment mails not yet in status 3 go to the attachment panel; all others go to the
        // plain one.
        if (m_SEI.m_bStatus != 3 && m_SEI.m_bAccessory) {
            m_Accessory_Detail.SetActive(true);
            m_Accessory_Detail.GetComponent<GetEmialDetail>().SendMsg(m_EmailId);
        }
        else {
            obj_Detail.SetActive(true);
            obj_Detail.GetComponent<GetEmialDetail>().SendMsg(m_EmailId);
        }
    }

    // 更新数据
    private void Update() {
        if (m_by != m_SEI.m_bStatus) {
            if (m_SEI.m_bAccessory) {
                if (PeopleData.GetInstance().m_BRM.m_vecEmail[m_num].m_bStatus == 3) {
                    m_im.enabled = false;
                    m_UpIm.overrideSprite = m_spr[1];
                }
                else {
                    m_UpIm.overrideSprite = m_spr[0];
                }
            }
            else {
                if (PeopleData.GetInstance().m_BRM.m_vecEmail[m_num].m_bStatus == 1) {
                    m_UpIm.overrideSprite = m_spr[0];
                }
                else {
                    m_im.enabled = false;
                    m_UpIm.overrideSprite = m_spr[1];
                }
            }

            m_by = PeopleData.GetInstance().m_BRM.m_vecEmail[m_num].m_bStatus;
        }
    }
}
