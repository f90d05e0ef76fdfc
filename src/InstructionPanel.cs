using UnityEngine;

/// <summary>
/// LC12 instructions panel; GameLC12 only shows and hides its GameObject.
/// </summary>
public class InstructionPanel : MonoBehaviour
{
}
