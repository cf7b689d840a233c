/*
 * On the first start only, shows the guide object and writes a marker file; later starts find the
 * file and skip the guide.
 */
using UnityEngine;

public class AuctionGuideInit : MonoBehaviour {

    public GameObject m_Obj;
    void Start()
    {
        // Only the file's existence is checked; its content is never read.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/auction.lg"))
        {
            m_Obj.SetActive(true);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(Application.persistentDataPath + "/auction.lg");
            sw.WriteLine("Auction");
            sw.Close();
        }
    }
}
