/*
 * Three kinds of UI slots. ShopSlot fills a shop entry from a CMD_G_ItemData: its iIndex picks
 * which market table gives the price, and the player's stock of gold, diamonds or items decides
 * the price colour and the buy button skin. Clicking buy leads either to a confirm box or to a
 * quantity dialog, and then to SendBuyGood, which checks resources and sends SendBuyGoods.
 * SiftSlot lets bag items be dragged onto inherit or gem slots, sending SendEmbedGem for gems.
 * SkillSlot shows a skill as locked, idle or used, and keeps one selected slot under its ckRoot.
 */
using UnityEngine;

/// <summary>
/// Market entry. AddObj must run before OnButtonBuy, because the buy path reads the price fields
/// and bBuyable that AddObj sets.
/// </summary>
public class ShopSlot : ItemSlot
{
    public new const string Prefab = "DynamicPrefabs/UIUnit/ShopSlot";
    public new const int Width = 185;
    public new const int Height = 135;

    public UIImageButton btnBuy;
    public UISprite icoMoney;
    public UILabel lbPrice;
    public UILabel lbName;
    GameObject goMark;
    /// <summary>
    /// Market status from the normal-goods table. It is negated when the table gives an activity id
    /// that ActivitiesData cannot find.
    /// </summary>
    [HideInInspector]    public int goodStat;


    //原价
    public int priceGold;
    public int priceDiamond;
    public int priceItemID;
    public int priceItemNum;
    [HideInInspector]
    public bool bBuyable = true;

    public UISprite icoNowMoney;
    public UILabel lbNowPrice;
    public UISprite icoDiscount;
    //现价
    public int priceNowGold;
    public int priceNowDiamond;

    public bool mIsPersonal;

    /// <summary>
    /// In black shops the id comes from the GameObject name, so slots there must be named with the
    /// decimal id, or int.Parse throws. Other shops use the item data's iID.
    /// </summary>
    public int BuyID
    {
        get
        {
            // 对于黑市特殊处理，因为可能没有得到对应的市场信息
            if (MasterWnd.Wnd is BlackShop || MasterWnd.Wnd is BlackShopOther)
            {
                return int.Parse(name);
            }
            else
            {
                return Obj.Data.iID;
            }
        }
    }

    /// <summary>
    /// Returns None whenever the master window is not a ShopWnd, for example in black shops.
    /// </summary>
    public ShopWnd.ShopType Type
    {
        get
        {
            ShopWnd shop = MasterWnd.Wnd as ShopWnd;
            if (shop != null) return shop.Type;
            return ShopWnd.ShopType.None;
        }
    }

    /// <summary>
    /// Looks up its child widgets by name, so the prefab must contain icoMoney, lbPrice, lbName,
    /// GOMark, icoNowMoney, lbNowPrice and icoDiscount. The discount widgets start hidden and only
    /// personal-shop goods turn them on.
    /// </summary>
    void Awake()
    {
        icoMoney = cachedTransform.FindChild("icoMoney").GetComponent<UISprite>();
        btnBuy = GetComponentInChildren<UIImageButton>();
        lbPrice = cachedTransform.FindChild("lbPrice").GetComponent<UILabel>();
        lbName = cachedTransform.FindChild("lbName").GetComponent<UILabel>();
        goMark = cachedTransform.Find("GOMark").gameObject;

        icoNowMoney = cachedTransform.FindChild("icoNowMoney").GetComponent<UISprite>();
        lbNowPrice = cachedTransform.FindChild("lbNowPrice").GetComponent<UILabel>();
        icoDiscount = cachedTransform.FindChild("icoDiscount").GetComponent<UISprite>();

        icoNowMoney.gameObject.SetActive(false);
        lbNowPrice.gameObject.SetActive(false);
        icoDiscount.gameObject.SetActive(false);

        // Sends the buy button's click to OnButtonBuy on this object.
        GlobalMethod.RegistObjectMessage(btnBuy.gameObject, this.gameObject, "OnButtonBuy", UIButtonMessage.Trigger.OnClick, true);
        // Adding the panel helper components to both the slot and its button lets drags that start
        // on either one scroll the parent panel.
        UISwitchablePanel switchPanel = cachedTransform.parent.GetComponent<UISwitchablePanel>();
        if (switchPanel != null)
        {
            this.gameObject.AddComponent<UISwitchPanelContants>().switchablePanel = switchPanel;
            btnBuy.gameObject.AddComponent<UISwitchPanelContants>().switchablePanel = switchPanel;
        }

        UIDraggablePanel dragPanel = cachedTransform.parent.GetComponent<UIDraggablePanel>();
        if (dragPanel != null)
        {
            this.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = dragPanel;
            btnBuy.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = dragPanel;
        }

        MvToggle = MoveToggle.None;
        ObjPosition = new UnityEngine.Vector3(-52, 24.5f, 0);
    }

