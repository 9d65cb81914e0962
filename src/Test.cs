/*
 * A demo component prints measured text sizes at start, followed by an empty singleton class and a
 * component that hides its object and then shows it again after a delay.
 */
using UnityEngine;

public class Demo : MonoEntity {
    public UILabel label;

	// Use this for initialization
	protected override void Awake () {
	    base.Awake();
	    
	}
	
    [ContextMenu("xx")]
    protected override void Start()
    {
        base.Start();
        if (label)
        {
            label.UpdateNGUIText();
        }
        print(NGUIText.CalculatePrintedSize("abc"));
	    print(NGUIText.CalculatePrintedSize("abcde发斯蒂芬斯蒂芬452154541121315645431"));
	}
}

[Singleton]
public class DDD : MonoInstance<DDD> {

}

public class Delay : MonoBehaviour {

	public float delayTime = 1;
	// Use this for initialization
	void Start () {
		gameObject.SetActiveRecursively (false);
		// The method is called by name, so this string must match DelayFunc, and delayTime is in
		// seconds.
		Invoke ("DelayFunc", delayTime);
	}
	
	void DelayFunc () {
		gameObject.SetActiveRecursively (true);
	}
}
