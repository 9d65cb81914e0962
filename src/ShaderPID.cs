/*
 * Property IDs looked up once, so shader calls such as ShaderMgr.SetColor take ints instead of
 * strings.
 */
using UnityEngine;

public class ShaderPID {

    public static readonly int MainTex = Shader.PropertyToID("_MainTex");

    public static readonly int Color = Shader.PropertyToID("_Color");

    public static readonly int OutlineColor = Shader.PropertyToID("_OutlineColor");
}
