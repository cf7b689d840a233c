/*
 * Shows the player's avatar on this object's Image, loading from Resources the path
 * FindAvatarImageByID gives for m_btAvatar. The sprite reloads only when that ID changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadPortrait : MonoBehaviour {

    public int m_id;

    protected Image m_Im;
    // Use this for initialization
    void Start () {
        m_id = PeopleData.GetInstance().m_Attribute.m_btAvatar;
        m_Im = GetComponent<Image>();
        m_Im.sprite = Resources.Load(StateValueParse.FindAvatarImageByID(m_id), typeof(Sprite)) as Sprite;
    }
	
	// Update is called once per frame
	void Update () {
		if(m_id != PeopleData.GetInstance().m_Attribute.m_btAvatar)
        {
            m_id = PeopleData.GetInstance().m_Attribute.m_btAvatar;
            m_Im.sprite = Resources.Load(StateValueParse.FindAvatarImageByID(m_id), typeof(Sprite)) as Sprite;
        }
	}
}
