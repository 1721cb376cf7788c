/// <summary>
/// Names a row of the results screen (ResultLine). No code names a row yet, so None is the only
/// member; rows are told apart by the scene data.
/// </summary>
public enum LineName
{
    None
}
