/*
 * Damage bar that is placed once, when its character is set; the empty Update override stops
 * per-frame repositioning. It can also hold an optional Lua callback.
 */
using LuaInterface;

public class DamageBar : UIBarBase
{
	private LuaFunction callback;

	public override void Update()
	{
	}

	public override void SetCharacter(CharacterCtr ctr)
	{
		base.SetCharacter(ctr);
	    DoUpdate();
    }

	public void SetAnimationEndCallback(LuaFunction func)
	{
		callback = func;
	}

	void OnAnimationEnd()
	{
		if (callback != null)
		{
			callback.Call();
		}
	}
}
