/*
 * Shows a number as three digit images by loading, from Resources, a sprite named after each
 * decimal digit into m_Im[0], m_Im[1] and m_Im[2].
 */
using UnityEngine;
using UnityEngine.UI;

public class SetNumber : MonoBehaviour
{
    
    public Image[] m_Im;
    void Start ()
    {

	}
    public void SetNum(int num)
    {
        // For 457 this gives 4, 5 and 7, while for 1234 the hundreds value becomes 12.
        int startHundred = num / 100;
        int startTen = (num % 100) / 10;
        int startOne = num % 10;
        m_Im[0].overrideSprite = Resources.Load(startHundred.ToString(), typeof(Sprite)) as Sprite;
        m_Im[1].overrideSprite = Resources.Load(startTen.ToString(), typeof(Sprite)) as Sprite;
        m_Im[2].overrideSprite = Resources.Load(startOne.ToString(), typeof(Sprite)) as Sprite;
    }

	// Update is called once per frame
	void Update ()
    {
		
	}
}
