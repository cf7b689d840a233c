/*
 * Exposes public methods that play the m_AS audio source and switch three assigned objects on or
 * off. m_Obj and m_WhiteObj can each be shown and hidden, while m_End_Obj can only be shown.
 */
using UnityEngine;

public class AnimatorEvent : MonoBehaviour
{
    //开始动画时 关闭按钮
    public GameObject m_Obj;
    //添加白光
    public GameObject m_WhiteObj;
    //开锁之后 音效
    public GameObject m_End_Obj;
    //title音效
    public AudioSource m_AS;

    void Start ()
    {

    }
    public void PlayAs()
    {
        m_AS.Play();
    }
    public void OpenObj()
    {
        m_Obj.SetActive(true);
    }
    public void CloseObj()
    {
        m_Obj.SetActive(false);
    }
    public void OpenWhite()
    {
        m_WhiteObj.SetActive(true);
    }
    public void CloseWhite()
    {
        m_WhiteObj.SetActive(false);
    }
    public void GoOpen()
    {
        m_End_Obj.SetActive(true);
    }
    void Update()
    {

    }
}
