/*
 * Asks for a purchase amount for one shop slot. Show builds the dialog at the root and starts at
 * 1, the add and sub buttons change the amount and refresh the price, OK sends the amount to the
 * slot as SendBuyGood and destroys the dialog, and cancel only destroys it.
 */
using UnityEngine;

// 购买数量对话框：确定后向商品格子发送 SendBuyGood(数量)
public class BuyDialog : MonoBehaviour
{
	public const string Prefab = "DynamicPrefabs/UIUnit/BuyDialog";

	public struct ST_BuyInfo
	{
		public int iID;
		public int iCount;
		public int iMarketType;
	}

	public UILabel lbAmount;
	public UILabel lbPrice;
	ShopSlot mSlot;
	int mAmount;

	public static void Show(ShopSlot slot)
	{
		BuyDialog dlg = AssetBundleLoader.AddChild(null, Prefab, null, null).GetComponent<BuyDialog>();
		dlg.mSlot = slot;
		dlg.SetAmount(1);
	}

	void SetAmount(int n)
	{
		// Amounts stay between 1 and 99, so sub at 1 and add at 99 change nothing.
		mAmount = Mathf.Clamp(n, 1, 99);
		lbAmount.text = mAmount.ToString();
		// A nonzero diamond price wins over gold: gold 150, diamonds 0, amount 3 shows 450.
		lbPrice.text = ((mSlot.priceDiamond != 0 ? mSlot.priceDiamond : mSlot.priceGold) * mAmount).ToString();
	}

	void OnAdd()
	{
		SetAmount(mAmount + 1);
	}

	void OnSub()
	{
		SetAmount(mAmount - 1);
	}

	void OnOK()
	{
		mSlot.SendMessage("SendBuyGood", mAmount);
		Destroy(gameObject);
	}

	void OnCancel()
	{
		Destroy(gameObject);
	}
}
