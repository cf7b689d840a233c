using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Pages through the owned tanks by sliding this transform 1080 units per page. The page count
/// assumes five tanks per page.
/// </summary>
public class TankAssetManager : MonoBehaviour {

	/// <summary>
	/// Blocks a new page move while a tween is still running.
	/// </summary>
	private bool TweenFinish = true;
	
	private List<sAsset> Tanklst = new List<sAsset>(); 
	public GameObject[] SwapDirection;
	public GameObject Pre_TankAsset;

	/// <summary>
	/// Pages still available to the right. GoRight lowers it and GoLeft raises it. Example: 12
	/// tanks gives (12-1)/5 = 2 right moves, 10 tanks gives 1.
	/// </summary>
	private float TweenTimes;
	private float StartPosition;
	private Vector3 StartVector;
	void Awake()
	{
		StartPosition = transform.localPosition.x;
		StartVector = transform.localPosition;
	}
	void OnEnable()
	{
		// Always reopens on the first page.
		transform.localPosition = StartVector;
		Tanklst = PeopleData.GetInstance().m_VehicleList.m_VehicleList;
		CreatTankAsset();
	}
	void OnDisable()
	{
	
	}
	public void GoRight()
	{
		if (TweenFinish)
		{
			TweenFinish= false;
			if(TweenTimes>0)
			{
				transform.DOLocalMoveX(transform.localPosition.x - 1080, 0.2f).OnComplete
				(()=>
				 {
					TweenFinish = true;
					TweenTimes--;
				});
			}
			else
			{
				TweenFinish = true;
			}
			
		}
	}
	public void GoLeft()
	{
		if (TweenFinish)
		{
			TweenFinish= false;
			// Left moves stop at the position recorded in Awake.
			if(StartPosition != transform.localPosition.x)
			{
				transform.DOLocalMoveX(transform.localPosition.x + 1080,0.2f).OnComplete
				(()=>
				 {
					TweenFinish = true;
					TweenTimes++;
				});
			}
			else
			{
				TweenFinish = true;
			}
        }
    }

	private void CreatTankAsset()
	{
		// Hide every child first, so children beyond the current tank count stay hidden.
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
		// Sorts the shared vehicle list in place before indices are assigned, so index i follows
		// the sorted order.
		SortList();
        TweenTimes = (PeopleData.GetInstance().m_VehicleList.m_VehicleList.Count-1)/5;
		// New instances get only m_curIndex. Reused children also call NewTankAssets to refresh
		// their contents.
		if (transform.childCount==0)
		{
			for(int i=0;i<Tanklst.Count;i++)
			{
				GameObject obj = GameObject.Instantiate(Pre_TankAsset,this.transform);
				obj.transform.localScale = new Vector3 (0.85f,0.85f,1);
				obj.GetComponent<GetAssetDataByID> ().m_curIndex = i;
				obj.SetActive(true);

			}
			

		}
		else if (this.transform.childCount!=Tanklst.Count)
		{	
			for(int i=0;i<Tanklst.Count;i++)
			{
				if (i < transform.childCount && transform.GetChild(i)!=null)
				{
					transform.GetChild(i).GetComponent<GetAssetDataByID>().m_curIndex = i;
					transform.GetChild(i).GetComponent<GetAssetDataByID>().NewTankAssets();
					transform.GetChild(i).gameObject.SetActive (true);
				}
				else
				{
					GameObject obj = GameObject.Instantiate(Pre_TankAsset,this.transform);
					obj.transform.localScale = new Vector3 (0.85f,0.85f,1);
					obj.GetComponent<GetAssetDataByID>().m_curIndex = i;
					obj.SetActive(true);
				}
			}
		} else 
		{		
			for(int i=0;i<Tanklst.Count;i++)
			{
				transform.GetChild(i).GetComponent<GetAssetDataByID>().m_curIndex = i;
				transform.GetChild(i).GetComponent<GetAssetDataByID>().NewTankAssets();
				transform.GetChild(i).gameObject.SetActive (true);
			}
		}
	}

	//排序逻辑 安坦克MAX ID 值排序. 每次打开更新
	private void SortList()
	{
		// Highest m_MaxId comes first. List.Sort is unstable, so equal IDs have no fixed order.
		System.Comparison<sAsset> comparison = new System.Comparison<sAsset>(
			(sAsset x, sAsset y) =>
			{
				if(x.m_MaxId < y.m_MaxId)
				{
					return 1;
				}
				else if(x.m_MaxId == y.m_MaxId)
				{
					return 0;
				}
				else
				{
					return -1;
				}
			}	
		);
		
		Tanklst.Sort(comparison);
	}
}
