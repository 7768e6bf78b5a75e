using UnityEngine;

/// <summary>
/// Which of the four direction buttons (PDT_ButtonTrigger) is held.
/// </summary>
public class PDT_GameController : MonoBehaviour
{
    public bool b_top, b_bot, b_left, b_right;
}
