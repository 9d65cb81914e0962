local SceneSys = {}

function SceneSys:OnSceneLoadEnd(call, name, complete)
    print("SceneSys.OnSceneLoadEnd " .. name)
    return false
end

return SceneSys
