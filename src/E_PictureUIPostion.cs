// 图片用在界面的位置
public enum E_PictureUIPostion
{
	E_PictureUIPostion_BUILDING_ICON_S,		// 建筑小图标
}
