using UnityEngine;

public partial class GameData_Building : MonoBehaviour
{
}
