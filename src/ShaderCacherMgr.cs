/*
 * Lazily builds one shared cache of the shaders in a single asset bundle and lets callers look
 * them up by name. The first read of Instance creates the object and runs Init, which loads every
 * asset in the bundle and keeps only shaders. Later lookups only read the dictionary, and unknown
 * names give null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShaderCacherMgr 
{

    private static ShaderCacherMgr instance = null;

    private Dictionary<string, Shader> clientShaderDic;

    public static ShaderCacherMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShaderCacherMgr();
                instance.Init();
            }
            return instance;
        }
    }

    private void Init()
    {
        LoadAllShaders();
    }

    private void LoadAllShaders()
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(ResourceMgr.Instance.GetAssetBundlePath("shader.lykd"));
        Object[] rst = bundle.LoadAllAssets();
        clientShaderDic = new Dictionary<string, Shader>(rst.Length);

        Object obj = null;
        for (int i = 0; i < rst.Length; i++)
        {
            obj = rst[i];
            // The exact type comparison skips subclasses of Shader. When two shaders share a name,
            // the first one in the array is kept.
            if (obj.GetType() == typeof(Shader) && !clientShaderDic.ContainsKey(obj.name))
            {
                clientShaderDic.Add(obj.name, obj as Shader);
            }
        }
    }

    public Shader FindShader(string name)
    {
        Shader shader = null;
        clientShaderDic.TryGetValue(name,out shader);

        return shader;
    }

}