    /// <summary>
    /// Resets the slot, reads the base price from the table chosen by data.iIndex, then sets the
    /// price label, icon, colour and button skin. A current price, meaning the personal shop, takes
    /// priority over bBuyable when the button skin is chosen.
    /// </summary>
    public override void AddObj(CMD_G_ItemData data, UnityEngine.GameObject parent = null)
    {
        //Init
        if (data.iID == 0)
        {
            RemoveObj();
        }

        base.AddObj(data, parent);

        // An iCount of zero shows the mark with the sold-out text. A personal-shop discount can
        // reuse the same mark further down.
        switch (data.iCount)
        {
            case 0: goMark.SetActive(true); break;
            default: goMark.SetActive(false); break;
        }
        if (goMark.activeInHierarchy)
        {
            goMark.gameObject.GetComponentInChildren<UILabel>().text = "已售完";
        }

        G_ItemBase itBase = Item.GetBase(data.iID);

        // itBase is reused later for the price item's icon, so the name has to be written before
        // that overwrite.
        lbName.text = Item.ColorName(ref itBase, 6);

        int onceNum = 1;
        // Reset per entry because each kind of good sets only its own prices and status.
        goodStat = 0;
        priceGold = priceDiamond = priceItemID = priceItemNum = priceNowGold = priceNowDiamond = 0;
        icoNowMoney.gameObject.SetActive(false);
        lbNowPrice.gameObject.SetActive(false);
        icoDiscount.gameObject.SetActive(false);

        //得到原价
        switch (data.iIndex)
        {
            // Table amounts are negated into prices, so a table iGold of -50 becomes priceGold 50.
            case 1:             //一般商品
                G_MarketNormalGoods normal = new G_MarketNormalGoods();
                ScriptInfo.GetMarketNormalGood(data.iID, ref normal);
                priceGold = -normal.iGold;
                priceDiamond = -normal.iDiamod;
                priceItemID = normal.iItemID;
                priceItemNum = -normal.iNum;
                goodStat = normal.iGoodsStatus;
                if (normal.iGoodsStatus != 0 && ActivitiesData.GetByID(normal.iGoodsStatus) == null) goodStat = -normal.iGoodsStatus;
                break;
            case 2:
                G_MarketMallGoods mall = new G_MarketMallGoods();
                ScriptInfo.GetMarketMallGood(data.iID, ref mall);
                priceDiamond = -mall.iDiamod;
                break;
            case 3:
            case 4:
            case 6:
                G_MarketBlackGoods black = new G_MarketBlackGoods();
                ScriptInfo.GetMarketBlackGood(data.iID, ref black);
                priceGold = -black.iGold;
                priceDiamond = -black.iDiamod;
                // Black-market goods are sold in bundles of onceNum, and both the shown price and
                // the affordability check are multiplied by it.
                onceNum = black.iOnceNum;
                break;
            case 5:
                // mIsPersonal is only set to true here and is never cleared, so a reused slot
                // keeps it.
                mIsPersonal = true;
                //所有人物身上都记录了个人商城中所有的商品信息，包含正在出售的和不出售的
                //不出售的商品团队信息Data中并不存在，所以不会显示
                CMD_G_MarketPersonalInfo pData = PlayerData.MyData.GetData<CMD_G_MarketPersonalInfo>(
                    (int)DataManager.DataIndex.INDEX_MarketPersonalInfo, data.iID);
                //个人商城商品也是可能存在出售完毕的情况的，如果没有数据，就表示要这个角色的人已经把商品买完了
                if (pData.iGoodsID != 0)
                {
                    // iType 1 means gold and 2 means diamonds. Any other type leaves both prices
                    // at zero, so the price falls back to the diamond branch with a value of 0.
                    if (pData.iType == 1) { priceGold = Mathf.Abs(pData.iNum); priceNowGold = Mathf.Abs(pData.iNowNum); }      //根据返回的pData.iType
                    if (pData.iType == 2) { priceDiamond = Mathf.Abs(pData.iNum); priceNowDiamond = Mathf.Abs(pData.iNowNum); } //动态显示价格类型和数值

                    icoNowMoney.gameObject.SetActive(true);
                    lbNowPrice.gameObject.SetActive(true);
                    icoDiscount.gameObject.SetActive(true);

                    lbNowPrice.text = (Mathf.Abs(pData.iNowNum)).ToString();
                    //值计算
                    if ((Mathf.Abs(pData.iNowNum)) - (Mathf.Abs(pData.iNum)) < 0)
                    {
                        goMark.SetActive(true);
                        if (data.iCount > 0)
                        {
                            // Trace: iNum 100 and iNowNum 75 give 75/100*10 = 7.5, shown as
                            // "7.5折". A ratio under 0.1, such as 5/100 giving 0.5, is raised to
                            // 1.0. When iCount is 0 the mark keeps the sold-out text.
                            double discount = System.Math.Round(((Mathf.Abs(pData.iNowNum)) / ((double)(Mathf.Abs(pData.iNum))) * 10), 1);
                            discount = discount < 1.0d ? 1.0d : discount;
                            goMark.gameObject.GetComponentInChildren<UILabel>().text = discount.ToString() + "折";
                        }
                    }

                    CMD_G_MasterData myData = PlayerData.MyData.GetData<CMD_G_MasterData>();
                    //判定金币
                    if (priceNowGold != 0)
                    {
                        if (myData.iGold < (Mathf.Abs(pData.iNowNum)))
                        {
                            lbNowPrice.color = UnityEngine.Color.red;
                        }
                        else
                        {
                            lbNowPrice.color = NGUIMath.HexToColor(0x0E7300FFu);
                        }
                    }
                    //判定钻石
                    else if (priceNowDiamond != 0)
                    {
                        if (myData.iDiamond < (Mathf.Abs(pData.iNowNum)))
                        {
                            lbNowPrice.color = UnityEngine.Color.red;
                        }
                        else
                        {
                            lbNowPrice.color = NGUIMath.HexToColor(0x0E7300FFu);
                        }
                    }
                }
                break;
            default:
                break;
        }

        //init
        int v = 0;
        bBuyable = true;

        // Goods priced in an item need both an id and a count. Otherwise the price is gold, or
        // diamonds when gold is zero.
        if (priceItemID != 0 && priceItemNum != 0)
        {
            ScriptInfo.GetItemBase(priceItemID, ref itBase);
            // Atlases load asynchronously, so the sprite name is set in the callback from the
            // itBase captured here.
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", icoMoney, (UIAtlas atlas, UISprite sp) =>
            {
                // 设置显示的道具图标
                sp.spriteName = Converter.RealTrim(ref itBase.szIcon);
            });
            AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", icoNowMoney, (UIAtlas atlas, UISprite sp) =>
            {
                // 设置显示的道具图标
                sp.spriteName = Converter.RealTrim(ref itBase.szIcon);
            });
            v = priceItemNum;
            // Trace: priceItemNum 3 and onceNum 1 need at least 3 of that item held, or the slot
            // is marked unaffordable.
            if (MasterItem.GetItemCount(priceItemID) < priceItemNum * onceNum)
            {
                bBuyable = false;
            }
        }
        else
        {
            CMD_G_MasterData myData = PlayerData.MyData.GetData<CMD_G_MasterData>();

            icoMoney.atlas = btnBuy.target.atlas;
            icoNowMoney.atlas = btnBuy.target.atlas;
            if (priceGold != 0)
            {
                v = priceGold;
                icoMoney.spriteName = CRes.dictIconName[1];
                icoNowMoney.spriteName = CRes.dictIconName[1];
                // Trace: a black-market good with priceGold 20 and onceNum 5 needs 100 gold and
                // shows "100" on the label.
                if (myData.iGold < priceGold * onceNum)
                {
                    bBuyable = false;
                }
            }
            else
            {
                v = priceDiamond;
                icoMoney.spriteName = CRes.dictIconName[2];
                icoNowMoney.spriteName = CRes.dictIconName[2];
                if (myData.iDiamond < priceDiamond * onceNum)
                {
                    bBuyable = false;
                }
            }
            icoMoney.MakePixelPerfect();
            icoNowMoney.MakePixelPerfect();
        }

        GlobalMethod.ScaleSprite(icoMoney, 25);
        GlobalMethod.ScaleSprite(icoNowMoney, 25);

        // v stays 0 when no price was found, so the label shows 0 and bBuyable stays true.
        lbPrice.text = (v * onceNum).ToString();

        //判断现价是否足够，以决定能否购买
        CMD_G_MasterData myMasterData = PlayerData.MyData.GetData<CMD_G_MasterData>();
        if (priceNowGold != 0)
        {
            if (myMasterData.iGold < priceNowGold)
            {
                GlobalMethod.SetImageButtonSkin(btnBuy, "bt_hui", "bt_hui", "bt_hui");
            }
            else
            {
                GlobalMethod.SetImageButtonSkin(btnBuy, "bt_lv", "bt_lv", "bt_cheng");
            }
        }
        else if (priceNowDiamond != 0)
        {
            if (myMasterData.iDiamond < priceNowDiamond)
            {
                GlobalMethod.SetImageButtonSkin(btnBuy, "bt_hui", "bt_hui", "bt_hui");
            }
            else
            {
                GlobalMethod.SetImageButtonSkin(btnBuy, "bt_lv", "bt_lv", "bt_cheng");
            }
        }
        else
        {
            if (!bBuyable)
            {
                GlobalMethod.SetImageButtonSkin(btnBuy, "bt_hui", "bt_hui", "bt_hui");
            }
            else
            {
                GlobalMethod.SetImageButtonSkin(btnBuy, "bt_lv", "bt_lv", "bt_cheng");
            }
        }

        if (!bBuyable)
        {
            lbPrice.color = UnityEngine.Color.red;
        }
        else
        {
            lbPrice.color = NGUIMath.HexToColor(0x0E7300FFu);
        }
    }

    /// <summary>
    /// Handles a click on the buy button. Sold-out goods only show a toast. Black-market goods ask
    /// for confirmation only when diamonds are spent. Mall and personal goods read iOnceNum: 1
    /// means a direct buy, with confirmation only for diamond prices, and any other value opens
    /// BuyDialog to choose an amount.
    /// </summary>
    void OnButtonBuy(GameObject go)
    {
        if (Obj.Data.iCount == 0)
        {
            // The personal shop limits purchases per character, so its sold-out message differs
            // from the general one.
            if (MasterWnd.Wnd is ShopWnd && (MasterWnd.Wnd as ShopWnd).Type == ShopWnd.ShopType.Personal)
            {
                Toast.Show(UILabelEx.Get("您的角色已购买完该道具，终身无法再购买该限购道具。"), null, "DynamicPrefabs/UIToast/Toast");
            }
            else
            {
                Toast.Show(UILabelEx.Get("该道具已售罄"), null, "DynamicPrefabs/UIToast/Toast");
            }
        }
        else if ((MasterWnd.Wnd is BlackShop) || (MasterWnd.Wnd is BlackShopOther))
        {
            // 黑市购买
            if (priceDiamond != 0)
                MessageBox.Show(MessageBox.MB.YN, UILabelEx.Format("购买商品&是否要消耗{0}钻石购买 {1} X {2}",
                    priceDiamond, Item.ColorName(Obj.Data.iID, int.MaxValue), Obj.Data.iCount),
                    gameObject, "SendBuyGood", Obj.Data.iCount);
            else
                SendBuyGood(Obj.Data.iCount);
        }
        else
        {
            // 商城购买
            G_MarketMallGoods Goods = new G_MarketMallGoods();
            if (Type == ShopWnd.ShopType.Mall)
            {
                ScriptInfo.GetMarketMallGood(Obj.Data.iID, ref Goods);
            }
            else if (Type == ShopWnd.ShopType.Personal)
            {
                ScriptInfo.G_GetMarketPersonal(Obj.Data.iID, ref Goods);
            }

            if (Goods.iOnceNum == 1)
            {
                if (priceDiamond != 0)
                    MessageBox.Show(MessageBox.MB.YN, UILabelEx.Get("购买商品&是否要购买") +
                        Item.ColorName(Goods.iGoodsID, int.MaxValue), gameObject, "SendBuyGood", Goods.iOnceNum);
                else
                    SendBuyGood(Goods.iOnceNum);
            }
            else
            {
                BuyDialog.Show(this);
            }
        }
    }

    /// <summary>
    /// Runs directly or as the MessageBox callback, so it rechecks resources at click time. Trace:
    /// 30 diamonds against priceDiamond 10 and nAmount 5 gives lackDiamond -20, which reports 20
    /// missing and sends nothing.
    /// </summary>
    private void SendBuyGood(int nAmount)
    {
        CMD_G_MasterData masterData = TownMain.GetMasterInfo();
        int lackDiamond = masterData.iDiamond - priceDiamond * nAmount;

        if (lackDiamond < 0)
        {
            MessageBox.ShowLackDiamond("缺少 " + -lackDiamond + " 钻石");
            return;
        }

        MasterData.LackRes[] MarketRe = new MasterData.LackRes[] {
        new MasterData.LackRes(){iType = (int)MasterData.ResType.MasterGold, iID = 1, iCount = priceGold * nAmount},
        new MasterData.LackRes(){iType = (int)MasterData.ResType.Item, iID = priceItemID, iCount = priceItemNum * nAmount},
        };

        // Gold and item costs are checked together. The purchase is sent only when
        // CalcLackResource returns true.
        if (MasterData.CalcLackResource(ref MarketRe))
        {
            // 发送购买消息
            BuyDialog.ST_BuyInfo buyInfo = new BuyDialog.ST_BuyInfo() { iID = BuyID, iCount = nAmount, iMarketType = (int)Type };
            MasterMessage.Send("SendBuyGoods", buyInfo);
        }
    }
}

