/// <summary>
/// Holds a player's name for the selection list; instances are created only through FromName.
/// </summary>
public class PlayerPreview {

    [SerializeThis]
    private string name;
    public string Name
    {
        get
        {
            return name;
        }
    }

    private PlayerPreview()
    {
    }

    public static PlayerPreview FromName(string name)
    {
        return new PlayerPreview{name = name};
    }
}
