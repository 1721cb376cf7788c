/*
 * Holds a unit's EnemyLevel, Heals, Score and speed, and works out its attack delay range from the
 * TrindunAngry booster count held in BoostersModel.
 */
using UnityEngine;

public class TrindunStats : Stats
{
    private int _enemyLvl;
    private int _heals;
    private int _score;

    public override int EnemyLevel { get => _enemyLvl; set => _enemyLvl = value; }


    public override int Heals { get => _heals; set => _heals = value; }


    public override int Score { get => _score; set => _score = value; }

    public float speed { get; set; }

    /// <summary>
    /// The booster count is read again on every get, so the result follows the current booster
    /// state instead of a stored value.
    /// </summary>
    public Vector2 GetTrindumAttackDelayByTrindumAttack
    {
        get
        {
            // A count above MaxBoosterCount gets this fixed range before the table below is
            // checked.
            if (BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount >BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).MaxBoosterCount)
            {
                return new Vector2(0.5f, 2.5f);
            }

            // Counts 0 to 6 each map to a fixed range; for example, a count of 5 gives (1, 3.3).
            switch (BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount)
            {
                case 0:
                    return new Vector2(1f, 1f);

                case 1:
                    return new Vector2(3f, 5f);

                case 2:
                    return new Vector2(2.5f, 4.5f);

                case 3:
                    return new Vector2(2f, 4f);

                case 4:
                    return new Vector2(1.5f, 3.5f);

                case 5:
                    return new Vector2(1f, 3.3f);

                case 6:
                    return new Vector2(.8f, 3);

                // Any other count, such as a negative one or one from 7 up to MaxBoosterCount,
                // logs a message and returns (99, 99).
                default:
                    Debug.Log("Уровень прокачки Вне диапазона определенных значений");
                    return new Vector2(99f, 99f);
            }
        }
    }
}
