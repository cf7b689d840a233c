/*
 * Shows one inventory item in a slot: it stores a KnapsackGoods and a count, and writes the item's
 * sprite, count and name into the object's first three children. SetGoods and NewGoods fill a
 * slot, AddGoods changes its count, and ReplaceGoodsUI and Exchange copy or swap data between two
 * slots through SetGoods.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsUI : MonoBehaviour 
{
    public KnapsackGoods m_Goods
    {
        get;
        private set;
    }

    //拿数量
    public int amount
    {
        get;
        private set;
    }

	/*
	 * 设置物品的参数
	 * 根据参数，获取到物品的名字；获取到物品的Icon，并把原大小赋值给Image的组件；如果物品的容量大于1，则将数量放到text组件中，否则text为空
	 */
	public void SetGoods(KnapsackGoods obj , int amount = 1)
	{
        m_Goods = obj;
        this.amount = amount;

        // obj must not be null, because its m_Property is read here.
        GoodName.text = m_Goods.m_Property.name;

        // The sprite path is loaded through Resources; the as cast yields null if the asset is
        // missing or is not a Sprite.
        GoodsUIImage.sprite = Resources.Load(obj.m_Property.sprite ,typeof(Sprite)) as Sprite;


        GoodsUIImage.SetNativeSize();

        // With capacity 1 and amount 1 the count text is blank; with capacity 10 and amount 3 it
        // shows "3".
        if (obj.m_Property.capacity > 1)
        {
            GoodsUIText.text = this.amount.ToString();
        }
        else
        {
            GoodsUIText.text = string.Empty;
        }
    }

    //该背包中的物品的数量增加了amount个
	public void AddGoods(int amount = 1)
	{
        // The new total is not checked against capacity.
        this.amount += amount;

        if (m_Goods.m_Property.capacity > 1)
        {
            GoodsUIText.text = this.amount.ToString();
        }
        else
        {
            GoodsUIText.text = string.Empty;
        }
	}

    //实现游戏中捡取物品时，重新初始化
    public void NewGoods(KnapsackGoods MyGood, int amount)
    {
        //给类型物品赋值
        this.amount = amount;
        m_Goods = MyGood;
        //给UI图片赋值
       
        GoodsUIImage.sprite = Resources.Load(MyGood.m_Property.sprite, typeof(Sprite)) as Sprite;
        GoodsUIImage.SetNativeSize();

        //给Text图片赋值
        GoodsUIText.text = "x " + this.amount.ToString();

        //给名字赋值
        GoodName.text = MyGood.m_Property.name;
    }

    //用GoodsUI转达当前背包中的物品
    public void ReplaceGoodsUI(GoodsUI gu)
    {
        this.m_Goods = gu.m_Goods;
        this.amount = gu.amount;

        this.SetGoods(m_Goods, amount);
    }

    //用gu交换当前装备信息(物品交换）
    public void Exchange(GoodsUI gu)
    {
       
        // gu's values are saved first because gu.SetGoods overwrites them before this slot is set.
        KnapsackGoods tempObj = gu.m_Goods;
        int tempnum = gu.amount;

        gu.SetGoods(m_Goods, amount);
        SetGoods(tempObj, tempnum);
    }

	private Image GoodType
	{
		get{ return transform.GetChild(0).GetComponent<Image>(); }
	}

	//图片和数量
	private Image GoodsUIImage
	{
		// Child 0 must hold the Image, child 1 the count Text and child 2 the name Text; each
		// access looks them up again.
		get{ return transform.GetChild(0).GetComponent<Image>(); }
	}

	private Text GoodsUIText
	{
		get{ return transform.GetChild(1).GetComponent<Text>(); }
	}

	private Text GoodName
	{
		get{ return transform.GetChild(2).GetComponent<Text>(); }
	}

    public void SetLocalPosition(Vector3 point)
    {
        transform.localPosition = point;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