/// <summary>
/// Bag slot used for sifting items into inherit or gem slots. Dragging is enabled only in the
/// inherit window.
/// </summary>
public class SiftSlot : ItemSlot
{
    /// <summary>
    /// Static, so one dragged object and one pressed unit are shared by every SiftSlot through the
    /// GetDragging and GetPressed overrides.
    /// </summary>
    static GameObject mDragging = null;
    public static GameObject goDragging
    {
        get { return SiftSlot.mDragging; }
        protected set { SiftSlot.mDragging = value; }
    }
    public override UnityEngine.GameObject GetDragging
    {
        get { return goDragging; }
        protected set { goDragging = value; }
    }

    static Unit mPressed = null;
    public static Unit goPressed
    {
        get { return SiftSlot.mPressed; }
        protected set { SiftSlot.mPressed = value; }
    }
    public override Unit GetPressed
    {
        get { return goPressed; }
        protected set { goPressed = value; }
    }

    void Awake()
    {
        // 滚动框时切换UISwitchPanel上的显示
        UISwitchablePanel switchPanel = cachedTransform.parent.GetComponent<UISwitchablePanel>();
        if (switchPanel != null)
        {
            this.gameObject.AddComponent<UISwitchPanelContants>().switchablePanel = switchPanel;
        }

        // With a scale of zero the drag delta does not move the slot itself, and momentum is
        // switched off too.
        dragObj = gameObject.AddComponent<UIDragObject>();
        dragObj.dragEffect = UIDragObject.DragEffect.None;
        dragObj.momentumAmount = 0;
        dragObj.scale = new UnityEngine.Vector3(0, 0, 0);

        // Only the inherit window drags copies, started by a long press. In other windows items
        // cannot be moved out of this slot.
        if (MasterWnd.Wnd is MasterInherit)
        {
            dragType = DragType.Copy;
            MvToggle = MoveToggle.OnLongpressed;
            gameObject.AddComponent<Longpress>();
        }
        else
        {
            MvToggle = MoveToggle.None;
        }
    }

