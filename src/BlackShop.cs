// 黑市
public class BlackShop : ShopWnd
{
}
