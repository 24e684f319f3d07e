/// <summary>
/// 界面接口
/// </summary>
public interface UIBase
{
    void Open();
    void Close();
    void Refresh();
}
