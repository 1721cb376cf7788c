/// <summary>
/// Immutable after construction. Both values come only from the constructor.
/// </summary>
public class TimeModeParams
{
    /// <summary>
    /// Neither argument is checked, so zero or negative values are kept as they are.
    /// </summary>
    public TimeModeParams(int kills, int time)
    {
        Kills = kills;
        Time = time;
    }

    /// <summary>
    /// Количество убийств для перехода на новый уровень
    /// </summary>
    public int Kills { get; private set; }

    /// <summary>
    /// Время на 1 уровне в секундах
    /// </summary>
    public int Time { get; private set; }


}
