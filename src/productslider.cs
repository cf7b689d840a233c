/*
 * Shows a scrolling list of text messages. Any script can enqueue strings in the static
 * DanMuStrings, and Update turns them one at a time into text objects under
 * Textslidermessage_parents. Each new text appears at the parent's origin while older ones slide
 * down by its height, and StartMove holds back the next message until a slide finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class productslider : MonoBehaviour {


    //=============================================滑动Text
    public GameObject Textslidermessage;  //实例模板
    GameObject texts; //实例出来的texts
    Vector3 textpositon;
    Quaternion textrotation;
    public GameObject Textslidermessage_parents;  //画布

    public Queue<GameObject> Textslider_queue = new Queue<GameObject>(); //队列
    public static Queue<string> DanMuStrings = new Queue<string>(); //弹幕队列
    string content;
    protected bool StartMove;
    //=============================================滑动Text
    // Use this for initialization
    void Start ()
	{

        StartMove = true;

    }	
	// Update is called once per frame
	void Update ()
	{
        if (StartMove)
        {
            if (DanMuStrings.Count != 0)
            {
                content = DanMuStrings.Dequeue();
                createDanMuEntity(content);
            }
        }

        // Runs after any creation in the same frame, so Update ends with at most 100 texts, the
        // oldest destroyed first.
        if (Textslider_queue.Count > 100)
        {
            GameObject fromGameObject = Textslider_queue.Peek();
            Textslider_queue.Dequeue();
            Destroy(fromGameObject);
        }

    }

    /**==========================Text滑动=======================**/
    public void createDanMuEntity(string textMsg)
    {
        StartMove = false;
        texts = Instantiate(Textslidermessage, textpositon, textrotation);
        if (texts != null)
        {
            texts.transform.SetParent(Textslidermessage_parents.transform);
            texts.transform.localScale = new Vector3(1, 1, 1);
            textrotation.eulerAngles = new Vector3(0, 0, 0);
            texts.transform.localRotation = textrotation;
            texts.transform.localPosition = new Vector3(0, 0, 0);
           
            Color _color;
            ColorUtility.TryParseHtmlString("#7f99e1", out _color);
            texts.GetComponent<Text>().color = _color;
            texts.GetComponent<Text>().text = textMsg;

            // Example: a new text 30 units tall moves older texts at y 0 and -30 to -30 and -60
            // over 0.3 seconds, snapped to whole units. The first tween to finish re-enables
            // StartMove.
            if (Textslider_queue.Count >= 1)
            {
                foreach (GameObject older in Textslider_queue.ToArray())
                {
                    Vector3 vector3 = new Vector3(older.transform.localPosition.x, (older.transform.localPosition.y - texts.GetComponent<RectTransform>().sizeDelta.y), 0);
                    older.transform.DOLocalMove(vector3, 0.3f, true).OnComplete(() =>
                    {

                        StartMove = true;  //一个Text 执行完 才允许下一个执行

                    });
                }
            }
            else
            {

                // With nothing to slide, the next message can start on the following frame.
                StartMove = true;

            }

            Textslider_queue.Enqueue(texts);  //入队
        }
    }

    /// <summary>
    /// Drops pending messages, destroys all shown texts and resets StartMove, so display resumes
    /// cleanly when re-enabled.
    /// </summary>
    void OnDisable()
    {
        productslider.DanMuStrings.Clear();

        while (Textslider_queue.Count!=0)
        {
            GameObject fromGameObject = Textslider_queue.Dequeue();
            Destroy(fromGameObject);
        }
        StartMove = true;
    }
}
