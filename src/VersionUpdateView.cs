/*
 * Update panel with labels for progress and state and a tips box. SetFileSize fills the tips box
 * with the size and shows it, and pressing OK hides it and invokes clickBack.
 */
using UnityEngine;

public class VersionUpdateView : MonoBehaviour {
	
	
	public UIProgressBar pro;
	public UILabel progress;
	public UILabel state;
	
	public GameObject tips;
	public UILabel content1;
	public UILabel content2;
	public GameObject okBtn; 
	public CAction clickBack = null;


    readonly string tips1 = "发现新版本，立即更新";
    readonly string tips2 = "资源大小：{0}";
	void Awake()
	{
		tips.SetActive(false);
		UIEventListener.Get(okBtn).onClick= OnButtonClick;
	}
	
	void Start()
	{
		tips.SetActive(false);
	}

	void OnButtonClick( GameObject btn )
	{
		tips.SetActive(false);
		if (clickBack != null)
		{
			clickBack();
		}
	}

	public void SetFileSize( string size )
    {
        content1.text =  tips1;
        content2.text = string.Format(tips2, size);
		tips.SetActive(true);
	}



}
