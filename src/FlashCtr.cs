/*
 * Keeps a serialized reference to the CharacterBasicInfo required on the same object and reads its
 * renderers.
 */
using UnityEngine;
/// <summary>
/// 连线角色闪烁，取眩晕材质的β值
/// </summary>
[RequireComponent(typeof(CharacterBasicInfo))]
[ExecuteInEditMode]
public class FlashCtr : MonoBehaviour
{

    [SerializeField]
    private CharacterBasicInfo baseInfo;

   
    private Renderer[] mRenderers
    {
        get
        {
            return baseInfo.renderers;
        }
    }
}