    protected override void OnClick()
    {
        if (bActivate) Toggle(true);
        MasterWnd.Wnd.ShowItemTip(Obj); // 背包里的物品显示ItemTip
    }

    /// <summary>
    /// Called when a dragged item is released. col is null when it lands on nothing, and every path
    /// that does not consume the item puts it back with PutObj.
    /// </summary>
    protected override void ReleaseItem(Item myIt, UnityEngine.Collider col)
    {
        GameObject go = (col == null) ? null : col.gameObject;
        InheritSlot isSlot = (go == null) ? null : go.GetComponent<InheritSlot>();
        GemSlot embedSlot = (go == null) ? null : go.GetComponent<GemSlot>();
        if (isSlot != null)
        {
            // 继承
            Item otherItem = isSlot.GetComponentInChildren<Item>();
            if (otherItem != null)
            {
                MasterInherit.PutItem(otherItem); // 卸掉原有继承装备
            }
            isSlot.PutObj(myIt);
            MasterWnd.Wnd.ShowItemTip(myIt);
        }
        else if (embedSlot != null && embedSlot.bActivate)
        {
            // 镶嵌同种宝石的模板不会激活
            if (myIt.Base.iTID == 5)// 宝石(道具表中设置)
            {
                if (!MasterWnd.GetInstance<MasterEmbed>().CheckEmbedType(myIt.Data.iID, embedSlot.slotIndex))
                {
                    Toast.Show("同一种宝石只能镶嵌一颗");
                    PutObj(myIt);
                    return;
                }

                Item oldItem = embedSlot.Obj;
                if (oldItem != null)
                {
                    // Dropping the same gem over itself changes nothing.
                    if (oldItem.Data.iID == myIt.Data.iID) // 被替换的是相同物品
                    {
                        PutObj(myIt);
                        return; // 相当于没拖拽
                    }
                    else
                    {
                        // The replaced gem must go back to the bag, so a full bag cancels the
                        // embed. The old icon is destroyed and reappears in the bag after the
                        // server reply.
                        if (MasterItem.SearchEmptySlot(MasterItem.Capcity) == 0)
                        {
                            Toast.Error(GSTR.dictErrorInfo, (int)MasterData.RspResult.PacketIsFull);
                            PutObj(myIt);
                            return;
                        }
                        else
                        {
                            Destroy(oldItem.gameObject); // 消息返回后在背包中显示
                        }
                    }
                }

                // The embed slot is filled with a count of one, then the dragged item is
                // re-initialised from myIt.Data's count less one. Before SendEmbedGem is sent,
                // iIndex is set to the target slot index.
                CMD_G_ItemData Data = myIt.Data;
                Data.iCount = 1;
                embedSlot.AddObj(Data);

                Data.iCount = myIt.Data.iCount - 1;
                myIt.Init(Data);

                Data.iIndex = embedSlot.slotIndex;
                MasterMessage.Send("SendEmbedGem", Data);
                PutObj(myIt);
            }
            else
            {
                PutObj(myIt);
            }
        }
        else
        {
            // UI缓动过程拖拽画面会停滞，可用于作拖拽特效
            PutObj(myIt);
        }
    }
}

