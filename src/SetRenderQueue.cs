/*
 * Applies one render queue value to every material on this object's renderers and its children's
 * renderers, on each enable and on request.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {

	public int renderQueue = 4000;

	void OnEnable(){
		DoChangeRenderQueue ();
	}

	void DoChangeRenderQueue()
	{
		Renderer[] list = GetComponentsInChildren<Renderer>();

		foreach (Renderer r in list)
		{
			if (r)
			{
				foreach (Material m in r.materials)
				{
					m.renderQueue = renderQueue;
				}

				r.material.renderQueue = renderQueue;
			}
		}
	}

	/// <summary>
	/// Storing the queue means later re-enables apply it again.
	/// </summary>
	public void ChangeRenderQueue(int queue){
		renderQueue = queue;
		DoChangeRenderQueue ();
	}
}
