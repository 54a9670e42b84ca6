// 其它黑市
public class BlackShopOther : ShopWnd
{
}
