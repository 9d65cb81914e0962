/*
 * Health bar that keeps UIBarBase's per-frame positioning; its methods only call the base ones.
 */
using UnityEngine;

public class HealthBar : UIBarBase {

    public void SetCharacter(CharacterCtr ctr)
    {
        base.SetCharacter(ctr);
    }

    public void UpdatePos()
    {
        base.UpdatePos();
    }
}
