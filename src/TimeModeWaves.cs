using UnityEngine;

public partial class TimeModeWaves : MonoBehaviour
{
}
