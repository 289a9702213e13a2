/// <summary>
/// Empty class with only a parameterless constructor; it holds no state.
/// </summary>
public class MrJack_Model
{
    public MrJack_Model()
    {
    }
}