/// <summary>
/// Skill slot. Its Stat drives the overlay sprite and the greying, and Toggle keeps selection
/// exclusive among SkillSlots under ckRoot.
/// </summary>
public class SkillSlot : BaseSlot
{
    public new const string Prefab = "DynamicPrefabs/UIUnit/SkillSlot";
    public new const float Width = 80;
    public new const float Height = 100;

    public override string strObj
    {
        get
        {
            return "DynamicPrefabs/UIUnit/Skill";
        }
    }

    public enum STAT
    {
        Lock = 0,
        Idle = 1,
        Used = 2,
    }
    private bool mSelect = false;
    public bool Selected
    {
        get { return mSelect; }
        set { mSelect = value; }
    }

    /// <summary>
    /// Setting Stat updates the visuals straight away. Lock restores the sprite saved in Awake,
    /// because Used replaces it with its own sprite.
    /// </summary>
    private STAT mStat;
    public STAT Stat
    {
        get
        {
            return mStat;
        }
        set
        {
            mStat = value;
            switch (mStat)
            {
                case STAT.Lock:
                    spLock.gameObject.SetActive(true);
                    spLock.spriteName = lockSprite;
                    break;
                case STAT.Idle:
                    spLock.gameObject.SetActive(false);
                    break;
                case STAT.Used:
                    spLock.gameObject.SetActive(true);
                    spLock.spriteName = "txt_yipeizhi";
                    break;
            }

            // Locked skills are greyed and all other states are shown white. Nothing changes when
            // the slot holds no object.
            if (Obj) GlobalMethod.SetGameObjectColor(Obj.gameObject, mStat == STAT.Lock ? UnityEngine.Color.grey : UnityEngine.Color.white);
        }
    }

