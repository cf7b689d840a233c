using UnityEngine;
using UnityEngine.UI;

public class ImColorLiner : MonoBehaviour
{
    public Image m_AnimIm;
    void Start ()
    {
        // Replaces any inspector-assigned m_AnimIm with this object's own Image.
        m_AnimIm = this.gameObject.GetComponent<Image>();
    }
	// Update is called once per frame
	void Update ()
    {
	}
}
