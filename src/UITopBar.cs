/*
 * Has no members; GamePlay puts it on the TopBar object that UILoading holds as Topbar.
 */
using UnityEngine;

public class UITopBar : MonoBehaviour
{
}