    public UISprite spLock;
    public UnityEngine.GameObject ckRoot;
    string lockSprite;

    void Awake()
    {
        mvToggle = MoveToggle.None;
        // Saves the prefab's lock sprite before any Stat change can overwrite it.
        lockSprite = spLock.spriteName;
    }

    /// <summary>
    /// When the info window is open, only the skill tip is shown and selection and toggling are
    /// skipped. In the skill window, the selection effect moves from the previous pressed slot to
    /// this one. Locked skills can still be toggled in ArmyWnd.
    /// </summary>
    protected override void OnClick()
    {
        if (WndMasterInfo.mGo != null)
        {
            SkillTip.Show(Unit.goTemp, Obj as Skill);
            return;
        }
        else if (MasterWnd.Wnd is MasterSkill && GetPressed != this)
        {
            // 选中Slot
            if (GetPressed) GlobalMethod.DeleteEffectAnimation(GetPressed.gameObject);
            GetPressed = this;
            GlobalMethod.CreateEffectAnimation(gameObject, "DynamicPrefabs/UIEffects/ui_box", "jnq_", false, 1, "_UniqueAnimation");
        }

        if (bActivate)
        {
            if (Stat != STAT.Lock || MasterWnd.Wnd is ArmyWnd) Toggle(true);
        }

        MasterWnd.Wnd.ShowItemTip(this);    // 显示技能描述
    }

