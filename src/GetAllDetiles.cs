/*
 * Copies one wallet log location to the clipboard after the pointer is held on this list item for
 * one second. The pointer handlers start and reset the countdown, Update runs it, and the item's
 * sibling position picks the entry from m_WalletLogs.MyLogLocation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetAllDetiles : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private PluginManager m_PluginManager;
    public WalletLogs m_WalletLogs;
    public bool IsHoldOn = false;
    public float HoldTime = 1;
    public string m_Location = string.Empty;
    // Use this for initialization
    void Start()
    {
        m_PluginManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PluginManager>();
    }
    // Update is called once per frame
    void Update()
    {
        if (IsHoldOn)
        {
            HoldTime -= Time.deltaTime;
        }
        // HoldTime only falls while the pointer is held and is reset to 1 on release. So this
        // fires once per hold that lasts a full second, and then rearms itself.
        if (HoldTime <= 0)
        {
            m_Location = m_WalletLogs.MyLogLocation[GetItemIndex()];
            m_PluginManager.CopyToClipboard(m_Location);
            IsHoldOn = false;
            HoldTime = 1f;
            Debug.Log("复制成功");
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        IsHoldOn = false;
        HoldTime = 1f;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        HoldTime = 1f;
        IsHoldOn = true;
    }

    /// <summary>
    /// Finds this item's index among its siblings by name. When names repeat it returns the last
    /// match, and it returns -1 when there is none. Sibling order must line up with MyLogLocation.
    /// </summary>
    private int GetItemIndex()
    {
        int num = -1;
        for (int i = 0; i < transform.parent.childCount; i++)
        {
           if (this.gameObject.name==transform.parent.GetChild(i).name)
            {
                num = i;
            }
        }
        return num;
    }
}
