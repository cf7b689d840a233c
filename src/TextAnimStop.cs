using UnityEngine;

public class TextAnimStop : MonoBehaviour
{

    public Animator m_Par;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Plays the SysMsgDie state, which must exist in m_Par's controller.
    /// </summary>
    public void OnEndTxt()
    {
        m_Par.Play("SysMsgDie");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