    /// <summary>
    /// The skin is resolved once, keyed by the back sprite's name at first use, so the back must
    /// still show a sprite name from Unit.dictSkin the first time. Turning one slot on turns off
    /// its siblings under ckRoot. Those calls pass false, so they do not recurse further.
    /// </summary>
    public override void Toggle(bool bToggle)
    {
        System.Object skinObject = null;
        if (skin == null)
        {
            if (!Unit.dictSkin.TryGetValue(Back.spriteName, out skinObject))
            {
                UnityEngine.Debug.LogError("Null Skin!"); return;
            }
            else
            {
                skin = (Unit.STToggleSkin)skinObject;
            }
        }

        if (bToggle)
        {
            Back.spriteName = skin.toggle;

            if (ckRoot)
            {
                SkillSlot[] arr = ckRoot.GetComponentsInChildren<SkillSlot>();
                foreach (SkillSlot it in arr)
                {
                    if (it != this) it.Toggle(!bToggle);
                }
            }
        }
        else
        {
            Back.spriteName = skin.normal;
        }

        Back.MakePixelPerfect();
        Selected = bToggle;
    }

    /// <summary>
    /// Expects a CMD_G_SkillData boxed as val, or the cast throws. An iID of 0 empties the slot and
    /// returns null.
    /// </summary>
    public override BaseObj AddObj(System.ValueType val, UnityEngine.GameObject parent = null)
    {
        BaseObj Ret = null;

        CMD_G_SkillData skillData = (CMD_G_SkillData)val;
        if (skillData.iID != 0)
        {
            Ret = base.AddObj(skillData, parent);

            // In the skill window, a skill the player has no data for is shown as locked even when
            // it is marked used.
            if (MasterWnd.Wnd is MasterSkill && !PlayerData.MyData.hasData((int)DATA_ID_INDEX.SKILL, skillData.iID))
            {
                Stat = STAT.Lock;
            }
            else if (skillData.Used > 0)
            {
                Stat = STAT.Used;
            }
            else
            {
                Stat = STAT.Idle;
            }

            // Used skills start in the toggled state and the rest start untoggled.
            Toggle(Stat == STAT.Used);
        }
        else
        {
            RemoveObj(null);
        }

        return Ret;
    }
}
