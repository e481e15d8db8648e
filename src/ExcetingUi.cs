using UnityEngine;

/// <summary>
/// Marks the rush HUD's excitement bar; RushUiManager slides its transform into place.
/// </summary>
public class ExcetingUi : MonoBehaviour
{
}
