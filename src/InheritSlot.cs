// 继承窗口里放待继承装备的格子
public class InheritSlot : ItemSlot
{
}
