/// <summary>
/// 项目自己的拖放项(NGUI UIDragDropItem的子类)，供脚本层回调使用
/// </summary>
public class UIDragDropItemEx : UIDragDropItem
{
}
