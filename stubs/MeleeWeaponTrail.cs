// Stand-in for the melee weapon trail effect: whether the sword's trail is drawn.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit;
}
