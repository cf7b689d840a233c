/*
 * Sets the "GoStart" bool on every Animator in m_Anims through ClickOpenAnim and ClickCloseAnim,
 * and OpenCalc deactivates the object tagged "Tank".
 */
using UnityEngine;

public class ClickSpedd : MonoBehaviour {
    public Animator[] m_Anims;
    public TankState m_state;

    public GameObject m_TankGame;

    // 金币掉落
    public GoldPsMove m_gold;

    // Use this for initialization
    private void Start() {
        m_state = TankState.NULLTANK;
    }

    // Update is called once per frame
    private void Update() { }

    public void OpenCalc() {
        // Only active objects are found, so once this has run a later call needs another active
        // Tank object.
        m_TankGame = GameObject.FindGameObjectWithTag("Tank").gameObject;
        m_TankGame.SetActive(false);
    }

    public void ClickOpenAnim() {
        foreach (var Anim in m_Anims) Anim.SetBool("GoStart", true);
    }

    public void ClickCloseAnim() {
        foreach (var Anim in m_Anims) Anim.SetBool("GoStart", false);
    }
}
