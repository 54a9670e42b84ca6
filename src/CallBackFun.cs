/// <summary>
/// One-argument callback; BuildingManager.GetBuildingAtlas passes the loaded atlas through it.
/// </summary>
public delegate void CallBackFun(object param);
