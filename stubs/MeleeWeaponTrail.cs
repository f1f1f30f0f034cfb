// Stand-in for the weapon-trail renderer component: its Emit flag only; nothing is drawn.
public class MeleeWeaponTrail : UnityEngine.Component
{
    public bool Emit;
}
