/// <summary>
/// 名称数据
/// </summary>
public class PlayerNameData
{
    public int id;
    public string name;

    /// <summary>
    /// Stores id and name as given, with no checks.
    /// </summary>
    public PlayerNameData(int id, string name)
    {
        this.id = id;
        this.name = name;
    }
}
