/// <summary>
/// What GameController asks of the mode that runs the level (story, survival or time): start it,
/// move on to the next wave when the map is clear, and stop spawning when the round ends.
/// </summary>
public interface IGameModeController
{
    void Init(GameController gc);

    void SpawnNextWave();

    void SpawnNextWave(int id);

    void StopSpawning();
}
